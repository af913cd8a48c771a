/*
 * Looks up waybills by scanned or typed order number, collects them in a list and deletes selected
 * ones through NetStation. All of this uses the single function type given to the constructor.
 * QueryWayBill fetches a bill for that function and turns away unknown or already listed numbers.
 * AddWayBill appends the bill to both the in-memory list and the list view. HDelete deletes the
 * focused row on the server, then removes it from both local lists at the same index. The scanner
 * is opened on load and released on close, and the window title follows the function type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Tallafen.Properties;
using ZenbeNia;
using ZenbeNia.Device.Scan;
using ZenbeNia.Ord.Utility;

namespace Tallafen
{
    /// <summary>
    /// 删除运单界面
    /// </summary>
    public partial class FrmDelWayBill : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Kept in step with listView1.Items: row i of the view shows element i here, and HDelete
        /// relies on this when it removes by index.
        /// </summary>
        private readonly IList<tWayBill> WayBillList = new List<tWayBill>();
        /// <summary>
        /// Function type passed to every NetStation query and delete, and also used for the title
        /// and the duplicate check.
        /// </summary>
        private readonly Entity.tWayBill.Fuction WayBillFunc;

        public FrmDelWayBill(tWayBill.Fuction func)
        {
            this.WayBillFunc = func;

            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The scanner is opened here and released in OnClosed, so StartScan in HScan is used
            // only between the two.
            Scanner.Initilize();
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Scanner.Deinitilize();
            base.OnClosed(e);
        }

        protected override void HScan()
        {
            try
            {
                this.txtWayBillNo.Focus();
                // The scanned text replaces anything typed; a blank or whitespace-only result
                // skips the query.
                this.txtWayBillNo.Text = Scanner.StartScan();
                if (!string.IsNullOrEmpty(this.txtWayBillNo.Text.Trim()))
                {
                    this.QueryWayBill();
                }
                base.HScan();
            }
            catch (Exception ex)
            {
                // Any exception from scanning or querying is logged without its details, and the
                // form stays open.
                Log.WriteLog("运单删除扫描");
            }
        }

        private void AddWayBill(tWayBill wayBill)
        {
            this.WayBillList.Add(wayBill);
            // Columns are order number, upload status (Uped when IsUped is above zero, otherwise
            // Upno) and operate date.
            ListViewItem item = new ListViewItem(new string[]{ wayBill.OrderNo, (wayBill.IsUped > 0) ? Resources.Uped : Resources.Upno, wayBill.OperateDate.ToString() });
            this.listView1.Items.Add(item);
            this.ResetSum();
            // Clearing and refocusing the box lets the next number be scanned or typed straight
            // away.
            this.txtWayBillNo.Text = string.Empty;
            this.txtWayBillNo.Focus();
        }

        private void ResetSum()
        {
            // Resources.Scanned is a format string whose first placeholder receives the current
            // row count.
            this.lblSum.Text = string.Format(Resources.Scanned, this.listView1.Items.Count);
        }

        protected override void OnActivated(EventArgs e)
        {
            switch (this.WayBillFunc)
            {
                case tWayBill.Fuction.DelComboardIn:
                    {
                        Program.Login.SetTitle(Resources.TDelComeIn);
                        break;
                    }
                case tWayBill.Fuction.DelGiveOut:
                    {
                        Program.Login.SetTitle(Resources.TDelGiveOut);
                        break;
                    }
                case tWayBill.Fuction.DelSendIn:
                    {
                        Program.Login.SetTitle(Resources.TDelSend);
                        break;
                    }
                case tWayBill.Fuction.DelSignIn:
                    {
                        Program.Login.SetTitle(Resources.TDelSignIn);
                        break;
                    }
                case tWayBill.Fuction.TransferPlace:
                    {
                        Program.Login.SetTitle(Resources.TDelWrong);
                        break;
                    }
                case tWayBill.Fuction.RecheckBag:
                    {
                        Program.Login.SetTitle(Resources.TDelBag);
                        break;
                    }
                // Function types without their own case fall back to the generic delete title.
                default:
                    Program.Login.SetTitle(Resources.TipDel);
                    break;
            }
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
                Log.WriteLog("单个运单删除");
                this.Close();
            }
        }

        private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter starts a lookup, and an empty box is ignored; other keys pass through
                // unchanged.
                if (e.KeyChar == '\r')
                {
                    if (string.IsNullOrEmpty(this.txtWayBillNo.Text))
                    {
                        return;
                    }
                    this.QueryWayBill();
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog("查询运单");
            }
        }

        protected override void HJinHao()
        {
            InputMethod.SwitchInput(null);
            base.HJinHao();
        }

        private void QueryWayBill()
        {
            tWayBill waybill = NetStation.Instance.QueryWayBill(this.txtWayBillNo.Text.Trim(), WayBillFunc);
            // A null result means the station found no bill for this number and function.
            if (object.Equals(waybill, null))
            {
                MessageBox.Show(Resources.Ordernoserach, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return;
            }
            else if (this.IsBillExsist(waybill.OrderNo) == false)
            {
                this.AddWayBill(waybill);
            }
            else
            {
                MessageBox.Show(Resources.Ordergeted, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        protected override void HDelete()
        {
            try
            {
                // At least one row must be selected, but the row acted on is FocusedItem.
                if (this.listView1.SelectedIndices.Count > 0)
                {
                    string question = string.Format(Resources.DelOrderNoAsk, this.listView1.FocusedItem.Text);
                    if (MessageBox.Show(question, Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        int idx = this.listView1.FocusedItem.Index;

                        string orderNo = this.listView1.FocusedItem.Text;
                        // The server deletion runs before the local rows are removed, so if it
                        // throws, the catch logs it and the row stays listed.
                        NetStation.Instance.DelWayBill(orderNo, WayBillFunc);

                        this.listView1.Items.RemoveAt(idx);
                        // The index matches the list-view row because AddWayBill appends to both
                        // lists together.
                        this.WayBillList.RemoveAt(idx);
                        this.ResetSum();
                        string deleted = string.Format(Resources.DeletedOrderNo, orderNo);
                        MessageBox.Show(deleted, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog("删除运单");
            }
            // Runs whether a row was deleted, the user declined or an error was caught.
            base.HDelete();
        }

        private void lblDel_Click(object sender, EventArgs e)
        {
            this.HDelete();
        }

        private bool IsBillExsist(string wayBillNo)
        {
            foreach (tWayBill current in this.WayBillList)
            {
                // A match needs both the same order number and a FuncType equal to this form's
                // function.
                if (current.OrderNo == wayBillNo && current.FuncType == this.WayBillFunc)
                {
                    return true;
                }
            }
            return false;
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                this.QueryWayBill();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one passes the exception itself to the log.
                Log.WriteLog("查询运单", ex);
            }
        }
    }
}
