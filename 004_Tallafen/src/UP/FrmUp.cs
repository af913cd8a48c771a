using System;
using Tallafen.Properties;

namespace Tallafen.UP
{
    /// <summary>
    /// 数据上传
    /// </summary>
    public class FrmUp : ZenbeNia.Ord.Control.View
    {
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.DataUp);
            base.OnActivated(e);
        }
    }
}
