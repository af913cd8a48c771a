namespace ZenbeNia.Web
{
    /// <summary>
    /// 显示进度消息
    /// </summary>
    public delegate void MessageHandler(string message);
}
