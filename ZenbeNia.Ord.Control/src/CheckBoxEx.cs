/*
 * A check box that also toggles its checked state when Enter is pressed, before the usual key
 * handling runs.
 */
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control
{
    public class CheckBoxEx : CheckBox
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
            {
                base.Checked = !base.Checked;
            }
            base.OnKeyDown(e);
        }
    }
}
