// Stand-in for the Compact Framework's soft input panel (SIP) off the device: there is no panel to
// show, so it keeps its state only; the input methods are the two the handheld names.
using System.Collections.Generic;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        private static readonly List<InputMethod> methods = new List<InputMethod> { new InputMethod("中文手写"), new InputMethod("中文输入法") };

        public bool Enabled { get; set; }

        public IList<InputMethod> InputMethods
        {
            get { return methods; }
        }

        public InputMethod CurrentInputMethod { get; set; } = methods[0];
    }

    public class InputMethod
    {
        public InputMethod(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
