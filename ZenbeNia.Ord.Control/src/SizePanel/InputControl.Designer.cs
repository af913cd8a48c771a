namespace ZenbeNia.Ord.Control.SizePanel
{
    partial class InputControl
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtInput = new ZenbeNia.Ord.Control.TextboxEx();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(35, 15);
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtInput
            // 
            this.txtInput.CanSelectedAll = true;
            this.txtInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInput.F2NotTab = false;
            this.txtInput.InputType = ZenbeNia.Ord.Control.InputType.String;
            this.txtInput.InputXinhao = true;
            this.txtInput.LineBorder = true;
            this.txtInput.Location = new System.Drawing.Point(0, 15);
            this.txtInput.MaxLength = 5;
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(35, 23);
            this.txtInput.TabIndex = 1;
            this.txtInput.Text = "textboxEx1";
            this.txtInput.Value = null;
            this.txtInput.XinhaotoChar = "";
            this.txtInput.TextChanged += new System.EventHandler(this.txtInput_TextChanged);
            // 
            // InputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.lblTitle);
            this.Name = "InputControl";
            this.Size = new System.Drawing.Size(35, 38);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private ZenbeNia.Ord.Control.TextboxEx txtInput;
    }
}
