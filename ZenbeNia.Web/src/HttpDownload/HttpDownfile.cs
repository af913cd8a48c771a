/*
 * Downloads one file over HTTP to a local path and can resume a partial file with a Range request.
 * CheckFileEvent first lets a handler supply the expected length and Base64 MD5. When the file
 * already exists, FileExistEvent or the Continue flag decides whether to resume, reuse, cancel or
 * restart. After the copy, a mismatched MD5 deletes the file. Progress text goes through the
 * inherited MessageShow.
 */
using System;
using System.IO;
using System.Net;
using ZenbeNia.Web.Client.Properties;
using ZenbeNia.Web.Core;

namespace ZenbeNia.Web.HttpDownload
{
    /// <summary>
    /// Http方式下载文件, 可续传
    /// </summary>
    public class HttpDownfile : AbstractMessage
    {
        private const int BLOCK = 20480;

        public event HttpDownRequest<HttpEventArgs> CheckFileEvent;
        public event HttpDownRequest<HttpEventArgs> FileExistEvent;

        /// <summary>
        /// 先向服务器取压缩包的长度和MD5 (服务器按请求条件生成压缩包); executeEvent: 本地已有文件时询问; Continue: 已有文件时续传.
        /// 返回 1 下载完成, -2 使用本地已有文件, 0 取消, -1 失败 (MD5不符)
        /// </summary>
        public int DownFile(string url, string localPath, bool executeEvent, bool Continue)
        {
            HttpEventArgs info = new HttpEventArgs(HttpDownOption.CheckDownZipInfo);
            // With no handler, Filelength stays -1 and MD5 stays empty, so the download below
            // always runs and the MD5 check is skipped.
            if (CheckFileEvent != null)
            {
                CheckFileEvent(info, url);
            }

            long start = 0;
            if (File.Exists(localPath))
            {
                HttpEventArgs ask = new HttpEventArgs(Continue ? HttpDownOption.jmp : HttpDownOption.Dialog);
                ask.Filelength = info.Filelength;
                ask.MD5 = info.MD5;
                if (executeEvent && FileExistEvent != null)
                {
                    FileExistEvent(ask, localPath);
                }
                else if (!Continue)
                {
                    ask.Option = HttpDownOption.@override;
                }

                // Without the event, Continue=true keeps jmp (resume) and Continue=false sets
                // @override. Dialog or DialogDefault left unchanged by a handler fall to default,
                // which deletes the file.
                switch (ask.Option)
                {
                    case HttpDownOption.Cancel:
                        return 0;
                    case HttpDownOption.ret:
                        return -2;
                    case HttpDownOption.jmp:
                        start = new FileInfo(localPath).Length;
                        break;
                    default:
                        File.Delete(localPath);
                        break;
                }
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(localPath));
            }

            MessageShow(string.Format(Resource.DowningData, Path.GetFileName(localPath)));
            // Skipped when the local file already holds the expected length, e.g. 300 bytes
            // present against a Filelength of 300. A Filelength of -1 always downloads.
            if (info.Filelength < 0 || start < info.Filelength)
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                if (start > 0)
                {
                    request.AddRange(start);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(localPath, response.StatusCode == HttpStatusCode.PartialContent ? FileMode.Append : FileMode.Create))
                {
                    byte[] buffer = new byte[BLOCK];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                    }
                }
            }

            if (info.MD5.Length > 0 && info.MD5 != FileMD5(localPath))
            {
                File.Delete(localPath);
                Log.WriteLog(string.Format("{0} MD5校验失败", url));
                return -1;
            }
            return 1;
        }

        private static string FileMD5(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(fs));
            }
        }
    }
}
