/*
 * Manages a GPRS data link through PosModule and reports its state through the base class's events
 * and ShowMessage. Connect, DisConnect and their async forms all pass through LoadConnect, which
 * queues a code in _optionQueue (0 connect, 1 disconnect). ExecConnect then works that queue on
 * the caller's thread or on a background thread. A timer started by StartListening polls the
 * signal level. Destory sets requestQuit, which cuts dialing and queue work short.
 */
using System;
using System.Threading;
using ZenbeNia.Device.HardInterface;
using System.Collections.Generic;
using ZenbeNia.Device.Properties;

namespace ZenbeNia.Device.Net
{
    public sealed class Mobile : AbsNetwork
    {
        /// <summary>
        /// Holds the last level the timer callback reported. Because it starts at NoConnect, the
        /// first online tick raises an event unless the reading also maps to NoConnect.
        /// </summary>
        private SemaphoreType oldSemaph = SemaphoreType.NoConnect;
        private System.Threading.Timer timer;
        private bool requestQuit = false;
        /// <summary>
        /// This lock is static, so all Mobile instances share it and only one ExecConnect body runs
        /// at a time across all of them.
        /// </summary>
        private static object lockOption = new object();
        private volatile bool running = false;

        private bool isConnect = false;

        /*
         * 0 连接
         * 1 断开
         */
        List<int> _optionQueue = new List<int>();


        #region 基本函数
        
        public Mobile()
        {
        }

        /// <summary>
        /// Runs on the caller's thread, which can stay blocked through three dial attempts, a 500
        /// ms pause and any other queued work.
        /// </summary>
        public override void Connect()
        {
            LoadConnect(0,false);
        }

        public override void ConnectAsync()
        {
            LoadConnect(0,true);
        }

        public override void DisConnect()
        {
            LoadConnect(1,false);
        }

        public override void DisConnectAsync()
        {
            LoadConnect(1,true);
        }

        /// <summary>
        /// When the cradle link is up, nothing is torn down. Otherwise requestQuit stays set from
        /// then on: any later dial gives up after one failed attempt, and ExecConnect stops after
        /// one queued item.
        /// </summary>
        public override void Destory()
        {
            if(CONNECT_STATUS.Connect == CurrentConnection())
            {
                return;
            }
            this.requestQuit =true;
            this.StopListening();
            PosModule.SpGPRSDisConnect();
        }

        public override int CurrentSemaphore
        {
            get { return PosModule.SpReadSignal(); }
        }

        public override void ReStart()
        {
        }

        #endregion
        
        #region Listening

        /// <summary>
        /// The first call creates a timer that fires at once and then every interval milliseconds
        /// on a thread-pool thread. Later calls reset the period and also fire at once.
        /// </summary>
        public override void StartListening(int interval)
        {            
            if (timer == null)
            {
               timer = new System.Threading.Timer(_OnsemaphoreChanged, null, 0, interval);
            }
            else
            {
                ChangeListeningTime(interval);
            }
        }

        void ChangeListeningTime(int interval)
        {
            timer.Change(0, interval);
        }

        private void _OnsemaphoreChanged(object obj)
        {
            if (IsOnline())
            {
                SemaphoreType currSemap = GetSemaphore(CurrentSemaphore);
               
                // An event is raised only when the level changes: readings High, High, Low raise
                // one event for High and one for Low.
                if (oldSemaph != currSemap)
                {                    
                    oldSemaph = currSemap;
                    OnSemaphoreChanged(currSemap);
                }
            }
            else
            {
                // Every tick while offline raises this again, and oldSemaph is kept. After
                // reconnecting at the same level, no change event follows.
                OnDisConnected("network was disconnected.");
            }
        }

        public override void StopListening()
        {            
            if (timer != null)
            {         
                // A due time of -1 disables further callbacks before Dispose. Clearing the field
                // lets StartListening build a fresh timer.
                timer.Change(-1, 0);
                timer.Dispose();
                timer = null;
            }
        }
	
        #endregion    

        #region private method

