/*
 * Holds parsed download results: a TableList is a list of tables, each table has a name and its
 * rows, and each row is a list of field strings. ResultAnalysis.PopListTable fills these from
 * separated text. DownResultType names the two result shapes, a table list or a plain string.
 */
using System.Collections.Generic;

namespace ZenbeNia.Web.Core
{
    /// <summary>
    /// 下载结果: 表的列表
    /// </summary>
    public class TableList : List<TableEntity>
    {
    }

    /// <summary>
    /// 一张下载的表, ClientName 为配置文件 Down/Table 的 ClientName
    /// </summary>
    public class TableEntity
    {
        private string _clientname;
        private List<RowEntity> _rows = new List<RowEntity>();

        public TableEntity(string clientName)
        {
            _clientname = clientName;
        }

        public string ClientName
        {
            get { return _clientname; }
        }

        public List<RowEntity> Rows
        {
            get { return _rows; }
        }

        public class RowEntity
        {
            private List<string> _field = new List<string>();

            public List<string> Field
            {
                get { return _field; }
            }
        }
    }

    /// <summary>
    /// Web服务下载结果类型
    /// </summary>
    public enum DownResultType
    {
        ListTable,
        String
    }
}
