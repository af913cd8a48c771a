/*
 * A Windows CE message window that forwards download messages to its DownloadItem: progress
 * messages trigger a repaint, status messages pass their ID to DownMessage. Every message, handled
 * or not, still goes to the base WndProc.
 */
using Microsoft.WindowsCE.Forms;
using ZenbeNia.UpdateModule.Ent;

namespace ZenbeNia.UpdateModule.Component
{
    public class WM:MessageWindow
    {
        private DownloadItem item;
        public WM(DownloadItem _item)
        {
            item = _item;        
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case CEMessage.WM_Download:
                    item.RePaint();
                    break;
                case CEMessage.WM_DownloadValid:
                case CEMessage.WM_DownloadValidError:
                case CEMessage.WM_DownloadError:
                case CEMessage.WM_DownloadSingleComplete:
                case CEMessage.WM_DownloadComplete:
                    item.DownMessage(m.Msg);
                    break;
            }

            base.WndProc(ref m);
        }
    }
}
