/*
 * Shows the system task bar while this view is active and hides it again when the view closes,
 * setting the title on each activation.
 */
using System;
using ZenbeNia.Device.Core;

namespace Tallafen
{
    /// <summary>
    /// 系统任务: 打开时显示系统任务栏, 关闭时再隐藏
    /// </summary>
    public class frmTask : ZenbeNia.Ord.Control.View
    {
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle("系统任务");
            Sys.TastBarVisible(true);
            base.OnActivated(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Sys.TastBarVisible(false);
            base.OnClosed(e);
        }
    }
}
