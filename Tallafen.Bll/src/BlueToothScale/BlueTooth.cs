/*
 * Turns raw text read from a Bluetooth scale into a formatted weight, and lists the scale types
 * the app can be set to. Init must run first: it asks ScaleFactory for the parser matching a type
 * key and keeps it in the shared absScale field, which FormatString then uses for every reading.
 * LoadBlueType builds the key/name pairs from the client configuration that a caller would offer
 * as choices.
 */
using System;
using System.Collections.Generic;
using Tallafen.Bll.BlueToothScale.ScaleGroup;
using Tallafen.Entity;
using ZenbeNia.Web.Analysis;
using ZenbeNia;
namespace Tallafen.Bll.BlueToothScale
{
    public static class BlueTooth
    {
        private static AbsScaleAnalytic absScale = null;
        public static void Init(string blueToothType)
        {
            try
            {
                // If CreateAnalytic throws, the exception is logged and absScale keeps its
                // previous value, which is null on the first call.
                absScale = ScaleFactory.CreateAnalytic(blueToothType);
            }
            catch (Exception ex)
            {
                Log.WriteLog("蓝牙解析初始化失败", ex);
            }
        }
        public static string[] FormatString(string str)
        {
            // Without a parser, the user is warned with a message box and gets a fallback pair: a
            // zero weight "0.00" and an empty unit.
            if (absScale != null)
                return absScale.BluetoothFormatString(str);
            else
            {
                System.Windows.Forms.MessageBox.Show("蓝牙解析初始化失败!", "系统提示",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return new string[] { "0.00", string.Empty };
            }
        }

        public static IList<tKeyValue> LoadBlueType()
        {
            IList<tKeyValue> lstKeyValue = new List<tKeyValue>();
            try
            {
                // "BlueEntType" holds a comma-separated list of keys, and each key in turn names
                // its own config entry whose value becomes the display text.
                string[] scaleArr = ClientXml.Instance.ConfigureList["BlueEntType"].Value.Split(',');
                foreach (string item in scaleArr)
                {
                    lstKeyValue.Add(new tKeyValue {
                        Key = item, Value = ClientXml.Instance.ConfigureList[item].Value
                    });
                }
            }
            catch (Exception ex)
            {
                // Pairs added before a failure stay in the list, so a caller can get a partial
                // list or an empty one.
                Log.WriteLog("从配置文件读取蓝牙称类型失败", ex);
            }
            return lstKeyValue;
        }
    }
}
