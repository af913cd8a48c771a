using System;
using Tallafen.Properties;

namespace Tallafen
{
    /// <summary>
    /// 制作集包
    /// </summary>
    public class FrmMakeBag : ZenbeNia.Ord.Control.View
    {
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.ScanBag);
            base.OnActivated(e);
        }
    }
}
