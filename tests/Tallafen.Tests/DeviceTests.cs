/*
 * Drives the device layer without any screen: system setup, the scanner, GPRS and WIFI
 * connections, battery watching and the Bluetooth scale. Scanner and battery readings come from
 * the SP_SCANNER_FILE and SP_BATTERY_MV environment variables. Connections go to a loopback
 * listener and post their messages to an Inbox window. The Bluetooth tests start the scale program
 * and read its first output line before opening the connection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ZenbeNia.Device.Battery;
using ZenbeNia.Device.Core;
using ZenbeNia.Device.Net;
using ZenbeNia.Device.Scan;
using ZenbeNia.Device.Wireless;
using Xunit;

public class DeviceTests
{
    /// <summary>
    /// Its handle is given to a connection as MsgHandler, and each message it receives is stored as
    /// {Msg, WParam, LParam}, so Got[0][0] is the code of the first message.
    /// </summary>
    class Inbox : Microsoft.WindowsCE.Forms.MessageWindow
    {
        public readonly System.Collections.Generic.List<int[]> Got = new System.Collections.Generic.List<int[]>();
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            Got.Add(new[] { m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32() });
        }
    }

    static TcpListener Server()
    {
        // Port 0 lets the system pick a free port, which the tests read back through
        // LocalEndpoint.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        return server;
    }

    [Fact]
    public void SysInitialisesAndReadsTheSerialNumberAndSetsTheTime()
    {
        Assert.Equal(0, Sys.Initilize());
        Assert.True(Sys.ValidSolviraPDA());
        Assert.Equal(File.ReadAllText("/etc/machine-id").Trim(), Sys.SerialNumber());
        Assert.True(Sys.SetSystemTime(DateTime.Now));
        Sys.Deinitilize();
    }

    [Fact]
    public void ScanReturnsTheNextBarcodeThenNothingWhenNoneIsRead()
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "A123456789\n");
        Environment.SetEnvironmentVariable("SP_SCANNER_FILE", file);
        Scanner.Initilize();

        // The file holds one line, so the first scan returns it without the newline and the second
        // scan returns an empty string.
        Assert.Equal("A123456789", Scanner.StartScan(ScanType.Any));
        Assert.Equal("", Scanner.StartScan(ScanType.ScanEmptySound));
        Scanner.Deinitilize();
        // The screens' own sounds come from the waves in the device assembly.
        ZenbeNia.Device.SoundPlay.Play(ZenbeNia.Device.SoundType.ScanError);
    }

    [Fact]
    public void MobileConnectSendsConnectedWithTheSignalLevel()
    {
        var server = Server();
        var inbox = new Inbox();
        var net = NetFactory.CreateNet(NetworkType.GPRS);
        Assert.IsType<Mobile>(net);
        net.IP = "127.0.0.1";
        net.Port = ((IPEndPoint)server.LocalEndpoint).Port;
        net.MsgHandler = inbox.Hwnd;

        net.Connect();

        // The first message is expected to carry code 1106, WParam 0 and the High signal level as
        // LParam.
        Assert.Equal(new[] { 1106, 0, (int)SemaphoreType.High }, inbox.Got[0]);
        net.MsgHandler = IntPtr.Zero;
        server.Stop();
    }

    [Fact]
    public void WifiConnectsAgainFromAnotherThreadAfterADisconnect()
    {
        var server = Server();
        var inbox = new Inbox();
        var net = NetFactory.CreateNet(NetworkType.WIFI);
        net.IP = "127.0.0.1";
        net.Port = ((IPEndPoint)server.LocalEndpoint).Port;
        net.MsgHandler = inbox.Hwnd;

        net.Connect();
        net.ReStart();
        net.DisConnect();
        ThreadPool.QueueUserWorkItem(_ => net.ConnectAsync());
        Ui.Until(() => inbox.Got.Count >= 4);

        // The codes are expected in the order of the calls Connect, ReStart, DisConnect and the
        // pool-thread ConnectAsync, and the last message carries -101 as its LParam.
        Assert.Equal(new[] { 1106, 1107, 1108, 1106 }, inbox.Got.ConvertAll(m => m[0]).ToArray());
        Assert.Equal(-101, inbox.Got[3][2]);
        net.MsgHandler = IntPtr.Zero;
        server.Stop();
    }

    [Fact]
    public void NetworkDestoryWhileDialingStillHangsUp()
    {
        NetFactory.CreateNet(NetworkType.WIFI).DisConnect();
        var net = new NetworkUtility(false, "") { CanPing = false };
        int hangups = 0;
        net.OnDisonnected += (msg, signal) => hangups++;

        net.ConnectAsync();
        Ui.Until(() => net.IsRunning);
        // Destory is called while the connection is running; exactly one OnDisonnected must
        // follow, and IsConnected must end false.
        net.Destory();
        Ui.Until(() => hangups > 0);

        Assert.Equal(1, hangups);
        Assert.False(net.IsConnected);
    }

    [Fact]
    public void BatteryWatchReportsLevelsOnBatteryAndWarnsOnceWhenLow()
    {
        var changes = new System.Collections.Generic.List<Tuple<BatvalueEnum, PowerStatus>>();
        int warnings = 0;
        var battery = new BatteryUtility(50);
        battery.BatteryChanged += (v, p) => { lock (changes) changes.Add(Tuple.Create(v, p)); };
        battery.LowBattery += (v, p) => { Assert.Equal(BatvalueEnum.xLow, v); Interlocked.Increment(ref warnings); };

        // 3700 mV is expected to report Low and 3600 mV xLow, both on battery. At least two more
        // reports follow the first xLow, yet LowBattery must fire only once.
        Environment.SetEnvironmentVariable("SP_BATTERY_MV", "3700");
        battery.StartWatch();
        Ui.Until(() => changes.Count >= 1);
        Environment.SetEnvironmentVariable("SP_BATTERY_MV", "3600");
        Ui.Until(() => changes.Count >= 4);
        battery.StopWatch();
        // Clearing the variable keeps this voltage out of later readings in the same process.
        Environment.SetEnvironmentVariable("SP_BATTERY_MV", null);

        Assert.Equal(Tuple.Create(BatvalueEnum.Low, PowerStatus.Battery), changes[0]);
        Assert.Equal(Tuple.Create(BatvalueEnum.xLow, PowerStatus.Battery), changes[1]);
        Assert.Equal(1, warnings);
    }

    static Process Scale()
    {
        // The scale program lives beside the device assembly, and its output is redirected so the
        // tests can read the frame line it prints first.
        var bin = Path.GetDirectoryName(new Uri(typeof(Bluetooth).Assembly.CodeBase).LocalPath);
        return Process.Start(new ProcessStartInfo(Path.Combine(bin, "scale"), "SHYH 1.25 9 100")
        {
            UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Environment.CurrentDirectory
        });
    }

    [Fact]
    public void BluetoothReadsAFrameFromTheScale()
    {
        using (var scale = Scale())
        {
            // ReadLine blocks until the scale has printed, so the connection opens only after the
            // scale is up; a weight of 1.25 appears as =+01.25.
            Assert.Equal("com9: SHYH =+01.25", scale.StandardOutput.ReadLine());
            string text = null;
            var bt = new Bluetooth();
            bt.DataReceived += (ok, msg) => { if (ok) text = msg; };
            bt.Open();
            Ui.Until(() => text != null);
            bt.Close();
            scale.Kill();

            Assert.Contains("=+01.25", text);
        }
    }

    [Fact]
    public void BluetoothClosesAfterDataCameForAClosedForm()
    {
        using (var scale = Scale())
        {
            scale.StandardOutput.ReadLine();
            var form = new System.Windows.Forms.Form();
            form.Dispose();
            var bt = new Bluetooth();
            bt.ShowControl(form);
            bt.DataReceived += (ok, msg) => { };
            bt.Open();
            Thread.Sleep(1000);
            // Close runs on a background thread, so a Close that never returns fails the 5-second
            // Join instead of keeping the run alive.
            var close = new Thread(bt.Close) { IsBackground = true };
            close.Start();
            bool closed = close.Join(5000);
            scale.Kill();

            Assert.True(closed);
        }
    }
}
