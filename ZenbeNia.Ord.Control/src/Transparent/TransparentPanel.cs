/*
 * A panel that paints a stretched background image, lets contained controls paint the matching
 * slice of it, and slides itself sideways by 240 pixels on a horizontal mouse swipe. OnPaint
 * stretches the image over the client area, and InvokePaintBackground repeats that drawing shifted
 * by a child's location so the child's surface lines up with the panel behind it. Swipes are read
 * from the X positions of mouse down and mouse up, and each slide is animated in ScrollStep
 * increments.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.Transparent
{
    /// <summary>
    /// 透明容器
    /// 实现容器内部控件的的无缝背景图片
    /// </summary>
    public class TransparentPanel : Panel,IPaintControl
    {
        private Image background;

        public Image Background
        {
            get { return background; }
            set
            {
                // Invalidate schedules a repaint so the new image shows without waiting for
                // another redraw.
                background = value;
                //通知重绘  
                Invalidate();
            } 
        }

        public TransparentPanel()
        {
           
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (background != null)
            {
                //为控件绘制背景  
                e.Graphics.DrawImage(background, ClientRectangle, new
                Rectangle(0, 0, background.Width, background.Height), GraphicsUnit.Pixel);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// 调用背景绘制
        /// </summary>
        /// <param name="e"></param>
        public void InvokePaintBackground(PaintEventArgs e,Point location)
        {
            // Offsetting by minus the child's location while keeping the panel's full size
            // reproduces the panel's own stretched drawing; e.g. a child at (30, 40) draws from
            // (-30, -40), so its pixel (0, 0) shows panel pixel (30, 40).
            Rectangle rect = new Rectangle(-1 * location.X, -1*location.Y, ClientRectangle.Width,ClientRectangle.Height);
            if (background != null)
            {
                //为控件绘制背景  
                e.Graphics.DrawImage(background, rect, new
                    Rectangle(0, 0, background.Width, background.Height), GraphicsUnit.Pixel);
            }

        }

        private int scrollStep = 120;

        public int ScrollStep
        {
            get { return scrollStep; }
            set { scrollStep = value; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseIsDown = true;
                offset = e.X;
            }
            base.OnMouseDown(e);
        }

        private bool mouseIsDown = false;
        private int offset;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouseIsDown = false;
            // A release at the same X as the press is not treated as a swipe.
            if (offset != e.X)
            {
                // A release left of the press slides the panel left only while its right edge is
                // beyond 240; a release to the right slides it right only while Left is below 0.
                if (offset - e.X > 0)
                {
                    if (Right > 240)
                    {

                        int temp = Left;
                        int end = Left - 240;
                        // The last step stops at the target, and a ScrollStep of zero or less moves
                        // there at once.
                        do
                        {
                            // e.g. Left 0 and ScrollStep 100 step through -100, -200 and -240; Top
                            // is reset to 0 at each step.
                            temp = ScrollStep > 0 ? Math.Max(temp - ScrollStep, end) : end;
                            Location = new Point(temp, 0);
                            // DoEvents lets each intermediate position repaint before the next
                            // step.
                            Application.DoEvents();

                        }
                        while (temp != end);

                    }
                }
                else
                {

                    if (Left < 0)
                    {
                        int temp = Left;
                        int end = Left + 240;

                        do
                        {
                            temp = ScrollStep > 0 ? Math.Min(temp + ScrollStep, end) : end;
                            Location = new Point(temp, 0);
                            Application.DoEvents();
                        }
                        while (temp != end);
                        
                    }
                }
            }
            base.OnMouseUp(e);
        }
    }
}
