namespace Tallafen.Config
{
    partial class FrmChangePwd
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmChangePwd));
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.txtP1 = new ZenbeNia.Ord.Control.TextboxEx();
            this.txtP2 = new ZenbeNia.Ord.Control.TextboxEx();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            resources.ApplyResources(this.panBottom, "panBottom");
            this.panBottom.Controls.Add(this.linkLabel1);
            this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
            this.panBottom.Controls.SetChildIndex(this.linkLabel1, 0);
            // 
            // lblExit
            // 
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            // 
            // panMain
            // 
            resources.ApplyResources(this.panMain, "panMain");
            this.panMain.Controls.Add(this.txtP2);
            this.panMain.Controls.Add(this.txtP1);
            this.panMain.Controls.Add(this.label3);
            this.panMain.Controls.Add(this.label2);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.ForeColor = System.Drawing.Color.Yellow;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtP1
            // 
            resources.ApplyResources(this.txtP1, "txtP1");
            this.txtP1.CanSelectedAll = true;
            this.txtP1.F2NotTab = false;
            this.txtP1.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtP1.InputXinhao = true;
            this.txtP1.LineBorder = true;
            this.txtP1.Name = "txtP1";
            this.txtP1.Value = null;
            this.txtP1.XinhaotoChar = "";
            // 
            // txtP2
            // 
            resources.ApplyResources(this.txtP2, "txtP2");
            this.txtP2.CanSelectedAll = true;
            this.txtP2.F2NotTab = false;
            this.txtP2.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtP2.InputXinhao = true;
            this.txtP2.LineBorder = true;
            this.txtP2.Name = "txtP2";
            this.txtP2.Value = null;
            this.txtP2.XinhaotoChar = "";
            // 
            // FrmChangePwd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmChangePwd";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label3;
        private ZenbeNia.Ord.Control.TextboxEx txtP2;
        private ZenbeNia.Ord.Control.TextboxEx txtP1;
    }
}
