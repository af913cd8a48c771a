/*
 * Exposes the web client's string resources, each read by key from the embedded set named
 * ZenbeNia.Web.Client.Properties.Resource. One ResourceManager is created lazily and cached. Every
 * property calls GetString on it with resourceCulture, which nothing here assigns, so the current
 * UI culture selects the satellite set and lookups fall back to the neutral one. Callers such as
 * HttpDownfile use these strings as message text and format patterns.
 */
namespace ZenbeNia.Web.Client.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        /// <summary>
        /// Shared by every property below. It stays null until ResourceManager is first read and is
        /// then reused for all lookups.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Left null, so each lookup uses the thread's current UI culture. Assigning it would pin
        /// every string below to one culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The base name must match the embedded resource name exactly. Otherwise lookups throw
        /// MissingManifestResourceException once no neutral resources are found.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZenbeNia.Web.Client.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string ChgUpFlag {
            get {
                // Each getter looks its key up anew on every read. GetString returns null for an
                // absent key, so a renamed resource surfaces as a null message at run time, not as
                // a build error.
                return ResourceManager.GetString("ChgUpFlag", resourceCulture);
            }
        }
        
        internal static string DataAnaly {
            get {
                return ResourceManager.GetString("DataAnaly", resourceCulture);
            }
        }
        
        internal static string DataEmpty {
            get {
                return ResourceManager.GetString("DataEmpty", resourceCulture);
            }
        }
        
        internal static string DataUping {
            get {
                return ResourceManager.GetString("DataUping", resourceCulture);
            }
        }
        
        internal static string DataWriting02 {
            get {
                return ResourceManager.GetString("DataWriting02", resourceCulture);
            }
        }
        
        internal static string DataWrting {
            get {
                return ResourceManager.GetString("DataWrting", resourceCulture);
            }
        }
        
        internal static string DataWrting01 {
            get {
                return ResourceManager.GetString("DataWrting01", resourceCulture);
            }
        }
        
        internal static string DelData {
            get {
                return ResourceManager.GetString("DelData", resourceCulture);
            }
        }
        
        internal static string DelFile {
            get {
                return ResourceManager.GetString("DelFile", resourceCulture);
            }
        }
        
        internal static string DownAsk {
            get {
                return ResourceManager.GetString("DownAsk", resourceCulture);
            }
        }
        
        internal static string DownFile01 {
            get {
                return ResourceManager.GetString("DownFile01", resourceCulture);
            }
        }
        
        internal static string DownFile02 {
            get {
                return ResourceManager.GetString("DownFile02", resourceCulture);
            }
        }
        
        internal static string DownFile03 {
            get {
                return ResourceManager.GetString("DownFile03", resourceCulture);
            }
        }
        
        internal static string DownFile04 {
            get {
                return ResourceManager.GetString("DownFile04", resourceCulture);
            }
        }
        
        internal static string DownInfo01 {
            get {
                return ResourceManager.GetString("DownInfo01", resourceCulture);
            }
        }
        
        internal static string DownInfo02 {
            get {
                return ResourceManager.GetString("DownInfo02", resourceCulture);
            }
        }
        
        internal static string DownInfo03 {
            get {
                return ResourceManager.GetString("DownInfo03", resourceCulture);
            }
        }
        
        internal static string DownIno04 {
            get {
                return ResourceManager.GetString("DownIno04", resourceCulture);
            }
        }
        
        /// <summary>
        /// HttpDownfile passes this value to string.Format with the local file name as argument 0,
        /// so it must be a valid format pattern. A null value or an unmatched brace makes Format
        /// throw.
        /// </summary>
        internal static string DowningData {
            get {
                return ResourceManager.GetString("DowningData", resourceCulture);
            }
        }
        
        internal static string GetUpData {
            get {
                return ResourceManager.GetString("GetUpData", resourceCulture);
            }
        }
        
        internal static string NetError {
            get {
                return ResourceManager.GetString("NetError", resourceCulture);
            }
        }
        
        internal static string NoDataUp {
            get {
                return ResourceManager.GetString("NoDataUp", resourceCulture);
            }
        }
        
        internal static string ReadyWriteData {
            get {
                return ResourceManager.GetString("ReadyWriteData", resourceCulture);
            }
        }
        
        internal static string ReadyWriteData01 {
            get {
                return ResourceManager.GetString("ReadyWriteData01", resourceCulture);
            }
        }
        
        internal static string ServerCheckError {
            get {
                return ResourceManager.GetString("ServerCheckError", resourceCulture);
            }
        }
        
        internal static string ServerError {
            get {
                return ResourceManager.GetString("ServerError", resourceCulture);
            }
        }
        
        internal static string TipInfo {
            get {
                return ResourceManager.GetString("TipInfo", resourceCulture);
            }
        }
        
        internal static string UnzipComplete {
            get {
                return ResourceManager.GetString("UnzipComplete", resourceCulture);
            }
        }
        
        internal static string UnzipFile {
            get {
                return ResourceManager.GetString("UnzipFile", resourceCulture);
            }
        }
        
        internal static string UpComplete {
            get {
                return ResourceManager.GetString("UpComplete", resourceCulture);
            }
        }
        
        internal static string WriteComplete {
            get {
                return ResourceManager.GetString("WriteComplete", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is passed exactly as written, and the lookup does not ignore case, so the
        /// resource name must match it character for character.
        /// </summary>
        internal static string validPDA {
            get {
                return ResourceManager.GetString("validPDA", resourceCulture);
            }
        }
    }
}
