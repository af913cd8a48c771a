/*
 * Drives the bagging screen FrmMakeBag for user A001 and checks the function '05' rows in
 * tRecordList. A bag is started from txtBagNo with F1, Enter or lnkStart_Click, and ended with F2
 * or lnkEnd_Click. Each parcel added in between is saved with that bag's number. A parcel without
 * a started bag, a refused bag number, or an empty or invalid parcel number only shows a box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Tallafen;
using Tallafen.Bll;
using Tallafen.Bll.Station;
using Xunit;
using static Ui;

// The bagging screen (menu button 集包), opened as the menu opens it, for the user A001 logged in on
// the started program, driven through its own handlers and keys.
public class FrmMakeBagTests : IDisposable
{
    readonly ProgramTests started = new ProgramTests();
    readonly Ui ui;

    public FrmMakeBagTests()
    {
        ui = started.ui;
        Assert.True(Login.Valid("A001", "123"));
    }

    public void Dispose()
    {
        started.Dispose();
    }

    static void Open()
    {
        // ShowDialog returns once the steps press Escape; the form is closed on an OK result and
        // disposed either way.
        FrmMakeBag frnMakeBag = new FrmMakeBag();
        if (frnMakeBag.ShowDialog() == DialogResult.OK)
        {
            frnMakeBag.Close();
        }
        frnMakeBag.Dispose();
    }

    [Fact]
    public void ParcelsAreSavedUnderTheStartedBagUntilItEnds()
    {
        string before = null, started1 = null, ended = null, box = null, info = null, sum = null;
        ui.On<FrmMakeBag>(bag =>
        {
            before = Text(bag, "lblBagInfo");
            Set(bag, "txtBagNo", "12345678");
            // F1 starts bag 12345678, and both A123456786 and 1000000008 go into it; the repeated
            // A123456786 gets OrderNoExist.
            Ui.Key(bag, Keys.F1);
            started1 = Text(bag, "lblBag");
            Set(bag, "txtWayBillNo", "A123456786");
            Call(bag, "btnAdd_Click");
            Set(bag, "txtWayBillNo", "1000000008");
            Enter(bag, "txtWayBillNo");
            Set(bag, "txtWayBillNo", "A123456786");
            Call(bag, "btnAdd_Click");
            // F2 ends the bag, reports it in lblBag and empties txtBagNo.
            Ui.Key(bag, Keys.F2);
            ended = Text(bag, "lblBag");
            box = Text(bag, "txtBagNo");
            // The next bag, typed and started with Enter, ended through the link.
            Set(bag, "txtBagNo", "123455");
            Enter(bag, "txtBagNo");
            Set(bag, "txtWayBillNo", "181010001");
            Call(bag, "btnAdd_Click");
            Call(bag, "lnkEnd_Click");
            // After the second bag, 123455 with parcel 181010001, lblBagInfo counts 2 bags and
            // lblSum counts 3 parcels.
            info = Text(bag, "lblBagInfo");
            sum = Text(bag, "lblSum");
            Ui.Key(bag, Keys.Escape);
        });

        Open();

        Assert.Equal(ProgramTests.Text("BagInfo") + ": 0", before);
        Assert.Equal(ProgramTests.Text("BagStart") + ": [12345678]", started1);
        Assert.Equal(ProgramTests.Text("BagEnd") + ": [12345678]", ended);
        Assert.Equal("", box);
        Assert.Equal(ProgramTests.Text("BagInfo") + ": 2", info);
        Assert.Equal(string.Format(ProgramTests.Text("Scanned"), 3), sum);
        Assert.Equal(2L, Scalar("select count(*) from tRecordList where sFuncID='05' and sBagNo='12345678' and sOperator='A001'"));
        Assert.Equal("123455", Scalar("select sBagNo from tRecordList where sFuncID='05' and sOrderNo='181010001'"));
        Assert.Equal(3L, Scalar("select count(*) from tRecordList"));
        Assert.Equal(2, NetStation.Instance.GetCountOfBagNo());
        Assert.Equal(new[] { ProgramTests.Text("OrderNoExist") + ": [A123456786]" }, ui.Boxes);
    }

    [Fact]
    public void AScannedBagNumberStartsTheBagAndAScannedParcelGoesIntoIt()
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "12345678\nA123456786\n");
        Environment.SetEnvironmentVariable("SP_SCANNER_FILE", file);
        ZenbeNia.Device.Core.Sys.Deinitilize();
        ui.On<FrmMakeBag>(bag =>
        {
            // The first F20 reads 12345678 from the file and starts the bag; the second reads
            // A123456786 and saves it into that bag.
            Ui.Key(bag, Keys.F20);
            Ui.Key(bag, Keys.F20);
            Ui.Key(bag, Keys.F2);
            Ui.Key(bag, Keys.Escape);
        });
        try
        {
            Open();
        }
        finally
        {
            Environment.SetEnvironmentVariable("SP_SCANNER_FILE", null);
            ZenbeNia.Device.Core.Sys.Deinitilize();
            File.Delete(file);
        }

        Assert.Equal("12345678", Scalar("select sBagNo from tRecordList where sFuncID='05' and sOrderNo='A123456786'"));
        Assert.Empty(ui.Boxes);
    }

    [Fact]
    public void NoParcelWithoutABagAndNoBagFromAWrongNumberAndNoEmptyOrInvalidParcel()
    {
        ui.On<FrmMakeBag>(bag =>
        {
            Set(bag, "txtWayBillNo", "A123456786");
            Call(bag, "btnAdd_Click");
            // A123456786 is refused as a bag number with BagError and the number in brackets,
            // while an empty one gets a plain BagError.
            Set(bag, "txtBagNo", "A123456786");
            Ui.Key(bag, Keys.F1);
            Set(bag, "txtBagNo", "");
            Call(bag, "lnkStart_Click");
            Set(bag, "txtBagNo", "12345678");
            Call(bag, "lnkStart_Click");
            Set(bag, "txtWayBillNo", "");
            Call(bag, "btnAdd_Click");
            // With bag 12345678 started, 87654321 and 12 are both refused as invalid parcel
            // numbers.
            Set(bag, "txtWayBillNo", "87654321");
            Call(bag, "btnAdd_Click");
            Set(bag, "txtWayBillNo", "12");
            Enter(bag, "txtWayBillNo");
            Ui.Key(bag, Keys.Escape);
        });

        Open();

        Assert.Equal(0L, Scalar("select count(*) from tRecordList"));
        Assert.Equal(new[]
        {
            ProgramTests.Text("BagError"),
            ProgramTests.Text("BagError") + ": [A123456786]",
            ProgramTests.Text("BagError"),
            ProgramTests.Text("OrderNoisNotEmpty"),
            ProgramTests.Text("OrderValidError"),
            ProgramTests.Text("OrderValidError"),
        }, ui.Boxes);
    }
}
