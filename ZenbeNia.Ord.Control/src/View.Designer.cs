namespace ZenbeNia.Ord.Control
{
    partial class View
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panBottom = new System.Windows.Forms.Panel();
            this.lblExit = new System.Windows.Forms.LinkLabel();
            this.timeDelay = new System.Windows.Forms.Timer();
            this.panMain = new ZenbeNia.Ord.Control.Transparent.TransparentPanel();
            this.panBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            this.panBottom.Controls.Add(this.lblExit);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 258);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(240, 30);
            // 
            // lblExit
            // 
            this.lblExit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            this.lblExit.Location = new System.Drawing.Point(185, 6);
            this.lblExit.Name = "lblExit";
            this.lblExit.Size = new System.Drawing.Size(52, 20);
            this.lblExit.TabIndex = 1;
            this.lblExit.Text = "返回[R]";
            this.lblExit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblExit.Click += new System.EventHandler(this.lblExit_Click);
            // 
            // timeDelay
            // 
            this.timeDelay.Enabled = true;
            this.timeDelay.Tick += new System.EventHandler(this.timeDelay_Tick);
            // 
            // panMain
            // 
            this.panMain.Background = null;
            this.panMain.Location = new System.Drawing.Point(0, 0);
            this.panMain.Name = "panMain";
            this.panMain.ScrollStep = 120;
            this.panMain.Size = new System.Drawing.Size(240, 258);
            // 
            // View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 288);
            this.ControlBox = false;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 32);
            this.Name = "View";
            this.Text = "View";
            this.panBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Panel panBottom;
        protected System.Windows.Forms.LinkLabel lblExit;
        protected ZenbeNia.Ord.Control.Transparent.TransparentPanel panMain;
        private System.Windows.Forms.Timer timeDelay;
    }
}
