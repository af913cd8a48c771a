/*
 * Holds the separators that split text into fields, rows and tables, plus a where separator and a
 * password string. The defaults are tab, CRLF, "<*>" and "<?>". ResultAnalysis reads the field,
 * row and table separators both when building text and when parsing it, so both sides need the
 * same values.
 */
namespace ZenbeNia.Web.Analysis
{
    /// <summary>
    /// 配置的分隔符: 字段, 行, 表, 条件
    /// </summary>
    public abstract class AbstractXML
    {
        private string _fieldschar = "\t";
        private string _rowschar = "\r\n";
        private string _tablechar = "<*>";
        private string _wherechar = "<?>";
        private string _password = string.Empty;

        public string FieldsChar
        {
            get { return _fieldschar; }
            set { _fieldschar = value; }
        }

        public string RowsChar
        {
            get { return _rowschar; }
            set { _rowschar = value; }
        }

        public string TableChar
        {
            get { return _tablechar; }
            set { _tablechar = value; }
        }

        public string WhereChar
        {
            get { return _wherechar; }
            set { _wherechar = value; }
        }

        /// <summary>
        /// 连接串的解密密码
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }
}
