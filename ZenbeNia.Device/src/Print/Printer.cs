/*
 * Wraps the PosModule print functions as static calls. PrintData converts text to bytes with
 * Encoding.Default before sending it, and Initilize and StartPrint return the module's result
 * codes unchanged.
 */
using System.Text;
using ZenbeNia.Device.HardInterface;

namespace ZenbeNia.Device.Print
{
    public class Printer
    {
        private Printer()
        {
        }

        public static int Initilize()
        {
            return PosModule.SpPrintInit();
        }

        public static void Deinitilize()
        {
            PosModule.SpPrintDeInit();
        }

        public static int StartPrint()
        {
            return PosModule.SpStartPrint();
        }

        public static void StopPrint()
        {
            PosModule.SpEndPrint();
        }

        public static void PrintData(string data)
        {
            PosModule.SpPrinter(Encoding.Default.GetBytes(data));
        }

    }
}
