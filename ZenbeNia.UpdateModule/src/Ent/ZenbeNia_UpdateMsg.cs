/*
 * Fixed numeric codes naming update steps: verification, download and apply. Sender and receiver
 * must agree on each number.
 */
namespace ZenbeNia.UpdateModule.Ent
{
    /// <summary>
    /// 更新程序的窗口消息
    /// </summary>
    public enum ZenbeNia_UpdateMsg
    {
        /// <summary>单个文件下载完, 校验中</summary>
        Verify = 1042,
        /// <summary>MD5校验失败</summary>
        VerifyError = 1043,
        ApplyStart = 1056,
        ApplyComplete = 1057,
        DownLoadFial = 1104,
        /// <summary>单个文件下载成功</summary>
        DownLoadFinish = 1113,
        /// <summary>全部文件下载完成</summary>
        DownLoadComplete = 1120
    }
}
