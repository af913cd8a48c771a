/*
 * Exposes bitmaps embedded in this assembly under the base name
 * ZenbeNia.Ord.Control.Properties.Resource. The ResourceManager is created on first use and cached
 * in a static field, and each property fetches its image by key through it. resourceCulture is
 * never assigned here, so lookups use the thread's current UI culture.
 */
namespace ZenbeNia.Ord.Control.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built on the first property read and reused by every later
                // lookup, so the resource set is located only once.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZenbeNia.Ord.Control.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap Info {
            get {
                // GetObject returns null when no resource has this key, and the cast then yields a
                // null Bitmap. A stored object of another type makes the cast throw
                // InvalidCastException.
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Info", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Warning {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Warning", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Error {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Error", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap OK {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("OK", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap mail {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("mail", resourceCulture)));
            }
        }
    }
}
