namespace ZenbeNia.Ord.Control.Transparent
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 透明父类.
    /// </summary>
    public class TransparentControl : Control
    {
        /// <summary>
        /// The transparent background.
        /// </summary>
        private bool transparentBackgound = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransparentControl"/> class.
        /// </summary>
        public TransparentControl()
        {
            this.ClientSize = new Size(100, 20);
            this.BackColor = Color.FromArgb(53, 57, 82);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// 提供透明.
        /// </summary>
        public bool TransparentBackground
        {
            get
            {
                return transparentBackgound;
            }

            set
            {
                transparentBackgound = value;
            }
        }

        /// <summary>
        /// Raises the paint background event.
        /// </summary>
        /// <param name="e">Contain event data.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base paints first, then a parent that implements IPaintControl repaints its own
            // background under this control. Any other parent leaves the plain BackColor.
            base.OnPaintBackground(e);
            if (transparentBackgound)
            {
                IPaintControl paint = Parent as IPaintControl;

                if (paint != null)
                {
                    // Location is in the parent's coordinates, which tells the parent which part
                    // of its surface sits under this control.
                    paint.InvokePaintBackground(e, Location);
                }
            }
        }
    }
}
