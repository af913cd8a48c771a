/*
 * Manages a dial-up data connection through PosModule's GPRS calls and skips all work while the
 * device is on Wi-Fi. Connect and disconnect requests go into a small queue that one worker,
 * ExecConnect, drains on the caller's thread or on a new thread. The worker raises the connecting,
 * connected, disconnecting and disconnected events and makes up to three dial attempts.
 * Reachability is judged by pinging a host unless CanPing is off, in which case a dial counts as
 * success. After a connect, a timer can poll the signal level and report changes; Destory queues a
 * final disconnect and blocks until the worker stops.
 */
#region
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using ZenbeNia.Device.HardInterface;
#endregion

namespace ZenbeNia.Device.Net
{
    public class NetworkUtility : DeviceMessager
    {
        #region Static Method
        /// <summary>
        /// Returns the shared instance and creates it with listening enabled on first use.
        /// </summary>
        public static NetworkUtility CreateInstance()
        {
            return CreateInstance(true);
        }

        /// <summary>
        /// Only the first call creates the instance, so a later Listen value is ignored once it
        /// exists; instances built with the public constructors are separate from this one.
        /// </summary>
        public static NetworkUtility CreateInstance(bool Listen)
        {
            if (_instance == null)
            {
                _instance = new NetworkUtility(Listen);
            }
            return _instance;

        }

        static NetworkUtility()
        {
        }
        #endregion

        #region Fileds
        private static NetworkUtility _instance;

        /// <summary>
        /// Host pinged by IsOnline(); when it is empty, IsOnline falls back to isConnect, and a
        /// dial result of 1 marks the link as connected.
        /// </summary>
        private readonly string _ip;
        /// <summary>
        /// When true, a successful connect starts the signal timer if a level handler is attached,
        /// and a disconnect stops it.
        /// </summary>
        private readonly bool _listen;

        private NetworkMessageHandler _connecting;
        private NetworkMessageHandler _connected;

        private NetworkMessageHandler _disconnecting;
        private NetworkMessageHandler _disconnected;

        private NetworkSemaphoreHandler _semaphorechanged;
         private Ping ping = new Ping();

         /// <summary>
         /// Pause in milliseconds after each failed dial attempt, so three failed attempts wait 24
         /// seconds in all on top of the dial time.
         /// </summary>
         private int _Timeout = 8000;         //8秒

         #region

         private bool _canPing = true;

         /// <summary>
         /// 设置是否使用PING,如某些区域禁用PING,那么需要设定为false
         /// </summary>
         public bool CanPing
         {
             get { return _canPing; }
             set { _canPing = value; }
         }

         #endregion

         #region
         /// <summary>
         /// Last signal level, read by Semaphore or reported by a successful dial; reset to 0 on
         /// disconnect.
         /// </summary>
         private int cursemap = 0;
        /// <summary>
        /// Set by the worker once the link is confirmed; read by IsOnline when no host is set.
        /// </summary>
        private bool isConnect = false;
        /// <summary>
        /// Last level class passed to the semaphore handler; a change from it triggers a new
        /// report.
        /// </summary>
        private SemaphoreType oldSemaph;
        private System.Threading.Timer timer = null;
        #endregion

        #region
        /// <summary>
        /// Set by Destory so the worker loop exits after the disconnect it queued.
        /// </summary>
        private bool requestQuit = false;
        /// <summary>
        /// True while the worker handles an operation; volatile so that ConnectWait and Destory,
        /// which poll it from other threads, see updates.
        /// </summary>
        private volatile bool running = false;
        /// <summary>
        /// Pending operations, 0 for connect and 1 for disconnect, with the operation in progress
        /// at the head; LoadConnect keeps at most one of each.
        /// </summary>
        private List<int> _optionQueue = new List<int>();//连接队列
        #endregion
        #endregion
        #region Constructs
        /// <summary>
        /// Uses a built-in default host for reachability pings.
        /// </summary>
        public NetworkUtility(bool Listen)
            : this(Listen, @"www.pos-service.example")
        {
        }

