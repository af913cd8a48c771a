namespace ZenbeNia.UpdateModule
{
    public static class CommonVaribles
    {
        /// <summary>
        /// 启动更新的主程序进程号 (参数 pid=n)
        /// </summary>
        public static int MainAppProcessId;
    }
}
