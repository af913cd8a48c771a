/*
 * Runs the update manager window. OnLoad enables a timer, and its first tick asks DownLogic for
 * pending update items. Depending on the IsRequest setting it may ask the user to confirm, then
 * wraps each item in a DownloadItem inside downManager1 and starts the downloads. downManager1
 * reports to the handle of a WMForm message window, which calls DownComplete when the
 * download-complete message arrives. Closing is refused while downManager1 says it has not
 * stopped. A failed check reveals btnCheck to run the check again. btn_redown, shown when all
 * items were already complete, restarts every item.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsCE.Forms;
using ZenbeNia.UpdateModule;

namespace ZenbeNia.UpdateModule
{
	/// <summary>
	/// MainForm ?????????????
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// ????????? ???????
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private Label label3;

        //??????UI
        ZenbeNia.UpdateModule.Component.DownManager downManager1;
        /// <summary>
        /// Shows its default text until updates are found, then the old-to-new version text from
        /// DownParam.
        /// </summary>
        private StatusBar s_bar;      
        //???UI
        private LinkLabel lnk_Close;
        private LinkLabel lnk_Help;
        /// <summary>
        /// Holds the checking message shown at load. timer1_Tick hides it in its finally block
        /// whether the check succeeds or fails, and btnCheck shows it again before a retry.
        /// </summary>
        private Label lbl_Msg;
        private Timer timer1;
        /// <summary>
        /// Stays empty until DownComplete writes the finished-download text into it.
        /// </summary>
        private Label lbl_showmsg;
        /// <summary>
        /// Hidden at start and shown only when every queued item is already complete right after
        /// queuing. Clicking it hides it again.
        /// </summary>
        private Button btn_redown;
        /// <summary>
        /// Hidden at start and shown only after CheckUpdate throws. Clicking it hides it again.
        /// </summary>
        private Button btnCheck;
        //??????
        private WMForm wmmsg;
        
		/// <summary>
		/// Size is set after InitializeComponent so the designer's fixed 240x320 is replaced by the
		/// full primary screen bounds on the device it runs on.
		/// </summary>
		public MainForm()
		{
			//
			// Windows ??????????? ????? ???
			//
			InitializeComponent();

            this.Size = new Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
            // The two header links take no keyboard focus, while ESC and F1 are handled by
            // OnKeyDown through the form's KeyPreview.
            lnk_Close.TabStop = lnk_Help.TabStop = false;

            // Must be created before the assignment below, which reads its Hwnd.
            wmmsg = new WMForm(this);
            // Download progress messages are posted to this hidden message window's handle, and
            // WMForm forwards the completion message to DownComplete on the UI thread.
            downManager1.ParentHandler = wmmsg.Hwnd;

            //?????????????????????????????
            downManager1.DownCount = 2;

		}


		/// <summary>
		/// ?????????? ????????????
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows ?? ??????? ????????? ???

		/// <summary>
		/// ??????? ???????? ??????- ?? ???????? ??? ? ???? ???????? ??????? InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.s_bar = new System.Windows.Forms.StatusBar();
            this.lnk_Close = new System.Windows.Forms.LinkLabel();
            this.lnk_Help = new System.Windows.Forms.LinkLabel();
            this.timer1 = new System.Windows.Forms.Timer();
            this.lbl_Msg = new System.Windows.Forms.Label();
            this.lbl_showmsg = new System.Windows.Forms.Label();
            this.downManager1 = new ZenbeNia.UpdateModule.Component.DownManager();
            this.btn_redown = new System.Windows.Forms.Button();
            this.btnCheck = new System.Windows.Forms.Button();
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
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(0, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(241, 10);
            this.label3.Text = "----------------------------------------------------";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // s_bar
            // 
            this.s_bar.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.s_bar.Location = new System.Drawing.Point(0, 298);
            this.s_bar.Name = "s_bar";
            this.s_bar.Size = new System.Drawing.Size(240, 22);
            this.s_bar.Text = "版本升级";
            // 
            // lnk_Close
            // 
            this.lnk_Close.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lnk_Close.BackColor = System.Drawing.Color.Navy;
            this.lnk_Close.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lnk_Close.ForeColor = System.Drawing.Color.White;
            this.lnk_Close.Location = new System.Drawing.Point(220, 3);
            this.lnk_Close.Name = "lnk_Close";
            this.lnk_Close.Size = new System.Drawing.Size(18, 20);
            this.lnk_Close.TabIndex = 8;
            this.lnk_Close.Text = "X";
            this.lnk_Close.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnk_Close.Click += new System.EventHandler(this.lnk_Close_Click);
            // 
            // lnk_Help
            // 
            this.lnk_Help.BackColor = System.Drawing.Color.Navy;
            this.lnk_Help.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lnk_Help.ForeColor = System.Drawing.Color.White;
            this.lnk_Help.Location = new System.Drawing.Point(0, 3);
            this.lnk_Help.Name = "lnk_Help";
            this.lnk_Help.Size = new System.Drawing.Size(18, 20);
            this.lnk_Help.TabIndex = 10;
            this.lnk_Help.Text = "?";
            this.lnk_Help.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnk_Help.Click += new System.EventHandler(this.lnk_Help_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lbl_Msg
            // 
            this.lbl_Msg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Msg.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbl_Msg.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lbl_Msg.ForeColor = System.Drawing.Color.Navy;
            this.lbl_Msg.Location = new System.Drawing.Point(13, 115);
            this.lbl_Msg.Name = "lbl_Msg";
            this.lbl_Msg.Size = new System.Drawing.Size(221, 54);
            this.lbl_Msg.Text = "正在检测更新状态,请稍后...";
            // 
            // lbl_showmsg
            // 
            this.lbl_showmsg.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbl_showmsg.Location = new System.Drawing.Point(3, 27);
            this.lbl_showmsg.Name = "lbl_showmsg";
            this.lbl_showmsg.Size = new System.Drawing.Size(234, 20);
            // 
            // downManager1
            // 
            this.downManager1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.downManager1.AutoScroll = true;
            this.downManager1.Location = new System.Drawing.Point(3, 53);
            this.downManager1.Name = "downManager1";
            this.downManager1.Size = new System.Drawing.Size(234, 245);
            // 
            // btn_redown
            // 
            this.btn_redown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_redown.Location = new System.Drawing.Point(140, 26);
            this.btn_redown.Name = "btn_redown";
            this.btn_redown.Size = new System.Drawing.Size(76, 20);
            this.btn_redown.TabIndex = 15;
            this.btn_redown.Text = "重新下载";
            this.btn_redown.Visible = false;
            this.btn_redown.Click += new System.EventHandler(this.btn_redown_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(13, 27);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(80, 20);
            this.btnCheck.TabIndex = 22;
            this.btnCheck.Text = "检测更新";
            this.btnCheck.Visible = false;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btn_redown);
            this.Controls.Add(this.lbl_showmsg);
            this.Controls.Add(this.lbl_Msg);
            this.Controls.Add(this.lnk_Help);
            this.Controls.Add(this.lnk_Close);
            this.Controls.Add(this.s_bar);
            this.Controls.Add(this.downManager1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "软件更新";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The check runs from the timer's first tick, not directly in OnLoad, so the form can show
        /// its "checking" message before the work starts.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            timer1.Enabled = true;

            base.OnLoad(e);
        }

        /// <summary>
        /// ????????
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            //ESC ??
            if (e.KeyValue == (int)Keys.Escape)
            {
                // Close runs OnClosing, so during a download ESC only shows the warning and the
                // form stays open.
                Close();
            }
            //F1 ??????
            else if (e.KeyValue == (int)Keys.F1)
            {
                // The handler ignores its arguments, so null sender and args are fine here.
                lnk_Help_Click(null, null);
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// While downManager1 reports it has not stopped, closing is cancelled. This covers ESC,
        /// the X link and any other Close call.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            //??????
            if (!downManager1.IsStoped())
            {
                // Cancelling keeps the form open. base.OnClosing still runs afterwards, so Closing
                // subscribers see the cancelled state.
                e.Cancel = true;
                MessageBox.Show("正在下载更新文件,不能退出!","更新",MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
            }
            
            base.OnClosing(e);
        }

        private void lnk_Close_Click(object sender, EventArgs e)
        {

            // The X link goes through the same OnClosing guard as ESC.
            Close();              
        }

        private void lnk_Help_Click(object sender, EventArgs e)
        {
            MessageBox.Show("当更新下载未完成的情况下关闭此功能,下次更新将会继续此次未完成的动作!\n\n下载如果遇到 [文件内容错误] 信息,请与管理员联系.\n\nF1:帮助.\nR:关闭."
                , "帮助", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        //检测是否有更新
        private void btnCheck_Click(object sender, EventArgs e)
        {
            //设置按钮检测更新不可见
            btnCheck.Visible = false;
            //设置获取更新状态提示为可见
            lbl_Msg.Visible = true;
            //调用检查更新事件
            timer1_Tick(null, null);
        }

        /// <summary>
        /// The timer is disabled first so that this check runs once per start. A manual retry goes
        /// through btnCheck, which calls this method directly.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;

            // The list starts empty, so if CheckUpdate throws, the count check below sees zero and
            // nothing is queued.
            List<ZenbeNia.UpdateModule.Ent.DownItemEnt> updates = new List<ZenbeNia.UpdateModule.Ent.DownItemEnt>();
            // Only the CheckUpdate call is guarded. The prompt and queuing below run after the try
            // whatever its outcome.
            try
            {
                //获取更新文件列表
                ZenbeNia.UpdateModule.Logic.DownLogic.Instance.CheckUpdate(updates);               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK,
                                         MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                //设置检测更新按钮为可见，失败重连
                btnCheck.Visible = true;
            }
            finally
            {
                //设置获取更新状态提示为不可见
                lbl_Msg.Visible = false;
            }

            //是否有升级 
            if (updates.Count > 0)
            {
                //判断是否弹出升级框
                string request = ZenbeNia.UpdateModule.Configure.ReadConfig.GetValue("IsRequest");
                // GetValue returns an empty string when upgrade.xml or the IsRequest key is
                // missing: then there is no prompt, as FrmConfigure reads it.
                bool isRq = !String.IsNullOrEmpty(request) && bool.Parse(request);
                // Example: with IsRequest "true", picking No returns with nothing queued and
                // picking Yes falls through to queuing. With IsRequest "false" or empty, there is
                // no prompt and queuing starts at once.
                if (isRq && DialogResult.No == MessageBox.Show("软件存在新版本,是否现在更新?", "升级", MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    // If the user declines, nothing is queued and no retry button is shown, so the
                    // form stays idle until it is reopened.
                    return;
                }
                //添加下载文件
                foreach (ZenbeNia.UpdateModule.Ent.DownItemEnt item in updates)
                {
                    // Each entity from the check becomes one DownloadItem in downManager1, and the
                    // IsCompleted and DownStart calls below then act on these items.
                    downManager1.Add(new ZenbeNia.UpdateModule.Component.DownloadItem(item));
                }

                //检查是否下载完成
                if (downManager1.IsCompleted())
                {
                    // The marker file is created only when every item is already complete at load,
                    // before DownStart is called.
                    btn_redown.Visible = true;
                   //创建文件
                    System.IO.File.Create(string.Format("{0}\\{1}",ZenbeNia.UpdateModule.Logic.DownLogic.Instance.LocalUpdatePath,
                        "update.success")).Close();
                }
                //设置当前升级信息
                s_bar.Text = string.Format("版本升级   {0}", ZenbeNia.UpdateModule.Ent.DownParam.OldVerToNewVer);

                // False starts the items not yet done; the redownload button passes true, which
                // deletes the downloaded files and sets every item to download again.
                downManager1.DownStart(false);
            }
        }

        /// <summary>
        /// ????????
        /// </summary>
        public void DownComplete()
        {
            // Reached from WMForm's message handling. The status label is set first, so it already
            // shows the finished text behind the modal box.
            lbl_showmsg.Text = "下载完成,请重启系统应用更新!";
            MessageBox.Show("文件下载完成,请重启系统应用更新!", "更新", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
        }
        
        //重新下载
        private void btn_redown_Click(object sender, EventArgs e)
        {
            //设置重新下载不可见
            btn_redown.Visible = false;
            //重新下载下载项
            downManager1.DownStart(true);
        }
	}
}
