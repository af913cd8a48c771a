namespace ZenbeNia.UpdateModule {
    partial class MainForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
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
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(0, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(237, 11);
            this.label3.Text = "----------------------------------------------------";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // s_bar
            // 
            this.s_bar.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.s_bar.Location = new System.Drawing.Point(0, 273);
            this.s_bar.Name = "s_bar";
            this.s_bar.Size = new System.Drawing.Size(240, 22);
            this.s_bar.Text = "版本升级";
            // 
            // lnk_Close
            // 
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
            this.lbl_Msg.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbl_Msg.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lbl_Msg.ForeColor = System.Drawing.Color.Navy;
            this.lbl_Msg.Location = new System.Drawing.Point(13, 115);
            this.lbl_Msg.Name = "lbl_Msg";
            this.lbl_Msg.Size = new System.Drawing.Size(219, 54);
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
            this.downManager1.AutoScroll = true;
            this.downManager1.Location = new System.Drawing.Point(3, 53);
            this.downManager1.Name = "downManager1";
            this.downManager1.Size = new System.Drawing.Size(235, 249);
            // 
            // btn_redown
            // 
            this.btn_redown.Location = new System.Drawing.Point(161, 27);
            this.btn_redown.Name = "btn_redown";
            this.btn_redown.Size = new System.Drawing.Size(76, 20);
            this.btn_redown.TabIndex = 15;
            this.btn_redown.Text = "重新下载";
            this.btn_redown.Visible = false;
            this.btn_redown.Click += new System.EventHandler(this.btn_redown_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 295);
            this.ControlBox = false;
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

        private System.Windows.Forms.Label label1;
        private Component.DownManager downManager1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.StatusBar s_bar;
        private System.Windows.Forms.LinkLabel lnk_Close;
        private System.Windows.Forms.LinkLabel lnk_Help;
        private System.Windows.Forms.Label lbl_Msg;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbl_showmsg;
        private System.Windows.Forms.Button btn_redown;
    }
}
