/*
 * Sends one ICMP echo through the framework's Ping with a 5000 ms timeout and copies the reply
 * into an IcmpEchoReply. Status and round-trip time are cast to uint, while the address and TTL
 * are filled only when the reply carries them.
 */
using System;
using System.Net;

namespace ZenbeNia.Device.Net
{
    /// <summary>
    /// ICMP echo. The reply's status is 0 when the host answered.
    /// </summary>
    public class Ping
    {
        private const int TIMEOUT = 5000;

        public IcmpEchoReply Send(string hostNameOrAddress)
        {
            using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
            {
                System.Net.NetworkInformation.PingReply reply = ping.Send(hostNameOrAddress, TIMEOUT);
                IcmpEchoReply result = new IcmpEchoReply();
                result.status = (uint)reply.Status;
                result.roundTripTime = (uint)reply.RoundtripTime;
                if (reply.Address != null)
                {
                    result.address = BitConverter.ToUInt32(reply.Address.GetAddressBytes(), 0);
                }
                if (reply.Options != null)
                {
                    result.ttl = (byte)reply.Options.Ttl;
                }
                return result;
            }
        }
    }
}
