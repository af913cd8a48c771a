/*
 * Drives the arrival scan screen FrmComeIn, with a fresh started program and user A001 for each
 * test. Afterwards it checks what landed in tRecordList under function '03' and which message
 * boxes were shown. Numbers are entered either through the text box and handler calls, or through
 * the F20 key reading from a scanner file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Tallafen;
using Tallafen.Bll;
using Xunit;
using static Ui;

// The arrival scan screen (menu button 到件扫描), opened as the menu opens it, for the user A001 logged
// in on the started program, driven through its own handlers.
public class FrmComeInTests : IDisposable
{
    readonly ProgramTests started = new ProgramTests();
    readonly Ui ui;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own started program, which
    /// Dispose releases afterwards.
    /// </summary>
    public FrmComeInTests()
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
        using (FrmComeIn frm = new FrmComeIn())
            frm.ShowDialog();
    }

    [Fact]
    public void EachValidArrivalIsSavedOnceListedAndCounted()
    {
        string sum = null;
        int rows = 0;
        ui.On<FrmComeIn>(come =>
        {
            Set(come, "txtWayBillNo", "A123456786");
            Call(come, "btnAdd_Click");
            Set(come, "txtWayBillNo", "1000000008");
            Enter(come, "txtWayBillNo");
            Set(come, "txtWayBillNo", "12345678");
            Call(come, "btnAdd_Click");
            Set(come, "txtWayBillNo", "A123456786");
            Call(come, "btnAdd_Click");
            sum = Ui.Find<Control>(come, "lblSum").Text;
            rows = Ui.Find<ListView>(come, "listView1").Items.Count;
            Ui.Key(come, Keys.Escape);
        });

        Open();

        // A123456786, 1000000008 and 12345678 are saved, and the second A123456786 is refused with
        // OrderNoExist. That leaves three rows, three list items and Scanned formatted with 3.
        Assert.Equal(3L, Scalar("select count(*) from tRecordList where sFuncID='03' and sOperator='A001' and iUped=0"));
        Assert.Equal(3L, Scalar("select count(*) from tRecordList"));
        Assert.Equal(string.Format(ProgramTests.Text("Scanned"), 3), sum);
        Assert.Equal(3, rows);
        Assert.Equal(new[] { ProgramTests.Text("OrderNoExist") + ": [A123456786]" }, ui.Boxes);
    }

    [Fact]
    public void AScannedArrivalIsSaved()
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "A123456786\n");
        Environment.SetEnvironmentVariable("SP_SCANNER_FILE", file);
        ZenbeNia.Device.Core.Sys.Deinitilize();
        ui.On<FrmComeIn>(come =>
        {
            Ui.Key(come, Keys.F20);
            Ui.Key(come, Keys.Escape);
        });
        try
        {
            Open();
        }
        finally
        {
            // The variable is cleared, the device deinitialised again and the file deleted even
            // when the dialog fails.
            Environment.SetEnvironmentVariable("SP_SCANNER_FILE", null);
            ZenbeNia.Device.Core.Sys.Deinitilize();
            File.Delete(file);
        }

        Assert.Equal(1L, Scalar("select count(*) from tRecordList where sFuncID='03' and sOrderNo='A123456786'"));
        Assert.Empty(ui.Boxes);
    }

    [Fact]
    public void AnEmptyOrInvalidNumberIsRefused()
    {
        ui.On<FrmComeIn>(come =>
        {
            Set(come, "txtWayBillNo", "");
            Call(come, "btnAdd_Click");
            Set(come, "txtWayBillNo", " ");
            Enter(come, "txtWayBillNo");
            Set(come, "txtWayBillNo", "12");
            Call(come, "btnAdd_Click");
            Set(come, "txtWayBillNo", "A123456785");
            Enter(come, "txtWayBillNo");
            Ui.Key(come, Keys.Escape);
        });

        Open();

        // Four refused entries give only three boxes: one for the empty entry, then two
        // OrderValidError. 12 and A123456785 count as invalid, while A123456786 is valid in the
        // other tests.
        Assert.Equal(0L, Scalar("select count(*) from tRecordList"));
        Assert.Equal(new[] { ProgramTests.Text("OrderNoisNotEmpty"), ProgramTests.Text("OrderValidError"), ProgramTests.Text("OrderValidError") }, ui.Boxes);
    }
}
