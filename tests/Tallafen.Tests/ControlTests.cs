/*
 * Exercises custom Windows Forms controls and the message window on the test thread. Several tests
 * call protected handlers such as OnKeyDown, OnMouseDown and OnMouseUp by reflection, or through
 * the Box subclass, to simulate input without real key presses or taps. Messages posted from
 * another thread are only delivered while this thread pumps, which PumpUntil does with a
 * five-second limit.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using ZenbeNia.Ord.Control;
using ZenbeNia.Ord.Control.Transparent;
using ZenbeNia.Ord.Message;
using Xunit;

public class ControlTests
{
    /// <summary>
    /// Keeps the last message, its two parameters and the ID of the thread that handled it, so the
    /// test can see where delivery happened.
    /// </summary>
    class RecordingFrame : Frame
    {
        public int Msg, LParam, WParam, Thread;
        public override void WndProc(IntPtr hwnd, int msg, int lparam, int wparam)
        {
            Msg = msg; LParam = lparam; WParam = wparam;
            Thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }

    class Box : TextboxEx
    {
        /// <summary>
        /// A key counts as accepted when OnKeyPress leaves Handled false.
        /// </summary>
        public bool Accepts(char c)
        {
            var e = new KeyPressEventArgs(c);
            OnKeyPress(e);
            return !e.Handled;
        }
    }

    static void PumpUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        // Stops as soon as the condition holds or after five seconds, so a message that never
        // arrives fails the assertion instead of hanging the run.
        while (!done() && clock.ElapsedMilliseconds < 5000)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    [Fact]
    public void FrameMessageHandsAMessagePostedFromAnotherThreadToTheFrame()
    {
        using (var frame = new RecordingFrame())
        {
            var window = new FrameMessage(frame);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                // Message.Create takes wParam before lParam, while Frame.WndProc takes lparam
                // first: the 1 posted as wParam comes back as WParam and the 4 as LParam.
                var m = Microsoft.WindowsCE.Forms.Message.Create(window.Hwnd, 1121, new IntPtr(1), new IntPtr(4));
                MessageWindow.PostMessage(ref m);
            });
            PumpUntil(() => frame.Msg != 0);

            Assert.Equal(1121, frame.Msg);
            Assert.Equal(4, frame.LParam);
            Assert.Equal(1, frame.WParam);
            // The frame runs on the test thread that pumped, not on the pool thread that posted.
            Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, frame.Thread);
        }
    }

    [Fact]
    public void AsyncExecuteRunsTheWorkAndShowsItsResult()
    {
        bool ran = false, completed = false;
        AsyncExecute.Show("同步", "开始", frm => { frm.SetMessage("处理中"); ran = true; }, () => completed = true);

        // Both callbacks have run by the time Show returns, and the label then shows the title
        // followed by " [完成]".
        Assert.True(ran);
        Assert.True(completed);
        var label = AsyncExecute.Instance.Controls.Cast<System.Windows.Forms.Control>().Single(c => c.Name == "lblMsg");
        Assert.Equal("同步 [完成]", label.Text);
    }

    [Fact]
    public void TextboxExAcceptsOnlyWhatItsTypeParses()
    {
        var box = new Box { InputType = InputType.Int16 };
        // A minus sign is accepted at the start of an Int16 box, and a digit after it.
        Assert.True(box.Accepts('-'));
        box.Text = "-"; box.SelectionStart = 1;
        Assert.True(box.Accepts('5'));
        Assert.False(box.Accepts('a'));

        box = new Box { InputType = InputType.Money, Text = "1.25" };
        box.SelectionStart = 4;
        // With the cursor after "1.25", a third decimal digit is refused.
        Assert.False(box.Accepts('9'));

        box = new Box { ReadOnly = true, XinhaotoChar = "X", Text = "12" };
        box.Accepts('*');
        // A read-only box keeps its text whatever key is pressed.
        Assert.Equal("12", box.Text);
    }

    [Fact]
    public void DataGridExBackspaceRemovesTheRowUnlessDeleteBeforeCancels()
    {
        var table = new System.Data.DataTable();
        table.Columns.Add("No");
        table.Rows.Add("1"); table.Rows.Add("2");
        using (var ui = new Ui())
        using (var form = new Form())
        {
            var grid = new DataGridEx { CanDelete = true, DataSource = new BindingSource { DataSource = table } };
            form.Controls.Add(grid);
            form.Show();
            // OnKeyDown is protected, so it is called by reflection; the form must be shown so the
            // grid has a current row to delete.
            var key = typeof(DataGridEx).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            key.Invoke(grid, new object[] { new KeyEventArgs(Keys.Back) });
            // Backspace with CanDelete removes one of the two rows.
            Assert.Equal(1, table.Rows.Count);

            grid.DeleteBefore += cea => cea.Cancel = true;
            key.Invoke(grid, new object[] { new KeyEventArgs(Keys.Back) });
            // A handler that sets Cancel in DeleteBefore leaves the remaining row in place.
            Assert.Equal(1, table.Rows.Count);
        }
    }

    [Fact]
    public void TransparentCheckBoxTogglesOnEachPress()
    {
        var box = new TransparentCheckBox();
        var press = typeof(TransparentCheckBox).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        press.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        Assert.Equal(CheckState.Checked, box.CheckState);
        press.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        Assert.Equal(CheckState.Unchecked, box.CheckState);
    }

    [Fact]
    public void ProgressBarExStopsItsAnimationWhenItsFormCloses()
    {
        var form = new Form();
        var bar = new ProgressBarEx();
        form.Controls.Add(bar);
        form.Show();
        bar.Visible = true;
        // The private field "t" holds the animation thread.
        var thread = (Thread)typeof(ProgressBarEx).GetField("t", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(bar);
        // Waits until the first child has moved, which shows the animation is running before the
        // form closes.
        PumpUntil(() => bar.Controls[0].Left > 0);
        form.Close();
        // Closing the form must end that thread within two seconds.
        Assert.True(thread.Join(2000));
    }

    [Fact]
    public void SizePanelsDisposeTheRowsTheyDrop()
    {
        var boxes = new ZenbeNia.Ord.Control.SizePanel.BoxControl();
        boxes.SetDataSource(new System.Collections.Generic.Dictionary<string, string> { { "12", "1" } });
        // The rows from the first data source are saved before the second SetDataSource, so Clear
        // is checked against rows from both calls.
        var rows = boxes.Controls.Find("panMain", true)[0].Controls.Cast<System.Windows.Forms.Control>().ToList();
        boxes.SetDataSource(new System.Collections.Generic.Dictionary<string, string> { { "34", "2" } });
        rows.AddRange(boxes.Controls.Find("panMain", true)[0].Controls.Cast<System.Windows.Forms.Control>());
        boxes.Clear();
        Assert.All(rows, row => Assert.True(row.IsDisposed));

        var colours = new ZenbeNia.Ord.Control.SizePanel.InputColorPanel();
        var colour = new Label();
        colours.Controls.Add(colour);
        colours.Clear();
        Assert.True(colour.IsDisposed);
    }

    [Fact]
    public void TransparentPanelPagesByOneScreenPerSwipe()
    {
        // The panel is twice the host's width, two screens of 240 pixels each.
        using (var host = new Panel { Width = 240, Height = 258 })
        {
            var panel = new TransparentPanel { Width = 480, Height = 258 };
            host.Controls.Add(panel);
            var swipe = typeof(TransparentPanel).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            var down = typeof(TransparentPanel).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            down.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 200, 10, 0) });
            // A 150-pixel drag to the left moves one whole screen, to -240; the drag back returns
            // to 0.
            swipe.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, 10, 0) });
            Assert.Equal(-240, panel.Left);

            down.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, 10, 0) });
            swipe.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 200, 10, 0) });
            Assert.Equal(0, panel.Left);

            panel.ScrollStep = 100;
            down.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 200, 10, 0) });
            // With a ScrollStep of 100, the release runs off the test thread with a two-second
            // limit, so a stepping loop that never reaches its target fails the test instead of
            // blocking it.
            var swiped = System.Threading.Tasks.Task.Run(() => swipe.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, 10, 0) }));
            Assert.True(swiped.Wait(2000));
            Assert.Equal(-240, panel.Left);
        }
    }
}
