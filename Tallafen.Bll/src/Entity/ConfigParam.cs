namespace Tallafen.Entity
{
    /// <summary>
    /// 程序参数, 由 ConfigLogic 读写
    /// </summary>
    public class ConfigParam
    {
        /// <summary>配置密码</summary>
        public string Password { get; set; }
        /// <summary>上次登录的用户</summary>
        public string UserID { get; set; }
        public string POSID { get; set; }
        /// <summary>蓝牙秤类型</summary>
        public string BlueEntType { get; set; }
        /// <summary>自动上传</summary>
        public bool UpLoad { get; set; }
        /// <summary>自动上传间隔 (分钟), -1 不上传</summary>
        public string UpInterval { get; set; }
        public string WebservicesURL { get; set; }
        /// <summary>服务器上的程序版本</summary>
        public string ServerVer { get; set; }
    }
}
