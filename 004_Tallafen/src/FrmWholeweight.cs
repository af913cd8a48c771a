using System;
using Tallafen.Properties;

namespace Tallafen
{
    /// <summary>
    /// 整票称重
    /// </summary>
    public class FrmWholeweight : ZenbeNia.Ord.Control.View
    {
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle("整票称重");
            base.OnActivated(e);
        }
    }
}
