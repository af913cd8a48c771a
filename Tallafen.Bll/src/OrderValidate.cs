/*
 * Classifies a scanned number as a child, main or bag order, or as invalid, by its length, first
 * character and check digits. The two-argument Validate first accepts loose child-order patterns
 * in VeryLoose and Rigorous modes. Every mode then ends in the one-argument Validate.
 */
using System;
using System.Text.RegularExpressions;

namespace Tallafen.Bll
{
    public sealed class OrderValidate
    {

        #region 验证是是数字
        /// <summary>
        /// 判断字符串是否全部由数字组成
        /// </summary>
        /// <param name="str">要验证的字符串</param>
        /// <returns></returns>
        private static bool isDigit(string str)
        {
            // An empty string passes because the loop has nothing to reject. Only ASCII 0 to 9
            // count as digits.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
        
        #region 验证
        /// <summary>
        /// 根据验证类型验证单号
        /// </summary>
        /// <param name="orderNo">单号</param>
        /// <param name="validType">验证类型</param>
        /// <returns></returns>
        public static OrderType Validate(string orderNo, int validType)
        {
            //宽类型验证
            if (validType == (int)OrderValidateType.VeryLoose || validType == (int)OrderValidateType.Rigorous)
            {
                //判断是否为子单号，如果是子单号验证，全为数字的子单号，位数必须为9位    tallafen=181010001
                //或为数字的子母单组合，位数必须为16位，且第12位为-      tallafen=130201-130201
                if (orderNo.Length == 9 && isDigit(orderNo))
                {
                    return OrderType.ChildOrder;
                }
                // Index 12 is the thirteenth character, so this accepts 12 digits, a '-', then 3
                // digits, as in "123456789012-345".
                if (orderNo.Length == 16 && orderNo[12] == '-'
                    && isDigit(orderNo.Substring(0, 12)) && isDigit(orderNo.Substring(13, 3)))
                {
                    return OrderType.ChildOrder;
                }
            }

            //最严格型验证
            return Validate(orderNo);
        }

        /// <summary>
        /// 验证单号
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public static OrderType Validate(string orderNo)
        {
            // A null number throws here, before the try block is reached.
            if (orderNo.Length <= 0)
                return OrderType.Invalidation;

            OrderType vtReturnTypes = OrderType.Invalidation;

            int nLength = orderNo.Length;
            try
            {
                // The 'A' prefix is tested before length, so an 8-character code starting with 'A'
                // is invalid rather than a bag order. 'A' codes of any length other than 10 or 12
                // are invalid too.
                if (orderNo[0] == 'A')
                {
                    if (nLength == 10)
                    {
                        int nSumValue = CharToInt32(orderNo[1]) * 8 + CharToInt32(orderNo[2]) * 6 + CharToInt32(orderNo[3]) * 4 + CharToInt32(orderNo[4]) * 2 + CharToInt32(orderNo[5]) * 3 + CharToInt32(orderNo[6]) * 5 + CharToInt32(orderNo[7]) * 9 + CharToInt32(orderNo[8]) * 7;

                        // Digits 1 to 8 carry weights 8,6,4,2,3,5,9,7. For "A123456786" the
                        // weighted sum is 204, so 10 - 4 = 6, which matches the last digit and
                        // makes it a child order.
                        int nSumMod = ((nSumValue % 10) == 0) ? 0 : 10 - (nSumValue % 10);

                        if (nSumMod == CharToInt32(orderNo[9]))
                            vtReturnTypes = OrderType.ChildOrder;
                    }
                    else if (nLength == 12)
                    {
                        int nSumValue = CharToInt32(orderNo[1]) * 8 + CharToInt32(orderNo[2]) * 6 + CharToInt32(orderNo[3]) * 4 + CharToInt32(orderNo[4]) * 2 + CharToInt32(orderNo[5]) * 3 + CharToInt32(orderNo[6]) * 5 + CharToInt32(orderNo[7]) * 9 + CharToInt32(orderNo[8]) * 7;

                        int nSumMod = ((nSumValue % 10) == 0) ? 0 : 10 - (nSumValue % 10);

                        if (nSumMod == CharToInt32(orderNo[9]))
                        {
                            // The 12-character form must also not end in "00".
                            if (orderNo.Substring(10, 2) != "00")
                                vtReturnTypes = OrderType.ChildOrder;
                        }

                    }
                }
                else if (nLength <= 25 && nLength >= 9)
                {
                    // Any other string of 9 to 25 characters is a main order, whatever characters
                    // it holds.
                    vtReturnTypes = OrderType.MainOrder;
                }
                else if (nLength == 8)
                {
                    if (Regex.IsMatch(orderNo, "^[A-Za-z0-9]+$"))
                        vtReturnTypes = OrderType.BagOrder;
                }
                else if (nLength == 6)
                {
                    // For example, "123455" sums its first five digits to 15, so 10 - 5 = 5, which
                    // equals the last digit and makes it a bag order.
                    int nSumValue = CharToInt32(orderNo[0]) + CharToInt32(orderNo[1]) + CharToInt32(orderNo[2]) + CharToInt32(orderNo[3]) + CharToInt32(orderNo[4]);

                    int nSumMod = ((nSumValue % 10) == 0) ? 0 : 10 - (nSumValue % 10);

                    if (nSumMod == CharToInt32(orderNo[5]))
                        vtReturnTypes = OrderType.BagOrder;
                }
            }
            catch (Exception ex)
            {
                // A non-digit in a checked position makes Convert.ToInt32 throw FormatException,
                // which is logged here and becomes Invalidation.
                ZenbeNia.Log.WriteLog(string.Format("单号 {0} 验证失败！", orderNo), ex);
                vtReturnTypes = OrderType.Invalidation;
            }

            return vtReturnTypes;
        }

        private static int CharToInt32(char c)
        {
            return Convert.ToInt32(c.ToString());
        }
        #endregion

    }

}
