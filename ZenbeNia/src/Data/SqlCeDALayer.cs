/*
 * Implements IDALayer over one SqlCeConnection, which Init must create before any other call. Each
 * query goes through Run, which holds a lock for the whole call, opens the connection if it is
 * closed, and passes a fresh command to the work. Afterwards Run closes the connection unless Open
 * has set the opened flag. RunTransaction builds on Run for the bulk methods, and Fill maps reader
 * columns onto properties by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Reflection;
using ZenbeNia.Data.DALayer;

namespace ZenbeNia.Data
{
    /// <summary>
    /// The local SQL Server Compact database.
    /// </summary>
    public class SqlCeDALayer : IDALayer
    {
        private SqlCeConnection connection;
        /// <summary>
        /// True between Open and Close; Run reads it to decide whether to leave the connection open
        /// after a call.
        /// </summary>
        private bool opened = false;
        /// <summary>
        /// Run holds this lock for a whole call, including any reader or bulk handler, so other
        /// threads wait until it returns. Calls made from inside the handler re-enter, since
        /// Monitor locks are reentrant.
        /// </summary>
        private readonly object lockConnection = new object();

        public void Init(string connectionString)
        {
            connection = new SqlCeConnection(connectionString);
        }

        public void Release()
        {
            connection.Dispose();
        }

        public void Open()
        {
            lock (lockConnection)
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
                opened = true;
            }
        }

        public void Close()
        {
            lock (lockConnection)
            {
                opened = false;
                connection.Close();
            }
        }

        /// <summary>
        /// Runs work on an open connection, opening it for this call alone when needed.
        /// </summary>
        private T Run<T>(Func<SqlCeCommand, T> work)
        {
            lock (lockConnection)
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
                try
                {
                    using (SqlCeCommand cmd = (SqlCeCommand)connection.CreateCommand())
                    {
                        // The command is disposed before the finally block runs, so a connection
                        // opened only for this call is closed even when work throws.
                        return work(cmd);
                    }
                }
                finally
                {
                    if (!opened)
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs work in one transaction, committed when it returns and rolled back when it throws.
        /// </summary>
        private void RunTransaction(Action<SqlCeCommand> work)
        {
            Run(cmd =>
            {
                // If work throws, Commit is skipped and disposing the transaction rolls it back.
                // The exception then passes through Run, which still closes a connection it
                // opened.
                using (DbTransaction tran = connection.BeginTransaction())
                {
                    cmd.Transaction = tran;
                    work(cmd);
                    tran.Commit();
                }
                return 0;
            });
        }

        public int ExecuteNonQuery(string sql, DbParameter[] parameters)
        {
            return Run(cmd =>
            {
                cmd.CommandText = sql;
                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }
                return cmd.ExecuteNonQuery();
            });
        }

        public object ExecuteScalar(string sql)
        {
            return Run(cmd =>
            {
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            });
        }

        public void ExecuteReader(string sql, ReaderDelegateHandler handler)
        {
            Run(cmd =>
            {
                cmd.CommandText = sql;
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    handler(reader);
                }
                return 0;
            });
        }

        public void ExecuteReader<T>(string sql, IList<T> list) where T : new()
        {
            ExecuteReader(sql, reader =>
            {
                while (reader.Read())
                {
                    // Properties with no matching column keep whatever the T constructor set.
                    list.Add(Fill(reader, new T()));
                }
            });
        }

        public T ExecuteReaderToObject<T>(string sql) where T : class, new()
        {
            T result = null;
            ExecuteReader(sql, reader =>
            {
                if (reader.Read())
                {
                    result = Fill(reader, new T());
                }
            });
            return result;
        }

        /// <summary>
        /// Sets each property named like a column to that column's value; nulls leave the default.
        /// </summary>
        private static T Fill<T>(DbDataReader reader, T item)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // GetProperty matches only public properties and is case-sensitive, so a column
                // "Name" fills property Name but not name.
                PropertyInfo property = typeof(T).GetProperty(reader.GetName(i));
                if (property != null && property.CanWrite && !reader.IsDBNull(i))
                {
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // Enum properties take the raw column value through Enum.ToObject, so an int 2
                    // becomes the member with value 2. Other types go through Convert.ChangeType,
                    // which throws for unconvertible values such as text "abc" into int.
                    property.SetValue(item, type.IsEnum ? Enum.ToObject(type, reader.GetValue(i)) : Convert.ChangeType(reader.GetValue(i), type), null);
                }
            }
            return item;
        }

        public DbParameter CreateParam(string name, DbType type)
        {
            using (SqlCeCommand cmd = new SqlCeCommand())
            {
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = name;
                param.DbType = type;
                return param;
            }
        }

        public void BulkOption(BulkUpdateHandler handler)
        {
            RunTransaction(cmd => handler(cmd));
        }

        public void BulkCopy(string select, BulkCopyHandler handler)
        {
            RunTransaction(cmd =>
            {
                cmd.CommandText = select;
                // The result set runs on the transactional command, so rows inserted through it
                // commit or roll back with the rest.
                using (SqlCeResultSet resultSet = cmd.ExecuteResultSet(ResultSetOptions.Updatable))
                {
                    // The record's columns follow the select's column list. Nothing here inserts
                    // it, so the handler must fill it and call Insert on the result set.
                    handler(resultSet, resultSet.CreateRecord());
                }
            });
        }
    }
}
