using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.Transparent
{
    /// <summary>
    /// 对话窗口类型
    /// </summary>
    public enum DialogStyle
    {
        /// <summary>
        /// 一般对话框
        /// </summary>
        Normal,
        /// <summary>
        /// 是否对话框
        /// </summary>
        YesNo,
    }
}
