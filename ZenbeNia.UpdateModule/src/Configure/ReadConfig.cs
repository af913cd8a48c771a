/*
 * Reads and writes settings in upgrade.xml, stored in the same folder as the executing assembly.
 * Every call loads the file again, so no value is cached between calls. GetURL picks between the
 * production and test server address, GetValue returns any setting by element name, and Save
 * creates the file, root or element when absent and overwrites the value.
 */
using System.Xml;
using System.IO;
using System.Reflection;

namespace ZenbeNia.UpdateModule.Configure
{
    public class ReadConfig
    {
        /// <summary>
        /// Computed once when the class is first used; CodeBase is a URI, so LocalPath turns it
        /// into an ordinary directory path.
        /// </summary>
        static string path = Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);//获取当前路径

        /// <summary>
        /// 判断是checkurl否为空，不为做判断为0（正式）还是1（测试）并返回url
        /// </summary>
        /// <returns></returns>
        public static string GetURL()
        {
            string name = string.Format("{0}\\{1}", path, "upgrade.xml");//获取配置文件绝对路径
            if (!File.Exists(name))
            {
                return string.Empty;
            }
                
            XmlDocument doc = new XmlDocument();
            // Without a resolver, no external DTDs or entities are fetched while loading.
            doc.XmlResolver = null;
            doc.Load(name);
            // A missing CheckUrl falls back to Url; the value "0" selects Url, and any other
            // value, such as "1" or empty, selects UrlTest. Each lookup takes the first matching
            // element anywhere under Upgrade.
            XmlNode nodeChecked = doc.SelectSingleNode(string.Format("//Upgrade//{0}","CheckUrl"));//判断是哪一个服务器
            if (nodeChecked == null)//在除此版本的配置文件中，直接解析url
            {
                XmlNode urlNode = doc.SelectSingleNode(string.Format("//Upgrade//{0}", "Url"));
                if (urlNode != null)
                {
                    return urlNode.InnerXml;
                }
                return string.Empty;
            }
            else
            {
                if (nodeChecked.InnerXml == "0")//正式环境
                {
                    XmlNode urlNode = doc.SelectSingleNode(string.Format("//Upgrade//{0}", "Url"));
                    if (urlNode != null)
                    {
                        return urlNode.InnerXml;
                    }
                    return string.Empty;
                }
                else//测试环境
                {
                    XmlNode urlNode = doc.SelectSingleNode(string.Format("//Upgrade//{0}", "UrlTest"));
                    if (urlNode != null)
                    {
                        return urlNode.InnerXml;
                    }
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// 根据键值获取实际配置文件值
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public static string GetValue(string Key)
        {
            string name=string.Format("{0}\\{1}",path,"upgrade.xml");//获取配置文件绝对路径
            if (!File.Exists(name))
            {
                return string.Empty;
            }
            //解析XML文件
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(name);
            XmlNode node = doc.SelectSingleNode(string.Format("//Upgrade//{0}", Key));
            if (node != null)
            {
                // InnerXml returns markup, not plain text, so a stored "a&b" comes back escaped as
                // "a&amp;b".
                return node.InnerXml;
            }
          
            return string.Empty;
        }


        /// <summary>
        /// 保存键值,用以存储当前版本号及新版本号(版本更新后重新存储新版本号)
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        public static void Save(string Key,string Value)
        {
            string name = string.Format("{0}\\{1}", path, "upgrade.xml");
            FileInfo myfi = new FileInfo(name);

            // Clearing the read-only flag lets doc.Save overwrite the file; setting Normal also
            // drops any other attributes.
            if (myfi.Exists && (myfi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                myfi.Attributes = FileAttributes.Normal;
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(name))
            {
                doc.Load(name);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("Upgrade"));
            }
            XmlNode root = doc.SelectSingleNode("//Upgrade");
            // Unlike the descendant search in GetValue, this looks only at direct children of the
            // root, so Key must be a plain element name.
            XmlNode node = root.SelectSingleNode(Key);
            if (node == null)
            {
                node = root.AppendChild(doc.CreateElement(Key));
            }
            // The InnerXml setter parses Value as XML, so text with "<" or an unescaped "&" must
            // form valid markup or the call throws.
            node.InnerXml = Value;
            doc.Save(name);
        }
    }
}
