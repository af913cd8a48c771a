/*
 * Wraps the Bluetooth serial port. The constructor picks the port from the native COM number. Open
 * hooks the port's data, error and pin events and opens it; Close unhooks them, drains input,
 * waits for a UI callback in progress and then closes. Received text goes from
 * serialPort_DataReceived, after a short delay, to the last DataReceived subscriber, marshalled
 * through a bound control when ShowControl set one. A CD pin change counts as a disconnect and can
 * close the port. An optional timer posts a window message when no data has arrived for two
 * seconds.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.WindowsCE.Forms;
using System.Threading;
using ZenbeNia.Device.Wireless;
using ZenbeNia.Device.HardInterface;

namespace ZenbeNia.Device.Wireless
{
    /// <summary>
    /// 蓝牙对象的包装
    /// </summary>
    public class Bluetooth
    {
        #region "变量定义"
        //串口对象
        private SerialPort serialPort = null;
        //绑定控件
        private Control bindControl;

        private GetDateHandler dataReceived;
        private EventHandler blueOpen;
        private EventHandler blueClose;
        private SerialPinChangedEventHandler disconnect;
        //当前蓝牙是否检测对方接收数据
        private volatile bool reading = false;
        //是否关闭后续的事件
        private bool closing = false;
        //是否正在监听事件
        private bool listening = false;
        //是否正在打开状态
        private bool _status = false;
        //定时器
        private System.Threading.Timer _timer;
        //是否启用零数据报警
        private bool nodataAlarm=false;

        #region "Delegate"
        #endregion
        #endregion
        #region "public method"
        public static void StartBlue()
        {
            StartBlue(false);
        }

        public static void StartBlue(bool showUI)
        {
            // The print UI helper is launched from the Windows folder, or else from the assembly's
            // folder, and /hide keeps it hidden unless showUI is true. The fallback passes /hide
            // regardless of showUI, and if neither file exists nothing starts.
            string args = showUI ? "" : "/hide";
            if (File.Exists(@"\windows\printui.exe"))
            {
                Process.Start(@"\windows\printui.exe", args);
            }
            else
            { 
                // The assembly's CodeBase URI is turned into a local path to find its folder.
                string path=Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                string printui = string.Format(@"{0}\printui.exe", path);
                if (File.Exists(printui))
                    Process.Start(printui, "/hide");
            }

        }
        public static string GetComPort()
        {
            // -1 from the native query falls back to port 9: -1 gives com9 and 3 gives com3.
            int po = PosModule.SpGetBthCom();
            return string.Format("com{0}", po==-1?9:po);
        }
        /// <summary>
        /// 获取端口
        /// </summary>
        public string ComPort
        {
            get 
            {
                // Same lookup as GetComPort, queried afresh on each access.
                int po = PosModule.SpGetBthCom();
                return string.Format("com{0}", po == -1 ? 9 : po);
            }
        }

        /// <summary>
        /// 是否启用零数据报警
        /// <remarks>如果设置为真,在蓝牙串口打开之后在没有读取到数据时会发出零数据报警.
        /// 默认为假,并且在MessageHandler属性没有设置的时候也不会发出零数据报警</remarks>
        /// </summary>
        public bool IsNodataAlarm
        {
            get { return nodataAlarm; }
            set { nodataAlarm = value; }
        }
        /// <summary>
        /// 向指定的窗口传递消息
        /// </summary>
        public IntPtr MessageHanler
        {
            get { return msgHandler; }
            set { msgHandler = value; }
        }

        /// <summary>
        /// 当接收到数据时发生的事件
        /// </summary>
        public event GetDateHandler DataReceived
        {
            add { dataReceived += value; }
            remove { dataReceived -= value; }
        }
        /// <summary>
        /// 当蓝牙打开后发生的事件
        /// </summary>
        public event EventHandler BlueOpened
        {
            add { blueOpen += value; }
            remove { blueOpen -= value; }
        }
        /// <summary>
        /// 当蓝牙关闭后发生的事件
        /// </summary>
        public event EventHandler BlueClosed
        {
            add { blueClose += value; }
            remove { blueClose -= value; }
        }
        /// <summary>
        /// 当蓝牙断开后发生的事件
        /// </summary>
        public event SerialPinChangedEventHandler Disconnect
        {
            add { disconnect += value; }
            remove { disconnect -= value; }
        }
        /// <summary>
        /// 是否在蓝牙断开后自动关闭
        /// </summary>
        public bool DisconnectAutoClose
        {
            get { return autoClose; }
            set { autoClose = value; }
        }
        /// <summary>
        /// 接收数据后进行的数据读取的间隔时间
        /// </summary>
        public int ReceiveInterval
        {
            get { return reInterval; }
            set { reInterval = value; }
        }

        public int ReceivedBytesThreshold
        {
            // Delegates to the SerialPort, so it sets how many bytes must arrive before
            // DataReceived fires.
            get { return serialPort.ReceivedBytesThreshold; }
            set { serialPort.ReceivedBytesThreshold = value; }
        }

        #region "Private Field"
        private IntPtr msgHandler = IntPtr.Zero;
        //是否在蓝牙断开后自动关闭
        private bool autoClose = true;
        //接收数据后读取数据的间隔时间
        private int reInterval = 50;


        #endregion
        /// <summary>
        /// blueListen compares the time since this stamp with its two-second limit. It starts as
        /// the construction time, not the Open time.
        /// </summary>
        private DateTime lastReceiveTime = DateTime.Now;

        #region "Extended Constructor."
        /// <summary>
        /// PDA蓝牙,可以是蓝牙打印机.
        /// </summary>
        public Bluetooth()
        {
            //初始化串口
            serialPort = new SerialPort(ComPort);
            // Reads time out after 500 ms and writes after 3000 ms unless changed with
            // SetReadTimeout or SetWiteTimeout.
            serialPort.ReadTimeout = 500;
            serialPort.WriteTimeout = 3000;
        } 
        #endregion
        private void serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            if (dataReceived != null)
            {
                if (bindControl != null)
                {
                    // Errors arrive as false plus the error type's name, so handlers tell them
                    // from data by the first argument. This path reaches every subscriber, unlike
                    // data delivery.
                    bindControl.Invoke(dataReceived, new object[] { false, e.EventType.ToString() });
                }
                else
                    dataReceived(false, e.EventType.ToString());
            }
        }
        /// <summary>
        /// 接收到数据时发生的事件
        /// </summary>
        /// <param name="sender">事件源对象</param>
        /// <param name="e">事件参数.</param>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // A notification that arrives while a read is running is dropped. The bytes it
            // signalled stay buffered until a later read.
            if (reading) return;
            reading = true;

            //添加延时读取,解决缓冲区数据不足无法读取的情况.
            if (reInterval > 0) Thread.Sleep(reInterval);

            // Close may have started during the delay. The read is then abandoned and the data is
            // left for Close to discard.
            if (closing)
            {
                reading = false;
                return;
            }
            SerialPort sp = (SerialPort)sender;
            try
            {
                // ReadExisting returns whatever has arrived so far, decoded with the port's
                // encoding; it may be an empty string.
                String text = sp.ReadExisting();
                //触发事件
                if (dataReceived != null)
                {
                    if (msgHandler != IntPtr.Zero)
                    {
                        // The timestamp moves only when a window handle is set, since only the
                        // no-data alarm uses it.
                        lastReceiveTime = DateTime.Now;
                    }
                    // Only the last subscriber receives the data: with two handlers added, only
                    // the one added second runs.
                    Delegate[] aryDel = dataReceived.GetInvocationList();
                    //将控件在另外一个线程上执行.
                    int len = aryDel.Length;
                    if (bindControl != null)
                    {
                        // listening stays true while the UI thread runs the handler; Close waits
                        // on this flag.
                        listening = true;
                        //保证在主界面被调用
                        bindControl.Invoke(aryDel[len-1], new object[] { true, text });
                        //保证监听器超时后不会重复读取在监听数据.
                        listening = false; 
                    }
                    else
                        ((GetDateHandler)aryDel[len-1])(true, text);
                }
            }
            finally
            {
                reading = false;
                // Also after an Invoke that threw (a handler's error, a disposed form), so Close
                // does not wait for it forever.
                listening = false;
            }
        }
        #endregion

        #region "Public Methods"
        #region "控件引用"
        /// <summary>
        /// 绑定一个Form控件,并且使用控件的InvokeMethod方法回调接收数据的事件.
        /// </summary>
        /// <param name="ctl">要绑定到的容器.</param>
        public void ShowControl(Control ctl)
        {
            bindControl = ctl;
        }
        #endregion

        #region "串口属性设置" 
        /// <summary>
        /// 设置端口名称
        /// </summary>
        /// <param name="portName">端口名称如COM1,com3.</param>
        public void SetPortName(string portName)
        {
            // Set this while the port is closed, because the SerialPort rejects a new name on an
            // open port.
            serialPort.PortName = portName;
        }
        /// <summary>
        /// 设置波特率
        /// </summary>
        /// <param name="rate">波特率.</param>
        public void SetBaudRate(int rate)
        {
            serialPort.BaudRate = rate;
        }
        #endregion
        #region "蓝牙通信"  
        /// <summary>
        /// 向蓝牙发送字符串
        /// </summary>
        /// <param name="text">字符串数据.</param>
        public void PrintData(string text)
        {
            // WriteLine appends the port's NewLine text and can block up to WriteTimeout.
            serialPort.WriteLine(text);
        }
        /// <summary>
        /// 向蓝牙发送字节数据.
        /// </summary>
        /// <param name="buffer">字节数组.</param>
        public void PrintData(byte[] buffer)
        {
            serialPort.Write(buffer, 0, buffer.Length);
        }
        /// <summary>
        /// 设置读取蓝牙缓冲区超时时间.
        /// </summary>
        /// <param name="timeout">超时时间.</param>
        public void SetReadTimeout(int timeout)
        {
            serialPort.ReadTimeout = timeout;
        }
        /// <summary>
        /// 设置写入蓝牙缓冲区超时时间
        /// </summary>
        /// <param name="timeout">超时时间.</param>
        public void SetWiteTimeout(int timeout)
        {
            serialPort.WriteTimeout = timeout;
        }
        #endregion

        #region "蓝牙开关及状态"
        /// <summary>
        /// 打开并初始化蓝牙.
        /// </summary>
        public void Open()
        {
            // Calling Open on a port that is already open does nothing, so handlers are not
            // attached twice.
            if (serialPort.IsOpen == false)
            {
                //挂接读取数据事件
                serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(serialPort_ErrorReceived);
                //挂接蓝牙断开事件
                serialPort.PinChanged += new SerialPinChangedEventHandler(serialPort_PinChanged);

                // Reset before opening, so that reads in this session are not abandoned the way
                // they are after Close.
                closing = false;

                serialPort.Open();

                // Mono's SerialPort raises no DataReceived, so there a background loop raises it
                // whenever bytes are waiting.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    new Thread(PollData) { IsBackground = true }.Start();
                }

                // Only outgoing data is discarded; bytes received right after opening stay for the
                // reader.
                serialPort.DiscardOutBuffer();//清空缓冲区

                //触发打开事件
                if (blueOpen != null) blueOpen(null, null);

                //如果零数据报警被启用.
                if (IsNodataAlarm && dataReceived != null && msgHandler != IntPtr.Zero)
                {
                    // The first check runs after 2000 ms, then every 3000 ms. The timer starts
                    // only with the alarm enabled, a data subscriber and a window handle all
                    // present.
                    _timer = new System.Threading.Timer(blueListen, null, 2000, 3000);
                }
            }
        }

        /// <summary>
        /// 关闭蓝牙
        /// </summary>
        public void Close()
        {
            // Nothing happens if the port is already closed, so blueClose is not raised twice.
            if (serialPort.IsOpen)
            {
                //解除蓝牙断开事件挂接
                closing = true;
                // Removing a new delegate instance works because delegate equality compares both
                // target and method.
                serialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                serialPort.ErrorReceived -= new SerialErrorReceivedEventHandler(serialPort_ErrorReceived);
                serialPort.PinChanged -= new SerialPinChangedEventHandler(serialPort_PinChanged);
                try
                {
                    // Pending input is dropped so no further data is delivered. Errors here are
                    // ignored because the port is about to close.
                    serialPort.DiscardInBuffer();
                    serialPort.ReadExisting();
                }
                catch
                {
                }
                // The 150 ms pause lets a data callback that is already running reach its closing
                // check or begin its UI call.
                System.Threading.Thread.Sleep(150);
                //等待有可能仍然在执行但已经被解除挂接的监听事件.
                while (listening)
                {
                    // DoEvents keeps the UI message loop running, so a handler marshalled to this
                    // thread through Invoke can finish and clear listening. Without it, Close
                    // called on the UI thread would wait on itself.
                    System.Windows.Forms.Application.DoEvents();
                }
                //关闭端口
                serialPort.Close();
                //触发关闭事件
                if (blueClose != null) blueClose(null, null);
                // The timer is stopped only under the same conditions that started it.
                if (IsNodataAlarm && _timer != null && dataReceived != null&& msgHandler!=IntPtr.Zero)
                {
                    //停止定时器
                    // Taken at once, as the alarm callback may stop it at the same time.
                    System.Threading.Timer timer = Interlocked.Exchange(ref _timer, null);
                    if (timer != null && timer.Change(Timeout.Infinite, 0))
                    {
                        timer.Dispose();
                    }
                }
            }
        }

        private void PollData()
        {
            // Polls every reInterval ms until Close sets closing or the port shuts. Errors from
            // BytesToRead or from the handler are ignored and polling goes on.
            while (serialPort.IsOpen && !closing)
            {
                try
                {
                    if (serialPort.BytesToRead > 0)
                    {
                        // Null event args are passed, because the handler only reads the sender.
                        serialPort_DataReceived(serialPort, null);
                    }
                }
                catch
                {
                }
                Thread.Sleep(reInterval);
            }
        }

        private void serialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            // Only a carrier-detect change counts as a disconnection; other pin changes are
            // ignored. Close runs first, so with autoClose on, Disconnect subscribers find the
            // port already closed.
            if (e.EventType == SerialPinChange.CDChanged)
            {
                if (autoClose) this.Close();
                if (disconnect != null) disconnect(sender, e);
            }
        }

        /// <summary>
        /// 获取蓝牙串口是否已经开启.
        /// </summary>
        public bool IsOpend { get { return serialPort.IsOpen; } }

        /// <summary>
        /// Runs on a thread-pool thread. The alarm needs a gap of 2 s or more since the last data,
        /// and at least one DataReceived subscriber.
        /// </summary>
        private void blueListen(object obj)
        {
            //监视接收时间,如果超过设定时间,则产生零数据报警
            if (DateTime.Now.Subtract(lastReceiveTime).TotalSeconds >= 2 && dataReceived != null && dataReceived.GetInvocationList().Length > 0)
            {
                // The alarm is sent as message 2525 with zero parameters, synchronously, from the
                // timer's thread.
                Microsoft.WindowsCE.Forms.Message myUsefulMessage = Microsoft.WindowsCE.Forms.Message.Create(msgHandler, 2525,
                    IntPtr.Zero,IntPtr.Zero);
                MessageWindow.SendMessage(ref myUsefulMessage);

                //停止定时器
                // Taken at once, as Close may stop it at the same time.
                System.Threading.Timer timer = Interlocked.Exchange(ref _timer, null);
                // After one alarm the timer is gone, so it fires again only if a later Open
                // creates a new one.
                if (timer != null && timer.Change(Timeout.Infinite, 0))
                {
                    timer.Dispose();
                }
            }
        }
        #endregion
        #endregion
    }
}
