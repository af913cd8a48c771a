/*
 * Contract for controls that paint their background when given paint arguments and a location.
 */
using System.Windows.Forms;
using ZenbeNia.Ord.Control.Transparent;
using System.Drawing;

namespace ZenbeNia.Ord.Control.Transparent
{
    public interface IPaintControl
    {
        void InvokePaintBackground(PaintEventArgs e, Point location);
    }
}
