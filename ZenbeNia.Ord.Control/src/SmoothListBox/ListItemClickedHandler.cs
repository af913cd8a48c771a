/*
 * Callback signature passing the list, the clicked item control and a selection flag.
 */
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.SmoothListBox
{
    public delegate void ListItemClickedHandler(SmoothListbox sender, System.Windows.Forms.Control listItem, bool isSelected);
}
