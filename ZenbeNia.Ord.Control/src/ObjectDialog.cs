namespace ZenbeNia.Ord.Control
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// 操作对话框的基类.
    /// </summary>
    public class ObjectDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// 容器把所有组件都包含在一起.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 控制加载.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// DelayLoad1.
        /// </summary>
        private System.Windows.Forms.Timer timerDelayrun;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDialog"/> class.
        /// </summary>
        public ObjectDialog()
            : base()
        {
            this.InitializeComponent();
            // The timer ticks once about 50 ms after messages start being pumped. This lets the
            // form appear before DelayLoad does its slower work.
            this.timer1.Enabled = true;
        }

        /// <summary>
        /// Gets the current path.
        /// </summary>
        /// <value>The current path.</value>
        public string CurrentPath
        {
            get
            {
                 // This is the directory of the assembly that holds ObjectDialog, not of a derived
                 // form's assembly.
                 return System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            }
        }

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // This resets any wait cursor set by whoever opened the dialog.
            Cursor.Current = System.Windows.Forms.Cursors.Default; // 鼠标默认设置.
            System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            int x = (rect.Width - this.Size.Width) / 2;
            // The dialog is centred on the primary screen and then raised 20 pixels. For example,
            // a form Size of 240x300 on a 240x320 screen is placed at (0, -10).
            int y = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Size.Height) / 2 - 20;
            this.Location = new System.Drawing.Point(x, y);
            // The position is set before base.OnLoad, so Load handlers and HAutoRun see the final
            // location.
            base.OnLoad(e);
            this.HAutoRun();
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.KeyEventArgs.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before the focused control does. The hooks
            // run before base.OnKeyDown, and the key is not marked handled.
            switch (e.KeyValue)
            {
                default:
                    break;
                case (int)Keys.Enter: // 回车
                    this.HOK();
                    break;
                case (int)Keys.F1:
                    this.HF1();
                    break;
                case (int)Keys.F2:
                    this.HF2();
                    break;
                case (int)Keys.F3:
                    this.HF3();
                    break;
                case (int)Keys.F4:
                    this.HF4();
                    break;
                // F19 shares the Shift handler.
                case (int)Keys.ShiftKey: // 上档键(SHIFT)
                case (int)Keys.F19:
                    this.HJinHao();
                    break;
                case (int)Keys.F20: // 扫描按键
                    HScan();
                    break;
                case (int)Keys.F5: // F5主菜单快捷键
                    Home();
                    break;
                case (int)Keys.Escape: // Esc关闭快捷键
                    HExit();
                    break;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Occurs when a character, space or backspace key is pressed while the control has focus.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.KeyPressEventArgs that contains the event data.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // '*' and '.' arrive as characters, so they are handled here rather than in OnKeyDown.
            if (e.KeyChar == '*' || e.KeyChar == '.')
            {
                this.HXinHao();
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Wnds the proc.
        /// </summary>
        /// <param name="hwnd">The hwnd.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="lparam">The lparam.</param>
        /// <param name="wparam">The wparam.</param>
        public virtual void WndProc(IntPtr hwnd, int msg, int lparam, int wparam)
        {
        }

        /// <summary>
        /// 自动运行.
        /// </summary>
        protected virtual void HAutoRun()
        {
        }

        /// <summary>
        /// 快捷键F1.
        /// </summary>
        protected virtual void HF1()
        {            
        }

        /// <summary>
        /// 快捷键F2.
        /// </summary>
        protected virtual void HF2()
        {            
        }

        /// <summary>
        /// 快捷键F3.
        /// </summary>
        protected virtual void HF3()
        {            
        }

        /// <summary>
        /// 快捷键F4.
        /// </summary>
        protected virtual void HF4()
        {            
        }

        /// <summary>
        /// 扫描按键.
        /// </summary>
        protected virtual void HScan()
        {
        }

        /// <summary>
        /// F5主菜单快捷键.
        /// </summary>
        protected virtual void Home()
        {
        }

        /// <summary>
        /// 需改变颜色时调用.
        /// </summary>
        protected virtual void HJinHao()
        {
        }

        /// <summary>
        /// 不用改变颜色时调用.
        /// </summary>
        protected virtual void HXinHao()
        {
        }

        /// <summary>
        /// 回车迅速回车.
        /// </summary>
        protected virtual void HOK()
        {
        }

        /// <summary>
        /// Esc关闭快捷键.
        /// </summary>
        protected virtual void HExit()
        {
            // Yes is the default button, and the dialog closes only on Yes.
            if (DialogResult.Yes == MessageBox.Show("是否关闭?", "关闭", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                this.Close();
            }
        }

        /// <summary>
        /// Delays the load.
        /// </summary>
        protected virtual void DelayLoad()
        {
        }

        /// <summary>
        /// 50毫秒加载.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first, so DelayLoad runs once only, even if it takes longer
            // than the interval.
            this.timer1.Enabled = false;
            this.DelayLoad();
        }

        /// <summary>
        /// 50毫秒加载.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        private void timerDelayrun_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first, so each OnDelayMethod call leads to a single
            // DelayMethod call.
            this.timerDelayrun.Enabled = false;
            this.DelayMethod();
        }

        /// <summary>
        /// Ons the delay method.
        /// </summary>
        protected void OnDelayMethod()
        {
            // Several calls before the tick merge into one DelayMethod call, about 50 ms later.
            this.timerDelayrun.Enabled = true;
        }

        /// <summary>
        /// Delays the method.
        /// </summary>
        protected virtual void DelayMethod()
        {
            
        }

        /// <summary>
        /// 清除组件.
        /// </summary>
        /// <param name="disposing">If disposing equals true it means to manually release resources otherwise the resource is not managed by this control.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerDelayrun = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // timer1
            this.timer1.Interval = 50;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);

            // timerDelayrun
            this.timerDelayrun.Interval = 50;
            this.timerDelayrun.Tick += new EventHandler(this.timerDelayrun_Tick);

            // ObjectDialog
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.ControlBox = false;
            this.KeyPreview = true;
            this.Name = "ObjectDialog";
            this.Text = "ObjectDialog";
            this.ResumeLayout(false);
        }
    } // Class end
} // Namespace end
