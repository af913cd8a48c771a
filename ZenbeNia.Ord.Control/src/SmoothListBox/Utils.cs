/*
 * Helpers that wire mouse handlers over a whole control tree and convert a point into another
 * control's coordinates. SetHandlers and RemoveHandlers walk every child recursively, while
 * GetAbsolute climbs the Parent chain instead.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZenbeNia.Ord.Control.SmoothListBox
{
    public static class Utils
    {
        public static void SetHandlers(System.Windows.Forms.Control control, MouseEventHandler mouseDownEventHandler, MouseEventHandler mouseUpEventHandler, MouseEventHandler mouseMoveEventHandler)
        {
            // Removing before adding means that a control already wired by an earlier call ends up
            // with one subscription of each handler, not two.
            control.MouseDown -= mouseDownEventHandler;
            control.MouseUp -= mouseUpEventHandler;
            control.MouseMove -= mouseMoveEventHandler;

            control.MouseDown += mouseDownEventHandler;
            control.MouseUp += mouseUpEventHandler;
            control.MouseMove += mouseMoveEventHandler;

            // Only the children present now are reached, so controls added later are not wired
            // until this is called again.
            foreach (System.Windows.Forms.Control cont in control.Controls)
            {
                SetHandlers(cont, mouseDownEventHandler, mouseUpEventHandler, mouseMoveEventHandler);
            }
        }

        public static void RemoveHandlers(System.Windows.Forms.Control control, MouseEventHandler mouseDownEventHandler, MouseEventHandler mouseUpEventHandler, MouseEventHandler mouseMoveEventHandler)
        {
            control.MouseDown -= mouseDownEventHandler;
            control.MouseUp -= mouseUpEventHandler;
            control.MouseMove -= mouseMoveEventHandler;

            foreach (System.Windows.Forms.Control cont in control.Controls)
            {
                RemoveHandlers(cont, mouseDownEventHandler, mouseUpEventHandler, mouseMoveEventHandler);
            }
        }

        public static Point GetAbsolute(Point point, System.Windows.Forms.Control sourceControl, System.Windows.Forms.Control rootControl)
        {
            Point rst = new Point();
            // Sums each control's Left and Top from sourceControl up to rootControl, excluding
            // rootControl itself, then adds the point. For example, point (5,5) in a child at
            // (10,20) inside a panel at (30,0) under the root gives (45,25). rootControl must be
            // an ancestor, or the walk runs past the top onto a null Parent.
            for (System.Windows.Forms.Control cont = sourceControl; cont != rootControl; cont = cont.Parent)
            {
                rst.Offset(cont.Left, cont.Top);
            }
            rst.Offset(point.X, point.Y);
            return rst;
        }
    }
}
