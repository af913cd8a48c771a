/*
 * Serves as a base form for full-screen pages: it maps hardware keys to empty virtual hooks that
 * subclasses override, runs DelayLoad once shortly after construction, and manages a header made
 * of a clock, login name, title and status icons. The designer starts timeDelay (55 ms) at
 * construction, while the clock timer stays off until TimeStart is called. TitlePanleShow decides
 * which header control is live: SetBattery, SetSemphore and SetMail paint onto lblPan when it is
 * visible and onto tranTitle otherwise. Icons are painted directly rather than in OnPaint, so any
 * later repaint of that control wipes them until the setter runs again.
 */
namespace ZenbeNia.Ord.Control
{
    public partial class Frame : System.Windows.Forms.Form
    {
        #region 窗体构造
        /// <summary>
        /// Builds the child controls; because the designer enables timeDelay here, the one-shot
        /// DelayLoad tick is already scheduled when the constructor returns.
        /// </summary>
        public Frame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 程序的当前路径地址
        /// </summary>
        public string CurrentPath
        {
            get
            {
                string path;

                // CodeBase is a file URI string, so Uri.LocalPath turns it into a plain path to
                // the assembly, and GetDirectoryName then drops the file name, leaving the folder
                // that holds this assembly.
                path = new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
                path = System.IO.Path.GetDirectoryName(path);

                return path;
            }
        }
        #endregion

