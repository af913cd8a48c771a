/*
 * Keeps the device message window handle in one place, starts and stops battery polling that
 * reports to that window, and holds a shared Bluetooth object and the scan sounds. Set
 * MessageFormIntPtr before Battery.StartWatch, because the handle is copied when watching starts.
 */
using System;
using Tallafen.Bll;
using ZenbeNia.Device;
using ZenbeNia.Device.Battery;
using ZenbeNia.Device.Wireless;

namespace Tallafen
{
    /// <summary>
    /// 接收设备消息的窗口: 登录窗体的消息窗口
    /// </summary>
    public static class API
    {
        public static IntPtr MessageFormIntPtr
        {
            get { return GlobalParam.msgHandler; }
            set { GlobalParam.msgHandler = value; }
        }
    }

    /// <summary>
    /// 电池监视, 电量变化发送到 API.MessageFormIntPtr
    /// </summary>
    public static class Battery
    {
        public static void StartWatch()
        {
            BatteryUtility battery = BatteryUtility.CreateInstance();
            // A handle set after this call reaches the monitor only when StartWatch runs again.
            battery.MsgHandler = API.MessageFormIntPtr;
            battery.StartWatch();
        }

        public static void StopWatch()
        {
            // CreateInstance returns the same instance, so this stops the timer that StartWatch
            // created.
            BatteryUtility.CreateInstance().StopWatch();
        }
    }

    /// <summary>
    /// 蓝牙电子秤的串口, 发件与蓝牙测试共用
    /// </summary>
    public static class Blue
    {
        public static readonly Bluetooth blueTooth = new Bluetooth();
    }

    /// <summary>
    /// 扫描提示音
    /// </summary>
    public static class tSoud
    {
        public const SoundType ScanRight = SoundType.NewRight;
        public const SoundType ScanWrong = SoundType.NewWrong;
    }
}
