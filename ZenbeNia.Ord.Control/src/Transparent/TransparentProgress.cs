/*
 * An indeterminate progress strip: while Run is true, a 200 ms timer widens a ForeColor bar by one
 * pixel per tick inside a border. The bar goes back to one pixel wide once it reaches MaxValue. It
 * is drawn on a CreateGraphics surface at each tick, while OnPaint draws only the border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.Transparent
{
    public class TransparentProgress : TransparentControl
    {
        public Color BorderColor
        {
            get
            {
                return bordercolor;
            }
            set
            {
                bordercolor = value;
            }
        }

        private Color bordercolor = Color.WhiteSmoke;

        public int MaxValue
        {
            get
            {
                // Derived from the current width, so Width 100 gives 97. Starting at x 2, a full
                // bar ends just inside the border's right line at x 99.
                return ClientRectangle.Width - 3;
            }
        }

        private bool run = false;
        private int tempvalue = 1;
        Timer time = new Timer();

        /// <summary>
        /// 启动执行
        /// </summary>
        public bool Run
        {
            get { return run; }
            set
            {
                run = value;
                if (run)
                {
                    time.Enabled = true;
                    time.Interval = 200;
                }
                else
                {
                    // Stopping sets tempvalue to MaxValue, so on the next start the reset in
                    // time_Tick begins the bar again from one pixel.
                    tempvalue = MaxValue;
                    time.Enabled = false;
                }
            }
        }

        public TransparentProgress()
        {
            // The tick handler is attached only here; Run only enables or disables the timer.
            time.Tick += new EventHandler(time_Tick);
        }

        private void time_Tick(object sender, EventArgs e)
        {
            if (tempvalue >= MaxValue)
            {
                tempvalue = 1;
            }
            // Starting at y 2 with height Height - 3 keeps the bar inside the border; Height 20
            // gives a 17-pixel bar.
            Rectangle tRectangle = new Rectangle(2, 2, tempvalue, Height - 3);
            using (Graphics g = CreateGraphics())
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                g.FillRectangle(brush, tRectangle);
            }
            tempvalue++;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBorder(e.Graphics);
        }

        private void DrawBorder(Graphics g)
        {
            // The border starts 1 pixel in from the top-left corner, and its right and bottom
            // lines fall on the last pixel column and row.
            g.DrawRectangle(new Pen(bordercolor), new Rectangle(1, 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2));
        }
    }
}
