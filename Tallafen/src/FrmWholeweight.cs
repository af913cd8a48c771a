/*
 * Runs a whole-weight screen where shift code, car number and weight are entered once and any
 * number of waybill numbers are then saved against them. On load the list fills with WholeWeight
 * records from NetStation. Each new number is checked for format and against the list, its weight
 * is parsed, and the record is saved through Seller.Instance.WholeWeight and inserted at the top.
 * While chkWeight is ticked, the shared Blue.blueTooth scale fills the weight box; ticking opens
 * the connection and a disconnect unticks it. Enter moves from shift to car to weight to waybill,
 * where Enter saves.
 */
using System;
using System.Windows.Forms;
using Tallafen.Bll;
using Tallafen.Bll.BlueToothScale;
using Tallafen.Bll.Employee;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Tallafen.Properties;
using ZenbeNia;
using ZenbeNia.Device;
using ZenbeNia.Device.Scan;
using ZenbeNia.Device.Wireless;
using ZenbeNia.Ord.Control;
using ZenbeNia.Ord.Utility;

namespace Tallafen
{
    /// <summary>
    /// 整票称重: 车牌号, 班次, 重量 (手输或蓝牙电子秤) 与运单号一起保存为整票称重记录
    /// </summary>
    public class FrmWholeweight : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Holds the part of an XCAR reading that contains "wn" until the next part arrives; it is
        /// emptied once the two are joined.
        /// </summary>
        private string wnstr = string.Empty;

        public FrmWholeweight()
        {
            InitializeComponent();
            // Handlers are added here and removed in OnClosed, so each instance stays hooked to
            // the shared object until it is closed.
            Blue.blueTooth.ShowControl(this);
            Blue.blueTooth.DataReceived += new GetDateHandler(blueTooth_DataReceived);
            Blue.blueTooth.Disconnect += new System.IO.Ports.SerialPinChangedEventHandler(blueTooth_Disconnected);
        }

        protected override void OnLoad(EventArgs e)
        {
            Scanner.Initilize();
            // The list starts with the whole-weight records not yet uploaded, so a number weighed
            // earlier is refused here too.
            this.LoadWayBill();
            // Focus starts on the shift code because Enter then walks through car, weight and
            // waybill in that order.
            this.txtPosition.Focus();
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Scanner.Deinitilize();
            // Unhooking from the shared blueTooth instance stops it calling this closed form.
            Blue.blueTooth.DataReceived -= new GetDateHandler(blueTooth_DataReceived);
            Blue.blueTooth.Disconnect -= new System.IO.Ports.SerialPinChangedEventHandler(blueTooth_Disconnected);
            base.OnClosed(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle("整票称重");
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
                Log.WriteLog("整票称重退出");
                this.Close();
            }
        }

        protected override void HJinHao()
        {
            InputMethod.SwitchInput(null);    //切换输入法
            base.HJinHao();
        }

        /// <summary>
        /// 未上传的整票称重记录
        /// </summary>
        private void LoadWayBill()
        {
            try
            {
                // GetFuncId turns the WholeWeight function into the id passed to GetwayBill; each
                // record's ClassID is looked up again to show the shift name.
                foreach (tWayBill way in NetStation.Instance.GetwayBill(tWayBill.GetFuncId(tWayBill.Fuction.WholeWeight)))
                {
                    this.listView1.Items.Add(this.MakeItem(way.OrderNo, way.CarID, way.Weight, NetStation.Instance.QueryClass(way.ClassID)));
                }
            }
            catch (Exception ex)
            {
                // A failure while loading is only logged; rows added before it stay, and ResetSum
                // still runs below.
                Log.WriteLog("整票称重加载" + ex.Message);
            }
            this.ResetSum();
        }

