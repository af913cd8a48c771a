/*
 * Returns the active connection type by casting PosModule.SpQueryConnections to NetType.
 */
using ZenbeNia.Device.HardInterface;

namespace ZenbeNia.Device.Net
{
    public class Utility
    {
        public static NetType CurrentNet()
        {
            return (NetType)PosModule.SpQueryConnections();
        }
    }
}
