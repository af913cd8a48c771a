/*
 * A labelled combo-box row: a fixed 80 px label on the left and a combo box filling the rest. Its
 * text, selection and data-binding properties pass straight through to the two child controls.
 * Text changes in the combo are re-raised as the TextChanger event. Focus given to the row is
 * handed to the combo, and arrow keys or Enter in the combo move focus through the parent's tab
 * order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.SizePanel
{
    public class ColorItem:UserControl 
    {
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private ComboBox comboBox1;

        /// <summary>
        /// Backing delegate for TextChanger; it stays null until a handler is added, which the
        /// raise below checks for.
        /// </summary>
        private System.EventHandler textChanger;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 30);
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox1
            // 
            this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox1.Location = new System.Drawing.Point(80, 0);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(140, 23);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            this.comboBox1.TextChanged += new System.EventHandler(this.comboBox1_TextChanged);
            // 
            // ColorItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Name = "ColorItem";
            this.Size = new System.Drawing.Size(220, 30);
            this.ResumeLayout(false);

		}
		#endregion

        #region 事件声明


        public event EventHandler TextChanger
        {
            add { textChanger += value; }
            remove { textChanger -= value; }
        }


        #endregion

        //构造函数
		public ColorItem()
		{
			InitializeComponent();
		}
        //显示名称
        public string DisplayText
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }
        //显示值
        public string ValueText
        {
            get { return comboBox1.Text; }
            set { comboBox1.Text = value; }
        }
        //color
        public override Color BackColor
        {
            // The getter reads the label's colour; the setter paints both the label and the row so
            // they match.
            get
            {
                return label1.BackColor;
            }
            set
            {
                label1.BackColor = value;
                base.BackColor = value;
            }
        }

        public int CMBSelectIndex
        {
            get { return comboBox1.SelectedIndex; }
            set { comboBox1.SelectedIndex = value; }
        }

        public string CMBDisplayMember
        {
            get { return comboBox1.DisplayMember; }
            // The setters are internal, so only code in this assembly can bind the combo.
            internal set { comboBox1.DisplayMember = value; }
        }

        public string CMBValueMember
        {
            get { return comboBox1.ValueMember; }
            internal set { comboBox1.ValueMember = value; }
        }
        public object CMBDataSource
        {
            get { return comboBox1.DataSource; }
            internal set { comboBox1.DataSource = value; }
        }
        #region 事件
        protected override void OnGotFocus(EventArgs e)
        {
            // Forwards focus to the combo so typing goes straight into it.
            comboBox1.Focus();
            base.OnGotFocus(e);
        }

        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {

            // The row itself, not the combo, is the reference point, so focus moves to the
            // neighbouring control in the parent: Left and Up go back, while Enter, Right and Down
            // go forward. The key is not marked handled.
            switch (e.KeyValue)//37 38 左 上
            {
                case (int)Keys.Left:
                case (int)Keys.Up:
                    if (Parent != null)
                        Parent.SelectNextControl(this, false, true, false, true);
                    break;
                case (int)Keys.Enter:
                case (int)Keys.Right:
                case (int)Keys.Down:
                    if (Parent != null)
                        Parent.SelectNextControl(this, true, true, false, true);
                    break;
            }

        }

        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            if (textChanger != null)
            {
                // The combo box, not this row, is passed as the sender.
                textChanger(sender, e);
            }
        }

        #endregion
    }
}
