/*
 * Controls the barcode scanner through static native calls. Initilize and Deinitilize switch the
 * scan module's power, guarded by a shared isOpen flag so that repeated calls do nothing.
 * StartScan reads one code into a 2048-byte buffer, decodes it (ASCII by default) and trims
 * trailing NUL characters. The ScanType overloads add sound or vibration feedback after the read.
 * StartScan itself does not check isOpen.
 */
using System;
using System.Text;

namespace ZenbeNia.Device.Scan
{
    /// <summary>
    /// 扫描仪
    /// </summary>
    public class Scanner
    {
        /// <summary>
        /// 存放当前状态
        /// </summary>
        private static bool isOpen = false;
        private Scanner()
        {
        }
        /// <summary>
        /// 初始化扫描模块
        /// </summary>
        public static void Initilize()
        {
            if (!isOpen)
            {
                // The flag is set only after the power call returns. A throwing call leaves it
                // false, so a later Initilize tries again.
                HardInterface.PosModule.SpScanPwrOn();
                isOpen = true;
            }
        }
        /// <summary>
        /// 反初始化扫描模块
        /// </summary>
        public static void Deinitilize()
        {
            if (isOpen)
            {
                // The flag is cleared before powering off, so a throwing power-off still leaves
                // the module marked closed.
                isOpen = false;
                HardInterface.PosModule.SpScanPwrOff();
            }
        }
        /// <summary>
        /// 开始扫描并读取条码
        /// </summary>
        /// <returns>条码</returns>
        public static string StartScan()
        {
            return StartScan(Encoding.ASCII);
        }
        /// <summary>
        /// 开始扫描并读取条码
        /// </summary>
        /// <param name="encode">编码方式</param>
        /// <returns>条码</returns>
        public static string StartScan(Encoding encode)
        {
            try
            {
                byte[] buffer = new byte[2048];
                // The native return value is not checked. A read that writes nothing gives an
                // empty string after trimming, because a new buffer starts zeroed.
                HardInterface.PosModule.SpStartScan(buffer, 2048);
                string data = encode.GetString(buffer, 0, 2048);
                return data.TrimEnd('\0');
            }
            catch
            {
                // Any failure during the read or the decode returns this fixed text instead of
                // throwing.
                return "Scan Error!"; 
            }
        }
        /// <summary>
        /// 开始扫描并读取条码
        /// </summary>
        /// <param name="mode">扫描模式枚举值</param>
        /// <returns>条码</returns>
        public static string StartScan(ScanType mode)
        {
            return StartScan(mode, Encoding.ASCII);
        }
        /// <summary>
        /// 开始扫描并读取条码
        /// </summary>
        /// <param name="mode">扫描模式枚举值</param>
        /// <param name="encode">编码方式</param>
        /// <returns>条码</returns>
        public static string StartScan(ScanType mode,Encoding encode)
        {
            string data;
            try
            {
                byte[] buffer = new byte[2048];
                HardInterface.PosModule.SpStartScan(buffer, 2048);
                data = encode.GetString(buffer, 0, 2048);
                data = data.TrimEnd('\0');
            }
            catch
            {
                // A read error returns before any feedback plays.
                return "Scan Error!";
            }
            // Feedback only follows a non-empty read; ScanEmptySound alone also sounds on an
            // empty one. A feedback failure does not lose the read.
            try
            {
                switch (mode)
                {
                    case ScanType.MotorSound:
                        if (!string.IsNullOrEmpty(data))
                        {
                            SoundPlay.Play(SoundType.ScanSound);
                            // The scan sound starts before vibration pattern 1.
                            HardInterface.PosModule.SpScanReminder(1);
                        }
                        break;
                    case ScanType.Motor:
                        if (!string.IsNullOrEmpty(data))
                            HardInterface.PosModule.SpScanReminder(1);
                        break;
                    case ScanType.Sound:
                        if (!string.IsNullOrEmpty(data))
                            SoundPlay.Play(SoundType.ScanSound);
                        break;
                    case ScanType.ScanEmptySound:
                        if (!string.IsNullOrEmpty(data))
                            SoundPlay.Play(SoundType.ScanSound);
                        else
                            SoundPlay.Play(SoundType.ScanEmpty);
                        break;
                    // None, and any value not listed here, gives no feedback.
                    case ScanType.None:
                        break;
                }
            }
            catch
            {
            }
            return data;
        }
        /// <summary>
        /// 设置扫描触发方式
        /// </summary>
        public static void SetScanType(uint mode)
        {
            // The mode code goes straight to the native trigger setting.
            HardInterface.PosModule.SpSetTrigger(mode);
        }
    }
}
