namespace ZenbeNia.Ord.Control
{
    partial class TextboxButton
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
            this.button1 = new System.Windows.Forms.Button();
            this.textboxEx1 = new ZenbeNia.Ord.Control.TextboxEx();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.Location = new System.Drawing.Point(100, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 21);
            this.button1.TabIndex = 1;
            this.button1.TabStop = false;
            this.button1.Text = "...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textboxEx1
            // 
            this.textboxEx1.CanSelectedAll = true;
            this.textboxEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textboxEx1.F2NotTab = false;
            this.textboxEx1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textboxEx1.InputType = ZenbeNia.Ord.Control.InputType.String;
            this.textboxEx1.InputXinhao = true;
            this.textboxEx1.LineBorder = true;
            this.textboxEx1.Location = new System.Drawing.Point(0, 0);
            this.textboxEx1.MaxLength = 16;
            this.textboxEx1.Name = "textboxEx1";
            this.textboxEx1.Size = new System.Drawing.Size(100, 21);
            this.textboxEx1.TabIndex = 2;
            this.textboxEx1.Value = null;
            this.textboxEx1.XinhaotoChar = "";
            this.textboxEx1.TextChanged += new System.EventHandler(this.textboxEx1_TextChanged);
            this.textboxEx1.Validated += new System.EventHandler(this.textboxEx1_Validated);
            this.textboxEx1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxEx1_KeyDown);
            this.textboxEx1.LostFocus += new System.EventHandler(this.textboxEx1_LostFocus);
            this.textboxEx1.Validating += new System.ComponentModel.CancelEventHandler(this.textboxEx1_Validating);
            // 
            // TextboxButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textboxEx1);
            this.Controls.Add(this.button1);
            this.Name = "TextboxButton";
            this.Size = new System.Drawing.Size(124, 21);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private ZenbeNia.Ord.Control.TextboxEx textboxEx1;
    }
}
