/*
 * Defines the callback signature and the arguments HttpDownfile exchanges with its handlers. A
 * handler reads and may change Option, and reports the expected file length and Base64 MD5 back
 * through the same object.
 */
using System;

namespace ZenbeNia.Web.HttpDownload
{
    public delegate void HttpDownRequest<T>(T args, string msg);

    /// <summary>
    /// CheckDownZipInfo/CloneZipFile: 向服务器取压缩包的长度和MD5;
    /// DialogDefault/Dialog/jmp: 本地已有文件时询问; @override 重新下载, jmp 续传, ret 使用本地文件, Cancel 取消
    /// </summary>
    public enum HttpDownOption
    {
        CheckDownZipInfo,
        CloneZipFile,
        DialogDefault,
        Dialog,
        jmp,
        @override,
        Cancel,
        ret
    }

    public class HttpEventArgs : EventArgs
    {
        private HttpDownOption _option;
        /// <summary>
        /// -1 means the length is unknown, and HttpDownfile then downloads without comparing it to
        /// the local file size.
        /// </summary>
        private long _filelength = -1;
        /// <summary>
        /// Empty means there is no hash to check, and the download skips MD5 verification.
        /// </summary>
        private string _md5 = string.Empty;

        public HttpEventArgs(HttpDownOption option)
        {
            _option = option;
        }

        public HttpDownOption Option
        {
            get { return _option; }
            set { _option = value; }
        }

        public long Filelength
        {
            get { return _filelength; }
            set { _filelength = value; }
        }

        /// <summary>
        /// Base64 形式的MD5
        /// </summary>
        public string MD5
        {
            get { return _md5; }
            set { _md5 = value; }
        }
    }
}
