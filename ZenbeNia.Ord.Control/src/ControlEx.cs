/*
 * A custom-drawn control that paints an optional background image, one line of text placed by one
 * of nine TextAlign positions and, while focused, a frame with cut corners. Setters for TextAlign,
 * Text, Background and SizeMode invalidate, so the next paint shows the change. OnPaintBackground
 * fills only the area outside ImageRect, and OnPaint then draws the image into that rectangle, the
 * text over it and the focus frame last.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZenbeNia.Ord.Control
{
    public class ControlEx : System.Windows.Forms.Control
    {
        /// <summary>
        /// Defaults are centred text and a yellow frame; ShowFocus starts false, so no frame
        /// appears until it is set.
        /// </summary>
        public ControlEx()
            : base()
        {
            this.textalign = TextAlign.MiddleCenter;
            this.focusColor = Color.Yellow;
        }

        #region Property
        Image __background;
        PictureBoxSizeMode __sizemode;

        /// <summary>
        /// Destination rectangle for the background image, always anchored at the client origin.
        /// Normal and CenterImage use the image's own size, StretchImage uses the client size, and
        /// any other mode gives an empty rectangle, so no image shows and OnPaintBackground fills
        /// the whole client area.
        /// </summary>
        protected System.Drawing.Rectangle ImageRect
        {
            get
            {
                System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, 0, 0);

                switch (SizeMode)
                {
                    case PictureBoxSizeMode.Normal:
                    case PictureBoxSizeMode.CenterImage:
                        if (Background != null) r.Size = this.Background.Size;
                        break;
                    case PictureBoxSizeMode.StretchImage:
                        r.Size = this.ClientSize;
                        break;
                }

                return r;
            }
        }

        private TextAlign textalign;
        public TextAlign TextAlign
        {
            get { return textalign; }
            set
            {
                textalign = value;
                this.Invalidate();
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        Color focusColor;
        /// <summary>
        /// This setter and ShowFocus's do not invalidate, so a change shows only at the next
        /// repaint.
        /// </summary>
        public Color FocusColor
        {
            get { return this.focusColor; }
            set { this.focusColor = value; }
        }
        bool showFocus;

        public bool ShowFocus
        {
            get { return this.showFocus; }
            set { this.showFocus = value; }
        }

        public Image Background
        {
            get { return this.__background; }
            set { 
                this.__background = value;
                this.Invalidate();
            }
        }
        public PictureBoxSizeMode SizeMode
        {
            get { return this.__sizemode; }
            set { 
                this.__sizemode = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Event
        protected override void OnPaint(PaintEventArgs e)
        {
            // The source rectangle is the whole image, so it is scaled to ImageRect.
            if (this.Background != null)
                e.Graphics.DrawImage(this.Background, ImageRect, new Rectangle(0, 0, Background.Width, Background.Height), GraphicsUnit.Pixel);

            SizeF sf = e.Graphics.MeasureString(Text, this.Font);

            // Right and bottom cases keep a 2-pixel margin. For MiddleCenter with Width 100,
            // Height 30 and text measuring 40 by 12, x = (int)(50 - 20) = 30 and y = (int)(15 - 6)
            // = 9; Width / 2 is integer division, so a width of 101 also gives 50.
            int x = 0, y = 0;
            switch (this.textalign)
            {
                // Here the cast comes before the division, so a height of 31 with text 12 high
                // gives 19 / 2 = 9.
                case TextAlign.MiddleLeft: x = 0; y = (int)(this.Height - sf.Height) / 2; break;
                case TextAlign.MiddleRight: x = (int)(this.Width - sf.Width - 2); y = (int)(this.Height / 2 - sf.Height / 2); break;
                case TextAlign.MiddleCenter: x = (int)(this.Width / 2 - sf.Width / 2); y = (int)(this.Height / 2 - sf.Height / 2); break;
                case TextAlign.TopMiddle: x = (int)(this.Width / 2 - sf.Width / 2); y = 2;break;
                case TextAlign.TopLeft: x = y = 0;break;
                case TextAlign.TopRight: x = (int)(this.Width - sf.Width - 2); y = 2;break;
                case TextAlign.BottomMiddle: x = (int)(this.Width / 2 - sf.Width / 2); y = (int)(this.Height - sf.Height - 2);break;
                case TextAlign.BottomLeft: x = 2; y = (int)(this.Height - sf.Height - 2);break;
                case TextAlign.BottomRight: x = (int)(this.Width - sf.Width - 2); y = (int)(this.Height - sf.Height - 2); break;
            }

            using (SolidBrush brush = new SolidBrush(this.ForeColor))
                e.Graphics.DrawString(Text, this.Font, brush, x, y);

            if (this.Focused) this.DrawFocus();

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Background == null) { 
                base.OnPaintBackground(e);
                return;
            }

            // BackColor fills only the client area minus ImageRect, since OnPaint covers that
            // rectangle with the image.
            using (Region r = new Region(this.ClientRectangle))
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                r.Exclude(ImageRect);
                e.Graphics.FillRegion(brush, r);
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Repainting removes the frame, because OnPaint draws it only while the control is
        /// focused.
        /// </summary>
        protected internal void DrawLostFocus()
        {
            this.Invalidate();
        }

        protected internal void DrawFocus()
        {
            // Nothing is drawn unless the control is a tab stop and ShowFocus is on.
            if (!this.TabStop || !ShowFocus) return;

            using (Graphics g = this.CreateGraphics())
            {
                Pen p = new Pen(this.FocusColor, 1.5f);

                int x = this.ClientRectangle.X;
                int y = this.ClientRectangle.Y;
                int w = this.ClientRectangle.Width;
                int h = this.ClientRectangle.Height;

                // The points trace the client rectangle with each corner cut by 3 pixels; right
                // and bottom edges sit at w - 1 and h - 1, on the last pixel column and row. For a
                // 50 by 20 control they are (3,0), (0,3), (0,16), (3,19), (46,19), (49,16),
                // (49,3), (46,0).
                Point[] points = new Point[8];
                points[0] = new Point(x + 3, y);
                points[1] = new Point(x, y + 3);

                points[2] = new Point(x, y + h - 3 - 1);
                points[3] = new Point(x + 3, y + h - 1);

                points[4] = new Point(x + w - 3 - 1, y + h - 1);
                points[5] = new Point(x + w - 1, y + h - 3 - 1);

                points[6] = new Point(x + w - 1, y + 3);
                points[7] = new Point(x + w - 3 - 1, y);

                g.DrawPolygon(p, points);
                p.Dispose();
            }
        }
        #endregion
    }
}