        /// <summary>
        /// Row order matches the four column headers: number, car, weight, shift.
        /// </summary>
        private ListViewItem MakeItem(string orderNo, string carID, decimal weight, string className)
        {
            // A weight of 0 shows as an empty cell; e.g. 12.5 shows as its ToString text and 0 as
            // blank.
            string weightstr = (weight > 0) ? weight.ToString() : string.Empty;
            return new ListViewItem(new string[] { orderNo, carID, weightstr, className });
        }

        #region 蓝牙电子秤
        /// <summary>
        /// 蓝牙断开处理方法
        /// </summary>
        private void BlueToothDisconMethod()
        {
            // Unticking raises CheckStateChanged, whose else branch clears the weight box.
            this.chkWeight.Checked = false;
            MessageBox.Show(Resources.BlueDisconnect, Resources.SysInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 蓝牙断开: raised off the UI thread
        /// </summary>
        void blueTooth_Disconnected(object sender, System.IO.Ports.SerialPinChangedEventArgs e)
        {
            // Invoke runs the method on the UI thread and waits until it returns, which includes
            // the message box being dismissed.
            this.Invoke(new Action(this.BlueToothDisconMethod));
        }

        /// <summary>
        /// 蓝牙获取数据事件
        /// </summary>
        void blueTooth_DataReceived(bool isSuccess, string msg)
        {
            try
            {
                if (isSuccess)
                {
                    // Readings are ignored while the box is unticked, so a scale left connected
                    // does not overwrite a typed weight.
                    if (this.chkWeight.Checked)
                    {
                        string s = msg;
                        // The scale type is read from config for each reading.
                        if (ConfigLogic.Instance.GetParams<ConfigParam>().BlueEntType == "XCAR")
                        {
                            // An XCAR reading can arrive in two pieces: the piece holding "wn" is
                            // kept and joined with the next one.
                            if (msg.IndexOf("wn") > -1)
                            {
                                wnstr = msg;
                                return;
                            }
                            else
                            {
                                // e.g. a part P1 containing "wn" is held, then P2 arrives and
                                // P1+P2 is passed on; a part without "wn" and with nothing held
                                // passes through alone, since wnstr is then empty.
                                wnstr += msg;
                                s = wnstr;
                                wnstr = string.Empty;
                            }
                        }

                        // Only the first element returned by FormatString is used as the weight
                        // text.
                        s = BlueTooth.FormatString(s)[0];
                        // The box is written only when the value differs, so a repeated identical
                        // reading leaves it as it is.
                        if (!string.IsNullOrEmpty(s) && s != this.txtWeight.Text.Trim())
                        {
                            this.txtWeight.Text = s;
                        }
                    }
                }
                else
                {
                    // A failed read shows msg on a new line under BlueReceiveError; it does not
                    // untick the box.
                    MessageBox.Show(Resources.BlueReceiveError + "\n" + msg, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog("称重" + ex.Message);
            }
        }

        /// <summary>
        /// 是否称重: ticking opens the scale; a failed connection unticks the box again
        /// </summary>
        private void chkWeight_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.chkWeight.Checked)
                {
                    // An already open connection is reused; only a closed one is opened.
                    if (!Blue.blueTooth.IsOpend)
                    {
                        try
                        {
                            AsyncExecute.Show("连接蓝牙", Resources.BlueOpen, new AsyncRunHandler((exe) =>
                            {
                                Blue.blueTooth.Open();
                            }), () =>
                            {
                            }, false, true);
                        }
                        catch (System.IO.IOException ex)
                        {
                            MessageBox.Show(Resources.BlueOpenError + "\r\n" + ex.Message, "蓝牙", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // IsOpend is read again after the attempt, so a failed open unticks the
                        // box; unticking re-enters this handler and clears the weight.
                        if (!Blue.blueTooth.IsOpend)
                        {
                            this.chkWeight.Checked = false;
                        }
                    }
                }
                else
                {
                    // Unticking clears any reading so a scale weight is not saved with the next
                    // number.
                    this.txtWeight.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 班次
        private void txtPosition_TextChanged(object sender, EventArgs e)
        {
            // Changing the shift code clears the shown name until it is looked up again.
            this.txtPositionName.Text = string.Empty;
            // Value is cleared as well, so it holds a code only after LostFocus has found it.
            this.txtPosition.Value = string.Empty;
        }

        private void txtPosition_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Moving the focus raises LostFocus on this box, which runs the shift lookup.
                this.txtCarID.Focus();
            }
        }

        /// <summary>
        /// An unknown shift code is cleared, marked and keeps the focus.
        /// </summary>
        private void txtPosition_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtPosition.Text.Trim()))
                {
                    this.txtPositionName.Text = string.Empty;
                    this.txtPosition.Value = string.Empty;
                    return;
                }
                // QueryClass returns the shift name for a code; an empty result is taken as not
                // found.
                string val = NetStation.Instance.QueryClass(this.txtPosition.Text.Trim());
                if (string.IsNullOrEmpty(val))
                {
                    // Clearing the text raises TextChanged, so the marker is written after it.
                    this.txtPosition.Text = string.Empty;
                    this.txtPositionName.Text = "不存在!";
                    this.txtPosition.Focus();
                }
                else
                {
                    this.txtPositionName.Text = val;
                    // Value is set only here, after a successful lookup.
                    this.txtPosition.Value = this.txtPosition.Text.Trim();
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.Message);
            }
        }
        #endregion

