/*
 * Shared base for network links. Subclasses supply the connect, disconnect, restart and signal
 * logic, and report each step through the protected On… notifiers, which reach both an optional
 * window handle and event subscribers. IsOnline probes reachability with a TCP connect attempt
 * capped at five seconds; a target that does not look like an IPv4 address is resolved by DNS
 * first. GetSemaphore turns a raw signal number into a SemaphoreType level, used for window
 * messages and signal-change events.
 */
using System;
using ZenbeNia.Device.HardInterface;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using ZenbeNia.Device.Wireless;
using ZenbeNia.Device.Properties;
using System.Text.RegularExpressions;
using Microsoft.WindowsCE.Forms;

namespace ZenbeNia.Device.Net
{
    /// <summary>
    /// 网络抽象
    /// </summary>
    public abstract class AbsNetwork : DeviceMessager
    {
        #region "Global Field"
        /// <summary>
        /// 正在连接事件
        /// </summary>
        private NetworkMessageHandler _connecting;
        /// <summary>
        /// 已经建立连接事件
        /// </summary>
        private NetworkMessageHandler _connected;
        /// <summary>
        /// 正在断开连接事件
        /// </summary>
        private NetworkMessageHandler _disconnecting;
        /// <summary>
        /// 已经断开连接事件
        /// </summary>
        private NetworkMessageHandler _disconnected;
        /// <summary>
        /// 信号改变事件处理
        /// </summary>
        private NetworkSemaphoreHandler _semaphorechanged;

        //是否在持续监听
        private bool listen;
        //监听的时间间隔
        private int listenInterval = 0;

        private System.Threading.Timer timer;
        #endregion

        #region "abstract Methods"
        /// <summary>
        /// 检查当前网络状态,建议类内部访问这个方法,而不是外部访问.
        /// </summary>
        public abstract int CurrentSemaphore { get; }
        /// <summary>
        /// 继续同对端建立连接
        /// </summary>
        public abstract void Connect();
        /// <summary>
        /// 异步建立连接
        /// </summary>
        public abstract void ConnectAsync();
        /// <summary>
        /// 断开和对端的连接
        /// </summary>
        public abstract void DisConnect();
        /// <summary>
        /// 异步断开和对端的连接
        /// </summary>
        public abstract void DisConnectAsync();
        /// <summary>
        /// 重新尝试链接
        /// </summary>
        public abstract void ReStart();
        /// <summary>
        /// 启动监听模式
        /// </summary>
        /// <param name="interval">监听的时间间隔</param>
        public abstract void StartListening(int interval);
        /// <summary>
        /// 停止监听模式
        /// </summary>
        public abstract void StopListening();
        /// <summary>
        /// 销毁对象所占用的全部资源.
        /// </summary>
        public abstract void Destory();

        #endregion
        #region "Property"
        /// <summary>
        /// 检索网络是否已经处于监听状态.
        /// </summary>
        protected bool IsListen
        {
            // Listening is inferred from having at least one SemaphoreChanged subscriber, not from
            // the listen flag.
            get { return (_semaphorechanged != null); }
        }
        /// <summary>
        /// 网络状态变动事件,用于向其它类通知自己的网络状态发生了变动.
        /// </summary>
        public event NetworkSemaphoreHandler SemaphoreChanged
        {
            add { _semaphorechanged += value; }
            remove { _semaphorechanged -= value; }
        }
        /// <summary>
        /// 正在连接事件
        /// </summary>
        public event NetworkMessageHandler Connecting
        {
            add { _connecting += value; }
            remove { _connecting -= value; }
        }
        /// <summary>
        /// 已经建立连接事件
        /// </summary>
        public event NetworkMessageHandler Connected
        {
            add { _connected += value; }
            remove { _connected -= value; }
        }
        /// <summary>
        /// 正在断开连接事件
        /// </summary>
        public event NetworkMessageHandler Disconnecting
        {
            add { _disconnecting += value; }
            remove { _disconnecting -= value; }
        }
        /// <summary>
        /// 已经断开连接事件
        /// </summary>
        public event NetworkMessageHandler Disonnected
        {
            add { _disconnected += value; }
            remove { _disconnected -= value; }
        }

        #endregion

        #region "Extended Methods"

