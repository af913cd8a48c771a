/*
 * A borderless 240x320 base form with a two-strip header: a 20-pixel title label on top and a
 * 12-pixel time label below it. Key presses go to empty virtual hooks that subclasses override,
 * and Esc asks before closing. Protected helpers draw a clock, a login name, a battery and a
 * signal mark straight onto the labels' Graphics, so what they draw is lost whenever a label
 * repaints. The clock only runs after a subclass calls TimeStart, and OnClosed stops it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using ZenbeNia.Ord.Control;

namespace ZenbeNia.Tallafen.Control
{
    public class Frame : Form
    {
        #region 窗口控件
        private System.ComponentModel.IContainer components;
        protected LabelEx lblTitle;
        protected LabelEx lblTime;
        private Timer timer1;
        #endregion
        #region 窗口代码自动生成
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.lblTime = new LabelEx();
            this.lblTitle = new LabelEx();
            this.timer1 = new Timer();
            this.SuspendLayout();
            // 
            // lblTime
            // 
            this.lblTime.Background = null;
            this.lblTime.Dock = DockStyle.Top;
            this.lblTime.FocusColor = Color.Yellow;
            this.lblTime.Font = new Font("Arial", 9F);
            this.lblTime.Location = new Point(0, 20);
            this.lblTime.Name = "lblTime";
            this.lblTime.ShowFocus = false;
            this.lblTime.Size = new Size(240, 12);
            this.lblTime.SizeMode = PictureBoxSizeMode.Normal;
            this.lblTime.TabIndex = 1;
            this.lblTime.Text = "lblTime";
            this.lblTime.TextAlign = TextAlign.MiddleCenter;
            // 
            // lblTitle
            // 
            this.lblTitle.Background = null;
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.FocusColor = Color.Yellow;
            this.lblTitle.Location = new Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.ShowFocus = false;
            this.lblTitle.Size = new Size(240, 20);
            this.lblTitle.SizeMode = PictureBoxSizeMode.Normal;
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "lblTitle";
            this.lblTitle.TextAlign = TextAlign.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 30000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // Frame
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "Frame";
            this.Text = "Frame";
            this.ResumeLayout(false);
        }
        #endregion
        #region 单例模式
        /// <summary>
        /// Created when the type is first used. The constructor stays public, so code can still
        /// make other Frame instances beside this one.
        /// </summary>
        static readonly Frame instance = new Frame();
        public static Frame Instance
        {
            get { return instance; }
        }
        public Frame()
		{ 
			InitializeComponent();
		}
        #endregion
        #region 属性
        /// <summary>
        /// 返回当前路径信息
        /// </summary>
        public string CurrentPath
        {
            get
            {
                // Takes the directory part of the CodeBase of the assembly that contains Frame,
                // not necessarily the program that started.
                return Path.GetDirectoryName(
                  Assembly.GetExecutingAssembly().GetName().CodeBase.ToString());
            }
        }
        #endregion
        #region 处理事件
        /// <summary>
        /// 键盘按下处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyValue is the integer key code; 112 to 116 are the standard Windows virtual-key
            // codes for F1 to F5. 130 and 131 are device key codes taken as they stand.
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    HOK();
                    break;
                case (int)Keys.ShiftKey://加号
                case 130:
                    HJinHao();
                    break;
                case 112://F1
                    HF1();
                    break;
                case 113://F2
                    HF2();
                    break;
                case 114://F3
                    HF3();
                    break;
                case 115://F4
                    HF4();
                    break;
                case 131://Scan
                    HScan();
                    break;
                case 116://F5
                    Home();
                    break;
                case (int)Keys.Escape://Esc
                    HExit();
                    break;
            }
            // Runs after the hook, so KeyDown subscribers still see every key. KeyPreview is set
            // in InitializeComponent, so the form gets keys before its child controls.
            base.OnKeyDown(e);
        }
        /// <summary>
        /// 按键事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Both '*' and '.' go to the same hook.
            if (e.KeyChar == '*' || e.KeyChar == '.')//星号
            {
                HXinHao();
            }
            base.OnKeyPress(e);
        }
        public virtual void WndProc(IntPtr hwnd, int msg, int lparam, int wparam)
        {
        }
        #endregion

        #region 虚处理事件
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
            // Yes is the default button, so Enter in the box confirms. The form closes only on
            // Yes.
            if (DialogResult.Yes == MessageBox.Show("是否关闭?", "关闭",
              MessageBoxButtons.YesNo, MessageBoxIcon.Question,
              MessageBoxDefaultButton.Button1))
            {
                this.Close();
            }
        }
        #endregion
        #region 事件驱动
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Clears the clock area: x from 125 to 240 (125 + 115, the label's full width) and y
            // from 0 to 12. DoEvents lets that repaint finish first; otherwise the pending repaint
            // would wipe the new time drawn below.
            this.lblTime.Invalidate(new Rectangle(125, 0, 115, 12));
            Application.DoEvents();
            using (Graphics g = this.lblTime.CreateGraphics())
            {
                Utility.DrawString(g, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                  this.lblTime.Font, Color.Black, 125, 0);
            }
        }
        #endregion
        #region 定时器
        /// <summary>
        /// The interval is in milliseconds (30000 by default, 30 s). Nothing is drawn at once; the
        /// first time appears after one interval.
        /// </summary>
        protected void TimeStart(int interval)
        {
            this.timer1.Interval = interval;
            this.timer1.Enabled = true;
        }
        #endregion

        #region 设置登录名
        protected void SetLoginName(string name)
        {
            using (Graphics g = this.lblTime.CreateGraphics())
            {
                // Draws at x = 2 in the left part of the time strip, clear of the clock, which
                // starts at x = 125. This area is not erased first.
                Utility.DrawString(g, string.Format("【{0}】", name),
                  this.lblTime.Font, Color.Black, 2, 0);
            }
        }
        #endregion
        #region 电池
        protected void SetBattery(int value, Color foreColor, Color backColor)
        {
            using (Graphics g = this.lblTitle.CreateGraphics())
            {
                // Draws at (210, 3) near the right end of the 240-pixel title strip. The value
                // goes unchanged to Utility.DrawBattery.
                Utility.DrawBattery(g, foreColor, backColor, 210, 3, value);
            }
        }
        #endregion
        #region 信号灯
        protected void SetSemphore(int value, Color foreColor, Color backColor)
        {
            using (Graphics g = this.lblTitle.CreateGraphics())
            {
                // Drawn at (3, 0) at the left of the title strip, with backColor passed for two of
                // the colour arguments.
                Utility.DrawSemaphore(g, foreColor, backColor, backColor,
                  3, 0, value);
            }
        }
        #endregion

        #region 窗口关闭
        protected override void OnClosed(EventArgs e)
        {
            // Stops ticks from drawing on a form that has closed.
            this.timer1.Enabled=false;
            base.OnClosed(e);
        }
        #endregion
    }
}
