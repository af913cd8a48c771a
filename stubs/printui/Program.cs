// Stand-in for the handheld's Bluetooth and printer settings tool, printui.exe, which the program
// starts hidden at login ("/hide") and shown for the Bluetooth test. There is no Bluetooth stack to
// set here: shown, it is a window that names the scale's serial port and closes.
using System;
using System.Drawing;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        if (Array.IndexOf(args, "/hide") >= 0)
            return;
        var form = new Form { Text = "蓝牙设置", ClientSize = new Size(240, 120), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
        var port = Environment.GetEnvironmentVariable("SP_BTH_COM");
        form.Controls.Add(new Label { Text = "蓝牙电子秤串口: com" + (string.IsNullOrEmpty(port) || port == "-1" ? "9" : port), Location = new Point(8, 16), Size = new Size(224, 24) });
        var close = new Button { Text = "关闭", Location = new Point(84, 70), Size = new Size(72, 28) };
        close.Click += delegate { form.Close(); };
        form.Controls.Add(close);
        form.AcceptButton = close;
        Application.Run(form);
    }
}
