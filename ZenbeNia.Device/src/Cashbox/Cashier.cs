/*
 * Forwards Open to PosModule.SpOpenMoney; the private constructor allows only static use.
 */
using ZenbeNia.Device.HardInterface;

namespace ZenbeNia.Device.Cashbox
{
    public class Cashier
    {
        private Cashier()
        {
        }

        public static void Open()
        {
            PosModule.SpOpenMoney();
        }
    }
}
