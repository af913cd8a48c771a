/*
 * Runs the updater executable as a separate mono process in a throwaway program folder with the
 * arguments check, uiupgrade or uiapply, then inspects the files it leaves. The constructor
 * publishes version 1.1 (a readme and a 60000-byte random file) on a fresh ServerStandIn. It also
 * writes an upgrade.xml at 1.0 that names that server, enterprise TALLAFEN and started.sh as the
 * program to start. Downloads land in __Update, with update.have and update.success as markers,
 * and uiapply moves them into the folder. The zip helper and the settings form are called in the
 * test process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenbeNia.UpdateModule.Configure;

// Upgrade V3.11.exe run as the main program runs it, in a program folder of its own, against the
// update service of the server stand-in, which holds version 1.1 of enterprise TALLAFEN.
public class UpdaterTests : IDisposable
{
    readonly ServerStandIn server = new ServerStandIn();
    readonly string app = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    readonly string update;

    public UpdaterTests()
    {
        update = Path.Combine(server.Folder, "update", "TALLAFEN", "1.1");
        Directory.CreateDirectory(update);
        File.WriteAllText(Path.Combine(update, "readme.txt"), "1.1");
        // Seeded with 1 so the file's content is the same each run; it is compared by MD5 after
        // download.
        var big = new byte[60000];
        new Random(1).NextBytes(big);
        File.WriteAllBytes(Path.Combine(update, "big.bin"), big);

        Directory.CreateDirectory(app);
        foreach (var file in Directory.GetFiles(ServerStandIn.Bin, "*.dll"))
            File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
        File.Copy(Path.Combine(ServerStandIn.Bin, "Upgrade V3.11.exe"), Path.Combine(app, "Upgrade V3.11.exe"));
        File.WriteAllText(Path.Combine(app, "readme.txt"), "1.0");
        File.WriteAllText(Path.Combine(app, "started.sh"), "#!/bin/sh\necho started > started.txt\n");
        Process.Start("chmod", "+x \"" + Path.Combine(app, "started.sh") + "\"").WaitForExit();
        File.WriteAllText(Path.Combine(app, "upgrade.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Upgrade><Ver>1.0</Ver><OldVer>1.0</OldVer><Url>"
            + server.Url + "</Url><EnterpriseID>TALLAFEN</EnterpriseID><IsRequest>False</IsRequest><Appfile>started.sh</Appfile></Upgrade>");
    }

    public void Dispose()
    {
        server.Dispose();
        Directory.Delete(app, true);
    }

    string At(params string[] path)
    {
        // Joins any number of path parts under the program folder, for example At("__Update",
        // "readme.txt").
        return Path.Combine(app, Path.Combine(path));
    }

    static string Md5(string file)
    {
        // MD5 in Base64 is used only to compare two files' contents.
        using (var md5 = MD5.Create())
            return Convert.ToBase64String(md5.ComputeHash(File.ReadAllBytes(file)));
    }

    Process Run(string argument)
    {
        // The updater's path is quoted because its file name contains a space.
        return Process.Start(new ProcessStartInfo("mono", "\"" + At("Upgrade V3.11.exe") + "\" " + argument) { WorkingDirectory = app, UseShellExecute = false });
    }

    // The download ends in a message box; the test takes update.success as the end and closes it.
    void Upgrade()
    {
        // Polls up to 300 times at 100 ms and kills the updater whether or not the marker
        // appeared, leaving the outcome to the assertions.
        var updater = Run("uiupgrade");
        for (int i = 0; i < 300 && !File.Exists(At("__Update", "update.success")); i++)
            Thread.Sleep(100);
        updater.Kill();
        updater.WaitForExit();
    }

    [Fact]
    public void CheckMarksANewerVersionOnly()
    {
        // With 1.1 on the server and 1.0 locally, check writes update.have; once Ver is raised to
        // 1.1, it writes none.
        Assert.True(Run("check").WaitForExit(30000));
        Assert.True(File.Exists(At("__Update", "update.have")));

        File.Delete(At("__Update", "update.have"));
        File.WriteAllText(At("upgrade.xml"), File.ReadAllText(At("upgrade.xml")).Replace("<Ver>1.0</Ver>", "<Ver>1.1</Ver>"));
        Assert.True(Run("check").WaitForExit(30000));
        Assert.False(File.Exists(At("__Update", "update.have")));
    }

    [Fact]
    public void UiUpgradeDownloadsTheNewOrChangedFiles()
    {
        // With no IsRequest setting the update goes on without a prompt.
        File.WriteAllText(At("upgrade.xml"), File.ReadAllText(At("upgrade.xml")).Replace("<IsRequest>False</IsRequest>", ""));
        Upgrade();

        Assert.Equal(Md5(Path.Combine(update, "big.bin")), Md5(At("__Update", "big.bin")));
        Assert.Equal("1.1", File.ReadAllText(At("__Update", "readme.txt")));
        Assert.Contains("<Ver>1.1</Ver>", File.ReadAllText(At("__Update", "__downinfo.tmp")));
    }

    [Fact]
    public void AResumedFileThatFailsMd5IsDownloadedAgainWhole()
    {
        // check is run first, which creates __Update for the partial file.
        Assert.True(Run("check").WaitForExit(30000));
        // A 1000-byte big.bin.sp of zeros does not match the server's file, so after the upgrade
        // big.bin must still match by MD5 and the .sp file must be gone.
        File.WriteAllBytes(At("__Update", "big.bin.sp"), new byte[1000]);

        Upgrade();

        Assert.Equal(Md5(Path.Combine(update, "big.bin")), Md5(At("__Update", "big.bin")));
        Assert.False(File.Exists(At("__Update", "big.bin.sp")));
    }

    [Fact]
    public void UiApplyReplacesTheFilesRecordsTheVersionAndStartsTheProgram()
    {
        Directory.CreateDirectory(At("__Update"));
        File.WriteAllText(At("__Update", "readme.txt"), "1.1");
        // Builds the package with SharpZipLib: one file at the root, a folder entry, and an empty
        // file inside that folder.
        using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(At("__Update", "pack.spzip"))))
        {
            zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("inner.txt"));
            var text = System.Text.Encoding.UTF8.GetBytes("packed");
            zip.Write(text, 0, text.Length);
            zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("sub/"));
            zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("sub/deep.txt"));
        }
        // __downinfo.tmp carries the version to record, with OldVer 1, and update.success marks
        // the download complete, as uiupgrade leaves them.
        File.WriteAllText(At("__Update", "__downinfo.tmp"), "<Download><Ver>1.1</Ver><OldVer>1</OldVer><EnterpriseID>TALLAFEN</EnterpriseID></Download>");
        File.Create(At("__Update", "update.success")).Close();

        Assert.True(Run("uiapply").WaitForExit(30000));

        // The package is unpacked into the program folder and readme.txt replaced; afterwards
        // neither __Update nor __Bak is left.
        Assert.Equal("1.1", File.ReadAllText(At("readme.txt")));
        Assert.Equal("packed", File.ReadAllText(At("inner.txt")));
        Assert.Contains("<Ver>1.1</Ver>", File.ReadAllText(At("upgrade.xml")));
        Assert.Contains("<OldVer>1</OldVer>", File.ReadAllText(At("upgrade.xml")));
        Assert.False(Directory.Exists(At("__Update")) || Directory.Exists(At("__Bak")));
        // started.sh may run after the updater exits, so its output is polled for up to five
        // seconds.
        for (int i = 0; i < 50 && !File.Exists(At("started.txt")); i++)
            Thread.Sleep(100);
        Assert.True(File.Exists(At("started.txt")));
    }

    // The update fails on a package that is no zip, before anything is backed up, or on an old
    // version that is no number, once the files are replaced: either way the old files are kept.
    [Theory]
    [InlineData("no zip", "1")]
    [InlineData(null, "x")]
    public void AFailedApplyKeepsTheOldFiles(string package, string oldVer)
    {
        Directory.CreateDirectory(At("__Update"));
        File.WriteAllText(At("__Update", "readme.txt"), "1.1");
        if (package != null)
            File.WriteAllText(At("__Update", "pack.spzip"), package);
        File.WriteAllText(At("__Update", "__downinfo.tmp"), "<Download><Ver>1.1</Ver><OldVer>" + oldVer + "</OldVer><EnterpriseID>TALLAFEN</EnterpriseID></Download>");
        File.Create(At("__Update", "update.success")).Close();

        var apply = Run("uiapply");
        Assert.True(apply.WaitForExit(30000));

        // Exit code 0 even though the apply failed; readme.txt and upgrade.xml still at 1.0, with
        // no working folder left, show the old files were kept.
        Assert.Equal(0, apply.ExitCode);
        Assert.Equal("1.0", File.ReadAllText(At("readme.txt")));
        Assert.Contains("<Ver>1.0</Ver>", File.ReadAllText(At("upgrade.xml")));
        Assert.False(Directory.Exists(At("__Update")) || Directory.Exists(At("__Bak")));
    }

    [Fact]
    public void FilesAreZippedFromTheirOwnFolder()
    {
        Directory.CreateDirectory(At("zip"));
        // Zips readme.txt into zip/pack.zip and unzips it into out, where it lands at the top
        // level without the folder it came from.
        ZenbeNia.UpdateModule.Logic.SharpZIP.ZipMutiFiles(new System.Collections.Generic.List<string> { At("readme.txt") }, "pack.zip", At("zip"), false);
        ZenbeNia.UpdateModule.Logic.SharpZIP.UnZipMutiFile(At("zip", "pack.zip"), At("out"), true);
        Assert.Equal("1.0", File.ReadAllText(At("out", "readme.txt")));
    }

    [Fact]
    public void ConfigureSavesTheSettingsOnEnter()
    {
        // The form edits the upgrade.xml beside the updater's assembly, here the tests' folder.
        var file = Path.Combine(ServerStandIn.Bin, "upgrade.xml");
        // The test folder's upgrade.xml is replaced with the program folder's copy and deleted
        // afterwards, so ReadConfig starts from known values.
        File.Copy(At("upgrade.xml"), file, true);
        try
        {
            var form = new FrmConfigure();
            form.Show();
            form.Controls["txt_URL"].Text = "http://127.0.0.1:1/";
            form.Controls["txt_EID"].Text = "E2";
            // The "saved" box is closed as soon as it shows.
            var close = new System.Windows.Forms.Timer { Interval = 200 };
            // Every 200 ms each open form except the settings form is closed; the list is copied
            // first because closing forms changes Application.OpenForms.
            close.Tick += (s, e) => { foreach (Form open in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms))) if (open != form) open.Close(); };
            close.Start();
            // Enter through OnKeyDown saves and closes the form; the box it shows runs a modal
            // loop in which the close timer keeps ticking.
            typeof(Form).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(Keys.Enter) });
            close.Stop();

            Assert.True(form.IsDisposed);
            // Url and EnterpriseID take the typed values, while Appfile and Ver keep those of the
            // copied file.
            Assert.Equal("http://127.0.0.1:1/", ReadConfig.GetValue("Url"));
            Assert.Equal("E2", ReadConfig.GetValue("EnterpriseID"));
            Assert.Equal("started.sh", ReadConfig.GetValue("Appfile"));
            Assert.Equal("1.0", ReadConfig.GetValue("Ver"));
        }
        finally
        {
            File.Delete(file);
        }
    }
}
