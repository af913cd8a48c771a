/*
 * Holds the state of one file to download: its number, name, address, total and downloaded byte
 * counts, MD5 string, and start, complete and error flags. Besides plain properties it derives
 * display values: sizes scaled to KB, MB or GB, a progress text and a rounded completion ratio.
 */
using System;

namespace ZenbeNia.UpdateModule.Ent
{
    public class DownItemEnt
    {
        private bool error;
        private int no;
        private string name;
        private string url;
        private int length;
        private int position;
        private string md5;
        private bool start;
        private bool complete;
        /// <summary>
        /// Copies every field from another item except error, which keeps its current value.
        /// </summary>
        public void LoadData(DownItemEnt _item)
        {
            no = _item.No;
            name = _item.Name;
            url = _item.URL;
            length = _item.Length;
            position = _item.Position;
            md5 = _item.MD5;
            start = _item.Start;
            complete = _item.Complete;
        }
        /// <summary>
        /// 下载文件项连接失败.在进度条中显示红色
        /// </summary>
        public bool Error { get { return error; } set { error = value; } }
        /// <summary>
        /// 下载文件序号
        /// </summary>
        public int No { get { return no; } set { no = value; } }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// 下载文件网络地址
        /// </summary>
        public string URL { get { return url; } set { url = value; } }
        /// <summary>
        /// 文件长度
        /// </summary>
        public int Length { get { return length; } set { length = value; } }
        /// <summary>
        /// 当前已下载长度
        /// </summary>
        public int Position { get { return position; } set { position = value; } }
        /// <summary>
        /// 当前已下载长度
        /// </summary>
        public string PositionText
        {
            get {
                string unit = "KB";
                // With format "#.##", 500 bytes shows as ".49 KB".
                float len = position/1024f;
                // Scaling happens only above 1024, so exactly 1 048 576 bytes stays "1024 KB"; a
                // position of 0 prints no digits because "#" suppresses zeros.
                if (len > 1024)
                {
                    len /= 1024;
                    unit = "MB";
                }
                if (len > 1024)
                {
                    len /= 1024;
                    unit = "GB";
                }
                return string.Format("{0:#.##} {1}", len, unit);
            }
        }

        /// <summary>
        /// 下载进度
        /// </summary>
        public string SpeedText
        {
            get
            {
                // Empty until some bytes arrive, then the scaled position while below length, and
                // the completion text once position reaches or passes length.
                if (position != 0)
                {
                    if (position < length)
                        return PositionText;
                    else
                        return "完成";
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// 取下载进度形式
        /// </summary>
        public double Percent
        {
            // Gives a ratio from 0 to 1, not a percentage: 512 of 2048 bytes yields 0.25. With
            // length 0 the double division does not throw but yields NaN when position is also 0,
            // and infinity otherwise.
            get {  return Math.Round(1.0 * position / length, 2) ; }
        }

        /// <summary>
        /// Same scaling thresholds as PositionText, applied to the total length.
        /// </summary>
        public string LengthText
        {
            get
            {
                string unit = "KB";
                // As PositionText, but with one decimal place. For example, 1 572 864 bytes gives
                // 1536 KB, then "1.5 MB".
                float len = length / 1024f;
                if (len > 1024)
                {
                    len /= 1024;
                    unit = "MB";
                }
                if (len > 1024)
                {
                    len /= 1024;
                    unit = "GB";
                }
                return string.Format("{0:#.#} {1}", len, unit);
            }
        }

        /// <summary>
        /// 下载文件MD5值
        /// </summary>
        public string MD5 { get { return md5; } set { md5 = value; } }
        /// <summary>
        /// 标记改下载项已开始
        /// </summary>
        public bool Start { get { return start; } set { start = value; } }
        /// <summary>
        /// 标记改下载项已完成
        /// </summary>
        public bool Complete { get { return complete; } set { complete = value; } }
    }
}
