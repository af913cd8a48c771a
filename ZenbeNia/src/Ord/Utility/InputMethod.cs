/*
 * Drives one shared soft input panel. The one-argument SwitchInput toggles it: it hides the panel
 * when it is enabled, and otherwise goes through the two-argument form, which picks the input
 * method whose name equals method and then enables the panel.
 */
using Microsoft.WindowsCE.Forms;

namespace ZenbeNia.Ord.Utility
{
    /// <summary>
    /// 软键盘输入法
    /// </summary>
    public static class InputMethod
    {
        private static readonly InputPanel panel = new InputPanel();

        /// <summary>
        /// 打开或关闭输入面板
        /// </summary>
        public static void SwitchInput()
        {
            SwitchInput(null);
        }

        /// <summary>
        /// 打开或关闭输入面板; method 为要使用的输入法名称, null 为当前输入法
        /// </summary>
        public static void SwitchInput(string method)
        {
            if (panel.Enabled)
            {
                HideInput();
            }
            else
            {
                SwitchInput(null, method);
            }
        }

        /// <summary>
        /// 以名称为 method 的输入法打开输入面板; title 为提示标题
        /// </summary>
        public static void SwitchInput(string title, string method)
        {
            // A name that matches none of the panel's input methods leaves the current one
            // selected.
            foreach (Microsoft.WindowsCE.Forms.InputMethod im in panel.InputMethods)
            {
                if (im.Name == method)
                {
                    panel.CurrentInputMethod = im;
                }
            }
            panel.Enabled = true;
        }

        public static void HideInput()
        {
            panel.Enabled = false;
        }
    }
}
