// Stand-in for OpenNETCF.Windows.Forms.BatteryLife off the device: a control that draws the
// battery level this machine reports (SystemInformation.PowerStatus) as a bar with its percentage.
using System.Drawing;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
    public class BatteryLife : Control
    {
        float percent;

        public BatteryLife()
        {
            UpdateBatteryLife();
        }

        public Color BorderColor { get; set; } = Color.Black;
        public Color PercentageBarColor { get; set; } = Color.Green;

        public void UpdateBatteryLife()
        {
            float reported = SystemInformation.PowerStatus.BatteryLifePercent;
            percent = reported >= 0 && reported <= 1 ? reported : 1;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var bar = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var fill = new SolidBrush(PercentageBarColor))
                e.Graphics.FillRectangle(fill, 1, 1, (int)((Width - 2) * percent), Height - 2);
            using (var border = new Pen(BorderColor))
                e.Graphics.DrawRectangle(border, bar);
            TextRenderer.DrawText(e.Graphics, (int)(percent * 100) + "%", Font, bar, ForeColor);
            base.OnPaint(e);
        }
    }
}