        public NetworkUtility(bool Listen, string IPorName)
        {
            _listen = Listen;
            _ip = IPorName;
        }
        #endregion

        #region Events
        public event NetworkSemaphoreHandler OnSemaphoreChanged
        {
            add
            {
                _semaphorechanged += value;
            }
            remove
            {
                _semaphorechanged -= value;
            }
        }

        public event NetworkMessageHandler OnConnecting
        {
            add
            {
                _connecting += value;
            }
            remove
            {
                _connecting -= value;
            }
        }

        public event NetworkMessageHandler OnConnected
        {
            add
            {
                _connected += value;
            }
            remove
            {
                _connected -= value;
            }
        }

        public event NetworkMessageHandler OnDisconnecting
        {
            add
            {
                _disconnecting += value;
            }
            remove
            {
                _disconnecting -= value;
            }
        }

        public event NetworkMessageHandler OnDisonnected
        {
            add
            {
                _disconnected += value;
            }
            remove
            {
                _disconnected -= value;
            }
        }

        #endregion

        #region Properties
        public int CurrentSemaphore
        {
            get
            {
                return cursemap;
            }
        }

        public bool IsConnected
        {
            get
            {

                return isConnect;
            }
        }

        public bool IsRunning
        {
            get
            {
                return running;
            }
        }

        /// <summary>
        /// Reads a fresh level from the hardware and caches it for CurrentSemaphore; any exception
        /// from the read yields 0.
        /// </summary>
        public int Semaphore
        {
            get
            {

                try
                {
                    cursemap = PosModule.SpReadSignal();
                }
                catch
                {
                    cursemap = 0;
                }

                return cursemap;
            }
        }
        #endregion

        #region Other Private Methods
        private void StartListening()
        {
            StartListening(3000);
        }

        /// <summary>
        /// The callback fires at once and then every interval milliseconds; a second call only
        /// reschedules the existing timer.
        /// </summary>
        private void StartListening(int interval)
        {
            if (timer == null)
                timer = new System.Threading.Timer(new TimerCallback(_OnsemaphoreChanged), null, 0, interval);
            else
                ChangeListeningTime(interval);
        }

        /// <summary>
        /// Requires the timer that StartListening creates; the first tick after the change is
        /// immediate.
        /// </summary>
        public void ChangeListeningTime(int interval)
        {
            timer.Change(0, interval);
        }

        private void StopListening()
        {
            // A due time of -1 suspends the timer without disposing it, so StartListening can
            // resume it later.
            if (timer != null)
                timer.Change(-1, 0);
        }

        /// <summary>
        /// Runs on a thread-pool thread at each timer tick; when the level class differs from the
        /// last one reported, only the most recently added semaphore handler is called with it.
        /// </summary>
        private void _OnsemaphoreChanged(object obj)
        {
            SemaphoreType semaph = GetSemaphore(Semaphore);
            if (oldSemaph != semaph)
            {
                oldSemaph = semaph;
                if (_semaphorechanged != null)
                {
                    var handlers = _semaphorechanged.GetInvocationList();
                    ((NetworkSemaphoreHandler)handlers[handlers.Length - 1])(semaph);
                }
            }
        }

        /// <summary>
        /// Maps a raw level to a class: 99 or anything above 32 gives NoConnect, 20 to 32 gives
        /// xHigh, 15 to 19 Normal, 8 to 14 Low, 1 to 7 xLow, and 0 or below NoConnect; for example
        /// 17 gives Normal.
        /// </summary>
        public SemaphoreType GetSemaphore(int signal)
        {
            //0-99
            if (signal == 99)
            {
                return SemaphoreType.NoConnect;
            }

            if (signal > 32)
            {
                return SemaphoreType.NoConnect;
            }

            if (signal >= 28)
            {
                return SemaphoreType.xHigh;
            }

            if (signal >= 20)
            {
                return SemaphoreType.xHigh;
            }

            if (signal >= 15)
            {
                return SemaphoreType.Normal;
            }

            if (signal >= 8)
            {
                return SemaphoreType.Low;
            }

            if (signal >= 1)
            {
                return SemaphoreType.xLow;
            }

            return SemaphoreType.NoConnect;
        }


