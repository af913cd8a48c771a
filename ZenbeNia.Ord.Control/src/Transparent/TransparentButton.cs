/*
 * A pill-shaped button drawn over the transparent base: two end ellipses and a filled middle in
 * ButtonColor, outlined in LineColor, with centred text in ForeColor. Gaining focus repaints the
 * shape with a FocusColor outline straight onto a CreateGraphics surface. Losing focus invalidates
 * the control so that OnPaint restores the normal outline. Arrow keys move focus among the
 * parent's controls, and Enter raises a click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.Transparent
{
    public class TransparentButton : TransparentControl
    {
        private Color lineColor = Color.SlateBlue;
        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color LineColor
        {
            get { return lineColor; }
            // This setter does not invalidate the control, so the new colour appears only at the
            // next repaint; the same holds for ButtonColor and FocusColor.
            set { lineColor = value; }
        }

        private Color buttonColor = Color.CornflowerBlue;
        /// <summary>
        /// 按钮填充颜色
        /// </summary>
        public Color ButtonColor
        {
            get { return buttonColor; }
            set { buttonColor = value; }
        }

        private Color focusColor = Color.Yellow;
        public Color FocusColor
        {
            get { return focusColor; }
            set { focusColor = value; }
        }

        public TransparentButton()
        {
            this.Size = new Size(100, 20);
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Invalidating here repaints the label at once, unlike the colour setters.
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (System.Drawing.Brush brush = new SolidBrush(this.ButtonColor))
            using (Pen pen = new Pen(this.LineColor))
            {
                // The shape is two 20-wide ellipses at x 1 and Width - 22, then a rectangle from x
                // 11 spanning Width - 22, then top and bottom lines. The rectangle is filled after
                // the ellipse outlines, so it covers their inner halves and only the outer arcs
                // stay visible. With Width 100, the rectangle runs from x 11 to 89.
                e.Graphics.FillEllipse(brush, 1, 1, 20, this.Height - 2);
                e.Graphics.FillEllipse(brush, this.Width - 22, 1, 20, this.Height - 2);

                e.Graphics.DrawEllipse(pen, 1, 1, 20, this.Height - 2);
                e.Graphics.DrawEllipse(pen, this.Width - 22, 1, 20, this.Height - 2);

                e.Graphics.FillRectangle(brush, 11, 1, this.Width - 22, this.Height - 2);
                e.Graphics.DrawLine(pen, 11, 1, this.Width - 11, 1);
                e.Graphics.DrawLine(pen, 11, Height - 1, this.Width - 11, Height - 1);
            }

            // The text is centred from its measured size; for example, Width 100 and text 40 wide
            // gives x 30.
            SizeF sizeText = e.Graphics.MeasureString(this.Text, this.Font);
            int textx = (int)(Width / 2 - sizeText.Width / 2);
            int texty = (int)(Height / 2 - sizeText.Height / 2);
            using (System.Drawing.Brush brush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(Text, Font, brush, textx, texty);

            base.OnPaint(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // Taking focus on click triggers OnGotFocus, so a clicked button shows the focus
            // outline.
            base.Focus();
            base.OnClick(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            DrawFocus();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            DrawLostFocus();
            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Left and Up select the previous tab-stop control and Right and Down the next one.
            // Selection wraps at the ends and does not enter nested containers. Enter calls
            // OnClick with null EventArgs, so Click handlers receive a null argument.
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
                    OnClick(null);
                    break;
            }
        }

        private void DrawFocus()
        {
            // The focus outline exists only on screen: any later OnPaint, such as one from a Text
            // change, draws LineColor again while focus remains.
            if (this.Focused)
            {
                using (System.Drawing.Graphics graphics = this.CreateGraphics())
                {
                    using (System.Drawing.Brush brush = new SolidBrush(this.ButtonColor))
                    using (Pen pen = new Pen(this.FocusColor))
                    {
                        // Draws the same shapes and text as OnPaint, but with FocusColor for the
                        // outline.
                        graphics.FillEllipse(brush, 1, 1, 20, this.Height - 2);
                        graphics.FillEllipse(brush, this.Width - 22, 1, 20, this.Height - 2);

                        graphics.DrawEllipse(pen, 1, 1, 20, this.Height - 2);
                        graphics.DrawEllipse(pen, this.Width - 22, 1, 20, this.Height - 2);

                        graphics.FillRectangle(brush, 11, 1, this.Width - 22, this.Height - 2);
                        graphics.DrawLine(pen, 11, 1, this.Width - 11, 1);
                        graphics.DrawLine(pen, 11, this.Height - 1, this.Width - 11, this.Height - 1);
                    }

                    SizeF sizeText = graphics.MeasureString(Text, Font);
                    int textx = (int)(Width / 2 - sizeText.Width / 2);
                    int texty = (int)(Height / 2 - sizeText.Height / 2);
                    using (System.Drawing.Brush brush = new SolidBrush(ForeColor))
                        graphics.DrawString(Text, Font, brush, textx, texty);
                }
            }
        }

        private void DrawLostFocus()
        {
            // Invalidate queues an OnPaint, which redraws the outline in LineColor.
            if (!this.Focused)
            {
                Invalidate();
            }
        }
    }
}
