namespace Tallafen
{
    partial class FrmQueryOrder
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmQueryOrder));
            this.txtTrace = new System.Windows.Forms.TextBox();
            this.txtWayBillNo = new System.Windows.Forms.TextBox();
            this.btnQry = new ZenbeNia.Ord.Control.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            resources.ApplyResources(this.panBottom, "panBottom");
            // 
            // lblExit
            // 
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(159)))), ((int)(((byte)(198)))));
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            // 
            // panMain
            // 
            resources.ApplyResources(this.panMain, "panMain");
            this.panMain.Controls.Add(this.txtTrace);
            this.panMain.Controls.Add(this.txtWayBillNo);
            this.panMain.Controls.Add(this.btnQry);
            this.panMain.Controls.Add(this.label1);
            // 
            // txtTrace
            // 
            resources.ApplyResources(this.txtTrace, "txtTrace");
            this.txtTrace.Name = "txtTrace";
            this.txtTrace.ReadOnly = true;
            // 
            // txtWayBillNo
            // 
            resources.ApplyResources(this.txtWayBillNo, "txtWayBillNo");
            this.txtWayBillNo.Name = "txtWayBillNo";
            this.txtWayBillNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWayBillNo_KeyPress);
            // 
            // btnQry
            // 
            resources.ApplyResources(this.btnQry, "btnQry");
            this.btnQry.Name = "btnQry";
            this.btnQry.Click += new System.EventHandler(this.btnQry_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FrmQueryOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmQueryOrder";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox txtTrace;
        private System.Windows.Forms.TextBox txtWayBillNo;
        private ZenbeNia.Ord.Control.ButtonEx btnQry;
        private System.Windows.Forms.Label label1;
    }
}
