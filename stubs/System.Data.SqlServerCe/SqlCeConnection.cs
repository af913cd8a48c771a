// Stand-in for SQL Server Compact's SqlCeConnection off the device: the database file named by
// "Data Source" is a SQLite database, opened through Mono.Data.Sqlite (created when missing).
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        static SqlCeConnection()
        {
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
            SqliteFunction.RegisterFunction(typeof(DateDiffFunction));
        }

        internal readonly SqliteConnection Inner = new SqliteConnection();
        string connectionString;

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Takes the SQL Server Compact string; only the data source is handed on, with the device's
        /// '\' separators turned into this system's.
        /// </summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                var builder = new DbConnectionStringBuilder { ConnectionString = value };
                var file = ((string)builder["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
                Inner.ConnectionString = "Data Source=" + file + ";Version=3";
            }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner.Close();
        public override void Open() => SqlCeException.Run(() => { Inner.Open(); return 0; });
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction();
        protected override DbCommand CreateDbCommand() => new SqlCeCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>getdate(): now, as SQL text.</summary>
    [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
    class GetDateFunction : SqliteFunction
    {
        public override object Invoke(object[] args) => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// datediff('day', a, b): the day boundaries from a to b. Dates are read as the program wrote them,
    /// in this culture's form.
    /// </summary>
    [SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
    class DateDiffFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (!"day".Equals(args[0] as string, StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("datediff " + args[0]);
            if (args[1] is DBNull || args[2] is DBNull) return DBNull.Value;
            return (long)(Convert.ToDateTime(args[2]).Date - Convert.ToDateTime(args[1]).Date).TotalDays;
        }
    }
}
