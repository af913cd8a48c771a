/*
 * Keeps one network type in a static field shared by all callers and builds network objects for
 * it. GetNetObject creates one through NetFactory and, when the configured web services URL parses
 * as an absolute URI, aims it at that host and port; otherwise the factory's settings stand.
 * Connect dials only when the object reports offline, and ReConnectAsync starts an asynchronous
 * connect on an object the caller already holds.
 */
using System;
using Tallafen.Entity;
using ZenbeNia.Device.Net;
using ZenbeNia.Ord.Utility;

namespace Tallafen.Device
{
    /// <summary>
    /// 联网方式: 移动网络, 无线, 或不联网 (PDA)
    /// </summary>
    public enum NetworkMode
    {
        PDA = NetworkType.None,
        GPRS = NetworkType.EDGE,
        WIFI = NetworkType.WIFI
    }

    /// <summary>
    /// 终端的网络: 按所选联网方式取网络对象, 以Web服务地址检测是否在线
    /// </summary>
    public static class PDA
    {
        /// <summary>
        /// Starts as GPRS and stays so until SetNetworkType replaces it.
        /// </summary>
        private static NetworkType type = NetworkType.GPRS;

        public static NetworkMode GetNetMode
        {
            get { return (NetworkMode)type; }
        }

        public static void SetNetworkType(NetworkType networkType)
        {
            type = networkType;
        }

        /// <summary>
        /// 所选方式的网络对象, 在线检测指向 Web 服务的主机和端口
        /// </summary>
        public static AbsNetwork GetNetObject()
        {
            AbsNetwork net = NetFactory.CreateNet(type);
            Uri url;
            // A URL with no explicit port gets the scheme's default port from Uri, for example 80
            // for http.
            if (Uri.TryCreate(ConfigLogic.Instance.GetParams<ConfigParam>().WebservicesURL, UriKind.Absolute, out url))
            {
                net.IP = url.Host;
                net.Port = url.Port;
            }
            return net;
        }

        /// <summary>
        /// 能否连上服务器; 不在线时先拨号. 不联网方式为 false
        /// </summary>
        public static bool Connect()
        {
            if (type == NetworkType.PDA)
            {
                return false;
            }
            AbsNetwork net = GetNetObject();
            if (!net.IsOnline())
            {
                net.Connect();
            }
            // Connect returns only after re-checking, so the result is the state after dialling,
            // not before it.
            return net.IsOnline();
        }

        public static void ReConnectAsync(AbsNetwork net)
        {
            if (net != null)
            {
                net.ConnectAsync();
            }
        }
    }
}
