/*
 * Keeps the updater's download record in an XML file named __downinfo.tmp under the local update
 * folder, reached through one shared instance. The constructor loads the file when it exists and
 * sets nodeRoot to its Download element. The version, enterprise and app-name readers return 0 or
 * an empty string while nodeRoot is null or their element is missing. WirteVersionAndEnterpriseID
 * creates the record on first use and saves the file after each change. The Item methods store
 * per-file download state as attributes of Item elements and expect those attributes to be
 * present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Runtime.CompilerServices;
using ZenbeNia.UpdateModule.Ent;

namespace ZenbeNia.UpdateModule.Logic
{
    /// <summary>
    /// 升级工具使用的xml
    /// </summary>
    public class XMLDownload
    {
        /// <summary>
        /// 下载文件路径
        /// </summary>
        private readonly string filepath;

        /// <summary>
        /// Created on first use of the class; the path initializer then reads DownLogic.Instance,
        /// so DownLogic must already be usable at that point.
        /// </summary>
        private readonly static XMLDownload _instance = new XMLDownload();
		/// <summary>
		/// 获取配置文件操作单例
		/// </summary>
		public static XMLDownload Instance
		{
			get
			{
				return _instance;
			}
		}

        private XmlDocument xmlDoc;

        /// <summary>
        /// The Download element; it stays null until a loaded file supplies one or
        /// WirteVersionAndEnterpriseID creates it.
        /// </summary>
        private XmlNode nodeRoot;

        /// <summary>
        /// Field initializers run before the constructor body, so path is already set when the
        /// constructor checks the folder.
        /// </summary>
        private readonly string path = DownLogic.Instance.LocalUpdatePath;
        
		/// <summary>
		/// 构造函数
		/// </summary>
		private XMLDownload()
		{
            xmlDoc = new XmlDocument();            
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // With an update folder of "\Update" this gives "\Update\__downinfo.tmp".
            filepath = string.Format(@"{0}\{1}", path, "__downinfo.tmp");
            
            if (File.Exists(filepath))
            {
                xmlDoc.Load(filepath);
                // If the file exists but has no Download element, nodeRoot stays null and the
                // readers behave as if no record existed.
                nodeRoot = xmlDoc.SelectSingleNode("//Download");
            }
		}

        /// <summary>
        /// 获取下载升级文件的文件版本
        /// </summary>
        /// <returns></returns>
        public double ReadVerion()
        {
            if (nodeRoot == null)
            {
                return 0;
            }

            // "//Ver" is an absolute XPath, so the search covers the whole document, not only the
            // children of nodeRoot.
            XmlNode nodeVer = nodeRoot.SelectSingleNode("//Ver");           
            if (nodeVer == null)
            {
                return 0;
            }

            // Double.Parse throws when the stored text is not a number, rather than returning 0.
            return Double.Parse(nodeVer.InnerText);
        }


       /// <summary>
        /// 获取原来应用的Ver的版本值
        /// </summary>
        public double ReadOldVerion()
        {
            if (nodeRoot == null)
            {
                return 0;
            }

            XmlNode nodeOldVer = nodeRoot.SelectSingleNode("//OldVer");
            if (nodeOldVer == null)
            {
                return 0;
            }

            return Double.Parse(nodeOldVer.InnerText);
        }

        /// <summary>
        /// 读取下载相关的企业id
        /// </summary>
        public string ReadEnterpriseID()
        {
            if (nodeRoot == null)
            {
                return string.Empty;
            }

            XmlNode nodeEID = nodeRoot.SelectSingleNode("//EnterpriseID");
            if (nodeEID == null)
            {
                return string.Empty;
            }

            return nodeEID.InnerText;
        }

        /// <summary>
        /// 写入版本信息
        /// </summary>
        /// <param name="oldver">原始版本号</param>
        /// <param name="ver">升级后的版本号</param>
        /// <param name="enterpriseid">企业id</param>
        public void WirteVersionAndEnterpriseID(double oldver, double ver, string enterpriseid)
        {
            XmlNode xmlNode;
            // With a record already present, only elements that exist are updated; a missing Ver,
            // OldVer or EnterpriseID stays missing, since only the branch below creates them.
            if (nodeRoot != null)
            {
                xmlNode = nodeRoot.SelectSingleNode("//Ver");
                if (xmlNode != null)
                {
                    xmlNode.InnerText = ver.ToString();
                }

                xmlNode = nodeRoot.SelectSingleNode("//OldVer");
                if (xmlNode != null)
                {
                    xmlNode.InnerText = oldver.ToString();
                }

                xmlNode = nodeRoot.SelectSingleNode("//EnterpriseID");
                if (xmlNode != null)
                {
                    xmlNode.InnerText = enterpriseid;
                }

                xmlDoc.Save(filepath);
                return;
            }

            // First write on an empty document: calling with (1.0, 1.1, "E1") saves Download
            // containing Ver 1.1, OldVer 1.0 and EnterpriseID E1, in that order.
            nodeRoot = xmlDoc.AppendChild(xmlDoc.CreateElement("Download"));

            XmlElement xmlVer = xmlDoc.CreateElement("Ver");
            xmlVer.InnerText = ver.ToString();
            nodeRoot.AppendChild(xmlVer);

            xmlVer = xmlDoc.CreateElement("OldVer");
            xmlVer.InnerText = oldver.ToString();
            nodeRoot.AppendChild(xmlVer);

            xmlVer = xmlDoc.CreateElement("EnterpriseID");
            xmlVer.InnerText = enterpriseid;
            nodeRoot.AppendChild(xmlVer);

            xmlDoc.Save(filepath);
        }

        /// <summary>
        /// 获取应用软件名称
        /// </summary>
        public string GetAppName()
        {
            if (nodeRoot == null)
            {
                return string.Empty;
            }

            XmlNode xmlNode = nodeRoot.SelectSingleNode("//Appfile");
            if (xmlNode == null)
            {
                return string.Empty;
            }
            return xmlNode.InnerText;
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="ent">下载项</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        [Obsolete("暂未使用")]
        public void AddItem(DownItemEnt ent)
        {
            // Synchronized locks the instance, so concurrent AddItem and EditItem calls change and
            // save the document one at a time; nodeRoot must already exist to receive the element.
            XmlElement nodeItem = xmlDoc.CreateElement("Item");

            XmlAttribute xmlAttr = null;

            xmlAttr = xmlDoc.CreateAttribute("name");
            xmlAttr.Value = ent.Name;
            nodeItem.Attributes.Append(xmlAttr);

            xmlAttr = xmlDoc.CreateAttribute("url");
            xmlAttr.Value = ent.URL;
            nodeItem.Attributes.Append(xmlAttr);

            xmlAttr = xmlDoc.CreateAttribute("length");
            xmlAttr.Value = ent.Length.ToString();
            nodeItem.Attributes.Append(xmlAttr);

            xmlAttr = xmlDoc.CreateAttribute("md5");
            xmlAttr.Value = ent.MD5;
            nodeItem.Attributes.Append(xmlAttr);

            // The attribute name "strart" is stored exactly this way, and ReadItem,
            // ReadModifyItemByName and EditItem look it up by the same spelling.
            xmlAttr = xmlDoc.CreateAttribute("strart");
            xmlAttr.Value = ent.Start.ToString();
            nodeItem.Attributes.Append(xmlAttr);

            xmlAttr = xmlDoc.CreateAttribute("complete");
            // bool.ToString writes "True" or "False", which bool.Parse reads back in the readers.
            xmlAttr.Value = ent.Complete.ToString();
            nodeItem.Attributes.Append(xmlAttr);

            nodeRoot.AppendChild(nodeItem);
            xmlDoc.Save(filepath);
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="listEnt"></param>
        [Obsolete("暂未使用")]
        public void ReadItem(List<DownItemEnt> listEnt)
        {
            // Appends to listEnt without clearing it; a missing attribute or a non-numeric length
            // makes the loop throw partway, leaving the entries added so far.
            XmlNodeList nodeItemList = xmlDoc.SelectNodes("//Download/Item");

            DownItemEnt ent = null;
            foreach (XmlNode nodeItem in nodeItemList)
            {
                ent = new DownItemEnt();
                ent.Name = nodeItem.Attributes["name"].Value;
                ent.URL = nodeItem.Attributes["url"].Value;
                ent.Length = int.Parse(nodeItem.Attributes["length"].Value);
                ent.MD5 = nodeItem.Attributes["md5"].Value;
                ent.Start = bool.Parse(nodeItem.Attributes["strart"].Value);
                ent.Complete = bool.Parse(nodeItem.Attributes["complete"].Value);

                listEnt.Add(ent);
            }
        }

        /// <summary>
        /// 修改文件文件列表
        /// </summary>
        /// <param name="listEnt"></param>
        [Obsolete("暂未使用")]
        public void ReadModifyItemByName(List<DownItemEnt> listEnt)
        {
            XmlNodeList nodeItemList = xmlDoc.SelectNodes("//Download/Item");

            DownItemEnt ent = null;
            foreach (XmlNode nodeItem in nodeItemList)
            {
                string tmpname = nodeItem.Attributes["name"].Value;
                // Find returns the first list entry with the same name; Items with no match in
                // listEnt are skipped, and list entries with no Item are left unchanged.
                ent = listEnt.Find(delegate(DownItemEnt _ent)
                {
                    return tmpname == _ent.Name;
                }
                );
                if (ent != null && !string.IsNullOrEmpty(ent.Name))
                {
                    ent.URL = nodeItem.Attributes["url"].Value;
                    ent.Length = int.Parse(nodeItem.Attributes["length"].Value);
                    ent.MD5 = nodeItem.Attributes["md5"].Value;
                    ent.Start = bool.Parse(nodeItem.Attributes["strart"].Value);
                    ent.Complete = bool.Parse(nodeItem.Attributes["complete"].Value);
                }                
            }
        }

        /// <summary>
        /// 修改节点属性
        /// </summary>
        /// <param name="ent">下载项</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        [Obsolete("暂未使用")]
        public void EditItem(DownItemEnt ent)
        {
            // The name goes between single quotes in the XPath; when no Item carries that name,
            // SelectSingleNode returns null and the next line throws.
            string xmlpath = string.Format("//Download/Item[@name='{0}']", ent.Name);
            XmlNode nodeNameAttr = xmlDoc.SelectSingleNode(xmlpath);

            nodeNameAttr.Attributes["name"].Value = ent.Name;
            nodeNameAttr.Attributes["url"].Value = ent.URL;
            nodeNameAttr.Attributes["length"].Value = ent.Length.ToString();
            nodeNameAttr.Attributes["md5"].Value = ent.MD5;
            nodeNameAttr.Attributes["strart"].Value = ent.Start.ToString();
            nodeNameAttr.Attributes["complete"].Value = ent.Complete.ToString();

            xmlDoc.Save(filepath);
        }
    }
}