        #region 窗体事件
        /// <summary>
        /// KeyPreview is set in the designer, so this runs before the focused control sees the key;
        /// since e.Handled is never set, the key still reaches that control afterwards, and calling
        /// base last keeps KeyDown subscribers firing after the hook.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)System.Windows.Forms.Keys.Back:
                    HDelete();
                    break;
                case (int)System.Windows.Forms.Keys.Enter:
                    HOK();
                    break;
                case (int)System.Windows.Forms.Keys.Escape:
                    HExit();
                    break;
                case (int)System.Windows.Forms.Keys.F1:
                    HF1();
                    break;
                case (int)System.Windows.Forms.Keys.F2:
                    HF2();
                    break;
                case (int)System.Windows.Forms.Keys.F3:
                    HF3();
                    break;
                case (int)System.Windows.Forms.Keys.F4:
                    HF4();
                    break;
                case (int)System.Windows.Forms.Keys.F5: //Home键
                    this.Home();
                    break;
                case (int)System.Windows.Forms.Keys.F20: //开始键 HScan
                    this.HScan();
                    break;
                // ShiftKey and F19 share one handler.
                case (int)System.Windows.Forms.Keys.ShiftKey:
                case (int)System.Windows.Forms.Keys.F19: //Null键
                    this.HJinHao();
                    break;
                default:
                    break;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Works on the typed character rather than the key code, so any key that produces '*' or
        /// '.' reaches HXinHao.
        /// </summary>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '*'
                || e.KeyChar == '.')
            {
                HXinHao();
            }
            base.OnKeyPress(e);
        }
        #endregion

        /// <summary>
        /// Its parameter list differs from Control.WndProc(ref Message), so this is a separate
        /// virtual method, not an override of the form's message handling; the base body does
        /// nothing.
        /// </summary>
        public virtual void WndProc(System.IntPtr hwnd, int msg, int lparam, int wparam)
        {
        }

        #region 键盘处理
        /// <summary>
        /// 退格键代么
        /// </summary>
        protected virtual void HDelete() { }
        /// <summary>
        /// F1 to F4 hooks called from OnKeyDown; the base bodies are empty, so a function key that
        /// no subclass handles does nothing here.
        /// </summary>
        protected virtual void HF1() { }
        protected virtual void HF2() { }
        protected virtual void HF3() { }
        protected virtual void HF4() { }
        /// <summary>
        /// 扫描键
        /// </summary>
        protected virtual void HScan() { }
        /// <summary>
        /// Home键
        /// </summary>
        protected virtual void Home() { }
        /// <summary>
        /// 井号的键
        /// </summary>
        protected virtual void HJinHao() { }
        protected virtual void HXinHao() { }
        protected virtual void HOK() { }
        /// <summary>
        /// Default Escape action: asks a Yes/No question with Yes as the default button and closes
        /// only on Yes, which in turn runs OnClosed and stops the clock timer.
        /// </summary>
        protected virtual void HExit()
        {
            if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("是否关闭?", "关闭", System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1))
            {
                this.Close();
            }
        }
        #endregion

        #region 数据加载
        /// <summary>
        /// 延时加载的页面处理事件
        /// </summary>
        protected virtual void DelayLoad()
        {
             
        }
        #endregion

        /// <summary>
        /// Fires every timer1.Interval milliseconds once TimeStart has enabled the timer.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            //刷新界面时间
            ShowTime();
        }

        #region 显示时间
        private void ShowTime()
        {
            // The time has minute precision on a 24-hour clock, so with the 500 ms designer
            // interval most ticks rewrite identical text.
            lblTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        }
        /// <summary>
        /// 启动时间显示
        /// </summary>
        /// <param name="interval">间隔时间</param>
        protected void TimeStart(int interval)
        {
            // Writes the time immediately so the label is not blank until the first tick; interval
            // is in milliseconds, and lblTime stays hidden until TitlePanleShow(true) is called.
            ShowTime();
            this.timer1.Interval = interval;
            this.timer1.Enabled = true;
        }

        /// <summary>
        /// Refreshes the clock once without changing the timer's state or interval.
        /// </summary>
        protected void Timefresh()
        {
            ShowTime();
        }
        #endregion

        #region 登录名设置
        protected void SetLoginName(string name)
        {
            // string.Format renders a null name as empty, leaving just the two brackets.
            lblName.Text = string.Format("『{0}』", name);
        }
        #endregion

        #region 标题
        /// <summary>
        /// 设置标题
        /// </summary>
        public void SetTitle(string title)
        {
            // Only lblTitle changes; the docked tranTitle strip keeps its text, unlike ClearTitle,
            // which empties both.
            lblTitle.Text = title;
        }

        /// <summary>
        /// 清空标题
        /// </summary>
        public void ClearTitle()
        {
            tranTitle.Text = System.String.Empty;
            lblTitle.Text = System.String.Empty;
        }
        #endregion

        /// <summary>
        /// Draws nothing; status icons on lblPan come from the Set methods below instead.
        /// </summary>
        private void lblPan_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        #region 电池信号处理
        /// <summary>
        /// 设置电池信号
        /// </summary>
        /// <param name="value"></param>
        protected void SetBattery(int value, System.Drawing.Color foreColor, System.Drawing.Color backColor)
        {
            // Picks the control to draw on, following the rule TitlePanleShow sets: lblPan when
            // the header is shown, otherwise tranTitle.
            System.Windows.Forms.Control controlShow;

            if (!lblPan.Visible)
            {
                controlShow = tranTitle;
            }
            else
            {
                controlShow = lblPan;
            }

            // Clears the 35x20 strip at x 205 to 240, the right end of the 240-wide header;
            // DoEvents lets that pending repaint run now, so it erases the old icon before the new
            // one is drawn instead of wiping the new one afterwards.
            controlShow.Invalidate(new System.Drawing.Rectangle(205, 0, 35, 20));
            System.Windows.Forms.Application.DoEvents();

            if (controlShow != null)
            {
                using (System.Drawing.Graphics g = controlShow.CreateGraphics())
                {

                    // Draws at (210, 3), inside the cleared strip; value goes to
                    // Utility.DrawBattery unchanged.
                    ZenbeNia.Ord.Control.Utility.DrawBattery(g, foreColor, backColor, 210, 3, value);
                }
            }
        }
        #endregion

        #region 无线信号处理
        /// <summary>
        /// 无限信号处理
        /// </summary>
        /// <param name="value"></param>
        protected void SetSemphore(int value, System.Drawing.Color foreColor, System.Drawing.Color backColor)
        {
            System.Windows.Forms.Control controlShow;
            if (!lblPan.Visible)
            {
                controlShow = tranTitle;
            }
            else
            {
                controlShow = lblPan;
            }

            // Clears the 20x20 left corner that holds the signal icon, then flushes the repaint
            // the same way SetBattery does.
            controlShow.Invalidate(new System.Drawing.Rectangle(0, 0, 20, 20));
            System.Windows.Forms.Application.DoEvents();

            if (controlShow != null)
            {
                // Values 0 and above draw the signal bars and -101 draws the wireless icon; any
                // other negative value just leaves the cleared corner empty, so -5 shows nothing.
                if (value >= 0)
                {
                    using (System.Drawing.Graphics g = controlShow.CreateGraphics())
                    {
                        ZenbeNia.Ord.Control.Utility.DrawSemaphore(g, foreColor, backColor, backColor, 3, 0, value);
                    }
                }
                else if (value == -101)//无线网卡
                {
                    using (System.Drawing.Graphics g = controlShow.CreateGraphics())
                    {
                        ZenbeNia.Ord.Control.Utility.DrawWifiSemaphore(g, foreColor, backColor, 0, 0);
                    }
                }
            }
        }
        #endregion

        #region 是否有新邮件
        /// <summary>
        /// 邮件
        /// </summary>
        /// <param name="hasMail"></param>
        protected void SetMail(int hasMail)
        {
            System.Windows.Forms.Control controlShow;

            if (!lblPan.Visible)
            {
                controlShow = tranTitle;
            }
            else
            {
                controlShow = lblPan;
            }

            // Clears the 15x18 slot at x 23, between the signal corner and the battery strip.
            controlShow.Invalidate(new System.Drawing.Rectangle(23, 0, 15, 18));
            System.Windows.Forms.Application.DoEvents();

            // Only a positive count draws the icon at (25, 5); 0 or a negative value leaves the
            // slot cleared.
            if (hasMail > 0 && controlShow != null)
            {
                using (System.Drawing.Graphics g = controlShow.CreateGraphics())
                {
                    //邮件
                    ZenbeNia.Ord.Control.Utility.DrawMail(g, 25, 5);

                }

            }
        }
        #endregion



        /// <summary>
        /// Stops the clock so no tick writes to lblTime after the form has closed.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            timer1.Enabled = false;
            base.OnClosed(e);
        }

        /// <summary>
        /// 窗体显示后，设置延时
        /// </summary>
        private void timeDelay_Tick(object sender, System.EventArgs e)
        {
            // Disabling first makes this a one-shot: DelayLoad runs once, about 55 ms after
            // construction, and a long load cannot be entered again by another tick.
            timeDelay.Enabled = false;
            // The wait cursor covers only the DelayLoad call; the default cursor comes back after
            // it returns.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor; //开始用沙漏
            DelayLoad();  //加载页面事件
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;//恢复正常
        }

        /// <summary>
        /// Shows or hides all four header labels together; because lblPan.Visible steers where
        /// status icons are drawn, icons painted before a toggle sit on the other control and
        /// vanish at its next repaint.
        /// </summary>
        protected void TitlePanleShow(bool show)
        {
            lblTitle.Visible = show;
            lblTime.Visible = show;
            lblName.Visible = show;
            lblPan.Visible = show;
        }
    }

    /// <summary>
    /// Button that F2 advances: SelectNextControl moves forward among tab-stop siblings and wraps
    /// past the last one, while Enter raises Click.
    /// </summary>
    public class ButtonEx : System.Windows.Forms.Button
    {
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)System.Windows.Forms.Keys.F2:
                    this.Parent.SelectNextControl(this, true, true, false, true);
                    break;
                case (int)System.Windows.Forms.Keys.Enter:
                    // Passes null, so Click handlers reached through Enter get null EventArgs.
                    this.OnClick(null);
                    break;
                default:
                    break;
            }
            base.OnKeyDown(e);
        }
    }
}
