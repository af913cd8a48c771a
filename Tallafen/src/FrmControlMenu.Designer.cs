namespace Tallafen
{
    partial class FrmControlMenu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmControlMenu));
            this.lblTime = new System.Windows.Forms.LinkLabel();
            this.tbtnDelete = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab1 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.btnBTTest = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab10 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.transparentLab11 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.btnUpgrade = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.lblTime);
            this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
            this.panBottom.Controls.SetChildIndex(this.lblTime, 0);
            // 
            // lblExit
            // 
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            this.lblExit.TabStop = false;
            // 
            // panMain
            // 
            this.panMain.BackColor = System.Drawing.Color.FromArgb(1, 43, 67);
            this.panMain.Controls.Add(this.transparentLab11);
            this.panMain.Controls.Add(this.btnUpgrade);
            this.panMain.Controls.Add(this.transparentLab10);
            this.panMain.Controls.Add(this.btnBTTest);
            this.panMain.Controls.Add(this.transparentLab1);
            this.panMain.Controls.Add(this.tbtnDelete);
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.ForeColor = System.Drawing.Color.Yellow;
            this.lblTime.Name = "lblTime";
            this.lblTime.Click += new System.EventHandler(this.lblTime_Click);
            // 
            // tbtnDelete
            // 
            this.tbtnDelete.Background = ((System.Drawing.Image)(resources.GetObject("tbtnDelete.Background")));
            this.tbtnDelete.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Rounded;
            this.tbtnDelete.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtnDelete, "tbtnDelete");
            this.tbtnDelete.Name = "tbtnDelete";
            this.tbtnDelete.TransparentBackground = true;
            this.tbtnDelete.Click += new System.EventHandler(this.tbtnDelete_Click);
            // 
            // transparentLab1
            // 
            this.transparentLab1.BackColor = System.Drawing.Color.FromArgb(1, 43, 67);
            resources.ApplyResources(this.transparentLab1, "transparentLab1");
            this.transparentLab1.ForeColor = System.Drawing.Color.White;
            this.transparentLab1.Name = "transparentLab1";
            this.transparentLab1.TabStop = false;
            this.transparentLab1.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.Center;
            this.transparentLab1.TransparentBackground = true;
            this.transparentLab1.Value = null;
            // 
            // btnBTTest
            // 
            this.btnBTTest.Background = ((System.Drawing.Image)(resources.GetObject("btnBTTest.Background")));
            this.btnBTTest.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Rounded;
            this.btnBTTest.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnBTTest, "btnBTTest");
            this.btnBTTest.Name = "btnBTTest";
            this.btnBTTest.TransparentBackground = true;
            this.btnBTTest.Click += new System.EventHandler(this.btnBTTest_Click);
            // 
            // transparentLab10
            // 
            this.transparentLab10.BackColor = System.Drawing.Color.FromArgb(1, 43, 67);
            resources.ApplyResources(this.transparentLab10, "transparentLab10");
            this.transparentLab10.ForeColor = System.Drawing.Color.White;
            this.transparentLab10.Name = "transparentLab10";
            this.transparentLab10.TabStop = false;
            this.transparentLab10.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.Center;
            this.transparentLab10.TransparentBackground = true;
            this.transparentLab10.Value = null;
            // 
            // transparentLab11
            // 
            this.transparentLab11.BackColor = System.Drawing.Color.FromArgb(1, 43, 67);
            resources.ApplyResources(this.transparentLab11, "transparentLab11");
            this.transparentLab11.ForeColor = System.Drawing.Color.White;
            this.transparentLab11.Name = "transparentLab11";
            this.transparentLab11.TabStop = false;
            this.transparentLab11.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.Center;
            this.transparentLab11.TransparentBackground = true;
            this.transparentLab11.Value = null;
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.Background = ((System.Drawing.Image)(resources.GetObject("btnUpgrade.Background")));
            this.btnUpgrade.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Rounded;
            this.btnUpgrade.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnUpgrade, "btnUpgrade");
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.TransparentBackground = true;
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
            // 
            // FrmControlMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmControlMenu";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.LinkLabel lblTime;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab transparentLab1;
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton tbtnDelete;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab transparentLab10;
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton btnBTTest;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab transparentLab11;
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton btnUpgrade;
    }
}
