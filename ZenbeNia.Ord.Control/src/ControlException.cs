/*
 * An exception that carries an AlarmIcon beside its message, so whoever catches it can read both.
 * The one-argument constructor chains to the two-argument one with AlarmIcon.None.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZenbeNia.Ord.Control
{
    public class ControlException : System.Exception
    {
        public ControlException(string Msg)
            : this(Msg, AlarmIcon.None)
        { }

        private AlarmIcon icon = AlarmIcon.None;

        public ControlException(string Msg, AlarmIcon Icon)
            : base(Msg)
        {
            this.icon = Icon;
        }

        public AlarmIcon AlarmIcon { get { return this.icon; } }
    }
}