        /// <summary>
        /// 子类引发正在连接事件
        /// </summary>
        /// <param name="msg">消息.</param>
        protected void OnConnecting(String msg)
        {
            if (msgHandler != IntPtr.Zero)
            {
                // Each notifier first sends a window message synchronously to msgHandler when one
                // is set, then raises its event. Connecting sends both parameters as zero
                // and passes -1 as the signal.
                Microsoft.WindowsCE.Forms.Message myUsefulMessage = Microsoft.WindowsCE.Forms.Message.Create(msgHandler, MessageValue.Connecting,
                       IntPtr.Zero,IntPtr.Zero);
                MessageWindow.SendMessage(ref myUsefulMessage);
            }
            if (_connecting != null) _connecting(msg, -1);
        }
        /// <summary>
        /// 子类引发已经建立连接事件
        /// </summary>
        /// <param name="msg">消息</param>
        protected void OnConnected(String msg)
        {
            if (msgHandler != IntPtr.Zero)
            {
                // LParam carries the signal level, as SemaphoreChange does, or -101 for Wifi.
                int semaphore = this.CurrentSemaphore;
                // A negative reading passes through untouched; any other reading is mapped first.
                // Example: a raw 25 is sent as (int)SemaphoreType.High.
                Microsoft.WindowsCE.Forms.Message myUsefulMessage = Microsoft.WindowsCE.Forms.Message.Create(msgHandler, MessageValue.Connected,
                    IntPtr.Zero, new IntPtr(semaphore < 0 ? semaphore : (int)GetSemaphore(semaphore)));
                MessageWindow.SendMessage(ref myUsefulMessage);
            }
            // The event reads CurrentSemaphore a second time and passes the raw value, not the
            // mapped level sent to the window.
            if (_connected != null) _connected(msg, CurrentSemaphore);
        }
        /// <summary>
        /// 子类引发正在断开连接事件.
        /// </summary>
        /// <param name="msg">消息.</param>
        protected void OnDisConnecting(String msg)
        {
            if (msgHandler != IntPtr.Zero)
            {
                Microsoft.WindowsCE.Forms.Message myUsefulMessage = Microsoft.WindowsCE.Forms.Message.Create(msgHandler, MessageValue.DisConnecting,
                    IntPtr.Zero, IntPtr.Zero);
                MessageWindow.SendMessage(ref myUsefulMessage);
            }
            // Unlike Connecting, the disconnecting event carries the current raw signal, while its
            // window message carries none.
            if (_disconnecting != null) _disconnecting(msg, CurrentSemaphore);
        }
        /// <summary>
        /// 类引发已经断开连接事件.
        /// </summary>
        /// <param name="msg">消息.</param>
        protected void OnDisConnected(String msg)
        {
            if (msgHandler != IntPtr.Zero)
            {
                Microsoft.WindowsCE.Forms.Message myUsefulMessage = Microsoft.WindowsCE.Forms.Message.Create(msgHandler, MessageValue.DisConnected,
                    IntPtr.Zero, IntPtr.Zero);
                MessageWindow.SendMessage(ref myUsefulMessage);
            }
            // Disconnected reports -1 as the signal, as Connecting does.
            if (_disconnected != null) _disconnected(msg, -1);
        }
        /// <summary>
        /// 子类引发网络信号发生变动.
        /// </summary>
        /// <param name="semValue">新的信号值.</param>
        protected void OnSemaphoreChanged(SemaphoreType semValue)
        {
            if (msgHandler != IntPtr.Zero)
            {
                // Sends SemaphoreChange; the new SemaphoreType value travels in LParam.
                Microsoft.WindowsCE.Forms.Message myUsefulMessage = Microsoft.WindowsCE.Forms.Message.Create(msgHandler, MessageValue.SemaphoreChange,
                    IntPtr.Zero, new IntPtr((int)semValue));
                MessageWindow.SendMessage(ref myUsefulMessage);
            }
            // Subscribers receive the mapped level itself, not a raw reading.
            if (_semaphorechanged != null) _semaphorechanged(semValue);
        }
        #endregion

        #region "Public Property"
        /// <summary>
        /// 网络状态变动消息传递的目标,通常为一个Windows窗口的句柄。
        /// </summary>
        public IntPtr MsgHandler
        {
            get { return msgHandler; }
            set { msgHandler = value; }
        }
        /// <summary>
        /// 是否可以在连接建立后Ping对端
        /// </summary>
        public bool CanPing
        {
            get { return canPing; }
            set { canPing = value; }
        }
        /// <summary>
        /// 是否允许连续监听网络.
        /// </summary>
        public bool Listen
        {
            get { return listen; }
            set { listen = value; }
        }
        /// <summary>
        /// 对端节点的IP地址
        /// </summary>
        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }
        /// <summary>
        /// 对端节点的端口
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>
        /// 添加连续监听网络时查询主节点时的时间间隔,默认为3000ms
        /// </summary>
        public int ListenInterval
        {
            // 0 means unset, so the getter reports 3000. Setting 0 restores that default; negative
            // values are returned as given.
            get { return (listenInterval == 0 ? 3000 : listenInterval); }
            set { listenInterval = value; }
        }
        #endregion