        void LoadConnect(int opt,bool async)
        {
            // The cradle link needs no dialing or hanging up, so every request is ignored while it
            // is reported.
            if (CONNECT_STATUS.Connect == CurrentConnection())
            {
                return;
            }
            // When pinging is possible, a request whose outcome already holds raises its
            // completion event here and queues nothing.
            if (CanPing)
            {
                if (opt == 0)
                {
                    if (IsOnline())
                    {
                        OnConnected("Connection is complete.");
                        return;
                    }
                }
                else if (opt == 1)
                {
                    if (!IsOnline())
                    {
                        OnDisConnected("Disconnected is complete.");
                        return;
                    }
                }
            }

            int count;
            
            // Each code is queued at most once, and a request opposite to the tail cancels it. For
            // example, [0,1] plus 0 becomes [0], [0] plus 1 becomes [0,1], and [1] plus 1 stays
            // [1].
            lock (_optionQueue)
            {
                if (!_optionQueue.Contains(opt))
                {
                    _optionQueue.Add(opt);
                }

                count = _optionQueue.Count;
                if (count > 0 && opt != _optionQueue[count - 1])
                {
                    _optionQueue.RemoveAt(count - 1);
                }
            }

            if (async)
            {
                // Each async call starts its own thread. Extra threads wait on lockOption and
                // return once they find the queue empty.
                new System.Threading.Thread(ExecConnect) { IsBackground = true, Priority = ThreadPriority.BelowNormal }.Start();
            }
            else
            {
                ExecConnect();
            }
        }

        private void ExecConnect()
        {
            while (true)
            {
                int opt = -1;

                ShowMessage(Resource.NetConnecting);

                // Events and messages below are raised while lockOption is held, so handlers run
                // inside the lock. The head stays queued while its work runs.
                lock (Mobile.lockOption)
                {
                    if (_optionQueue.Count == 0)
                    {
                        return;
                    }
                    opt = _optionQueue[0];
                    if (-1 != opt)
                    {
                        isConnect = false;
                        this.running = true;

                        switch (opt)
                        {
                            case 0:
                                {
                                    //检查连接
                                    ShowMessage(Resource.NetCheck);

                                    // When the link is already online, it is marked connected
                                    // without raising OnConnecting or OnConnected.
                                    if (CanPing && IsOnline())
                                    {
                                        this.running = false;
                                        isConnect = true;
                                    }
                                    else
                                    {
                                        int signal = 0;
                                        OnConnecting("Connection is start.");

                                        for (int i = 0; i < 3; i++)
                                        {
                                            ShowMessage(string.Format(Resource.NetCalling, i + 1));

                                            // Each of at most three attempts hangs up first and
                                            // then dials. The loop ends early on success or once
                                            // requestQuit is set.
                                            PosModule.SpGPRSDisConnect();

                                            PosModule.SpGPRSConnect(ref signal);

                                            if (IsOnline())
                                            {
                                                isConnect = true;
                                                break;
                                            }
                                            if (requestQuit)
                                            {
                                                break;
                                            }
                                        }
                                        if (isConnect)
                                        {
                                            ShowMessage(Resource.NetCalled);
                                            Thread.Sleep(500);

                                            OnConnected("Connection is complete.");
                                            if (this.IsListen)
                                            {
                                                StartListening(this.ListenInterval);
                                            }

                                        }
                                        else
                                        {
                                            // A failed dial raises no event beyond OnConnecting;
                                            // only this message reports it.
                                            ShowMessage(Resource.NetCallFail);
                                        }
                                    }
                                    break;
                                }
                            case 1:
                                {
                                    //断开
                                    ShowMessage(Resource.NetDisconnecting);

                                    // Stopping the timer first keeps its callback from raising
                                    // OnDisConnected on every tick once the link is down.
                                    if (this.IsListen)
                                    {
                                        this.StopListening();
                                    }

                                    OnDisConnecting("Disconnection is start.");

                                    PosModule.SpGPRSDisConnect();

                                    Thread.Sleep(500);

                                    OnDisConnected("Disconnected is complete.");

                                    isConnect = false;

                                    ShowMessage(Resource.NetDisconnected);
                                    break;
                                }
                        }
                        
                        // The finished head is dropped only now, whatever its outcome, and the
                        // loop then takes the next item.
                        lock (_optionQueue)
                        {
                            _optionQueue.RemoveAt(0);
                        }

                        this.running = false;
                    }
                }
                // This is checked after each item, so a quit request lets the current item finish
                // but skips the rest.
                if (requestQuit)
                {
                    break;
                }
            }
        }

        #endregion
    }
}
