/*
 * Declares a callback that reports success or failure along with a message.
 */
namespace ZenbeNia.Device.Wireless
{
    public delegate void GetDateHandler(bool isSuccess, string msg);
}
