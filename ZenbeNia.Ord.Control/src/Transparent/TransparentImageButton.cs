/*
 * Draws a button whose face is the Background image stretched over the client area, with a focus
 * mark in ForeColor made of either four corner brackets or a full rectangle. OnPaint paints the
 * image, while the focus, click and paint paths draw focus marks straight onto the control through
 * CreateGraphics. DrawLostFocus covers a mark by redrawing the image, or by invalidating when
 * there is no image. Left and Up move focus backwards, Right and Down move it forwards, and Enter
 * acts as a click. Focus marks appear only while the control is focused and TabStop is true.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.Transparent
{
    /// <summary>
    /// 实现图片按钮，支持透明和Focus后的边框
    /// </summary>
    public class TransparentImageButton : TransparentControl
    {
        /// <summary>
        /// 按钮初始化
        /// </summary>
        public TransparentImageButton()
		{
			// Default size is 48 by 48 pixels.
			this.Size = new Size(48, 48);
		}

        /// <summary>
        /// 按钮显示的背景图片
        /// </summary>
        private Image _background;
		public Image Background
		{
			get
			{
				return _background;
			}
			set
			{
				_background = value;
				// Repaints so the new image shows at once.
				this.Invalidate();
			}
		}

        /// <summary>
        /// 背景显示方式
        /// </summary>
        private BorderType _borderStyle = BorderType.ForthCorner;
		public BorderType BorderStyle
		{
			get { return _borderStyle; }
			// No repaint here; the new style shows the next time DrawFocus runs.
			set { _borderStyle = value; }
		}

        /// <summary>
        /// 重绘整个按钮
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.Background == null)
            {
                base.OnPaintBackground(e);
            }
            else
            {

                // With an image set, the base background is not painted. This region is the client
                // rectangle minus itself and so is empty, which leaves the image drawn in OnPaint
                // as the whole face.
                using (Region backgroundRegion = new Region(this.ClientRectangle))
                {
                    backgroundRegion.Exclude(this.ClientRectangle);
                    e.Graphics.FillRegion(new SolidBrush(this.BackColor), backgroundRegion);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this._background != null)
            {
                // The whole image is scaled to the client rectangle, whatever its own size.
                e.Graphics.DrawImage(this._background, this.ClientRectangle, new Rectangle(0, 0, this._background.Width, this._background.Height), GraphicsUnit.Pixel);
            }
            if (this.Focused)
            {
                // Drawn after the image so the focus mark comes back on every repaint.
                this.DrawFocus();
            }
            base.OnPaint(e);
        }
        /// <summary>
        /// 得到焦点
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Focus is set first so that DrawOnFocus sees Focused as true. DrawOnFocus then draws
            // a plain rectangle, whatever BorderStyle is.
            this.Focus();
            this.DrawOnFocus();
            base.OnClick(e);
        }
        /// <summary>
        /// 得到焦点方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            this.DrawFocus();
            base.OnGotFocus(e);
        }
        /// <summary>
        /// 失去焦点
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            this.DrawLostFocus();
            base.OnLostFocus(e);
        }
        /// <summary>
        /// KeyDown事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!e.Handled)
            {
                switch (e.KeyValue)
                {
                    case (int)Keys.Left:
                    case (int)Keys.Up:
                        // Same focus walk as the size inputs: tab stops only, no nested controls,
                        // wrapping at the ends.
                        this.Parent.SelectNextControl(this, false, true, false, true);
                        break;
                    case (int)Keys.Right:
                    case (int)Keys.Down:
                        this.Parent.SelectNextControl(this, true, true, false, true);
                        break;
                    case (int)Keys.Enter:
                        // When Enter triggers the click, Click subscribers receive null as the
                        // EventArgs.
                        this.OnClick(null);
                        break;
                }
            }
            base.OnKeyDown(e);
        }
        /// <summary>
        /// 消除焦点
        /// </summary>
        protected internal void DrawLostFocus()
        {
            if (!Focused)
            {
                if (_background != null)
                {
                    // Covers any focus mark drawn earlier by painting the image straight over the
                    // client area; without an image, a full repaint clears it.
                    this.CreateGraphics().DrawImage(_background, this.ClientRectangle, new Rectangle(0, 0, _background.Width, _background.Height), GraphicsUnit.Pixel);
                }
                else
                {
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 得到焦点
        /// </summary>
        protected internal void DrawFocus()
        {
            if (this.Focused && this.TabStop)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    using (Pen pen = new Pen(this.ForeColor, 2))
                    {
                        
                        if (this._background != null)
                        {
                            this.ScaleControl(new SizeF(this.Width + 2, this.Height + 2), BoundsSpecified.None);
                            // The source rectangle leaves out one pixel on every edge of the image
                            // before stretching it over the client area.
                            g.DrawImage(_background, this.ClientRectangle, new Rectangle(1, 1, _background.Width-2, _background.Height-2), GraphicsUnit.Pixel);
                        }
                        pen.DashStyle = DashStyle.Solid;
                        // For a 48 by 48 control, the 2-pixel pen draws 8-pixel lines: from (1,1)
                        // to (1,9) and to (9,1); from (1,46) to (1,38) and to (9,46); from (46,1)
                        // to (38,1) and to (46,9); and from (46,46) to (46,38) and to (38,46).
                        if (_borderStyle == BorderType.ForthCorner)
                        {
                            g.DrawLine(pen, this.ClientRectangle.X+1, this.ClientRectangle.Y+1, this.ClientRectangle.X +1, this.ClientRectangle.Y + 9);
                            g.DrawLine(pen, this.ClientRectangle.X+1, this.ClientRectangle.Y+1, this.ClientRectangle.X + 9, this.ClientRectangle.Y +1);
                            g.DrawLine(pen, this.ClientRectangle.X+1, this.Height - 2, this.ClientRectangle.X +1, this.Height - 10);
                            g.DrawLine(pen, this.ClientRectangle.X+1, this.Height - 2, this.ClientRectangle.X + 9, this.Height - 2);
                            g.DrawLine(pen, this.Width - 2, this.ClientRectangle.Y+1, this.Width - 10, this.ClientRectangle.Y + 1);
                            g.DrawLine(pen, this.Width - 2, this.ClientRectangle.Y+1, this.Width - 2, this.ClientRectangle.Y + 9);
                            g.DrawLine(pen, this.Width - 2, this.Height - 2, this.Width - 2, this.Height - 10);
                            g.DrawLine(pen, this.Width - 2, this.Height - 2, this.Width - 10, this.Height - 2);
                        }
                        else
                        {
                            // For 48 by 48 this is a 44 by 44 rectangle at (1,1), outlined with
                            // the 2-pixel pen.
                            Rectangle rect = new Rectangle(this.ClientRectangle.X + 1, this.ClientRectangle.Y + 1, this.Width - 4, this.Height - 4);
                            g.DrawRectangle(pen, rect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws only the full rectangle, never the corner brackets; OnClick calls it.
        /// </summary>
        protected internal void DrawOnFocus()
        {
            if (this.Focused && this.TabStop)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    using (Pen pen = new Pen(this.ForeColor, 2))
                    {
                        Rectangle rect = new Rectangle(this.ClientRectangle.X + 1, this.ClientRectangle.Y + 1, this.Width - 4, this.Height - 4);
                        g.DrawRectangle(pen, rect);
                    }
                }
            }
        }

        private void DrawBorder()
        {
            using (Graphics g = this.CreateGraphics())
            {
                Rectangle rect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.Width - 2, this.Height - 2);
                using (Pen pen = new Pen(Color.Black, 1))
                {
                    pen.DashStyle = DashStyle.Solid;
                    g.DrawRectangle(pen, rect);
                }
            }
        }
	}
}
