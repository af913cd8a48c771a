/*
 * Checks for a newer program version. OnLineQry asks the server for its version number and stores
 * it in the configuration, and IsLocalNew compares the stored number with the local one from
 * upgrade.xml. Both read upgrade.xml from the folder holding this assembly, a path the static
 * constructor works out once. IsLocalNew only sees whatever server version was last stored.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using Tallafen.Entity;
using ZenbeNia.Ord.Utility;

namespace Tallafen.Bll
{
    /// <summary>
    /// 版本升级检查
    /// </summary>
    public static class GetNewVersion
    {
        private static readonly string path = string.Empty;

        static GetNewVersion()
        {
            // CodeBase is a URI, so it goes through Uri.LocalPath to become a file path before its
            // directory is taken.
            path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        }

        /// <summary>
        /// 在线查询服务器版本
        /// </summary>
        public static void OnLineQry()
        {
            string url = GetLocalValue("Url");
            if (!string.IsNullOrEmpty(url))
            {
                // Trailing slashes are removed so that appending "/pos.update" leaves exactly one
                // slash between the parts.
                url = url.TrimEnd(new char[] { '/' });
            }
            // Nothing is requested or saved when PDA.Connect returns false. A failed request, or a
            // reply without Files/Ver, throws to the caller.
            if (Tallafen.Device.PDA.Connect())
            {
                string requestUrl = string.Format("{0}/pos.update?eid={1}", url, GetLocalValue("EnterpriseID"));
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                using (HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse())
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(httpResponse.GetResponseStream());
                    XmlNode verNode = doc.SelectSingleNode("Files/Ver");
                    string serverVer = verNode.Attributes["ID"].Value;
                    ConfigLogic.Instance.GetParams<ConfigParam>().ServerVer = serverVer;
                }
                ConfigLogic.Instance.SaveConfig();
            }
        }

        /// <summary>
        /// 读取本地升级配置
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string GetLocalValue(string key)
        {
            string fileName = string.Format("{0}\\{1}", path, "upgrade.xml");
            if (!File.Exists(fileName))
                return string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            // The path '//Upgrade//key' finds the first element with that name at any depth under
            // an Upgrade element. InnerXml returns its content as markup, so entities stay
            // escaped.
            XmlNode node = doc.SelectSingleNode(string.Format("//Upgrade//{0}", key));
            return node == null ? string.Empty : node.InnerXml;
        }

        /// <summary>
        /// 本地版本是否为最新
        /// </summary>
        /// <returns></returns>
        public static bool IsLocalNew()
        {
            try
            {
                string fileName = string.Format("{0}\\{1}", path, "upgrade.xml");
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fileName);
                XmlNode node = doc.SelectSingleNode("//Upgrade//Ver");
                // Versions compare as decimals, so local "1.5" against server "1.10" counts as
                // newest because 1.10 is less than 1.5. A version such as "1.2.3", a missing file
                // or any other error also returns true.
                decimal localVer = Convert.ToDecimal(node == null ? "0.0" : node.InnerXml);
                decimal serverVer = Convert.ToDecimal(ConfigLogic.Instance.GetParams<ConfigParam>().ServerVer);
                if (serverVer > localVer)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
