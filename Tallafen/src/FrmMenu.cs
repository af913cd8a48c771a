/*
 * The main menu screen of a handheld terminal. InitializeComponent places image buttons and
 * captions on the base view's panels and wires each button to a click handler. Each handler opens
 * one modal screen, and some first check the user's site type in GlobalParam.TUser. Once a child
 * screen closes, OnActivated runs again and puts the menu title back. DelayLoad sends pending
 * messages, and both F3 and the time label open the time screen. AutoUpgrade checks the program
 * version online and, when the local copy is older, starts an external upgrader and passes it this
 * process id.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Tallafen.Bll;
using Tallafen.Config;
using ZenbeNia.Ord.Control.Transparent;
using ZenbeNia;
using ZenbeNia.Ord.Message;
using Tallafen.UP;
using ZenbeNia.Ord.Control;
using System.Diagnostics;

namespace Tallafen
{
    /// <summary>
    /// Derives from View, which provides panMain, panBottom and lblExit; InitializeComponent fills
    /// these without declaring them. DelayLoad, HExit and HF3 override hooks declared on that base.
    /// </summary>
    public class FrmMenu : ZenbeNia.Ord.Control.View
    {
        public FrmMenu()
        {
            // The button and label fields are created inside InitializeComponent, so it must run
            // before any code touches them.
            this.InitializeComponent();
        }
        /// <summary>
        /// 发送消息
        /// </summary>
        protected override void DelayLoad()
        {
            // Pending messages are sent once the menu has finished its delayed load, not in the
            // constructor.
            MsgUtil.Send();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components created by the designer are disposed here. The field stays null when
            // no component container was created.
            if (disposing && (components != null))
            {
                // Disposing the container releases the components registered with it; the controls
                // themselves are released through the form's own disposal in the base call.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, size and position come from the form's resource file through ApplyResources, keyed
        /// by control name, so renaming a control also means renaming its resource keys. Layout
        /// stays suspended until every control is added. The two SetChildIndex calls each move a
        /// control to index 0, so lblTime ends at index 0 and lblExit at index 1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMenu));
            this.tbtn02 = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.tbtn03 = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab2 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.transparentLab3 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.transparentLab4 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.tbtn04 = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab6 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.tbtn06 = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab8 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.tbtnUp = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.lblTime = new System.Windows.Forms.LinkLabel();
            this.tbtnSignIn = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab9 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.tbtnControlMenu = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab1 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.tbtnDownLoad = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab5 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.tbtnMakeBag = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab7 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.transparentLab12 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.btnQuery = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab10 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.tpbStay = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.tpbWholeWeight = new ZenbeNia.Ord.Control.Transparent.TransparentImageButton();
            this.transparentLab11 = new ZenbeNia.Ord.Control.Transparent.TransparentLab();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.lblTime);
            this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
            this.panBottom.Controls.SetChildIndex(this.lblTime, 0);
            // 
            // lblExit
            // 
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(159)))), ((int)(((byte)(198)))));
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            this.lblExit.TabStop = false;
            // 
            // panMain
            // 
            this.panMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            this.panMain.Controls.Add(this.transparentLab11);
            this.panMain.Controls.Add(this.tpbWholeWeight);
            this.panMain.Controls.Add(this.transparentLab10);
            this.panMain.Controls.Add(this.tpbStay);
            this.panMain.Controls.Add(this.transparentLab12);
            this.panMain.Controls.Add(this.btnQuery);
            this.panMain.Controls.Add(this.tbtnSignIn);
            this.panMain.Controls.Add(this.transparentLab5);
            this.panMain.Controls.Add(this.transparentLab1);
            this.panMain.Controls.Add(this.transparentLab7);
            this.panMain.Controls.Add(this.transparentLab8);
            this.panMain.Controls.Add(this.tbtnDownLoad);
            this.panMain.Controls.Add(this.tbtnControlMenu);
            this.panMain.Controls.Add(this.tbtnMakeBag);
            this.panMain.Controls.Add(this.tbtnUp);
            this.panMain.Controls.Add(this.transparentLab9);
            this.panMain.Controls.Add(this.transparentLab6);
            this.panMain.Controls.Add(this.tbtn06);
            this.panMain.Controls.Add(this.transparentLab4);
            this.panMain.Controls.Add(this.tbtn04);
            this.panMain.Controls.Add(this.transparentLab3);
            this.panMain.Controls.Add(this.transparentLab2);
            this.panMain.Controls.Add(this.tbtn03);
            this.panMain.Controls.Add(this.tbtn02);
            // 
            // tbtn02
            // 
            this.tbtn02.Background = ((System.Drawing.Image)(resources.GetObject("tbtn02.Background")));
            this.tbtn02.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtn02.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtn02, "tbtn02");
            this.tbtn02.Name = "tbtn02";
            this.tbtn02.TransparentBackground = true;
            this.tbtn02.Click += new System.EventHandler(this.button2_Click);
            // 
            // tbtn03
            // 
            this.tbtn03.Background = ((System.Drawing.Image)(resources.GetObject("tbtn03.Background")));
            this.tbtn03.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtn03.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtn03, "tbtn03");
            this.tbtn03.Name = "tbtn03";
            this.tbtn03.TransparentBackground = true;
            this.tbtn03.Click += new System.EventHandler(this.button3_Click);
            // 
            // transparentLab2
            // 
            this.transparentLab2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab2, "transparentLab2");
            this.transparentLab2.ForeColor = System.Drawing.Color.White;
            this.transparentLab2.Name = "transparentLab2";
            this.transparentLab2.TabStop = false;
            this.transparentLab2.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab2.TransparentBackground = true;
            this.transparentLab2.Value = null;
            // 
            // transparentLab3
            // 
            this.transparentLab3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab3, "transparentLab3");
            this.transparentLab3.ForeColor = System.Drawing.Color.White;
            this.transparentLab3.Name = "transparentLab3";
            this.transparentLab3.TabStop = false;
            this.transparentLab3.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab3.TransparentBackground = true;
            this.transparentLab3.Value = null;
            // 
            // transparentLab4
            // 
            this.transparentLab4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab4, "transparentLab4");
            this.transparentLab4.ForeColor = System.Drawing.Color.White;
            this.transparentLab4.Name = "transparentLab4";
            this.transparentLab4.TabStop = false;
            this.transparentLab4.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab4.TransparentBackground = true;
            this.transparentLab4.Value = null;
            // 
            // tbtn04
            // 
            this.tbtn04.Background = ((System.Drawing.Image)(resources.GetObject("tbtn04.Background")));
            this.tbtn04.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtn04.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtn04, "tbtn04");
            this.tbtn04.Name = "tbtn04";
            this.tbtn04.TransparentBackground = true;
            this.tbtn04.Click += new System.EventHandler(this.button4_Click);
            // 
            // transparentLab6
            // 
            this.transparentLab6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab6, "transparentLab6");
            this.transparentLab6.ForeColor = System.Drawing.Color.White;
            this.transparentLab6.Name = "transparentLab6";
            this.transparentLab6.TabStop = false;
            this.transparentLab6.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab6.TransparentBackground = true;
            this.transparentLab6.Value = null;
            // 
            // tbtn06
            // 
            this.tbtn06.Background = ((System.Drawing.Image)(resources.GetObject("tbtn06.Background")));
            this.tbtn06.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtn06.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtn06, "tbtn06");
            this.tbtn06.Name = "tbtn06";
            this.tbtn06.TransparentBackground = true;
            this.tbtn06.Click += new System.EventHandler(this.button6_Click);
            // 
            // transparentLab8
            // 
            this.transparentLab8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab8, "transparentLab8");
            this.transparentLab8.ForeColor = System.Drawing.Color.White;
            this.transparentLab8.Name = "transparentLab8";
            this.transparentLab8.TabStop = false;
            this.transparentLab8.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab8.TransparentBackground = true;
            this.transparentLab8.Value = null;
            // 
            // tbtnUp
            // 
            this.tbtnUp.Background = ((System.Drawing.Image)(resources.GetObject("tbtnUp.Background")));
            this.tbtnUp.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtnUp.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtnUp, "tbtnUp");
            this.tbtnUp.Name = "tbtnUp";
            this.tbtnUp.TransparentBackground = true;
            this.tbtnUp.Click += new System.EventHandler(this.button7_Click);
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.ForeColor = System.Drawing.Color.Yellow;
            this.lblTime.Name = "lblTime";
            this.lblTime.Click += new System.EventHandler(this.lblTime_Click);
            // 
            // tbtnSignIn
            // 
            this.tbtnSignIn.Background = ((System.Drawing.Image)(resources.GetObject("tbtnSignIn.Background")));
            this.tbtnSignIn.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtnSignIn.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtnSignIn, "tbtnSignIn");
            this.tbtnSignIn.Name = "tbtnSignIn";
            this.tbtnSignIn.TransparentBackground = true;
            this.tbtnSignIn.Click += new System.EventHandler(this.tbtnSignIn_Click);
            // 
            // transparentLab9
            // 
            this.transparentLab9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab9, "transparentLab9");
            this.transparentLab9.ForeColor = System.Drawing.Color.White;
            this.transparentLab9.Name = "transparentLab9";
            this.transparentLab9.TabStop = false;
            this.transparentLab9.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab9.TransparentBackground = true;
            this.transparentLab9.Value = null;
            // 
            // tbtnControlMenu
            // 
            this.tbtnControlMenu.Background = ((System.Drawing.Image)(resources.GetObject("tbtnControlMenu.Background")));
            this.tbtnControlMenu.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtnControlMenu.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtnControlMenu, "tbtnControlMenu");
            this.tbtnControlMenu.Name = "tbtnControlMenu";
            this.tbtnControlMenu.TransparentBackground = true;
            this.tbtnControlMenu.Click += new System.EventHandler(this.tbtnControlMenu_Click);
            // 
            // transparentLab1
            // 
            this.transparentLab1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab1, "transparentLab1");
            this.transparentLab1.ForeColor = System.Drawing.Color.White;
            this.transparentLab1.Name = "transparentLab1";
            this.transparentLab1.TabStop = false;
            this.transparentLab1.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab1.TransparentBackground = true;
            this.transparentLab1.Value = null;
            // 
            // tbtnDownLoad
            // 
            this.tbtnDownLoad.Background = ((System.Drawing.Image)(resources.GetObject("tbtnDownLoad.Background")));
            this.tbtnDownLoad.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtnDownLoad.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtnDownLoad, "tbtnDownLoad");
            this.tbtnDownLoad.Name = "tbtnDownLoad";
            this.tbtnDownLoad.TransparentBackground = true;
            this.tbtnDownLoad.Click += new System.EventHandler(this.tbtnDownLoad_Click);
            // 
            // transparentLab5
            // 
            this.transparentLab5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab5, "transparentLab5");
            this.transparentLab5.ForeColor = System.Drawing.Color.White;
            this.transparentLab5.Name = "transparentLab5";
            this.transparentLab5.TabStop = false;
            this.transparentLab5.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab5.TransparentBackground = true;
            this.transparentLab5.Value = null;
            // 
            // tbtnMakeBag
            // 
            this.tbtnMakeBag.Background = ((System.Drawing.Image)(resources.GetObject("tbtnMakeBag.Background")));
            this.tbtnMakeBag.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tbtnMakeBag.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbtnMakeBag, "tbtnMakeBag");
            this.tbtnMakeBag.Name = "tbtnMakeBag";
            this.tbtnMakeBag.TransparentBackground = true;
            this.tbtnMakeBag.Click += new System.EventHandler(this.tbtnMakeBag_Click);
            // 
            // transparentLab7
            // 
            this.transparentLab7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab7, "transparentLab7");
            this.transparentLab7.ForeColor = System.Drawing.Color.White;
            this.transparentLab7.Name = "transparentLab7";
            this.transparentLab7.TabStop = false;
            this.transparentLab7.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab7.TransparentBackground = true;
            this.transparentLab7.Value = null;
            // 
            // transparentLab12
            // 
            this.transparentLab12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab12, "transparentLab12");
            this.transparentLab12.ForeColor = System.Drawing.Color.White;
            this.transparentLab12.Name = "transparentLab12";
            this.transparentLab12.TabStop = false;
            this.transparentLab12.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab12.TransparentBackground = true;
            this.transparentLab12.Value = null;
            // 
            // btnQuery
            // 
            this.btnQuery.Background = ((System.Drawing.Image)(resources.GetObject("btnQuery.Background")));
            this.btnQuery.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.btnQuery.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnQuery, "btnQuery");
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.TransparentBackground = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // transparentLab10
            // 
            this.transparentLab10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab10, "transparentLab10");
            this.transparentLab10.ForeColor = System.Drawing.Color.White;
            this.transparentLab10.Name = "transparentLab10";
            this.transparentLab10.TabStop = false;
            this.transparentLab10.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab10.TransparentBackground = true;
            this.transparentLab10.Value = null;
            // 
            // tpbStay
            // 
            this.tpbStay.Background = ((System.Drawing.Image)(resources.GetObject("tpbStay.Background")));
            this.tpbStay.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tpbStay.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tpbStay, "tpbStay");
            this.tpbStay.Name = "tpbStay";
            this.tpbStay.TransparentBackground = true;
            this.tpbStay.Click += new System.EventHandler(this.tpbStay_Click);
            // 
            // tpbWholeWeight
            // 
            this.tpbWholeWeight.Background = ((System.Drawing.Image)(resources.GetObject("tpbWholeWeight.Background")));
            this.tpbWholeWeight.BorderStyle = ZenbeNia.Ord.Control.Transparent.BorderType.Singleborder;
            this.tpbWholeWeight.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tpbWholeWeight, "tpbWholeWeight");
            this.tpbWholeWeight.Name = "tpbWholeWeight";
            this.tpbWholeWeight.TransparentBackground = true;
            this.tpbWholeWeight.Click += new System.EventHandler(this.tpbWholeWeight_Click);
            // 
            // transparentLab11
            // 
            this.transparentLab11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(43)))), ((int)(((byte)(67)))));
            resources.ApplyResources(this.transparentLab11, "transparentLab11");
            this.transparentLab11.ForeColor = System.Drawing.Color.White;
            this.transparentLab11.Name = "transparentLab11";
            this.transparentLab11.TabStop = false;
            this.transparentLab11.TextAlign = ZenbeNia.Ord.Control.Transparent.TextAlign.MiddleCenter;
            this.transparentLab11.TransparentBackground = true;
            this.transparentLab11.Value = null;
            // 
            // FrmMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmMenu";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 自动判断当前软件是否最新(OnLine)
        /// </summary>
        private void AutoUpgrade()
        {
            #region 自动判断当前软件是否最新,如不是,则自动更新
            // One try block covers the online query, the version comparison and the launch.
            try
            {
                // A connection attempt is made first; the online query below runs whether or not
                // it succeeds.
                if (Tallafen.Device.PDA.Connect())
                {
                    GetNewVersion.OnLineQry();
                }
                else
                {
                    GetNewVersion.OnLineQry(); 
                }

                // The upgrade starts only when the local program is not the newest. Otherwise the
                // method does nothing further.
                if (!GetNewVersion.IsLocalNew())
                {
                    // A progress message is shown before the upgrader is launched. The action
                    // passed here does no work of its own.
                    ZenbeNia.Ord.Control.AsyncExecute.Show("程序升级", "终端程序升级中...", exe =>
                        {
                            return;
                        }, null, true, true, 2f);

                    // The path is the base view's CurrentPath joined with a backslash and the
                    // fixed upgrader file name.
                    string sProName = string.Format(@"{0}\Upgrade V3.14.exe", base.CurrentPath);
                    // The upgrader receives this process id on its command line as "pid=<id>", for
                    // example "pid=1234".
                    string sCommandLine = string.Format("pid={0}",System.Diagnostics.Process.GetCurrentProcess().Id.ToString());

                    // The upgrader is expected to sit in the program's current path under this
                    // exact file name. If it is absent, Process.Start throws and the catch below
                    // logs the error.
                    Process.Start(sProName, sCommandLine);
                }
            }
            catch (Exception ex)
            {
                // Any failure while checking or launching is only logged, so the menu stays usable
                // when the check cannot complete.
                ZenbeNia.Log.WriteLog("软件版本自动更新提示失败!" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// 非派送月台退出
        /// </summary>
        protected override void HExit()
        {
            // Exit simply closes the menu form. No other screens are closed from here.
            this.Close();
        }

        /// <summary>
        /// Only forwards to the base; this form does no extra cleanup on close.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }
        /// <summary>
        /// The Menu string comes from the project's resources and is set on the login form held by
        /// Program.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            // The title is reset on every activation, so closing any child screen puts the menu
            // title back.
            Program.Login.SetTitle(Tallafen.Properties.Resources.Menu);
            base.OnActivated(e);
        }

        /// <summary>
        /// 到件预览
        /// </summary>
  
        private void button2_Click(object sender, EventArgs e)
        {

            // The using block disposes the dispatch screen even when ShowDialog throws.
            using (FrmSend frmSend = new FrmSend())
            {
                // These log markers bracket the modal dispatch screen, so a missing second marker
                // shows the screen did not return.
                ZenbeNia.Log.WriteLog("solvira:1");
                // ShowDialog blocks until the dispatch screen closes. The menu's own buttons
                // cannot be used while it is open.
                frmSend.ShowDialog();
                ZenbeNia.Log.WriteLog("solvira:2");
                frmSend.Dispose();
            }

        }

        /// <summary>
        /// Only forwards to the base; the pending send happens later in DelayLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// 查询件数错误
        /// </summary>

        private void button6_Click(object sender, EventArgs e)
        {
            // Any exception from creating or showing the error query screen is written to the log
            // and not shown to the user.
            try
            {
                FrmWrong frm = new FrmWrong();
                // Close runs only for a Cancel result, but Dispose below runs for every result
                // that returns normally.
                if (frm.ShowDialog() == DialogResult.Cancel)
                {
                    frm.Close();
                }
                frm.Dispose();
            }
            catch (Exception ex)
            { ZenbeNia.Log.WriteLog(ex.Message); }

        
        }




        /// <summary>
        /// 派送月台
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button4_Click(object sender, EventArgs e)
        {
            // If TUser is null, reading sSiteType throws, and the catch below only logs it, so no
            // screen opens.
            try
            {
                // Delivery is refused for both hub site types. The match is an exact string
                // comparison, so any other spelling of the site type falls through and is allowed.
                if (Tallafen.Bll.GlobalParam.TUser.sSiteType == "一级分拨中心" || Tallafen.Bll.GlobalParam.TUser.sSiteType == "二级分拨中心")
                {
                    // The message is shown and the method returns before any delivery screen is
                    // created.
                    MessageBox.Show("您是分拨中心不能使用巴枪进行派件操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                // This screen is only reached after the hub check above has passed.
                FrmGiveOut frm = new FrmGiveOut();
                // The delivery screen is closed on Cancel and disposed after any result.
                if (frm.ShowDialog() == DialogResult.Cancel)
                {
                    frm.Close();
                }
                frm.Dispose();
            }
            catch (Exception ex)
            { ZenbeNia.Log.WriteLog(ex.Message); }
        }





        /// <summary>
        /// 入站操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {
            // Inbound entry has no site-type check and no try block, so an exception here reaches
            // the click event's caller.
            using (FrmComeIn frm = new FrmComeIn())
            {
                frm.ShowDialog();
                frm.Dispose();
            }

        }


        /// <summary>
        /// 程序升级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button7_Click(object sender, EventArgs e)
        {
            // There is no try block here, so a failure while opening the upgrade screen is not
            // logged by this method.
            FrmUp frmNew = new FrmUp();
            // The upgrade screen runs modally and is closed here whatever its result.
            frmNew.ShowDialog();
            frmNew.Close();

        }

        /// <summary>
        /// F3 opens the time screen; lblTime_Click calls this method as well.
        /// </summary>
        protected override void HF3()
        {
            // The time screen is modal and is disposed as soon as it returns.
            FrmTime time = new FrmTime();
            time.ShowDialog();
            time.Dispose();
        }

        /// <summary>
        /// 当前时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblTime_Click(object sender, EventArgs e)
        {
            // Tapping the time label does the same thing as the F3 key and opens the time screen.
            HF3();
        }


        /// <summary>
        /// 签收操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbtnSignIn_Click(object sender, EventArgs e)
        {
            // As in delivery, a null TUser or any error from the signing screen is only logged.
            try
            {
                // This uses the same hub check as delivery: signing is refused for both hub site
                // types before the signing screen is created.
                if (Tallafen.Bll.GlobalParam.TUser.sSiteType == "一级分拨中心" || Tallafen.Bll.GlobalParam.TUser.sSiteType == "二级分拨中心")
                {
                    MessageBox.Show("您是分拨中心不能使用巴枪进行签收操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                FrmSignIn frmSiginIn = new FrmSignIn();
                // Signing runs modally and is disposed as soon as the dialog returns, whatever its
                // result.
                frmSiginIn.ShowDialog();
                frmSiginIn.Dispose();
            }
            catch (Exception ex)
            { ZenbeNia.Log.WriteLog(ex.Message); }
        }



        /// <summary>
        /// 基础数据下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbtnDownLoad_Click(object sender, EventArgs e)
        {
            // No site-type check applies to the data download.
            FrmInitdata frnInitdata = new FrmInitdata();
            // The data download screen runs modally and is closed here whatever its result.
            frnInitdata.ShowDialog();
            frnInitdata.Close();
        }
        /// <summary>
        /// 制作集包
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbtnMakeBag_Click(object sender, EventArgs e)
        {
           // This method never calls Dispose on the bagging screen.
           FrmMakeBag frnMakeBag = new FrmMakeBag();
           // The bagging screen is closed here only when it returns OK; with any other result this
           // method does not close it.
           if (frnMakeBag.ShowDialog() == DialogResult.OK)
           {
               frnMakeBag.Close();
           }


        }

        /// <summary>
        /// 综合查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuery_Click(object sender, EventArgs e)
        {

            // The combined query screen has no site-type check and is closed after any result.
            FrmQueryOrder frmQuery = new FrmQueryOrder();
            frmQuery.ShowDialog();
            frmQuery.Close();
        }

        /// <summary>
        /// 菜单上的控制按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbtnControlMenu_Click(object sender, EventArgs e)
        {
            // The control menu is disposed after any result, with no try block around it.
            FrmControlMenu frmConMenu = new FrmControlMenu();
            frmConMenu.ShowDialog();
            frmConMenu.Dispose();
        }


        /// <summary>
        /// 驻站统计事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tpbStay_Click(object sender, EventArgs e)
        {
            // No site-type check applies to station statistics, and Dispose is not called here.
            FrmStay frmStay = new FrmStay();
            // The station statistics screen is closed here only when it returns Cancel.
            if (frmStay.ShowDialog() == DialogResult.Cancel)
            {
                frmStay.Close();
            }
        }
        /// <summary>
        /// 整票称重事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tpbWholeWeight_Click(object sender, EventArgs e)
        {
            // As in the other checks, a null TUser or a failure in the weighing screen is only
            // logged.
            try
            {
                // This is the inverse of the delivery and signing rule: whole-shipment weighing
                // opens only when the site type is exactly one of the two hub values.
                if (Tallafen.Bll.GlobalParam.TUser.sSiteType != "一级分拨中心" && Tallafen.Bll.GlobalParam.TUser.sSiteType != "二级分拨中心")
                {
                    // Sites that are not hubs see this message, and no weighing screen is created.
                    MessageBox.Show("您是非分拨中心不能使用巴枪进行整票称重操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                FrmWholeweight frnWholeWeight = new FrmWholeweight();
                // The weighing screen is closed here only when it returns Cancel.
                if (frnWholeWeight.ShowDialog() == DialogResult.Cancel)
                {
                    frnWholeWeight.Close();
                }
            }
            catch (Exception ex)
            { ZenbeNia.Log.WriteLog(ex.Message); }
        }


        #region 控件定义

        /// <summary>
        /// These buttons and captions are created and placed in InitializeComponent. The captions
        /// get no click handlers and have TabStop turned off.
        /// </summary>
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton tbtn02;
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton tbtn03;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab transparentLab6;
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton tbtn06;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab transparentLab4;
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton tbtn04;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab transparentLab3;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab transparentLab2;
        private ZenbeNia.Ord.Control.Transparent.TransparentLab transparentLab8;
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton tbtnUp;
        private System.Windows.Forms.LinkLabel lblTime;
        private ZenbeNia.Ord.Control.Transparent.TransparentImageButton tbtnSignIn;
        private TransparentLab transparentLab9;
        private TransparentLab transparentLab1;
        private TransparentImageButton tbtnControlMenu;
        private TransparentLab transparentLab5;
        private TransparentImageButton tbtnDownLoad;
        private TransparentLab transparentLab7;
        private TransparentImageButton tbtnMakeBag;
        private TransparentLab transparentLab12;
        private TransparentImageButton btnQuery;
        private TransparentLab transparentLab10;
        private TransparentImageButton tpbStay;
        private TransparentLab transparentLab11;
        private TransparentImageButton tpbWholeWeight;
       
        /// <summary>
        /// InitializeComponent here never assigns this field.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        private static AsyncRunHandler ar;
    }
}
