/*
 * Shows a borderless, topmost progress list while an update is applied, then launches the
 * configured program. Loading the form arms a timer whose first tick queues
 * DownLogic.Instance.Apply on the thread pool, passing the handle of a private message window as
 * its state. ApplyStart and ApplyComplete messages arriving at that window append the static
 * message text to the list. On completion the form also starts the program named by the Appfile
 * setting and closes itself.
 */
using System;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using ZenbeNia.UpdateModule.Ent;
using System.IO;
using System.Reflection;
using ZenbeNia.UpdateModule.Configure;

namespace ZenbeNia.UpdateModule
{
    /// <summary>
    /// MainForm ?????????????
    /// </summary>
    public class ApplyForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// ????????? ???????
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lstProcess;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// ??????? ?????
        /// </summary>
        private ApplyForm.WMAppy _apply;
        /// <summary>
        /// ?????????? ????????????
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows ?? ??????? ????????? ???

        /// <summary>
        /// ??????? ???????? ??????- ?? ???????? ??? ? ???? ???????? ??????? InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lstProcess = new System.Windows.Forms.ListBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Navy;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 26);
            this.label1.Text = "更新管理器";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lstProcess
            // 
            this.lstProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstProcess.Location = new System.Drawing.Point(0, 26);
            this.lstProcess.Name = "lstProcess";
            this.lstProcess.Size = new System.Drawing.Size(240, 290);
            this.lstProcess.TabIndex = 2;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ApplyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lstProcess);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ApplyForm";
            this.Text = "更新管理器";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion

        public ApplyForm()
        {
            //
            // Windows Form  ?????
            //
            InitializeComponent();
            // Created here so its window handle already exists when the first timer tick hands it
            // to the worker.
            _apply = new WMAppy(this);
            timer1.Interval = 500;
        }


        protected override void OnLoad(EventArgs e)
        {
            // Starting the update from a timer tick instead of here lets the form appear first;
            // the 500 ms interval set in the constructor is the delay.
            timer1.Enabled = true;
            base.OnLoad(e);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled before anything else so the update is queued only once.
            timer1.Enabled = false;
            //在线程中启动应用更新

            lstProcess.Items.Add("正在检查是否有更新,请稍后...");
            ThreadPool.QueueUserWorkItem(new WaitCallback
                (ZenbeNia.UpdateModule.Logic.DownLogic.Instance.Apply), _apply.Hwnd);
        }

        /// <summary>
        /// ??????????
        /// </summary>
        /// <param name="msg"></param>
        public void SetMsg(string msg)
        {
            lstProcess.Items.Add(msg);
        }

        //??????
        public void SetComplete(string msg)
        {

            lstProcess.Items.Add(msg);
            // DoEvents lets the list paint the final message before the one-second sleep blocks
            // this thread; the program path is then built from this assembly's folder and the
            // Appfile value in upgrade.xml.
            Application.DoEvents();
            System.Threading.Thread.Sleep(1000);
            //????????
            string name = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath),
                ReadConfig.GetValue("Appfile"));         
            //启动程序
            Process.Start(name, string.Empty);
            Close();
        }

        #region ??????????
        /// <summary>
        /// Window messages are handled on the thread that created the window, here the form's UI
        /// thread, so WndProc can update the list directly; the text is not carried in the message
        /// but read from the static MSG, so it must be assigned before the message is sent, and one
        /// slot is shared by every sender.
        /// </summary>
        public class WMAppy : MessageWindow
        {
            public static string MSG;
            ApplyForm _f;
            public WMAppy(ApplyForm form)
            {
                _f = form;
            }
            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
            {

                switch (m.Msg)
                {
                    //??????
                    case (int)ZenbeNia_UpdateMsg.ApplyStart:
                        _f.SetMsg(MSG);
                        break;
                    //????????
                    case (int)ZenbeNia_UpdateMsg.ApplyComplete:
                        _f.SetComplete(MSG);
                        break;
                }
                base.WndProc(ref m);
            }

        }
        #endregion
    }
}
