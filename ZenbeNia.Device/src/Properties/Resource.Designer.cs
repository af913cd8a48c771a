namespace ZenbeNia.Device.Properties {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenbeNia.Device.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 网络已经建立 的本地化字符串。
        /// </summary>
        internal static string NetCalled {
            get {
                return ResourceManager.GetString("NetCalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 连接无响应，连接对端建立连接失败 的本地化字符串。
        /// </summary>
        internal static string NetCallFail {
            get {
                return ResourceManager.GetString("NetCallFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在请求连接 的本地化字符串。
        /// </summary>
        internal static string NetCalling {
            get {
                return ResourceManager.GetString("NetCalling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在检查连接状态... 的本地化字符串。
        /// </summary>
        internal static string NetCheck {
            get {
                return ResourceManager.GetString("NetCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 连接没有成功建立,请重新建立连接! 的本地化字符串。
        /// </summary>
        internal static string NetConnectFail {
            get {
                return ResourceManager.GetString("NetConnectFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在建立连接... 的本地化字符串。
        /// </summary>
        internal static string NetConnecting {
            get {
                return ResourceManager.GetString("NetConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 连接已经被断开 的本地化字符串。
        /// </summary>
        internal static string NetDisconnected {
            get {
                return ResourceManager.GetString("NetDisconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在断开连接... 的本地化字符串。
        /// </summary>
        internal static string NetDisconnecting {
            get {
                return ResourceManager.GetString("NetDisconnecting", resourceCulture);
            }
        }
    }
}
