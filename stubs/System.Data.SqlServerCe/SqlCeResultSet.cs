// Stand-in for SQL Server Compact's updatable result set off the device: for a command
// "select columns from table", each inserted record becomes an INSERT into that table on the
// command's connection and transaction.
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Unlike SQL Server Compact's SqlCeResultSet, which is itself a data reader that can read,
    /// scroll and update rows, this stub only inserts new records into the table its select names,
    /// and throws unless the options include Updatable.
    /// </summary>
    public enum ResultSetOptions
    {
        None = 0,
        Updatable = 1
    }

    public sealed class SqlCeResultSet : IDisposable
    {
        readonly DbCommand insert;
        readonly int columns;

        internal SqlCeResultSet(SqlCeCommand select, ResultSetOptions options)
        {
            var m = Regex.Match(select.CommandText, @"^\s*select\s+(.+?)\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success || (options & ResultSetOptions.Updatable) == 0)
                throw new SqlCeException("An updatable result set needs \"select columns from table\": " + select.CommandText, null);
            string[] names = m.Groups[1].Value.Split(',').Select(c => c.Trim()).ToArray();
            columns = names.Length;
            insert = select.Connection.CreateCommand();
            insert.Transaction = select.Transaction;
            insert.CommandText = string.Format("insert into {0} ({1}) values ({2})", m.Groups[2].Value,
                string.Join(",", names), string.Join(",", names.Select((c, i) => "@p" + i)));
            for (int i = 0; i < columns; i++)
            {
                var p = insert.CreateParameter();
                p.ParameterName = "@p" + i;
                insert.Parameters.Add(p);
            }
        }

        public SqlCeUpdatableRecord CreateRecord() => new SqlCeUpdatableRecord(columns);

        public void Insert(SqlCeUpdatableRecord record)
        {
            for (int i = 0; i < columns; i++)
                insert.Parameters[i].Value = record.Values[i] ?? DBNull.Value;
            insert.ExecuteNonQuery();
        }

        public void Dispose() => insert.Dispose();
    }

    public sealed class SqlCeUpdatableRecord
    {
        internal readonly object[] Values;

        internal SqlCeUpdatableRecord(int fieldCount)
        {
            Values = new object[fieldCount];
        }

        public int SetValues(params object[] values)
        {
            int n = Math.Min(values.Length, Values.Length);
            Array.Copy(values, Values, n);
            return n;
        }
    }
}
