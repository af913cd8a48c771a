using System;
using Tallafen.Properties;

namespace Tallafen
{
    /// <summary>
    /// 派件操作
    /// </summary>
    public class FrmGiveOut : ZenbeNia.Ord.Control.View
    {
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.ScanGiveout);
            base.OnActivated(e);
        }
    }
}
