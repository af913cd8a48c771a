/*
 * Moves rows between the local database and the web side, driven by the table entries in the
 * shared ClientXml settings. WebUpload runs each requested table's select commands and feeds every
 * field, row and table into the shared ResultAnalysis to build the upload text. It also queues
 * mark commands in ParamsCollection, and WebUploadComplete must be called after a good upload to
 * run and clear them. HttpDownload (row files read through Analysis.FPopLine) and WebDownload
 * (already parsed TableList rows) write into each configured local table. They can first empty the
 * table or delete rows by key, then use the provider's BulkCopy when enabled or one insert per
 * row, reporting progress through MessageShow.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlServerCe;

using ZenbeNia.Web.Utility;
using ZenbeNia.Web.Analysis;
using ZenbeNia.Web.Core;
using System.Collections;
using ZenbeNia.Data;
using System.Data.Common;
using System.Data;
using System.IO;

using ZenbeNia.Web.Client.Properties;
namespace ZenbeNia.Web.Client
{
    /// <summary>
    /// 客户端实现上传下载逻辑
    /// </summary> 
    public sealed class DefaultLogicClient:ILogicClient
    {
        /// <summary>
        /// Progress interval for HttpDownload, used when rows are written without a per-row delete.
        /// </summary>
        private const Int32 ROWCOUNTHTTP = 1000;
        /// <summary>
        /// Progress interval for WebDownload, and for HttpDownload when each row also runs a keyed
        /// delete.
        /// </summary>
        private const Int32 ROWCOUNTWEB = 300;
        /// <summary>
        /// Separates several select commands inside one upload SqlCommand, and separates field
        /// values in the error text built on the bulk-copy paths.
        /// </summary>
        private const char CMDSplite = '|';
        public DefaultLogicClient() :
            base()
        { 
        }

        public override string WebUpload(string param)
        {
            MessageShow(Resource.GetUpData);

            StringBuilder tablenames = new StringBuilder();
            Boolean _hasRows = false;
            // The text after the first '|' is a ';'-separated list of {table:args} entries; e.g.
            // "x|{A:1,2};{B}" gives table A with args ["1","2"] and table B with none. A param
            // without '|' makes the index throw.
            string[] data = param.Split('|')[1].Split(';');
            foreach (String x in data)
            {
                // For "{A:1,2}" the braces are trimmed and the split on ':' gives "A" and "1,2".
                // The args fill the {0}, {1}… placeholders of both SqlCommand and UpCommand.
                string[] db = x.TrimStart('{').TrimEnd('}').Split(':');
                string tabname = db[0];
                string[] cols = db.Length > 1 ? db[1].Split(',') : null;
                ClientXml.Up upnode = cxml.UpList[tabname];
                // Collects the display names of all requested tables for the closing message.
                tablenames.Append(upnode.Value + ",");
                string sqlcom = cols == null ? upnode.SqlCommand : String.Format(upnode.SqlCommand, cols);
                //上传回复标记状态
                String _upcommand = cols == null ? upnode.UpCommand : String.Format(upnode.UpCommand, cols);
                // Keys are upper-cased, and so are field names at the comparison, so the key match
                // ignores case; a blank PK means no keys.
                String[] _pk = upnode.PK.Trim().Length > 0 ? upnode.PK.ToUpper().Split(',') : new String[] { };
                // A table without keys is marked by its one shared command, run with the per-row ones.
                if (_pk.Length == 0 && _upcommand.Length > 0)
                    ParamsCollection.Add(_upcommand);
                // Appending "where 1=1" lets every key clause start with " and". If the command
                // already contains "where" (any case), the clauses extend its existing condition
                // instead.
                if (_upcommand.Length > 0 && _pk.Length > 0 && _upcommand.IndexOf("where", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    _upcommand += " where 1=1 ";
                }
                // One entry may hold several selects joined by '|'; the first is treated as the
                // main table.
                String[] sqlCmdList = sqlcom.Split(CMDSplite);
                // Key clauses are added only for rows of the first select. Rows of later selects
                // still add a mark command, but it is _upcommand without key clauses.
                Boolean mainOrder = true; //第一条主表记录
                int idx=0;
                foreach (String item in sqlCmdList)
                {
                    _dal.ExecuteReader(item, (dr) =>
                    {
                        Int32 fieldCount = dr.FieldCount;

                        while (dr.Read())
                        { 
                            // Set once any select of any table yields a row; it decides between
                            // returning content and "__empty".
                            if (!_hasRows)
                                _hasRows = true;
                            var sb = new StringBuilder(_upcommand);
                            for (int i = 0; i < fieldCount; i++)
                            {
                                string result = string.Empty;
                                if (dr.GetFieldType(i).FullName == "System.Boolean" && result != DBNULL)
                                {
                                    // Booleans go out as "1" or "0" and database nulls as the
                                    // "NULL" marker. Every other type is sent as its trimmed text.
                                    result = dr.IsDBNull(i) ? DBNULL : (dr.GetBoolean(i) ? 1 : 0).ToString();
                                }
                                else
                                {
                                    result = dr.IsDBNull(i) ? DBNULL : dr[i].ToString().Trim();
                                }        
                                if (mainOrder && result != DBNULL && _upcommand.Length > 0 && _pk.Length > 0 && -1 != Array.IndexOf<string>(_pk, dr.GetName(i).ToUpper()))
                                {                                   
                                    // E.g. key ID with value O'B adds " and ID='O''B'"; doubling
                                    // the quote keeps the literal intact. Null key values add no
                                    // clause.
                                    sb.Append(String.Format(" and {0}='{1}'", dr.GetName(i), result.Replace("'", "''")));
                                }

                                // Every field is pushed, key or not; PushRow then closes the row.
                                Analysis.PushField(result);
                            }
                            Analysis.PushRow(null);
                            // Without a primary key no per-row mark command can be built, so only
                            // the table's shared command added above is left.
                            if (_pk.Length > 0) //不存在主键，则不能生成处理脚本
                                ParamsCollection.Add(sb.ToString());
                        }
                    });
                    // Names the result of each select by its position within this entry, starting
                    // at 0 for every table: two selects give __Table_0 and __Table_1.
                    Analysis.PushTable(String.Format("__Table_{0}",idx++));
                    mainOrder = false;
                }
            }
     

            // PushFinish returns everything pushed so far; an empty result switches the message to
            // "no data".
            string content= Analysis.PushFinish();
            if (content.Length == 0)
            {
                MessageShow(String.Format(Resource.NoDataUp, tablenames.ToString().TrimEnd(',')));
            }
            else
            {
                MessageShow(String.Format(Resource.DataUping, tablenames.ToString().TrimEnd(',')));
            }

            if (_hasRows)
            {
                return content;
            }
            // Sentinel returned when no select produced a row, whatever PushFinish returned.
            return "__empty";
        }

        /// <summary>
        /// Runs after a good upload: the per-row commands and the shared commands of tables without
        /// keys; Params runs only when none were built.
        /// </summary>
        public override string WebUploadComplete()
        {
            MessageShow(Resource.ChgUpFlag);
            if (ParamsCollection.Count > 0)
            {
                // BulkOption supplies one command object that is reused for each queued statement
                // in order.
                _dal.BulkOption((cmd) => 
                {
                    foreach (String item in ParamsCollection)
                    {
                        cmd.CommandText = item;
                        cmd.ExecuteNonQuery();
                    }
                });
                // Clearing prevents the next upload from running the same mark commands again.
                ParamsCollection.Clear();
            }
            else if (Params.Length > 0)
            {
                _dal.ExecuteNonQuery(Params, null);
                Params = String.Empty;
            }
            return String.Empty;
        }

        /// <summary>
        /// Each file name is "&lt;key&gt;_&lt;rowCount&gt;": "Order_Item_250.txt" gives key
        /// "Order_Item" and 250, which only feeds the progress message. A name without '_' or with
        /// a non-numeric suffix throws.
        /// </summary>
        public override void HttpDownload(String param, List<String> localfile)
        {
            MessageShow(Resource.ReadyWriteData);

            foreach (String file in localfile)
            {
                String tableName = Path.GetFileNameWithoutExtension(file);
                String key = tableName.Substring(0, tableName.LastIndexOf('_'));
                int rowCount = int.Parse(tableName.Substring(tableName.LastIndexOf('_') + 1));
                ClientXml.Down _down = cxml.DownList[key];
                if (String.IsNullOrEmpty(_down.Columns) || String.IsNullOrEmpty(_down.TableName))
                {
                    // A download entry without Columns or TableName ends the whole loop. The
                    // remaining files are neither written nor deleted.
                    break;
                }
                // Replace mode without increment: the whole table is emptied before the file is
                // loaded.
                if (_down.DeleteOldRecord && !_down.Increment)
                {
                    MessageShow(String.Format(Resource.DelData, _down.Value));
                    _dal.ExecuteNonQuery("delete from " + _down.TableName, null);
                }
                StringBuilder __deleteWhere = new StringBuilder();
                // Builds a delete template from key columns found in Columns, using each column's
                // index as the placeholder. Columns "ID,NAME,CODE" with PK "ID,CODE" gives " and
                // ID='{0}' and CODE='{2}'". Names are matched case-sensitively, and keys missing
                // from Columns are skipped.
                if (_down.DeleteOldRecord && _down.Increment)
                {
                    String[] cols = _down.Columns.Split(',');
                    String[] pk = _down.PK.Split(',');
                    foreach (String k in pk)
                    {
                        int _pkindex = Array.IndexOf<string>(cols, k);
                        if (_pkindex >= 0)
                        {
                            __deleteWhere.Append(" and ");
                            __deleteWhere.Append(k);
                            __deleteWhere.Append("='{");
                            __deleteWhere.Append(_pkindex);
                            __deleteWhere.Append("}'");
                            _pkindex++;
                        }
                    }

                }
                MessageShow(String.Format(Resource.DataWriting02, _down.Value));
                int rowindex = 0;
                // Each element is one row as a string array; a null element ends the file.
                IEnumerable tor = Analysis.FPopLine(file);
                Boolean copied = false;

                // Bulk copy is only used when rows need no keyed delete; otherwise the insert path
                // below runs.
                if (cxml.BulkCopy)
                {
                    if (!(_down.DeleteOldRecord && _down.Increment))
                    {
                        var _dalNew = DalFactory.WebCompentSql();
                        // The select fixes the record layout, so each row's values must come in
                        // the same order as Columns.
                        _dal.BulkCopy(String.Format("select {0} from {1}", _down.Columns, _down.TableName), (rsSet, rd) =>
                        {
                            StringBuilder m_log = new StringBuilder();
                            try
                            {
                                foreach (Object _o in tor)
                                {
                                    if (_o == null)
                                        break;
                                    String[] row = (String[])_o;
                                    List<Object> fields = new List<object>();
                                    foreach (String m in row)
                                    {
                                        // Holds the current row's raw values for the error text
                                        // and is emptied after every insert.
                                        m_log.Append(m);
                                        m_log.Append(CMDSplite);
                                        // The marker "NULL", in any case and surrounded by any
                                        // spaces, becomes a database null.
                                        if (m.Trim().ToUpper() == DBNULL)
                                        {
                                            fields.Add(DBNull.Value);
                                        }
                                        else
                                        {
                                            fields.Add(ZenbeNia.Data.Utility.SqlString(m.Trim()));
                                        }
                                    }
                                    Object[] ds=fields.ToArray();
                                    if (_down.DeleteOldRecord && _down.Increment)
                                    {
                                        _dalNew.ExecuteNonQuery(
                                            String.Format("delete from {0} where 1=1 {1}",
                                            _down.TableName,
                                            StringFormat.Format(__deleteWhere.ToString(), ds)),
                                            null);
                                    }
                                    rd.SetValues(ds);
                                    rsSet.Insert(rd);
                                    m_log.Remove(0, m_log.Length);
                                    if ((++rowindex) % ROWCOUNTHTTP == 0)
                                    {
                                        MessageShow(String.Format(Resource.DataWrting, _down.Value, rowindex, rowCount));
                                    }
                                }
                            }
                            catch (SqlCeException e)
                            {
                                // The message carries the file name, the count of rows already
                                // written and the failing row's values with the trailing '|'
                                // removed.
                                throw new Exception(string.Format("{0} 文件批量下载方式写入数据错误.文件名:{1}->行:{2}\n内容:{3}", DateTime.Now, file, rowindex, m_log.Remove(m_log.Length - 1, 1).ToString()), e);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception(string.Format("{0} 文件批量下载方式写入数据错误.文件名:{1}->行:{2}\n内容:{3}", DateTime.Now, file, rowindex, m_log.Remove(m_log.Length - 1, 1).ToString()), ex);
                            }

                        });
                        MessageShow(String.Format(Resource.DataWrting, _down.Value, rowindex, rowCount));
                        // Marks the file as loaded so the per-row insert path is skipped.
                        copied = true;
                    }
                }

                if (!copied)
                {
                    Int32 rowcounthttp = _down.DeleteOldRecord && _down.Increment ? ROWCOUNTWEB : ROWCOUNTHTTP;
                    _dal.BulkOption((cmd) =>
                    {
                        StringBuilder m_log = new StringBuilder();
                        foreach (Object _o in tor)
                        {
                            if (_o == null)
                                break;
                            String[] row = (String[])_o;
                            List<String> data = new List<string>();
                            foreach (String m in row)
                            {
                                if (m.Trim().ToUpper() == DBNULL)
                                {
                                    // Null markers go into the values list unquoted in lower case,
                                    // and other values go in quoted. A row "5|NULL" yields
                                    // '…',null, where the first value has passed through
                                    // SqlString.
                                    m_log.Append(String.Format("{0},", m.Trim().ToLower()));
                                    data.Add(m.Trim().ToLower());
                                }
                                else
                                {                              
                                    m_log.Append(String.Format("'{0}',", ZenbeNia.Data.Utility.SqlString(m.Trim())));                               
                                    data.Add(ZenbeNia.Data.Utility.SqlString(m.Trim()));
                                }
                            }
                            // The row with the same key values is deleted first, so an incoming
                            // row replaces the stored one instead of duplicating it.
                            if (_down.DeleteOldRecord && _down.Increment)
                            {
                                cmd.CommandText = String.Format("delete from {0} where 1=1 {1}",
                                    _down.TableName,
                                    StringFormat.Format(__deleteWhere.ToString(), data.ToArray()));
                                cmd.ExecuteNonQuery();
                            }
                            data.Clear();
                            // The trailing comma is cut from the values list before the statement
                            // is run.
                            cmd.CommandText = String.Format("insert into {0} ({1}) values ({2})",
                                _down.TableName,
                                _down.Columns,
                                m_log.ToString().Remove(m_log.Length - 1, 1));
                            cmd.ExecuteNonQuery();
                            m_log.Remove(0, m_log.Length);
                            if ((++rowindex) % rowcounthttp == 0)
                            {
                                MessageShow(String.Format(Resource.DataWrting, _down.Value, rowindex, rowCount));
                            }
                        }
                    });
                    MessageShow(String.Format(Resource.DataWrting, _down.Value, rowindex, rowCount));
                }

                MessageShow(String.Format(Resource.DelFile, tableName));
                // The file is deleted only after all its rows are written; an exception leaves it
                // on disk.
                File.Delete(file);
            }
            MessageShow(Resource.WriteComplete);
        }

        public override string WebDownload(String param, TableList tables)
        {
            MessageShow(Resource.ReadyWriteData);

            foreach (TableEntity table in tables)
            {
                int rowscount = table.Rows.Count;
                // Empty tables are skipped, which also keeps the percentage below from dividing by
                // zero.
                if (0 == rowscount)
                {
                    continue;
                }
                // The download settings are looked up by the client-side name carried in the
                // table.
                ClientXml.Down _down = cxml.DownList[table.ClientName];
                if (String.IsNullOrEmpty(_down.Columns) || String.IsNullOrEmpty(_down.TableName))
                {
                    // As in HttpDownload, a missing Columns or TableName stops all remaining
                    // tables.
                    break;
                }
                if (_down.DeleteOldRecord && !_down.Increment)
                {
                    MessageShow(String.Format(Resource.DelData, _down.Value));
                    _dal.ExecuteNonQuery("delete from " + _down.TableName, null);
                }
                MessageShow(String.Format(Resource.ReadyWriteData01, _down.Value));
                int indexrow = 0;
                StringBuilder __deleteWhere = new StringBuilder();
                // Same key-delete template as in HttpDownload: " and KEY='{columnIndex}'" for each
                // key present in Columns.
                if (_down.DeleteOldRecord && _down.Increment)
                {
                    String[] cols = _down.Columns.Split(',');
                    String[] pk = _down.PK.Split(',');
                    foreach (String k in pk)
                    {
                        int _pkindex = Array.IndexOf<string>(cols, k);
                        if (_pkindex >= 0)
                        {
                            __deleteWhere.Append(" and ");
                            __deleteWhere.Append(k);
                            __deleteWhere.Append("='{");
                            __deleteWhere.Append(_pkindex);
                            __deleteWhere.Append("}'");
                            _pkindex++;
                        }
                    }
                }
                if (cxml.BulkCopy)
                {
                    if (!(_down.DeleteOldRecord && _down.Increment))
                    {
                        String sqlcmd = String.Format("select {0} from {1}", _down.Columns, _down.TableName);
                        var _dalNew = DalFactory.WebCompentSql();
                        _dal.BulkCopy(sqlcmd, (rsSet, rd) =>
                        {
                            StringBuilder m_log = new StringBuilder();
                            try
                            {
                                foreach (TableEntity.RowEntity row in table.Rows)
                                {
                                    int fieldlen = row.Field.Count;
                                    List<object> fields = new List<object>();

                                    for (int i = 0; i < fieldlen; i++)
                                    {
                                        m_log.Append(row.Field[i].Trim());
                                        m_log.Append(CMDSplite);
                                        if (row.Field[i].Trim().ToUpper() == DBNULL)
                                        {
                                            fields.Add(DBNull.Value);
                                        }
                                        else
                                        {
                                            fields.Add(ZenbeNia.Data.Utility.SqlString(row.Field[i].Trim()));
                                        }
                                    }
                                    Object[] ds=fields.ToArray();
                                    if (_down.DeleteOldRecord && _down.Increment)
                                    {
                                        _dalNew.ExecuteNonQuery(
                                            String.Format("delete from {0} where 1=1 {1}",
                                            _down.TableName,
                                            StringFormat.Format(__deleteWhere.ToString(), ds)),
                                            null);
                                    }
                                    rd.SetValues(ds);
                                    rsSet.Insert(rd);
                                    fields.Clear();
                                    if ((++indexrow) % ROWCOUNTWEB == 0)
                                    {
                                        // Progress is an integer percentage: 300 of 900 rows
                                        // reports 33.
                                        MessageShow(String.Format(Resource.DataWrting01, _down.Value, indexrow * 100 / rowscount));
                                    }
                                }
                                MessageShow(String.Format(Resource.DataWrting01, _down.Value, indexrow * 100 / rowscount));
                            }
                            catch (SqlCeException e)
                            {
                                throw new Exception(String.Format("{0} 普通批量下载方式写入数据错误.行:{1}\n内容:{2}", DateTime.Now, indexrow, m_log.Remove(m_log.Length - 1, 1).ToString()), e);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception(String.Format("{0} 普通批量下载方式写入数据错误.行:{1}\n内容:{2}", DateTime.Now, indexrow, m_log.Remove(m_log.Length - 1, 1).ToString()), ex);
                            }

                        });
                        // The table is done; the per-row insert path below applies only when bulk
                        // copy was not used.
                        continue;
                    }
                }

                _dal.BulkOption((cmd) =>
                {
                    foreach (TableEntity.RowEntity row in table.Rows)
                    {
                        int fieldlen = row.Field.Count;
                        StringBuilder sb = new StringBuilder();
                        List<String> fields = new List<string>();
                        for (int i = 0; i < fieldlen; i++)
                        {
                            if (row.Field[i].Trim().ToUpper() == DBNULL)
                            {
                                sb.Append(String.Format("{0},", row.Field[i].Trim().ToLower()));
                                fields.Add(row.Field[i].Trim().ToLower());
                            }
                            else
                            {
                                sb.Append(String.Format("'{0}',", ZenbeNia.Data.Utility.SqlString(row.Field[i].Trim())));
                                fields.Add(ZenbeNia.Data.Utility.SqlString(row.Field[i].Trim()));
                            }
                        }
                        if (_down.DeleteOldRecord && _down.Increment)
                        {
                            cmd.CommandText = String.Format("delete from {0} where 1=1 {1}",
                                _down.TableName,
                                StringFormat.Format(__deleteWhere.ToString(), fields.ToArray()));
                            cmd.ExecuteNonQuery();
                        }
                        // One insert per row, in Columns order, with the trailing comma of the
                        // values list removed.
                        cmd.CommandText = String.Format("insert into {0} ({1}) values ({2})",
                                  _down.TableName,
                                  _down.Columns,
                                  sb.ToString().Remove(sb.Length - 1, 1));
                        cmd.ExecuteNonQuery();
                        fields.Clear();
                        if ((++indexrow) % ROWCOUNTWEB == 0)
                        {
                            MessageShow(String.Format(Resource.DataWrting01, _down.Value, indexrow * 100 / rowscount));
                        }
                    }
                });
                MessageShow(String.Format(Resource.DataWrting01, _down.Value, indexrow * 100 / rowscount));
            }
            MessageShow(Resource.WriteComplete);
            // The caller's table list is emptied after everything has been written.
            tables.Clear();
            return String.Empty;
        }

        public override string WebDownload(string param, string content)
        {            
            // This overload has no default logic and always throws.
            throw new Exception("此方法默认逻辑未实现.");
        }

    
    }
}
