/*
 * Loads ClientTableSchema.cfg from the assembly's folder once, when the shared Instance is first
 * used, and exposes its contents through properties and three dictionaries. Read works in a fixed
 * order. It reads the separator characters first, then the mandatory connection string, which is
 * formatted with the load folder and decrypted when a password is present. It then reads the
 * download tables, upload tables and configure tags, each keyed by a name attribute. The nested
 * Down, Up and Configure classes each hold one entry. WebClient and its ResultAnalysis both work
 * from this single shared instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Reflection;


namespace ZenbeNia.Web.Analysis
{
    /// <summary>
    /// 客户端XML里请求内容
    /// </summary>
    public class ClientXml:AbstractXML
    {
        /// <summary>
        /// Parsed configuration document; once Read has set it, a second Read call does nothing.
        /// </summary>
        private XmlDocument xmlDoc;
        
        /// <summary>
        /// Built by the static field initializer, so the file is read during type initialization.
        /// If the constructor throws, the first access to ClientXml raises
        /// TypeInitializationException wrapping the WebClientException, and later accesses throw
        /// again.
        /// </summary>
        private static readonly ClientXml _instance = new ClientXml();

        private readonly string _xmlpath;

        /// <summary>
        /// Download entries keyed by the ClientName attribute; WebClient looks keys up here to show
        /// each table's description text.
        /// </summary>
        private Dictionary<string, Down> _downList;
        /// <summary>
        /// Upload entries keyed by the Name attribute of each Up Table node.
        /// </summary>
        private Dictionary<string, Up> _upList;
        /// <summary>
        /// Configure tags keyed by their Name attribute.
        /// </summary>
        private Dictionary<string, Configure> _configure;

        /// <summary>
        /// Both flags stay false unless the ConnectionString node carries the matching attribute.
        /// </summary>
        private bool _tableCopy;
        private bool _bulkCopy;

        private string _provider;
        /// <summary>
        /// Connection string after load-folder substitution and, when a password is configured,
        /// decryption.
        /// </summary>
        private string _connectionstring;

        public static ClientXml Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Instance field initializers run before the constructor body, so this is set by the time
        /// _xmlpath is built from it. CodeBase is a file URI, and LocalPath turns it into a plain
        /// path whose directory is kept.
        /// </summary>
        private string _loadpath = Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

        private ClientXml()
        {
            // The schema file is expected beside the executing assembly.
            _xmlpath = _loadpath + "\\ClientTableSchema.cfg";

            try
            {
                Read();
            }
            catch (Exception ex)
            {
                // Any failure in Read is rethrown as WebClientException with the original kept as
                // inner exception. This covers a missing file, a missing required attribute, an
                // unparsable flag or a duplicate key.
                throw new Client.WebClientException(ex.Message,ex);
            }
           
        }

        ~ClientXml()
        {
            if (_downList != null)
            {
                _downList.Clear();
            }

        }

        private void Read()
        {
            // The device check comes first. If it fails, no file is opened and the singleton
            // cannot be created.
            if (!Device.Core.Sys.ValidSolviraPDA())
            {
                throw new Exception(Client.Properties.Resource.validPDA);
            }

            // Guard makes the load happen at most once per instance.
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
                // With no resolver, loading fetches no external DTDs or entities named in the
                // file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(_xmlpath);

                // SplitChar is optional, but when present all four attributes are required. A
                // missing one makes Attributes[...] return null and .Value throw. The names must
                // match exactly as read here, e.g. TabelsChar feeds TableChar and WheresChar feeds
                // WhereChar.
                XmlNode xnc = xmlDoc.SelectSingleNode("//Client//SplitChar");

                if (xnc != null)
                {
                    FieldsChar = xnc.Attributes["FieldsChar"].Value;
                    RowsChar = xnc.Attributes["RowsChar"].Value;
                    TableChar = xnc.Attributes["TabelsChar"].Value;
                    WhereChar = xnc.Attributes["WheresChar"].Value;
                }

                //连接串
                XmlNode gs = xmlDoc.SelectSingleNode("//Client//ConnectionString");
                // The ConnectionString node is mandatory, and without it Read throws. Within it,
                // Value and ProviderName are required, while Password, BulkCopy and TableCopy are
                // optional.
                if (gs != null)
                {
                    if (gs.Attributes.GetNamedItem("Password") != null)
                    {
                        Password = gs.Attributes["Password"].Value;
                    }

                    //解密连接串
                    _connectionstring = string.Format(gs.Attributes["Value"].Value, _loadpath);
                    

                    _provider = gs.Attributes["ProviderName"].Value;

                    // Value was first passed through string.Format with the load folder as {0},
                    // e.g. Data Source={0}\db points into the assembly folder. Decryption then
                    // runs on that formatted text, and only when Password is non-empty.
                    if (!string.IsNullOrEmpty(Password))
                    {
                        _connectionstring = Web.Security.Dc2Provider.Decryptor(_connectionstring, Password);
                    }                   

                    if (gs.Attributes.GetNamedItem("BulkCopy") != null)
                    {
                        // bool.Parse accepts True or False in any letter case; any other text
                        // throws FormatException and aborts loading.
                        _bulkCopy = bool.Parse(gs.Attributes["BulkCopy"].Value);
                    }

                    if (gs.Attributes.GetNamedItem("TableCopy") != null)
                    {
                        _tableCopy = bool.Parse(gs.Attributes["TableCopy"].Value);
                    }
                }
                else
                {
                    throw new Exception("终端配置文件数据库连接串不能为空!");
                }

                // Each section's dictionary is created even when the file has no matching nodes.
                // After a successful Read the list properties therefore return empty dictionaries,
                // not null.
                _downList = new Dictionary<string, Down>();

                XmlNodeList downTables = xmlDoc.SelectNodes("//Client//Down//Table");
                if (downTables != null)
                {
                    foreach (XmlNode xn in downTables)
                    {
                        // ClientName, Columns and TableName are required. Add throws on a repeated
                        // ClientName, so keys must be unique across all Down tables.
                        string key = xn.Attributes["ClientName"].Value;

                        // The Columns attribute becomes Columns, and the element's inner text
                        // becomes Value, its description.
                        Down down = new Down(key,xn.Attributes["Columns"].Value,xn.InnerText);

                        down.TableName = xn.Attributes["TableName"].Value;

                        // Optional flags keep the Down defaults when absent: DeleteOldRecord true,
                        // Increment false, PK empty.
                        if (xn.Attributes.GetNamedItem("DeleteOldRecord") != null)
                        {
                            down.DeleteOldRecord = bool.Parse(xn.Attributes["DeleteOldRecord"].Value);
                        }

                        if (xn.Attributes.GetNamedItem("Increment") != null)
                        {
                            down.Increment = bool.Parse(xn.Attributes["Increment"].Value);
                        }

                        if (xn.Attributes.GetNamedItem("PK") != null)
                        {
                            down.PK = xn.Attributes["PK"].Value;
                        }

                        _downList.Add(key, down); 
                    }
                }

                _upList = new Dictionary<string, Up>();

                XmlNodeList upTables = xmlDoc.SelectNodes("//Client//Up//Table");
                if (upTables != null)
                {
                    foreach (XmlNode xn in upTables)
                    {
                        
                        // Name and SqlCommand are required, while UpCommand and PK stay empty when
                        // absent. A repeated Name makes Add throw.
                        Up up = new Up(xn.Attributes["Name"].Value,xn.InnerText);
                        up.SqlCommand = xn.Attributes["SqlCommand"].Value;

                        if (xn.Attributes.GetNamedItem("UpCommand") != null)
                        {
                            up.UpCommand = xn.Attributes["UpCommand"].Value;
                        }

                        if (xn.Attributes.GetNamedItem("PK") != null)
                        {
                            up.PK = xn.Attributes["PK"].Value;
                        }


                        _upList.Add(xn.Attributes["Name"].Value,up);
                    }
                }


                _configure = new Dictionary<string, Configure>();

                XmlNodeList tags = xmlDoc.SelectNodes("//Client//Configure//Tag");
                if (tags != null)
                {
                    foreach (XmlNode xn in tags)
                    {
                        // Each Tag needs both Name and Value attributes; a duplicate Name throws.
                        Configure config = new Configure(xn.Attributes["Name"].Value, xn.Attributes["Value"].Value);
                        _configure.Add(xn.Attributes["Name"].Value, config);
                    }
                }
            }
        }

        /// <summary>
        /// The setter changes the shared instance, so every later reader of Instance sees the
        /// override instead of the file value.
        /// </summary>
        public bool TableCopy
        {
            get { return _tableCopy; }
            set { _tableCopy = value; }
        }

        public bool BulkCopy
        {
            get { return _bulkCopy; }
            set { _bulkCopy = value; }
        }

        public string ProviderName
        {
            get { return _provider; }
        }

        public string ConnectionString
        {
            get {  return _connectionstring; }
        }

        /// <summary>
        /// Returns the dictionary object itself, so entries a caller adds or removes are seen by
        /// every user of Instance.
        /// </summary>
        public Dictionary<string, Configure> ConfigureList
        {
            get { return _configure; }
        }

        public Dictionary<string, Down> DownList
        {
            get { return _downList; }
        }

        public Dictionary<string, Up> UpList
        {
            get { return _upList; }
        }

        /// <summary>
        /// One Configure Tag held as a name/value pair.
        /// </summary>
        public class Configure
        {
            string _name;
            string _value;

            public Configure(string name,string value)
            {
                _name = name;
                _value = value;
            }

            /// <summary>
            /// 标签名
            /// </summary>
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            /// <summary>
            /// 标签值
            /// </summary>
            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }
        }


        /// <summary>
        /// One download table. ClientName is its dictionary key, Columns comes from the Columns
        /// attribute and Value from the element text.
        /// </summary>
        public class Down
        {
            string _tablename;
            string _clientname;
            string _sql;
            string _value;
            bool _increment;
            /// <summary>
            /// Starts true, so old records are marked for deletion unless the file sets
            /// DeleteOldRecord to false.
            /// </summary>
            bool _deloldrec = true;
            string _pk = string.Empty;

            public Down(string client,string col,string value)
            {
                _clientname = client;
                _sql = col;
                _value = value;
            }

            /// <summary>
            /// 表名
            /// </summary>
            public string TableName
            {
                get { return _tablename; }
                set { _tablename = value; }
            }

            /// <summary>
            /// 自定义表名
            /// </summary>
            public string ClientName
            {
                get { return _clientname; }
                internal set { _clientname = value; }
            }

            /// <summary>
            /// 列名
            /// </summary>
            public string Columns
            {
                get { return _sql; }
                internal set { _sql = value; }
            }

            /// <summary>
            /// 描述值
            /// </summary>
            public string Value
            {
                get { return _value; }
                internal set { _value = value; }
            }

            /// <summary>
            /// 删除旧记录
            /// </summary>
            public bool DeleteOldRecord
            {
                get { return _deloldrec; }
                internal set { _deloldrec = value; }
            }


            /// <summary>
            /// 主键列
            /// </summary>
            public string PK
            {
                get { return _pk; }
                set {  _pk = value; }
            }

            /// <summary>
            /// 增量下载
            /// </summary>
            public bool Increment
            {
                get { return _increment; }
                set {  _increment = value; }
            }

        }

        /// <summary>
        /// One upload table. SqlCommand must come from the file, while UpCommand and PK start as
        /// empty strings.
        /// </summary>
        public class Up
        {
            string _name;
            string _value;
            string _sql;
            string _upsql = string.Empty;
            string _pk = string.Empty;

            public Up(string name,string value)
            {
                _name = name;
                _value = value;
            }

            /// <summary>
            /// 上传表名
            /// </summary>
            public string Name
            {
                get { return _name; }
                internal set { _name = value; }
            }

            /// <summary>
            /// 描述
            /// </summary>
            public string Value
            {
                get { return _value; }
                internal set { _value = value; }
            }

            /// <summary>
            /// 生产数据的SQL语句
            /// </summary>
            public string SqlCommand
            {
                get { return _sql; }
                internal set { _sql = value; }
            }

            /// <summary>
            /// 回执SQL语句
            /// </summary>
            public string UpCommand
            {
                get { return _upsql; }
                internal set { _upsql = value; }
            }

            /// <summary>
            /// 主键
            /// </summary>
            public string PK
            {
                get { return _pk; }
                set { _pk = value; }
            }
        }
    }
}
