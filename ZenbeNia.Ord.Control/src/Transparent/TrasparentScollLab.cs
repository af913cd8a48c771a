/*
 * Draws its text on a transparent control and moves it 10 pixels to the right every 200 ms,
 * restarting at the left edge, with the vertical position recomputed from the font on every tick.
 */
namespace ZenbeNia.Ord.Control.Transparent
{
    /// <summary>
    /// 滚动文字
    /// </summary>
    public class TrasparentScollLab : TransparentControl
    {
        private System.Windows.Forms.Timer scolltimer;

        private int startx;

        private int starty;

        /// <summary>
        /// 文本
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                base.Invalidate();
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public TrasparentScollLab()
        {
            scolltimer = new System.Windows.Forms.Timer();
            scolltimer.Tick += new System.EventHandler(scolltimer_Tick);
            scolltimer.Enabled = true;
            scolltimer.Interval = 200;
        }

        /// <summary>
        /// The timer is stopped while measuring and repainting and turned back on at the end.
        /// </summary>
        private void scolltimer_Tick(object sender, System.EventArgs e)
        {
            scolltimer.Enabled = false;
            using (System.Drawing.Graphics g = this.CreateGraphics())
            {
                System.Drawing.SizeF sizef = g.MeasureString(this.Text, this.Font);
                // Centres the text vertically: a 20-pixel-high control with 14-pixel text gives
                // starty 3.
                starty = (int)(this.Height - sizef.Height) / 2;
            }

            base.Invalidate();

            startx += 10;
            // With a width of 240, startx climbs 10, 20, … 220, and the step that reaches 230
            // resets it to 0.
            if (startx >= this.Width - 10)
            {
                startx = 0;
            }
            scolltimer.Enabled = true;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            // 画文本
            e.Graphics.DrawString(this.Text, this.Font, new System.Drawing.SolidBrush(this.ForeColor),startx,starty);
        }
    }
}
