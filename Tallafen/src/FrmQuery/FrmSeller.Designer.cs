namespace Tallafen.FrmQuery
{
    partial class FrmSeller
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSeller));
            this.label1 = new System.Windows.Forms.Label();
            this.txtWorkerID = new System.Windows.Forms.TextBox();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dvGrid = new System.Windows.Forms.DataGrid();
            this.lblOK = new System.Windows.Forms.LinkLabel();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            resources.ApplyResources(this.panBottom, "panBottom");
            this.panBottom.Controls.Add(this.lblOK);
            this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
            this.panBottom.Controls.SetChildIndex(this.lblOK, 0);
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
            this.panMain.Controls.Add(this.dvGrid);
            this.panMain.Controls.Add(this.txtWorkerID);
            this.panMain.Controls.Add(this.label1);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtWorkerID
            // 
            resources.ApplyResources(this.txtWorkerID, "txtWorkerID");
            this.txtWorkerID.Name = "txtWorkerID";
            this.txtWorkerID.TextChanged += new System.EventHandler(this.txtWorkID_TextChanged);
            this.txtWorkerID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWorkID_KeyPress);
            // 
            // bindingSource1
            // 
            // 
            // dvGrid
            // 
            resources.ApplyResources(this.dvGrid, "dvGrid");
            this.dvGrid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dvGrid.DataSource = this.bindingSource1;
            this.dvGrid.Name = "dvGrid";
            this.dvGrid.RowHeadersVisible = false;
            this.dvGrid.DoubleClick += new System.EventHandler(this.dvGrid_DoubleClick);
            // 
            // lblOK
            // 
            resources.ApplyResources(this.lblOK, "lblOK");
            this.lblOK.ForeColor = System.Drawing.Color.Yellow;
            this.lblOK.Name = "lblOK";
            this.lblOK.Click += new System.EventHandler(this.lblOK_Click);
            // 
            // FrmSeller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSeller";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtWorkerID;
        private System.Windows.Forms.DataGrid dvGrid;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.LinkLabel lblOK;
    }
}
