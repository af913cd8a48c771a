/*
 * Drives the delivery screen FrmGiveOut through the menu's button4_Click for user A001 and checks
 * the function '04' rows in tRecordList. A delivery needs a courier, either confirmed by the
 * lookup in txtSellerID_LostFocus or picked in FrmSeller. It also needs a valid parcel number that
 * is not already saved; otherwise only a message box is shown. Logged in as the hub user A002, the
 * menu shows a box and never opens the screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Tallafen;
using Tallafen.FrmQuery;
using Tallafen.Bll;
using Xunit;
using static Ui;

// The delivery screen, opened from the menu's 派件 button for the user A001 (a 网点) logged in on the
// started program, driven through its own handlers.
public class FrmGiveOutTests : IDisposable
{
    readonly ProgramTests started = new ProgramTests();
    readonly Ui ui;

    public FrmGiveOutTests()
    {
        ui = started.ui;
        Assert.True(Login.Valid("A001", "123"));
    }

    public void Dispose()
    {
        started.Dispose();
    }

    // The menu's 派件 button, then the steps on the screen, then back out of the menu.
    void FromMenu(Action<FrmGiveOut> steps)
    {
        ui.On<FrmMenu>(menu => Call(menu, "button4_Click"))
          .On<FrmGiveOut>(steps)
          .On<FrmMenu>(menu => Ui.Key(menu, Keys.Escape));
        using (var menu = new FrmMenu())
            menu.ShowDialog();
        Assert.Equal(0, ui.Pending);
    }

    [Fact]
    public void ParcelsAreSavedAsDeliveriesOfTheTypedCourier()
    {
        string[][] rows = null;
        string sum = null;
        FromMenu(give =>
        {
            Set(give, "txtSellerID", "A003");
            Call(give, "txtSellerID_LostFocus");
            Assert.Equal("王五", Text(give, "txtSellerName"));
            Set(give, "txtWayBillNo", "A123456786");
            Call(give, "btnAdd_Click");
            Set(give, "txtWayBillNo", "1000000008");
            Call(give, "btnAdd_Click");
            rows = Ui.Find<ListView>(give, "listView1").Items.Cast<ListViewItem>()
                .Select(i => new[] { i.SubItems[0].Text, i.SubItems[1].Text }).ToArray();
            sum = Text(give, "lblSum");
            Ui.Key(give, Keys.Escape);
        });

        // Both parcels carry courier A003 and operator A001 and are not yet uploaded. The list
        // shows the later parcel first, 1000000008 above A123456786.
        Assert.Equal(2L, Scalar("select count(*) from tRecordList where sFuncID='04' and sSellerID='A003' and sOperator='A001' and iUped=0"));
        Assert.Equal(1L, Scalar("select count(*) from tRecordList where sFuncID='04' and sOrderNo='A123456786'"));
        Assert.Equal(new[] { new[] { "1000000008", "王五" }, new[] { "A123456786", "王五" } }, rows);
        Assert.Equal(string.Format(ProgramTests.Text("Scanned"), 2), sum);
        Assert.Empty(ui.Boxes);
    }

    [Fact]
    public void NothingIsSavedWithoutAConfirmedCourier()
    {
        string unknown = null;
        FromMenu(give =>
        {
            Set(give, "txtWayBillNo", "A123456786");
            Call(give, "btnAdd_Click");
            // X999 finds no courier, so its name box shows the SalerNotExist text. The next add is
            // then refused like the first one, which was made without any courier.
            Set(give, "txtSellerID", "X999");
            Call(give, "txtSellerID_LostFocus");
            unknown = Text(give, "txtSellerName");
            Call(give, "btnAdd_Click");
            // Typed but not looked up yet.
            Set(give, "txtSellerID", "A003");
            // A typed ID alone is not enough: without the lookup the add asks for a courier
            // choice, so no row is ever saved.
            Call(give, "btnAdd_Click");
            Ui.Key(give, Keys.Escape);
        });

        Assert.Equal(ProgramTests.Text("SalerNotExist"), unknown);
        Assert.Equal(new[] { ProgramTests.Text("SalerNoisnotEmpty"), ProgramTests.Text("SalerNoisnotEmpty"), ProgramTests.Text("SalerChoice") }, ui.Boxes);
        Assert.Equal(0L, Scalar("select count(*) from tRecordList"));
    }

    [Fact]
    public void AnEmptyInvalidOrRepeatedNumberIsRefused()
    {
        FromMenu(give =>
        {
            Set(give, "txtSellerID", "A003");
            Call(give, "txtSellerID_LostFocus");
            Set(give, "txtWayBillNo", "");
            Call(give, "btnAdd_Click");
            Set(give, "txtWayBillNo", "12");
            Call(give, "btnAdd_Click");
            // A123456780 is refused as invalid. A123456786 is saved once and its repeat gets
            // OrderNoExist, which leaves one row.
            Set(give, "txtWayBillNo", "A123456780");
            Call(give, "btnAdd_Click");
            Set(give, "txtWayBillNo", "A123456786");
            Call(give, "btnAdd_Click");
            Set(give, "txtWayBillNo", "A123456786");
            Call(give, "btnAdd_Click");
            Ui.Key(give, Keys.Escape);
        });

        Assert.Equal(1L, Scalar("select count(*) from tRecordList"));
        Assert.Equal(new[]
        {
            ProgramTests.Text("OrderNoisNotEmpty"),
            ProgramTests.Text("OrderValidError"),
            ProgramTests.Text("OrderValidError"),
            ProgramTests.Text("OrderNoExist") + ": [A123456786]"
        }, ui.Boxes);
    }

    [Fact]
    public void TheMenuRefusesDeliveryToAHub()
    {
        // Logging in as A002 replaces the constructor's A001, and the refusal text is compared
        // literally.
        Assert.True(Login.Valid("A002", "456"));
        ui.On<FrmMenu>(menu => Call(menu, "button4_Click"))
          .On<FrmMenu>(menu => Ui.Key(menu, Keys.Escape));

        using (var menu = new FrmMenu())
            menu.ShowDialog();

        Assert.DoesNotContain(typeof(FrmGiveOut), ui.Seen);
        Assert.Equal(new[] { "您是分拨中心不能使用巴枪进行派件操作" }, ui.Boxes);
    }

    [Fact]
    public void TheCourierPickedFromTheStationsWorkersIsUsed()
    {
        string id = null, name = null;
        ui.On<FrmMenu>(menu => Call(menu, "button4_Click"))
          .On<FrmGiveOut>(give =>
        {
            // btnQuery_Click opens FrmSeller, whose selection fills txtSellerID and txtSellerName
            // with A003 and its name before the parcel is added.
            Call(give, "btnQuery_Click");
            id = Text(give, "txtSellerID");
            name = Text(give, "txtSellerName");
            Set(give, "txtWayBillNo", "A123456786");
            Call(give, "btnAdd_Click");
            Ui.Key(give, Keys.Escape);
        })
          .On<FrmSeller>(seller =>
          {
              var list = (BindingSource)Ui.Find<DataGrid>(seller, "dvGrid").DataSource;
              Ui.Until(() => list.Count > 0);
              // The station S01 has A001 张三 and A003 王五; typing filters them down to one.
              Set(seller, "txtWorkerID", "王五");
              // lblOK_Click takes the single row left by the filter as the chosen courier.
              Call(seller, "lblOK_Click");
          })
          .On<FrmMenu>(menu => Ui.Key(menu, Keys.Escape));

        using (var menu = new FrmMenu())
            menu.ShowDialog();

        Assert.Equal(0, ui.Pending);
        Assert.Equal("A003", id);
        Assert.Equal("王五", name);
        // The saved delivery row carries the picked courier's ID.
        Assert.Equal("A003", Scalar("select sSellerID from tRecordList where sFuncID='04' and sOrderNo='A123456786'"));
        Assert.Empty(ui.Boxes);
    }
}
