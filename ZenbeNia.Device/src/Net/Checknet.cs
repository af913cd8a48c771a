/*
 * Decides whether the device can reach the network by trying a list of hosts until one answers. An
 * active Wi-Fi connection makes every check return true at once. Otherwise each entry becomes an
 * address, through a DNS lookup unless it is already a dotted IPv4 literal, and is passed to
 * CPing.IsOnline; the first success stops the loop. Failed lookups or pings are logged and the
 * next entry is tried, so the result is false only when every entry fails.
 */
using System;
using System.Text.RegularExpressions;
using System.Net;
using ZenbeNia.Device.HardInterface;

namespace ZenbeNia.Device.Net
{
    public class CheckNet
    {
        /// <summary>
        /// Fallback hosts separated by semicolons; the split in Online also accepts commas.
        /// </summary>
        private const string IP = @"www.baidu.com;www.10000.com;www.google.com;www.ibm.com;www.microsoft.com";

        public static bool Online()
        {
            if (PosModule.SpQueryConnections() == (int) NetType.Wifi)
                return true;
          
            return Online(IP);
        }

        public static bool Online(string ipOrname)
        {
            if (string.IsNullOrEmpty(ipOrname))
                ipOrname = IP;
            else
                ipOrname = string.Format("{0};{1}", ipOrname, IP);


            bool online = false;

            if (PosModule.SpQueryConnections() == (int) NetType.Wifi)
                return true;

            if (string.IsNullOrEmpty(ipOrname))
            {
                Log.WriteLog("连线:211.139.168.218");
                online = CPing.IsOnline("211.139.168.218");
                if (online)
                    return online;
                else
                    ipOrname = IP;
            }

            string[] strs=ipOrname.Split(new char[] { ',',';' });
            string ip;
            IPHostEntry entry;
            foreach(var str in strs)
            {
                try
                {
                    Log.WriteLog("连线:",str);
                    ip = string.Empty;
                    if (!Regex.IsMatch(str,
                       @"^([1-9]|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])\.(([0-9]|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])\.){2}([1-9]|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])$"))
                    {
                        // Only the first resolved address is pinged; a name that resolves to no
                        // addresses leaves ip empty and is skipped.
                        entry = Dns.GetHostEntry(str);
                        if (entry.AddressList.Length > 0)
                        {
                            ip = entry.AddressList[0].ToString();
                        }
                    }
                    else
                    {
                        ip = str;
                    }
                    if (!string.IsNullOrEmpty(ip))
                    {
                        online = CPing.IsOnline(ip);
                        if (online)
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception, such as a failed DNS lookup, only moves the loop on to the
                    // next entry.
                    Log.WriteLog("错误:", ex);
                }
            }

            return online;
        }
    }
}
