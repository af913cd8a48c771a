/*
 * Static helpers over native device calls. Most methods forward straight to the PosModule interop
 * layer and return its status code unchanged. A few convert between managed and native forms, such
 * as a DateTime into a SystemTime struct, or a fixed 50-byte ASCII buffer into a trimmed string.
 * Two functions imported from coredll.dll show or hide system windows that are looked up by name.
 * No state is shared; Initilize and Deinitilize pair the hardware start and shutdown.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZenbeNia.Device.Core
{
    /// <summary>
    /// 一些系统的操作
    /// </summary>
    public class Sys
    {
        /// <summary>
        /// Handles are declared as int. A FindWindow result of 0 means no window matched, and
        /// callers then skip ShowWindow.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "ShowWindow")]
        internal static extern int ShowWindow(int hwnd, int nCmdShow);
        [DllImport("coredll.dll", EntryPoint = "FindWindow")]
        internal static extern int FindWindow(string lpWindowName, string lpClassName);
        /// <summary>
        /// These are the standard Win32 show commands: 5 shows the window and 0 hides it.
        /// </summary>
        const int SW_SHOW = 5;
        const int SW_HIDE = 0;

        /// <summary>
        /// The constructor is private because every member is static, so no instance is made.
        /// </summary>
        private Sys()
        {
        }

        /// <summary>
        /// 获取电池电量
        /// </summary>
        /// <param name="status">电池供电状态</param>
        /// <returns>剩余电量,单位:毫安</returns>
        public static int GetBatteryValue(out int status)
        {
            // The native call fills value by reference and returns the supply status through
            // status. The unsigned reading is then cast to int.
            UInt32 value = 0;
            status = HardInterface.PosModule.SpGetBatState(ref value);
            return (int)value;
        }
        /// <summary>
        /// 初始化系统.
        /// </summary>
        public static int Initilize()
        {
            return HardInterface.PosModule.SpHardWareInit();
        }
        /// <summary>
        /// 反初始化系统
        /// </summary>
        public static void Deinitilize()
        {
            HardInterface.PosModule.SpHardWareDeInit();
        }
        /// <summary>
        /// 设置任务栏显示或隐藏
        /// </summary>
        /// <param name="show">要显示还是隐藏任务栏</param>
        public static void TastBarVisible(bool show)
        {
            // Looks up the taskbar window by its fixed name and shows or hides it. When the window
            // is not found, nothing happens.
            int hwnd = Sys.FindWindow("HHTaskBar", null);
            if (hwnd != 0)
            {
                Sys.ShowWindow(hwnd, show ? SW_SHOW : SW_HIDE);
            }
        }
        public static void BlueManagerVisible(bool show)
        {
            // Same pattern as TastBarVisible, but the name goes in the second FindWindow argument.
            int gethwnd = Sys.FindWindow(null, "BluetoothManager");
            if (gethwnd != 0)
            {
                Sys.ShowWindow(gethwnd, show ? SW_SHOW : SW_HIDE);
            }
        }
        /// <summary>
        /// 使用指定的时间来设置系统时间
        /// </summary>
        /// <param name="dt">指定的时间</param>
        /// <returns>设置时间成功</returns>
        public static bool SetSystemTime(DateTime dt)
        {
            // Each DateTime part is copied field by field. DayOfWeek converts with Sunday as 0, so
            // a Tuesday gives wDayOfWeek 2.
            HardInterface.SystemTime time=new HardInterface.SystemTime();
            time.wYear = (ushort)dt.Year;
            time.wMonth = (ushort)dt.Month;
            time.wDay = (ushort)dt.Day;
            time.wHour = (ushort)dt.Hour;
            time.wMinute = (ushort)dt.Minute;
            time.wSecond = (ushort)dt.Second;
            time.wMilliseconds = (ushort)dt.Millisecond;
            time.wDayOfWeek = (ushort)dt.DayOfWeek;

            return HardInterface.PosModule.SpSetTime(ref time);
        }

        /// <summary>
        /// 获取机器序列号
        /// </summary>
        /// <returns>序列号</returns>
        public static string SerialNumber()
        {
            // length is passed by reference but not read back. The whole 50-byte buffer is decoded
            // and trailing NUL characters are trimmed, so a 12-character serial followed by zero
            // bytes yields those 12 characters.
            int length = 50;
            byte[] buffer = new byte[50];
            if (!HardInterface.PosModule.SpGetSerialNumber(buffer, ref length))
            {
                // A false native result gives an empty string rather than an exception.
                return string.Empty;
            }
            string serial = System.Text.Encoding.ASCII.GetString(buffer, 0, 50);
            return serial.TrimEnd('\0');
        }
        /// <summary>
        /// 读取DeviceID
        /// </summary>
        /// <returns>返回DeviceID</returns>
        [Obsolete("暂停使用!请使用SerialNumber方法.")]
        public static string DeviceID()
        {
            // Any exception from the native read is swallowed and turns into an empty string. The
            // native result code itself is not checked.
            try
            {
                byte[] buffer = new byte[50];
                HardInterface.PosModule.SpReadSIMCARDIMSI(buffer);
                string serial = System.Text.Encoding.ASCII.GetString(buffer, 0, 50);
                return serial.TrimEnd('\0');
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 返回自动睡眠状态
        /// </summary>
        public static int GetAutoSleepstatus()
        {
            return HardInterface.PosModule.SpAutosleepState();
        }
        /// <summary>
        /// 设置系统睡眠
        /// </summary>
        /// <param name="Enabled">真:进入自动睡眠/假:退出自动睡眠</param>
        /// <returns>设置成功</returns>
        public static int AutoSleep(bool Enabled)
        {
            // Each branch returns the native result.
            if (Enabled)
                return HardInterface.PosModule.SpAutoSleepEN();
            else
                return HardInterface.PosModule.SpAutoSleepDI();
        }
        /// <summary>
        /// 系统进入熄屏状态
        /// </summary>
        /// <returns>进入设置成功</returns>
        public static int EnterSleep()
        {
            return HardInterface.PosModule.SpSleep();
        }
        /// <summary>
        /// The function ID is passed straight through; its meaning belongs to the native
        /// control-panel call.
        /// </summary>
        public static void ControlLoader(int funcionID)
        {
            HardInterface.PosModule.SpCallControlPanel(funcionID);
        }
        /// <summary>
        /// 设置LCD背光开
        /// </summary>
        /// <returns>成功</returns>
        public static int LCDOpen()
        {
            return HardInterface.PosModule.SpOpenLCD();
        }
        /// <summary>
        /// 设置LCD背光关
        /// </summary>
        /// <returns>成功</returns>
        public static int LCDClose()
        {
            return HardInterface.PosModule.SpCloseLCD();
        }
        /// <summary>
        /// 驱动震动电机
        /// </summary>
        public static void Motor()
        {
            // Same native call as SoundReminder(1).
            HardInterface.PosModule.SpScanReminder(1);
        }
        /// <summary>
        /// 检查设备是否为Supoin设备
        /// </summary>
        public static bool ValidSolviraPDA()
        {
            return HardInterface.PosModule.IsSolviraNK();
        }
        /// <summary>
        /// 获取PDA插入的SIM卡的iccid
        /// </summary>
        /// <returns>iccid</returns>
        public static string SimcardMSI()
        {
            byte[] buffer = new byte[50];
            // Only -1 from the native read counts as failure. Any other result decodes the 50-byte
            // buffer and trims trailing NULs. DeviceID reads the same native function.
            if (HardInterface.PosModule.SpReadSIMCARDIMSI(buffer) == -1)
                return string.Empty;
            else
            {
                return System.Text.Encoding.ASCII.GetString(buffer, 0, 50).TrimEnd('\0');
            }
        }
        /// <summary>
        /// 设置手机睡眠时间
        /// </summary>
        /// <param name="time">如果小于30秒，那么将暂时停用睡眠功能。</param>
        /// <returns>设置成功</returns>
        public static int SetSleeptime(uint time)
        {
            // The value is passed unchanged. Whether values under 30 seconds suspend sleep, as the
            // doc comment says, is up to the native side.
            return HardInterface.PosModule.SpSetSleepTime(time);
        }
        /// <summary>
        /// 获取手机睡眠时间
        /// </summary>
        /// <returns>当前时间，单位秒</returns>
        public static int GetSleeptime()
        {
            return HardInterface.PosModule.SpGetSleepTime();
        }
        /// <summary>
        /// 获取PDA的型号
        /// </summary>
        /// <returns>返回型号</returns>
        public static int PDAVersion()
        {
            return HardInterface.PosModule.SpReadVersion();
        }
        /// <summary>
        /// 关机
        /// </summary>
        public static bool Suspend()
        {
            return HardInterface.PosModule.SpPowerOffSystem();
        }

        /// <summary>
        /// 设置按键音是否开启
        /// </summary>
        /// <param name="mode">模式: 0 关闭 1 开启</param>
        public static void SetKeyVolumnStatus(int mode)
        {
            // mode is forwarded without a range check, so values other than 0 or 1 reach the
            // native call as given.
            HardInterface.PosModule.SpKeyVolSet(mode);
        }

        /// <summary>
        /// 获取按键音是否开启
        /// </summary>
        /// <returns>0 关闭 1 开启</returns>
        public static int GetKeyVolumnStatus()
        {
            return HardInterface.PosModule.SpGetKeyVolState();
        }
        /// <summary>
        /// 设置系统音量0~5
        /// </summary>
        public static void SetSystemVolumn(int vol)
        {
            // vol is not clamped to the documented 0~5 range here.
            HardInterface.PosModule.SpSystemVolSet(vol);
        }
        /// <summary>
        /// 获取系统音量0~5
        /// </summary>
        public static int GetSystemVolumn()
        {
            return HardInterface.PosModule.SpGetSystemVol();
        }

        /// <summary>
        /// 设置触觉反馈
        /// </summary>
        public static void SetTouch()
        {
            HardInterface.PosModule.SpTouchSet();
        }
        /// <summary>
        /// 提示音(或者震动电机)
        /// </summary>
        /// <param name="mode">模式:1 嘀一声音或者震动电机工作 2 嘟一声音或者电机震动 3 嘟嘟声音或者电机工作两次 4 嘟----声音或者电机4次工作 5 嘟--嘟--声音/电机震动一次</param>
        public static void SoundReminder(int mode)
        {
            // mode picks one of the tone or vibration patterns listed above and is forwarded
            // unchecked.
            HardInterface.PosModule.SpScanReminder(mode);
        }

    }
}
