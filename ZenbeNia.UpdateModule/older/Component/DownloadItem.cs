/*
 * Shows one downloadable file as a row with its name, sequence number, progress bar, percentage
 * and speed, and starts that file's download on the thread pool. The constructor that takes a
 * DownItemEnt loads it into the control's own entity and fills every label. Download then hands
 * that entity and the wmMsg window handle to DownLogic. DownMessage turns numeric status codes
 * into label and button changes, and on completion it posts code 1113 to ParentHandler. RePaint
 * refreshes the progress display from the entity, and focus changes swap the background colour so
 * the selected row stands out.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using ZenbeNia.UpdateModule.Ent;
using ZenbeNia.UpdateModule.Logic;

namespace ZenbeNia.UpdateModule.Component {
    /// <summary>
    /// 下载项控件
    /// </summary>
    public partial class DownloadItem : UserControl {
        /// <summary>
        /// Hwnd of wmMsg, fixed in the constructor and sent with every download request.
        /// </summary>
        private readonly IntPtr handler;
        private IntPtr parentHandler;
        private WM wmMsg;

        /// <summary>
        /// Readonly, so Item always returns this same instance; new data arrives through LoadData
        /// and never by replacing the entity.
        /// </summary>
        private readonly DownItemEnt ent = new DownItemEnt();

        /// <summary>
        /// 默认构造
        /// </summary>
        public DownloadItem() {
            InitializeComponent();

            wmMsg = new WM(this);
            handler = wmMsg.Hwnd;

            // Keeps the retry button out of keyboard tab navigation.
            btn_Redown.TabStop = false;
        }

        /// <summary>
        /// 下载项构造
        /// </summary>
        /// <param name="item"></param>
        public DownloadItem(DownItemEnt item)
            : this() {
            // ent must be loaded before RePaint(true), which reads its Name, LengthText and No.
            this.ent.LoadData(item);
            this.RePaint(true);
        }

        /// <summary>
        /// 下载项实体
        /// </summary>
        public DownItemEnt Item {
            get {
                return ent;
            }
        }

        /// <summary>
        /// 父控件指针
        /// </summary>
        public IntPtr ParentHandler {
            get {
                return parentHandler;
            }
            set {
                // Must be set before a download completes, because DownMessage posts the
                // completion code to this handle.
                parentHandler = value;
            }
        }

        /// <summary>
        /// 下载
        /// </summary>
        public void Download() {
            // Returns at once and the work runs on a pool thread, so each call, including each
            // retry, queues a separate run.
            ThreadPool.QueueUserWorkItem(DownLogic.Instance.Downfile, new DownParam(this.Item, handler));
        }

        private void btn_Redown_Click(object sender, EventArgs e) {
            // Hidden first so the retry button cannot be clicked again while the new run is
            // queued.
            btn_Redown.Visible = false;
            this.Download();
        }

        /// <summary>
        /// 下载消息提示
        /// </summary>
        /// <param name="msg"></param>
        public void DownMessage(int msg) {
            switch (msg) {
                case 1104: // 下载错误
                    btn_Redown.Visible = true;
                    break;
                case 1042: // 正在校验
                    this.lbl_Speed.Text = "验证下载文件...";
                    break;
                case 1043: // 校验错误
                    this.ent.Position = 0;
                    // RePaint writes SpeedText into lbl_Speed, so the error text is set after it
                    // to stay visible.
                    this.RePaint();

                    this.lbl_Speed.Text = "文件内容错误.";
                    break;
                case 1113: // 下载完成
                    this.lbl_Speed.Text = "完成.";

                    // Posted rather than sent, so the call returns without waiting for the parent
                    // to handle the message.
                    Microsoft.WindowsCE.Forms.Message m = Microsoft.WindowsCE.Forms.Message.Create(parentHandler, 1113, IntPtr.Zero, IntPtr.Zero);
                    MessageWindow.PostMessage(ref m);
                    break;
            }
        }

        /// <summary>
        /// 重画下载进度
        /// </summary>
        public void RePaint() {
            this.RePaint(false);
        }

        /// <summary>
        /// 重画下载进度
        /// </summary>
        /// <param name="init"></param>
        public void RePaint(bool init) {

            if (init) {
                this.lbl_File.Text = string.Format("{0}({1})", this.ent.Name, this.ent.LengthText);
                this.lbl_No.Text = this.ent.No.ToString();
            }

            // "#%" scales by 100 and rounds to a whole number, so a Percent of 0.456 shows "46%".
            this.lbl_Percent.Text = this.ent.Percent.ToString("#%");
            // Clamped at 100 when Percent is 1 or more; otherwise 0.456 × 100 = 45.6 rounds to 46.
            this.pBar.Value = Convert.ToInt32(this.ent.Percent >= 1 ? 100 : this.ent.Percent * 100);
            this.lbl_Speed.Text = this.ent.SpeedText;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            Rectangle rect = this.ClientRectangle;
            using (Pen pen = new Pen(SystemColors.ControlDark)) {
                // Draws a one-pixel separator along the bottom row of the client area.
                e.Graphics.DrawLine(pen, rect.X - 1, rect.Y + rect.Height - 1, rect.Width - 1, rect.Y + rect.Height - 1);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            // Taking focus on a click triggers OnGotFocus, which highlights the row.
            this.Focus();
            base.OnMouseDown(e);
        }

        protected override void OnGotFocus(EventArgs e) {
            this.BackColor = Color.LightGray;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e) {
            this.BackColor = SystemColors.ControlLight;
            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            switch (e.KeyValue) {
                // Up arrow selects the previous sibling control and Down (0x28) selects the next,
                // wrapping around at either end.
                case 0x26:
                    this.Parent.SelectNextControl(this, false, true, false, true);
                    break;
                case 0x28:
                   this.Parent.SelectNextControl(this, true, true, false, true);
                    break;
            }

            base.OnKeyDown(e);
        }
    }
}
