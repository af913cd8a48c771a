namespace ZenbeNia.Data
{
    /// <summary>
    /// One layer for the screens, one for the upload thread, and the one the web client registers.
    /// </summary>
    public static class DalFactory
    {
        private static IDALayer sql;
        private static IDALayer async;
        private static IDALayer web;

        public static IDALayer GetSql()
        {
            return sql ?? (sql = new SqlCeDALayer());
        }

        public static IDALayer AsyncSql()
        {
            return async ?? (async = new SqlCeDALayer());
        }

        public static IDALayer WebCompentSql()
        {
            return web;
        }

        public static void SetProvider(IDALayer provider)
        {
            web = provider;
        }
    }
}
