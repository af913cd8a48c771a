/*
 * Reads and writes values under HKEY_LOCAL_MACHINE through one shared instance. WriteKey creates
 * the subkey path when it is missing, then reopens it writable to set the value. ReadKey opens the
 * key read-only and returns the value's text, or an empty string when the key or value is absent.
 */
namespace Tallafen.Bll
{
    using Microsoft.Win32;

    public class Regedit
    {
        private static readonly Regedit instance = new Regedit();

        public void WriteKey(string path, string key, object value)
        {
            RegistryKey myReg = null;
            if (Registry.LocalMachine.OpenSubKey(path) == null)
            {
                Registry.LocalMachine.CreateSubKey(path);
            }
            myReg = Registry.LocalMachine.OpenSubKey(path, true);
            if (myReg != null)
            {
                myReg.SetValue(key, value);
            }
            myReg.Close();
        }

        public static Regedit Instance
        {
            get
            {
                return instance;
            }
        }

        public string ReadKey(string path, string key)
        {
            string returnStr = string.Empty;
            using (RegistryKey myReg = Registry.LocalMachine.OpenSubKey(path, false))
            {
                if (myReg != null && myReg.GetValue(key) != null)
                {
                    returnStr = myReg.GetValue(key).ToString();
                }
                return returnStr;
            }
        }
    }
}
