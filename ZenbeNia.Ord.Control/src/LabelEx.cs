/*
 * A Label that keeps a raw string Value apart from the Text it shows, so a number can be displayed
 * formatted while its plain form stays available for parsing. The SetValue overloads fill both,
 * and the To… methods of ConvertInterface read only Value, never Text.
 */
namespace ZenbeNia.Ord.Control
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// 自定义标签.
    /// 黑色，取消Click事件响应，回车键默认设为ok.
    /// </summary>
    public class LabelEx : Label, ConvertInterface
    {
        /// <summary>
        /// value.
        /// </summary>
        private string _value;

        /// <summary>
        /// 把值赋给整数.
        /// </summary>
        /// <returns>int.</returns>
        public int ToInt32()
        {
            // A null or empty Value yields 0 rather than an exception. Any other non-numeric text
            // makes int.Parse throw, as does a number outside the int range.
            if (!string.IsNullOrEmpty(Value))
            {
                return int.Parse(this.Value);
            }

            return 0;
        }

        /// <summary>
        /// 把值赋给decimal.
        /// </summary>
        /// <returns>decimal.</returns>
        public decimal ToDecimal()
        {
            if (!string.IsNullOrEmpty(Value))
            {
                return decimal.Parse(this.Value);
            }

            return 0;
        }

        /// <summary>
        /// 把值赋给日期.
        /// </summary>
        /// <returns>datetime.</returns>
        public DateTime ToDateTime()
        {
            // Follows the same empty rule as ToInt32, with DateTime.MinValue as the empty result.
            if (!string.IsNullOrEmpty(Value))
            {
                return DateTime.Parse(this.Value);
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// 把值装化为字符串.
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString()
        {
            // Returns Value, not the shown Text, so it can be null when nothing has been set.
            return this.Value;
        }

        /// <summary>
        /// 得到或设置值.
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
            // The plain string form puts the same text into both Value and Text.
            this.Value = this.Text = text;
        }

        /// <summary>
        /// 设置值.
        /// </summary>
        /// <param name="text">要设置的值.</param>
        /// <param name="format">要设置的格式.</param>
        public void SetValue(int text, string format)
        {
            // Value gets the default ToString so the To… methods can parse it back, while Text
            // gets the formatted form. For example, 1234 with format "N0" stores "1234" and shows
            // "1,234" under a culture that groups with commas.
            this.Value = text.ToString();
            this.Text = text.ToString(format);
        }

        /// <summary>
        /// 设置值.
        /// </summary>
        /// <param name="text">要设置的值.</param>
        /// <param name="format">要设置的格式.</param>
        public void SetValue(decimal text, string format)
        {
            this.Value = text.ToString();
            this.Text = text.ToString(format);
        }
    }
}
