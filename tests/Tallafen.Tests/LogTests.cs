/*
 * Checks that ZenbeNia.Log.WriteLog appends a line ending in the message and the exception's text
 * to that day's file under Log/yyyy.MM beside its assembly, and that 400 parallel calls complete
 * without throwing.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

public class LogTests
{
    [Fact]
    public void WritesADatedLineUnderTheProgramsLogFolderByMonth()
    {
        var dir = Path.GetDirectoryName(new Uri(typeof(ZenbeNia.Log).Assembly.CodeBase).LocalPath);
        var file = Path.Combine(dir, "Log", DateTime.Now.ToString("yyyy.MM"), DateTime.Now.ToString("yyyy-MM-dd") + ".txt");

        ZenbeNia.Log.WriteLog("上传失败!", new Exception("断网"));

        var lines = File.ReadAllLines(file);
        Assert.EndsWith("-->上传失败!-->System.Exception: 断网", lines[lines.Length - 1]);
    }

    [Fact]
    public void ThreadsLoggingAtOnceAllWrite()
    {
        // The upload thread logs while the screens do.
        Parallel.For(0, 400, i => ZenbeNia.Log.WriteLog("并发", i));
    }
}
