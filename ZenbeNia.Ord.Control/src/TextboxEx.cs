/*
 * A TextBox that filters keystrokes by InputType, moves focus with arrow and F2 keys, and keeps a
 * separate Value string for conversions. OnKeyPress deals with '*' first, then lets digits, '.',
 * '-' and control characters through to CheckInput, which builds the text as it would be after the
 * key and accepts the key only if that text still parses as the chosen type. Value changes only
 * through SetValue or its setter, so ToInt32, ToDecimal and ToDateTime read it rather than the
 * displayed Text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control
{
    /// <summary>
    /// 扩展文本框输入，完成输入限制
    /// </summary>
    public class TextboxEx:TextBox,ConvertInterface
    {
        private bool lineborder = true;
        private bool f2nottab;
        private bool selectedall = true;
        private InputType _inputtype;

        public TextboxEx()
        {

        }

        public bool LineBorder
        {
            set { lineborder = value; }
            get{return lineborder;}
        }

        public InputType InputType
        {
            get { return this._inputtype; }
            set { this._inputtype = value; }
        }

        public bool CanSelectedAll
        {
            set { selectedall = value; }
            get { return selectedall; }
        }

        public bool F2NotTab
        {
            set { this.f2nottab = value; }
            get { return this.f2nottab; }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // With CanSelectedAll on the whole text is selected on focus; otherwise the caret goes
            // after the last character.
            if (this.CanSelectedAll)
                this.SelectAll();
            else this.Select(this.Text.Length, 0);
        }

        internal void Valid()
        {
            // Raises LostFocus with null event args, so handlers reached this way get no EventArgs
            // object.
            this.OnLostFocus(null);
        }

        event EventHandler okKeyDown;

        public event EventHandler OkKeyDown
        {
            add
            {
                okKeyDown += value;
            }
            remove
            {
                okKeyDown -= value;
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // base.OnKeyDown raises KeyDown first; a handler that sets Handled stops the
            // navigation below.
            if (e.Handled)
                return;
            switch (e.KeyValue)
            {
                case (int)Keys.Up:
                    {
                        // Up moves backward, Down and F2 move forward, wrapping at the ends;
                        // F2NotTab turns off only the F2 move.
                        this.Parent.SelectNextControl(this, false, true, false, true);
                        break;
                    }
                case (int)Keys.F2:
                    {
                        if (this.F2NotTab)
                            break;
                        this.Parent.SelectNextControl(this, true, true, false, true);
                        break;
                    }
                case (int)Keys.Down:
                    {
                        this.Parent.SelectNextControl(this, true, true, false, true);
                        break;
                    }
                case (int)Keys.Enter:
                    {
                        if (okKeyDown != null)
                            okKeyDown(this, e);
                        break;
                    }

            }


        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            //处理输入箱号
            if (e.KeyChar == '*' && !this._inputxinhao)
            {
                // With InputXinhao off, '*' is swallowed entirely.
                e.Handled = true;
                return;
            }
            if (e.KeyChar == '*' && !this.ReadOnly && !String.IsNullOrEmpty(this.XinhaotoChar))
            {
                // XinhaotoChar is inserted at the caret instead of '*', even for String input, and
                // the caret moves one place on; an empty XinhaotoChar leaves '*' to the type
                // filter below, which keeps it only for String input.
                e.Handled = true;

                string old = this.Text;
                int select = this.SelectionStart;
                this.Text = old.Insert(select, this.XinhaotoChar);
                this.SelectionStart = select + 1;
            }

            if (this.ReadOnly)
                return;
            if (this.InputType.Equals(InputType.String))
                return;
            // Characters below 32, such as Backspace, pass unfiltered so editing keys still work.
            if (e.KeyChar < 32)
                return;
            if (!char.IsDigit(e.KeyChar)
                && !e.KeyChar.Equals('.')
                && !e.KeyChar.Equals('-'))
            {
                e.Handled = true;
                return;
            }

            // The key is kept only if the resulting text parses; '.' and '-' must pass that check
            // too.
            e.Handled = !this.CheckInput(e.KeyChar.ToString());
        }

        private string _xinhaotoChar=string.Empty;
        public string XinhaotoChar
        {
            get { return _xinhaotoChar; }
            set { _xinhaotoChar = value; }
        }

        private bool _inputxinhao=true;
        public bool InputXinhao
        {
            get { return _inputxinhao; }
            set { _inputxinhao = value; }
        }

        private bool CheckInput(string input)
        {
            if (this.InputType.Equals(InputType.Number))
            {
                // Number skips parsing, so any mix of digits, '.' and '-' is accepted.
                return true;
            }
            string totalSource;
            // Builds the text as it would be after the key: e.g. Text "12" with the caret at 1 and
            // input "5" gives "152"; "12" fully selected with input "7" gives "7".
            if (this.SelectionLength == 0)
                totalSource = this.Text.Insert(this.SelectionStart, input);
            else
                totalSource = this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, input);
            // A lone "-" is allowed for the signed types, whose enum values start at Int16, so a
            // negative number can be started.
            if ((int)this.InputType >= (int)InputType.Int16 && totalSource.Equals("-"))
            {
                return true;
            }
            //整数类型时，不能将负号输入到最后
            else if (totalSource.IndexOf("-") == (totalSource.Length - 1))
            {
                // e.g. "12-" is rejected; for types not covered above, a lone "-" also lands here
                // and is rejected.
                return false;
            }
            //同Parse强行转化
            bool bresult = false;
            try
            {
                switch (this._inputtype)
                {
                    case InputType.Money://实际应该为时decimal，如果实际输入金额精确到厘，将多出一位
                        decimal.Parse(totalSource);
                        int index = totalSource.IndexOf('.');
                        // decimal.Parse must succeed, the text must be at most 16 characters and
                        // at most 2 digits may follow the first '.'; e.g. "12.34" passes and
                        // "12.345" fails.
                        bresult = totalSource.Length <= 16 && (index > 0 ? totalSource.Remove(0, index + 1).Length <= 2 : true);
                        break;
                    default:
                        // Looks up the System type named like the enum member, e.g. System.UInt32,
                        // and calls its static Parse(string); UInt32 rejects "-5" because Parse
                        // throws OverflowException. Any exception, a failed type lookup included,
                        // leaves bresult false.
                        System.Reflection.MethodInfo mi = Type.GetType("System." + this._inputtype.ToString()).GetMethod("Parse", new Type[] { typeof(string) });
                        mi.Invoke(null, new object[] { totalSource });
                        bresult = true;
                        break;
                }

            }
            catch
            {
            }
            return bresult;
        }

        public int ToInt32()
        {
            // A null or empty Value gives 0 here, decimal.Zero and DateTime.MinValue below;
            // otherwise parse errors propagate to the caller.
            if (!string.IsNullOrEmpty(this.Value))
                return int.Parse(this.Value);
            else return 0;
        }

        public decimal ToDecimal()
        {
            if (!string.IsNullOrEmpty(this.Value))
                return decimal.Parse(this.Value);
            else return decimal.Zero;
        }

        public DateTime ToDateTime()
        {
            if (!string.IsNullOrEmpty(this.Value))
                return DateTime.Parse(this.Value);
            else return DateTime.MinValue;
        }

        public override string ToString()
        {
            // Falls back to Text when no Value has been set.
            if (!string.IsNullOrEmpty(this.Value))
                return this.Value;
            else return this.Text;
        }

        public string Value
        {
            set;
            get;
        }

        public void SetValue(string text)
        {
            // Value and Text receive the same string.
            this.Value = this.Text = text;
        }

        public void SetValue(int text, string format)
        {
            // Value keeps the unformatted number for the To* conversions while Text shows the
            // formatted form; e.g. 1234 with "N0" may display "1,234" while Value stays "1234".
            this.Value = text.ToString();
            this.Text = text.ToString(format);
        }

        public void SetValue(decimal text, string format)
        {
            this.Value = text.ToString();
            this.Text = text.ToString(format);
        }
    }
}
