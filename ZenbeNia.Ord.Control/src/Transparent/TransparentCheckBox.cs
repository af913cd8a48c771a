namespace ZenbeNia.Ord.Control.Transparent
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The transparent check box.
    /// </summary>
    public class TransparentCheckBox : TransparentControl
    {
        /// <summary>
        /// The check state.
        /// </summary>
        private CheckState _CheckState;
        /// <summary>
        /// Gets the check rect.
        /// </summary>
        /// <value>The check rect.</value>
        private Rectangle CheckRect
        {
            get
            {
                // The 12x12 box is centred vertically, with a left margin equal to the top margin.
                // For example, Height 20 puts it at (4, 4).
                return new Rectangle((this.Height - 12) / 2, (this.Height - 12) / 2, 12, 12);
            }
        }

        /// <summary>
        /// Gets or sets the state of the check.
        /// </summary>
        /// <value>The state of the check.</value>
        public CheckState CheckState
        {
            get
            {
                return _CheckState;
            }
            // Setting the state does not repaint the box; callers must invalidate to show the
            // change.
            set
            {
                _CheckState = value;
            }
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="TransparentCheckBox"/> class.
        /// </summary>
        public TransparentCheckBox()
        {
            this.Size = new Size(100, 20);
        }

        /// <summary>
        /// Raises the resize event.
        /// </summary>
        /// <param name="e">Contain event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A 20x20 minimum keeps the box and its margins inside the control. Setting Height or
            // Width here raises another resize, which then passes these checks.
            if (Height < 20)
            {
                Height = 20;
            }

            if (Width < 20)
            {
                Width = 20;
            }

            Invalidate();
        }

        /// <summary>
        /// Raises the paint event.
        /// </summary>
        /// <param name="e">Contain event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Pen pen = new Pen(Color.Green);

            e.Graphics.FillRectangle(Brushes.White, CheckRect);
            pen.Width = 1;
            e.Graphics.DrawRectangle(pen, CheckRect);

            StringFormat sf = new StringFormat();
            sf.Alignment = sf.LineAlignment = StringAlignment.Center;

            if (_CheckState == CheckState.Checked)
            {
                pen.Width = 2;

                // The tick is drawn as two strokes. With CheckRect (4, 4, 12, 12) they run (5,10)
                // to (10,15) and (10,15) to (15,5).
                e.Graphics.DrawLine(pen, CheckRect.Left + 1, CheckRect.Top + CheckRect.Height / 2, CheckRect.Left + CheckRect.Height / 2, CheckRect.Top + CheckRect.Height - 1);
                e.Graphics.DrawLine(pen, CheckRect.Left + CheckRect.Height / 2, CheckRect.Top + CheckRect.Height - 1, CheckRect.Right - 1, CheckRect.Top + 1);
            }

            // The text area starts one pixel right of the box, and the StringFormat centres the
            // text in both directions.
            using (SolidBrush brush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(Text, Font, brush, new RectangleF(CheckRect.Right + 1, 0, Width - Height, Height), sf);
            pen.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// Raises the mouse down event.
        /// </summary>
        /// <param name="e">Contain event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press toggles between Checked and Unchecked.
            this._CheckState = this._CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            Invalidate();
        }
    }
}
