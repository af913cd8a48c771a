/*
 * Loads, unloads or reloads the Wi-Fi module through PosModule.SpWifiAutoLoader. SpIsWIFILoaded (0
 * unloaded, 1 loaded) decides whether a call is needed, because the same loader call is used both
 * to load and to unload.
 */
using ZenbeNia.Device.HardInterface;

namespace ZenbeNia.Device.Net
{
    public class WifiUtility
    {
        /// <summary>
        /// 打开Wifi网络,如已打开则不做任何操作
        /// </summary>
        public static void OpenWifiNet()
        {
            if (PosModule.SpIsWIFILoaded() == 0)//Wifi网络未打开(模块未加载没有或没有插入)
            {
                PosModule.SpWifiAutoLoader();//打开wifi网络(模块加载)
            }
        }

        /// <summary>
        /// 关闭Wifi网络如不存在WIFI明堂则不做任何操作
        /// </summary>
        public static void CloseWifiNet()
        {
            if (PosModule.SpIsWIFILoaded() == 1)//Wifi网络已经打开
            {
                PosModule.SpWifiAutoLoader();//关闭wifi网络(模块卸载)
            }
        }

        /// <summary>
        /// 重启WIFI模块
        /// </summary>
        public static void ResetWifiNet()
        {
            if (PosModule.SpIsWIFILoaded() == 1)
            {
                // With the module loaded, the first call unloads it and the second loads it again;
                // when it is not loaded, a single call loads it.
                PosModule.SpWifiAutoLoader();
                PosModule.SpWifiAutoLoader();
            }
            else
            {
                PosModule.SpWifiAutoLoader();
            }
        }
    }
}
