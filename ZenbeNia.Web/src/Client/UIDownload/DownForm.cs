using System.Windows.Forms;

namespace ZenbeNia.Web.Client.UIDownload
{
    /// <summary>
    /// 界面下载窗体 (0: Http下载, 1: Web服务下载); only the obsolete WebClient methods name it.
    /// </summary>
    public class DownForm : Form
    {
        public DownForm(int downType)
        {
        }
    }
}
