namespace ZenbeNia.Ord.Control
{
    /// <summary>
    /// 单元参数.
    /// </summary>
    public sealed class CellEventArgs
    {
        /// <summary>
        /// The row.
        /// </summary>
        private int row;

        /// <summary>
        /// The column.
        /// </summary>
        private int col;

        /// <summary>
        /// The text.
        /// </summary>
        private string text;

        /// <summary>
        /// The oldtext.
        /// </summary>
        private string oldtext;

        /// <summary>
        /// The cancel.
        /// </summary>
        private bool cancel;

        /// <summary>
        /// 得到单元的行索引.
        /// </summary>
        public int RowIndex
        {
            get
            {
                return row;
            }

            // Only code in this assembly sets the row, column and old text; other code can only
            // read them.
            internal set
            {
                row = value;
            }
        }

        /// <summary>
        /// 得到列索引.
        /// </summary>
        public int ColIndex
        {
            get
            {
                return col;
            }

            internal set
            {
                col = value;
            }
        }

        /// <summary>
        /// 得到原文本.
        /// </summary>
        public string OldText
        {
            get
            {
                return oldtext;
            }

            // OldText holds the cell text from before the edit, for comparison with Text.
            internal set
            {
                oldtext = value;
            }
        }

        /// <summary>
        /// 得到或设置文本.
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }

            // Text is publicly settable, so whoever receives the event can replace the new cell
            // text.
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// 得到或设置Cancel的值.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return cancel;
            }

            // Cancel starts as false and stays so unless someone sets it.
            set
            {
                cancel = value;
            }
        }
    }
}
