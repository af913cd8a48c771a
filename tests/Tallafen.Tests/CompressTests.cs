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

        long size = SharpZIP.ZipMutiFiles(new List<string> { "tUser_2.txt", "tStation_1.txt" }, "baseData.zip", dir, true);
        Assert.True(size > 0);
        Assert.False(File.Exists(Path.Combine(dir, "tUser_2.txt")));

        var files = SharpZIP.UnZipMutiFile(Path.Combine(dir, "baseData.zip"), Path.Combine(dir, "out"), true);

        Assert.Equal(2, files.Count);
        Assert.Equal("A001,张三", File.ReadAllText(Path.Combine(dir, "out", "tUser_2.txt")));
        Assert.False(File.Exists(Path.Combine(dir, "baseData.zip")));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void UnzipOfAMissingArchiveSaysSo()
    {
        var ex = Assert.Throws<Exception>(() => SharpZIP.UnZipMutiFile("/nonexistent/baseData.zip", Path.GetTempPath(), false));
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
