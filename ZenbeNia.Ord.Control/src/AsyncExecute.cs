/*
 * A single shared modal progress dialog that runs a caller's work delegate on a background thread
 * and then shows the outcome. Show stores the work and completion delegates in static fields,
 * resets the shared form and blocks in ShowDialog. The Load handler then starts a thread on Run,
 * which calls the work with this form so it can post text through SetMessage. Run marshals back to
 * the UI thread: a failure goes straight to Abort with an error message, while success goes
 * through ReleseForm, which calls the completion delegate and then Abort with the OK icon. Abort
 * may start a timer thread that closes the form after closetime seconds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using ZenbeNia.Ord.Control.Properties;

namespace ZenbeNia.Ord.Control
{
    /// <summary>
    /// 异步执行容器
    /// </summary>
    public sealed class AsyncExecute : Form
    {
        //点数的上限
        private const int MAXCOUNT = 17;
        //自动关闭的时间
        private const float CLOSETIME = 1.5f;
        //最大高度
        private const int MAXHEIGHT = 45;
        //最小高度
        private const int MINHEIGHT = 32;
     
        //标识AsyncExecute 一直处理数据
        private bool isrunning = false;
        //运行成功结束之后是否自动关闭
        private bool autoClose = false;
        //是否由系统控制
        private bool dialog = false;
        //窗体是否正在显示
        private volatile bool actived = false;
        //线程
        System.Threading.Thread t = null;
        /// <summary>
        /// These are static, so each Show call overwrites them; Show clears both first and sets
        /// them just before ShowDialog, where the Load handler reads them.
        /// </summary>
        static AsyncRunHandler work = null;
        static CompletedHandler completed = null;
        //自动关闭的时间
        private float closetime = CLOSETIME;
        //异步执行结束之后要显示的消息
        string message = string.Empty;
        /// <summary>
        /// Title passed to Show; it prefixes failure messages, e.g. "Import[失败]" followed by the
        /// exception message on the next line.
        /// </summary>
        string title = string.Empty;
        /// <summary>
        /// 标示异步执行窗体有没有执行
        /// </summary>
        public bool IsRunning
        {
            // True from the start of Show until the form begins closing.
            get { return isrunning; }
        }
        #region 定义委托
        //定义修改Messgae内容的委托
        private delegate void ChangeMsgHandler(string msg, AlarmIcon Icon, bool Close);
        //异步执行完成要给主线程传递消息
        private delegate void ChangeTextHandler(string msg);
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public AsyncExecute()
        {
            // Centres the form horizontally on the primary screen and 20 px above the vertical
            // centre: a 1024x768 screen with a 400x150 form gives (312, 289). The mouse cursor is
            // hidden when the form is created.
            InitializeComponent();
            Cursor.Hide();
            int x, y;
            Rectangle r = Screen.PrimaryScreen.Bounds;
            x = (r.Width - Size.Width) / 2;
            y = (Screen.PrimaryScreen.Bounds.Height - Size.Height) / 2 - 20;
            this.Location = new Point(x, y);
        }

        /// <summary>
        /// Serves as Cancel during a run and as the finish button afterwards, since Abort enables
        /// it and ReleseForm relabels it; it stops any thread held in t before closing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (t != null)
            {
                t.Abort();
            }
            this.Close();
        }

        /// <summary>
        /// Runs on the background thread, and every UI change goes through Invoke. A
        /// ControlException supplies its own icon, while any other exception shows the error icon.
        /// Failures pass false for Close, so the dialog stays open until the button is pressed.
        /// </summary>
        private void Run()
        {
            bool success = false;
            try
            {
                work(this);
                success = true;
            }
            catch (ControlException ex)
            {
                Log.WriteLog(ex);
                //异常就停止
                this.Invoke(new ChangeMsgHandler(Abort), string.Format("{0}[失败]", this.title) + "\n" + ex.Message, ex.AlarmIcon,false);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                //异常就停止
                this.Invoke(new ChangeMsgHandler(Abort), string.Format("{0}[失败]", this.title) + "\n" + ex.Message, AlarmIcon.Error,false);
            }
            if (success)
            {
                this.Invoke(new CompletedHandler(this.ReleseForm));
            }
        }

        /// <summary>
        /// Runs on the UI thread after success, and the completion delegate runs before the result
        /// is shown. A message set through ShowMessage wins; otherwise the window text plus " [完成]"
        /// is used, or just "[完成]" when the text is empty.
        /// </summary>
        private void ReleseForm()
        {
            if (completed != null)
            {
                completed();
            }
            Instance.btnCancel.Text = "完成";
            if (string.IsNullOrEmpty(message))
            {
                message = string.IsNullOrEmpty(this.Text) ? "[完成]" : this.Text + " [完成]";
            }
            Abort(message, AlarmIcon.OK ,autoClose);
        }
        /// <summary>
        /// Runs on its own thread so the sleep does not block the UI. A closetime of 1.5 waits 1500
        /// ms, and 0 or less closes at once. The form is closed only if it is still marked open,
        /// and closetime is reset to the default.
        /// </summary>
        private void AutoCloseForm()
        {
            if (closetime > 0)
            {
               Thread.Sleep(System.Convert.ToInt32(closetime*1000));
            }
            if (actived)
            {
                this.Invoke(new CompletedHandler(()=>{
                    closetime = CLOSETIME;
                    Close();
                }));
            }
        }

        /// <summary>
        /// When dialog is false, the work runs on a fresh background thread at below-normal
        /// priority that replaces any earlier thread; with no work delegate, the form goes straight
        /// to the completed state. When dialog is true and autoClose is set, only the auto-close
        /// timer is started.
        /// </summary>
        private void AsyncExecute_Load(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (!dialog)
            {
                if (work != null)
                {
                    if (t != null)
                    {
                        t.Abort();
                    }
                    t = null;
                    t = new Thread(new ThreadStart(Run));
                    t.IsBackground = true;
                    t.Priority = ThreadPriority.BelowNormal;
                    t.Start();
                }
                else
                {
                    ReleseForm();
                }
            }
            else if (autoClose)
            {
                if (t != null)
                {
                    t.Abort();
                }
                t = null;
                t = new Thread(new ThreadStart(AutoCloseForm));
                t.IsBackground = true;
                t.Priority = ThreadPriority.BelowNormal;
                t.Start();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            isrunning = false;
            base.OnClosing(e);
        }

        /// <summary>
        /// Resetting actived lets the next Show proceed. Clearing message makes a ShowMessage value
        /// apply to one run only. Hiding the bar matches the result state, and Show makes it
        /// visible again.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            actived = false;
            this.message = string.Empty;
            this.progressBarEx1.Visible = false;
            base.OnClosed(e);
        }
        //停止执行并刷新状态
        private void Abort(string Msg, AlarmIcon icon, bool Close)
        {
            if (icon != AlarmIcon.None)
            {
                Instance.picImg.Image = LoadIcon(icon);
            }
            Instance.progressBarEx1.Visible = false;
            Instance.lblMsg.Height = MAXHEIGHT;
            Instance.lblMsg.Text = Msg;
            if (t != null)
            {
                t.Abort();
                t = null;
            }
          
            if (!Instance.btnCancel.Enabled)
            {
                Instance.btnCancel.Enabled = true;
            }
            btnCancel.Focus(); 
            if (Close)
            {
                t = new Thread(new ThreadStart(AutoCloseForm));
                t.IsBackground = true;
                t.Start(); 
            }
        }

        /// <summary>
        /// 异步执行结束之后要显示的消息
        /// </summary>
        public static string ShowMessage
        {
            // Sets the text shown on success for the current or next run; it is cleared when the
            // form closes.
            set
            {
                Instance.message = value;
            }
        }

        public void SetMessage(string Msg)
        {
            // A message from another thread before the dialog ever had a window has nowhere to go.
            if (!IsHandleCreated)
            {
                return;
            }
            // Marshals the update to the UI thread, so work code running in Run can call this on
            // the form it receives.
            ChangeTextHandler deleg = new ChangeTextHandler(ChangeMsg);
            this.Invoke(deleg, Msg);
        }
        private void ChangeMsg(string msg)
        {
            lblMsg.Text = msg;
            // Lets the label repaint immediately instead of waiting for the message loop.
            Application.DoEvents();
        }

        /// <summary>
        /// Created once when the type is initialised; Instance hands out this one form, so all Show
        /// calls share its controls and state.
        /// </summary>
        private static readonly AsyncExecute instance = new AsyncExecute();
        #region 静态方法

        public static AsyncExecute Instance
        {
            get
            {
                if (instance == null)
                {
                    return new AsyncExecute();
                }
                return instance;
            }
        }

        /// <summary>
        /// 阻塞式
        /// </summary>
        /// <param name="Title">标题（可不传）</param>
        /// <param name="Msg">描述信息</param>
        /// <param name="WorkMethod">线程处理方法</param>
        /// <param name="CompletedMethod">执行完之后的委托函数</param>
        public static void Show(string Title, string Msg, AsyncRunHandler WorkMethod, CompletedHandler CompletedMethod)
        {
            // Defaults: the cancel button is disabled, the form auto-closes on success, and the
            // delay is 0, so it closes without waiting.
            AsyncExecute.Show(Title, Msg, WorkMethod, CompletedMethod, false, true);
        }
        /// <summary>
        /// 阻塞式
        /// </summary>
        /// <param name="Title">标题（可不传）</param>
        /// <param name="Msg">描述信息</param>
        /// <param name="WorkMethod">线程处理方法</param>
        /// <param name="CompletedMethod">执行完之后的委托函数</param>
        /// <param name="EnalbeCancel">true 启用取消按钮</param>
        /// <param name="AutoClose">成功运行结束之后自动关闭窗体</param>
        public static void Show(string Title, string Msg, AsyncRunHandler WorkMethod, CompletedHandler CompletedMethod, bool EnalbeCancel, bool AutoClose)
        {
            AsyncExecute.Show(Title, Msg, WorkMethod, CompletedMethod, EnalbeCancel, AutoClose, 0);
        }

        /// <summary>
        /// 阻塞式
        /// </summary>
        /// <param name="Title">标题（可不传）</param>
        /// <param name="Msg">描述信息</param>
        /// <param name="WorkMethod">线程处理方法</param>
        /// <param name="CompletedMethod">执行完之后的委托函数</param>
        /// <param name="EnalbeCancel">true 启用取消按钮</param>
        /// <param name="AutoClose">成功运行结束之后自动关闭窗体</param>
        /// <param name="Time">如果指定自动关闭 ，关闭的延迟时间</param>
        public static void Show(string Title, string Msg, AsyncRunHandler WorkMethod, CompletedHandler CompletedMethod, bool EnalbeCancel, bool AutoClose, float Time)
        {
            // Re-entry guard: while the shared form is open, a further Show returns at once
            // without running its work.
            if (Instance.actived)
            {
                return;
            }
            Instance.actived = true;
            // Work and completion are cleared before the form is reset and set only afterwards,
            // just before ShowDialog triggers Load.
            AsyncExecute.work = null;
            AsyncExecute.completed = null;
            Instance.btnCancel.Visible = true;
            Instance.dialog = false;
            Instance.picImg.Image = null;
            Instance.closetime = Time;
            if (!Instance.progressBarEx1.Visible)
            {
                Instance.progressBarEx1.Visible = true;
            }

            Instance.isrunning = true;
            // The title also becomes the window caption, which ReleseForm uses for the default
            // success message.
            Instance.Text = Instance.title = Title;
            Instance.lblMsg.Height = MINHEIGHT;
            Instance.lblMsg.Text = Msg;
            Instance.autoClose = AutoClose;
            Instance.btnCancel.Text = "取消";
            Instance.btnCancel.Enabled = EnalbeCancel;
            if (EnalbeCancel)
            {
                Instance.btnCancel.Focus();
            }
            Application.DoEvents();
            AsyncExecute.work = WorkMethod;
            AsyncExecute.completed = CompletedMethod;
            // Blocks the caller until the dialog closes.
            Instance.ShowDialog();
        }
        /// <summary>
        /// 加载错误图标
        /// </summary>
        /// <returns></returns>
        private Image LoadIcon(AlarmIcon icon)
        {
            // Info, Warning, Error and OK map to resource images; any other value, including None,
            // returns null.
            Image img = null;
            switch (icon)
            {
                case AlarmIcon.Infomation:
                    img = Resource.Info;
                    break;
                case AlarmIcon.Warning:
                    img = Resource.Warning;
                    break;
                case AlarmIcon.Error:
                    img = Resource.Error;
                    break;
                case AlarmIcon.OK:
                    img = Resource.OK;
                    break;
                default:
                    break;
            }
            return img;
        }

        #endregion

        #region Windows 编辑器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblMsg;
        private ButtonEx btnCancel;
        private System.Windows.Forms.PictureBox picImg;
        private ProgressBarEx progressBarEx1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsyncExecute));
            this.lblMsg = new System.Windows.Forms.Label();
            this.picImg = new System.Windows.Forms.PictureBox();
            this.btnCancel = new ZenbeNia.Ord.Control.ButtonEx();
            this.progressBarEx1 = new ZenbeNia.Ord.Control.ProgressBarEx();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // picImg
            // 
            resources.ApplyResources(this.picImg, "picImg");
            this.picImg.Name = "picImg";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBarEx1
            // 
            resources.ApplyResources(this.progressBarEx1, "progressBarEx1");
            this.progressBarEx1.BackColor = System.Drawing.Color.Transparent;
            this.progressBarEx1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.progressBarEx1.Name = "progressBarEx1";
            // 
            // AsyncExecute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.ControlBox = false;
            this.Controls.Add(this.progressBarEx1);
            this.Controls.Add(this.picImg);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblMsg);
            this.KeyPreview = true;
            this.Name = "AsyncExecute";
            this.Load += new System.EventHandler(this.AsyncExecute_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
