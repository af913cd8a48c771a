namespace Tallafen
{
    partial class FrmDelete
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDelete));
            this.btnDelAll = new System.Windows.Forms.Button();
            this.btnDellAllSignIn = new System.Windows.Forms.Button();
            this.btnDelAllComeIn = new System.Windows.Forms.Button();
            this.btnDelAllGiveOut = new System.Windows.Forms.Button();
            this.btnDelAllWrong = new System.Windows.Forms.Button();
            this.btnDelAllSend = new System.Windows.Forms.Button();
            this.btnDelSignIn = new System.Windows.Forms.Button();
            this.btnDelComeIn = new System.Windows.Forms.Button();
            this.btnDelSend = new System.Windows.Forms.Button();
            this.btnDelWrong = new System.Windows.Forms.Button();
            this.btnDelGiveOut = new System.Windows.Forms.Button();
            this.btnDelALLBag = new System.Windows.Forms.Button();
            this.delBagSign = new System.Windows.Forms.Button();
            this.btnDelStay = new System.Windows.Forms.Button();
            this.btnDelAllWholeWeight = new System.Windows.Forms.Button();
            this.btnDelWholeWeight = new System.Windows.Forms.Button();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblExit
            // 
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(159)))), ((int)(((byte)(198)))));
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.btnDelWholeWeight);
            this.panMain.Controls.Add(this.btnDelAllWholeWeight);
            this.panMain.Controls.Add(this.btnDelStay);
            this.panMain.Controls.Add(this.delBagSign);
            this.panMain.Controls.Add(this.btnDelALLBag);
            this.panMain.Controls.Add(this.btnDelGiveOut);
            this.panMain.Controls.Add(this.btnDelAllGiveOut);
            this.panMain.Controls.Add(this.btnDelWrong);
            this.panMain.Controls.Add(this.btnDelAllWrong);
            this.panMain.Controls.Add(this.btnDelSend);
            this.panMain.Controls.Add(this.btnDelAllSend);
            this.panMain.Controls.Add(this.btnDelComeIn);
            this.panMain.Controls.Add(this.btnDelAllComeIn);
            this.panMain.Controls.Add(this.btnDelSignIn);
            this.panMain.Controls.Add(this.btnDellAllSignIn);
            this.panMain.Controls.Add(this.btnDelAll);
            // 
            // btnDelAll
            // 
            resources.ApplyResources(this.btnDelAll, "btnDelAll");
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.Tag = "ALL";
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            // 
            // btnDellAllSignIn
            // 
            resources.ApplyResources(this.btnDellAllSignIn, "btnDellAllSignIn");
            this.btnDellAllSignIn.Name = "btnDellAllSignIn";
            this.btnDellAllSignIn.Tag = "07";
            this.btnDellAllSignIn.Click += new System.EventHandler(this.btnDellAllSignIn_Click);
            // 
            // btnDelAllComeIn
            // 
            resources.ApplyResources(this.btnDelAllComeIn, "btnDelAllComeIn");
            this.btnDelAllComeIn.Name = "btnDelAllComeIn";
            this.btnDelAllComeIn.Tag = "03";
            this.btnDelAllComeIn.Click += new System.EventHandler(this.btnDelAllComeIn_Click);
            // 
            // btnDelAllGiveOut
            // 
            resources.ApplyResources(this.btnDelAllGiveOut, "btnDelAllGiveOut");
            this.btnDelAllGiveOut.Name = "btnDelAllGiveOut";
            this.btnDelAllGiveOut.Tag = "04";
            this.btnDelAllGiveOut.Click += new System.EventHandler(this.btnDelAllGiveOut_Click);
            // 
            // btnDelAllWrong
            // 
            resources.ApplyResources(this.btnDelAllWrong, "btnDelAllWrong");
            this.btnDelAllWrong.Name = "btnDelAllWrong";
            this.btnDelAllWrong.Tag = "13";
            this.btnDelAllWrong.Click += new System.EventHandler(this.btnDelAllWrong_Click);
            // 
            // btnDelAllSend
            // 
            resources.ApplyResources(this.btnDelAllSend, "btnDelAllSend");
            this.btnDelAllSend.Name = "btnDelAllSend";
            this.btnDelAllSend.Tag = "02";
            this.btnDelAllSend.Click += new System.EventHandler(this.btnDelAllSend_Click);
            // 
            // btnDelSignIn
            // 
            resources.ApplyResources(this.btnDelSignIn, "btnDelSignIn");
            this.btnDelSignIn.Name = "btnDelSignIn";
            this.btnDelSignIn.Click += new System.EventHandler(this.btnDelSignIn_Click);
            // 
            // btnDelComeIn
            // 
            resources.ApplyResources(this.btnDelComeIn, "btnDelComeIn");
            this.btnDelComeIn.Name = "btnDelComeIn";
            this.btnDelComeIn.Click += new System.EventHandler(this.btnDelComeIn_Click);
            // 
            // btnDelSend
            // 
            resources.ApplyResources(this.btnDelSend, "btnDelSend");
            this.btnDelSend.Name = "btnDelSend";
            this.btnDelSend.Click += new System.EventHandler(this.btnDelSend_Click);
            // 
            // btnDelWrong
            // 
            resources.ApplyResources(this.btnDelWrong, "btnDelWrong");
            this.btnDelWrong.Name = "btnDelWrong";
            this.btnDelWrong.Click += new System.EventHandler(this.btnDelWrong_Click);
            // 
            // btnDelGiveOut
            // 
            resources.ApplyResources(this.btnDelGiveOut, "btnDelGiveOut");
            this.btnDelGiveOut.Name = "btnDelGiveOut";
            this.btnDelGiveOut.Click += new System.EventHandler(this.btnDelGiveOut_Click);
            // 
            // btnDelALLBag
            // 
            resources.ApplyResources(this.btnDelALLBag, "btnDelALLBag");
            this.btnDelALLBag.Name = "btnDelALLBag";
            this.btnDelALLBag.Tag = "05";
            this.btnDelALLBag.Click += new System.EventHandler(this.btnDelALLBag_Click);
            // 
            // delBagSign
            // 
            resources.ApplyResources(this.delBagSign, "delBagSign");
            this.delBagSign.Name = "delBagSign";
            this.delBagSign.Click += new System.EventHandler(this.delBagSign_Click);
            // 
            // btnDelStay
            // 
            resources.ApplyResources(this.btnDelStay, "btnDelStay");
            this.btnDelStay.Name = "btnDelStay";
            this.btnDelStay.Tag = "06";
            this.btnDelStay.Click += new System.EventHandler(this.btnDelStay_Click);
            // 
            // btnDelAllWholeWeight
            // 
            resources.ApplyResources(this.btnDelAllWholeWeight, "btnDelAllWholeWeight");
            this.btnDelAllWholeWeight.Name = "btnDelAllWholeWeight";
            this.btnDelAllWholeWeight.Tag = "11";
            this.btnDelAllWholeWeight.Click += new System.EventHandler(this.btnDelAllWholeWeight_Click);
            // 
            // btnDelWholeWeight
            // 
            resources.ApplyResources(this.btnDelWholeWeight, "btnDelWholeWeight");
            this.btnDelWholeWeight.Name = "btnDelWholeWeight";
            this.btnDelWholeWeight.Click += new System.EventHandler(this.btnDelWholeWeight_Click_1);
            // 
            // FrmDelete
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmDelete";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnDelAllGiveOut;
        private System.Windows.Forms.Button btnDelAllWrong;
        private System.Windows.Forms.Button btnDelAllSend;
        private System.Windows.Forms.Button btnDelAllComeIn;
        private System.Windows.Forms.Button btnDellAllSignIn;
        private System.Windows.Forms.Button btnDelAll;
        private System.Windows.Forms.Button btnDelGiveOut;
        private System.Windows.Forms.Button btnDelWrong;
        private System.Windows.Forms.Button btnDelSend;
        private System.Windows.Forms.Button btnDelComeIn;
        private System.Windows.Forms.Button btnDelSignIn;
        private System.Windows.Forms.Button btnDelALLBag;
        private System.Windows.Forms.Button delBagSign;
        private System.Windows.Forms.Button btnDelStay;
        private System.Windows.Forms.Button btnDelAllWholeWeight;
        private System.Windows.Forms.Button btnDelWholeWeight;
    }
}
