/*
 * Reassembles weight frames that may arrive split over several messages. Fragments are buffered in
 * a static cache until an '=' is followed by at least six characters: five weight characters
 * stored in reverse order, then a sign character. The result is {weight, "Kg"}, and the weight
 * stays empty until a full frame is seen or when the digits do not parse; exceptions are
 * swallowed. The cache is static, so it is shared by every instance and fragments must be fed in
 * arrival order.
 */
using System;
using Tallafen.Bll.Properties;

namespace Tallafen.Bll.BlueToothScale.ScaleGroup
{
    public class SHYHRScale : AbsScaleAnalytic
    {
        private const int iLengthOfDatapart = 6;

        private static string sWeightDataCache = string.Empty;

        /// <summary>
        /// 解析蓝牙数据
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override string[] BluetoothFormatString(string msg)
        {
            string msgStr = string.Empty;
            string[] str = new string[] { string.Empty, "Kg" };
            try
            {
                if (string.IsNullOrEmpty(msg))
                    return str;
                int index = 0;
                //将数据保存起來，查找=+000000=
                index = msg.IndexOf('=');
                if (index == -1)
                {
                    //有可能数据还没了传完，所以首先Copy到集合中，一直有等到数据传到=000000+=为止
                    sWeightDataCache += msg;

                    // The cache is searched from its first '='. If no '=' has arrived yet, or the
                    // '=' has fewer than six characters after it, the call returns an empty weight
                    // and waits for more input.
                    index = sWeightDataCache.IndexOf('=');
                    if (index == -1)
                    {
                        return str;
                    }
                    else//确保在=后有6个数据块
                        if ((sWeightDataCache.Length - index - 1) >= iLengthOfDatapart)
                    {
                        msgStr = sWeightDataCache;
                    }
                    else
                    {
                        return str;
                    }

                }
                else
                if ((msg.Length - index - 1) >= iLengthOfDatapart)
                    {
                        // A message that already holds a full frame is parsed on its own without
                        // being appended to the cache. The cache is still cleared below.
                        msgStr = msg;
                    }
                    else
                    {
                        sWeightDataCache += msg;
                        return str;
                    }


                if (!string.IsNullOrEmpty(msgStr))
                {
                    index = msgStr.IndexOf('=');
                    if (index != -1 && (msgStr.Length - index - 1) >= iLengthOfDatapart)
                    {
                        // Clearing here drops any characters after the six that are used, along
                        // with older cached fragments.
                        sWeightDataCache = string.Empty;
                        string strWeight = msgStr.Substring(index + 1, iLengthOfDatapart);
                        //求数据的正负号
                        string sPlusOrMinus = strWeight.Substring(strWeight.Length - 1, 1);
                        strWeight = strWeight.Substring(0, strWeight.Length - 1);

                        //字符数组反转
                        char[] tempCharArr = strWeight.ToCharArray();
                        // For example, the six characters "5.210-" after '=' give sign "-" and
                        // digits "5.210", which reverse to "012.5", so the result is "-012.5". Any
                        // sign character other than "-" leaves the value positive.
                        Array.Reverse(tempCharArr);
                        str[0] = new string(tempCharArr);

                        try
                        {
                            decimal.Parse(str[0]);
                            if (sPlusOrMinus == "-")
                            {
                                str[0] = string.Format("{0}{1}", "-", str[0]);
                            }
                        }
                        catch (Exception)
                        {
                            str[0] = string.Empty;
                        }
                    }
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