        private void txtCarID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.txtWeight.Focus();
            }
        }

        private void txtWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.txtWayBillNo.Focus();
            }
        }

        #region 称重
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The control name tells MakeWayBill how to report an empty number.
                MakeWayBill(ValidCtrl.Ctrl.btnAdd.ToString());
            }
            catch (Exception ex)
            {
                Log.WriteLog("添加整票称重" + ex.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    MakeWayBill(ValidCtrl.Ctrl.txtWayBillNo.ToString());
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog("添加整票称重" + ex.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void HScan()
        {
            try
            {
                string result = Scanner.StartScan();
                if (!string.IsNullOrEmpty(result))
                {
                    // A scan fills the box that has focus: a waybill is saved at once, a car
                    // number moves on to the weight.
                    if (this.txtCarID.Focused)
                    {
                        this.txtCarID.Text = result;
                        this.txtWeight.Focus();
                    }
                    else
                    {
                        this.txtWayBillNo.Text = result;
                        MakeWayBill(ValidCtrl.Ctrl.HScan.ToString());
                    }
                }
                // base.HScan runs after this form's handling on every scan, whether or not
                // anything was read.
                base.HScan();
            }
            catch (Exception ex)
            {
                Log.WriteLog("整票称重扫描" + ex.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// An empty number only sounds from the box, and gives a message from the button.
        /// </summary>
        private void MakeWayBill(string ctrolName)
        {
            if (string.IsNullOrEmpty(this.txtWayBillNo.Text.Trim()))
            {
                // Only the button gives a message; the Enter key and scan paths pass other names
                // and only beep.
                if (ctrolName == ValidCtrl.Ctrl.btnAdd.ToString())
                {
                    MessageBox.Show(Resources.OrderNoisNotEmpty, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtWayBillNo.Focus();
                }
                else
                {
                    SoundPlay.Play(tSoud.ScanWrong);
                }
                return;
            }
            this.AddWayBill(this.txtWayBillNo.Text.Trim());
        }

        private void AddWayBill(string orderNo)
        {
            if (!this.BillNoValidate(orderNo))
            {
                MessageBox.Show(Resources.OrderValidError, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.txtWayBillNo.Focus();
                this.txtWayBillNo.SelectAll();
                return;
            }

            // A number already in the list (this session or not yet uploaded) is refused.
            foreach (ListViewItem item in this.listView1.Items)
            {
                // The match is an exact, case-sensitive comparison of the trimmed number with each
                // row's first column.
                if (item.Text == orderNo)
                {
                    string error = string.Format("{0}: [{1}]", Resources.OrderNoExist, orderNo);
                    MessageBox.Show(error, Resources.TipRepeat, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtWayBillNo.Focus();
                    this.txtWayBillNo.SelectAll();
                    return;
                }
            }

            // An empty weight is saved as 0; text that is not a number or is below zero stops the
            // save and returns focus to the weight box.
            decimal weight = 0.0m;
            string tweight = this.txtWeight.Text.Trim();
            if (!string.IsNullOrEmpty(tweight))
            {
                try
                {
                    // decimal.Parse uses the current culture; e.g. "12.5" parses to 12.5, while
                    // "abc" throws and lands in the catch.
                    weight = decimal.Parse(tweight);
                }
                catch (Exception)
                {
                    MessageBox.Show("重量 输入有误!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtWeight.Focus();
                    return;
                }
                // e.g. -1 is refused, while 0 is accepted and shows as blank in the list.
                if (weight < 0)
                {
                    MessageBox.Show("重量 应不小于0!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtWeight.Focus();
                    return;
                }
            }

            tWayBill bill = new tWayBill();
            bill.BillOper = GlobalParam.TUser.sUserID;
            bill.FuncType = tWayBill.Fuction.WholeWeight;
            bill.OrderNo = orderNo;
            bill.ProTypeId = string.Empty;
            bill.OperateDate = DateTime.Now;
            bill.IsUped = 0;
            bill.ReasonID = string.Empty;
            bill.StationID = string.Empty;
            bill.TrafficID = string.Empty;
            bill.SellerID = string.Empty;
            // Car and shift are not required; either may be saved empty.
            bill.CarID = this.txtCarID.Text.Trim();
            bill.Weight = weight;
            // ClassID takes the code box text while the row below shows txtPositionName;
            // LoadWayBill later rebuilds that name from ClassID.
            bill.ClassID = this.txtPosition.Text.Trim();
            Seller.Instance.WholeWeight(bill);

            // Insert at index 0 puts the newest record first, unlike the load order.
            this.listView1.Items.Insert(0, this.MakeItem(bill.OrderNo, bill.CarID, bill.Weight, this.txtPositionName.Text));
            SoundPlay.Play(tSoud.ScanRight);
            this.ResetSum();

            // Car, shift and weight stay for the next number (a scale keeps sending readings).
            this.txtWayBillNo.Text = string.Empty;
            // Focus returns to the waybill box, ready for the next number.
            this.txtWayBillNo.Focus();
        }

        /// <summary>
        /// Waybill numbers (Normal) and customer numbers (Other) are weighed; others are refused.
        /// </summary>
        private bool BillNoValidate(string billNo)
        {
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
            // Counts every row, including those loaded at start.
            this.lblSum.Text = string.Format(Resources.Scanned, this.listView1.Items.Count);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label5;
        private ZenbeNia.Ord.Control.TextboxEx txtPosition;
        private ZenbeNia.Ord.Control.TextboxEx txtPositionName;
        private System.Windows.Forms.Label label2;
        private ZenbeNia.Ord.Control.TextboxEx txtCarID;
        private System.Windows.Forms.Label label4;
        private ZenbeNia.Ord.Control.TextboxEx txtWeight;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.CheckBox chkWeight;
        private System.Windows.Forms.Label label3;
        private ZenbeNia.Ord.Control.TextboxEx txtWayBillNo;
        private ZenbeNia.Ord.Control.ButtonEx btnAdd;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Label lblSum;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// txtWeight uses InputType.Decimal, txtPositionName is read-only with no tab stop, and the
        /// shift box's TextChanged, KeyPress and LostFocus handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWholeweight));
            this.label5 = new System.Windows.Forms.Label();
            this.txtPosition = new ZenbeNia.Ord.Control.TextboxEx();
            this.txtPositionName = new ZenbeNia.Ord.Control.TextboxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCarID = new ZenbeNia.Ord.Control.TextboxEx();
            this.label4 = new System.Windows.Forms.Label();
            this.txtWeight = new ZenbeNia.Ord.Control.TextboxEx();
            this.lblUnit = new System.Windows.Forms.Label();
            this.chkWeight = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtWayBillNo = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnAdd = new ZenbeNia.Ord.Control.ButtonEx();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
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
            this.panMain.Controls.Add(this.chkWeight);
            this.panMain.Controls.Add(this.lblUnit);
            this.panMain.Controls.Add(this.txtWeight);
            this.panMain.Controls.Add(this.label4);
            this.panMain.Controls.Add(this.txtCarID);
            this.panMain.Controls.Add(this.label2);
            this.panMain.Controls.Add(this.txtPositionName);
            this.panMain.Controls.Add(this.txtPosition);
            this.panMain.Controls.Add(this.label5);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtPosition
            // 
            this.txtPosition.CanSelectedAll = true;
            this.txtPosition.F2NotTab = false;
            resources.ApplyResources(this.txtPosition, "txtPosition");
            this.txtPosition.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtPosition.InputXinhao = true;
            this.txtPosition.LineBorder = true;
            this.txtPosition.Name = "txtPosition";
            this.txtPosition.Value = null;
            this.txtPosition.XinhaotoChar = "";
            this.txtPosition.TextChanged += new System.EventHandler(this.txtPosition_TextChanged);
            this.txtPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPosition_KeyPress);
            this.txtPosition.LostFocus += new System.EventHandler(this.txtPosition_LostFocus);
            // 
            // txtPositionName
            // 
            this.txtPositionName.CanSelectedAll = true;
            this.txtPositionName.F2NotTab = false;
            resources.ApplyResources(this.txtPositionName, "txtPositionName");
            this.txtPositionName.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtPositionName.InputXinhao = true;
            this.txtPositionName.LineBorder = true;
            this.txtPositionName.Name = "txtPositionName";
            this.txtPositionName.ReadOnly = true;
            this.txtPositionName.TabStop = false;
            this.txtPositionName.Value = null;
            this.txtPositionName.XinhaotoChar = "";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtCarID
            // 
            this.txtCarID.CanSelectedAll = true;
            this.txtCarID.F2NotTab = false;
            resources.ApplyResources(this.txtCarID, "txtCarID");
            this.txtCarID.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtCarID.InputXinhao = true;
            this.txtCarID.LineBorder = true;
            this.txtCarID.Name = "txtCarID";
            this.txtCarID.Value = null;
            this.txtCarID.XinhaotoChar = "";
            this.txtCarID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCarID_KeyPress);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtWeight
            // 
            this.txtWeight.CanSelectedAll = true;
            this.txtWeight.F2NotTab = false;
            resources.ApplyResources(this.txtWeight, "txtWeight");
            this.txtWeight.InputType = ZenbeNia.Ord.Control.InputType.Decimal;
            this.txtWeight.InputXinhao = true;
            this.txtWeight.LineBorder = true;
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Value = null;
            this.txtWeight.XinhaotoChar = "";
            this.txtWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWeight_KeyPress);
            // 
            // lblUnit
            // 
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            // 
            // chkWeight
            // 
            resources.ApplyResources(this.chkWeight, "chkWeight");
            this.chkWeight.Name = "chkWeight";
            this.chkWeight.CheckStateChanged += new System.EventHandler(this.chkWeight_CheckStateChanged);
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
            this.listView1.Columns.Add(this.columnHeader3);
            this.listView1.Columns.Add(this.columnHeader4);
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
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // lblSum
            // 
            resources.ApplyResources(this.lblSum, "lblSum");
            this.lblSum.Name = "lblSum";
            // 
            // FrmWholeweight
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmWholeweight";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
