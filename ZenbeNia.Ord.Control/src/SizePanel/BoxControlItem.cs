/*
 * One row of a size panel: a header label, a box-detail field with a picker button, a quantity
 * field and a close button, exposed as a single control. It re-raises the inner controls' events
 * as its own DataValidating, ExButtonClick, CloseButtonClick and ValueChanged, with the row itself
 * as sender. A Validated flag drops to false when validation starts or the picker opens and
 * returns to true only after DataValidated. Totals come from text: QtyPerBox sums the digits of
 * the box detail and QuantityTotal multiplies that by the quantity.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.SizePanel
{
    public partial class BoxControlItem : UserControl
    {
        private event CancelEventHandler dataValidating;
        private event EventHandler exButtonClick;
        private event EventHandler closeButtonClick;
        private bool validated;
        private ValueChangedHandler valueChanged;
        public BoxControlItem()
        {
            InitializeComponent();
            // Replaces the String input type set in InitializeComponent, so the box field filters
            // for UInt64 input.
            this.txtBox.InputType = InputType.UInt64;
        }
        #region 事件

        public event CancelEventHandler DataValidating
        {
            add
            {
                this.dataValidating += value;
            }
            remove
            {
                this.dataValidating -= value;
            }
        }

        public event EventHandler ExButtonClick
        {
            add
            {
                this.exButtonClick += value;
            }

            remove
            {
                this.exButtonClick -= value;
            }
        }

        public event EventHandler CloseButtonClick
        {
            add
            {
                this.closeButtonClick += value;
            }
            remove
            {
                this.closeButtonClick -= value;
            }
        }
        #endregion
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Raised with this row as sender rather than the button, so handlers receive the row
            // itself.
            if (this.closeButtonClick != null)
                this.closeButtonClick(this, e);
        }
        public string RowHeaderText
        {
            set { this.lblHeader.Text = value; }
            get { return this.lblHeader.Text; }
        }
        protected override void OnGotFocus(EventArgs e)
        {
            // Focusing the row moves focus straight into the quantity field.
            this.txtQty.Focus();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Shared by both inner fields. Left/Up call SelectNextControl with forward true and
        /// Right/Down with forward false, tab stops only, wrapping at the ends; Handled is set so
        /// the quantity TextboxEx, which checks Handled after raising KeyDown, skips its own arrow
        /// handling. With no parent the key passes on unchanged.
        /// </summary>
        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Left:
                case (int)Keys.Up:
                    {
                        if (this.Parent != null)
                        {
                            this.Parent.SelectNextControl(this, true, true, false, true);
                            e.Handled = true;
                        }
                        break;
                    }
                case (int)Keys.Right:
                case (int)Keys.Down:
                    {
                        if (this.Parent != null)
                        {
                            this.Parent.SelectNextControl(this, false, true, false, true);
                            e.Handled = true;
                        }
                        break;
                    }

            }
        }

        private void txtBox_ButtonClick(object sender, EventArgs e)
        {
            this.Validated = false; //如果弹出窗口之后 防止直接点击OK或其他按钮，所以首先将该行置为未验证状态
            if (this.exButtonClick != null)
                this.exButtonClick(this, e);
            this.txtBox.Focus();    //聚焦Box以使能验证
            this.txtQty.Focus();    //回到转到数量控件
        }

        internal int MaxLength
        {
            get { return txtBox.MaxLength; }
            set { txtBox.MaxLength = value; }
        }

        public bool ButtonVisible
        {
            get { return txtBox.ButtonVisible; }
            set
            {
                txtBox.ButtonVisible = value;
            }
        }

        public bool ReadOnly
        {
            get { return txtBox.ReadOnly; }
            set
            {
                txtBox.ReadOnly = value;
            }
        }
        public bool Validated
        {
            get { return this.validated; }
            internal set { this.validated = value; }
        }
        /// <summary>
        /// 内部输入数量
        /// </summary>
        public int Quantity
        {
            get
            {
                // Empty or whitespace-only text counts as 0; otherwise the untrimmed text goes to
                // int.Parse, which throws on anything that is not a valid int.
                if (!string.IsNullOrEmpty(txtQty.Text.Trim()))
                    return int.Parse(this.txtQty.Text);
                else return 0;
            }
            internal set
            {
                this.txtQty.Text = value.ToString();
            }
        }
        /// <summary>
        /// 总数量
        /// </summary>
        public int QuantityTotal
        {
            get
            {
                // e.g. quantity 3 and box detail "24" give 3 × (2 + 4) = 18.
                return this.Quantity * this.QtyPerBox;
            }
        }
        public int QtyPerBox
        {
            get
            {
                int value = 0;
                // Adds each character as a single digit, so "123" gives 6 and an empty detail
                // gives 0; any non-digit character makes int.Parse throw FormatException.
                foreach (char c in this.txtBox.Text)
                {
                    value += int.Parse(c.ToString());
                }
                return value;
            }
        }
        public string BoxDetail
        {
            set { this.txtBox.Text = value; }
            get { return this.txtBox.Text; }
        }
        private void txtQty_LostFocus(object sender, EventArgs e)
        {
            // Re-raises focus loss from the quantity field as this row's own LostFocus.
            this.OnLostFocus(e);
        }

        private void txtBox_DataValidating(object sender, CancelEventArgs e)
        {
            // Cleared before subscribers run, so the row reads as unvalidated while validation is
            // pending or after it is cancelled.
            this.Validated = false;
            if (this.dataValidating != null)
                this.dataValidating(this, e);
        }

        private void txtBox_DataValidated(object sender, EventArgs e)
        {
            // Set before ValueChanged fires, so subscribers already see the row as validated;
            // LostFocus is raised last.
            this.Validated = true;
            if (this.valueChanged != null)
                this.valueChanged();
            this.OnLostFocus(e);
        }

        public event ValueChangedHandler ValueChanged
        {
            add
            {
                this.valueChanged += value;
            }
            remove
            {
                this.valueChanged -= value;
            }
        }

        private void txtQty_TextChanged(object sender, EventArgs e)
        {
            // Every edit of the quantity text, each keystroke included, fires ValueChanged.
            if (this.valueChanged != null)
                this.valueChanged();
        }
        private void txtBox_ValueChanged()
        {
            if (this.valueChanged != null)
                this.valueChanged();
        }
    }
}
