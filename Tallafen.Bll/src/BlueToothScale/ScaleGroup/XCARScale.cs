/*
 * Parses one scale reading by removing the "wn"/"WN" and "KG"/"kg" markers, then returns the
 * weight with two decimals and the unit "KG".
 */
using System;

namespace Tallafen.Bll.BlueToothScale.ScaleGroup
{
    public class XCARScale : AbsScaleAnalytic
    {
        public override string[] BluetoothFormatString(string str)
        {
            var resultStr = str.Replace("wn", "").Replace("KG", "").Replace("kg", "").Replace("WN", "");
            string[] strArray = new string[2];
            // decimal.Parse throws if anything besides a number is left. For example, "wn12.5kg"
            // becomes "12.5" and then "12.50".
            decimal tWeight = decimal.Parse(resultStr);
            strArray[0] = tWeight.ToString("0.00");
            strArray[1] = "KG";
            return strArray;
        }

        public override int MinDataLeng
        {
            get { return 10; }
        }        
    }
}
