/*
 * Binds the functions of spHardWareInterface.dll through P/Invoke and exposes each one through
 * IPosModule. Every pda method forwards its arguments to the matching native function and returns
 * its result unchanged, with no checks or translation. The library is named without a path, so the
 * platform loader's DLL search order decides which file is loaded. Each function is looked up at
 * its first call, so a missing library or export surfaces as an exception from that call, not at
 * construction.
 */
namespace ZenbeNia.Device.HardInterface
{
    /// <summary>
    /// Holds no state, so every instance behaves the same; ordering and threading rules are those
    /// of the native library.
    /// </summary>
    internal class PosModule_cur : IPosModule
    {
        /// <summary>
        /// The byte array reaches native code as a pointer to its elements without its length, so
        /// the caller must allocate it at the size the native side works with.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        private static extern int SpIsOnConnect(
        byte[] ip);

        /// <summary>
        /// len is passed by reference, so native code can read it and write a new value back. The
        /// bool return is marshaled as a 4-byte Win32 BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern bool SpGetSerialNumber(byte[] sernum, ref int len);

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpScanPwrOn();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpScanPwrOff();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpHardWareInit();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpHardWareDeInit();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpScanReminder(int mode);
        //--------------------条码扫描---------------------
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpStartScan(byte[] barCode, uint barLen);
        //--------------------GPRS-------------------------
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpReadSignal();

        /// <summary>
        /// Only the array's address is passed, so ID must be allocated before the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpReadSIMCARDIMSI(byte[] ID);

        /// <summary>
        /// pSignal is a ref parameter; whatever the native function writes lands in the caller's
        /// variable.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpGPRSConnect(ref int pSignal);

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpGPRSDisConnect();
        //--------------------电源---------------------
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpAutoSleepEN();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpAutoSleepDI();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpSetSleepTime(uint time);

        /// <summary>
        /// SystemTime is passed by reference, so its managed field layout must match the structure
        /// the native function reads.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern bool SpSetTime(ref SystemTime st);

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpSleep();

        /// <summary>
        /// Returns an int status and separately writes the reading into pBatVol through the
        /// reference.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpGetBatState(ref uint pBatVol);

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpCloseLCD();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpOpenLCD();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpCallControlPanel(int num);
        //--------------------蓝牙---------------------
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpGetBthCom();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpQueryConnections();
        //--------------------打印---------------------
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpPrintInit();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpStartPrint();

        /// <summary>
        /// Returns void, so pdaPrinter has no status to pass back; the whole array is handed over
        /// in one call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpPrinter(byte[] data);

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpEndPrint();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpPrintDeInit();
        //-----------------钱箱--------------
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpOpenMoney();
        //-----------------wifi--------------
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll", EntryPoint = "spIsWIFILoaded")]
        static extern int SpIsWIFILoaded();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpWifiAutoLoader();

        /// <summary>
        /// Declared without the Sp prefix; the export is looked up by the method name exactly as
        /// written.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern bool IsSolviraNK();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpReadVersion();

        /// <summary>
        /// The BOOL result is marshaled to a managed bool and passed back unchanged by
        /// pdaPowerOffSystem.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern bool SpPowerOffSystem();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpSetTrigger(uint mode);

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpKeyVolSet(int vol);

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpSystemVolSet(int vol);

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern void SpTouchSet();
        //读取按键声音开关state
        //0----关闭
        //1----开启
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpGetKeyVolState();
        //读取休眠时间
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpGetSleepTime();
        //读取系统音量
        //音量增加返回1;音量下降返回0,异常返回-1
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SpGetSystemVol();
        //用于识别自动休眠状态
        //1-----进入自动休眠状态
        //0-----解除自动休眠
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        static extern int SPAutosleepState();




        #region IPosModule 成员

        /// <summary>
        /// The wrappers below add no logic. Changing a signature means changing both the extern and
        /// the IPosModule member it serves.
        /// </summary>
        public int pdaIsOnConnect(byte[] ip)
        {
            return SpIsOnConnect(ip);
        }

        /// <summary>
        /// len goes through by reference, so the caller's variable sees whatever the native call
        /// writes into it.
        /// </summary>
        public bool pdaGetSerialNumber(byte[] sernum, ref int len)
        {
            return SpGetSerialNumber(sernum, ref len);
        }

