using ZenbeNia.Device.HardInterface;
using ZenbeNia.Device.Properties;

namespace ZenbeNia.Device.Battery
{
    /// <summary>
    /// 电源状态
    /// </summary>
    public enum PowerStatus
    {
        Battery = 0,
        AC = 1,
        /// <summary>
        /// None is -1, so a PowerStatus left at its default value is Battery, not None.
        /// </summary>
        None = -1,
        /// <summary>
        /// On AC the battery charges; Off means off the mains, on battery.
        /// </summary>
        CHARGING = AC,
        Off = Battery
    }
    /// <summary>
    /// 电池电量状态
    /// </summary>
    public enum BatvalueEnum
    {
        /// <summary>
        /// Ordered by charge level, so values compare numerically. None, at 0, is the default.
        /// </summary>
        xHigh = 5,
        High = 4,
        Normal = 3,
        Low = 2,
        xLow = 1,
        None = 0,
        /// <summary>
        /// Bars shown: B0 none, B1 one.
        /// </summary>
        B0 = None,
        B1 = xLow
    }
    /// <summary>
    /// 电池电量变更事件
    /// </summary>
    /// <param name="Batvalue">电池电量</param>
    public delegate void BatteryValueHandler(BatvalueEnum batteriesValue, PowerStatus status);  
}
