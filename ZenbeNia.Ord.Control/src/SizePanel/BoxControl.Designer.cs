namespace ZenbeNia.Ord.Control.SizePanel
{
	partial class BoxControl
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
			this.lblHader = new System.Windows.Forms.Label();
			this.panMain = new System.Windows.Forms.Panel();
			this.btnAdd = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblHader
			// 
			this.lblHader.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblHader.Font = new System.Drawing.Font("Tahoma", 9F);
			this.lblHader.Location = new System.Drawing.Point(0, 0);
			this.lblHader.Name = "lblHader";
			this.lblHader.Size = new System.Drawing.Size(80, 20);
			this.lblHader.Text = "箱数";
			this.lblHader.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panMain
			// 
			this.panMain.AutoScroll = true;
			this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panMain.Location = new System.Drawing.Point(0, 20);
			this.panMain.Name = "panMain";
			this.panMain.Size = new System.Drawing.Size(244, 22);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btnAdd.Location = new System.Drawing.Point(174, 1);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(68, 17);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "新增配码";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.panel2.Controls.Add(this.btnAdd);
			this.panel2.Controls.Add(this.lblHader);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(244, 20);
			// 
			// BoxControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panMain);
			this.Controls.Add(this.panel2);
			this.Name = "BoxControl";
			this.Size = new System.Drawing.Size(244, 42);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.Label lblHader;
		private System.Windows.Forms.Panel panMain;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Panel panel2;
	}
}
