/*
 * Keeps one cached watcher, handed out by CreateInstance, that raises BatterLifeRefresh on a
 * thread-pool timer at a fixed period. It reads no battery value itself, so subscribers must query
 * the level on their own. StartWatch must run before ChangeTime, which works on the timer that
 * StartWatch creates.
 */
using System.Runtime.CompilerServices;
using System;
using System.Threading;


namespace ZenbeNia.Device.Battery
{
    public class BatteryLife 
    {
        private static BatteryLife _instance;

        private readonly int _inteval;
        /// <summary>
        /// 当电池指针发生变动时发生的事件
        /// </summary>
        public event EventHandler BatterLifeRefresh;

        /// <summary>
        /// 向指定的窗口传递消息
        /// </summary>
        public IntPtr MsgHandler
        {
            get { return msgHandler; }
            set { msgHandler = value; }
        }

        public static BatteryLife CreateInstance()
        {
            return CreateInstance(3000);
        }

        /// <summary>
        /// The interval counts only on the first call. Later calls return the cached object with
        /// its first period: CreateInstance(1000) after CreateInstance() still ticks every 3000 ms.
        /// </summary>
        public static BatteryLife CreateInstance(int Inteval)
        {
            if (_instance == null)
                _instance = new BatteryLife(Inteval);
            return _instance;
        }

        public BatteryLife() : this(3000)
        {
        }

        public BatteryLife(int Inteval)
        {
            _inteval = Inteval;
        }
        /// <summary>
        /// 开启电池电量指示器的监视状态
        /// </summary>
        public void StartWatch()
        {
            if (this.timer == null)
            {
                // A due time of 0 fires the first callback at once, then every _inteval
                // milliseconds. A second StartWatch while the timer runs does nothing.
                this.timer = new Timer(this._OnBatteryChanged, null, 0, _inteval);
            }
        }

        public void ChangeTime(int interval)
        {
            timer.Change(0, interval);
        }

        /// <summary>
        /// 停止电池电量指示器的监视状态
        /// </summary>
        public void StopWatch()
        {
            if (this.timer != null)
            {
                // Change(-1, 0) halts further callbacks before disposal. Clearing the field lets a
                // later StartWatch build a new timer.
                this.timer.Change(-1, 0);
                this.timer.Dispose();
                this.timer = null;
            }
        } 
        /// <summary>
        /// 在电量指示器的数值发生变动时发生.
        /// </summary>
        /// <param name="Value">发生改变时指针的当前数值.</param>
        protected virtual void _OnBatteryChanged(Object Value)
        {
            // The event is raised with a null sender and null args, so handlers get no battery
            // data from it.
            if (BatterLifeRefresh != null)
            {
                BatterLifeRefresh(null, null);
            }
        }

        #region "fields"
        private IntPtr msgHandler = IntPtr.Zero;
        private System.Threading.Timer timer;
        #endregion
    }
}
