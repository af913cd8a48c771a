/*
 * Checks the SharpZIP helpers on temporary folders: zipping named files into an archive, unzipping
 * into another folder, flat or nested entries, the message for a missing archive, and a BZip round
 * trip for a string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenbeNia.Compress;
using Xunit;

public class CompressTests
{
    [Fact]
    public void ZipsFilesAndUnzipsThemIntoAnotherFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "tUser_2.txt"), "A001,张三");
        File.WriteAllText(Path.Combine(dir, "tStation_1.txt"), "S01,总部");

        // Files given by bare name are looked up in the folder argument; true deletes the sources
        // once zipped, as the next assertion checks.
        long size = SharpZIP.ZipMutiFiles(new List<string> { "tUser_2.txt", "tStation_1.txt" }, "baseData.zip", dir, true);
        Assert.True(size > 0);
        Assert.False(File.Exists(Path.Combine(dir, "tUser_2.txt")));

        // The output folder does not yet exist, and true deletes the archive after unpacking.
        var files = SharpZIP.UnZipMutiFile(Path.Combine(dir, "baseData.zip"), Path.Combine(dir, "out"), true);

        Assert.Equal(2, files.Count);
        Assert.Equal("A001,张三", File.ReadAllText(Path.Combine(dir, "out", "tUser_2.txt")));
        Assert.False(File.Exists(Path.Combine(dir, "baseData.zip")));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ZipsFilesGivenByFullPathIntoAFolderNotYetMade()
    {
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "tUser_2.txt"), "A001,张三");

        // Full paths work too, and the archive folder is created when missing; false keeps the
        // sources.
        long size = SharpZIP.ZipMutiFiles(new List<string> { Path.Combine(dir, "tUser_2.txt") }, "baseData.zip", Path.Combine(dir, "zip"), false);

        Assert.True(size > 0);
        var files = SharpZIP.UnZipMutiFile(Path.Combine(dir, "zip", "baseData.zip"), Path.Combine(dir, "out"), false);
        Assert.Equal("A001,张三", File.ReadAllText(Assert.Single(files)));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void UnzipsEntriesThatLieInSubfolders()
    {
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(Path.Combine(dir, "update.zip"))))
        {
            // A directory entry is written ahead of the file inside it, and both unzip methods
            // must recreate that folder instead of treating the entry as a file.
            zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("Resources/"));
            zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("Resources/beep.wav"));
            zip.Write(new byte[] { 1, 2, 3 }, 0, 3);
        }

        var files = SharpZIP.UnZipMutiFile(Path.Combine(dir, "update.zip"), Path.Combine(dir, "all"), false);
        SharpZIP.UnZipFile(Path.Combine(dir, "update.zip"), Path.Combine(dir, "one"));

        // The directory entry is not returned as a file: only the three-byte wave file comes back.
        Assert.Equal(3, new FileInfo(Assert.Single(files)).Length);
        Assert.Equal(3, new FileInfo(Path.Combine(dir, "one", "Resources", "beep.wav")).Length);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void UnzipOfAMissingArchiveSaysSo()
    {
        var ex = Assert.Throws<Exception>(() => SharpZIP.UnZipMutiFile("/nonexistent/baseData.zip", Path.GetTempPath(), false));
        // The refusal is a plain Exception with this message, not a file-not-found exception.
        Assert.Equal("要解压的文件不存在!", ex.Message);
    }

    [Fact]
    public void BZipStringRoundTripsChineseText()
    {
        var text = "A001<=>SP|POS01<=>02=>1234567890,网点\r\n";
        var packed = SharpZIP.BZipString(text);
        Assert.NotEqual(text, packed);
        Assert.Equal(text, SharpZIP.BZipUnString(packed));
    }
}
