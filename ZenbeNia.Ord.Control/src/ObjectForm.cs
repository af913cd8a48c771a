/*
 * A borderless, full-screen base form that turns keys into overridable hooks and offers three
 * timers for deferred and repeating work. OnKeyDown and OnKeyPress route keys to empty virtual
 * methods for subclasses to override, and HExit closes the form only after a Yes answer. timer1
 * fires once about 50 ms after construction to call DelayLoad, timerDelayrun fires once after each
 * OnDelayMethod to call DelayMethod, and trun repeats HAutoRun while auto-run is on. Each one-shot
 * timer disables itself before calling its hook, so the hook runs once per arming.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control
{
    public class ObjectForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer trun;
        private System.Windows.Forms.Timer timerDelayrun;
        /// <summary>
        /// Set by StartAutoRun and StopAutoRun and read through AutoRunMode; trun's Enabled flag is
        /// what actually drives the repeats.
        /// </summary>
        private bool autorunmode;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.timer1 = new System.Windows.Forms.Timer();
            this.trun = new System.Windows.Forms.Timer();
            this.timerDelayrun = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // trun
            // 
            this.trun.Interval = 1000;
            this.trun.Tick += new System.EventHandler(this.trun_Tick);
            // 
            // timerDelayrun
            // 
            this.timerDelayrun.Interval = 50;
            this.timerDelayrun.Tick += new System.EventHandler(this.timerDelayrun_Tick);
            // 
            // ObjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "ObjectForm";
            this.Text = "ObjectForm";
            this.ResumeLayout(false);

        }
        #endregion

        public ObjectForm()
        {
            InitializeComponent();
            // DelayLoad then runs from the message loop about 50 ms later rather than inside the
            // constructor.
            this.timer1.Enabled = true;
        }

        public string CurrentPath
        {
            // CodeBase is a file URI; Uri.LocalPath turns it into a local path, and its directory
            // is returned.
            get { return Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath); }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Sizes the client area to the whole primary screen; with no border or control box the
            // form covers the display.
            this.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            Cursor.Current = Cursors.Default;
            base.OnLoad(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Each key only calls its hook and base.OnKeyDown still runs afterwards; with
            // KeyPreview on, keys pressed in child controls reach here first.
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    {
                        this.HOK();
                        break;
                    }
                case (int)Keys.ShiftKey:
                case (int)Keys.F19:
                    {
                        this.HJinHao();
                        break;
                    }
                case (int)Keys.F1:
                    {
                        this.HF1();
                        break;
                    }
                case (int)Keys.F2:
                    {
                        this.HF2();
                        break;
                    }
                case (int)Keys.F3:
                    {
                        this.HF3();
                        break;
                    }
                case (int)Keys.F4:
                    {
                        this.HF4();
                        break;
                    }
                case (int)Keys.F20: //扫描枪按键模拟
                    {
                        this.HScan();
                        break;
                    }
                case (int)Keys.F5:
                    {
                        this.Home();
                        break;
                    }
                case (int)Keys.Escape:
                    {
                        HExit();
                        break;
                    }

            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // '*' and '.' are caught as characters here rather than as key codes in OnKeyDown.
            if (e.KeyChar.Equals('*') || e.KeyChar.Equals('.'))
            {
                this.HXinHao();
            }
            base.OnKeyPress(e);
        }

        public virtual void WndProc(IntPtr hwnd, Int32 msg, Int32 lparam, Int32 wparam)
        {
        }

        #region Action…………

        #region OverRide

        /// <summary>
        /// trun is stopped before the hook; the default HAutoRun re-enables it, so an override that
        /// skips the base call ends the repeat after one run.
        /// </summary>
        private void OnAutoRun()
        {
            trun.Enabled = false;
            HAutoRun();

        }

        protected virtual void HAutoRun()
        {
            trun.Enabled = true;
        }

        protected virtual void HF1()
        {
        }

        protected virtual void HF2()
        {
        }

        protected virtual void HF3()
        {
        }

        protected virtual void HF4()
        {
        }

        protected virtual void HScan()
        {
        }

        protected virtual void Home()
        {
        }

        protected virtual void HJinHao()
        {
        }

        protected virtual void HXinHao()
        {
        }

        protected virtual void HOK()
        {
        }

        protected virtual void HExit()
        {
            if (DialogResult.Yes == MessageBox.Show("是否关闭?", "关闭",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                this.Close();
        }

        protected virtual void DelayLoad()
        {
        }

        #endregion

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            this.timer1.Enabled = false;
            this.DelayLoad();
        }

        protected void StartAutoRun(int timer)
        {
            // Intervals under 1000 ms turn auto-run off instead of starting it; e.g.
            // StartAutoRun(500) disables trun, while StartAutoRun(3000) repeats every 3 seconds.
            if (timer >= 1000)
            {
                autorunmode = true;
                this.trun.Interval = timer;
                this.trun.Enabled = true;
            }
            else
            {
                autorunmode = false;
                this.trun.Enabled = false;
            }
        }

        protected void StopAutoRun()
        {
            autorunmode = false;
            this.trun.Enabled = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Stops the repeating timer so HAutoRun is not called after the form has closed.
            this.trun.Enabled = false;
            base.OnClosed(e);
        }

        private void trun_Tick(object sender, System.EventArgs e)
        {
            this.OnAutoRun();
        }

        protected bool AutoRunMode
        {
            get { return autorunmode; }
        }

        private void timerDelayrun_Tick(object sender, System.EventArgs e)
        {
            this.timerDelayrun.Enabled = false;
            this.DelayMethod();
        }

        protected void OnDelayMethod()
        {
            // Arms the one-shot timer; DelayMethod runs about 50 ms later on the UI thread, after
            // the current event has finished.
            this.timerDelayrun.Enabled = true;
        }

        protected virtual void DelayMethod()
        {

        }


        #endregion
    }
}
