/*
 * Drives the Wifi module through one native toggle, SpWifiAutoLoader, so the connect, disconnect
 * and restart paths check SpIsWIFILoaded before toggling. Connect probes with IsOnline, switches
 * the module on when the target does not answer, and then retries the probe, reporting progress
 * through ShowMessage and the base notifiers. Two lock objects guard against overlapping work;
 * TryEnter skips rather than waits. There is no signal reading, so CurrentSemaphore is a fixed
 * value.
 */
using ZenbeNia.Device.HardInterface;
using System.Threading;
using System.Net.Sockets;
using ZenbeNia.Device.Wireless;
using ZenbeNia.Device.Properties;


namespace ZenbeNia.Device.Net
{
    /// <summary>
    /// Wifi连接对象
    /// </summary>
    public sealed class Wifi : AbsNetwork
    {
        object lockObject = new object();
        /// <summary>
        /// 连接WIFI网络
        /// </summary>
        public override void Connect()
        {
            // Toggling happens only when the loaded check returns 0. With any other result the
            // method just reports Connected if the target already answers.
            if (PosModule.SpIsWIFILoaded() == 0)
            {
                // A concurrent Connect returns at once and reports nothing.
                if (System.Threading.Monitor.TryEnter(lockObject))
                {
                    ShowMessage(Resource.NetCheck);
                   
                        if (!this.IsOnline())
                        {
                            ShowMessage(Resource.NetConnecting);
                            this.OnConnecting("Connection is start.");
                            PosModule.SpWifiAutoLoader();
                            //读取IP看看是否已经连接上
                            bool connected = false;
                            int i = 1;
                            // Runs up to four probes, i = 1 to 4, with a 4000 ms sleep after each
                            // failure. With each probe capped at 5 s, the loop can block for about
                            // 36 s.
                            while (i < 5)
                            {
                                if (IsOnline())
                                {
                                    connected = true;
                                    break;
                                }
                                Thread.Sleep(4000);
                                i++;
                            }
                            if (connected)
                            {
                                this.OnConnected("Connection is complete.");
                            }
                            else
                            {
                                // On failure only a message is shown; no Disconnected notification
                                // is raised.
                                ShowMessage(Resource.NetConnectFail);
                            }
                        }
                        else
                        {
                            this.OnConnected("Connection is complete.");
                        }

                    System.Threading.Monitor.Exit(lockObject);
                }
            }
            else if (this.IsOnline())
            {
                this.OnConnected("Connection is complete.");
            }
        }
        private object lockAsync=new object();
        /// <summary>
        /// 异步建立连接
        /// </summary>
        public override void ConnectAsync()
        {
            if (System.Threading.Monitor.TryEnter(lockAsync))
            {
                // Connect runs on a low-priority background thread. lockAsync is held only while
                // the thread starts, so a second ConnectAsync can start another thread, and
                // lockObject inside Connect then turns it away.
                Thread thread = new Thread(this.Connect)
                {
                    Priority = System.Threading.ThreadPriority.BelowNormal,
                    IsBackground = true
                };
                thread.Start();
                System.Threading.Monitor.Exit(lockAsync);
            }
        }
        /// <summary>
        /// 同对端节点断开连接
        /// </summary>
        public override void DisConnect()
        {
            if (PosModule.SpIsWIFILoaded() == 1)
            {
                //异步阻止Wifi连接,如果能够阻止,则断开连接.
                if (System.Threading.Monitor.TryEnter(lockAsync))
                {
                    // Runs only when the loaded check returns 1. The same toggle used to connect
                    // switches the module off here.
                    OnDisConnecting("Disconnection is start.");
                    PosModule.SpWifiAutoLoader();
                    OnDisConnected("Disconnected is complete");
                    System.Threading.Monitor.Exit(lockAsync);
                }
            }
        }
        /// <summary>
        /// 异步同对端节点断开连接
        /// </summary>
        public override void DisConnectAsync()
        {
            // Runs the same synchronous steps as DisConnect, on the caller's thread.
            if (PosModule.SpIsWIFILoaded() == 1)
            {
                //异步阻止Wifi连接,如果能够阻止,则断开连接.
                if (System.Threading.Monitor.TryEnter(lockAsync))
                {
                    OnDisConnecting("Disconnection is start.");
                    PosModule.SpWifiAutoLoader();
                    OnDisConnected("Disconnected is complete");
                    System.Threading.Monitor.Exit(lockAsync);
                }
            }
        }

        /// <summary>
        /// //监听联网状态.
        /// </summary>
        /// <param name="interval">检测的时间间隔.</param>
        public override void StartListening(int interval)
        {
            //无意义
        }
        /// <summary>
        /// 销毁对象资源
        /// </summary>
        public override void Destory()
        {
            // Turns the module off when it is loaded.
            DisConnect();
        }
        /// <summary>
        /// 关闭并重启联网设备.
        /// </summary>
        public override void ReStart()
        {
            //如果Wifi处于连接状态.
            if (PosModule.SpIsWIFILoaded() == 1)
            {
                //SpWifiAutoLoader用来启动和卸载Wifi,通过检索当前状态,决定启动或者关闭.
                //这里先关闭
                PosModule.SpWifiAutoLoader();
                //在启动.
                PosModule.SpWifiAutoLoader();
            }
            else
            {
                // When the module is not loaded, a single toggle brings it up.
                PosModule.SpWifiAutoLoader();
            }
        }
        #region "Property"
        /// <summary>
        /// 网络信号
        /// <remarks>Wifi无网络强度检查</remarks>
        /// </summary>
        public override int CurrentSemaphore
        {
            get
            {
                return -101;
            }
        }
        /// <summary>
        /// Wifi无网络连接强度监视
        /// </summary>
        public override void StopListening()
        {
        }
        #endregion
    }
}
