/*
 * Carries a cell's row and column with its previous and new text. Handlers may replace Text or set
 * Cancel, while the position and OldText are set only within the assembly.
 */
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control
{
    public sealed class CellEventArgs
    { 
        private int row,col;
        private string text,oldtext;
        private bool cancel;
        public int RowIndex { get { return row; } internal set { row = value; } }
        public int ColIndex { get { return col; } internal set { col = value; } }
        public string OldText { get { return oldtext; } internal set { oldtext = value; } }
        public string Text { get { return text; } set { text = value; } }
        public bool Cancel { get { return cancel; } set { cancel = value; } }
    }
}
