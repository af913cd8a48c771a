/*
 * Draws an antenna mark and up to five rising bars in ForeColor over the transparent base. Setting
 * Signal invalidates the control. OnPaint draws only the background while Signal is -1, the
 * antenna alone for 0 or any value beyond 5, and the antenna plus that many bars for 1 to 5.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.Transparent
{
    /// <summary>
    /// 信号图  
    /// </summary>
    public class PictureSignal : TransparentControl
    {
        /// <summary>
        /// 信号值
        /// </summary>
        private int signal = -1;
        public int Signal
        {
            get
            {
                return signal;
            }
            set
            {
                signal = value;
                this.Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // -1 is the initial value; returning here after base painting leaves only the
            // background, with no antenna.
            if (signal == -1)
                return;
            Point[] points = new Point[3];
            using (Pen pen = new Pen(ForeColor, 1.2f))
            {
                // The triangle spans x 8 to 18 with its tip at offset + 8, and the mast runs down
                // x 13 from offset + 1 to offset + 14. (Height - 14) / 2 centres the figure, so
                // Height 20 gives offset 3.
                points[0] = new Point(8, (Height - 14) / 2 + 1);
                points[1] = new Point(18, (Height - 14) / 2 + 1);
                points[2] = new Point(13, (Height - 14) / 2 + 8);
                e.Graphics.DrawPolygon(pen, points);
                e.Graphics.DrawLine(pen, 13, (Height - 14) / 2 + 1, 13, (Height - 14) / 2 + 14);
            }
            // Bars are drawn from index 1 upward, each taller than the one before, so the number
            // of bars equals Signal.
            switch (signal)
            {
                case 0:
                    return;
                case 1:
                    DrawSignal(e.Graphics, 1);
                    break;
                case 2:
                    DrawSignal(e.Graphics, 1);
                    DrawSignal(e.Graphics, 2);
                    break;
                case 3:
                    DrawSignal(e.Graphics, 1);
                    DrawSignal(e.Graphics, 2);
                    DrawSignal(e.Graphics, 3);
                    break;
                case 4:
                    DrawSignal(e.Graphics, 1);
                    DrawSignal(e.Graphics, 2);
                    DrawSignal(e.Graphics, 3);
                    DrawSignal(e.Graphics, 4);
                    break;
                case 5:
                    DrawSignal(e.Graphics, 1);
                    DrawSignal(e.Graphics, 2);
                    DrawSignal(e.Graphics, 3);
                    DrawSignal(e.Graphics, 4);
                    DrawSignal(e.Graphics, 5);
                    break;
            }
        }
        private void DrawSignal(Graphics g, int i)
        {
            using (SolidBrush sb = new SolidBrush(ForeColor))
            {
                // Bar i is 2 pixels wide and 3i tall at x 15 + 3i. Its top is offset + 15 - 3i, so
                // every bar's bottom lands at offset + 15 and the bars share a baseline. For
                // example, i = 5 gives x 30, top at offset 0 and height 15.
                g.FillRectangle(sb, new Rectangle(15 + i * 3, (Height - 14) / 2 + (14 - 3 * i) + 1, 2, 3 * i));
            }
        }
    }
}
