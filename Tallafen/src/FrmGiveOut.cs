/*
 * Runs delivery scanning, where each parcel is saved against a confirmed courier. A courier is
 * confirmed either by typing a number and leaving the box, which looks it up through Worker, or by
 * choosing one in FrmSeller. The confirmed number lives in txtSellerID.Value, and any edit of the
 * box text clears it through TextChanged. Parcel numbers arrive from the Enter key, the add button
 * or the scanner key. Each entry point passes a control name to MakeWayBill, which checks the
 * courier and the box. AddWayBill then validates the number, refuses duplicates, saves through
 * NetStation and puts the row at the top of the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tallafen.Bll;
using Tallafen.Bll.Employee;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Tallafen.FrmQuery;
using Tallafen.Properties;
using ZenbeNia;
using ZenbeNia.Device;
using ZenbeNia.Device.Scan;
using ZenbeNia.Ord.Utility;

namespace Tallafen
{
    /// <summary>
    /// 派件操作: 先选派件业务员, 再扫描运单, 每票以该业务员保存为派件记录
    /// </summary>
    public class FrmGiveOut : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// 本次打开后保存的派件, 与列表同序 (新的在前)
        /// </summary>
        IList<tWayBill> WayBillList = new List<tWayBill>();

        public FrmGiveOut()
        {
            // The designer leaves Value null, so it is reset to an empty string after this call.
            InitializeComponent();
            // Value holds the confirmed courier number; it stays empty until a lookup or the
            // picker confirms one, and nothing is saved while it is empty.
            this.txtSellerID.Value = string.Empty;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The scanner is held until OnClosed releases it.
            Scanner.Initilize();
            // The courier is chosen before any parcel is scanned.
            this.txtSellerID.Focus();
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Scanner.Deinitilize();
            base.OnClosed(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.ScanGiveout);
            base.OnActivated(e);
        }

        protected override void HExit()
        {
            try
            {
                this.Close();
            }
            catch
            {
                Log.WriteLog("派件退出");
                this.Close();
            }
        }

        protected override void HJinHao()
        {
            InputMethod.SwitchInput(null);    //切换输入法
            base.HJinHao();
        }

        #region 业务员
        /// <summary>
        /// Any edit to the courier number drops the confirmed courier and the shown name.
        /// </summary>
        private void txtSellerID_TextChanged(object sender, EventArgs e)
        {
            // Clearing the name means a partly edited number never shows the previous courier's
            // name.
            this.txtSellerName.Text = string.Empty;
            this.txtSellerID.Value = string.Empty;
        }

        private void txtSellerID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Leaving the box runs the lookup in LostFocus.
            if (e.KeyChar == '\r')
            {
                this.txtWayBillNo.Focus();
            }
        }

        /// <summary>
        /// 查询业务员: an empty box clears the courier; an unknown number shows SalerNotExist,
        /// is cleared and keeps the focus.
        /// </summary>
        private void txtSellerID_LostFocus(object sender, EventArgs e)
        {
            try
            {
                // The number is trimmed, so spaces around an already confirmed number do not force
                // a new lookup.
                string sellerID = this.txtSellerID.Text.Trim();
                if (string.IsNullOrEmpty(sellerID))
                {
                    this.txtSellerName.Text = string.Empty;
                    this.txtSellerID.Value = string.Empty;
                    return;
                }
                // Value equals the text only after a confirmation that no edit has since cleared.
                // In that case the lookup is skipped, so leaving the box again does not query
                // twice.
                if (sellerID == this.txtSellerID.Value)
                {
                    return;
                }
                // A null or empty name is read as an unknown number.
                string sellerName = Worker.Instance.QueryWorker(sellerID);
                if (string.IsNullOrEmpty(sellerName))
                {
                    // Clearing the text raises TextChanged, so the marker is written after it.
                    this.txtSellerID.Text = string.Empty;
                    // Value stays empty because clearing the text cleared it, so saving is blocked
                    // until a courier is confirmed.
                    this.txtSellerName.Text = Resources.SalerNotExist;
                    this.txtSellerID.Focus();
                }
                else
                {
                    this.SetSeller(sellerID, sellerName);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the user sees the generic query-failure
                // text.
                Log.WriteLog("派件查询业务员" + ex.Message);
                MessageBox.Show(Resources.SalerQueryFail, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 业务员选择: FrmSeller lists the workers of the user's station and hands the chosen one
        /// back in its worker field when it closes with OK.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the picker after its result has been read.
                using (FrmSeller frmSeller = new FrmSeller())
                {
                    if (frmSeller.ShowDialog() == DialogResult.OK)
                    {
                        // The ID is trimmed before use, but the name is taken as it comes.
                        string sellerID = frmSeller.worker.WorkerID.Trim();
                        string sellerName = frmSeller.worker.WorkerName;
                        // A number typed in the picker without choosing a row comes back without
                        // a name; it is looked up like a typed number.
                        if (string.IsNullOrEmpty(sellerName))
                        {
                            sellerName = Worker.Instance.QueryWorker(sellerID);
                        }
                        if (string.IsNullOrEmpty(sellerName))
                        {
                            // The outcome matches an unknown typed number: the box is emptied,
                            // which clears Value through TextChanged.
                            this.txtSellerID.Text = string.Empty;
                            this.txtSellerName.Text = Resources.SalerNotExist;
                            this.txtSellerID.Focus();
                        }
                        else
                        {
                            this.SetSeller(sellerID, sellerName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog("派件选择业务员" + ex.Message);
                MessageBox.Show(Resources.SalerQueryFail, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void SetSeller(string sellerID, string sellerName)
        {
            // Text first: its TextChanged clears Value and the name, which are set afterwards.
            this.txtSellerID.Text = sellerID;
            this.txtSellerID.Value = sellerID;
            this.txtSellerName.Text = sellerName;
            // If this moves focus out of the number box, its LostFocus handler finds the text
            // equal to Value and returns without another lookup.
            this.txtWayBillNo.Focus();
        }
        #endregion

        #region 派件
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The name passed here decides which case in WayBillValidate's switch applies; a
                // name matching neither case skips the empty-number check.
                MakeWayBill(ValidCtrl.Ctrl.btnAdd.ToString());
            }
            catch (Exception ex)
            {
                Log.WriteLog("添加派件单" + ex.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Only Enter triggers a save; other keys fall through to normal typing.
                if (e.KeyChar == '\r')
                {
                    MakeWayBill(ValidCtrl.Ctrl.txtWayBillNo.ToString());
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog("添加派件单" + ex.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        protected override void HScan()
        {
            try
            {
                string result = Scanner.StartScan();
                if (!string.IsNullOrEmpty(result))
                {
                    // The result is written to the box before MakeWayBill because AddWayBill reads
                    // the number from there.
                    this.txtWayBillNo.Text = result;
                    MakeWayBill(ValidCtrl.Ctrl.HScan.ToString());
                }
                // The base scan handler runs after the save attempt, and also when nothing was
                // read.
                base.HScan();
            }
            catch (Exception ex)
            {
                Log.WriteLog("派件扫描" + ex.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void MakeWayBill(string ctrolName)
        {
            // A failed check returns without touching the list; any message was already shown
            // inside WayBillValidate.
            if (!WayBillValidate(ctrolName))
            {
                return;
            }
            this.AddWayBill(this.txtWayBillNo.Text.Trim());
        }

        /// <summary>
        /// The courier comes first: an empty number box or a number not confirmed stops the save.
        /// An empty waybill number only sounds from the box, and gives a message from the button.
        /// </summary>
        private bool WayBillValidate(string controlName)
        {
            // The checks run in this order: an empty box gives SalerNoisnotEmpty, and a typed but
            // unconfirmed number gives SalerChoice.
            if (string.IsNullOrEmpty(this.txtSellerID.Text.Trim()))
            {
                MessageBox.Show(Resources.SalerNoisnotEmpty, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.txtSellerID.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(this.txtSellerID.Value))
            {
                MessageBox.Show(Resources.SalerChoice, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.txtSellerID.Focus();
                return false;
            }

            // Any other control name, such as the one from the scan key, skips both empty-number
            // checks and returns true.
            switch (controlName)
            {
                case "txtWayBillNo":
                    if (string.IsNullOrEmpty(this.txtWayBillNo.Text.Trim()))
                    {
                        SoundPlay.Play(tSoud.ScanWrong);
                        return false;
                    }
                    break;

                case "btnAdd":
                    if (string.IsNullOrEmpty(this.txtWayBillNo.Text.Trim()))
                    {
                        MessageBox.Show(Resources.OrderNoisNotEmpty, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        this.txtWayBillNo.Focus();
                        return false;
                    }
                    break;
            }
            return true;
        }

        private void AddWayBill(string orderNo)
        {
            //验证运单号格式
            if (!BillNoValidate(orderNo))
            {
                // A bad format shows a message and selects the text, with no sound played.
                MessageBox.Show(Resources.OrderValidError, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.txtWayBillNo.Focus();
                this.txtWayBillNo.SelectAll();
                return;
            }

            // A number already saved as a delivery and not yet uploaded is refused.
            if (NetStation.Instance.IsWayBillSaved(orderNo, tWayBill.Fuction.GiveOut))
            {
                // The message is OrderNoExist followed by the number in brackets, for example ":
                // [1234]" after the resource text.
                string error = string.Format("{0}: [{1}]", Resources.OrderNoExist, orderNo);
                MessageBox.Show(error, Resources.TipRepeat, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.txtWayBillNo.Focus();
                this.txtWayBillNo.SelectAll();
                return;
            }

            // ScanStationID is taken from the logged-in user's station; the other code fields are
            // empty strings.
            tWayBill bill = new tWayBill();
            bill.BillOper = GlobalParam.TUser.sUserID;
            bill.FuncType = tWayBill.Fuction.GiveOut;
            bill.OrderNo = orderNo;
            bill.ProTypeId = string.Empty;
            // Device time at the moment of the save.
            bill.OperateDate = DateTime.Now;
            bill.IsUped = 0;
            bill.ReasonID = string.Empty;
            bill.StationID = string.Empty;
            bill.ScanStationID = GlobalParam.TUser.sStationID;
            bill.TrafficID = string.Empty;
            // 派件业务员
            bill.SellerID = this.txtSellerID.Value;
            // The record is saved before the list is touched. If GiveOut throws, the caller's
            // catch shows OrderAddError and no row is added.
            NetStation.Instance.GiveOut(bill);

            // Inserting at index 0 keeps this list in step with the list view, newest first.
            this.WayBillList.Insert(0, bill);
            // Order must match the two column headers: number, courier.
            string[] buffer = new string[] {
                bill.OrderNo,
                this.txtSellerName.Text
            };
            // The row shows the courier name on screen at save time, not the number stored in
            // SellerID.
            this.listView1.Items.Insert(0, new ListViewItem(buffer));
            SoundPlay.Play(tSoud.ScanRight);
            // ResetSum counts list rows, so it must run after the insert.
            this.ResetSum();

            // Only the number is cleared; the courier stays for the next parcel.
            this.txtWayBillNo.Text = string.Empty;
            this.txtWayBillNo.Focus();
        }

        /// <summary>
        /// Waybill numbers (Normal) and customer numbers (Other) are delivered; others are refused.
        /// </summary>
        private bool BillNoValidate(string billNo)
        {
            // Next is refused here, although the arrival screen accepts it.
            switch (OrderValidate.Validate(billNo))
            {
                case OrderType.Normal:
                case OrderType.Other:
                    return true;
                default:
                    return false;
            }
        }

        private void ResetSum()
        {
            // The row count is the single format argument given to Resources.Scanned.
            this.lblSum.Text = string.Format(Resources.Scanned, this.listView1.Items.Count);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private ZenbeNia.Ord.Control.TextboxEx txtSellerID;
        private ZenbeNia.Ord.Control.ButtonEx btnQuery;
        /// <summary>
        /// The designer makes this box read-only and skips it on Tab; only the code writes the name
        /// into it.
        /// </summary>
        private ZenbeNia.Ord.Control.TextboxEx txtSellerName;
        private System.Windows.Forms.Label label3;
        private ZenbeNia.Ord.Control.TextboxEx txtWayBillNo;
        private ZenbeNia.Ord.Control.ButtonEx btnAdd;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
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
        /// Wires the courier box's TextChanged, KeyPress and LostFocus events plus the handlers of
        /// btnQuery, btnAdd and txtWayBillNo; everything else is layout taken from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGiveOut));
            this.label1 = new System.Windows.Forms.Label();
            this.txtSellerID = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnQuery = new ZenbeNia.Ord.Control.ButtonEx();
            this.txtSellerName = new ZenbeNia.Ord.Control.TextboxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.txtWayBillNo = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnAdd = new ZenbeNia.Ord.Control.ButtonEx();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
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
            this.panMain.Controls.Add(this.listView1);
            this.panMain.Controls.Add(this.btnAdd);
            this.panMain.Controls.Add(this.txtWayBillNo);
            this.panMain.Controls.Add(this.label3);
            this.panMain.Controls.Add(this.txtSellerName);
            this.panMain.Controls.Add(this.btnQuery);
            this.panMain.Controls.Add(this.txtSellerID);
            this.panMain.Controls.Add(this.label1);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtSellerID
            // 
            this.txtSellerID.CanSelectedAll = true;
            this.txtSellerID.F2NotTab = false;
            resources.ApplyResources(this.txtSellerID, "txtSellerID");
            this.txtSellerID.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtSellerID.InputXinhao = true;
            this.txtSellerID.LineBorder = true;
            this.txtSellerID.Name = "txtSellerID";
            this.txtSellerID.Value = null;
            this.txtSellerID.XinhaotoChar = "";
            this.txtSellerID.TextChanged += new System.EventHandler(this.txtSellerID_TextChanged);
            this.txtSellerID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSellerID_KeyPress);
            this.txtSellerID.LostFocus += new System.EventHandler(this.txtSellerID_LostFocus);
            // 
            // btnQuery
            // 
            resources.ApplyResources(this.btnQuery, "btnQuery");
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.TabStop = false;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // txtSellerName
            // 
            this.txtSellerName.CanSelectedAll = true;
            this.txtSellerName.F2NotTab = false;
            resources.ApplyResources(this.txtSellerName, "txtSellerName");
            this.txtSellerName.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtSellerName.InputXinhao = true;
            this.txtSellerName.LineBorder = true;
            this.txtSellerName.Name = "txtSellerName";
            this.txtSellerName.ReadOnly = true;
            this.txtSellerName.TabStop = false;
            this.txtSellerName.Value = null;
            this.txtSellerName.XinhaotoChar = "";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            // lblSum
            // 
            resources.ApplyResources(this.lblSum, "lblSum");
            this.lblSum.Name = "lblSum";
            // 
            // FrmGiveOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmGiveOut";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
