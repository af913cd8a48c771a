/*
 * Runs an update session. Shortly after the form loads, a one-shot timer asks DownLogic for update
 * items and may ask the user to confirm. It then hands each item to downManager1 and starts
 * downloading. downManager1 is given the handle of the message window built in the constructor.
 * DownComplete starts App.exe with this process id, and closing while downloads are unfinished
 * asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZenbeNia.UpdateModule.Configure;
using ZenbeNia.UpdateModule.Ent;
using ZenbeNia.UpdateModule.Logic;

namespace ZenbeNia.UpdateModule {
    public partial class MainForm : Form {
        private WMForm wmmsg; // 消息处理器

        public MainForm() {
            InitializeComponent();

            lnk_Close.TabStop = lnk_Help.TabStop = false;

            this.wmmsg = new WMForm(this);
            downManager1.ParentHandler = wmmsg.Hwnd;
            downManager1.DownCount = 2;
        }

        protected override void OnLoad(EventArgs e) {
            timer1.Enabled = true;
            
            base.OnLoad(e);
        }

        protected override void OnKeyDown(KeyEventArgs e) {

            if (e.KeyValue == (int)Keys.Escape) {// Esc键
                Close();
            } else if (e.KeyValue == (int)Keys.F1) { // F1键
                this.lnk_Help_Click(null, null);
            }

            base.OnKeyDown(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            if (!downManager1.IsCompleted()) {
                if (DialogResult.No == MessageBox.Show("下载没有完成,您可以下次继续更新软件!\n是否确定退出更新?", "更新", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) {
                    // Answering No cancels the close, so the form stays open and the downloads
                    // keep their state.
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }

        private void lnk_Close_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void lnk_Help_Click(object sender, EventArgs e) {
            MessageBox.Show("当更新下载未完成的情况下关闭此功能,下次更新将会继续此次未完成的动作!\n\n下载如果遇到 [文件内容错误] 信息,请与管理员联系.\n\nF1:帮助.\nR:关闭.", "帮助", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void timer1_Tick(object sender, EventArgs e) {
            // The timer is disabled first so the check runs only once per form.
            timer1.Enabled = false;
            List<DownItemEnt> ents = new List<DownItemEnt>();

            try {
                // If CheckUpdate throws, the error is shown and ents keeps whatever it already
                // held, so the steps below still run on it.
                DownLogic.Instance.CheckUpdate(ents);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            } finally {
                this.lbl_Msg.Visible = false;
            }

            if (ents.Count > 0) {
                string request = ReadConfig.GetValue("IsRequest");
                // A missing or empty IsRequest setting skips the prompt, and text other than true
                // or false makes bool.Parse throw.
                bool isRequest = !String.IsNullOrEmpty(request) && bool.Parse(request);

                if (isRequest) {
                    if (DialogResult.No == MessageBox.Show("软件存在新版本,是否现在更新?", "升级", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) {
                        this.Close();
                        return;
                    }
                }

                foreach (DownItemEnt item in ents) {
                    downManager1.Add(new Component.DownloadItem(item));
                }

                // If the manager already reports completion, the redownload button is shown and an
                // empty update.success file is created in LocalUpdatePath. Close releases the
                // handle that File.Create returns.
                if (downManager1.IsCompleted()) {
                    btn_redown.Visible = true;
                    File.Create(string.Format("{0}\\{1}", DownLogic.Instance.LocalUpdatePath, "update.success")).Close();
                }

                s_bar.Text = string.Format("版本升级   {0}", DownParam.OldVerToNewVer);
                // The download starts with false here, and the redownload button calls the same
                // method with true.
                downManager1.DownStart(false);
            }
        }

        /// <summary>
        /// 下载完成,启动主程序更新
        /// </summary>
        public void DownComplete() {
            lbl_showmsg.Text = "下载完成,请重启系统应用更新!";

            // App.exe is expected in the folder of the running assembly and gets this process's id
            // as pid=n.
            string appFile = String.Format("{0}\\App.exe", Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase.ToString()));

            string args = String.Format("pid={0}", Process.GetCurrentProcess().Id.ToString());
            Process.Start(appFile, args);
        }

        private void btn_redown_Click(object sender, EventArgs e) {
            btn_redown.Visible = false;
            downManager1.DownStart(true);
        }
    }
}
