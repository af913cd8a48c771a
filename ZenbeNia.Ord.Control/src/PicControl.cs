namespace ZenbeNia.Ord.Control
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;


    /// <summary>
    /// (image control)
    /// </summary>
    public class PicControl : System.Windows.Forms.Control
    {

        #region//Private Properties
        /// <summary>
        /// image background
        /// </summary>
        private Image __background;
        /// <summary>
        /// image sizemode
        /// </summary>
        private PictureBoxSizeMode __sizemode;
        /// <summary>
        /// show focus flash
        /// </summary>
        private bool showFocus = true;
        /// <summary>
        /// flash color
        /// </summary>
        private Color focusColor = Color.Yellow;
        #endregion

        #region//Method area

        /// <summary>
        /// constructor
        /// </summary>
        public PicControl()
        {
            // Draws Background, then Text at (3,3), then a corner-cut focus outline. Arrow keys
            // move focus. The default size is 30x30.
            this.Size = new Size(30, 30);
        }



        #endregion

        #region//Public Properties area

        /// <summary>
        /// the most right position and the most bottom position 
        /// of image
        /// </summary>
        /// <value>the most right position and the most bottom position 
        /// of picturebox deprendent on image</value>
        protected Rectangle ImageRect
        {
            // Image destination, always anchored at (0,0). Normal and CenterImage use the image's
            // own size, so both place it the same way. StretchImage uses the client size. Any
            // other mode, or no image, gives an empty rectangle and draws nothing.
            get
            {
                Rectangle r = new Rectangle(0, 0, 0, 0);
                switch (SizeMode)
                {
                    case PictureBoxSizeMode.Normal:
                    case PictureBoxSizeMode.CenterImage:
                        if (this.Background != null)
                            r.Size = this.Background.Size;
                        break;
                    case PictureBoxSizeMode.StretchImage:
                        r.Size = this.ClientSize;
                        break;
                    default:
                        break;
                }
                return r;
            }
        }

        /// <summary>
        /// color of flash
        /// </summary>
        [Browsable(true), Description("控件是否获得焦点时的颜色")]
        public System.Drawing.Color FocusColor
        {
            get
            {
                return focusColor;
            }
            set
            {
                focusColor = value;
            }
        }

        /// <summary>
        /// focus or lost focus will show light flash
        /// </summary>
        /// <value>true or false</value>
        [Browsable(true), Description("控件是否获得焦点时显示闪光")]
        public bool ShowFocus
        {
            get
            {
                return showFocus;
            }
            set
            {
                showFocus = value;
            }
        }

        /// <summary>
        /// image background
        /// </summary>
        public Image Background
        {
            get
            {
                return __background;
            }
            set
            {
                __background = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Image sizemode
        /// </summary>
        public PictureBoxSizeMode SizeMode
        {
            get
            {
                return __sizemode;
            }
            set
            {
                __sizemode = value;
                this.Invalidate();
            }
        }
        #endregion

        #region//Event area

        /// <summary>
        /// draw the image and highlight the focus control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Background != null)
                e.Graphics.DrawImage(this.Background, this.ImageRect, new Rectangle(0, 0, Background.Width, Background.Height), GraphicsUnit.Pixel);
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
                e.Graphics.DrawString(this.Text, this.Font, brush, 3, 3);
            // The outline is drawn after the image and text so it stays on top.
            if (this.Focused) this.DrawFocus();
            base.OnPaint(e);
        }

        /// <summary>
        /// to paint the backgournd's control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // With an image, only the part outside ImageRect is filled, which leaves the image
            // area to OnPaint.
            if (this.Background == null)
            {
                base.OnPaintBackground(e);
                return;
            }
            using (Region r = new Region(this.ClientRectangle))
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                r.Exclude(this.ImageRect);
                e.Graphics.FillRegion(brush, r);
            }
        }

        /// <summary>
        /// trigger when click the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Taking focus on click lets a tap select the control and show the outline.
            this.Focus();
            base.OnClick(e);
        }

        /// <summary>
        /// trigger when click the tab
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            // The outline is drawn straight to the screen. Losing focus only invalidates, so the
            // next paint drops the outline.
            this.DrawFocus();
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            this.DrawLostFocus();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// triggle whe keydown on the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only unhandled keys move focus. Left and Up go to the previous tab stop, Right and
            // Down to the next, wrapping within the parent.
            if (!e.Handled)
                switch (e.KeyValue)
                {
                    case (int)Keys.Left:
                    case (int)Keys.Up:
                        this.Parent.SelectNextControl(this, false, true, false, true);
                        break;
                    case (int)Keys.Right:
                    case (int)Keys.Down:
                        this.Parent.SelectNextControl(this, true, true, false, true);
                        break;
                    default:
                        break;
                }

            base.OnKeyDown(e);
        }
        #endregion

        #region//Eevent helper method

        /// <summary>
        /// the control will lost focus and redraw
        /// </summary>
        internal protected void DrawLostFocus()
        {
            this.Invalidate();
        }

        /// <summary>
        /// the control will draw a focus flash polygon
        /// </summary>
        internal protected void DrawFocus()
        {
            // The outline appears only when the control is a tab stop and ShowFocus is on.
            if (this.TabStop && ShowFocus)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    Pen p = new Pen(FocusColor, 1.5f);
                    int x = this.ClientRectangle.X, y = this.ClientRectangle.Y, width = this.ClientRectangle.Width, height = this.ClientRectangle.Height;
                    // Octagon with 3-pixel corner cuts, kept inside the client area by the -1
                    // offsets. For a 30x30 control the points are (3,0), (0,3), (0,26), (3,29),
                    // (26,29), (29,26), (29,3) and (26,0).
                    Point[] points = new Point[]{
																			new Point(x + 3, y),
																			new Point(x + 0, y + 3),
																			new Point(x + 0, y + height - 3 - 1),
																			new Point(x + 3, y + height - 1),
																			new Point(x + width - 3 - 1, y + height - 1),
																			new Point(x + width - 1, y + height - 3 - 1),
																			new Point(x + width - 1, y + 3),
																			new Point(x + width - 3 - 1, y)
																		};
                    g.DrawPolygon(p, points);
                    p.Dispose();
                }
            }
        }

        #endregion
    }
}
