/*
 * Holds one process-wide parameter object and stores it with XmlSerializer in a file beside the
 * executing assembly, named after the object's type. Initialize must run before Instance, Refresh
 * or the others are used, since until then the instance is null. It starts from the caller's
 * defaults and lets Refresh replace them from the file when one exists. GetParams casts the
 * current object to the caller's type, and SaveConfig overwrites the file with it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace ZenbeNia.Ord.Utility
{
    /// <summary>
    /// 程序参数: 参数对象的公共属性保存在程序目录下的一个文件里 (类型名.xml)
    /// </summary>
    public sealed class ConfigLogic
    {
        private static ConfigLogic instance;
        private object param;
        private readonly string file;

        private ConfigLogic(object param)
        {
            this.param = param;
            file = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), param.GetType().Name + ".xml");
        }

        public static ConfigLogic Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 以参数对象的默认值开始, 文件存在时读入文件
        /// </summary>
        public static void Initialize(object param)
        {
            instance = new ConfigLogic(param);
            Refresh();
        }

        /// <summary>
        /// 重新读入参数文件
        /// </summary>
        public static void Refresh()
        {
            if (File.Exists(instance.file))
            {
                using (FileStream fs = new FileStream(instance.file, FileMode.Open, FileAccess.Read))
                {
                    // The deserialized object replaces the reference, so an object taken earlier
                    // from GetParams keeps its old values.
                    instance.param = new XmlSerializer(instance.param.GetType()).Deserialize(fs);
                }
            }
        }

        public T GetParams<T>()
        {
            return (T)param;
        }

        public void SaveConfig()
        {
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(param.GetType()).Serialize(fs, param);
            }
        }
    }
}
