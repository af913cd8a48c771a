/*
 * Opens the scanning, query, delete and control-menu screens of a logged-in program and drives
 * each through queued Ui steps. The steps set its controls and call its private handlers, and the
 * test then checks tRecordList and the message box texts. Each test builds its own ProgramTests,
 * so database, settings and server are new per test and torn down in Dispose. Open shows a form
 * modally, so it returns only after a step presses Escape. Kill searches /proc to end programs
 * that a screen started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Tallafen;
using Tallafen.Bll;
using Tallafen.Bll.Employee;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Xunit;
using static Ui;

// The scan, query and delete screens, opened as the menu opens them, for the user A001 logged in on
// the started program (ProgramTests' start), driven through their own handlers.
public class ScreenTests : IDisposable
{
    /// <summary>
    /// The Ui of this ProgramTests is shared below, so the steps queued here run on the same timer.
    /// </summary>
    readonly ProgramTests started = new ProgramTests();
    readonly Ui ui;

    public ScreenTests()
    {
        ui = started.ui;
        // Logs A001 in through the business layer rather than the login screen, and fails at once
        // if the downloaded credentials are refused.
        Assert.True(Login.Valid("A001", "123"));
    }

    public void Dispose()
    {
        started.Dispose();
    }

    static void Open(Form form)
    {
        // ShowDialog blocks while the Ui timer runs the queued steps on the message loop, and the
        // using disposes the form after a step closes it.
        using (form)
            form.ShowDialog();
    }

    [Fact]
    public void SendSavesWithStationShiftCarAndWeightArrivesTogetherAndOverwrites()
    {
        ui.On<FrmSend>(send =>
        {
            Set(send, "txtPosition", "01");
            // The LostFocus handlers are called by hand after each Set, because setting Text alone
            // does not raise them.
            Call(send, "txtPosition_LostFocus");
            Set(send, "txtNextStaID", "S02");
            Call(send, "txtNextStaID_LostFocus");
            Set(send, "txtCarID", "京A12345");
            Set(send, "txtWeight", "2.5");
            ((CheckBox)Ui.Find<Control>(send, "cbxTogether")).Checked = true;
            // Of these three adds, only A123456786 is saved; the other two account for the
            // not-empty and validation boxes checked below.
            Set(send, "txtWayBillNo", "A123456786");
            Call(send, "btnAdd_Click");
            Set(send, "txtWayBillNo", "");
            Call(send, "btnAdd_Click");
            Set(send, "txtWayBillNo", "A123456785");
            Call(send, "btnAdd_Click");
            // The same bill again, to another station on another car: overwritten after the prompt.
            Set(send, "txtNextStaID", "S03");
            Call(send, "txtNextStaID_LostFocus");
            Set(send, "txtCarID", "沪B00001");
            Set(send, "txtWeight", "3");
            Set(send, "txtWayBillNo", "A123456786");
            // Ui answers the overwrite prompt through its accept button, which here replaces the
            // saved record.
            Call(send, "btnAdd_Click");
            Ui.Key(send, Keys.Escape);
        });

        Open(new FrmSend());

        // The sFuncID 02 row holds the second add's values (S03, 沪B00001, weight 3) with class 01
        // from txtPosition, so the whole record was replaced.
        Assert.Equal("S03|01|沪B00001|3", Scalar("select sStationID||'|'||sClass||'|'||sCarID||'|'||nWeight from tRecordList where sFuncID='02'"));
        // The bill also has one sFuncID 03 row, even though it was added twice.
        Assert.Equal(1L, Scalar("select count(*) from tRecordList where sFuncID='03' and sOrderNo='A123456786'"));
        Assert.Contains(ProgramTests.Text("OrderNoisNotEmpty"), ui.Boxes);
        Assert.Contains(ProgramTests.Text("OrderValidError"), ui.Boxes);
        // Only the prompt's ending is matched, because the box carries more text before the
        // resource string.
        Assert.Contains(ui.Boxes, b => b.EndsWith(ProgramTests.Text("AskOverwrite")));
    }

    [Fact]
    public void SignForSavesTheSigner()
    {
        ui.On<FrmSignIn>(sign =>
        {
            Set(sign, "comSignName", "本人");
            Set(sign, "txtWayBillNo", "");
            Call(sign, "btnAdd_Click");
            Set(sign, "txtWayBillNo", "181010001");
            Call(sign, "btnAdd_Click");
            Ui.Key(sign, Keys.Escape);
        });

        Open(new FrmSignIn());

        Assert.Equal("本人", Scalar("select sSignName from tRecordList where sFuncID='07' and sOrderNo='181010001'"));
        // Only the valid add is saved; the empty bill writes nothing.
        Assert.Equal(1L, Scalar("select count(*) from tRecordList"));
    }

    [Fact]
    public void ProblemParcelSavesTheReasonAndRemark()
    {
        ui.On<FrmWrong>(wrong =>
        {
            ((ComboBox)Ui.Find<Control>(wrong, "cboProblem")).SelectedIndex = 1;
            // Reason index 1, selected above, is stored as sReasonID 2.
            Set(wrong, "txtRemark", "外包装破损");
            Set(wrong, "txtWayBillNo", "12");
            Call(wrong, "btnAdd_Click");
            Set(wrong, "txtWayBillNo", "1000000008");
            Call(wrong, "btnAdd_Click");
            Ui.Key(wrong, Keys.Escape);
        });

        Open(new FrmWrong());

        Assert.Equal("2|外包装破损", Scalar("select sReasonID||'|'||sRemark from tRecordList where sFuncID='13' and sOrderNo='1000000008'"));
        // Exactly one OrderValidError box appears, from bill 12, while 1000000008 is saved.
        Assert.Equal(new[] { ProgramTests.Text("OrderValidError") }, ui.Boxes.FindAll(b => b == ProgramTests.Text("OrderValidError")));
    }

    [Fact]
    public void StayParcelSavesAndDeletesItsPreSort()
    {
        // A send record for the bill is saved first, so the stay scan with chkDelSend checked has
        // one to delete and no sFuncID 02 row is left.
        NetStation.Instance.Send(new tWayBill { FuncType = tWayBill.Fuction.Send, OrderNo = "1000000005", OperateDate = DateTime.Now });
        ui.On<FrmStay>(stay =>
        {
            ((ComboBox)Ui.Find<Control>(stay, "cboProblem")).SelectedIndex = 0;
            ((CheckBox)Ui.Find<Control>(stay, "chkDelSend")).Checked = true;
            Set(stay, "txtWayBillNo", "1000000005");
            Call(stay, "btnAdd_Click");
            Ui.Key(stay, Keys.Escape);
        });

        Open(new FrmStay());

        // Reason index 0 is stored as 01.
        Assert.Equal("01", Scalar("select sReasonID from tRecordList where sFuncID='06' and sOrderNo='1000000005'"));
        Assert.Equal(0L, Scalar("select count(*) from tRecordList where sFuncID='02'"));
    }

    [Fact]
    public void TraceQueryShowsAnUploadedBill()
    {
        // The send is uploaded with UpSync so the server can return it as a trace line with
        // function 02, S01->S02 and operator A001.
        NetStation.Instance.Send(new tWayBill { FuncType = tWayBill.Fuction.Send, OrderNo = "A123456786", BillOper = "A001", StationID = "S02", OperateDate = DateTime.Now });
        DataTransfer.Instance.UpSync(new Dictionary<string, string> { { "02", "发件扫描" } }, null);
        string trace = null;
        ui.On<FrmQueryOrder>(query =>
        {
            // The short number 12 is refused with the MainChildOnly box before the real query
            // runs.
            Set(query, "txtWayBillNo", "12");
            Call(query, "btnQry_Click");
            Set(query, "txtWayBillNo", "A123456786");
            Call(query, "btnQry_Click");
            trace = Ui.Find<Control>(query, "txtTrace").Text;
            Ui.Key(query, Keys.Escape);
        });

        Open(new FrmQueryOrder());

        Assert.Contains("[02] S01->S02 A001", trace);
        Assert.Contains(ProgramTests.Text("MainChildOnly"), ui.Boxes);
    }

    [Fact]
    public void DeleteRemovesAFunctionsRecordsOneRecordAndAll()
    {
        // Two sends, one sign and one problem record, four rows in all, give each delete path
        // something to remove.
        foreach (var no in new[] { "1000000001", "1000000002" })
            NetStation.Instance.Send(new tWayBill { FuncType = tWayBill.Fuction.Send, OrderNo = no, OperateDate = DateTime.Now });
        Seller.Instance.SignIn(new tWayBill { FuncType = tWayBill.Fuction.Sign, OrderNo = "1000000003", OperateDate = DateTime.Now });
        NetStation.Instance.Problem(new tWayBill { FuncType = tWayBill.Fuction.Problem, OrderNo = "1000000004", OperateDate = DateTime.Now });
        // btnDelSignIn_Click opens FrmDelWayBill, and the next step runs on it; the last step acts
        // on the menu again once that screen has closed.
        ui.On<FrmDelete>(delete => Call(delete, "btnDelSignIn_Click"))
          .On<FrmDelWayBill>(one =>
          {
              Set(one, "txtWayBillNo", "1000000003");
              Call(one, "btnQuery_Click");
              // The query is retried once if the list is still empty, and exactly the one sign
              // record must then be listed.
              if (Ui.Find<ListView>(one, "listView1").Items.Count == 0)
                  Call(one, "btnQuery_Click");
              var list = Ui.Find<ListView>(one, "listView1");
              Assert.Equal(1, list.Items.Count);
              // The row is both selected and focused before lblDel_Click deletes it.
              list.Items[0].Selected = true;
              list.FocusedItem = list.Items[0];
              Call(one, "lblDel_Click");
              Ui.Key(one, Keys.Escape);
          })
          .On<FrmDelete>(delete =>
          {
              // Deleting all sends, then all records, leaves tRecordList empty; each confirmation
              // is answered with its default and its text checked below.
              Call(delete, "btnDelAllSend_Click");
              Call(delete, "btnDelAll_Click");
              Ui.Key(delete, Keys.Escape);
          });

        Open(new FrmDelete());

        Assert.Equal(0L, Scalar("select count(*) from tRecordList"));
        Assert.Contains(string.Format(ProgramTests.Text("DelOrderNoAsk"), "1000000003"), ui.Boxes);
        Assert.Contains(ProgramTests.Text("DataDelallSend"), ui.Boxes);
        Assert.Contains(ProgramTests.Text("DataDelall"), ui.Boxes);
    }

    // The processes this machine runs whose command line holds the text, killed.
    static int Kill(string text)
    {
        int killed = 0;
        // Each numeric /proc entry is a process id, and its cmdline file holds the command line,
        // so this finds processes by part of their arguments. Processes that end or cannot be read
        // in the meantime are skipped by the empty catch.
        foreach (var dir in Directory.GetDirectories("/proc"))
        {
            int pid;
            // The test's own process is skipped, since its command line may contain the text too.
            if (!int.TryParse(Path.GetFileName(dir), out pid) || pid == System.Diagnostics.Process.GetCurrentProcess().Id)
                continue;
            try
            {
                if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(text))
                {
                    System.Diagnostics.Process.GetProcessById(pid).Kill();
                    killed++;
                }
            }
            catch (Exception)
            {
            }
        }
        // The count lets a test check how many matching processes a screen started.
        return killed;
    }

    [Fact]
    public void ControlMenuFindsANewerVersionAndHandsOverToTheUpdater()
    {
        // Publishes version 1.1 for enterprise TALLAFEN on this test's server, for the control
        // menu's update check to find.
        var update = Path.Combine(started.server.Folder, "update", "TALLAFEN", "1.1");
        Directory.CreateDirectory(update);
        File.WriteAllText(Path.Combine(update, "readme.txt"), "1.1");
        var xml = Path.Combine(ServerStandIn.Bin, "upgrade.xml");
        // The bin upgrade.xml is pointed at this test's server, and its IsRequest value is changed
        // from True to False.
        File.WriteAllText(xml, File.ReadAllText(xml).Replace("http://127.0.0.1:8080", started.server.Url.TrimEnd('/')).Replace("<IsRequest>True", "<IsRequest>False"));
        var downloads = Path.Combine(ServerStandIn.Bin, "__Update");
        ui.On<FrmControlMenu>(menu =>
        {
            // The menu stays open until the download into bin/__Update has written update.success.
            Ui.Until(() => File.Exists(Path.Combine(downloads, "update.success")));
            Ui.Key(menu, Keys.Escape);
        });
        try
        {
            Open(new FrmControlMenu());

            Assert.True(File.Exists(Path.Combine(downloads, "update.have")));
            Assert.Contains("检测有新版本软件,是否立即下载更新?", ui.Boxes);
            Assert.Equal("1.1", File.ReadAllText(Path.Combine(downloads, "readme.txt")));
        }
        finally
        {
            // The updater is killed and its download folder removed even when an assertion fails,
            // so later tests start without them.
            Kill("uiupgrade");
            Directory.Delete(downloads, true);
        }
    }

    [Fact]
    public void BluetoothTestClosesThePortAndStartsTheSettingsTool()
    {
        // No update server: the menu's update check finds nothing.
        var xml = Path.Combine(ServerStandIn.Bin, "upgrade.xml");
        // Loopback port 1 serves as an address where no server answers.
        File.WriteAllText(xml, File.ReadAllText(xml).Replace("http://127.0.0.1:8080", "http://127.0.0.1:1"));
        ui.On<FrmControlMenu>(menu =>
        {
            Call(menu, "btnBTTest_Click");
            Ui.Key(menu, Keys.Escape);
        });

        Open(new FrmControlMenu());

        // The Bluetooth port is closed, and exactly one printui.exe process was started, which
        // Kill also ends.
        Assert.False(Blue.blueTooth.IsOpend);
        Assert.Equal(1, Kill("printui.exe"));
    }
}
