/*
 * A ControlEx subclass that adds nothing; its constructor only calls the base one.
 */
using System.Windows.Forms;
using ZenbeNia.Ord.Control;

namespace ZenbeNia.Ord.Control
{
    public class TitleEx : ControlEx
    {
        public TitleEx()
            : base()
        {

        }
    }
}
