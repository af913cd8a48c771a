/*
 * Forwards custom download window messages to one DownloadItem: WM_Download makes it repaint,
 * while the validation, error and completion messages pass their id to DownMessage.
 */
using Microsoft.WindowsCE.Forms;

using ZenbeNia.UpdateModule.Ent;

namespace ZenbeNia.UpdateModule.Component
{
    public class WM : MessageWindow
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
            // Every message, handled or not, still goes through the base MessageWindow processing.
            base.WndProc(ref m);
        }
    }
}
