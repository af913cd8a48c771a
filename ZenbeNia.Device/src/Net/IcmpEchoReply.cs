/*
 * Holds one echo reply: sender address, status, round-trip time, payload size and pointer, and the
 * same TTL, type-of-service, flag and option fields as IPOptions.
 */
using System;

namespace ZenbeNia.Device.Net
{
    public class IcmpEchoReply
    {
        public uint address;
        public uint status;
        public uint roundTripTime;
        public ushort dataSize;
        public ushort reserved;
        public IntPtr data = IntPtr.Zero;
        public byte ttl;
        public byte tos;
        public byte flags;
        public byte optionsSize;
        public IntPtr optionsData = IntPtr.Zero;
    }

   
}
