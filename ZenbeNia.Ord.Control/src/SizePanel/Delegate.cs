/*
 * Callback signatures: one passes a count as text, the other passes nothing.
 */
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.SizePanel
{
    public delegate void ItemChangedHandler(string count);

    public delegate void ValueChangedHandler();
}
