/*
 * Pulls a signed weight out of text received from a scale and returns {weight, "Kg"}, trying at
 * most five CRLF-terminated lines. The weight stays empty when no usable line is found or the
 * number does not parse. Any exception, such as too few characters after the sign, is swallowed
 * and the result built so far is returned.
 */
using System;

namespace Tallafen.Bll.BlueToothScale.ScaleGroup
{
    public class CWB22Scale : AbsScaleAnalytic
    {
        /// <summary>
        /// 解析蓝牙数据
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override string []BluetoothFormatString(string msg)
        {
            string[] str = new string[] { string.Empty, "Kg" };
            try
            {
                if (string.IsNullOrEmpty(msg))
                    return str;

                int index = 0;
                int count=0;
                while (count < 5)
                {
                    // Lines shorter than 10 characters are dropped. When no CRLF remains, IndexOf
                    // gives -1 and Substring drops only the first character. A long line with
                    // neither sign is skipped as well, and every pass uses one of the five tries.
                    index = msg.IndexOf("\r\n");
                    if (index < 10)
                    {
                        msg = msg.Substring(index + 2);
                    }
                    else
                    {
                        string value = msg.Substring(0, index);
                        if (value.Contains("+"))
                        {
                            // Takes the seven characters after the sign and trims leading spaces,
                            // so the line "XXXX+  1.250kg" gives "1.250". Text that decimal.Parse
                            // rejects becomes empty, and the loop ends either way.
                            str[0] = value.Substring(value.IndexOf('+') + 1, 7).TrimStart(new char[] { ' ' });
                            //判断是否为数字
                            try
                            {
                                decimal.Parse(str[0]);
                            }
                            catch (Exception)
                            {
                                str[0] = string.Empty;
                            }
                            break;
                        }
                        if (value.Contains("-"))
                        {
                            // Works like the plus case but prefixes "-", so "XXXX-  1.250kg" gives
                            // "-1.250". Because '+' is tested first, a line containing both signs
                            // counts as positive.
                            str[0] = string.Format("-{0}", value.Substring(value.IndexOf('-') + 1, 7).TrimStart(new char[] { ' ' }));
                            //判断是否为数字
                            try
                            {
                                decimal.Parse(str[0]);
                            }
                            catch (Exception)
                            {
                                str[0] = string.Empty;
                            }
                            break;
                        }
                        msg = msg.Substring(index + 2);
                    }
                    count++;
                }
            }
            catch (Exception)
            {

            }
            return str;
        }

        public override int MinDataLeng
        {
            get { return 10; }
        }


    }
}
