/*
 * Drives the upload screen FrmUp for user A001, after the constructor saves two send records, one
 * sign record and one problem record. The screen lists each function with its count of records not
 * yet uploaded and a check box. F1 uploads the checked functions: their records appear in
 * uploads.txt in the server folder and are marked iUped=1. An empty choice or a network error
 * shows a box instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tallafen;
using Tallafen.Bll;
using Tallafen.Bll.Employee;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Tallafen.UP;
using Xunit;
using static Ui;

// The upload screen, opened as the menu opens it, for the user A001 logged in on the started
// program: the checked functions' records go to the server stand-in and are marked uploaded.
public class FrmUpTests : IDisposable
{
    readonly ProgramTests started = new ProgramTests();
    readonly Ui ui;

    public FrmUpTests()
    {
        ui = started.ui;
        Assert.True(Login.Valid("A001", "123"));
        NetStation.Instance.Send(new tWayBill { FuncType = tWayBill.Fuction.Send, OrderNo = "1000000001", BillOper = "A001", StationID = "S02", OperateDate = DateTime.Now });
        NetStation.Instance.Send(new tWayBill { FuncType = tWayBill.Fuction.Send, OrderNo = "1000000002", BillOper = "A001", StationID = "S02", OperateDate = DateTime.Now });
        Seller.Instance.SignIn(new tWayBill { FuncType = tWayBill.Fuction.Sign, OrderNo = "1000000003", SignName = "本人", OperateDate = DateTime.Now });
        NetStation.Instance.Problem(new tWayBill { FuncType = tWayBill.Fuction.Problem, OrderNo = "1000000004", ReasonID = "1", OperateDate = DateTime.Now });
    }

    public void Dispose()
    {
        // Runs after every test and restores GPRS, which the offline test switches to PDA.
        Tallafen.Device.PDA.SetNetworkType(ZenbeNia.Device.Net.NetworkType.GPRS);
        started.Dispose();
    }

    static ListViewItem Row(FrmUp up, string name)
    {
        // Single throws unless exactly one row has this name.
        return Ui.Find<ListView>(up, "listView1").Items.Cast<ListViewItem>().Single(i => i.Text == name);
    }

    static void Open()
    {
        // As FrmMenu's tbtnUp opens it.
        FrmUp frmNew = new FrmUp();
        frmNew.ShowDialog();
        frmNew.Close();
    }

    string Uploaded()
    {
        var file = Path.Combine(started.server.Folder, "uploads.txt");
        // A missing file reads as empty, so a run where nothing was uploaded compares equal to an
        // empty string.
        return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
    }

    [Fact]
    public void CheckedFunctionsAreUploadedAndMarkedAnUncheckedOneStays()
    {
        string[] before = null, after = null;
        ui.On<FrmUp>(up =>
        {
            // Each entry is the row's count followed by + or - for its check box; the seeded
            // records give 2+, 1+, 1+ and 0-.
            before = new[] { "发件扫描", "签收扫描", "异常件", "到件扫描" }.Select(n => Row(up, n).SubItems[1].Text + (Row(up, n).Checked ? "+" : "-")).ToArray();
            Row(up, "异常件").Checked = false;
            Ui.Key(up, Keys.F1);
            after = new[] { "发件扫描", "签收扫描", "异常件" }.Select(n => Row(up, n).SubItems[1].Text).ToArray();
            Ui.Key(up, Keys.Escape);
        });

        Open();

        Assert.Equal(new[] { "2+", "1+", "1+", "0-" }, before);
        Assert.Equal(new[] { "0", "0", "1" }, after);
        // The two sends and the sign are uploaded under functions '02' and '07'. The unchecked
        // problem record, function '13', stays at iUped=0 and is absent from the file.
        Assert.Equal(3L, Scalar("select count(*) from tRecordList where iUped=1 and sFuncID in ('02','07')"));
        Assert.Equal(1L, Scalar("select count(*) from tRecordList where iUped=0 and sFuncID='13' and sOrderNo='1000000004'"));
        Assert.Contains("1000000001", Uploaded());
        Assert.Contains("1000000003", Uploaded());
        Assert.DoesNotContain("1000000004", Uploaded());
        Assert.Equal(new[] { ProgramTests.Text("AskUpChoice") }, ui.Boxes);
    }

    [Fact]
    public void NothingCheckedIsRefused()
    {
        ui.On<FrmUp>(up =>
        {
            foreach (ListViewItem item in Ui.Find<ListView>(up, "listView1").Items)
                item.Checked = false;
            Ui.Key(up, Keys.F1);
            Ui.Key(up, Keys.Escape);
        });

        Open();

        Assert.Equal(new[] { ProgramTests.Text("UpNochoice") }, ui.Boxes);
        Assert.Equal(0L, Scalar("select count(*) from tRecordList where iUped=1"));
    }

    [Fact]
    public void OfflineShowsTheUploadError()
    {
        Tallafen.Device.PDA.SetNetworkType(ZenbeNia.Device.Net.NetworkType.PDA);
        string count = null;
        ui.On<FrmUp>(up =>
        {
            Ui.Key(up, Keys.F1);
            count = Row(up, "发件扫描").SubItems[1].Text;
            Ui.Key(up, Keys.Escape);
        });

        Open();

        // With the PDA network type the upload fails: the count stays 2 and nothing is marked. The
        // last box joins WebUpError and the connection message with CRLF, and no file is written.
        Assert.Equal("2", count);
        Assert.Equal(0L, Scalar("select count(*) from tRecordList where iUped=1"));
        Assert.Equal(ProgramTests.Text("WebUpError") + "\r\n" + "网络连接失败,请检查网络!", ui.Boxes.Last());
        Assert.Equal("", Uploaded());
    }
}
