/*
 * Starts an upgrade executable located beside this assembly in one of several modes, and reads the
 * upgrade version from an XML file in that same folder. Every path is built from the directory of
 * the executing assembly. Apply launches the executable only when a marker file exists under the
 * __Update subfolder. No method waits for the started process.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Diagnostics;

namespace ZenbeNia.Upgrade
{
    public class SoftUpdate
    {
        private static string hasUpdate = string.Format("{0}\\__Update\\update.have", Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
        private static string tempUpdate = string.Format("{0}\\__Update\\__downinfo.tmp", Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
        /// <summary>
        /// Apply treats the presence of this marker as "an update has been downloaded".
        /// </summary>
        private static string SuccessFile = string.Format("{0}\\__Update\\update.success", Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
        /// <summary>
        /// Launched by every starter method; Process.Start throws if this file is missing.
        /// </summary>
        private static string UpModule = string.Format("{0}\\Upgrade V2.0.1.exe", Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));

        /// <summary>
        /// 读取当前程序版本信息（升级程序版本）
        /// </summary>
        public static string ReadVersion()
        {
            string file = string.Format("{0}\\upgrade.xml", Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
            if (!File.Exists(file))
            {
                return "x.x.x";
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // Takes the first Ver element below any Upgrade element, at any depth.
            XmlNode node = doc.SelectSingleNode("//Upgrade//Ver");
            // InnerXml returns the element's raw inner markup, so escaped characters stay escaped.
            return node == null ? "x.x.x" : node.InnerXml;
        }

        /// <summary>
        /// 启动配置升级界面
        /// </summary>
        public static void UpdateConfig()
        {
            Process.Start(UpModule, "configure");
        }

        /// <summary>
        /// 启动升级界面
        /// </summary>
        public static void Update()
        {
            Process.Start(UpModule, "uiupgrade");
        }

        /// <summary>
        /// 仅检查更新
        /// </summary>
        public static void CheckUpdate()
        {
            Process.Start(UpModule, "check");
        }

        /// <summary>
        /// 升级已下载，应用
        /// </summary>
        public static bool Apply()
        {
            bool downloaded = File.Exists(SuccessFile);
            if (downloaded)
            {
                Process.Start(UpModule, "uiapply");
            }
            // True only means the apply process was started, not that it succeeded.
            return downloaded;
        }
    }
}
