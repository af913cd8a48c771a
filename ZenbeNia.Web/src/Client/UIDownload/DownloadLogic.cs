/*
 * Holds no state or logic: the class has only an empty public constructor, so creating it does
 * nothing.
 */
using System.Windows.Forms;
using ZenbeNia.Web.Analysis;
using ZenbeNia.Web.Client.SPWeb;
using ZenbeNia.Web.Core;
using ZenbeNia.Web.HttpDownload;
using ZenbeNia.Web.Utility;

namespace ZenbeNia.Web.Client.UIDownload
{
    /// <summary>
    /// web服务或http下载数据逻辑
    /// </summary>
    public class DownloadLogic
    {
        public DownloadLogic()
        {
        }


    }
}
