/*
 * Drives the whole-shipment weighing screen FrmWholeweight through the menu's tpbWholeWeight_Click
 * for the hub user A002 and checks the function '11' rows in tRecordList. Earlier shipments are
 * saved directly through Seller.WholeWeight, and the screen lists only those not yet uploaded,
 * each with its car, weight and shift name. A shipment is saved with the car, the shift code from
 * txtPosition and the weight, either typed or read from the Bluetooth scale when chkWeight is
 * tapped. A user outside a hub is refused at the menu.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tallafen;
using Tallafen.Bll;
using Tallafen.Bll.BlueToothScale;
using Tallafen.Bll.Employee;
using Tallafen.Entity;
using Xunit;
using ZenbeNia.Ord.Utility;
using static Ui;

// The whole-shipment weighing screen, opened from the menu's 整票称重 button for the user A002 (a hub)
// logged in on the started program, driven through its own handlers.
public class FrmWholeweightTests : IDisposable
{
    readonly ProgramTests started = new ProgramTests();
    readonly Ui ui;

    public FrmWholeweightTests()
    {
        ui = started.ui;
        Assert.True(Login.Valid("A002", "456"));
    }

    public void Dispose()
    {
        started.Dispose();
    }

    // A tap on the box, as the user gives it.
    static void Tap(Form form, string control)
    {
        // Control.OnClick is protected, so reflection invokes it on the found control to raise
        // Click the way a tap would, instead of calling a named handler.
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ui.Find<Control>(form, control), new object[] { EventArgs.Empty });
    }

    static string[][] Rows(Form form)
    {
        // Returns one string array per list item, holding the text of every subitem in order.
        return Ui.Find<ListView>(form, "listView1").Items.Cast<ListViewItem>()
            .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
    }

    static void Weighed(string orderNo, string carID, decimal weight, string classID)
    {
        Seller.Instance.WholeWeight(new tWayBill { FuncType = tWayBill.Fuction.WholeWeight, OrderNo = orderNo, CarID = carID, Weight = weight, ClassID = classID, OperateDate = DateTime.Now });
    }

    // The menu's 整票称重 button, then the steps on the screen, then back out of the menu.
    void FromMenu(Action<FrmWholeweight> steps)
    {
        ui.On<FrmMenu>(menu => Call(menu, "tpbWholeWeight_Click"))
          .On<FrmWholeweight>(steps)
          .On<FrmMenu>(menu => Ui.Key(menu, Keys.Escape));
        using (var menu = new FrmMenu())
            menu.ShowDialog();
        Assert.Equal(0, ui.Pending);
    }

    [Fact]
    public void AShipmentIsSavedWithCarShiftAndWeightAndListedWithTheUnuploadedOnes()
    {
        Weighed("1000000001", "京A00001", 3.5m, "02");
        Weighed("1000000002", "京A00002", 4m, "02");
        // Marking 1000000002 uploaded leaves only 1000000001 in the list, with shift code 02 shown
        // as its name.
        Dalyer.SqlCE.ExecuteNonQuery("update tRecordList set iUped=1 where sOrderNo='1000000002'", null);
        string[][] before = null, after = null;
        string shift = null, sum = null;
        FromMenu(weigh =>
        {
            before = Rows(weigh);
            Set(weigh, "txtPosition", "01");
            // Leaving txtPosition looks up shift 01 and fills txtPositionName.
            Call(weigh, "txtPosition_LostFocus");
            shift = Text(weigh, "txtPositionName");
            Set(weigh, "txtCarID", "沪B00001");
            Set(weigh, "txtWeight", "12.5");
            Set(weigh, "txtWayBillNo", "A123456786");
            Call(weigh, "btnAdd_Click");
            after = Rows(weigh);
            sum = Text(weigh, "lblSum");
            Ui.Key(weigh, Keys.Escape);
        });

        Assert.Equal(new[] { new[] { "1000000001", "京A00001", "3.5", "中班" } }, before);
        Assert.Equal("早班", shift);
        Assert.Equal(new[] { "A123456786", "沪B00001", "12.5", "早班" }, after[0]);
        // The new shipment is listed first, above 1000000001, and the sum counts both.
        Assert.Equal(2, after.Length);
        Assert.Equal(string.Format(ProgramTests.Text("Scanned"), 2), sum);
        // sClass keeps the code 01 rather than the shift name, and sOperator is the logged-in
        // A002.
        Assert.Equal("沪B00001|01|12.5|A002", Scalar("select sCarID||'|'||sClass||'|'||nWeight||'|'||sOperator from tRecordList where sFuncID='11' and sOrderNo='A123456786'"));
        Assert.Empty(ui.Boxes);
    }

    [Fact]
    public void AnEmptyInvalidOrListedNumberIsRefused()
    {
        Weighed("1000000001", "京A00001", 3.5m, "02");
        FromMenu(weigh =>
        {
            Set(weigh, "txtWayBillNo", "");
            Call(weigh, "btnAdd_Click");
            Set(weigh, "txtWayBillNo", "12");
            Call(weigh, "btnAdd_Click");
            Set(weigh, "txtWayBillNo", "1000000001");
            // 1000000001 is already listed, so it is refused with OrderNoExist, just like the
            // repeat of A123456786; two '11' rows remain.
            Call(weigh, "btnAdd_Click");
            Set(weigh, "txtWayBillNo", "A123456786");
            Call(weigh, "btnAdd_Click");
            Set(weigh, "txtWayBillNo", "A123456786");
            Call(weigh, "btnAdd_Click");
            Ui.Key(weigh, Keys.Escape);
        });

        Assert.Equal(2L, Scalar("select count(*) from tRecordList where sFuncID='11'"));
        Assert.Equal(new[]
        {
            ProgramTests.Text("OrderNoisNotEmpty"),
            ProgramTests.Text("OrderValidError"),
            ProgramTests.Text("OrderNoExist") + ": [1000000001]",
            ProgramTests.Text("OrderNoExist") + ": [A123456786]"
        }, ui.Boxes);
    }

    [Fact]
    public void TheWeightMustBeANumberNotBelowZeroAndAnUnknownShiftIsCleared()
    {
        string shift = null, code = null;
        FromMenu(weigh =>
        {
            // Shift 99 does not exist, so the name box shows 不存在! and the code box is emptied; the
            // row saved later therefore has an empty sClass.
            Set(weigh, "txtPosition", "99");
            Call(weigh, "txtPosition_LostFocus");
            shift = Text(weigh, "txtPositionName");
            code = Text(weigh, "txtPosition");
            Set(weigh, "txtWayBillNo", "A123456786");
            Set(weigh, "txtWeight", "-1");
            // -1 and abc each give their own box and save nothing. The empty weight then saves
            // A123456786 with weight 0, which the query returns as 0|.
            Call(weigh, "btnAdd_Click");
            Set(weigh, "txtWeight", "abc");
            Call(weigh, "btnAdd_Click");
            // No weight is saved as 0.
            Set(weigh, "txtWeight", "");
            Call(weigh, "btnAdd_Click");
            Ui.Key(weigh, Keys.Escape);
        });

        Assert.Equal("不存在!", shift);
        Assert.Equal("", code);
        Assert.Equal(new[] { "重量 应不小于0!", "重量 输入有误!" }, ui.Boxes);
        Assert.Equal("0|", Scalar("select nWeight||'|'||sClass from tRecordList where sFuncID='11' and sOrderNo='A123456786'"));
    }

    [Fact]
    public void TheWeightIsReadFromTheBluetoothScale()
    {
        var bin = Path.GetDirectoryName(new Uri(typeof(Blue).Assembly.CodeBase).LocalPath);
        // The scale type SHYH is set in the config and passed to BlueTooth.Init before the screen
        // opens.
        ConfigLogic.Instance.GetParams<ConfigParam>().BlueEntType = "SHYH";
        BlueTooth.Init("SHYH");
        string weight = null, cleared = null;
        using (var scale = Process.Start(new ProcessStartInfo(Path.Combine(bin, "scale"), "SHYH 12.5 9 100")
        {
            UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Environment.CurrentDirectory
        }))
        {
            try
            {
                // ReadLine waits for the scale's first line, where a weight of 12.5 appears as
                // =+12.50.
                Assert.Equal("com9: SHYH =+12.50", scale.StandardOutput.ReadLine());
                FromMenu(weigh =>
                {
                    // The first tap fills txtWeight from the scale with 12.50, which the add saves
                    // as 12.5; the second tap clears txtWeight.
                    Tap(weigh, "chkWeight");
                    Ui.Until(() => Text(weigh, "txtWeight").Length > 0);
                    weight = Text(weigh, "txtWeight");
                    Set(weigh, "txtWayBillNo", "A123456786");
                    Call(weigh, "btnAdd_Click");
                    Tap(weigh, "chkWeight");
                    cleared = Text(weigh, "txtWeight");
                    Ui.Key(weigh, Keys.Escape);
                });
            }
            finally
            {
                // The connection is closed and the scale killed even when the steps fail.
                Blue.blueTooth.Close();
                scale.Kill();
            }
        }

        Assert.Equal("12.50", weight);
        Assert.Equal("", cleared);
        Assert.Equal(12.5, Convert.ToDouble(Scalar("select nWeight from tRecordList where sFuncID='11' and sOrderNo='A123456786'")));
    }

    [Fact]
    public void TheMenuRefusesWholeWeighingOutsideAHub()
    {
        // A001 replaces the constructor's A002, so the menu shows its refusal box and
        // FrmWholeweight is never opened.
        Assert.True(Login.Valid("A001", "123"));
        ui.On<FrmMenu>(menu => Call(menu, "tpbWholeWeight_Click"))
          .On<FrmMenu>(menu => Ui.Key(menu, Keys.Escape));

        using (var menu = new FrmMenu())
            menu.ShowDialog();

        Assert.DoesNotContain(typeof(FrmWholeweight), ui.Seen);
        Assert.Equal(new[] { "您是非分拨中心不能使用巴枪进行整票称重操作" }, ui.Boxes);
    }
}
