/*
 * A picture control that joins keyboard navigation and briefly flashes larger when activated.
 * Arrow keys move focus through the parent's tab order. Enter either raises a full click or only
 * flashes, depending on OkToClient. F2 advances focus only when F2Stop is false. A click focuses
 * the control, flashes it, then raises the base Click event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace ZenbeNia.Ord.Control
{
    public class AnimalButton : PicControl
    {
        /// <summary>
        /// When true, Enter becomes a full click (focus, flash, Click event); when false, Enter
        /// only flashes the control.
        /// </summary>
        private bool _okToClient = true;
        public bool OkToClient
        {
            get { return _okToClient; }
            set { _okToClient = value; }
        }

        /// <summary>
        /// Defaults to true, which makes F2 do nothing here; set it to false to let F2 move focus
        /// forward like Right or Down.
        /// </summary>
        private  bool _f2Stop = true;

        public bool F2Stop
        {
            get { return _f2Stop; }
            set { _f2Stop = value; }
        }
        //光标移动
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Right:
                case (int)Keys.Down:
                    this.Parent.SelectNextControl(this, true, true, false, true);
                    break;
                case (int)Keys.Left:
                case (int)Keys.Up:
                    this.Parent.SelectNextControl(this, false, true, false, true);
                    break;
                case (int)Keys.Enter:
                    if (OkToClient)
                    {
                        // Null is passed as the EventArgs, so Click handlers reached through Enter
                        // receive a null argument.
                        OnClick(null);
                    }
                    else
                    {
                        PlayAnimal();
                    }
                    break;
                case (int)Keys.F2:
                    if (!F2Stop)
                    {
                        this.Parent.SelectNextControl(this, true, true, false, true);
                    }

                    break;
            }
            base.OnKeyDown(e);
        }


        /// <summary>
        /// 扩大缩小按钮
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            this.Focus();
            PlayAnimal();
            base.OnClick(e);
        }

        /// <summary>
        /// 缩放按钮
        /// </summary>
        private void PlayAnimal()
        {
            // X holds Top and Y holds Left, which is the order the restore below reads them back
            // in.
            Point _point = new Point(this.Top, this.Left);
            int _width = this.Width;
            int _height = this.Height;
            // Three steps of 2 px outward on every side, each redrawn at once: a 100x40 control
            // reaches 112x52, then jumps back to its saved bounds.
            for (int _k = 0; _k < 3; _k++)
            {
                this.Top = this.Top - 2;
                this.Left = this.Left - 2;
                this.Width = this.Width + 4;
                this.Height = this.Height + 4;
                this.Refresh();//发送消息使窗体无效且立即重绘
            }
            this.Top = _point.X;
            this.Left = _point.Y;
            this.Width = _width;
            this.Height = _height;
        }
    }
}
