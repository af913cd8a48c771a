using System;
using Tallafen.Properties;

namespace Tallafen
{
    /// <summary>
    /// 入站操作
    /// </summary>
    public class FrmComeIn : ZenbeNia.Ord.Control.View
    {
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.ScanComeIn);
            base.OnActivated(e);
        }
    }
}