        public int IsOnline()
        {

            return IsOnline(_ip);
        }

        /// <summary>
        /// Returns 0 when reachable: an empty host falls back to isConnect (0 or -1), otherwise the
        /// status of the ping reply is returned as an int, and any exception gives -1.
        /// </summary>
        public int IsOnline(string IPorName)
        {
            try
            {
                if (string.IsNullOrEmpty(IPorName))
                    return isConnect ? 0 : -1;
                else
                    return (int)this.ping.Send(IPorName).status;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Raw connection type code; comparing it with NetType.Wifi decides whether connect and
        /// disconnect work is skipped.
        /// </summary>
        public int CurrentConnection()
        {
            return PosModule.SpQueryConnections();
        }
        #endregion

        #region Method
        /// <summary>
        /// Sets requestQuit first so the worker stops after running this disconnect even if more
        /// requests are queued, then polls every 100 ms until running clears; an idle worker runs
        /// the disconnect on the calling thread.
        /// </summary>
        public void Destory()
        {
            requestQuit = true;
            Disconnect();
            while (running)//wait for async function end
                Thread.Sleep(100);
        }
        #endregion
        #region SYNC OPREATION
        public void Connect()
        {
            LoadConnect(0, false);
        }

        public void ConnectAsync()
        {
            LoadConnect(0, true);
        }

        /// <summary>
        /// Blocks until connection work ends: on Wi-Fi, or when the host already answers, it
        /// returns at once; otherwise it starts an async connect if no worker is running and waits
        /// in 500 ms steps while running is true.
        /// </summary>
        public void ConnectWait()
        {
            if ((int)NetType.Wifi == CurrentConnection()) return;
            ShowMessage("正在检测网络,请稍后...");
            if (!_canPing || IsOnline()!= 0)
            {
                ShowMessage("正在拨号,请稍后...");
                if (!running)
                {
                    ConnectAsync();
                    // Gives the new thread time to set running before the wait loop reads it;
                    // without this pause the loop could see false and return before dialing
                    // starts.
                    Thread.Sleep(1000);
                }
                while (running)
                {
                    Thread.Sleep(500);
                }
            }
            ShowMessage("网络完成.");
        }

        public void Disconnect()
        {
            LoadConnect(1, false);
        }

        public void DisconnectAsync()
        {
            LoadConnect(1, true);
        }

        /// <summary>
        /// Queues a connect (opt 0) or a disconnect (opt 1) and starts the worker when it is idle.
        /// With pinging enabled, a connect to a host that already answers, or a disconnect from one
        /// that does not, raises the completed event directly and queues nothing.
        /// </summary>
        private void LoadConnect(int opt, bool async)
        {
            if ((int)NetType.Wifi == CurrentConnection()) return;
            if (_canPing)
            {
                if (opt == 0)
                {
                    if (IsOnline() == 0)
                    {
                        if (_connected != null)
                            _connected("Connection is complete.", 4);
                        return;
                    }
                }
                else if (opt == 1)
                {
                    if (IsOnline() != 0)
                    {
                        if (_disconnected != null)
                            _disconnected("Disconnected is complete.", -1);
                        return;
                    }

                }

            }
            int count = 0;
            // Adding the request and dropping a trailing opposite request happen under one lock:
            // with a connect in progress the queue is [0], a disconnect makes it [0,1], and a
            // later connect finds 0 present, sees 1 last and removes it, leaving [0].
            lock (_optionQueue)
            {
                if (!_optionQueue.Contains(opt))
                    _optionQueue.Add(opt);
                count = _optionQueue.Count;
                if (count > 0)
                {
                    if (opt != _optionQueue[count - 1])
                    {
                        _optionQueue.RemoveAt(count - 1);
                    }
                }
            }
            // The worker starts only when this is the sole queued item and none is running;
            // otherwise the running worker reaches the new item itself. A synchronous call runs
            // the whole queue on the caller's thread.
            if (_optionQueue.Count == 1 && !running)
            {
                if (async)
                {
                    new Thread(new ThreadStart(ExecConnect)).Start();
                }
                else
                {
                    ExecConnect();
                }
            }
        }

        /// <summary>
        /// Runs the head op and then removes it, until the queue is empty or the disconnect that
        /// Destory queued has run.
        /// </summary>
        private void ExecConnect()
        {
            while (true)
            {
                int op = -1;
                #region
                // An empty queue ends the worker; the head stays queued until it has been handled,
                // so LoadConnect sees it as in progress.
                if (_optionQueue.Count == 0)//队列为0,可以退出拨号线程
                    return;

              op = _optionQueue[0];
              #endregion
              if(op != -1)
              {
                  #region      
                  // running marks the chip as busy for ConnectWait, Destory and LoadConnect while
                  // the operation runs.
                  isConnect = false;
                  running = true;//设置芯片忙标志
                  switch (op)
                  {
                      case 0: //联接
                          ShowMessage("正在检测网络...");
                          if (_canPing && IsOnline()==0)//在线
                          {
                              running = false;
                              isConnect = true;
                          }
                          else//不在线
                          {
                              int execCodeFlag = 0;
                              int pSignal = 0;

                              if (_connecting != null)
                              {
                                  _connecting("Connection is start.", -1);
                              }

                              #region 循环3次拨号
                              int times = 0;    //如果失败了再拨号三次
                              ShowMessage(string.Format("正在拨号,请稍后...[{0}]",times+1));
                              int onlineStatus = -1;
                              // Each attempt first drops any GPRS session and then dials; the loop
                              // runs at most three times, stops early when the host answers, and
                              // stops after the first attempt when pinging is off.
                              do
                              {
                                  PosModule.SpGPRSDisConnect();
                                  execCodeFlag = PosModule.SpGPRSConnect(ref pSignal);
                                  if(string.IsNullOrEmpty(_ip) && execCodeFlag== 1)
                                     {
                                         isConnect = true;
                                     }
                                  if (!_canPing)
                                      onlineStatus = 0;
                                  else
                                    onlineStatus = IsOnline();

                                  if (onlineStatus == 0) break;
                                  Thread.Sleep(_Timeout);  
                              } while (++times<3);
                              #endregion
                              if (onlineStatus == 0)
                              {
                                  ShowMessage("拨号完成!");
                                  isConnect = true;
                                  Thread.Sleep(500);
                                  // pSignal holds the level reported by the dial, which becomes
                                  // the cached level.
                                  cursemap = pSignal;
                                  if (_connected != null)
                                      _connected("Connection is complete.", pSignal);
                                  if (_listen && _semaphorechanged != null)
                                      StartListening();
                              }
                              else
                              {
                                  ShowMessage("拨号失败!");
                              }
                          }
                          break;
                      case 1: //断开
                          ShowMessage("正在断开网络...");
                          if (_listen)
                              StopListening();
                          if (_disconnecting != null)
                          {
                              // The disconnecting handlers receive the last cached level before it
                              // is reset to 0.
                              _disconnecting("Disconnection is start.", cursemap);
                          }
                          PosModule.SpGPRSDisConnect();
                          Thread.Sleep(500);
                          if (_disconnected != null)
                              _disconnected("Disconnected is complete.", -1);
                          isConnect = false;
                          cursemap = 0;
                          ShowMessage("断开网络完成...");
                          break;
                  }
            #endregion
                  #region    处理队列
                  lock (_optionQueue)
                  {
                      // The head is removed only after its work is done, and running is cleared
                      // after that, so LoadConnect does not start a second worker while the
                      // operation is still in progress.
                      _optionQueue.RemoveAt(0);
                  }
                  running = false;//恢复芯片忙标志                
                  #endregion
                  // Destory queues a disconnect; the worker quits once it has run.
                  if (requestQuit && op == 1)
                      break;
              }
          
            }
   
        }

        #endregion
    }
}
