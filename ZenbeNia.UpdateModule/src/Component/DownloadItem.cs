/*
 * A list row that shows one file download: name and size, sequence number, progress bar, percent
 * and speed text, plus a retry button. A row built from an entity copies it and paints both its
 * fixed and its progress fields. Download queues DownLogic.Instance.Downfile on a pool thread with
 * the row's entity and handle. DownMessage turns status codes into label changes and, on finish,
 * posts DownLoadFinish to ParentHandler, so that handle should be set before a download can
 * finish. Focus recolors the row, and the arrow keys move focus between sibling rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using ZenbeNia.UpdateModule.Ent;
using ZenbeNia.UpdateModule.Logic;

namespace ZenbeNia.UpdateModule.Component
{
	/// <summary>
	/// DownloadItem ?????????????
	/// </summary>
	public class DownloadItem : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// The item keeps its own copy via LoadData, so later progress updates do not touch the
        /// caller's DownItemEnt.
        /// </summary>
        private DownItemEnt ent = new DownItemEnt();
        /// <summary>
        /// Read once in the constructor from wmMsg.Hwnd and sent with every Download, so a retry
        /// reports to the same handle as the first attempt.
        /// </summary>
        private readonly IntPtr handler;
        /// <summary>
        /// Target of the DownLoadFinish post in DownMessage. It stays IntPtr.Zero until a caller
        /// sets ParentHandler.
        /// </summary>
        private IntPtr parentHandler;
        private WM wmMsg;
		/// <summary>
		/// ????????? ???????
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.Label lbl_File;
        private System.Windows.Forms.Label lbl_Percent;
        private System.Windows.Forms.Label lbl_No;
        private System.Windows.Forms.Label lbl_Speed;
        private System.Windows.Forms.Button btn_Redown;

		public DownloadItem()
		{
			// ??????????? UserControl
			InitializeComponent();

            // Each item owns a hidden message window. Worker threads post progress to its handle,
            // and DownMessage handles it on the UI thread.
            wmMsg = new WM(this);
            handler = wmMsg.Hwnd;
            //不用焦点切换
            this.btn_Redown.TabStop = false;
		}

        /// <summary>
        /// Chains to the parameterless constructor first, so the controls and the handle exist
        /// before LoadData and RePaint use them.
        /// </summary>
        public DownloadItem(DownItemEnt item)
            : this()
        {
            ent.LoadData(item);
            RePaint(true);
        }

        /// <summary>
        /// Returns the internal copy, which is the object Download passes to the worker, not the
        /// entity given to the constructor.
        /// </summary>
        public DownItemEnt Item { get { return ent; } }
        public IntPtr ParentHandler{get{return parentHandler;}set{parentHandler=value;}}
        public void Download()
        {
            // Downfile runs on a pool thread with this item's entity and handle. A retry queues it
            // again with the same entity.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DownLogic.Instance.Downfile), new DownParam(Item, handler));
        }

        private void btn_Redown_Click(object sender, EventArgs e)
        {
            // Hiding the button before restarting means it cannot be tapped again while the retry
            // runs. Only DownLoadFial shows it again.
            btn_Redown.Visible = false;
            Download();
        }

        /// <summary>
        /// msg is compared with ZenbeNia_UpdateMsg values, and any code not listed falls through
        /// the switch and is ignored.
        /// </summary>
        public void DownMessage(int msg)
        {
            switch (msg)
            {
                //下载失败——可以重新下载
                case (int)ZenbeNia_UpdateMsg.DownLoadFial:
                    btn_Redown.Visible = true;
                    break;
                //开始验证文件
                case (int)ZenbeNia_UpdateMsg.Verify:
                    lbl_Speed.Text = "验证下载文件...";
                    break;
                case (int)ZenbeNia_UpdateMsg.VerifyError:
                    // After a failed verification the progress is reset to zero, so the bar and
                    // percent show an empty download.
                    ent.Position = 0;
                    RePaint();
                    lbl_Speed.Text = "文件内容错误.";
                    break;
                //文件下载验证完成
                case (int)ZenbeNia_UpdateMsg.DownLoadFinish:
                    // Refreshes only the progress fields. The speed text it writes is then
                    // replaced by the finished text.
                    RePaint(false);
                    lbl_Speed.Text = "完成.";
                    //通知主窗口
                    Microsoft.WindowsCE.Forms.Message wm = Microsoft.WindowsCE.Forms.Message.Create(this.parentHandler, (int)ZenbeNia_UpdateMsg.DownLoadFinish, IntPtr.Zero, IntPtr.Zero);
                    // PostMessage queues the notice and returns at once, so the parent handles it
                    // after this method has finished.
                    MessageWindow.PostMessage(ref wm);
                    break;
            }
        }

        public void RePaint()
        {
            RePaint(false);
        }

        /// <summary>
        /// With init true the file and number labels are rewritten too, while the percent, bar and
        /// speed are rewritten on every call. Example: Position 512 of Length 2048 gives Percent
        /// 0.25, which shows as "25%" with a bar value of 25.
        /// </summary>
        public void RePaint(bool init)
        {
            
            //初始化
            if (init)
            {
                this.lbl_File.Text = string.Format("{0}({1})",ent.Name, ent.LengthText);
                this.lbl_No.Text =ent.No.ToString();
            }

            {
                lbl_Percent.Text = ent.Percent.ToString("#%");
                // Percent can exceed 1 when Position passes Length, so it is capped at 100 because
                // ProgressBar rejects values above its maximum.
                this.pBar.Value = Convert.ToInt32((ent.Percent >= 1.0) ? 100 : ent.Percent * 100);
                lbl_Speed.Text = ent.SpeedText;
            }
            
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rectangle = this.ClientRectangle;
            
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                // Draws a one-pixel separator along the bottom edge between stacked items.
                e.Graphics.DrawLine(pen,
                    rectangle.X - 1, rectangle.Y + rectangle.Height - 1,
                    rectangle.Width - 1, rectangle.Y + rectangle.Height - 1);
            }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // Taking focus on a tap raises OnGotFocus, which paints the highlight.
            this.Focus();
            base.OnMouseDown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Each label sets its own ForeColor, so the labels are recolored together with the
            // background to stay readable on Highlight.
            this.BackColor = SystemColors.Highlight;
            this.lbl_File.ForeColor = this.lbl_No.ForeColor = this.lbl_Percent.ForeColor = this.lbl_Speed.ForeColor
                         = SystemColors.HighlightText;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.lbl_File.ForeColor = this.lbl_No.ForeColor = this.lbl_Percent.ForeColor = this.lbl_Speed.ForeColor = SystemColors.ControlText;
            // Restores ControlLight, the same unselected background set in InitializeComponent.
            this.BackColor = SystemColors.ControlLight;
            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                //up
                case (int)Keys.Up:
                    // Up and down arrows move focus between sibling items, wrapping at the ends
                    // because the last argument is true.
                    this.Parent.SelectNextControl(this, false, true, false, true);
                    // With nested false, the search covers only the parent's direct children,
                    // which are the sibling rows.
                    break;
                //down
                case (int)Keys.Down:
                    this.Parent.SelectNextControl(this, true, true, false, true);
                    break;
            }
            base.OnKeyDown(e);
        }

		/// <summary>
		/// ?????????? ????????????
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// wmMsg is never added to components, so it has to be disposed here explicitly.
				wmMsg.Dispose();
			}
			base.Dispose( disposing );
		}

		#region ??????? ????????? ?
		/// <summary>
		/// ??????? ???????? ??????- ?? ???????? ??? ? ???? ???????? ??????? InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.lbl_File = new System.Windows.Forms.Label();
            this.lbl_Percent = new System.Windows.Forms.Label();
            this.lbl_No = new System.Windows.Forms.Label();
            this.lbl_Speed = new System.Windows.Forms.Label();
            this.btn_Redown = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pBar
            // 
            this.pBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pBar.Location = new System.Drawing.Point(31, 21);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(131, 10);
            // 
            // lbl_File
            // 
            this.lbl_File.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_File.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbl_File.Location = new System.Drawing.Point(3, 3);
            this.lbl_File.Name = "lbl_File";
            this.lbl_File.Size = new System.Drawing.Size(175, 15);
            // 
            // lbl_Percent
            // 
            this.lbl_Percent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Percent.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbl_Percent.Location = new System.Drawing.Point(168, 18);
            this.lbl_Percent.Name = "lbl_Percent";
            this.lbl_Percent.Size = new System.Drawing.Size(47, 15);
            this.lbl_Percent.Text = "0.0%";
            this.lbl_Percent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_No
            // 
            this.lbl_No.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbl_No.Location = new System.Drawing.Point(3, 18);
            this.lbl_No.Name = "lbl_No";
            this.lbl_No.Size = new System.Drawing.Size(26, 15);
            // 
            // lbl_Speed
            // 
            this.lbl_Speed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Speed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbl_Speed.Location = new System.Drawing.Point(123, 3);
            this.lbl_Speed.Name = "lbl_Speed";
            this.lbl_Speed.Size = new System.Drawing.Size(90, 15);
            this.lbl_Speed.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btn_Redown
            // 
            this.btn_Redown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_Redown.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btn_Redown.Location = new System.Drawing.Point(116, 0);
            this.btn_Redown.Name = "btn_Redown";
            this.btn_Redown.Size = new System.Drawing.Size(100, 20);
            this.btn_Redown.TabIndex = 5;
            this.btn_Redown.Text = "下载失败,重试";
            this.btn_Redown.Visible = false;
            this.btn_Redown.Click += new System.EventHandler(this.btn_Redown_Click);
            // 
            // DownloadItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.btn_Redown);
            this.Controls.Add(this.lbl_Speed);
            this.Controls.Add(this.lbl_No);
            this.Controls.Add(this.lbl_Percent);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.lbl_File);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.Name = "DownloadItem";
            this.Size = new System.Drawing.Size(216, 35);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