        #region "Extended Public Methods"
        /// <summary>
        /// 根据网络信号,确定信号强度.
        /// </summary>
        /// <param name="signal">当前信号值.</param>
        /// <returns>信号强度.</returns>
        public SemaphoreType GetSemaphore(int signal)
        {
            // Mapping: 99 or above 32 gives NoConnect, 28 to 32 xHigh, 20 to 27 High, 15 to 19
            // Normal, 8 to 14 Low, 1 to 7 xLow, zero or less NoConnect. Example: 25 gives High.
            if (signal == 99)
                return SemaphoreType.NoConnect;
            else if (signal > 32)
                return SemaphoreType.NoConnect;
            else if (signal >= 28)
                return SemaphoreType.xHigh;
            else if (signal >= 20)
                return SemaphoreType.High;
            else if (signal >= 15)
                return SemaphoreType.Normal;
            else if (signal >= 8)
                return SemaphoreType.Low;
            else if (signal >= 1)
                return SemaphoreType.xLow;
            else
                return SemaphoreType.NoConnect;
        }
        /// <summary>
        /// 立即查询对端节点的连接状态.状态包含链接和未链接,不包括其它状态.
        /// </summary>
        /// <returns>在线状态.</returns>
        public bool IsOnline()
        {
            // Probes the configured IP and Port without raising any notification.
            return IsOnline(IP, Port);
        }
        public bool IsOnline(string ip, int port)
        {
            return IsOnline(ip, port, false);
        }
        /// <summary>
        /// sendMessage decides whether the outcome is also reported through OnConnected or
        /// OnDisConnected. Without it the check is silent.
        /// </summary>
        public bool IsOnline(string ip, int port,bool sendMessage)
        {
            bool result = false;
            // A string that contains a dotted IPv4 pattern skips the DNS lookup; anything else is
            // resolved first.
            string ipaddress = ip;
            //检索是否为IP地址,如果不是是域名,需要将其解析成IP地址
            if (!Regex.IsMatch(ipaddress, @"((?:(?:25[0-5]|2[0-4]\d|((1\d{2})|([1-9]?\d)))\.){3}(?:25[0-5]|2[0-4]\d|((1\d{2})|([1-9]?\d))))"))
            {
                try
                {
                    IPHostEntry hostInfo = Dns.GetHostEntry(ip);
                    // The first resolved address is used. A lookup failure, or an empty list, is
                    // swallowed and leaves the host name in ipaddress. IPAddress.Parse in the
                    // worker then throws, and the probe reports offline.
                    ipaddress = hostInfo.AddressList[0].ToString();
                }
                catch 
                { 
                }
            }
            //与对端IP链接
            TcpClient tc = new TcpClient();
            try
            {
                bool connected = false;
                // Each call has its own event, set by the worker when it finishes.
                ManualResetEvent mr = new ManualResetEvent(false);
                // The connect runs on a pool thread so the caller can stop waiting after a fixed
                // time. Whatever the outcome, the worker closes its client and signals mr.
                ThreadPool.QueueUserWorkItem(new WaitCallback((obj) =>
                {
                    try
                    {
                        TcpClient _tc=(TcpClient)obj;
                        _tc.Connect(IPAddress.Parse(ipaddress), port);
                        connected = true;
                    }
                    catch
                    {
                        connected = false;
                    }
                    finally
                    {
                        ((TcpClient)obj).Close();
                        mr.Set();

                    }
                }), tc);
                // Waits up to 5000 ms. On timeout result stays false, even if the worker later
                // sets connected.
                if (mr.WaitOne(5000, false))
                {
                    result = connected;
                }
                if (sendMessage)
                {
                    if (result)
                    {
                        OnConnected("Online:Connected");
                    }
                    else 
                    {
                        OnDisConnected("Online:DisConnected");
                    }
                }
            }catch{
                // Any exception in this block, including one thrown by an OnConnected handler, is
                // reported as disconnected when sendMessage is set.
                if (sendMessage)
                {
                    OnDisConnected("Online:DisConnected");
                }
            }
            finally
            {
                // The client is closed here as well as in the worker, so it is released on this
                // thread even after a timeout.
                tc.Close();
            }
            return result;
        }
        /// <summary>
        /// 获取当前网络连接类型。（EDGE or Wifi or GPRS or None）
        /// </summary>
        public int CurrentConnection()
        {
            // Returns the native connection-type code unchanged.
            return PosModule.SpQueryConnections();
        }
        #endregion

        #region "Field"
        private IntPtr msgHandler = IntPtr.Zero;
        //本地是否允许Ping对端节点
        private bool canPing = true;
        /// <summary>
        /// The default probe target is a public web host on port 80, used by the parameterless
        /// IsOnline.
        /// </summary>
        private String _ip = "www.baidu.com";
        private int _port = 80;
        #endregion
        /// <summary>
        /// Protected, so only subclasses such as Wifi create instances.
        /// </summary>
        protected AbsNetwork()
        {
        }

        /// <summary>
        /// Anyone can read it, but only code in this assembly can change it.
        /// </summary>
        public bool IsRunning { get; internal set; }

    }
}
