/*
 * A captioned text box for entering one whole-number quantity, in which the arrow keys and Enter
 * move focus among the sibling controls of its parent. Text changes are reported through
 * ValueChanged, and the inner box's focus loss is raised as this control's own LostFocus.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.SizePanel
{
    /// <summary>
    /// 尺码输入控件
    /// </summary>
	public partial class InputControl : UserControl
	{
        /// <summary>
        /// 值变化事件委托
        /// </summary>
		private ValueChangedHandler valueChanged;

        /// <summary>
        /// 初始化控件
        /// </summary>
		public InputControl()
		{
			InitializeComponent();

            // Overrides the String input type set in the designer.
            this.txtInput.InputType = InputType.UInt32;

            this.txtInput.KeyDown += (sender, e) =>
            {
                switch (e.KeyValue)
                {
                    case (int)Keys.Left:
                    case (int)Keys.Up:
                        if (this.Parent != null)
                        {
                            // Arguments: backwards, tab stops only, no nested controls, wrapping
                            // at the ends. Enter moves forward like Right and Down.
                            this.Parent.SelectNextControl(this, false, true, false, true);
                        }
                        break;
                    case (int)Keys.Right:
                    case (int)Keys.Down:
                    case (int)Keys.Enter:
                        if (this.Parent != null)
                        {
                            this.Parent.SelectNextControl(this, true, true, false, true);
                        }
                        break;
                }
            };
            // Lets containers listening to LostFocus on this control notice when the inner text
            // box loses focus.
            this.txtInput.LostFocus += (sender, e) => { this.OnLostFocus(e); };
		}

        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="title"></param>
        /// <param name="value"></param>
		public InputControl(string title, string value)
			: this()
		{
			// Runs after the parameterless constructor, so the label and text box already exist
			// here.
			this.CTitle = title;
			this.CText = value;
		}

        /// <summary>
        /// 设置是否只读
        /// </summary>
		public bool ReadOnly
		{
			get { return this.txtInput.ReadOnly; }
			set { this.txtInput.ReadOnly = value;
                  // Read-only boxes also leave the tab order, so the tab-stops-only focus moves of
                  // neighbouring controls skip them.
                  this.TabStop = !value;
            }
		}
        /// <summary>
        /// 设置文本框描述
        /// </summary>
        public string CTitle
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }
        /// <summary>
        /// 设置文本框文本
        /// </summary>
        public string CText
        {
            get { return this.txtInput.Text; }
            set { this.txtInput.Text = value; }
        }
        /// <summary>
        /// 设置文本框数值类型
        /// </summary>
        public InputType CTextType
        {
            get { return this.txtInput.InputType; }
            set { this.txtInput.InputType = value; }
        }
        /// <summary>
        /// 值变化事件
        /// </summary>
        public event ValueChangedHandler ValueChanged
        {
            add { this.valueChanged += value; }
            remove { this.valueChanged -= value; }
        }

        private void txtInput_TextChanged(object sender, EventArgs e)
        {
            if (this.valueChanged != null)
            {
                // Raised for every text change, including text set through CText.
                this.valueChanged();
            }
        }
	}
}
