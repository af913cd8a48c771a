/*
 * Declares the delegate that passes a text message to a display handler, and the SoundType codes:
 * None is 0 and the named sounds run from 1 to 7.
 */
using ZenbeNia.Device.Battery;
using ZenbeNia.Device.Net;
using ZenbeNia.Device.Scan;
using ZenbeNia.Device.Wireless;
using ZenbeNia.Device.HardInterface;

namespace ZenbeNia.Device
{
    /// <summary>
    /// 显示消息事件
    /// </summary>
    /// <param name="msg"></param>
    public delegate void ShowMessageHandler(string msg);

    /// <summary>
    /// 声音类型
    /// </summary>
    public enum SoundType
    {
        None =0,
        ScanEmpty =1,
        ScanError =2,
        ScanSound =3,
        NewMail =4,
        NewWrong =5,
        NewRight =6,
        NewWrong1 =7
    }
}
