/*
 * Login screen for a handheld device. It checks the user, sets up the network, shows the main
 * menu, and cleans up the device when the form closes. On load it hides the taskbar and starts
 * platform services. DelayLoad then starts battery watching, loads the configuration, gives the
 * device an ID, opens the local database and runs its upgrade scripts. Network, battery and timer
 * messages arrive through WndProc and update the signal and battery indicators. A successful login
 * connects the network or asks for the time, clears out old records and folders, and shows FrmMenu
 * modally. OnClosed reverses the load-time setup.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Tallafen.Bll;
using Tallafen.Bll.BlueToothScale;
using static Tallafen.Bll.Dalyer;
using BatteryLife = OpenNETCF.Windows.Forms.BatteryLife;
using PowerStatus = ZenbeNia.Device.Battery.PowerStatus;
using Tallafen.Bll.Station;
using Tallafen.Config;
using Tallafen.Device;
using Tallafen.Entity;
using Tallafen.PlatForm;
using Tallafen.Properties;
using ZenbeNia;
using ZenbeNia.Data;
using ZenbeNia.Ord.Control;
using ZenbeNia.Ord.Utility;
using ZenbeNia.Ord.Control.Transparent;
using OpenNETCF.Windows.Forms;
using ZenbeNia.Device;
using ZenbeNia.Device.Core;
using ZenbeNia.Ord.Message;
using ZenbeNia.Device.Net;
using ZenbeNia.Device.Battery;

namespace Tallafen
{
    public class FrmLogin : ZenbeNia.Ord.Control.Frame
    {
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private TransparentLab transparentLab3;
        private TextboxEx txtUser;
        private TextboxEx txtPwd;
        private TransparentLab transparentLab4;
        private TransparentButton btnLogin;
        private TransparentButton btnConfig;
        private RadioButton rbWIFI;
        private RadioButton rbGPRS;
        private TransparentButton btnExit;
        private TransparentLab lblVersion;
        private TransparentLab transparentLab2;
        private RadioButton rbNetno;
        private TransparentLab transparentLab1;
        private BatteryLife BatteryShow;
        /// <summary>
        /// Network object created by Login when the device is not in PDA network mode. It stays
        /// null otherwise, which is why OnClosed checks it before calling Destory.
        /// </summary>
        private AbsNetwork net;
        /// <summary>
        /// Its window handle is given to API and to net, so messages sent there reach WndProc.
        /// </summary>
        private FrameMessage msg;
        /// <summary>
        /// True while Login is showing FrmTime or finishing login. OnActivated then skips resetting
        /// the title and clearing the password.
        /// </summary>
        bool isSetTime = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and places them on panMain. All three network radio buttons share
        /// rbGPRS_CheckedChanged, and Enter in txtPwd triggers login. Each SetChildIndex call moves
        /// its control to index 0, so the last one called, BatteryShow, ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLogin));
            this.txtUser = new ZenbeNia.Ord.Control.TextboxEx();
            this.txtPwd = new ZenbeNia.Ord.Control.TextboxEx();
            this.transparentLab3 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.transparentLab4 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.btnLogin = new ZenbeNia.Ord.Control.Transparent.TransparentButton();
            this.btnConfig = new ZenbeNia.Ord.Control.Transparent.TransparentButton();
            this.rbGPRS = new System.Windows.Forms.RadioButton();
            this.rbWIFI = new System.Windows.Forms.RadioButton();
            this.btnExit = new ZenbeNia.Ord.Control.Transparent.TransparentButton();
            this.transparentLab1 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.rbNetno = new System.Windows.Forms.RadioButton();
            this.transparentLab2 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.lblVersion = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.BatteryShow = new OpenNETCF.Windows.Forms.BatteryLife();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(159)))), ((int)(((byte)(198)))));
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.ForeColor = System.Drawing.Color.Yellow;
            // 
            // lblName
            // 
            this.lblName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.lblName, "lblName");
            // 
            // lblTime
            // 
            this.lblTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.lblTime, "lblTime");
            // 
            // panMain
            // 
            this.panMain.Background = ((System.Drawing.Image)(resources.GetObject("panMain.Background")));
            this.panMain.Controls.Add(this.BatteryShow);
            this.panMain.Controls.Add(this.lblVersion);
            this.panMain.Controls.Add(this.transparentLab2);
            this.panMain.Controls.Add(this.rbNetno);
            this.panMain.Controls.Add(this.transparentLab1);
            this.panMain.Controls.Add(this.btnExit);
            this.panMain.Controls.Add(this.rbWIFI);
            this.panMain.Controls.Add(this.transparentLab3);
            this.panMain.Controls.Add(this.transparentLab4);
            this.panMain.Controls.Add(this.txtUser);
            this.panMain.Controls.Add(this.rbGPRS);
            this.panMain.Controls.Add(this.txtPwd);
            this.panMain.Controls.Add(this.btnLogin);
            this.panMain.Controls.Add(this.btnConfig);
            resources.ApplyResources(this.panMain, "panMain");
            this.panMain.Controls.SetChildIndex(this.btnConfig, 0);
            this.panMain.Controls.SetChildIndex(this.btnLogin, 0);
            this.panMain.Controls.SetChildIndex(this.txtPwd, 0);
            this.panMain.Controls.SetChildIndex(this.rbGPRS, 0);
            this.panMain.Controls.SetChildIndex(this.txtUser, 0);
            this.panMain.Controls.SetChildIndex(this.transparentLab4, 0);
            this.panMain.Controls.SetChildIndex(this.transparentLab3, 0);
            this.panMain.Controls.SetChildIndex(this.lblName, 0);
            this.panMain.Controls.SetChildIndex(this.lblTime, 0);
            this.panMain.Controls.SetChildIndex(this.lblPan, 0);
            this.panMain.Controls.SetChildIndex(this.lblTitle, 0);
            this.panMain.Controls.SetChildIndex(this.rbWIFI, 0);
            this.panMain.Controls.SetChildIndex(this.btnExit, 0);
            this.panMain.Controls.SetChildIndex(this.transparentLab1, 0);
            this.panMain.Controls.SetChildIndex(this.rbNetno, 0);
            this.panMain.Controls.SetChildIndex(this.transparentLab2, 0);
            this.panMain.Controls.SetChildIndex(this.lblVersion, 0);
            this.panMain.Controls.SetChildIndex(this.BatteryShow, 0);
            // 
            // lblPan
            // 
            this.lblPan.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(159)))), ((int)(((byte)(198)))));
            resources.ApplyResources(this.lblPan, "lblPan");
            // 
            // txtUser
            // 
            this.txtUser.CanSelectedAll = true;
            this.txtUser.F2NotTab = false;
            this.txtUser.InputType = ZenbeNia.Ord.Control.InputType.All;
            this.txtUser.InputXinhao = true;
            this.txtUser.LineBorder = true;
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.Name = "txtUser";
            this.txtUser.Value = null;
            this.txtUser.XinhaotoChar = "";
            // 
            // txtPwd
            // 
            this.txtPwd.CanSelectedAll = true;
            this.txtPwd.F2NotTab = false;
            this.txtPwd.InputType = ZenbeNia.Ord.Control.InputType.All;
            this.txtPwd.InputXinhao = true;
            this.txtPwd.LineBorder = true;
            resources.ApplyResources(this.txtPwd, "txtPwd");
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Value = null;
            this.txtPwd.XinhaotoChar = "";
            this.txtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPwd_KeyDown);
            // 
            // transparentLab3
            // 
            resources.ApplyResources(this.transparentLab3, "transparentLab3");
            this.transparentLab3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.transparentLab3.Name = "transparentLab3";
            this.transparentLab3.TabStop = false;
            this.transparentLab3.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.Right;
            this.transparentLab3.TransparentBackground = true;
            this.transparentLab3.Value = null;
            // 
            // transparentLab4
            // 
            resources.ApplyResources(this.transparentLab4, "transparentLab4");
            this.transparentLab4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.transparentLab4.Name = "transparentLab4";
            this.transparentLab4.TabStop = false;
            this.transparentLab4.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.Right;
            this.transparentLab4.TransparentBackground = true;
            this.transparentLab4.Value = null;
            // 
            // btnLogin
            // 
            this.btnLogin.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
            this.btnLogin.FocusColor = System.Drawing.Color.DodgerBlue;
            resources.ApplyResources(this.btnLogin, "btnLogin");
            this.btnLogin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnLogin.LineColor = System.Drawing.Color.GhostWhite;
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.TransparentBackground = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnConfig
            // 
            this.btnConfig.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
            this.btnConfig.FocusColor = System.Drawing.Color.DodgerBlue;
            resources.ApplyResources(this.btnConfig, "btnConfig");
            this.btnConfig.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnConfig.LineColor = System.Drawing.Color.GhostWhite;
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.TransparentBackground = true;
            this.btnConfig.Click += new System.EventHandler(this.lblConfig_Click);
            // 
            // rbGPRS
            // 
            this.rbGPRS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.rbGPRS, "rbGPRS");
            this.rbGPRS.ForeColor = System.Drawing.Color.White;
            this.rbGPRS.Name = "rbGPRS";
            this.rbGPRS.TabStop = false;
            this.rbGPRS.CheckedChanged += new System.EventHandler(this.rbGPRS_CheckedChanged);
            // 
            // rbWIFI
            // 
            this.rbWIFI.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.rbWIFI, "rbWIFI");
            this.rbWIFI.ForeColor = System.Drawing.Color.White;
            this.rbWIFI.Name = "rbWIFI";
            this.rbWIFI.TabStop = false;
            this.rbWIFI.CheckedChanged += new System.EventHandler(this.rbGPRS_CheckedChanged);
            // 
            // btnExit
            // 
            this.btnExit.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
            this.btnExit.FocusColor = System.Drawing.Color.DodgerBlue;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnExit.LineColor = System.Drawing.Color.GhostWhite;
            this.btnExit.Name = "btnExit";
            this.btnExit.TransparentBackground = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // transparentLab1
            // 
            resources.ApplyResources(this.transparentLab1, "transparentLab1");
            this.transparentLab1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.transparentLab1.Name = "transparentLab1";
            this.transparentLab1.TabStop = false;
            this.transparentLab1.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.Right;
            this.transparentLab1.TransparentBackground = true;
            this.transparentLab1.Value = null;
            // 
            // rbNetno
            // 
            this.rbNetno.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.rbNetno, "rbNetno");
            this.rbNetno.ForeColor = System.Drawing.Color.White;
            this.rbNetno.Name = "rbNetno";
            this.rbNetno.TabStop = false;
            this.rbNetno.CheckedChanged += new System.EventHandler(this.rbGPRS_CheckedChanged);
            // 
            // transparentLab2
            // 
            resources.ApplyResources(this.transparentLab2, "transparentLab2");
            this.transparentLab2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.transparentLab2.Name = "transparentLab2";
            this.transparentLab2.TabStop = false;
            this.transparentLab2.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.Right;
            this.transparentLab2.TransparentBackground = true;
            this.transparentLab2.Value = null;
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.TabStop = false;
            this.lblVersion.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.Left;
            this.lblVersion.TransparentBackground = true;
            this.lblVersion.Value = null;
            // 
            // BatteryShow
            // 
            this.BatteryShow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(159)))), ((int)(((byte)(198)))));
            this.BatteryShow.BorderColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BatteryShow, "BatteryShow");
            this.BatteryShow.ForeColor = System.Drawing.Color.White;
            this.BatteryShow.Name = "BatteryShow";
            this.BatteryShow.PercentageBarColor = System.Drawing.Color.SeaGreen;
            // 
            // FrmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmLogin";
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        public FrmLogin()
        {
            InitializeComponent();
            // Must be created after InitializeComponent, because it wraps this form.
            msg = new FrameMessage(this);
            API.MessageFormIntPtr = msg.Hwnd;
        }

        /// <summary>
        /// Inside this method, msg is the integer message code and hides the FrameMessage field of
        /// the same name. A Connecting message shows a signal of -1. A Connected message records
        /// the signal and then starts SetTime. The two numeric codes refresh the battery widget and
        /// start an asynchronous reconnect of net. Exceptions from the time refresh and the
        /// reconnect are swallowed or logged, so they never escape the message loop.
        /// </summary>
        public override void WndProc(IntPtr hwnd, int msg, int lparam, int wparam)
        {
            //信号改变
            switch (msg)
            {
                case MessageValue.Connecting:
                    net_SemaphoreChanged(-1);                    
                    break;
                case MessageValue.Connected:
                    net_SemaphoreChanged(lparam);
                    SetTime();                    
                    break;
                case MessageValue.SemaphoreChange:
                    net_SemaphoreChanged(lparam);//信号 
                    break;
                case MessageValue.BatteryChanged:
                    battery_BatteryChanged((BatvalueEnum)lparam, (PowerStatus)wparam);
                    break;
                case MessageValue.BatteryCompleted:
                    battery_BatteryChanged((BatvalueEnum)lparam, (PowerStatus)wparam);
                    break;
                case 16641:
                    BatteryShow.UpdateBatteryLife();
                    break;
                case MessageValue.TimeFresh://时间刷新
                    try
                    {
                        Timefresh();
                    }
                    catch { }
                    break;
                case 2560:
                    try
                    {
                        Device.PDA.ReConnectAsync(net);
                    }
                    catch (Exception e)
                    {
                        Log.WriteLog("深度休眠唤醒后异步拨号失败", e);
                    }
                    break;
            }
            // Every message, handled or not, is still passed to the base frame.
            base.WndProc(hwnd, msg, lparam, wparam);
        }
        /// <summary>
        /// 校时
        /// </summary>
        private void SetTime()
        {
            // Runs on a pool thread, so fetching the server time does not block the UI thread.
            // Once the clock is set, a time-refresh message is sent, and it comes back through
            // WndProc to Timefresh.
            ThreadPool.QueueUserWorkItem(delegate(object obj)
            {
                Sys.SetSystemTime(DataTransfer.Instance.GetServerTime());
                MsgUtil.SendTimefresh();
            });

        }
        private void net_SemaphoreChanged(int semapValue)
        {
            // The raw value, including -1 while connecting, is kept globally for other screens.
            GlobalParam.gprsValue = semapValue;
            SetSemphore(semapValue, Color.White, Color.RoyalBlue);
        }

        /// <summary>
        /// B0 is raised to B1, so neither GlobalParam.batValue nor the display ever holds the
        /// lowest level. While charging, SetBattery gets -1 instead of a level. The raw power
        /// status is stored as an int in GlobalParam.batType.
        /// </summary>
        private void battery_BatteryChanged(BatvalueEnum batteriesValue, PowerStatus status)
        {
            switch (batteriesValue)
            {
                case BatvalueEnum.B0://电量过低
                    batteriesValue = BatvalueEnum.B1;
                    break;
                case BatvalueEnum.B1://低电量
                    break;
            }
            GlobalParam.batType = (int)status;
            GlobalParam.batValue = (int)batteriesValue;
            if (status == PowerStatus.CHARGING)
                SetBattery(-1, Color.White, Color.RoyalBlue);
            else
                SetBattery((int)batteriesValue, Color.White, Color.RoyalBlue);
        }
        /// <summary>
        /// 所有加载框的Background都在此处设置，如果Frame有额外的加载数据，优先覆盖此方法。
        /// </summary>
        protected override void DelayLoad()
        {
            // The helper executable is started only if it sits in CurrentPath, and it is started
            // with the "/hide" argument.
            string printpath = string.Format(@"{0}\{1}", CurrentPath, @"printui.exe");
            if (File.Exists(printpath))
            {
                Process.Start(printpath, "/hide");
            }
            Battery.StartWatch();
            GlobalParam.sHandWritingMethod = ReadHandWritingMethod();
            // Must come before every GetParams<ConfigParam>() call below.
            ConfigLogic.Initialize(new ConfigParam());
            FrmValid.GetInstance(Resources.TipConfPwd).SetPassword(ConfigLogic.Instance.GetParams<ConfigParam>().Password);
            txtUser.Text = ConfigLogic.Instance.GetParams<ConfigParam>().UserID;
            // POSID is overwritten with the device serial number on every load.
            string posid = ConfigLogic.Instance.GetParams<ConfigParam>().POSID = Sys.SerialNumber();
            if (string.IsNullOrEmpty(posid))
            {
                if (string.IsNullOrEmpty(posid))
                {
                    // The "N" format gives 32 hex digits with no dashes.
                    posid = System.Guid.NewGuid().ToString("N");
                }
                ConfigLogic.Instance.GetParams<ConfigParam>().POSID = posid;
            }
            if (string.IsNullOrEmpty(txtUser.Text))
                txtUser.Focus();
            else
                txtPwd.Focus();
            // Setting this fires rbGPRS_CheckedChanged, so the network type is reset to GPRS on
            // each load.
            rbGPRS.Checked = true;
            lblVersion.Text = Upgrade.ReadVersion();
            // The database must be open before AlertDB runs its upgrade scripts.
            SqlCE.Open();
            AlertDB();
        }

        /// <summary>
        /// 设置手写方式
        /// </summary>
        /// <returns></returns>
        private string ReadHandWritingMethod()
        {
            // Default result, kept when the registry read fails, returns empty, or cannot be
            // parsed.
            string HandWritingMethod = "中文手写";
            string strValue = string.Empty;
            string subkey = @"Drivers\BuiltIn\SalesPIOCtr";
            string key = "SPVersionInfo";
            try
            {
                strValue = Regedit.Instance.ReadKey(subkey, key);
            }
            catch (Exception e)
            {
                Log.WriteLog("读取内核版本失败", e);
            }
            try
            {
                if (string.IsNullOrEmpty(strValue) == false)
                {
                    int space = 0;
                    // Moves the index to just past the fourth '-'. For "a-b-c-d-X", space goes 2,
                    // 4, 6, 8, and Substring(8) gives "X". If there are fewer dashes, IndexOf
                    // returns -1 and the index goes back to 0.
                    for (int i = 0; i < 4; i++)
                    {
                        space = strValue.IndexOf('-', space);
                        space++;
                    }
                    DateTime systemDate = DateTime.Parse(strValue.Substring(space));//设备时间

                    DateTime iVersionDate = DateTime.Parse("2014-01-20 1:00:00");//程序给定日期
                    // CompareTo returns 1 only when the device date is strictly later than the
                    // fixed date. An equal or earlier date selects the second value.
                    if (systemDate.CompareTo(iVersionDate) == 1)
                    {
                        HandWritingMethod = "中文手写";
                    }
                    else
                    {
                        HandWritingMethod = "中文输入法";
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLog("版本时间比较出错", e);
            }
            return HandWritingMethod;
        }



        /// <summary>
        /// Undoes the setup from OnLoad and DelayLoad. It stops battery watching, tears down net,
        /// deinitializes the platform, shows the taskbar and closes the database, then waits one
        /// second. All of this runs inside AsyncExecute with an exit message.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {

            AsyncExecute.Show(Resources.TipExit, Resources.Exiting, exe =>
            {
                Battery.StopWatch();
                if (net != null)
                {
                    net.Destory();
                }
                Sys.Deinitilize();
                
                Sys.TastBarVisible(true);
                SqlCE.Close();
                Thread.Sleep(1000);
            }, null, false, true);

            base.OnClosed(e);
        }
        protected override void HExit()
        {
            // Closes only if the user passes the exit password prompt.
            if (FrmValid.GetInstance(Resources.TipExit).ShowDialog() == DialogResult.OK)
            {
                Close();
            };
        }
        protected override void OnActivated(EventArgs e)
        {
            // Skipped while isSetTime is set, so coming back from the FrmTime dialog keeps the
            // typed password. Coming back from FrmMenu, the flag is false, so the title panel is
            // hidden and the password cleared.
            if (!isSetTime)
            {
                TitlePanleShow(false);
                SetTitle(Resources.TipLogin);
                // Nothing is sent until a battery level has been recorded.
                if (GlobalParam.batValue > 0)
                {
                    MsgUtil.Send();
                }
                txtPwd.Text = string.Empty;
            }
            base.OnActivated(e);
        }


         protected override void OnLoad(EventArgs e)
        {            
            // Paired with Sys.Deinitilize and TastBarVisible(true) in OnClosed.
            Sys.Initilize();
            Sys.TastBarVisible(false);
            // A logo.jpg in the application folder replaces the background image from the
            // resources.
            if (System.IO.File.Exists(string.Format("{0}\\logo.jpg", CurrentPath)))
            {
                panMain.Background = new System.Drawing.Bitmap((string.Format("{0}\\logo.jpg", CurrentPath)));
            }
                base.OnLoad(e);
        }
        private void btnLogin_Click(object sender, EventArgs e)
        {
            Login();
        }

        /// <summary>
        /// Shared by the login button and Enter in the password box. Only the user name must be
        /// non-empty, and an empty password still goes to Bll.Login.Valid. On success, the flow
        /// ends in a modal FrmMenu, and this method returns only after that menu closes.
        /// </summary>
        private void Login()
        {
            string sUserName = txtUser.Text;
            string sUserPwd = txtPwd.Text;
            if (string.IsNullOrEmpty(sUserName))
            {
                MessageBox.Show(Resources.UserEmpty, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            if (Bll.Login.Valid(sUserName, txtPwd.Text))
            {
                // GlobalParam.TUser is read here after Valid returns true.
                SetLoginName(GlobalParam.TUser.sUserName);
                // Remembers the user so DelayLoad can prefill txtUser next time.
                ConfigLogic.Instance.GetParams<ConfigParam>().UserID = sUserName;
                ConfigLogic.Instance.SaveConfig();
                BlueTooth.Init(ConfigLogic.Instance.GetParams<ConfigParam>().BlueEntType);
                #region 网络设置

                // In any mode other than PDA, the connection starts asynchronously, and its
                // Connected message later triggers SetTime. In PDA mode, the time must be set by
                // hand in FrmTime. Cancelling that dialog abandons the login and restores the
                // title panel and cursor.
                if (Device.PDA.GetNetMode != NetworkMode.PDA)
                {
                    net = Device.PDA.GetNetObject();
                    net.ShowMessageEvent += AsyncExecute.Instance.SetMessage;
                    net.MsgHandler = msg.Hwnd;
                    net.ConnectAsync();
                }
                else
                {
                    TitlePanleShow(true);
                    isSetTime = true;
                    FrmTime form = new FrmTime();
                    if (form.ShowDialog() == DialogResult.Cancel)
                    {
                        TitlePanleShow(false);
                        isSetTime = false;
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }

                #endregion
                // Any exception stops the remaining cleanup steps in this block. It is only
                // logged, and the login still goes on.
                try
                {
                    NetStation.Instance.DeleteForUpedDays();
                    NetStation.Instance.DeleteForNoUpedDays();
                    Del3LogDir();
                    Del3MonDir();
                }
                catch (Exception ex)
                {
                    Log.WriteLog(ex.Message);
                }
                TitlePanleShow(true);
                // TimeStart is called with 30000.
                TimeStart(30000);
                // Cleared before FrmMenu opens, so the next activation of this form resets it.
                isSetTime = false;
                ScheduleUp.Start();
                BatteryShow.Visible = true;
                Cursor.Current = Cursors.Default;
                using (FrmMenu form = new FrmMenu())
                {
                    form.ShowDialog();
                }
                // Runs after FrmMenu closes: the battery widget is hidden and ScheduleUp stopped.
                BatteryShow.Visible = false;
                ScheduleUp.Stop();
            }
            else
            {
                Cursor.Current = Cursors.Default;
                // On failure, focus goes to whichever box should be filled next.
                MessageBox.Show(Resources.MsgLoginError, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                if (string.IsNullOrEmpty(txtUser.Text))
                    txtUser.Focus();
                else
                    txtPwd.Focus();
            }
        }
        private void lblConfig_Click(object sender, EventArgs e)
        {
            HF4();
        }
        /// <summary>
        /// Both fields must be non-blank after trimming, because the config menu takes its user ID
        /// and password from GlobalParam.TUser. After the menu closes, the config is reloaded and
        /// its password is given to the FrmValid prompt again, so a changed password takes effect.
        /// </summary>
        protected override void HF4()
        {
            if (txtUser.Text.Trim().Length == 0 || txtPwd.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入用户名和密码,否则初始化数据功能将会失败!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return;
            }
            TitlePanleShow(true);
            GlobalParam.TUser.sUserID = txtUser.Text;
            GlobalParam.TUser.sPwd = txtPwd.Text;
            using (FrmConfigMenu form = new FrmConfigMenu())
            {
                form.ShowDialog();
            }
            ConfigLogic.Refresh();
            FrmValid.GetInstance(Resources.TipConfPwd).SetPassword(ConfigLogic.Instance.GetParams<ConfigParam>().Password);
        }
        protected override void HXinHao()
        {
            // The task form opens only after the configuration password prompt returns OK.
            if (FrmValid.GetInstance(Resources.TipConf).ShowDialog() == DialogResult.OK)
            {
                using (frmTask form = new frmTask())
                {
                    form.ShowDialog();
                }
            }
        }

        protected override void HJinHao()
        {
            InputMethod.SwitchInput(null);
        }

        private void txtPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
            {
                Login();
            }
        }
        /// <summary>
        /// Each radio button fires this twice, once unchecked and once checked. The sender check
        /// limits the work to the button that became checked. The network type then follows
        /// whichever of the three is selected, with PDA when neither GPRS nor WIFI is checked.
        /// </summary>
        private void rbGPRS_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                if (rbGPRS.Checked == true)
                {
                    Device.PDA.SetNetworkType(NetworkType.GPRS);
                }
                else if (rbWIFI.Checked == true)
                {
                    Device.PDA.SetNetworkType(NetworkType.WIFI);
                }
                else
                {
                    Device.PDA.SetNetworkType(NetworkType.PDA);
                }
            }
        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            HExit();
        }

        /// <summary>
        /// An empty or unreadable old version is treated as 1.0M. UpgradeSql then passes SQL to the
        /// callback, which runs it. A failed script is logged, and its exception does not reach
        /// UpgradeSql.
        /// </summary>
        private void AlertDB()
        {
            decimal oldVersion = 1.0M;
            try
            {
                var tmpV = Upgrade.ReadOldVersion();
                oldVersion = string.IsNullOrEmpty(tmpV) ? 1.0M : Convert.ToDecimal(tmpV);
            }
            catch (Exception e)
            {
                Log.WriteLog("获取当前版本号失败", e);
            }
            UpgradeSql.Upgrade(oldVersion, (p) =>
                {
                    try
                    {
                        DalFactory.GetSql().ExecuteNonQuery(p, null);

                    }
                    catch (Exception e)
                    {
                        Log.WriteLog("更新脚本失败", e);
                    }
                });
        }


        #region 创建目录与删除

        /// <summary>
        /// 删除三个月前日志目录
        /// </summary>
        private void Del3LogDir()
        {
            // The folder holding the running assembly, taken from CodeBase as a URI and turned
            // into a local path.
            string appDir = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            string logFiledir = string.Format("{0}\\{1}", appDir, @"Log");
            // The cutoff as year-month-day, as in Del3MonDir.
            string dt = DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd");
            string[] dtArr = dt.Split('-');
            string year = dtArr[0];
            string month = dtArr[1];
            string day = dtArr[2];

            DirectoryInfo yearDir = new DirectoryInfo(logFiledir);
            // Folder names are expected as "year.month". A folder goes if its year is earlier than
            // the cutoff, or if the year matches and its month is earlier. With a cutoff month of
            // 5, "Y.4" is deleted and "Y.5" kept. Day is not compared. A name that fails to parse
            // is logged, and that folder is skipped.
            foreach (DirectoryInfo year3 in yearDir.GetDirectories("*"))
            {
                try
                {
                    string[] yeararr = year3.Name.Split('.');
                    if (int.Parse(yeararr[0]) < int.Parse(year))//根据年删除
                    {
                        Directory.Delete(string.Format("{0}\\{1}", logFiledir, year3.Name), true);
                    }
                    else if (int.Parse(yeararr[0]) == int.Parse(year) && int.Parse(yeararr[1]) < int.Parse(month))//根据月删除
                    {
                        Directory.Delete(string.Format("{0}\\{1}", logFiledir, year3.Name), true);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLog("删除日志:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 删除三个月前文件上传日志
        /// </summary>
        private void Del3MonDir()
        {

            string appDir = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            string logFiledir = string.Format("{0}\\{1}", appDir, @"UpHistory");



            // The cutoff as year-month-day; e.g. 2024-05-17 gives year 2024, month 05, day 17.
            string dt = DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd");
            string[] dtArr = dt.Split('-');
            string year = dtArr[0];
            string month = dtArr[1];
            string day = dtArr[2];

            DirectoryInfo yearDir = new DirectoryInfo(logFiledir);
            // Expects UpHistory\year\month\day folders with numeric names. Whole years before the
            // cutoff year are deleted. Within the cutoff year, earlier months are deleted. Within
            // the cutoff month, earlier days are deleted. Later folders are kept.
            foreach (DirectoryInfo year3 in yearDir.GetDirectories("*"))
            {
                if (int.Parse(year3.Name) < int.Parse(year))//根据年删除
                {
                    Directory.Delete(string.Format("{0}\\{1}", logFiledir, year3.Name), true);

                }
                else if (int.Parse(year3.Name) == int.Parse(year))
                {
                    string monthDS = string.Format("{0}\\{1}", logFiledir, year3.Name);
                    DirectoryInfo monDir = new DirectoryInfo(monthDS);
                    foreach (DirectoryInfo month3 in monDir.GetDirectories("*"))
                    {
                        if (int.Parse(month3.Name) < int.Parse(month))
                        {
                            Directory.Delete(string.Format("{0}\\{1}", monthDS, month3.Name), true);
                        }
                        else if (int.Parse(month3.Name) == int.Parse(month))
                        {
                            string dayDS = string.Format("{0}\\{1}", monthDS, month3.Name);
                            DirectoryInfo dayDir = new DirectoryInfo(dayDS);
                            foreach (DirectoryInfo day3 in dayDir.GetDirectories("*"))
                            {
                                if (int.Parse(day3.Name) < int.Parse(day))
                                {
                                    Directory.Delete(string.Format("{0}\\{1}", dayDS, day3.Name), true);
                                }
                            }
                        }

                    }
                }
            }
        }


        #endregion

    }
}
