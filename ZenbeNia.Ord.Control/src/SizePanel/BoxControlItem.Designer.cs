namespace ZenbeNia.Ord.Control.SizePanel
{
    partial class BoxControlItem
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

      
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.btnClose = new ZenbeNia.Ord.Control.ButtonEx();
            this.txtBox = new ZenbeNia.Ord.Control.TextboxButton();
            this.txtQty = new ZenbeNia.Ord.Control.TextboxEx();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(50, 21);
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnClose
            // 
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.Location = new System.Drawing.Point(190, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(23, 21);
            this.btnClose.TabIndex = 3;
            this.btnClose.TabStop = false;
            this.btnClose.Text = "X";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtBox
            // 
            this.txtBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBox.ButtonVisible = true;
            this.txtBox.InputType = ZenbeNia.Ord.Control.InputType.String;
            this.txtBox.Location = new System.Drawing.Point(50, 0);
            this.txtBox.Name = "txtBox";
            this.txtBox.ReadOnly = false;
            this.txtBox.Size = new System.Drawing.Size(103, 21);
            this.txtBox.TabIndex = 2;
            this.txtBox.TabStop = false;
            this.txtBox.DataValidating += new System.ComponentModel.CancelEventHandler(this.txtBox_DataValidating);
            this.txtBox.ValueChanged += new ZenbeNia.Ord.Control.SizePanel.ValueChangedHandler(this.txtBox_ValueChanged);
            this.txtBox.ButtonClick += new System.EventHandler(this.txtBox_ButtonClick);
            this.txtBox.DataValidated += new System.EventHandler(this.txtBox_DataValidated);
            this.txtBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtQty_KeyDown);
            // 
            // txtQty
            // 
            this.txtQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQty.CanSelectedAll = true;
            this.txtQty.F2NotTab = false;
            this.txtQty.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.txtQty.InputType = ZenbeNia.Ord.Control.InputType.UInt32;
            this.txtQty.InputXinhao = true;
            this.txtQty.LineBorder = true;
            this.txtQty.Location = new System.Drawing.Point(157, 0);
            this.txtQty.MaxLength = 5;
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(30, 21);
            this.txtQty.TabIndex = 1;
            this.txtQty.Text = "0";
            this.txtQty.Value = null;
            this.txtQty.XinhaotoChar = "";
            this.txtQty.TextChanged += new System.EventHandler(this.txtQty_TextChanged);
            this.txtQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtQty_KeyDown);
            this.txtQty.LostFocus += new System.EventHandler(this.txtQty_LostFocus);
            // 
            // BoxControlItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtBox);
            this.Controls.Add(this.txtQty);
            this.Controls.Add(this.lblHeader);
            this.Name = "BoxControlItem";
            this.Size = new System.Drawing.Size(213, 21);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblHeader;
        private TextboxEx txtQty;
        private TextboxButton txtBox;
        private ButtonEx btnClose;
    }
}
