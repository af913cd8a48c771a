/*
 * Reassembles weight frames that may arrive split over several messages, keeping fragments in a
 * static cache until an '=' has at least six characters after it. Those six are read as a sign
 * character followed by five weight characters. It returns {weight, "Kg"}, with the weight empty
 * while the frame is incomplete or when the characters do not parse, and it swallows any
 * exception. The cache is static, so it is shared by every instance and relies on fragments
 * arriving in order.
 */
using System;
using Tallafen.Bll.Properties;

namespace Tallafen.Bll.BlueToothScale.ScaleGroup
{
    public class SHYHScale : AbsScaleAnalytic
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
                    //有可能数据还没了传完，所以首先Copy到集合中，一直有等到数据传到==为止
                    sWeightDataCache += msg;

                    // The search starts from the first '=' in the accumulated cache. If that '='
                    // lacks six following characters, the call returns an empty weight and waits
                    // for later fragments.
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
                        // A message holding a complete frame is parsed alone, but the cache is
                        // still cleared below, so older fragments are dropped.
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
                        sWeightDataCache = string.Empty;
                        string strWeight = msgStr.Substring(index + 1, iLengthOfDatapart);

                        //求数据的正负号
                        string sPlusOrMinus = strWeight.Substring(0, 1);
                        // For example, "=+012.5" gives sign "+" and value "012.5", while "=-012.5"
                        // gives "-012.5".
                        strWeight = strWeight.Substring(1);
                        str[0] = strWeight;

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
