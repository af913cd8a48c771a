/*
 * Sends scanner, printer, GPRS, power, display, sound and Wi-Fi calls to one IPosModule backend.
 * The static constructor picks that backend before any member runs, by comparing which copies of
 * the native library exist and which has the higher file version. Each public method then forwards
 * its arguments to the matching pda call on that backend and returns its result unchanged. CPing,
 * CheckNet, NetworkUtility and Printer reach the hardware through these methods, and no state is
 * kept here except the chosen backend.
 */
using System.IO;
using System.Reflection;
using OpenNETCF.Diagnostics;

namespace ZenbeNia.Device.HardInterface
{
    /// <summary>
    /// Static wrapper over the native hardware library. Every call goes to one backend, chosen once
    /// when the class is first used.
    /// </summary>
    internal static class PosModule
    {
        /// <summary>
        /// The same file name is looked up in both candidate folders, so the two copies being
        /// compared always share a name.
        /// </summary>
        const string fileName = "spHardWareInterface.dll";

        /// <summary>
        /// Every branch of the static constructor assigns this before returning. If the constructor
        /// throws, the runtime raises TypeInitializationException on this and every later use of
        /// the class.
        /// </summary>
        private static IPosModule pos;

        /// <summary>
        /// Chooses the backend by comparing the library in \windows with the copy beside this
        /// assembly. With no \windows copy PosModule_cur is used; with only the local copy missing,
        /// PosModule_windows is used.
        /// </summary>
        static PosModule()
        {
            // A rooted path with no drive letter, the form used for the \windows system folder on
            // Windows CE devices.
            string curpath = string.Format(@"\windows\{0}", fileName);
            // CodeBase of the executing assembly gives the folder this assembly was loaded from.
            string exepath =string.Format( @"{0}\{1}",Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath),fileName);
            // The local copy is not checked in this branch, so PosModule_cur is chosen even when
            // neither file exists.
            if (!File.Exists(curpath))
            {
                pos = new PosModule_cur();
                return;
            }

            if (!File.Exists(exepath))
            {
                pos = new PosModule_windows();
                return;
            }

            // Both version resources are read only after both files are known to exist.
            var curFileInfo = FileVersionInfo.GetVersionInfo(curpath);
            var exeFileInfo = FileVersionInfo.GetVersionInfo(exepath);

            if (curFileInfo.FileMajorPart > exeFileInfo.FileMajorPart)
            {
                pos = new PosModule_windows();
                return;
            }

            if (curFileInfo.FileMajorPart < exeFileInfo.FileMajorPart)
            {
                pos = new PosModule_cur();
                return;
            }


            if (curFileInfo.FileMinorPart > exeFileInfo.FileMinorPart)
            {
                pos = new PosModule_windows();
                return;
            }

            if (curFileInfo.FileMinorPart < exeFileInfo.FileMinorPart)
            {
                pos = new PosModule_cur();
                return;
            }


            if (curFileInfo.FileBuildPart > exeFileInfo.FileBuildPart)
            {
                pos = new PosModule_windows();
                return;
            }


            if (curFileInfo.FileBuildPart < exeFileInfo.FileBuildPart)
            {
                pos = new PosModule_cur();
                return;
            }


            if (curFileInfo.FilePrivatePart > exeFileInfo.FilePrivatePart)
            {
                pos = new PosModule_windows();
                return;
            }


            if (curFileInfo.FilePrivatePart < exeFileInfo.FilePrivatePart)
            {
                pos = new PosModule_cur();
                return;
            }


            // Identical versions pick PosModule_windows.
            pos = new PosModule_windows();
        }

        #region PosModule
        /// <summary>
        /// CPing passes the host as ASCII bytes and treats a result of 0 as reachable.
        /// </summary>
        public static int SpIsOnConnect(byte[] ip)
        {
            // The bytes are passed on as they are; no terminating zero is appended here.
            return pos.pdaIsOnConnect(ip);
        }

        public static bool SpGetSerialNumber(byte[] sernum, ref int len)
        {
            // len is passed by reference so the backend can change it; sernum must already be
            // allocated by the caller.
            return pos.pdaGetSerialNumber(sernum, ref len);
        }

        public static int SpScanPwrOn()
        {
            return pos.pdaScanPwrOn();
        }

        public static int SpScanPwrOff()
        {
            return pos.pdaScanPwrOff();
        }

        public static int SpHardWareInit()
        {
            return pos.pdaHardWareInit();
        }

        public static void SpHardWareDeInit()
        {
            pos.pdaHardWareDeInit();
        }

        public static void SpScanReminder(int mode)
        {
            pos.pdaScanReminder(mode);
        }

