/*
 * Carries the TTL and don't-fragment settings for an echo request; the defaults are TTL 128 with
 * fragmentation allowed.
 */
using System;

namespace ZenbeNia.Device.Net
{
    public class PingOptions
    {
        // Fields
        private bool dontFragment;
        private int ttl = 0x80;  // 128

        // Methods
        public PingOptions()
        {
        }

        /// <summary>
        /// Rebuilds the options from a reply: the TTL is copied, and DontFragment is true when bit
        /// 0x02 of the flags is set, so flags 0x03 give true and 0x01 give false.
        /// </summary>
        internal PingOptions(IcmpEchoReply reply)
        {
            this.ttl = reply.ttl;
            this.dontFragment = (reply.flags & IPOptions.DontFragmentFlag) > 0;
        }

        /// <summary>
        /// A TTL of zero or below throws ArgumentOutOfRangeException.
        /// </summary>
        public PingOptions(int ttl, bool dontFragment)
        {
            if (ttl <= 0)
            {
                throw new ArgumentOutOfRangeException("ttl");
            }
            this.ttl = ttl;
            this.dontFragment = dontFragment;
        }

        // Properties
        public int Ttl
        {
            get
            {
                return this.ttl;
            }
            set
            {
                this.ttl = value;
            }
        }

        public bool DontFragment
        {
            get
            {
                return this.dontFragment;
            }
            set
            {
                this.dontFragment = value;
            }
        }
    }

}
