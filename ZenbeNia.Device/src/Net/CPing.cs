/*
 * Reports whether an address is reachable. An active Wi-Fi connection counts as online at once;
 * otherwise the address is passed as ASCII bytes to PosModule.SpIsOnConnect, and a result of 0
 * means online.
 */
using System.Text;
using ZenbeNia.Device.HardInterface;
using System.Windows.Forms;

namespace ZenbeNia.Device.Net
{
    public class CPing
    {
        public static bool IsOnline(string IP)
        {
            if (PosModule.SpQueryConnections() == (int) NetType.Wifi)
                return true;

            if (PosModule.SpIsOnConnect(Encoding.ASCII.GetBytes(IP)) == 0)
            {
                return true;
            }
             
           return false;
        }
    }
}
