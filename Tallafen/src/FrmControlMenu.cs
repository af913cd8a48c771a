/*
 * Main menu view that opens other tools. F3 or the time link opens a modal time dialog, and the
 * buttons open the delete dialog, start a printer utility or run a manual upgrade. DelayLoad
 * checks for a newer version, offers to install it, and then calls MsgUtil.Send. Each activation
 * sets the shared login window's title to the menu text.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using ZenbeNia;
using ZenbeNia.Ord.Control;
using ZenbeNia.Ord.Utility;
using ZenbeNia.Ord.Control.Transparent;
using Tallafen.Config;
using Tallafen.Entity;
using ZenbeNia.Device;
using System.Threading;
using Tallafen.Device;
namespace Tallafen
{
    public partial class FrmControlMenu : ZenbeNia.Ord.Control.View
    {
        public FrmControlMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// AutoUpgrade catches its own exceptions, so a failed version check never stops
        /// MsgUtil.Send from running.
        /// </summary>
        protected override void DelayLoad()
        {
            AutoUpgrade();
            MsgUtil.Send();
        }

        private void AutoUpgrade()
        {
            try
            {
                // UpdateCheck runs before LocalIsCheckUpdate, whose result decides whether the
                // user is asked. Answering No leaves the current version in place, and nothing
                // here retries.
                Tallafen.PlatForm.Upgrade.UpdateCheck();
                if (Tallafen.PlatForm.Upgrade.LocalIsCheckUpdate())
                {
                    if (MessageBox.Show("检测有新版本软件,是否立即下载更新?", "系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                            == DialogResult.Yes)
                    {
                        AsyncExecute.Show("程序升级", "终端程序升级中...",
                            exe =>
                            {
                                Tallafen.PlatForm.Upgrade.Update();
                            }, null, true, true, 2);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in the check, the prompt or the start of the upgrade is logged with
                // this fixed text, and the exception itself is dropped.
                Log.WriteLog("软件版本自动更新提示失败!");
            }
        }

        protected override void HExit()
        {
            Close(); 
        } 

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e); 
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Properties.Resources.Menu); 
            base.OnActivated(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void HF3()
        {
            // ShowDialog does not dispose a modal form when it closes, so the time dialog is
            // disposed explicitly after it returns.
            FrmTime time = new FrmTime();
            time.ShowDialog();
            time.Dispose();
        }

        private void lblTime_Click(object sender, EventArgs e)
        {
            HF3();
        }

        private void tbtnDelete_Click(object sender, EventArgs e)
        {
            // Errors from creating or showing the delete dialog are logged by message only, and
            // the menu stays open.
            try
            {
                FrmDelete frm = new FrmDelete();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    frm.Close();
                }
                frm.Dispose();
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.Message);
            }

        }

        private void btnBTTest_Click(object sender, EventArgs e)
        {
            // The Bluetooth connection is closed first. Then an 8-second wait runs through
            // AsyncExecute, and after that printui.exe is started from CurrentPath with no
            // arguments.
            Blue.blueTooth.Close();
            AsyncExecute.Show(Tallafen.Properties.Resources.TipClose, Tallafen.Properties.Resources.BlueClosing,
                    exe =>
                    {
                        Thread.Sleep(8000);
                    }, null, false, true);

            Process.Start(string.Format(@"{0}\printui.exe", CurrentPath), string.Empty);
        }

        private void btnUpgrade_Click(object sender, EventArgs e)
        {

            // Nothing runs unless the user confirms. On Yes, the network connect goes in the first
            // delegate and Update is passed as the second.
            if (MessageBox.Show(Tallafen.Properties.Resources.AskUpgrade, Tallafen.Properties.Resources.SoftUpgrade, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                AsyncExecute.Show(Tallafen.Properties.Resources.SoftUpgrade, Tallafen.Properties.Resources.NetChecking, 
                    exe =>
                    {
                        Tallafen.Device.PDA.GetNetObject().Connect();
                    },
                    () =>
                    {
                        Tallafen.PlatForm.Upgrade.Update();
                    }, false, true);
            }
        }
    }
}
