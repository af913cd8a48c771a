/*
 * Builds the IP header settings for an echo request from a PingOptions: a null argument gives TTL
 * 128, type of service 0, no flags and no option data, while a given PingOptions sets the TTL and,
 * when DontFragment is true, the 0x02 flag.
 */
using System;

namespace ZenbeNia.Device.Net
{
    internal struct IPOptions
    {
        internal const int DontFragmentFlag = 0x02;
        internal const int IPOptionsSize = 8;

        internal byte ttl;
        internal byte tos;
        internal byte flags;
        internal byte optionsSize;
        internal IntPtr optionsData;

        internal IPOptions(PingOptions options)
        {
            ttl = 128; // Default in Windows.
            tos = 0;
            optionsSize = 0;
            flags = 0;
            optionsData = IntPtr.Zero;

            if (options != null)
            {
                ttl = (byte)options.Ttl;
                if (options.DontFragment)
                {
                    flags = DontFragmentFlag;
                }
            }
        }
    }

}
