namespace ZenbeNia.Ord.Control.Transparent
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    /// <summary>
    /// 可透明的Button.
    /// </summary>
    public class TransparentImageButtonEx : TransparentControl
    {
        /// <summary>
        /// The show text.
        /// </summary>
        private bool showText;

        /// <summary>
        /// The focusimage.
        /// </summary>
        private Image focusimage;

        /// <summary>
        /// 是否显示说明文字.
        /// </summary>
        public bool ShowText
        {
            get
            {
                return showText;
            }

            set
            {
                showText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 得到或设置焦点时的图片.
        /// </summary>
        public Image FocusImage
        {
            get
            {
                return focusimage;
            }

            set
            {
                focusimage = value;
                Invalidate();
            }
        }
        #region Locate

        /// <summary>
        /// 返回图片区域.
        /// </summary>
        /// <value>The image rect.</value>
        private Rectangle ImageRect
        {
            get
            {
                Rectangle returnRect = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);
                if (this.showText)
                {
                    // When a caption is shown, the bottom 28 pixels are kept for the caption strip
                    // and the image fills the rest.
                    returnRect = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height - 28);
                }

                return returnRect;
            }
        }
        private Rectangle TextRect
        {
            get
            {
                Rectangle nativeRect = ClientRectangle;

                return new Rectangle(nativeRect.Bottom - 28, 0, ClientRectangle.Width, 28);
            }
        }

        #endregion
        #region Override Methods

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Focused)
            {
                // Focus visuals are drawn before base.OnPaint, so Paint event subscribers draw on
                // top of them.
                DrawFocus();
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Raises the Click event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnClick(EventArgs e)
        {
            // Taking focus on a tap gives the button its focus look and lets the arrow and Enter
            // keys act on it afterwards.
            base.Focus();
            base.OnClick(e);
        }

        /// <summary>
        /// Raises the GotFocus event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            // Drawing directly, rather than invalidating, shows the focus image at once.
            DrawFocus();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Raises the LostFocus event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Invalidating lets the normal paint replace the focus image and caption strip.
            DrawLostFocus();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// OnKeyDown.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.KeyEventArgs that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Left and Up move to the previous tab stop and Right and
            // Down to the next, within the same parent, wrapping at the ends.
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
                case (int)Keys.Enter:
                    // Enter acts as a click, with null event data, so Click handlers must not read
                    // their EventArgs.
                    OnClick(null);
                    break;
            }
        }
        #endregion Override Methods
        #region Methods

        /// <summary>
        /// Draws the focus image and text.
        /// </summary>
        private void DrawFocus()
        {
            // Nothing is drawn unless the control has focus, so the normal paint stands.
            if (this.Focused == true)
            {
                using (Graphics graphics = this.CreateGraphics())
                {
                        if (this.focusimage != null)
                        {
                            ImageAttributes imgAttr = new ImageAttributes();
                            // Pure white pixels in the focus image are keyed out, so the
                            // background shows through them.
                            imgAttr.SetColorKey(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255));
                            // The whole focus image is stretched into ImageRect: the full client
                            // area, or all but the bottom 28 pixels when a caption is shown.
                            graphics.DrawImage(this.focusimage, this.ImageRect, 0, 0, this.focusimage.Width, this.focusimage.Height, GraphicsUnit.Pixel, imgAttr);
                            imgAttr.Dispose();
                        }
                        if (this.showText)
                        {
                            // The eight points trace a rectangle with bevelled corners inside the
                            // bottom 28-pixel strip. For example, Height 80 puts the top edge at y
                            // = 55 and the bottom edge at y = 77.
                            Point[] flag = new Point[8];
                            flag[0] = new Point(3, this.Height - 28 + 6);
                            flag[1] = new Point(7, this.Height - 28 + 3);
                            flag[2] = new Point(this.TextRect.Width - 7, this.Height - 28 + 3);
                            flag[3] = new Point(this.TextRect.Width - 3, this.Height - 28 + 6);

                            flag[4] = new Point(this.TextRect.Width - 3, this.Height - 6);
                            flag[5] = new Point(this.TextRect.Width - 7, this.Height - 3);
                            flag[6] = new Point(7, this.Height - 3);
                            flag[7] = new Point(3, this.Height - 6);

                            graphics.FillPolygon(Brushes.SkyBlue, flag);
                            SizeF textSize = graphics.MeasureString(Text, Font);
                            // The caption is centred in the strip: horizontally across the client
                            // width, and vertically offset by Height - 28.
                            int x = (int)(TextRect.Width / 2 - textSize.Width / 2);
                            int y = (int)(TextRect.Height / 2 - textSize.Height / 2) + this.Height - 28;
                            using (SolidBrush brush = new SolidBrush(ForeColor))
                                graphics.DrawString(Text, Font, brush, x, y);
                        }
                }
            }
        }

        /// <summary>
        /// Redraws the control after losing focus.
        /// </summary>
        private void DrawLostFocus()
        {
            if (this.Focused == false)
            {
                // Only this control is invalidated, not its children.
                this.Invalidate(false);
            }
        }
        #endregion Methods
    }
}
