/*
 * A label for TransparentControl backgrounds that, like LabelEx, stores a raw Value beside the
 * displayed Text and implements ConvertInterface by parsing Value. It paints its own text,
 * measuring it on each paint and placing it at one of nine positions chosen by TextAlign. The Text
 * and TextAlign setters invalidate the control so a change shows at once.
 */
namespace ZenbeNia.Ord.Control.Transparent
{
    using System;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    /// <summary>
    /// 透明标签.
    /// </summary>
    public class TransparentLab : TransparentControl, ConvertInterface
    {
        /// <summary>
        /// value.
        /// </summary>
        private string _value;

        /// <summary>
        /// 把值赋给整数.
        /// </summary>
        /// <returns>return the value.</returns>
        public int ToInt32()
        {
            // A null or empty Value converts to 0. Any other string goes to int.Parse, which
            // throws on non-numeric or out-of-range text.
            if (!string.IsNullOrEmpty(Value))
            {
                return int.Parse(this.Value);
            }

            return 0;
        }

        /// <summary>
        /// 把值赋给decimal型变量.
        /// </summary>
        /// <returns>return the value.</returns>
        public decimal ToDecimal()
        {
            if (!string.IsNullOrEmpty(Value))
            {
                return decimal.Parse(this.Value);
            }

            return 0;
        }

        /// <summary>
        /// 把值赋给日期变量.
        /// </summary>
        /// <returns>The date time.</returns>
        public DateTime ToDateTime()
        {
            // Follows the same rule for dates, with DateTime.MinValue for an empty Value.
            if (!string.IsNullOrEmpty(Value))
            {
                return DateTime.Parse(this.Value);
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// 把值转化为字符串.
        /// </summary>
        /// <returns>return the string.</returns>
        public override string ToString()
        {
            return this.Value;
        }

        /// <summary>
        /// 得到值.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// 设置值.
        /// </summary>
        /// <param name="text">要设置的值.</param>
        public void SetValue(string text)
        {
            // Assigns through the overridden Text setter, so the control repaints with the new
            // text.
            this.Value = this.Text = text;
        }

        /// <summary>
        /// 设置值.
        /// </summary>
        /// <param name="text">要设置的值.</param>
        /// <param name="format">要设置的格式.</param>
        public void SetValue(int text, string format)
        {
            Value = text.ToString();
            this.Text = text.ToString(format);
        }

        /// <summary>
        /// 设置值.
        /// </summary>
        /// <param name="text">要设置的值.</param>
        /// <param name="format">要设置的格式.</param>
        public void SetValue(decimal text, string format)
        {
            // Value keeps the unformatted number while Text shows the formatted one. For example,
            // 5.5m with format "0.00" stores "5.5" and shows "5.50".
            Value = text.ToString();
            this.Text = text.ToString(format);
        }

        /// <summary>
        /// 得到或设置对齐方式.
        /// </summary>
        public TextAlign TextAlign
        {
            get
            {
                return textalign;
            }

            set
            {
                textalign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 得到或设置文本.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
                Invalidate(); // 必须更新一下
            }
        }

        /// <summary>
        /// 文本对齐方式.
        /// </summary>
        private TextAlign textalign = TextAlign.MidleCenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransparentLab"/> class.
        /// </summary>
        public TransparentLab()
            : base()
        {
            this.ClientSize = new Size(100, 20);
            this.BackColor = Color.FromArgb(53, 57, 82);
            // The label is skipped when focus moves with the Tab key.
            base.TabStop = false;
        }

        /// <summary>
        /// Gets the img rect.
        /// </summary>
        /// <value>The img rect.</value>
        private Rectangle ImgRect
        {
            get
            {
                // Gives a 16-by-16 box four pixels from the left, centered vertically; a height of
                // 20 puts its top at 2.
                return new Rectangle(4, (this.Height - 16) / 2, 16, 16);
            }
        }
        #region Override Methods

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The placement depends on the measured size of the current text in the current font,
            // so it is recomputed on every paint.
            SizeF textSize = e.Graphics.MeasureString(Text, Font);
            // Both values stay 0 for any TextAlign not listed below, which draws the text from the
            // top-left corner.
            int x = 0;
            int y = 0;
            switch (textalign)
            {
                case TextAlign.MidleLeft:
                    x = 0;
                    // Here the float difference is cast before halving, so the division is
                    // integer: Height 20 and text height 14.5 give (int)5.5 = 5, then 5 / 2 = 2.
                    y = (int)(this.Height - textSize.Height) / 2;
                    break;
                case TextAlign.MidleRight:
                    // Right-aligned cases keep a 2-pixel margin, so text 40 pixels wide in a
                    // 100-pixel control starts at x 58.
                    x = (int)(this.Width - textSize.Width - 2);
                    y = (int)(this.Height / 2 - textSize.Height / 2);
                    break;
                case TextAlign.MidleCenter:
                    // Width / 2 is an integer half taken before the float subtraction: Width 100
                    // and text width 41 give 50 - 20.5 = 29.5, truncated to 29.
                    x = (int)(this.Width / 2 - textSize.Width / 2);
                    y = (int)(this.Height / 2 - textSize.Height / 2);
                    break;
                case TextAlign.MidleTop:
                    x = (int)(this.Width / 2 - textSize.Width / 2);
                    y = 2;
                    break;
                case TextAlign.LeftTop:
                    x = y = 0;
                    break;
                case TextAlign.RightTop:
                    x = (int)(this.Width - textSize.Width - 2);
                    y = 2;
                    break;
                case TextAlign.MidleBottom:
                    x = (int)(this.Width / 2 - textSize.Width / 2);
                    y = (int)(this.Height - textSize.Height - 2);
                    break;
                case TextAlign.LeftBottom:
                    x = 2;
                    y = (int)(this.Height - textSize.Height - 2);
                    break;
                case TextAlign.RightBottom:
                    x = (int)(this.Width - textSize.Width - 2);
                    y = (int)(this.Height - textSize.Height - 2);
                    break;
            }

            // If the text is wider or taller than the control, the centered, right and bottom
            // cases give a negative x or y, so part of the text falls outside.
            e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), x, y);
        }
        #endregion Override Methods
    }
}
