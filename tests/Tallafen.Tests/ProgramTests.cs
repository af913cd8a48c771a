/*
 * Starts the Tallafen login screen in the test process against a fresh ServerStandIn and a rebuilt
 * local database, then drives it through Ui to check login, offline login, settings, exit and the
 * updater handoff. The constructor rebuilds the schema, points the shipped settings at the server,
 * sets a device serial as POS ID and downloads the base tables before showing FrmLogin. Dispose
 * fails the test if any Ui step threw, then closes the login screen and stops the server.
 * ScreenTests reuses all of this by holding an instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tallafen;
using Tallafen.Bll;
using Tallafen.Config;
using Tallafen.Entity;
using Xunit;
using ZenbeNia.Ord.Control;
using ZenbeNia.Ord.Utility;

// The program as Program.Main starts it: FrmLogin under Xvfb, with the shipped settings pointed at
// the server stand-in and the base data downloaded from it, as the data download screen does.
public class ProgramTests : IDisposable
{
    /// <summary>
    /// Static so that every test uses the folder where the program's database and settings files
    /// sit.
    /// </summary>
    static readonly string bin = ServerStandIn.Bin;
    internal readonly ServerStandIn server = new ServerStandIn();
    internal readonly FrmLogin login;
    internal readonly Ui ui = new Ui();

    public ProgramTests()
    {
        // The connection is closed before tallafen.sdf is deleted, and then the schema is rebuilt
        // into an empty database.
        Dalyer.SqlCE.Close();
        File.Delete(Path.Combine(bin, "tallafen.sdf"));
        DataTests.Schema(Dalyer.SqlCE);
        File.Copy(Path.Combine(bin, "shipped", "upgrade.xml"), Path.Combine(bin, "upgrade.xml"), true);
        File.WriteAllText(Path.Combine(bin, "ConfigParam.xml"), File.ReadAllText(Path.Combine(bin, "shipped", "ConfigParam.xml")).Replace("http://127.0.0.1:8080", server.Url.TrimEnd('/')));
        ConfigLogic.Initialize(new ConfigParam());
        ConfigLogic.Instance.GetParams<ConfigParam>().POSID = ZenbeNia.Device.Core.Sys.SerialNumber();
        // RefreshURL comes after Initialize and the POSID so that DataTransfer uses the rewritten
        // settings.
        DataTransfer.Instance.RefreshURL();
        Tallafen.Device.PDA.SetNetworkType(ZenbeNia.Device.Net.NetworkType.GPRS);
        GlobalParam.TUser = new tUser { sUserID = "A001", sPwd = "123" };
        // TUser is set before the download so it runs as A001, and the tUser rows it brings let
        // A001/123 log in later.
        DataTransfer.Instance.DataDownload(new List<string> { "tUser", "tStation", "tClass", "tProblem", "tTraffic", "tReserve", "tStayType" }, null);

        login = new FrmLogin();
        // The Program type is looked up by name in the program's assembly, so its static Login
        // field is set through reflection.
        typeof(FrmLogin).Assembly.GetType("Tallafen.Program").GetField("Login").SetValue(null, login);
        login.Show();
        // Waits, at most the ten seconds of Ui.Until, until the form has loaded far enough to fill
        // its version label.
        Ui.Until(() => Find("lblVersion").Text.Length > 0);
    }

    public void Dispose()
    {
        ui.Dispose();
        // An exception thrown inside any queued step fails the test here, after the timer has been
        // stopped.
        Assert.Empty(ui.Errors);
        // A test may already have closed the login form, as the exit test does.
        if (!login.IsDisposed)
            login.Close();
        Ui.Until(() => login.IsDisposed);
        server.Dispose();
    }

    internal static string Text(string key)
    {
        return new System.Resources.ResourceManager("Tallafen.Properties.Resources", typeof(FrmLogin).Assembly).GetString(key);
    }

    Control Find(string name)
    {
        return Ui.Find<Control>(login, name);
    }

    void LogIn(string user, string password)
    {
        Find("txtUser").Text = user;
        Find("txtPwd").Text = password;
        // Calls the private click handler directly with a null sender; the Ui timer closes any
        // message box it raises.
        login.GetType().GetMethod("btnLogin_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, new object[] { null, EventArgs.Empty });
    }

    [Fact]
    public void LoginScreenShowsTheVersionAndTheBatteryReachesIt()
    {
        Assert.Equal("1.0", Find("lblVersion").Text);
        // The battery value arrives on its own later, so the test waits for it before checking.
        Ui.Until(() => GlobalParam.batValue > 0);
        Assert.True(GlobalParam.batValue > 0);
    }

    [Fact]
    public void LoginRefusesAWrongPasswordAndAnEmptyUser()
    {
        LogIn("A001", "999");
        LogIn("", "123");
        // Boxes are recorded only on timer ticks, so the test waits until both refusals have been
        // closed and recorded.
        Ui.Until(() => ui.Boxes.Count == 2);

        Assert.Equal(new[] { Text("MsgLoginError"), Text("UserEmpty") }, ui.Boxes);
        Assert.DoesNotContain(typeof(FrmMenu), ui.Seen);
    }

    [Fact]
    public void AUserLogsInToTheMenuAndLogsOutBackToLogin()
    {
        // The queued step closes the menu with Escape; the assertions follow LogIn directly, so
        // they rely on the menu being closed by then.
        ui.On<FrmMenu>(menu => Ui.Key(menu, Keys.Escape));

        LogIn("A001", "123");

        Assert.Contains(typeof(FrmMenu), ui.Seen);
        Assert.Empty(ui.Boxes);
        Assert.Equal("张三", GlobalParam.TUser.sUserName);
        Assert.Equal("A001", ConfigLogic.Instance.GetParams<ConfigParam>().UserID);
        Assert.False(login.IsDisposed);
    }

    [Fact]
    public void OfflineLoginAsksForTheTimeAndCancellingItGoesBack()
    {
        ((RadioButton)Find("rbNetno")).Checked = true;
        // With the offline button checked, login asks for the time first, and Escape on FrmTime
        // cancels it.
        ui.On<FrmTime>(time => Ui.Key(time, Keys.Escape));

        LogIn("A001", "123");

        Assert.Contains(typeof(FrmTime), ui.Seen);
        Assert.DoesNotContain(typeof(FrmMenu), ui.Seen);
        // Cancelling leaves the private isSetTime flag false and restores the default cursor.
        Assert.False((bool)typeof(FrmLogin).GetField("isSetTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login));
        Assert.Equal(Cursors.Default, Cursor.Current);
    }

    [Fact]
    public void F4OpensEachSettingsScreenAndItSaves()
    {
        // Steps run in queue order, each waiting for its screen type on top, and F1 to F4 on the
        // config menu open the web, upload, password and time screens in turn. Upload interval 4
        // is refused with the five-minute-minimum box and 6 is saved. Passwords 9 and 8 are
        // refused with Pwd2Fail, and 9 and 9 are saved.
        ui.On<FrmConfigMenu>(menu => Ui.Key(menu, Keys.F1))
          .On<FrmWeb>(web => { Ui.Find<Control>(web, "txtURL").Text = "http://127.0.0.1:1"; Ui.Key(web, Keys.F4); Ui.Key(web, Keys.Escape); })
          .On<FrmConfigMenu>(menu => Ui.Key(menu, Keys.F2))
          .On<FrmUpSeting>(up => { Ui.Find<Control>(up, "txtTime").Text = "4"; Ui.Key(up, Keys.F4); Ui.Find<Control>(up, "txtTime").Text = "6"; Ui.Key(up, Keys.F4); Ui.Key(up, Keys.Escape); })
          .On<FrmConfigMenu>(menu => Ui.Key(menu, Keys.F3))
          .On<FrmChangePwd>(pwd => { Ui.Find<Control>(pwd, "txtP1").Text = "9"; Ui.Find<Control>(pwd, "txtP2").Text = "8"; Ui.Key(pwd, Keys.F3); Ui.Find<Control>(pwd, "txtP2").Text = "9"; Ui.Key(pwd, Keys.F3); Ui.Key(pwd, Keys.Escape); })
          .On<FrmConfigMenu>(menu => Ui.Key(menu, Keys.F4))
          .On<FrmTime>(time => Ui.Key(time, Keys.Enter))
          .On<FrmConfigMenu>(menu => Ui.Key(menu, Keys.Escape));
        Find("txtUser").Text = "A001";
        Find("txtPwd").Text = "123";

        // F4 opens FrmConfigMenu modally, so this call returns only after the queued steps have
        // closed it.
        Ui.Key(login, Keys.F4);

        // Zero pending steps shows that each queued step found its screen.
        Assert.Equal(0, ui.Pending);
        var saved = File.ReadAllText(Path.Combine(bin, "ConfigParam.xml"));
        Assert.Contains("<WebservicesURL>http://127.0.0.1:1</WebservicesURL>", saved);
        Assert.Contains("<UpInterval>6</UpInterval>", saved);
        Assert.Contains("<Password>9</Password>", saved);
        Assert.Contains("上传间隔时间最小为5分钟!", ui.Boxes);
        Assert.Contains(Text("Pwd2Fail"), ui.Boxes);
    }

    [Fact]
    public void ExitIsBehindTheConfigPassword()
    {
        // The config password and FrmValid's password are both set to 9, so the exit prompt
        // accepts 9.
        ConfigLogic.Instance.GetParams<ConfigParam>().Password = "9";
        FrmValid.GetInstance(Text("TipConfPwd")).SetPassword("9");
        // The first try with 1 is refused with one box, and the second with 9 lets the exit close
        // the login form.
        ui.On<FrmValid>(valid => { Ui.Find<Control>(valid, "txtPwd").Text = "1"; Ui.Key(valid, Keys.Enter); })
          .On<FrmValid>(valid => { Ui.Find<Control>(valid, "txtPwd").Text = "9"; Ui.Key(valid, Keys.Enter); });

        Ui.Key(login, Keys.Escape);
        Ui.Until(() => login.IsDisposed);

        Assert.Equal(new[] { "密码错误!" }, ui.Boxes);
        Assert.True(login.IsDisposed);
    }

    [Fact]
    public void StartHandsOverToTheUpdaterWhenAnUpdateWaits()
    {
        // The program folder is built inside server.Folder, so it is deleted along with it in the
        // server's Dispose.
        var app = Path.Combine(server.Folder, "app");
        Directory.CreateDirectory(Path.Combine(app, "__Update"));
        foreach (var file in Directory.GetFiles(bin, "*.dll"))
            File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
        foreach (var file in new[] { "Tallafen.exe", "Upgrade V3.11.exe", "ClientTableSchema.cfg" })
            File.Copy(Path.Combine(bin, file), Path.Combine(app, file));
        // Each Tallafen.exe in the shipped upgrade.xml becomes started.sh, so what is launched
        // after the update writes started.txt instead of starting the program again.
        File.WriteAllText(Path.Combine(app, "upgrade.xml"), File.ReadAllText(Path.Combine(bin, "shipped", "upgrade.xml")).Replace("Tallafen.exe", "started.sh"));
        File.WriteAllText(Path.Combine(app, "started.sh"), "#!/bin/sh\necho started > started.txt\n");
        Process.Start("chmod", "+x \"" + Path.Combine(app, "started.sh") + "\"").WaitForExit();
        // Sets up a finished download in __Update: a new readme, download info with version 1.1,
        // and update.success to mark it complete.
        File.WriteAllText(Path.Combine(app, "__Update", "readme.txt"), "1.1");
        File.WriteAllText(Path.Combine(app, "__Update", "__downinfo.tmp"), "<Download><Ver>1.1</Ver><OldVer>1</OldVer><EnterpriseID>TALLAFEN</EnterpriseID></Download>");
        File.Create(Path.Combine(app, "__Update", "update.success")).Close();

        var program = Process.Start(new ProcessStartInfo("mono", "Tallafen.exe") { WorkingDirectory = app, UseShellExecute = false });

        // The program exits after handing over, and the script may run later, so started.txt is
        // polled for up to thirty seconds (300 × 100 ms).
        Assert.True(program.WaitForExit(30000));
        for (int i = 0; i < 300 && !File.Exists(Path.Combine(app, "started.txt")); i++)
            Thread.Sleep(100);
        // readme.txt holding 1.1 shows the file from __Update replaced the old one.
        Assert.Equal("1.1", File.ReadAllText(Path.Combine(app, "readme.txt")));
        Assert.True(File.Exists(Path.Combine(app, "started.txt")));
    }
}
