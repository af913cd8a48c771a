/*
 * Declares the hardware contract for a handheld unit and the SystemTime structure that its clock
 * call takes. The contract covers scanner power and scanning, GPRS and WiFi links, signal and
 * battery readings, sleep and display control, printing, the cash drawer and volume settings. Most
 * calls return an int status or fill a buffer that the caller supplies.
 */
namespace ZenbeNia.Device.HardInterface
{
    #region Head File
    public interface IPosModule
    {
        int pdaIsOnConnect(byte[] ip);

        /// <summary>
        /// The caller owns sernum; len is passed by ref, so the implementation can read it and
        /// write a value back.
        /// </summary>
        bool pdaGetSerialNumber(byte[] sernum, ref int len);

        int pdaScanPwrOn();

        int pdaScanPwrOff();

        int pdaHardWareInit();

        void pdaHardWareDeInit();

        void pdaScanReminder(int mode);

        int pdaStartScan(byte[] barCode, uint barLen);

        int pdaReadSignal();

        int pdaReadSIMCARDIMSI(byte[] ID);

        /// <summary>
        /// pSignal is passed by ref, so a dial call can hand a signal value back to the caller.
        /// </summary>
        int pdaGPRSConnect(ref int pSignal);

        void pdaGPRSDisConnect();

        int pdaAutoSleepEN();

        int pdaAutoSleepDI();

        int pdaSetSleepTime(uint time);

        bool pdaSetTime(ref SystemTime st);

        int pdaSleep();

        int pdaGetBatState(ref uint pBatVol);

        int pdaCloseLCD();

        int pdaOpenLCD();

        void pdaCallControlPanel(int num);


        int pdaGetBthCom();

        int pdaQueryConnections();



        int pdaPrintInit();

        int pdaStartPrint();

        void pdaPrinter(byte[] data);

        void pdaEndPrint();

        void pdaPrintDeInit();

        void pdaOpenMoney();

        bool pdaSolviraNK();

        int pdaIsWIFILoaded();

        int pdaWifiAutoLoader();

        int pdaReadVersion();

        bool pdaPowerOffSystem();

        void pdaSetTrigger(uint mode);

        void pdaKeyVolSet(int vol);

        void pdaSystemVolSet(int vol);

        void pdaTouchSet();

        int pdaGetKeyVolState();

        int pdaGetSleepTime();

        int pdaGetSystemVol();

        int pdaAutosleepState();
    }

    #endregion

    #region 数据结构

    /// <summary>
    /// Eight ushort fields in the Win32 SYSTEMTIME order: year, month, day of week, day, hour,
    /// minute, second, millisecond. pdaSetTime takes it by ref.
    /// </summary>
    public struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    #endregion
}
