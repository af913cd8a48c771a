/*
 * Converts between tables and separated text using an AbstractXML's separators. To build, callers
 * push fields, end each row, end each table with its name, and then take the text; each step
 * clears the buffer it consumed. To read, PopListTable splits text back into a TableList, and
 * FPopLine streams a file's rows as field arrays.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using ZenbeNia.Web.Analysis;
using ZenbeNia.Web.Core;

namespace ZenbeNia.Web.Utility
{
    /// <summary>
    /// 数据格式: 字段以 FieldsChar 分隔, 每行以 RowsChar 结束; 表为表名一行加其各行, 以 TableChar 结束
    /// </summary>
    public class ResultAnalysis
    {
        private AbstractXML _xml;
        private StringBuilder _row = new StringBuilder();
        private StringBuilder _rows = new StringBuilder();
        private StringBuilder _tables = new StringBuilder();
        private bool _hasField;

        public ResultAnalysis(AbstractXML xml)
        {
            _xml = xml;
        }

        public void PushField(string field)
        {
            if (_hasField)
            {
                _row.Append(_xml.FieldsChar);
            }
            _row.Append(field);
            _hasField = true;
        }

        public void PushRow(string row)
        {
            // A non-null row argument is written as given, and the fields pushed so far are
            // discarded.
            _rows.Append(row ?? _row.ToString()).Append(_xml.RowsChar);
            _row.Length = 0;
            _hasField = false;
        }

        public void PushTable(string name)
        {
            // The name comes first. With default separators, table "T" holding row "a\tb" gives
            // "T\r\na\tb\r\n<*>".
            _tables.Append(name).Append(_xml.RowsChar).Append(_rows).Append(_xml.TableChar);
            _rows.Length = 0;
        }

        public string PushFinish()
        {
            string result = _tables.ToString();
            _tables.Length = 0;
            return result;
        }

        public TableList PopListTable(string content)
        {
            TableList list = new TableList();
            foreach (string table in content.Split(new string[] { _xml.TableChar }, StringSplitOptions.RemoveEmptyEntries))
            {
                // rows[0] is the table name. The trailing row separator leaves an empty last
                // entry, which the loop skips.
                string[] rows = table.Split(new string[] { _xml.RowsChar }, StringSplitOptions.None);
                TableEntity entity = new TableEntity(rows[0]);
                for (int i = 1; i < rows.Length; i++)
                {
                    if (rows[i].Length == 0)
                    {
                        continue;
                    }
                    TableEntity.RowEntity row = new TableEntity.RowEntity();
                    row.Field.AddRange(rows[i].Split(new string[] { _xml.FieldsChar }, StringSplitOptions.None));
                    entity.Rows.Add(row);
                }
                list.Add(entity);
            }
            return list;
        }

        /// <summary>
        /// 逐行读取数据文件, 每行为字段数组, 最后返回 null
        /// </summary>
        public IEnumerable FPopLine(string file)
        {
            string text = File.ReadAllText(file, Encoding.UTF8);
            // Nothing is read until enumeration starts. The whole file is then loaded at once, and
            // empty lines are dropped.
            foreach (string row in text.Split(new string[] { _xml.RowsChar }, StringSplitOptions.RemoveEmptyEntries))
            {
                yield return row.Split(new string[] { _xml.FieldsChar }, StringSplitOptions.None);
            }
            yield return null;
        }
    }
}
