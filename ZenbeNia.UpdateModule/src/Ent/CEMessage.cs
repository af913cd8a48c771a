/*
 * Message IDs posted to WM for download and install progress. The sending side and the switch in
 * WM must use these same values, and WM handles only the download ones.
 */
namespace ZenbeNia.UpdateModule.Ent
{
    public class CEMessage
    {
        //下载中消息
        public const int WM_Download = 0x0411;
        //正在下载：校验
        public const int WM_DownloadValid = 0x0412;
        public const int WM_DownloadValidError = 0x0413;
        //安装：应用
        public const int WM_Apply = 0x0420;
        //安装完成：应用
        public const int WM_ApplyComplete = 0x0421;

        //出错信息
        public const int WM_DownloadError = 0x0450;
        //单个文件完成
        public const int WM_DownloadSingleComplete = 0x0459;
        //多个文件下载完成消息
        public const int WM_DownloadComplete = 0x0460;
    }
}
