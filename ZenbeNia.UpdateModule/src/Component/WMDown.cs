/*
 * Receives the download messages posted to its handle and forwards only WM_SUCCESS to its
 * DownManager, which keeps the download queue moving. DownLogic posts these constants, and
 * DownManager also uses WM_ALLSUCCESS.
 */
using Microsoft.WindowsCE.Forms;

namespace ZenbeNia.UpdateModule.Component
{
    /// <summary>
    /// 下载完成后WM消息响应程序
    /// </summary>
    public class WMDown : MessageWindow
    {
        /// <summary>
        /// 下载进度更新
        /// </summary>
        public const int WM_UPDATE = 1041;

        /// <summary>
        /// 单项下载结束
        /// </summary>
        public const int WM_END = 1042;

        /// <summary>
        /// MD5校验失败
        /// </summary>
        public const int WM_MD5 = 1043;

        /// <summary>
        /// 下载出错
        /// </summary>
        public const int WM_DOWNERROR = 1104;

        /// <summary>
        /// 单项下载成功
        /// </summary>
        public const int WM_SUCCESS = 1113;

        /// <summary>
        /// 全部下载成功
        /// </summary>
        public const int WM_ALLSUCCESS = 1120;

        private DownManager _d;

        public WMDown(DownManager downM)
        {
            _d = downM;
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WMDown.WM_SUCCESS:     //单项更新文件下载成功
                    _d.DownloadSingleComplete();
                    break;
            }
            // Every message, handled or not, still goes to the base window procedure.
            base.WndProc(ref m);
        }
    }
}
