/*
 * Runs Server.exe under mono as a child process for one test, serving a temporary copy of
 * ServerData/data on a loopback port. The constructor copies the data, picks a port, starts the
 * process and waits until it accepts connections, and Dispose kills it and deletes the copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// The server stand-in, started on a free port with a fresh copy of its data folder.
public sealed class ServerStandIn : IDisposable
{
    public static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(ServerStandIn).Assembly.CodeBase).LocalPath);
    public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    public readonly string Url;
    readonly Process process;

    public ServerStandIn()
    {
        Directory.CreateDirectory(Path.Combine(Folder, "data"));
        foreach (var file in Directory.GetFiles(Path.Combine(Bin, "ServerData", "data")))
            File.Copy(file, Path.Combine(Folder, "data", Path.GetFileName(file)));
        // Port 0 lets the system choose a free port, which is released again so Server.exe can
        // bind it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(Bin, "Server.exe"), port, Folder)) { UseShellExecute = false, RedirectStandardOutput = true });
        // Tries to connect up to 100 times, 100 ms apart, about ten seconds, and returns after
        // that even if the server never answered.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                break;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        // Waiting for exit before deleting ensures the process no longer uses files in Folder.
        process.Kill();
        process.WaitForExit();
        Directory.Delete(Folder, true);
    }
}
