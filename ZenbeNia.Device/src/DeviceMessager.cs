/*
 * Base for device classes that report progress text. ShowMessage stores the latest text, which
 * subclasses read through Message, then passes it to any ShowMessageEvent subscribers on the
 * caller's thread.
 */
using System;

namespace ZenbeNia.Device
{
    public abstract class DeviceMessager
    {
        private String msg = String.Empty;
        protected String Message
        {
            get { return msg; }
        }
        private ShowMessageHandler showmsg;
        public event ShowMessageHandler ShowMessageEvent
        {
            add { showmsg += value; }
            remove { showmsg -= value; }
        }
        protected void ShowMessage(String msg)
        {
            this.msg = msg;
            if (showmsg != null)
                showmsg(msg);
        }
    }
}
