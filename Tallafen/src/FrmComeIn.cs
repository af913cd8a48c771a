/*
 * Runs arrival scanning. A waybill number comes from the scanner key, the Enter key or the add
 * button, and every path ends in AddWayBill. There the number must pass the order-type check and
 * must not already be saved as an arrival. It is then saved through NetStation as a ComeIn record,
 * appended to the list view and counted. The scanner is started on load and released on close.
 * Failures while adding are logged and shown as one message, and the box is cleared only after a
 * successful save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tallafen.Bll;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Tallafen.Properties;
using ZenbeNia;
using ZenbeNia.Device;
using ZenbeNia.Device.Scan;
using ZenbeNia.Ord.Utility;

namespace Tallafen
{
    /// <summary>
    /// 入站操作: 到件扫描, 每个运单以到件功能保存, 列出并计数
    /// </summary>
    public class FrmComeIn : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Holds the records saved since this screen opened, in the same order as the list view
        /// rows.
        /// </summary>
        IList<tWayBill> WayBillList = new List<tWayBill>();

        public FrmComeIn()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Paired with Deinitilize in OnClosed, so the scanner is held only while this screen
            // is open.
            Scanner.Initilize();
            this.txtWayBillNo.Focus();
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Scanner.Deinitilize();
            base.OnClosed(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            // The shared login window's title is set again each time this screen is activated.
            Program.Login.SetTitle(Resources.ScanComeIn);
            base.OnActivated(e);
        }

        /// <summary>
        /// 添加按钮: 空单号给出提示
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming first means a number made only of spaces counts as empty.
                if (string.IsNullOrEmpty(txtWayBillNo.Text.Trim()))
                {
                    SoundPlay.Play(tSoud.ScanWrong);
                    MessageBox.Show(Resources.OrderNoisNotEmpty, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    txtWayBillNo.Focus();
                    return;
                }
                // The trimmed text is passed on, so spaces around a typed number are never saved.
                AddWayBill(txtWayBillNo.Text.Trim());
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the user sees the generic add-error text.
                Log.WriteLog("添加到件单" + ex.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 回车即添加; 空单号只响错误提示音
        /// </summary>
        private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key; other keys are left to normal typing.
            if (e.KeyChar == '\r')
            {
                // Marking Enter handled stops the text box from processing it further.
                e.Handled = true;
                // Enter on an empty box shows no message box, unlike the add button, so repeated
                // presses only play the error tone.
                if (string.IsNullOrEmpty(txtWayBillNo.Text.Trim()))
                {
                    SoundPlay.Play(tSoud.ScanWrong);
                    return;
                }
                // btnAdd_Click reads neither argument, so nulls are passed.
                btnAdd_Click(null, null);
            }
        }

        /// <summary>
        /// 扫描键
        /// </summary>
        protected override void HScan()
        {
            // A null or empty result means nothing was read, and the box keeps its text.
            string orderNo = Scanner.StartScan();
            if (!string.IsNullOrEmpty(orderNo))
            {
                // The number goes into the box first because btnAdd_Click reads it from there.
                txtWayBillNo.Text = orderNo;
                btnAdd_Click(null, null);
            }
        }

        /// <summary>
        /// 添加件单
        /// </summary>
        /// <param name="orderNo">件单号</param>
        private void AddWayBill(string orderNo)
        {
            //验证运单号格式
            if (!BillNoValidate(orderNo))
            {
                SoundPlay.Play(tSoud.ScanWrong);
                MessageBox.Show(Resources.OrderValidError, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                txtWayBillNo.Focus();
                txtWayBillNo.SelectAll();
                return;
            }

            // Duplicates are checked only among arrivals not yet uploaded.
            if (!NetStation.Instance.IsWayBillSaved(orderNo, tWayBill.Fuction.ComeIn))
            {
                // Only the operator, function, number and time carry data; the other code fields
                // are set to empty strings rather than left null.
                tWayBill wayBill = new tWayBill();
                wayBill.BillOper = GlobalParam.TUser.sUserID;//操作员工号
                wayBill.FuncType = tWayBill.Fuction.ComeIn;//操作类型
                wayBill.OrderNo = orderNo;//件单号
                wayBill.ProTypeId = string.Empty;
                // Device time; the list shows it as HH:mm:ss, for example 14:05:09.
                wayBill.OperateDate = DateTime.Now;
                wayBill.IsUped = 0;
                wayBill.ReasonID = string.Empty;
                wayBill.StationID = string.Empty;
                wayBill.TrafficID = string.Empty;
                wayBill.SellerID = string.Empty;
                //保存操作记录
                NetStation.Instance.ComeIn(wayBill);
                // Reached only after NetStation.ComeIn returns; if saving throws, the exception
                // goes to btnAdd_Click and nothing is listed.
                WayBillList.Add(wayBill);

                // Order must match the two column headers: number, scan time.
                string[] buffer = new string[] { wayBill.OrderNo, wayBill.OperateDate.ToString("HH:mm:ss") };
                this.listView1.Items.Add(new ListViewItem(buffer));
                SoundPlay.Play(tSoud.ScanRight);
                // ResetSum counts list rows, so it must run after the row is added.
                ResetSum();
                this.txtWayBillNo.Text = string.Empty;
                this.txtWayBillNo.Focus();
            }
            else
            {
                // On a duplicate the number stays in the box and is selected, so the next scan or
                // typing replaces it.
                SoundPlay.Play(tSoud.ScanWrong);
                string msg = string.Format("{0}: [{1}]", Resources.OrderNoExist, orderNo);
                MessageBox.Show(msg, Resources.TipRepeat, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                txtWayBillNo.Focus();
                txtWayBillNo.SelectAll();
            }
        }

        /// <summary>
        /// 重算总件数
        /// </summary>
        private void ResetSum()
        {
            // The row count is the single format argument given to Resources.Scanned.
            this.lblSum.Text = string.Format(Resources.Scanned, this.listView1.Items.Count);
        }

        /// <summary>
        /// Only the Normal, Other and Next order types are accepted, as on the send screen.
        /// </summary>
        private bool BillNoValidate(string billNo)
        {
            // Any type not listed below, including an unrecognised number, is refused.
            switch (OrderValidate.Validate(billNo))
            {
                case OrderType.Normal:
                case OrderType.Other:
                case OrderType.Next:
                    return true;
                default:
                    return false;
            }
        }

        protected override void HExit()
        {
            try
            {
                // If Close throws, the failure is logged and Close is tried once more; an
                // exception from that second call is not caught here.
                this.Close();
            }
            catch
            {
                Log.WriteLog("到件退出");
                this.Close();
            }
        }

        protected override void HJinHao()
        {
            InputMethod.SwitchInput(null);    //切换输入法
            base.HJinHao();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView1;
        private ZenbeNia.Ord.Control.ButtonEx btnAdd;
        private ZenbeNia.Ord.Control.TextboxEx txtWayBillNo;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblSum;

        /// <summary>
        /// Designer components are released only on an explicit dispose; the base then releases the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout values come from the form's resources by control name; the only handlers wired
        /// here are the box's KeyPress and the add button's Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmComeIn));
            this.txtWayBillNo = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnAdd = new ZenbeNia.Ord.Control.ButtonEx();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.lblSum = new System.Windows.Forms.Label();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblExit
            // 
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.lblSum);
            this.panMain.Controls.Add(this.btnAdd);
            this.panMain.Controls.Add(this.txtWayBillNo);
            this.panMain.Controls.Add(this.listView1);
            this.panMain.Controls.Add(this.label3);
            // 
            // txtWayBillNo
            // 
            this.txtWayBillNo.CanSelectedAll = true;
            this.txtWayBillNo.F2NotTab = false;
            resources.ApplyResources(this.txtWayBillNo, "txtWayBillNo");
            this.txtWayBillNo.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtWayBillNo.InputXinhao = true;
            this.txtWayBillNo.LineBorder = true;
            this.txtWayBillNo.Name = "txtWayBillNo";
            this.txtWayBillNo.Value = null;
            this.txtWayBillNo.XinhaotoChar = "";
            this.txtWayBillNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWayBillNo_KeyPress);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.Add(this.columnHeader1);
            this.listView1.Columns.Add(this.columnHeader2);
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.FullRowSelect = true;
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblSum
            // 
            resources.ApplyResources(this.lblSum, "lblSum");
            this.lblSum.Name = "lblSum";
            // 
            // FrmComeIn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmComeIn";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