        public static int SpStartScan(byte[] barCode, uint barLen)
        {
            // barCode is a caller-allocated buffer and barLen is passed on unchanged; nothing here
            // checks that barLen fits the buffer.
            return pos.pdaStartScan(barCode, barLen);
        }

        /// <summary>
        /// NetworkUtility.GetSemaphore treats 99 and values above 32 as no connection.
        /// </summary>
        public static int SpReadSignal()
        {
            // NetworkUtility.Semaphore catches any exception from this call and stores 0 instead.
            return pos.pdaReadSignal();
        }

        public static int SpReadSIMCARDIMSI(byte[] ID)
        {
            return pos.pdaReadSIMCARDIMSI(ID);
        }

        /// <summary>
        /// pSignal receives the signal level after dialing. A result of 1 counts as connected when
        /// no host is set.
        /// </summary>
        public static int SpGPRSConnect(ref int pSignal)
        {
            return pos.pdaGPRSConnect(ref pSignal);
        }

        public static void SpGPRSDisConnect()
        {
            // NetworkUtility hangs up before every dial attempt as well as when it handles a
            // disconnect.
            pos.pdaGPRSDisConnect();
        }

        public static int SpAutoSleepEN()
        {
            return pos.pdaAutoSleepEN();
        }

        public static int SpAutoSleepDI()
        {
            return pos.pdaAutoSleepDI();
        }

        public static int SpSetSleepTime(uint time)
        {
            return pos.pdaSetSleepTime(time);
        }

        public static bool SpSetTime(ref SystemTime st)
        {
            // The SystemTime struct is passed by reference, so the backend receives the caller's
            // value rather than a copy.
            return pos.pdaSetTime(ref st);
        }

        public static int SpSleep()
        {
            return pos.pdaSleep();
        }

        public static int SpGetBatState(ref uint pBatVol)
        {
            // pBatVol is passed by reference so the backend can write a value into it alongside
            // the returned result.
            return pos.pdaGetBatState(ref pBatVol);
        }

        public static int SpCloseLCD()
        {
            return pos.pdaCloseLCD();
        }

        public static int SpOpenLCD()
        {
            return pos.pdaOpenLCD();
        }

        public static void SpCallControlPanel(int num)
        {
            pos.pdaCallControlPanel(num);
        }

        public static int SpGetBthCom()
        {
            return pos.pdaGetBthCom();
        }

        /// <summary>
        /// A result equal to NetType.Wifi makes the network classes skip dialing and pinging.
        /// </summary>
        public static int SpQueryConnections()
        {
            return pos.pdaQueryConnections();
        }

        /// <summary>
        /// The five printer calls are only forwarded, and no printer state is tracked here. Any
        /// call order the native library needs is left to callers such as Printer.
        /// </summary>
        public static int SpPrintInit()
        {
            return pos.pdaPrintInit();
        }

        public static int SpStartPrint()
        {
            return pos.pdaStartPrint();
        }

        public static void SpPrinter(byte[] data)
        {
            // Printer.PrintData sends text here after encoding it with Encoding.Default.
            pos.pdaPrinter(data);
        }

        public static void SpEndPrint()
        {
            pos.pdaEndPrint();
        }

        public static void SpPrintDeInit()
        {
            pos.pdaPrintDeInit();
        }

        public static void SpOpenMoney()
        {
            pos.pdaOpenMoney();
        }

        public static bool IsSolviraNK()
        {
            return pos.pdaSolviraNK();
        }

        public static int SpIsWIFILoaded()
         {
             return pos.pdaIsWIFILoaded();
         }

        /// <summary>
        /// Toggles the module; WifiUtility reads the loaded state first to pick the direction.
        /// </summary>
        public static int SpWifiAutoLoader()
        {
           return pos.pdaWifiAutoLoader();
        }

        public static int SpReadVersion()
        {
            return pos.pdaReadVersion();
        }

        public static bool SpPowerOffSystem()
        {
            return pos.pdaPowerOffSystem();
        }

        public static void SpSetTrigger(uint mode)
        {
            pos.pdaSetTrigger(mode);
        }

        public static void SpKeyVolSet(int vol)
        {
            pos.pdaKeyVolSet(vol);
        }

        public static void SpSystemVolSet(int vol)
        {
            pos.pdaSystemVolSet(vol);
        }


        public static void SpTouchSet()
        {
            pos.pdaTouchSet();
        }

        public static int SpGetKeyVolState()
        {
            return pos.pdaGetKeyVolState();
        }

        public static int SpGetSleepTime()
        {
            return pos.pdaGetSleepTime();
        }

        public static int SpGetSystemVol()
        {
            return pos.pdaGetSystemVol();
        }

        public static int SpAutosleepState()
        {
            return pos.pdaAutosleepState();
        }
        #endregion
    }
}
