/*
 * Exercises two Tallafen.PlatForm helpers through files the tests write beside that library's
 * assembly. UpgradeSql.Upgrade hands script lines to a callback, and Upgrade reads versions from
 * upgrade.xml. Each test writes its file, calls the code and then deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tallafen.PlatForm;
using Xunit;

public class PlatFormTests
{
    // Tallafen.PlatForm reads its files beside its own assembly.
    static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(UpgradeSql).Assembly.CodeBase).LocalPath);

    [Fact]
    public void UpgradeSqlRunsTheLinesAfterTheNextVersionMarkerOnce()
    {
        var script = Path.Combine(Dir, "tallafen.sql");
        Directory.CreateDirectory(Path.Combine(Dir, "SqlscripteBackup"));
        // Any copy in SqlscripteBackup is removed first, so each run of the test starts from the
        // same state.
        File.Delete(Path.Combine(Dir, "SqlscripteBackup", "tallafen.sql"));
        File.WriteAllText(script, "--ver:1.0\ncreate table tOld (a int)\n--ver:1.1\ncreate table tNew (a int)\n\n-- note\n--ver:1.2\ninsert into tNew values (1)\n");
        var ran = new List<string>();

        // With current version 1.0, only the lines after the next marker (--ver:1.1) reach the
        // callback, and lines under later markers such as --ver:1.2 follow. The line under
        // --ver:1.0, the blank line and the "-- note" line are not passed on.
        UpgradeSql.Upgrade(1.0m, ran.Add);
        Assert.Equal(new[] { "create table tNew (a int)", "insert into tNew values (1)" }, ran);

        ran.Clear();
        // Calling again with the same version yields no lines, so the script runs only once.
        UpgradeSql.Upgrade(1.0m, ran.Add);
        Assert.Empty(ran);
        File.Delete(script);
    }

    [Fact]
    public void ReadsTheVersionsFromUpgradeXmlOrFallsBack()
    {
        var file = Path.Combine(Dir, "upgrade.xml");
        File.WriteAllText(file, "<Upgrade><Ver>3.11</Ver><OldVer>3.10</OldVer></Upgrade>");
        Assert.Equal("3.11", Upgrade.ReadVersion());
        Assert.Equal("3.10", Upgrade.ReadOldVersion());

        File.Delete(file);
        // Once upgrade.xml is gone, both readers return fixed defaults instead of throwing.
        Assert.Equal("x.x.x", Upgrade.ReadVersion());
        Assert.Equal("", Upgrade.ReadOldVersion());
    }
}
