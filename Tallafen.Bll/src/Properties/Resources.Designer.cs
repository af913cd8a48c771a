namespace Tallafen.Bll.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tallafen.Bll.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Neterror
        {
            get
            {
                return ResourceManager.GetString("Neterror", resourceCulture);
            }
        }

        internal static string NoknowNetstation
        {
            get
            {
                return ResourceManager.GetString("NoknowNetstation", resourceCulture);
            }
        }

        internal static string NoknowSeller
        {
            get
            {
                return ResourceManager.GetString("NoknowSeller", resourceCulture);
            }
        }

        internal static string Query
        {
            get
            {
                return ResourceManager.GetString("Query", resourceCulture);
            }
        }

        internal static string Upcompress
        {
            get
            {
                return ResourceManager.GetString("Upcompress", resourceCulture);
            }
        }

        internal static string Updata
        {
            get
            {
                return ResourceManager.GetString("Updata", resourceCulture);
            }
        }

        internal static string UpmodifyStatus
        {
            get
            {
                return ResourceManager.GetString("UpmodifyStatus", resourceCulture);
            }
        }

        internal static string Upother
        {
            get
            {
                return ResourceManager.GetString("Upother", resourceCulture);
            }
        }

        internal static string Uppackage
        {
            get
            {
                return ResourceManager.GetString("Uppackage", resourceCulture);
            }
        }
    }
}