        public int pdaScanPwrOn()
        {
            return SpScanPwrOn();
        }

        public int pdaScanPwrOff()
        {
            return SpScanPwrOff();
        }

        public int pdaHardWareInit()
        {
            return SpHardWareInit();
        }

        public void pdaHardWareDeInit()
        {
            SpHardWareDeInit();
        }

        public void pdaScanReminder(int mode)
        {
            SpScanReminder(mode);
        }

        /// <summary>
        /// barLen is passed separately from barCode, and nothing here checks it against
        /// barCode.Length.
        /// </summary>
        public int pdaStartScan(byte[] barCode, uint barLen)
        {
            return SpStartScan(barCode, barLen);
        }

        public int pdaReadSignal()
        {
            return SpReadSignal();
        }

        public int pdaReadSIMCARDIMSI(byte[] ID)
        {
            return SpReadSIMCARDIMSI(ID);
        }

        public int pdaGPRSConnect(ref int pSignal)
        {
            return SpGPRSConnect(ref pSignal);
        }

        public void pdaGPRSDisConnect()
        {
            SpGPRSDisConnect();
        }

        public int pdaAutoSleepEN()
        {
            return SpAutoSleepEN();
        }

        public int pdaAutoSleepDI()
        {
            return SpAutoSleepDI();
        }

        public int pdaSetSleepTime(uint time)
        {
            return SpSetSleepTime(time);
        }

        public bool pdaSetTime(ref SystemTime st)
        {
            return SpSetTime(ref st);
        }

        public int pdaSleep()
        {
            return SpSleep();
        }

        /// <summary>
        /// The reading comes back in pBatVol and the status as the return value; both are left as
        /// native code produced them.
        /// </summary>
        public int pdaGetBatState(ref uint pBatVol)
        {
            return SpGetBatState(ref pBatVol);
        }

        public int pdaCloseLCD()
        {
            return SpCloseLCD();
        }

        public int pdaOpenLCD()
        {
            return SpOpenLCD();
        }

        public void pdaCallControlPanel(int num)
        {
            SpCallControlPanel(num);
        }

        public int pdaGetBthCom()
        {
            return SpGetBthCom();
        }

        public int pdaQueryConnections()
        {
            return SpQueryConnections();
        }

        public int pdaPrintInit()
        {
            return SpPrintInit();
        }

        public int pdaStartPrint()
        {
            return SpStartPrint();
        }

        public void pdaPrinter(byte[] data)
        {
            SpPrinter(data);
        }

        public void pdaEndPrint()
        {
            SpEndPrint();
        }

        public void pdaPrintDeInit()
        {
            SpPrintDeInit();
        }

        public void pdaOpenMoney()
        {
            SpOpenMoney();
        }

        /// <summary>
        /// Maps onto IsSolviraNK, whose name does not follow the Sp pattern of the other externs.
        /// </summary>
        public bool pdaSolviraNK()
        {
            return IsSolviraNK();
        }

        /// <summary>
        /// The extern behind this is bound through EntryPoint to the export spIsWIFILoaded, which
        /// starts in lower case, because export lookup matches names exactly.
        /// </summary>
        public int pdaIsWIFILoaded()
        {
            return SpIsWIFILoaded();
        }

        public int pdaWifiAutoLoader()
        {
            return SpWifiAutoLoader();
        }

        public int pdaReadVersion()
        {
            return SpReadVersion();
        }

        public bool pdaPowerOffSystem()
        {
            return SpPowerOffSystem();
        }

        public void pdaSetTrigger(uint mode)
        {
            SpSetTrigger(mode);
        }

        public void pdaKeyVolSet(int vol)
        {
            SpKeyVolSet(vol);
        }

        public void pdaSystemVolSet(int vol)
        {
            SpSystemVolSet(vol);
        }

        public void pdaTouchSet()
        {
            SpTouchSet();
        }

        public int pdaGetKeyVolState()
        {
            return SpGetKeyVolState();
        }

        public int pdaGetSleepTime()
        {
            return SpGetSleepTime();
        }

        public int pdaGetSystemVol()
        {
            return SpGetSystemVol();
        }

        public int pdaAutosleepState()
        {
            // Calls SPAutosleepState, whose capital P matches the export name the library is
            // searched for.
            return SPAutosleepState();
        }
        #endregion
    }
}
