/*
 * Draws a control from an optional Background image placed by SizeMode, Text placed by TextAlign
 * and, when focused, an outline. OnPaintBackground fills only the client area outside ImageRect
 * with BackColor. OnPaint then draws the image into ImageRect, draws the text and calls DrawFocus.
 * Setting TextAlign, Text, Background or SizeMode invalidates the control so it repaints at once.
 * FocusColor and ShowFocus do not invalidate, so their changes show only at the next repaint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeNia.Tallafen.Control
{
    /// <summary>
    /// 控件基类
    /// </summary>
    public class ControlEx : System.Windows.Forms.Control
    {
        private TextAlign textalign = TextAlign.MiddleCenter;
        private Color focusColor = Color.Yellow;
        private Image __background = null;
        private PictureBoxSizeMode __sizemode = PictureBoxSizeMode.Normal;
        /// <summary>
        /// Off by default, so DrawFocus draws nothing until ShowFocus is set, even when TabStop is
        /// true.
        /// </summary>
        private bool showFocus = false;

        /// <summary>
        /// Always anchored at 0,0. Normal and CenterImage both take the image's own size, so a
        /// 100x40 image gives 0,0,100,40, and StretchImage takes the client size. Any other mode,
        /// or no image, gives an empty rectangle, so the image covers nothing and OnPaintBackground
        /// fills the whole client area.
        /// </summary>
        protected Rectangle ImageRect
        {
            get
            {
                Rectangle rc = new Rectangle(0, 0, 0, 0);
                switch (this.SizeMode)
                {
                    case PictureBoxSizeMode.Normal:
                    case PictureBoxSizeMode.CenterImage:
                        if (this.Background != null)
                            rc.Size = this.Background.Size;
                        break;
                    case PictureBoxSizeMode.StretchImage:
                        rc.Size = this.ClientSize;
                        break;
                }
                return rc;
            }
        }
        /// <summary>
        /// 获取或设置文字位置
        /// </summary>
        public TextAlign TextAlign
        {
            get { return this.textalign; }
            set
            {
                this.textalign = value;
                this.Invalidate();
            }
        }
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
                this.Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置获得焦点时的颜色
        /// </summary>
        public Color FocusColor
        {
            get { return this.focusColor; }
            set { this.focusColor = value; }
        }

        public bool ShowFocus
        {
            get { return showFocus; }
            set { showFocus = value; }
        }
        /// <summary>
        /// 背景
        /// </summary>
        public Image Background
        {
            get { return this.__background; }
            set
            {
                this.__background = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 图片的位置和大小模式
        /// </summary>
        public PictureBoxSizeMode SizeMode
        {
            get { return this.__sizemode; }
            set
            {
                this.__sizemode = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Background != null)
                e.Graphics.DrawImage(this.Background, this.ImageRect, new Rectangle(0, 0, this.Background.Width, this.Background.Height), GraphicsUnit.Pixel);

            // The measured size is a float, and each case below casts to int; several cases keep a
            // 2-pixel margin from the right, bottom or top edge.
            SizeF sizeText = e.Graphics.MeasureString(this.Text, this.Font);
            //文字位置大小
            int x = 0, y = 0;
            // Alignments not listed keep x and y at 0, the same as TopLeft. For MiddleCenter with
            // width 100, height 30 and text 40x14, x = 50 - 20 = 30 and y = 15 - 7 = 8.
            switch (textalign)
            {
                case TextAlign.MiddleLeft:
                    // The cast comes before the division, so this is integer division: height 30
                    // and text height 15 give 15 / 2 = 7.
                    x = 0; y = (int)(this.Height - sizeText.Height) / 2;
                    break;
                case TextAlign.MiddleRight:
                    x = (int)(this.Width - sizeText.Width - 2);
                    y = (int)(this.Height / 2 - sizeText.Height / 2);
                    break;
                case TextAlign.MiddleCenter:
                    x = (int)(this.Width / 2 - sizeText.Width / 2);
                    y = (int)(this.Height / 2 - sizeText.Height / 2);
                    break;
                case TextAlign.TopMiddle:
                    x = (int)(this.Width / 2 - sizeText.Width / 2);
                    y = 2;
                    break;
                case TextAlign.TopLeft:
                    x = y = 0;
                    break;
                case TextAlign.TopRight:
                    x = (int)(this.Width - sizeText.Width - 2);
                    y = 2;
                    break;
                case TextAlign.BottomMiddle:
                    x = (int)(this.Width / 2 - sizeText.Width / 2);
                    y = (int)(this.Height - sizeText.Height - 2);
                    break;
                case TextAlign.BottomLeft:
                    x = 2;
                    y = (int)(this.Height - sizeText.Height - 2);
                    break;
                case TextAlign.BottomRight:
                    x = (int)(this.Width - sizeText.Width - 2);
                    y = (int)(this.Height - sizeText.Height - 2);
                    break;
            }
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                e.Graphics.DrawString(this.Text, this.Font, brush, x, y);
            }
            // The outline is drawn after the text so it lies on top, and base.OnPaint comes last
            // so Paint handlers run after all custom drawing.
            if (this.Focused)
            {
                this.DrawFocus();
            }
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.Background == null)
            {
                base.OnPaintBackground(e);
            }
            else
            {
                // Excluding ImageRect leaves the image area unpainted, because OnPaint then covers
                // it with the image.
                using (Region rg = new Region(this.ClientRectangle))
                {
                    rg.Exclude(this.ImageRect);
                    e.Graphics.FillRegion(new SolidBrush(this.BackColor), rg);
                }
            }
        }

        /// <summary>
        /// Draws nothing itself: the repaint it triggers draws the outline only while Focused, so
        /// once focus is lost the outline disappears.
        /// </summary>
        protected internal void DrawLostFocus()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Draws through its own Graphics from CreateGraphics rather than the paint event's
        /// Graphics. It does nothing unless both TabStop and ShowFocus are true.
        /// </summary>
        protected internal void DrawFocus()
        {
            if (this.TabStop && this.ShowFocus)
            {
                using (Graphics graphics = this.CreateGraphics())
                {
                    Pen pen = new Pen(this.FocusColor, 1.5f);
                    int x = this.ClientRectangle.X, y = this.ClientRectangle.Y, width = this.ClientRectangle.Width, hegith = this.ClientRectangle.Height;
                    // Eight points trace the client border with each corner cut by 3 pixels on the
                    // diagonal. The -1 terms keep the right and bottom edges inside the client
                    // area; for example, width 100 puts the right edge at x 99.
                    Point[] line = { new Point(x + 3, y),
                                     new Point(x , y + 3),
                                     new Point(x , y + hegith - 3 - 1),
                                    new Point(x + 3, y + hegith - 1),
                                    new Point(x + width - 3 - 1 , y + hegith - 1),
                                     new Point(x + width - 1 , y + hegith - 3 - 1),
                                     new Point(x + width - 1, y + 3),
                                     new Point(x + width - 3 - 1, y )};
                    graphics.DrawPolygon(pen, line);
                    pen.Dispose();
                }
            }
        }
    }
}
