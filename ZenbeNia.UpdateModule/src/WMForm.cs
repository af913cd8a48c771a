/*
 * Hidden message window that turns a DownLoadComplete message into a call to the owning MainForm's
 * DownComplete; every message, handled or not, is then passed to the base WndProc.
 */
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using ZenbeNia.UpdateModule.Ent;
using ZenbeNia.UpdateModule.Configure;

namespace ZenbeNia.UpdateModule
{
	/// <summary>
	/// MainForm ?????????????
	/// </summary>
	public class WMForm: MessageWindow
	{
        
        MainForm _form;
        public WMForm(MainForm form)
        {
            _form = form;
        }
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            switch (m.Msg)
            {
                //下载完成消息通知
                case (int)ZenbeNia_UpdateMsg.DownLoadComplete:
                    _form.DownComplete();
                    break;
               
            }
            base.WndProc(ref m);
        }
	}
}
