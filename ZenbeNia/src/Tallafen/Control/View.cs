/*
 * A borderless 240x288 content form placed at (0, 32), just under Frame's 32-pixel header (title
 * 20 + time 12). Together they fill 320 pixels. panMain fills the form above a 30-pixel bottom bar
 * holding a 返回[R] link. Keys go through the same codes to the same kind of empty virtual hooks as
 * in Frame. The link click and Esc both reach HExit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
namespace ZenbeNia.Tallafen.Control
{
	public class View : Form
	{
        private System.ComponentModel.IContainer components;
        protected Panel panBottom;
        protected LinkLabel lblExit;
        protected Panel panMain;

        public View()
		{ 
			InitializeComponent();
		}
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
            this.panBottom = new Panel();
            this.lblExit = new LinkLabel();
            this.panMain = new Panel();
            this.panBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.BackColor = Color.FromArgb(128, 128, 255);
            this.panBottom.Controls.Add(this.lblExit);
            this.panBottom.Dock = DockStyle.Bottom;
            this.panBottom.Location = new Point(0, 258);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new Size(240, 30);
            // 
            // lblExit
            // 
            this.lblExit.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.lblExit.ForeColor = Color.Yellow;
            this.lblExit.Location = new Point(174, 6);
            this.lblExit.Name = "lblExit";
            this.lblExit.Size = new Size(63, 20);
            this.lblExit.TabIndex = 1;
            this.lblExit.Text = "返回[R]";
            this.lblExit.TextAlign = ContentAlignment.TopCenter;
            this.lblExit.Click += new EventHandler(this.lblExit_Click);
            // 
            // panMain
            // 
            this.panMain.Dock = DockStyle.Fill;
            this.panMain.Location = new Point(0, 0);
            this.panMain.Name = "panMain";
            this.panMain.Size = new Size(240, 258);
            // 
            // View
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 288);
            this.ControlBox = false;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panBottom);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Location = new Point(0, 32);
            this.Name = "View";
            this.Text = "View";
            this.panBottom.ResumeLayout(false);
            this.ResumeLayout(false);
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
                return Path.GetDirectoryName(
                  Assembly.GetExecutingAssembly().GetName().CodeBase.ToString());
            }
        }
        #endregion
        #region 处理事件
        /// <summary>
        /// 窗口装载事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Sets the position again at load, so the form sits under the header even if its
            // position changed after construction.
            Location = new Point(0, 32);
            ///
            /// 注：子类不重载本方法，需要附加功能，直接在此方法后面添加，
            ///     子类重载本方法，需在父类首行调用父类此方法
            /// 
            base.OnLoad(e);
        }
        /// <summary>
        /// 键盘按下处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Same key-code table as Frame.OnKeyDown: 112 to 116 are F1 to F5, and 130 and 131 are
            // device codes.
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
            // Runs after the hook, so KeyDown subscribers still get the key. KeyPreview makes the
            // form see keys before panMain's controls.
            base.OnKeyDown(e);
        }
        /// <summary>
        /// 按键事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Both '*' and '.' go to HXinHao.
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
            // Closes only when the user answers Yes. A subclass that overrides HExit changes the
            // behaviour of both Esc and the 返回 link.
            if (DialogResult.Yes == MessageBox.Show("是否关闭?", "关闭",
              MessageBoxButtons.YesNo, MessageBoxIcon.Question,
              MessageBoxDefaultButton.Button1))
            {
                this.Close();
            }
        }
        #endregion
        #region 处理点击事件
        private void lblExit_Click(object sender, EventArgs e)
        {
            // Shares the Esc path, so clicking the link and pressing Esc behave the same.
            HExit();
        }
        #endregion 
    }
}
