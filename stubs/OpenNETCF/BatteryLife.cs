// Stand-in for OpenNETCF.Windows.Forms.BatteryLife off the device: a control that draws the
// battery level this machine reports (Linux's power_supply capacity; none: on the mains, full) as a
// bar with its percentage.
using System.Drawing;
using System.IO;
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
            const string capacity = "/sys/class/power_supply/BAT0/capacity";
            int level;
            percent = File.Exists(capacity) && int.TryParse(File.ReadAllText(capacity).Trim(), out level) ? level / 100f : 1;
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
