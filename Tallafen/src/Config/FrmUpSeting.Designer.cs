namespace Tallafen.Config
{
    partial class FrmUpSeting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.txtTime = new ZenbeNia.Ord.Control.TextboxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.chkAutoUp = new System.Windows.Forms.CheckBox();
            this.lnkF4 = new System.Windows.Forms.LinkLabel();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.lnkF4);
            this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
            this.panBottom.Controls.SetChildIndex(this.lnkF4, 0);
            // 
            // lblExit
            // 
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            this.lblExit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            this.lblExit.Location = new System.Drawing.Point(2, 6);
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.label2);
            this.panMain.Controls.Add(this.txtTime);
            this.panMain.Controls.Add(this.label1);
            this.panMain.Controls.Add(this.chkAutoUp);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(187, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 16);
            this.label2.Text = "(分钟)";
            // 
            // txtTime
            // 
            this.txtTime.CanSelectedAll = true;
            this.txtTime.F2NotTab = false;
            this.txtTime.InputType = ZenbeNia.Ord.Control.InputType.UInt32;
            this.txtTime.InputXinhao = true;
            this.txtTime.LineBorder = true;
            this.txtTime.Location = new System.Drawing.Point(119, 72);
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new System.Drawing.Size(64, 23);
            this.txtTime.TabIndex = 6;
            this.txtTime.Text = "5";
            this.txtTime.Value = null;
            this.txtTime.XinhaotoChar = "";
            this.txtTime.TextChanged += new System.EventHandler(this.txtTime_TextChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(35, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 16);
            this.label1.Text = "上传间隔时间";
            // 
            // chkAutoUp
            // 
            this.chkAutoUp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.chkAutoUp.Location = new System.Drawing.Point(12, 49);
            this.chkAutoUp.Name = "chkAutoUp";
            this.chkAutoUp.Size = new System.Drawing.Size(171, 20);
            this.chkAutoUp.TabIndex = 4;
            this.chkAutoUp.Text = "自动上传扫描单据";
            this.chkAutoUp.CheckStateChanged += new System.EventHandler(this.chkAutoUp_CheckStateChanged);
            // 
            // lnkF4
            // 
            this.lnkF4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lnkF4.ForeColor = System.Drawing.Color.Yellow;
            this.lnkF4.Location = new System.Drawing.Point(174, 6);
            this.lnkF4.Name = "lnkF4";
            this.lnkF4.Size = new System.Drawing.Size(63, 20);
            this.lnkF4.TabIndex = 3;
            this.lnkF4.Text = "保存[F4]";
            this.lnkF4.Click += new System.EventHandler(this.lnkF4_Click);
            // 
            // FrmUpSeting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 288);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmUpSeting";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label2;
        private ZenbeNia.Ord.Control.TextboxEx txtTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkAutoUp;
        private System.Windows.Forms.LinkLabel lnkF4;
    }
}
