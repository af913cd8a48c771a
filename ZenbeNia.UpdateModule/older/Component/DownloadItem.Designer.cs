namespace ZenbeNia.UpdateModule.Component {
    partial class DownloadItem {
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
            if (disposing) {
                wmMsg.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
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
            this.pBar.Location = new System.Drawing.Point(31, 21);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(131, 10);
            // 
            // lbl_File
            // 
            this.lbl_File.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbl_File.Location = new System.Drawing.Point(3, 3);
            this.lbl_File.Name = "lbl_File";
            this.lbl_File.Size = new System.Drawing.Size(175, 15);
            // 
            // lbl_Percent
            // 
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
            this.lbl_Speed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbl_Speed.Location = new System.Drawing.Point(123, 3);
            this.lbl_Speed.Name = "lbl_Speed";
            this.lbl_Speed.Size = new System.Drawing.Size(90, 15);
            this.lbl_Speed.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btn_Redown
            // 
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

        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.Label lbl_File;
        private System.Windows.Forms.Label lbl_Percent;
        private System.Windows.Forms.Label lbl_No;
        private System.Windows.Forms.Label lbl_Speed;
        private System.Windows.Forms.Button btn_Redown;

    }
}
