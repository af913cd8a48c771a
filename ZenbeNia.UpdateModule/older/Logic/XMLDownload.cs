/*
 * Keeps a small XML state file named __downinfo.tmp in the local update folder, holding a Download
 * root with the saved version number, enterprise ID, optional Appfile name and per-file Item
 * records. A single shared instance loads the file once when first touched and caches its root
 * node. Every read works on that cached document, and every write changes it in memory and then
 * saves the whole file again. The root node is null until either the file existed at load time or
 * WirteVersionAndEnterpriseID has run, and the readers return defaults in that state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using ZenbeNia.UpdateModule.Ent;
using System.IO;

namespace ZenbeNia.UpdateModule.Logic
{
    public class XMLDownload
    {
        //文件路径
        private readonly string filepath;
        /// <summary>
        /// Parsed state file; it stays empty when no file existed at construction.
        /// </summary>
        private XmlDocument xmlDoc;
        //根节点
        private XmlNode nodeRoot;

        /// <summary>
        /// 单例实例
        /// </summary>
        public static XMLDownload Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Created when the class is first used, so construction reads DownLogic's update path and
        /// touches the disk at that point.
        /// </summary>
        private static readonly XMLDownload _instance = new XMLDownload();

        //更新下载目录
        private readonly string path = DownLogic.Instance.LocalUpdatePath;
        private XMLDownload()
        {
            xmlDoc = new XmlDocument();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            filepath = string.Format("{0}\\{1}", path, "__downinfo.tmp");
            if (File.Exists(filepath))
            {
                xmlDoc.Load(filepath);
                // If the file has no Download element this stays null, and the class behaves as if
                // no file existed.
                nodeRoot = xmlDoc.SelectSingleNode("//Download");
            }
        }

        /// <summary>
        /// 读取版本号
        /// </summary>
        /// <returns></returns>
        public double ReadVerion()
        {
            // 0 stands for "no version recorded", whether the file or the Ver node is missing.
            if ( nodeRoot == null ) return 0;
            // An XPath beginning with // searches the whole document from its root, not only below
            // nodeRoot.
            XmlNode node = nodeRoot.SelectSingleNode("//Ver");
            if (node == null) return 0;
            // double.Parse throws if the stored text is not a number in the current culture.
            return double.Parse(node.InnerText);
        }

        /// <summary>
        /// 读取EnterpriseID
        /// </summary>
        /// <returns></returns>
        public string ReadEnterpriseID()
        {
            if (nodeRoot == null) return string.Empty;
            XmlNode node = nodeRoot.SelectSingleNode("//EnterpriseID");
            if (node == null) return string.Empty;
            return node.InnerText;
        }

        /// <summary>
        /// 写入版本和企业编码
        /// </summary>
        /// <param name="ver"></param>
        /// <param name="enterpriseid"></param>
        public void WirteVersionAndEnterpriseID(double ver, string enterpriseid)
        {
            // On an existing root, only Ver and EnterpriseID nodes already present are updated; a
            // missing one is not added.
            if ( nodeRoot != null )
            {
                XmlNode node = nodeRoot.SelectSingleNode("//Ver");
                if ( node != null )
                {
                    node.InnerText = ver.ToString();
                }
                node = nodeRoot.SelectSingleNode("//EnterpriseID");
                if (node != null)
                {
                    node.InnerText = enterpriseid;
                }
                xmlDoc.Save(filepath);
            }
            else
            {
                // First write: builds Download with Ver and EnterpriseID children, so later reads
                // find both.
                nodeRoot = xmlDoc.AppendChild( xmlDoc.CreateElement("Download") );
                XmlElement element = xmlDoc.CreateElement("Ver");
                element.InnerText = ver.ToString();
                nodeRoot.AppendChild( element );
                element = xmlDoc.CreateElement("EnterpriseID");
                element.InnerText = enterpriseid;
                nodeRoot.AppendChild(element);
                xmlDoc.Save(filepath);
            }
            
        }

        /// <summary>
        /// 读取App文件名
        /// </summary>
        /// <returns></returns>
        public string GetAppName()
        {
            // No writer in this class creates Appfile, so a value comes only from a file that
            // already held one.
            if (nodeRoot == null) return string.Empty;
            XmlNode node = nodeRoot.SelectSingleNode("//Appfile");
            if (node == null) return string.Empty;
            return node.InnerText;
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="ent"></param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        [Obsolete("暂未使用")]
        public void AddItem(DownItemEnt ent)
        {
            // The root must already exist, from a loaded file or an earlier version write, or the
            // append below fails.
            XmlElement nodeElement = xmlDoc.CreateElement("Item");

            XmlAttribute attributeName = null;

            attributeName = xmlDoc.CreateAttribute("name");
            attributeName.Value = ent.Name;
            nodeElement.Attributes.Append(attributeName);

            attributeName = xmlDoc.CreateAttribute("url");
            attributeName.Value = ent.URL;
            nodeElement.Attributes.Append(attributeName);

            attributeName = xmlDoc.CreateAttribute("length");
            attributeName.Value = ent.Length.ToString();
            nodeElement.Attributes.Append(attributeName);

            attributeName = xmlDoc.CreateAttribute("md5");
            attributeName.Value = ent.MD5;
            nodeElement.Attributes.Append(attributeName);

            // The attribute name "strart" must stay identical to the one read back in ReadItem,
            // ReadModifyItemByName and EditItem.
            attributeName = xmlDoc.CreateAttribute("strart");
            attributeName.Value = ent.Start.ToString();
            nodeElement.Attributes.Append(attributeName);

            attributeName = xmlDoc.CreateAttribute("complete");
            // bool.ToString writes True or False, which bool.Parse reads back.
            attributeName.Value = ent.Complete.ToString();
            nodeElement.Attributes.Append(attributeName);

            nodeRoot.AppendChild(nodeElement);
            xmlDoc.Save(filepath);
        }

        /// <summary>
        /// 得到所有项并放到集合中
        /// </summary>
        /// <param name="listEnt"></param>
        [Obsolete("暂未使用")]
        public void ReadItem(List<DownItemEnt> listEnt)
        {
            // Appends to the caller's list without clearing it; a missing attribute or unparsable
            // value throws partway, leaving earlier items added.
            XmlNodeList listNodes = xmlDoc.SelectNodes("//Download/Item");
            DownItemEnt ent = null;
            foreach (XmlNode node in listNodes)
            {
                ent = new DownItemEnt();
                ent.Name = node.Attributes["name"].Value;
                ent.URL = node.Attributes["url"].Value;
                ent.Length = int.Parse( node.Attributes["length"].Value );
                ent.MD5 = node.Attributes["md5"].Value;
                ent.Start = bool.Parse( node.Attributes["strart"].Value );
                ent.Complete = bool.Parse( node.Attributes["complete"].Value );
                listEnt.Add(ent);
            }
        }

        /// <summary>
        /// 根据name更新集合中的集合
        /// </summary>
        /// <param name="listEnt"></param>
        [Obsolete("暂未使用")]
        public void ReadModifyItemByName(List<DownItemEnt> listEnt)
        {
            XmlNodeList listNodes = xmlDoc.SelectNodes("//Download/Item");
            DownItemEnt ent = null;
            foreach (XmlNode node in listNodes)
            {
                string tmpname = node.Attributes["name"].Value;
                // Matches the first list entry with the same name; list entries with no matching
                // Item are left unchanged.
                ent = listEnt.Find(delegate( DownItemEnt _ent)
                                  {
                                      return tmpname == _ent.Name;
                                  });
                // Entries with an empty name are never updated, even if an Item has an empty name
                // too.
                if (ent != null && ! string.IsNullOrEmpty(ent.Name))
                {
                    ent.URL = node.Attributes["url"].Value;
                    ent.Length = int.Parse(node.Attributes["length"].Value);
                    ent.MD5 = node.Attributes["md5"].Value;
                    ent.Start = bool.Parse(node.Attributes["strart"].Value);
                    ent.Complete = bool.Parse(node.Attributes["complete"].Value);
                }
            }
        }

        /// <summary>
        /// 修改项
        /// </summary>
        /// <param name="ent"></param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        [Obsolete("暂未使用")]
        public void EditItem(DownItemEnt ent)
        {
            // Finds the Item by its name attribute; the Item must already exist with all six
            // attributes.
            XmlNode node = xmlDoc.SelectSingleNode(string.Format("//Download/Item[@name='{0}']", ent.Name));
            node.Attributes["name"].Value = ent.Name;
            node.Attributes["url"].Value = ent.URL;
            node.Attributes["length"].Value = ent.Length.ToString();
            node.Attributes["md5"].Value = ent.MD5;
            node.Attributes["strart"].Value = ent.Start.ToString();
            node.Attributes["complete"].Value = ent.Complete.ToString();
            xmlDoc.Save(filepath);
        }
    }
}
