using System;
using Tallafen.Properties;

namespace Tallafen
{
    /// <summary>
    /// 基础数据下载
    /// </summary>
    public class FrmInitdata : ZenbeNia.Ord.Control.View
    {
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.TitleDataDown);
            base.OnActivated(e);
        }
    }
}
