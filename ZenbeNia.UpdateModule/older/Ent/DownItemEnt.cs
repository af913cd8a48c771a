/*
 * Holds the state of one file in a download list: its number, name, source URL, size in bytes,
 * bytes received so far, expected MD5 hash, and its start, complete and error flags. Beyond plain
 * accessors, it derives display values from length and position: size strings scaled to KB, MB or
 * GB, a status string and a rounded progress fraction. LoadData refreshes one instance from
 * another by copying its values.
 */
using System;

namespace ZenbeNia.UpdateModule.Ent
{
    public class DownItemEnt
    {
        /// <summary>
        /// 验证
        /// </summary>
        private bool error;
        /// <summary>
        /// 序号
        /// </summary>
        private int no;
        /// <summary>
        /// 文件名
        /// </summary>
        private string name;
        /// <summary>
        /// 下载地址
        /// </summary>
        private string url;
        /// <summary>
        /// 长度
        /// </summary>
        private int length;
        /// <summary>
        /// 位置
        /// </summary>
        private int position;
        /// <summary>
        /// MD5
        /// </summary>
        private string md5;
        /// <summary>
        /// 开始
        /// </summary>
        private bool start;
        /// <summary>
        /// 完成
        /// </summary>
        private bool complete;

        /// <summary>
        /// Copies every value from _item except the error flag, which keeps its current value;
        /// _item must not be null.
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

        public bool Error
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }

        public int No
        {
            get
            {
                return no;
            }
            set
            {
                no = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string URL
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        public int Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }

        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public string PositionText
        {
            get
            {
                string unit = "KB";
                // Position is in bytes, and the value starts in KB and is divided by 1024 again
                // for each step past 1024, so 3145728 bytes give 3072 KB, then 3 MB.
                float val = position / 1024f;
                if (val > 1024)
                {
                    val = val / 1024;
                    unit = "MB";
                }
                if (val > 1024)
                {
                    val = val / 1024;
                    unit = "GB";
                }
                // The # pattern prints no digits for zero and no trailing zeros, so 0 bytes give "
                // KB" and an exact 3 MB prints as "3 MB".
                return string.Format("{0:#.##} {1}", val, unit);
            }
        }

        public string SpeedText
        {
            get
            {
                // Shows nothing before any byte arrives, the received size while position is below
                // length, and the completion text once position reaches or passes length.
                if (position != 0)
                {
                    if (position < length)
                    {
                        return PositionText;
                    }
                    else
                    {
                        return "完成";
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public double Percent
        {
            get
            {
                // This is a fraction from 0 to 1, not a percentage, rounded to two places: 512 of
                // 2048 bytes gives 0.25. Because the division is in double, a zero length yields
                // NaN or infinity rather than an exception.
                return Math.Round(1.0 * position / length, 2);
            }
        }

        public string LengthText
        {
            get
            {
                string unit = "KB";
                float val = length / 1024f;
                if (val > 1024)
                {
                    val = val / 1024;
                    unit = "MB";
                }
                if (val > 1024)
                {
                    val = val / 1024;
                    unit = "GB";
                }
                // Uses the same scaling as PositionText but with at most one decimal: 1572864
                // bytes become 1536 KB, then "1.5 MB".
                return string.Format("{0:#.#} {1}", val, unit);
            }
        }

        public string MD5
        {
            get
            {
                return md5;
            }
            set
            {
                md5 = value;
            }
        }

        public bool Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
            }
        }

        public bool Complete
        {
            get
            {
                return complete;
            }
            set
            {
                complete = value;
            }
        }
    }
}
