namespace ZenbeNia.Ord.Control
{
    partial class Frame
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
            this.timer1 = new System.Windows.Forms.Timer();
            this.timeDelay = new System.Windows.Forms.Timer();
            this.panMain = new ZenbeNia.Ord.Control.Transparent.TransparentPanel();
            this.lblTitle = new TitleEx();
            this.lblPan = new TitleEx();
            this.lblTime = new TitleEx();
            this.lblName = new TitleEx();
            this.tranTitle = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timeDelay
            // 
            this.timeDelay.Enabled = true;
            this.timeDelay.Interval = 55;
            this.timeDelay.Tick += new System.EventHandler(this.timeDelay_Tick);
            // 
            // panMain
            // 
            this.panMain.Background = null;
            this.panMain.Controls.Add(this.lblTitle);
            this.panMain.Controls.Add(this.lblPan);
            this.panMain.Controls.Add(this.lblTime);
            this.panMain.Controls.Add(this.lblName);
            this.panMain.Controls.Add(this.tranTitle);
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 0);
            this.panMain.Name = "panMain";
            this.panMain.ScrollStep = 120;
            this.panMain.Size = new System.Drawing.Size(240, 320);
            // 
            // lblTitle
            // 
            this.lblTitle.Background = null;
            this.lblTitle.FocusColor = System.Drawing.Color.Yellow;
            this.lblTitle.Location = new System.Drawing.Point(54, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.ShowFocus = false;
            this.lblTitle.Size = new System.Drawing.Size(139, 20);
            this.lblTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lblTitle.TabIndex = 0;
            this.lblTitle.TextAlign = TextAlign.MiddleCenter;
            this.lblTitle.Visible = false;
            // 
            // lblPan
            // 
            this.lblPan.Background = null;
            this.lblPan.FocusColor = System.Drawing.Color.Yellow;
            this.lblPan.Location = new System.Drawing.Point(0, 0);
            this.lblPan.Name = "lblPan";
            this.lblPan.ShowFocus = false;
            this.lblPan.Size = new System.Drawing.Size(240, 20);
            this.lblPan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lblPan.TabIndex = 5;
            this.lblPan.TextAlign = TextAlign.MiddleCenter;
            this.lblPan.Visible = false;
            this.lblPan.Paint += new System.Windows.Forms.PaintEventHandler(this.lblPan_Paint);
            // 
            // lblTime
            // 
            this.lblTime.Background = null;
            this.lblTime.FocusColor = System.Drawing.Color.Yellow;
            this.lblTime.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.lblTime.Location = new System.Drawing.Point(122, 23);
            this.lblTime.Name = "lblTime";
            this.lblTime.ShowFocus = false;
            this.lblTime.Size = new System.Drawing.Size(120, 12);
            this.lblTime.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lblTime.TabIndex = 3;
            this.lblTime.TextAlign = TextAlign.MiddleCenter;
            this.lblTime.Visible = false;
            // 
            // lblName
            // 
            this.lblName.Background = null;
            this.lblName.FocusColor = System.Drawing.Color.Yellow;
            this.lblName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.lblName.Location = new System.Drawing.Point(2, 23);
            this.lblName.Name = "lblName";
            this.lblName.ShowFocus = false;
            this.lblName.Size = new System.Drawing.Size(122, 12);
            this.lblName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lblName.TabIndex = 1;
            this.lblName.TextAlign = TextAlign.MiddleLeft;
            this.lblName.Visible = false;
            // 
            // tranTitle
            // 
            this.tranTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.tranTitle.ForeColor = System.Drawing.Color.White;
            this.tranTitle.Location = new System.Drawing.Point(0, 0);
            this.tranTitle.Name = "tranTitle";
            this.tranTitle.Size = new System.Drawing.Size(240, 20);
            this.tranTitle.TabIndex = 4;
            this.tranTitle.TabStop = false;
            this.tranTitle.Text = "登 陆";
            this.tranTitle.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MidleCenter;
            this.tranTitle.TransparentBackground = true;
            this.tranTitle.Value = null;
            // 
            // Frame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.panMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "Frame";
            this.Text = "Frame";
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected TitleEx lblTitle;
        protected TitleEx lblName;
        private System.Windows.Forms.Timer timer1;
        protected TitleEx lblTime;
        private System.Windows.Forms.Timer timeDelay;
        protected ZenbeNia.Ord.Control.Transparent.TransparentPanel panMain;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab tranTitle;
        protected TitleEx lblPan;
    }
}
