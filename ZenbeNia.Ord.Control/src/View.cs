/*
 * Serves as a base form for pages shown below a 32-pixel top row: it routes keys to the same empty
 * virtual hooks as Frame, runs DelayLoad once after construction and offers an exit link in the
 * bottom bar. The designer enables timeDelay without setting Interval, so the one-shot tick uses
 * the Windows Forms timer default of 100 ms. The exit link and the Escape key both end in HExit,
 * so a subclass that overrides HExit changes both.
 */
namespace ZenbeNia.Ord.Control
{
    using System;
    using System.Windows.Forms;
    using ZenbeNia.Ord.Control.Transparent;

    public partial class View : Form
    {
        /// <summary>
        /// Builds the controls and starts the delay timer that the designer enables.
        /// </summary>
        public View()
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

                // Turns the CodeBase file URI into a local path and strips the file name, giving
                // the assembly's folder.
                path = new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
                path = System.IO.Path.GetDirectoryName(path);

                return path;
            }
        }

        /// <summary>
        /// 窗体下移  让出一行
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(System.EventArgs e)
        {
            // Re-applies (0, 32) before base.OnLoad, so the form sits one 32-pixel row down and
            // Load handlers already see that position.
            this.Location = new System.Drawing.Point(0, 32);
            
            base.OnLoad(e);
        }

        #region 窗体事件
        /// <summary>
        /// Same key mapping as Frame; KeyPreview is on and e.Handled stays unset, so the focused
        /// control still receives each key after the hook.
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
        /// Typed '*' and '.' characters both go to HXinHao.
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
        /// A separate virtual method with its own parameters, not an override of Control.WndProc;
        /// the base body is empty.
        /// </summary>
        public virtual void WndProc(System.IntPtr hwnd, int msg, int lparam, int wparam)
        {
        }

        #region 键盘处理
        /// <summary>
        /// 退格键
        /// </summary>
        protected virtual void HDelete() { }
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
        /// Closes only when the user answers Yes; Yes is also the default button.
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

        
        #region 返回触发事件
        /// <summary>
        /// Routes the link click through HExit, so it behaves exactly like Escape.
        /// </summary>
        private void lblExit_Click(object sender, EventArgs e)
        {
            this.HExit();
        }
        #endregion

        #region 延时触发事件
        /// <summary>
        /// 窗体显示后，设置延时
        /// </summary>
        private void timeDelay_Tick(object sender, System.EventArgs e)
        {
            // Turned off before loading so DelayLoad runs once and a slow load cannot be entered
            // again by another tick.
            timeDelay.Enabled = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor; //开始用沙漏
            DelayLoad();  //加载页面事件
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;//恢复正常
        } 
        #endregion
    }
}
