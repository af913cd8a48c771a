// Stand-in for SQL Server Compact's SqlCeCommand off the device: runs on SQLite, turning the T-SQL
// forms the program's SQL uses into SQLite's: "with(nolock)" is dropped, "datediff(day, a, b)" and
// "getdate()" become functions of the connection, and an identity key becomes SQLite's own.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Wraps a SQLite command. Setting CommandText keeps the caller's text for the getter and gives
    /// the inner command a rewritten form, whereas SQL Server Compact runs the T-SQL as given.
    /// Execution goes through SqlCeException.Run, and readers come back wrapped in SqlCeDataReader.
    /// </summary>
    public sealed class SqlCeCommand : DbCommand
    {
        static readonly Regex NoLock = new Regex(@"\s*with\s*\(\s*nolock\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex Identity = new Regex(@"\b\w+\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+(not\s+null|primary\s+key))*", RegexOptions.IgnoreCase);
        static readonly Regex DateDiff = new Regex(@"\bdatediff\s*\(\s*(\w+)\s*,", RegexOptions.IgnoreCase);

        internal readonly SqliteCommand Inner = new SqliteCommand();
        SqlCeConnection connection;
        string commandText;

        public SqlCeCommand()
        {
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value; Inner.CommandText = value == null ? null : ToSqlite(value); }
        }

        static string ToSqlite(string sql)
        {
            sql = Identity.Replace(NoLock.Replace(sql, ""), "INTEGER PRIMARY KEY AUTOINCREMENT");
            // CAST gives the result INTEGER affinity, so a comparison with '20' compares numbers.
            for (Match m = DateDiff.Match(sql); m.Success; m = DateDiff.Match(sql, m.Index + 1))
            {
                int depth = 0, end = m.Index + m.Length;
                for (; end < sql.Length && (depth > 0 || sql[end] != ')'); end++)
                    depth += sql[end] == '(' ? 1 : sql[end] == ')' ? -1 : 0;
                sql = sql.Substring(0, m.Index) + "CAST(datediff('" + m.Groups[1].Value + "'," +
                      sql.Substring(m.Index + m.Length, end - m.Index - m.Length) + ") AS INTEGER)" + sql.Substring(end + 1);
            }
            return sql;
        }

        public override int CommandTimeout { get => Inner.CommandTimeout; set => Inner.CommandTimeout = value; }
        public override CommandType CommandType { get => Inner.CommandType; set => Inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => Inner.UpdatedRowSource; set => Inner.UpdatedRowSource = value; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SqlCeConnection)value; Inner.Connection = connection?.Inner; }
        }

        protected override DbParameterCollection DbParameterCollection => Inner.Parameters;

        protected override DbTransaction DbTransaction
        {
            get { return Inner.Transaction; }
            set { Inner.Transaction = (SqliteTransaction)value; }
        }

        public override void Cancel() => Inner.Cancel();
        public override void Prepare() => Inner.Prepare();
        protected override DbParameter CreateDbParameter() => Inner.CreateParameter();
        public override int ExecuteNonQuery() => SqlCeException.Run(() => Inner.ExecuteNonQuery());
        public override object ExecuteScalar() => SqlCeException.Run(() => Inner.ExecuteScalar());

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) =>
            new SqlCeDataReader(SqlCeException.Run(() => Inner.ExecuteReader(behavior)));

        /// <summary>
        /// For "select columns from table": a result set that inserts rows into that table.
        /// </summary>
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options) => new SqlCeResultSet(this, options);

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
