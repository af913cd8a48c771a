namespace ZenbeNia.UpdateModule.Configure {
    partial class FrmConfigure {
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
            this.txt_URL = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chk_ask = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_Appfile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbl_Ver = new System.Windows.Forms.Label();
            this.txt_EID = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.LightGray;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(0, 275);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(238, 20);
            this.label1.Text = "#:输入法   OK:确定   R:退出";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txt_URL
            // 
            this.txt_URL.Location = new System.Drawing.Point(12, 65);
            this.txt_URL.Name = "txt_URL";
            this.txt_URL.Size = new System.Drawing.Size(214, 23);
            this.txt_URL.TabIndex = 3;
            this.txt_URL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_URL_KeyDown);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(214, 20);
            this.label2.Text = "更新URL地址";
            // 
            // chk_ask
            // 
            this.chk_ask.Location = new System.Drawing.Point(12, 129);
            this.chk_ask.Name = "chk_ask";
            this.chk_ask.Size = new System.Drawing.Size(214, 20);
            this.chk_ask.TabIndex = 6;
            this.chk_ask.Text = "更新下载文件前是否提示";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 175);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 20);
            this.label3.Text = "主程序";
            // 
            // txt_Appfile
            // 
            this.txt_Appfile.Location = new System.Drawing.Point(64, 172);
            this.txt_Appfile.Name = "txt_Appfile";
            this.txt_Appfile.Size = new System.Drawing.Size(162, 23);
            this.txt_Appfile.TabIndex = 11;
            this.txt_Appfile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_URL_KeyDown);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 209);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(214, 34);
            this.label4.Text = "主程序为更新成功后系统启动的应用程序";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 20);
            this.label5.Text = "当前版本号";
            // 
            // lbl_Ver
            // 
            this.lbl_Ver.Location = new System.Drawing.Point(99, 14);
            this.lbl_Ver.Name = "lbl_Ver";
            this.lbl_Ver.Size = new System.Drawing.Size(127, 20);
            this.lbl_Ver.Text = "1.0";
            // 
            // txt_EID
            // 
            this.txt_EID.Location = new System.Drawing.Point(64, 94);
            this.txt_EID.Name = "txt_EID";
            this.txt_EID.Size = new System.Drawing.Size(162, 23);
            this.txt_EID.TabIndex = 16;
            this.txt_EID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_URL_KeyDown);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 98);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 20);
            this.label6.Text = "企业ID";
            // 
            // FrmConfigure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.ControlBox = false;
            this.Controls.Add(this.txt_EID);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbl_Ver);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txt_Appfile);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chk_ask);
            this.Controls.Add(this.txt_URL);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "FrmConfigure";
            this.Text = "更新配置";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_URL;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chk_ask;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_Appfile;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbl_Ver;
        private System.Windows.Forms.TextBox txt_EID;
        private System.Windows.Forms.Label label6;

    }
}
