using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// Drives the program's screens as a user would, from a timer on the UI thread, so that it also
// reaches modal screens: each step waits until a screen of its type is the top one and acts on it;
// message boxes are closed as they show (their default answer) and their texts kept.
public sealed class Ui : IDisposable
{
    public readonly List<string> Boxes = new List<string>();
    public readonly List<Type> Seen = new List<Type>();
    public readonly List<Exception> Errors = new List<Exception>();
    readonly Queue<KeyValuePair<Type, Action<Form>>> steps = new Queue<KeyValuePair<Type, Action<Form>>>();
    readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
    int wait;
    Form lastTop;

    public Ui()
    {
        timer.Tick += Tick;
        timer.Start();
    }

    public Ui On<T>(Action<T> step) where T : Form
    {
        steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => step((T)f)));
        return this;
    }

    public int Pending
    {
        get { return steps.Count; }
    }

    void Tick(object sender, EventArgs e)
    {
        var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed).ToList();
        foreach (var box in open.Where(f => f.GetType().Name == "MessageBoxForm"))
        {
            Boxes.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            if (box.AcceptButton != null)
                box.AcceptButton.PerformClick();
            else
                box.Close();
        }
        var top = open.LastOrDefault(f => f.GetType().Name != "MessageBoxForm");
        if (top != null && !Seen.Contains(top.GetType()))
            Seen.Add(top.GetType());
        // A screen that has just come to the top first finishes loading.
        if (top != lastTop)
        {
            lastTop = top;
            wait = 3;
        }
        if (wait > 0)
        {
            wait--;
            return;
        }
        if (steps.Count == 0 || top == null || !steps.Peek().Key.IsInstanceOfType(top))
            return;
        // The step runs from the message loop, not inside this tick, so that a screen it opens
        // modally still gets its own steps; the next step waits a few ticks for that screen.
        var step = steps.Dequeue().Value;
        wait = 3;
        top.BeginInvoke((MethodInvoker)delegate
        {
            try
            {
                step(top);
            }
            catch (Exception ex)
            {
                Errors.Add(ex);
            }
        });
    }

    // Lets the screens run until the condition holds or ten seconds pass.
    public static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 200 && !condition(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }
    }

    public static void Key(Form form, Keys key)
    {
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(key) });
    }

    public static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    // A screen's own event handler, called as its control calls it.
    public static void Call(Form form, string handler)
    {
        form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
    }

    // Enter pressed in a text box, through the box's KeyPress handler.
    public static void Enter(Form form, string box)
    {
        form.GetType().GetMethod(box + "_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, new KeyPressEventArgs('\r') });
    }

    public static void Set(Form form, string control, string text)
    {
        Find<Control>(form, control).Text = text;
    }

    public static string Text(Form form, string control)
    {
        return Find<Control>(form, control).Text;
    }

    public static object Scalar(string sql)
    {
        return Tallafen.Bll.Dalyer.SqlCE.ExecuteScalar(sql);
    }

    public void Dispose()
    {
        timer.Stop();
        timer.Dispose();
    }
}
