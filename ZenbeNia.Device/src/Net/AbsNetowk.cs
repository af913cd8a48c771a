using System.Net.NetworkInformation;
using ZenbeNia.Device.Properties;
using ZenbeNia.Device.HardInterface;


namespace ZenbeNia.Device.Net
{
    /// <summary>
    /// 事件消息 
    /// </summary>
    /// <param name="message"></param>
    /// <param name="semaphore"></param>
    public delegate void NetworkMessageHandler(string message, int semaphore);
    public delegate void NetworkSemaphoreHandler(SemaphoreType semap);

    /// <summary>
    /// 网络类型
    /// </summary>
    public enum NetworkType
    {
        /// <summary>
        /// None is -1, so a NetworkType left at its default value is EDGE.
        /// </summary>
        None = -1,
        EDGE = 0,
        WIFI = 1,
        /// <summary>
        /// GPRS dials as EDGE does; PDA works offline, as None.
        /// </summary>
        GPRS = EDGE,
        PDA = None
    }

    /// <summary>
    /// 网络信号等级
    /// </summary>
    public enum SemaphoreType
    {
        xHigh = 5,
        High = 4,
        Normal = 3,
        Low = 2,
        xLow = 1,
        /// <summary>
        /// Higher values mean a stronger signal. NoConnect, at 0, is the default and Mobile's
        /// starting level.
        /// </summary>
        NoConnect = 0
    }

    /// <summary>
    /// 网络类型
    /// </summary>
    public enum NetType : int
    {
        /// <summary>
        /// Values are distinct powers of two, so they can be combined bitwise.
        /// </summary>
        No = 0x00,
        USB = 0x2,
        GPRS = 0x4,
        DM9000 = 0x8,
        BLUETOOTH=0x10,
        Wifi = 0x20
    }

    /// <summary>
    /// SpQueryConnections codes the network classes test for. Connect is a link the device keeps up
    /// by itself (the USB cradle), so there is nothing to dial or hang up.
    /// </summary>
    public static class CONNECT_STATUS
    {
        public const int Connect = (int)NetType.USB;
    }
}
