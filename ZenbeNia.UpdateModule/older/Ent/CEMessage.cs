namespace ZenbeNia.UpdateModule.Ent
{
    /// <summary>
    /// Codes start at 1040, which is WM_USER (0x400), so they stay clear of system messages; e.g.
    /// WM_DownloadError is 1040 + 64 = 1104.
    /// </summary>
    public class CEMessage
    {
        /// <summary>
        /// 下载
        /// </summary>
        public const int WM_Download = 1040 + 1;//DownLoad
        /// <summary>
        /// 下载验证
        /// </summary>
        public const int WM_DownloadValid = 1040 + 2;//DownLoadValid
        /// <summary>
        /// 下载验证失败
        /// </summary>
        public const int WM_DownloadValidError = 1040 + 3;//DownLoadValidError
        /// <summary>
        /// 更新
        /// </summary>
        public const int WM_Apply = 1040 + 16;
        /// <summary>
        /// 更新完成
        /// </summary>
        public const int WM_ApplyComplete = 1040 + 16 + 1;
        /// <summary>
        /// 下载异常
        /// </summary>
        public const int WM_DownloadError = 1040 + 0x40;
        /// <summary>
        /// 下载完成一个
        /// </summary>
        public const int WM_DownloadSingleComplete = 1040 + 0x49;
        /// <summary>
        /// 下载完全部
        /// </summary>
        public const int WM_DownloadComplete = 1040 + 0x50;
    }
}
