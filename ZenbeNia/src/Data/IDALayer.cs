using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ZenbeNia.Data.DALayer;

namespace ZenbeNia.Data
{
    /// <summary>
    /// Data access on the local database. A call made while the layer is not opened opens the
    /// connection for itself and closes it afterwards; Open keeps it open until Close.
    /// </summary>
    public interface IDALayer
    {
        void Init(string connectionString);
        void Release();
        void Open();
        void Close();
        int ExecuteNonQuery(string sql, DbParameter[] parameters);
        object ExecuteScalar(string sql);
        void ExecuteReader(string sql, ReaderDelegateHandler handler);
        /// <summary>
        /// Adds one T per row, each property filled from the column of the same name.
        /// </summary>
        void ExecuteReader<T>(string sql, IList<T> list) where T : new();
        /// <summary>
        /// The first row as a T, or null when there is none.
        /// </summary>
        T ExecuteReaderToObject<T>(string sql) where T : class, new();
        DbParameter CreateParam(string name, DbType type);
        /// <summary>
        /// Runs the handler's commands in one transaction: all of them stand, or none.
        /// </summary>
        void BulkOption(BulkUpdateHandler handler);
        /// <summary>
        /// Hands the handler an updatable result set over "select columns from table" and a record
        /// to insert through it, in one transaction.
        /// </summary>
        void BulkCopy(string select, BulkCopyHandler handler);
    }
}
