/*
 * Holds two process-wide data-access layers, from DalFactory.GetSql and DalFactory.AsyncSql, both
 * set up with the client configuration's connection string in the static constructor. Release
 * frees both, and SqlString forwards to Utility.SqlString.
 */
namespace Tallafen.Bll
{
    using ZenbeNia.Data;
    using ZenbeNia.Web.Analysis;

    public static class Dalyer
    {
        public static IDALayer SqlCE;
        public static IDALayer SqlAsync;

        static Dalyer()
        {
            SqlCE = DalFactory.GetSql();
            SqlAsync = DalFactory.AsyncSql();
            SqlCE.Init(ClientXml.Instance.ConnectionString);
            SqlAsync.Init(ClientXml.Instance.ConnectionString);
        }

        public static void Release()
        {
            SqlCE.Release();
            SqlAsync.Release();
        }

        public static string SqlString(object obj)
        {
            return Utility.SqlString(obj);
        }
    }
}
