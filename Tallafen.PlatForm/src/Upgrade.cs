/*
 * Launches and queries an external updater program in the program folder, passing it one command
 * word per action ("uiapply", "uiupgrade", "configure", "check"). Marker files in the __Update
 * subfolder decide whether an action runs: update.success allows applying, and update.have
 * suppresses a check. Version strings are read from upgrade.xml in the same folder. Only the check
 * waits for the updater to exit; the other launches return at once.
 */
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Reflection;
using System.Diagnostics;


namespace Tallafen.PlatForm
{
	public class Upgrade
	{
		/// <summary>
		/// Paths are built from the local path of the assembly CodeBase, the program folder.
		/// </summary>
		static string hasUpdate = string.Format("{0}\\__Update\\update.have",Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
		/// <summary>
		/// Apply tests only whether this file exists, not what it contains.
		/// </summary>
		static string SuccessFile = string.Format("{0}\\__Update\\update.success",Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
		static string tempUpdate = string.Format("{0}\\__Update\\__downinfo.tmp",Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
		/// <summary>
		/// Path.Combine supplies the separator itself, while the Format-built paths above hard-code
		/// a backslash.
		/// </summary>
		static string UpModule = Path.Combine(Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "Upgrade V3.11.exe");
		
		
		/// <summary>
		/// 更新安装
		/// </summary>
		public static bool Apply()
		{
			if (File.Exists(SuccessFile))
			{
				//有文件更新的情况下调用
				Process.Start(UpModule,"uiapply");
				// The updater is started without waiting, so true means it was launched, not that
				// the install finished.
				return true;
			}
			return false;
		}
		
		public static string ReadVersion()
		{
			string localUpgrade = string.Format("{0}\\upgrade.xml",Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
			if (File.Exists(localUpgrade))
			{
				XmlDocument docLocLocal = new XmlDocument();
				docLocLocal.Load(localUpgrade);
				// The pattern matches the first Ver element at any depth under any Upgrade
				// element, and InnerXml returns raw markup, so entities stay escaped.
				XmlNode xnLoc = docLocLocal.SelectSingleNode("//Upgrade//Ver");
				if(xnLoc!=null)
				{
					return xnLoc.InnerXml;
				}
				
			}
			// Returned when the file is missing or has no Ver node; a malformed file makes Load
			// throw instead.
			return "x.x.x";
		}
		public static string ReadOldVersion()
		{
			string localUpgrade = string.Format("{0}\\upgrade.xml",Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
			if (File.Exists(localUpgrade))
			{
				XmlDocument docLocLocal = new XmlDocument();
				docLocLocal.Load(localUpgrade);
				XmlNode xnLoc = docLocLocal.SelectSingleNode("//Upgrade//OldVer");
				if(xnLoc!=null)
				{
					return xnLoc.InnerXml;
				}
				
			}
			// Unlike ReadVersion, a missing file or node gives an empty string.
			return string.Empty;
		}
		
		public static void Update()
		{
			Process.Start(UpModule,"uiupgrade");
		}
		
		public static void UpdateConfig()
		{
			Process.Start(UpModule,"configure");
		}
		
		public static void UpdateCheck()
		{
			// The check is skipped while the update.have marker exists, so a known pending update
			// does not start another check; otherwise it returns once the updater has written it.
			if(!LocalIsCheckUpdate())
			{
				Process.Start(UpModule,"check").WaitForExit();
			}
		}
		
		public static bool LocalIsCheckUpdate()
		{
			if(File.Exists(hasUpdate))
			{
				return true;
			}
			return false;
		}
	}
}
