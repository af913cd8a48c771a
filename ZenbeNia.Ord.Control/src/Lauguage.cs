using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;


namespace ZenbeNia.Ord.Control
{
    /// <summary>
    /// 改变语言，从而改变程序，完成多语言支持
    /// </summary>
    /// <remarks>
    /// 使用方法：
    /// private static System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMenu));
    /// 替换成
    /// private static Lauguage resources = new Lauguage(typeof(frmMenu));
    /// </remarks>
    public class Lauguage : ComponentResourceManager
    {
        public Lauguage()
            : base()
        {
        }

        public Lauguage(Type t)
            : base(t)
        {
        }

        /// <summary>
        /// 应用资源
        /// </summary>
        /// <param name="value">控件</param>
        /// <param name="objectName">控件的名字</param>
        /// <remarks>
        /// 默认使用 CultureInfo.CurrentCulture
        /// </remarks>
        public void ApplyResources(Object value, string objectName)
        {
            // The culture is read at each call, so changing CurrentCulture before calling switches
            // which resource set is applied to the control.
            base.ApplyResources(value, objectName, CultureInfo.CurrentCulture);
        }

    }
}
