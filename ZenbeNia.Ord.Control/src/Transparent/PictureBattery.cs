/*
 * Draws a battery outline and up to five filled bars in ForeColor over the transparent base
 * control. Setting BatteryValue invalidates the control, so OnPaint redraws the outline and the
 * number of bars that value selects.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.Transparent
{
	public class PictureBattery : TransparentControl
	{
		private int batteryvalue = 0;
		public int BatteryValue
		{
			get
			{
				return batteryvalue;
			}
			set
			{
				batteryvalue = value;
				this.Invalidate();
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Point[] points = new Point[8];
			using (Pen pen = new Pen(ForeColor, 1.2f))
			{
				// (Height - 14) / 2 centres a 14-pixel-tall figure; for example, Height 20 gives
				// an offset of 3. The eight points trace a tab from x 5 to 8 and a body from x 8
				// to 25 that is 11 pixels high.
				points[0] = new Point(5, (Height - 14) / 2 + 3);
				points[1] = new Point(8, (Height - 14) / 2 + 3);
				points[2] = new Point(8, (Height - 14) / 2);
				points[3] = new Point(25, (Height - 14) / 2);
				points[4] = new Point(25, (Height - 14) / 2 + 11);
				points[5] = new Point(8, (Height - 14) / 2 + 11);
				points[6] = new Point(8, (Height - 14) / 2 + 8);
				points[7] = new Point(5, (Height - 14) / 2 + 8);
				e.Graphics.DrawPolygon(pen, points);
			}
			// A value of 0, or any value outside 1 to 5, draws no bars. Bars fill from index 5
			// downward, so a single bar sits at the right end and more bars extend left toward the
			// tab.
			switch (batteryvalue)
			{
				case 0:
					break;
				case 1:
					DrawSignal(e.Graphics, 5);
					break;
				case 2:
					DrawSignal(e.Graphics, 5);
					DrawSignal(e.Graphics, 4);
					break;
				case 3:
					DrawSignal(e.Graphics, 5);
					DrawSignal(e.Graphics, 4);
					DrawSignal(e.Graphics, 3);
					break;
				case 4:
					DrawSignal(e.Graphics, 5);
					DrawSignal(e.Graphics, 4);
					DrawSignal(e.Graphics, 3);
					DrawSignal(e.Graphics, 2);
					break;
				case 5:
					DrawSignal(e.Graphics, 5);
					DrawSignal(e.Graphics, 4);
					DrawSignal(e.Graphics, 3);
					DrawSignal(e.Graphics, 2);
					DrawSignal(e.Graphics, 1);
					break;
			}
		}
		private void DrawSignal(Graphics g, int i)
		{
			using (SolidBrush sb = new SolidBrush(ForeColor))
			{
				// Each bar is 2 pixels wide and 8 tall, starting 2 pixels below the outline top.
				// Its left edge is 7 + 3i, so indices 1 to 5 give x 10, 13, 16, 19 and 22.
				g.FillRectangle(sb, new Rectangle(7 + i * 3, (Height - 14) / 2 + 2, 2, 8));
			}
		}
	}
}
