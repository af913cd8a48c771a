/*
 * Splits a CRLF-terminated scale reading into number and unit, taking them from the last two
 * space-separated tokens of its first line. Input that does not end with CRLF, or whose first line
 * has neither sign, yields two nulls. A null message or a first line with fewer than two tokens
 * throws, since nothing here catches.
 */
using System;

namespace Tallafen.Bll.BlueToothScale.ScaleGroup
{
    public class MSDScale:AbsScaleAnalytic
    {
        /// <summary>
        /// 解析蓝牙数据
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override string[] BluetoothFormatString(string msg)
        {
            string[] str = new string[2];
            if (msg.EndsWith("\r\n"))
            {
                string[] ss = msg.Split(new char[] { '\r', '\n' });
                if (ss.Length > 1)
                {//从第一个开始到回车前面的数字

                    if (ss[0].Contains("+"))
                    {
                        // For example, "ST +   1.25 kg" splits into "ST", "+", "", "", "1.25",
                        // "kg". The value is not checked to be a number, and the minus branch only
                        // prefixes "-".
                        string[] tempss = ss[0].Split(new char[] { ' ' });
                        int len = tempss.Length;
                        str[0] = tempss[len - 2].Trim();
                        str[1] = tempss[len - 1].Trim();
                    }
                    else if (ss[0].Contains("-"))
                    {
                        string[] tempss = ss[0].Split(new char[] { ' ' });
                        int len = tempss.Length;
                        str[0] = "-" + tempss[len - 2].Trim();
                        str[1] = tempss[len - 1].Trim();
                    }
                }
            }
            return str;
        }

        public override int MinDataLeng
        {
            get { return 10; }
        }


    }
}
