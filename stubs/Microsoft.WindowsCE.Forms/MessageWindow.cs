// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms (Message, MessageWindow) off the device:
// a MessageWindow is a hidden WinForms control whose Handle is its Hwnd; SendMessage and PostMessage
// deliver a Message to the WndProc of the MessageWindow that owns its HWnd, on that window's UI thread.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd { get; set; }
        public int Msg { get; set; }
        public IntPtr WParam { get; set; }
        public IntPtr LParam { get; set; }
        public IntPtr Result { get; set; }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            return new Message { HWnd = hWnd, Msg = msg, WParam = wparam, LParam = lparam };
        }
    }

    public class MessageWindow : IDisposable
    {
        static readonly Dictionary<IntPtr, MessageWindow> windows = new Dictionary<IntPtr, MessageWindow>();
        readonly Control window = new Control();

        public MessageWindow()
        {
            Hwnd = window.Handle;
            lock (windows) windows[Hwnd] = this;
        }

        public IntPtr Hwnd { get; }

        protected virtual void WndProc(ref Message m)
        {
        }

        void Deliver(Message m)
        {
            WndProc(ref m);
        }

        static MessageWindow Find(IntPtr hwnd)
        {
            lock (windows) return windows.TryGetValue(hwnd, out var w) ? w : null;
        }

        public static void SendMessage(ref Message m)
        {
            var w = Find(m.HWnd);
            if (w == null) return;
            var msg = m;
            if (w.window.InvokeRequired) w.window.Invoke((Action)(() => w.Deliver(msg)));
            else w.Deliver(msg);
        }

        public static bool PostMessage(ref Message m)
        {
            var w = Find(m.HWnd);
            if (w == null) return false;
            var msg = m;
            w.window.BeginInvoke((Action)(() => w.Deliver(msg)));
            return true;
        }

        public void Dispose()
        {
            lock (windows) windows.Remove(Hwnd);
            window.Dispose();
        }
    }
}
