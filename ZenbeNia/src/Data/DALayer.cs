/*
 * Callbacks receiving an open reader, a transactional command, or an updatable result set plus
 * record.
 */
using System.Data.Common;
using System.Data.SqlServerCe;

namespace ZenbeNia.Data.DALayer
{
    public delegate void ReaderDelegateHandler(DbDataReader reader);

    public delegate void BulkUpdateHandler(DbCommand command);

    public delegate void BulkCopyHandler(SqlCeResultSet resultSet, SqlCeUpdatableRecord record);
}
