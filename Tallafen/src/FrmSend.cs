/*
 * Records outbound waybills on a scanner form. The user sets txtPosition, a confirmed next station
 * and an optional car ID and weight, then scans or types order numbers. Each number goes through
 * MakeWayBill: WayBillValidate, then AddWayBill, which checks the number format and weight.
 * AddWayBill then either saves a new Send record through NetStation.Instance or, after a prompt,
 * overwrites the saved one. The result is shown at the top of listView1, and WayBillList is kept
 * in the same order. While chkWeight is checked, readings from the shared Blue.blueTooth scale
 * fill txtWeight. Enter and LostFocus handlers move focus through the fields and look up the typed
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tallafen.Bll;
using Tallafen.Entity;
using ZenbeNia.Device.Wireless;
using Tallafen.Bll.BlueToothScale;
using ZenbeNia.Ord.Utility;
using ZenbeNia.Ord.Control;

namespace Tallafen
{
    public partial class FrmSend :ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Used for QueryStation in SelectStation and in the overwrite prompt; every other lookup
        /// and save goes straight through NetStation.Instance.
        /// </summary>
        Tallafen.Bll.Station.AbsStation station = Tallafen.Bll.Station.NetStation.Instance;
        IList<tTraffic> TrafficList = new List<tTraffic>();
        /// <summary>
        /// Parallel to listView1.Items: both get inserts at index 0 and removals at the same index,
        /// so an index found in the list view is valid here only while the two stay in step.
        /// </summary>
        IList<tWayBill> WayBillList = new List<tWayBill>();
        /// <summary>
        /// Buffer for scales whose BlueEntType is XCAR. A chunk containing "wn" is stored here and
        /// the next chunk is appended to it before parsing.
        /// </summary>
        private string wnstr = string.Empty;

        /// <summary>
        /// txtNextStaID.Value is the confirmed next-station code, and empty means none is
        /// confirmed. WayBillValidate refuses to add anything until it is set.
        /// </summary>
        public FrmSend()
        {
            ZenbeNia.Log.WriteLog("solvira:3");
            InitializeComponent();
            ZenbeNia.Log.WriteLog("solvira:4");
            this.txtNextStaID.Value = string.Empty;
                Blue.blueTooth.ShowControl(this);
            ZenbeNia.Log.WriteLog("solvira:5");
            // Blue.blueTooth is shared, so these handlers must be removed in OnClosed; otherwise
            // the closed form would still receive scale events.
            Blue.blueTooth.DataReceived += new GetDateHandler(blueTooth_DataReceived);
            ZenbeNia.Log.WriteLog("solvira:6");
            Blue.blueTooth.Disconnect += new System.IO.Ports.SerialPinChangedEventHandler(blueTooth_Disconnected);
        }


        protected override void OnLoad(EventArgs e)
        {
            // The scanner must be initialized before HScan calls StartScan; OnClosed undoes this.
            ZenbeNia.Device.Scan.Scanner.Initilize();
            ZenbeNia.Log.WriteLog("solvira:7");
            // txtPosition is the first field in the Enter-key chain: position, then next station,
            // then waybill number.
            this.txtPosition.Focus();
            base.OnLoad(e);
        }

        protected override void OnClosed(System.EventArgs e)
        {
          
                ZenbeNia.Device.Scan.Scanner.Deinitilize();
           
          // Removing with a new delegate instance works because C# delegate equality compares
          // target and method, not the instance.
          Blue.blueTooth.DataReceived -= new GetDateHandler(blueTooth_DataReceived);
                 Blue.blueTooth.Disconnect -= new System.IO.Ports.SerialPinChangedEventHandler(blueTooth_Disconnected);
            
            base.OnClosed(e);
        }
        /// <summary>
        /// 蓝牙断开处理方法
        /// </summary>
        private void BlueToothDisconMethod()
        {
            // Unchecking raises chkWeight_CheckStateChanged, whose else branch clears txtWeight,
            // so a stale reading cannot be saved.
            this.chkWeight.Checked = false;
            MessageBox.Show("蓝牙设备已断开连接!请10秒后在电子称附近重新连接!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);

        }

        /// <summary>
        /// 蓝牙断开
        /// </summary>
        void blueTooth_Disconnected(object sender, System.IO.Ports.SerialPinChangedEventArgs e)
        {
            ZenbeNia.Log.WriteLog("solvira:11");
            // Invoke runs the checkbox change and message box on the form's own thread, whatever
            // thread raised Disconnect. The caller waits until the message box is closed.
            this.Invoke(new Action(this.BlueToothDisconMethod));
            ZenbeNia.Log.WriteLog("solvira:12");
        }

        /// <summary>
        /// 蓝牙获取数据事件
        /// </summary>
        /// <param name="isSuccess"></param>
        /// <param name="msg"></param>
        void blueTooth_DataReceived(bool isSuccess, string msg)
        {
            try
            {
                if (isSuccess)
                {
                    ZenbeNia.Log.WriteLog("solvira:9");
                    // Readings are dropped while weighing is off, so the scale cannot overwrite a
                    // weight typed by hand.
                    if (this.chkWeight.Checked)
                    {
                        string s = msg;
                        // Two-part XCAR read, e.g. chunk A containing "wn" is stored and the
                        // method returns. Chunk B then yields A+B for parsing, and the buffer is
                        // emptied. A chunk without "wn" arriving while the buffer is empty is
                        // parsed on its own.
                        if (ZenbeNia.Ord.Utility.ConfigLogic.Instance.GetParams<ConfigParam>().BlueEntType == "XCAR")
                        {
                            if (msg.IndexOf("wn") > -1)
                            {
                                wnstr = msg;
                                return;
                            }
                            else
                            {
                                wnstr += msg;
                                s = wnstr;
                                wnstr = string.Empty;
                            }
                        }

                        // Only the first element returned by FormatString is used. An empty
                        // result, or one equal to the current text, leaves txtWeight untouched.
                        s = BlueTooth.FormatString(s)[0];
                        if (!string.IsNullOrEmpty(s) && s != this.txtWeight.Text.Trim())
                        {
                            this.txtWeight.Text = s;
                        }


                    }
                }
                else
                {
                    MessageBox.Show("蓝牙数据接收失败!\n" + msg, "失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (System.Exception ex)
            {
                // Any parsing or UI error is only logged, so one bad reading does not stop later
                // ones.
                ZenbeNia.Log.WriteLog("称重" + ex.Message);
            }
            ZenbeNia.Log.WriteLog("solvira:10");

        }
        /// <summary>
        /// 是否称重
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkWeight_CheckStateChanged(object sender, EventArgs e)
        {

            try
            {

                if (this.chkWeight.Checked)
                {

                    // Opening is tried only when the port is not already open. Checking the box
                    // again while connected does nothing more.
                    if (!Blue.blueTooth.IsOpend)
                    {
                        try
                        {
                            AsyncExecute.Show("连接蓝牙", "蓝牙连接中...", new AsyncRunHandler((exe) =>
                            {
                                Blue.blueTooth.Open();
                            }), () =>
                            {
                            }, false, true);

                        }
                        catch (System.IO.IOException ex)
                        {
                            MessageBox.Show("蓝牙模块打开失败!\r\n" + ex.Message, "蓝牙", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // IsOpend is read again after Show returns. If the port is still closed,
                        // the box is unchecked, which re-enters this handler through the else
                        // branch and clears txtWeight.
                        if (!Blue.blueTooth.IsOpend)
                        {
                            this.chkWeight.Checked = false;
                        }
                    }

                }
                else
                {
                    this.txtWeight.Text = string.Empty;
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The enum name string must match a case label in WayBillValidate; here "btnAdd"
                // selects the branch that shows a message box for an empty number.
                MakeWayBill(ValidCtrl.Ctrl.btnAdd.ToString());
            }
            catch (Exception)
            {
                ZenbeNia.Log.WriteLog("添加发件单");
                MessageBox.Show(Tallafen.Properties.Resources.OrderAddError, Tallafen.Properties.Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A scan result goes only to the focused field. In txtWayBillNo it is added at once, and
        /// in txtCarID focus moves on to weight. With focus anywhere else, the result is discarded.
        /// </summary>
        protected override void HScan()
        {
            try
            {
                string result = ZenbeNia.Device.Scan.Scanner.StartScan();
                if (!string.IsNullOrEmpty(result))
                {
                    if (this.txtWayBillNo.Focused)
                    {
                        this.txtWayBillNo.Text = result;
                        // Passes "HScan", which skips the empty check in WayBillValidate because
                        // the result was already tested for empty above.
                        MakeWayBill(ValidCtrl.Ctrl.HScan.ToString());
                    }
                    else if (this.txtCarID.Focused)
                    {
                        this.txtCarID.Text = result;
                        this.txtWeight.Focus();
                    }
                }
                // The base handler runs only after a scan that threw no exception.
                base.HScan();
            }
            catch (Exception)
            {
                ZenbeNia.Log.WriteLog("网点发件扫描");
                MessageBox.Show(Tallafen.Properties.Resources.OrderAddError, Tallafen.Properties.Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validation covers the next station and empty input. The number format and weight are
        /// checked later, inside AddWayBill.
        /// </summary>
        private void MakeWayBill(string ctrolName)
        {
            if (!WayBillValidate(ctrolName))
            {
                return;
            }
            this.AddWayBill(this.txtWayBillNo.Text.Trim());
        }

        private void AddWayBill(string orderNo)
        {
            // Only OrderType Normal, Other and Next pass. Any other result keeps the text selected
            // for correction.
            if (!this.BillNoValidate(orderNo))
            {
                MessageBox.Show(Tallafen.Properties.Resources.OrderValidError, Tallafen.Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.txtWayBillNo.Focus();
                this.txtWayBillNo.SelectAll();
                return;
            }

            // An empty weight is allowed and saved as 0. For example, "-1" is rejected by the sign
            // check, and "abc" makes decimal.Parse throw, which leads to the input-error message.
            // Both return before anything is saved.
            string tweight = this.txtWeight.Text.Trim();
            decimal weight;
            if (!string.IsNullOrEmpty(tweight))
            {
                try
                {
                    weight = decimal.Parse(tweight);
                    if (weight < 0)
                    {
                        MessageBox.Show("重量 应不小于0!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.txtWeight.Focus();
                        return;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("重量 输入有误!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtWeight.Focus();
                    return;
                }
            }

            // No Send record exists for this number yet, so a new one is built. Otherwise the
            // saved record is shown for overwrite.
            if (!Tallafen.Bll.Station.NetStation.Instance.IsWayBillSaved(orderNo, tWayBill.Fuction.Send))
            {
                tWayBill netSendWayBill = new tWayBill();
                netSendWayBill.BillOper = GlobalParam.TUser.sUserID;
                netSendWayBill.FuncType = tWayBill.Fuction.Send;
                netSendWayBill.OrderNo = orderNo;
                netSendWayBill.ProTypeId = string.Empty;
                netSendWayBill.OperateDate = DateTime.Now;
                netSendWayBill.IsUped = 0;
                netSendWayBill.ReasonID = string.Empty;
                netSendWayBill.StationID = this.txtNextStaID.Text;
                netSendWayBill.ScanStationID = GlobalParam.TUser.sStationID;
                netSendWayBill.SellerID = string.Empty;
                netSendWayBill.TrafficID = string.Empty;
                // The weight text is converted again here. The parse above only served as
                // validation.
                netSendWayBill.Weight = string.IsNullOrEmpty(this.txtWeight.Text.Trim()) ? 0.0m : System.Convert.ToDecimal(this.txtWeight.Text.Trim());
                netSendWayBill.ClassID = this.txtPosition.Text.Trim();
                netSendWayBill.CarID = this.txtCarID.Text.Trim();
                Tallafen.Bll.Station.NetStation.Instance.Send(netSendWayBill);

                // The new record and its row both go to index 0 to keep WayBillList and listView1
                // aligned.
                this.WayBillList.Insert(0, netSendWayBill);
                // A zero weight is shown as a blank cell rather than 0.
                string weightstr = (netSendWayBill.Weight > 0) ? netSendWayBill.Weight.ToString() : string.Empty;
                string[] lvItemContent ={
				netSendWayBill.OrderNo,
				this.txtNextStaName.Text,
				weightstr,
                this.txtPositionName.Text,
                this.txtCarID.Text};
                ListViewItem lvItem = new ListViewItem(lvItemContent);
                this.listView1.Items.Insert(0, lvItem);

                // With cbxTogether checked, a Recive record is also created if none exists. It
                // reuses netSendWayBill after Send with weight 0 and an empty station. That object
                // is the same instance already stored in WayBillList, so the list entry sees these
                // values too.
                if (this.cbxTogether.Checked)
                {
                    if (!Tallafen.Bll.Station.NetStation.Instance.IsWayBillSaved(orderNo, tWayBill.Fuction.Recive))
                    {
                        netSendWayBill.Weight = 0.0m;
                        netSendWayBill.StationID = string.Empty;
                        Tallafen.Bll.Station.NetStation.Instance.CreateComeIn(netSendWayBill);
                    }
                }

                ZenbeNia.Device.SoundPlay.Play(tSoud.ScanRight);


                this.ResetSum();
            }
            else
            {
                //修改，并提示
                tWayBill savedWayBill = Tallafen.Bll.Station.NetStation.Instance.QueryWayBill(orderNo, tWayBill.Fuction.Send);
                // A saved record with no station takes the current one, so the prompt's old and
                // new station then read the same.
                if (string.IsNullOrEmpty(savedWayBill.StationID))
                {
                    savedWayBill.StationID = this.txtNextStaID.Text;
                }

                string old_stationname = this.station.QueryStation(savedWayBill.StationID);

                // Placeholders are {0} order number, {1} the saved station name and {2} the
                // station now chosen.
                string msg = Tallafen.Properties.Resources.OrderNo + ":'{0}' \r\n " + Tallafen.Properties.Resources.NetstationNext + ":'{1}' (" + Tallafen.Properties.Resources.RecordOld + ")\r\n " + Tallafen.Properties.Resources.NetstationNext + ":'{2}'(" + Tallafen.Properties.Resources.RecordNew + ")\r\n" + Tallafen.Properties.Resources.AskOverwrite;
                string t = string.Format(msg, orderNo, old_stationname, this.txtNextStaName.Text);

                if (MessageBox.Show(t, Tallafen.Properties.Resources.TipRepeat, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    int indexinlist = -1;
                    // The loop does not stop at a match, so a number listed twice yields the index
                    // of its last row.
                    foreach (ListViewItem item in listView1.Items)
                    {
                        if (item.Text == orderNo)
                        {
                            indexinlist = listView1.Items.IndexOf(item);
                        }
                    }

                    savedWayBill.OperateDate = DateTime.Now;
                    savedWayBill.BillOper = GlobalParam.TUser.sUserID;
                    savedWayBill.ScanStationID = GlobalParam.TUser.sStationID;
                    savedWayBill.OrderNo = orderNo;
                    savedWayBill.ClassID = this.txtPosition.Text.Trim();
                    savedWayBill.CarID = this.txtCarID.Text.Trim();
                    savedWayBill.StationID = this.txtNextStaID.Text;
                    savedWayBill.FuncType = tWayBill.Fuction.Send;
                    savedWayBill.Weight = string.IsNullOrEmpty(this.txtWeight.Text.Trim()) ? 0.0m : System.Convert.ToDecimal(this.txtWeight.Text.Trim());

                    Tallafen.Bll.Station.NetStation.Instance.UpdateWayBill(savedWayBill);


                    string weightstr = (savedWayBill.Weight > 0) ? savedWayBill.Weight.ToString() : string.Empty;
                    // The rebuilt row has the same five columns as the row added for a new record.
                    string[] lvItemContent ={
				orderNo,
				this.txtNextStaName.Text,
				weightstr,
                this.txtPositionName.Text,
                this.txtCarID.Text
				};
                    ListViewItem lvItem = new ListViewItem(lvItemContent);
                    // The old row and its WayBillList entry are removed at the same index. The
                    // updated record then goes to the top of both.
                    if (indexinlist >= 0)
                    {
                        listView1.Items.RemoveAt(indexinlist);
                        this.WayBillList.RemoveAt(indexinlist);
                    }
                    listView1.Items.Insert(0, lvItem);
                    this.WayBillList.Insert(0, savedWayBill);

                    ZenbeNia.Device.SoundPlay.Play(tSoud.ScanRight);
                }

                // Runs whether or not the overwrite was accepted, so txtWeight is cleared either
                // way.
                this.ResetSum();
            }

            // Every path reaching here clears the number and refocuses it for the next scan. The
            // early returns above keep the text for correction.
            this.txtWayBillNo.Text = string.Empty;
            this.txtWayBillNo.Focus();
        }

        /// <summary>
        /// The count comes from listView1, so an overwrite that moves a row does not raise it. The
        /// weight is cleared so each order needs its own weight or a fresh scale reading.
        /// </summary>
        private void ResetSum()
        {
            this.lblSum.Text = string.Format(Tallafen.Properties.Resources.Scanned, listView1.Items.Count);
            this.txtWeight.Text = string.Empty;
        }

        protected override void OnActivated(EventArgs e)
        {
            ZenbeNia.Log.WriteLog("solvira:8");
            // The shared login window's title is set again on every activation, not only on first
            // load.
            Program.Login.SetTitle(Tallafen.Properties.Resources.ScanSend);
            base.OnActivated(e);
        }

        /// <summary>
        /// Any edit cancels the confirmed code and its name. Code that sets both Text and Value
        /// must set Text first, or this handler wipes the Value just set.
        /// </summary>
        private void txtNextStaId_TextChanged(object sender, EventArgs e)
        {
            this.txtNextStaName.Text = string.Empty;
            this.txtNextStaID.Value = string.Empty;
        }

        protected override void HExit()
        {
            try
            {
                // If Close throws, the error is logged and Close is tried once more.
                this.Close();
            }
            catch
            {
                ZenbeNia.Log.WriteLog("网点发件退出");
                this.Close();
            }
        }

        /// <summary>
        /// Does nothing when a code is already confirmed. Otherwise Value receives the QueryStation
        /// result for the typed text, and the name box shows that same result.
        /// </summary>
        private void SelectStation()
        {
            if (string.IsNullOrEmpty(this.txtNextStaID.Value))
            {
                this.txtNextStaID.Value = this.station.QueryStation(this.txtNextStaID.Text.Trim());
                // Text typed but nothing found: the name box shows the not-found resource text and
                // Value stays empty.
                if (string.IsNullOrEmpty(this.txtNextStaID.Value) && !string.IsNullOrEmpty(this.txtNextStaID.Text.Trim()))
                {
                    this.txtNextStaName.Text = Tallafen.Properties.Resources.NetstationNotExist;
                    return;
                }
                if (string.IsNullOrEmpty(this.txtNextStaID.Value) && string.IsNullOrEmpty(this.txtNextStaID.Text.Trim()))
                {
                    return;
                }
                this.txtNextStaName.Text = txtNextStaID.Value;
            }
        }

        private void txtNextStaID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter only moves focus; the lookup happens in txtNextStaID_LostFocus as focus
            // leaves.
            if (e.KeyChar == '\r')
            {
                this.txtWayBillNo.Focus();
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
            catch (Exception)
            {
                ZenbeNia.Log.WriteLog("添加发件单");
                MessageBox.Show(Tallafen.Properties.Resources.OrderAddError, Tallafen.Properties.Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void HJinHao()
        {
            ZenbeNia.Ord.Utility.InputMethod.SwitchInput(null);
            base.HJinHao();
        }

        /// <summary>
        /// This is the usual way a typed station code gets confirmed. On a match, the typed text
        /// becomes Value and focus jumps to the waybill number.
        /// </summary>
        private void txtNextStaID_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtNextStaID.Text))
                {
                    this.txtNextStaName.Text = string.Empty;
                    this.txtNextStaID.Value = string.Empty;
                }
                else
                {
                    string stationName = Tallafen.Bll.Station.NetStation.Instance.QueryStation(this.txtNextStaID.Text);
                    if (string.IsNullOrEmpty(stationName))
                    {
                        // A failed lookup empties the code and keeps focus here, so Value stays
                        // empty and adding stays blocked.
                        this.txtNextStaName.Text = "不存在!";
                        this.txtNextStaID.Text = string.Empty;
                        this.txtNextStaID.Focus();
                    }
                    else
                    {
                        this.txtNextStaName.Text = stationName;
                        // Setting Value does not change Text, so txtNextStaId_TextChanged does not
                        // clear it again.
                        this.txtNextStaID.Value = this.txtNextStaID.Text;
                        this.txtWayBillNo.Focus();
                    }

                }

            }
            catch (Exception ex)
            {
                ZenbeNia.Log.WriteLog(ex.Message);
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // The picker lists LoadStation data. Key is the station code and Value the display
                // name.
                Tallafen.FrmQuery.FrmFilter frmFilter = new Tallafen.FrmQuery.FrmFilter("下一站查询");
                frmFilter.DataSource = Tallafen.Bll.BaseData.BaseDataLoader.Instance.LoadStation;

                if (frmFilter.ShowDialog() == DialogResult.OK)
                {
                    // Text is set before Value because the TextChanged handler clears Value.
                    this.txtNextStaID.Text = frmFilter.Key;
                    this.txtNextStaID.Value = frmFilter.Key;
                    this.txtNextStaName.Text = frmFilter.Value;
                    this.txtWayBillNo.Focus();
                }
                // Close is called whatever result the dialog returned.
                frmFilter.Close();
            }
            catch (Exception ex)
            {
                ZenbeNia.Log.WriteLog(ex.Message);
            }
        }

        private bool BillNoValidate(string billNo)
        {
            OrderType type = OrderValidate.Validate(billNo);
            switch (type)
            {
                case OrderType.Normal:
                    return true;

                case OrderType.Other:
                    return true;

                case OrderType.Next:
                    return true;

                default:
                    return false;
            }
        }

        private bool WayBillValidate(string controlName)
        {
            // Checked first for every caller, so a missing next station blocks adding even for a
            // scanned number.
            if (string.IsNullOrEmpty(this.txtNextStaID.Value))
            {
                MessageBox.Show("请选择下一站!", Tallafen.Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.txtNextStaID.Focus();
                return false;
            }

            switch (controlName)
            {
                // Pressing Enter on an empty box only plays the error sound, with no message box.
                case "txtWayBillNo":
                    if (string.IsNullOrEmpty(this.txtWayBillNo.Text))
                    {
                        ZenbeNia.Device.SoundPlay.Play(tSoud.ScanWrong);
                        return false;
                    }
                    break;

                case "btnAdd":
                    if (string.IsNullOrEmpty(this.txtWayBillNo.Text))
                    {
                        MessageBox.Show(Tallafen.Properties.Resources.OrderNoisNotEmpty, Tallafen.Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.txtWayBillNo.Focus();
                        return false;
                    }
                    break;

                // No empty check is needed because HScan passes only non-empty scan results.
                // Unknown names also fall through to true.
                case "HScan":
                    break;
            }
            return true;
        }

        private void txtWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {

                // Enter in the weight box returns focus to the waybill number for the next entry.
                this.txtWayBillNo.Focus();
            }
        }

        private void btnPositionQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // Same picker pattern as btnQuery_Click, but with LoadClass data; Key goes to
                // txtPosition and Value to its name box.
                Tallafen.FrmQuery.FrmFilter frmFilter = new Tallafen.FrmQuery.FrmFilter("班次查询");
                frmFilter.DataSource = Tallafen.Bll.BaseData.BaseDataLoader.Instance.LoadClass;

                if (frmFilter.ShowDialog() == DialogResult.OK)
                {
                    this.txtPosition.Text = frmFilter.Key;
                    this.txtPosition.Value = frmFilter.Key;
                    this.txtPositionName.Text = frmFilter.Value;
                    this.txtWayBillNo.Focus();
                }
                frmFilter.Close();
            }
            catch (Exception ex)
            {
                ZenbeNia.Log.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// Only the shown name is cleared. txtPosition.Value is kept, and AddWayBill saves
        /// txtPosition.Text as ClassID anyway.
        /// </summary>
        private void txtPosition_TextChanged(object sender, EventArgs e)
        {
            if (this.txtPositionName.Text.Length > 0)
            {
                this.txtPositionName.Text = string.Empty;
            }
        }

        private void txtPosition_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.txtNextStaID.Focus();
            }
        }

        private void txtPosition_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtPosition.Text))
                {
                    this.txtPositionName.Text = string.Empty;
                    this.txtPosition.Value = string.Empty;
                }
                else
                {
                    // The text is looked up with QueryClass. An empty result is treated as not
                    // found, and the text is cleared so the user must enter a valid one.
                    string val = Tallafen.Bll.Station.NetStation.Instance.QueryClass(this.txtPosition.Text);
                    if (string.IsNullOrEmpty(val))
                    {
                        this.txtPositionName.Text = "不存在!";
                        this.txtPosition.Text = string.Empty;
                        this.txtPosition.Focus();
                    }
                    else
                    {
                                              
                        this.txtPositionName.Text = val;
                        this.txtPosition.Value = this.txtPosition.Text;
                        // A valid position moves focus on to the next-station field, as in the
                        // Enter-key chain.
                        this.txtNextStaID.Focus();
                    }
                }

            }
            catch (Exception ex)
            {
                ZenbeNia.Log.WriteLog(ex.Message);
            }
        }

        private void txtCarID_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // After a car ID, Enter goes to weight; weight's Enter then goes to the waybill
            // number.
            if (e.KeyChar == '\r')
            {
                this.txtWeight.Focus();
            }
        }
    }
}
