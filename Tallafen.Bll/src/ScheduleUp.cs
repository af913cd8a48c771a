/*
 * Runs automatic uploads on one background thread. Start launches Run once. Run reads the upload
 * switch and the interval from the config, then loops forever: it sleeps, calls the native
 * SpAutoSleepDI/SpAutoSleepEN pair around DataTransfer.Instance.UpSync, and then checks for a quit
 * request. Stop works through the two volatile flags shared with Run, ends the thread and resets
 * the state so Start can run again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using ZenbeNia;
using ZenbeNia.Ord.Utility;
using Tallafen.Entity;

namespace Tallafen.Bll
{
    public class ScheduleUp
    {
        #region 睡眠锁定与自动唤醒（只系统存在有效）
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        private static extern int SpAutoSleepEN();

        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        private static extern int SpAutoSleepDI();
        #endregion

        /// <summary>
        /// The operation codes (and their names) passed to UpSync on each cycle.
        /// </summary>
        public static readonly Dictionary<string, string> OperationTypes = new Dictionary<string, string>() { 
                        {"02","发件扫描"},
                        {"03","到件扫描"},
                        {"04","派件扫描"},
                        {"05","装袋扫描"},
                        {"06","留仓件"},
                        {"07","签收扫描"},
                        {"11","整车称重"},
                        {"13","异常件"}
                    };

        /// <summary>
        /// While t is non-null, Start does nothing. Stop sets it back to null after the thread
        /// ends.
        /// </summary>
        static Thread t = null;
        /// <summary>
        /// Is true only while Run is inside Thread.Sleep, so Stop can tell an idle wait apart from
        /// an upload in progress.
        /// </summary>
        static volatile bool ThreadSleepState = false;
        static volatile bool requestQuit = false;//标识当前运行状态;作为线程安全退出的唯一凭证

        public static void Start()
        {
            if (t == null)
            {
                t = new Thread(Run)
                {
                    IsBackground = true,
                    Priority = ThreadPriority.BelowNormal,
                };
                t.Start();
            }
        }

        private static void Run()
        {
            ///如果当前为自动上传
            if (!ConfigLogic.Instance.GetParams<ConfigParam>().UpLoad)
                return;

            // A missing value keeps the default of 10 minutes. A non-numeric value makes int.Parse
            // throw outside any try, which ends the thread.
            var upInterval = ConfigLogic.Instance.GetParams<ConfigParam>().UpInterval;
            int interval = 10;
            if (!string.IsNullOrEmpty(upInterval))
            {
                // Minutes between uploads.
                interval = int.Parse(upInterval);
            }

            // An interval of -1 turns automatic uploads off, so the thread exits before it first
            // sleeps.
            if (interval == -1)
                return;
            ////分钟换算为毫秒
            int MS = interval * 60000;
            // For example, an interval of 5 gives a 300000 ms wait before each upload.
            while (true)
            {
                ThreadSleepState = true;
                Log.WriteLog(string.Format("等待上传{0}ms", MS));
                Thread.Sleep(MS);
                ThreadSleepState = false;
                // The two native calls wrap the upload. SpAutoSleepEN sits in finally, so it runs
                // even when UpSync throws.
                SpAutoSleepDI();
                try
                {
                    Log.WriteLog(string.Format("{0}=>等待上传---开始上传动作.", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    DataTransfer.Instance.UpSync(OperationTypes, null);
                    Log.WriteLog(string.Format("{0}=>等待上传---完成上传动作.", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                }
                catch (Exception ex)
                {
                    Log.WriteLog(string.Format("{0}=>自动上传失败=>{1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), ex));
                }
                finally
                {
                    SpAutoSleepEN();
                }
                Log.WriteLog(string.Format("{0}=>等待上传完成.", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                // Because the flag is checked only after an upload, a Stop that arrives during an
                // upload lets that upload finish before the thread returns.
                if (requestQuit)
                    return;
            }
        }

        public static void Stop()
        {
            Log.WriteLog(string.Format("{0}=>请求退出自动上传.", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
            requestQuit = true;
            if (t != null)
            {
                // The thread is aborted only while it sleeps. During an upload, Stop waits in Join
                // until the loop sees requestQuit.
                if (ThreadSleepState)
                {
                    try
                    {
                        t.Abort();
                    }
                    catch (ThreadAbortException ex)
                    {
                        Log.WriteLog(string.Format("{0}=>结束自动上传时异常.{1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), ex.Message));
                    }
                }
                t.Join();
                t = null;
            }
            // Clearing the flag after the thread ends lets a later Start run normally.
            requestQuit = false;
            Log.WriteLog(string.Format("{0}=>请求退出自动上传完成.", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
        }
    }
}
