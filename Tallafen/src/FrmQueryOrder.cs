/*
 * Looks up the trace of one waybill number, typed or scanned by the operator, and shows it in a
 * read-only box. Pressing Enter in the number box, clicking the query button and a non-empty scan
 * all go through btnQry_Click, which wraps QueryWayBill and reports any exception. QueryWayBill
 * accepts only numbers that OrderValidate classes as main or child. It runs WaybillQuery.Progress
 * under AsyncExecute with progress messages, then shows the result or a fallback text. The scanner
 * is initialized on load and deinitialized on close.
 */
using System;
using System.Windows.Forms;
using ZenbeNia.Ord.Control;
using ZenbeNia.Device;
using ZenbeNia.Device.Scan;
using Tallafen.Bll;
using Tallafen.Bll.OnLine;
using Tallafen.Bll.Goods;

namespace Tallafen
{
    public partial class FrmQueryOrder : ZenbeNia.Ord.Control.View
    {
        public FrmQueryOrder()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Paired with Deinitilize in OnClosed.
            Scanner.Initilize();

            txtWayBillNo.Focus();

            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Scanner.Deinitilize();
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(global::Tallafen.Properties.Resources.QueryOrder);

            base.OnActivated(e);
        }

        #region BEGIN_<条码输入

        private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter starts a query; every other key goes into the text box as usual.
            if (e.KeyChar == '\r')
            {
                btnQry_Click(sender, null);
            }
        }

        /// <summary>
        /// 查询运单
        /// </summary>
        private void QueryWayBill(string wayBillNo)
        {
            // The resource names are used as they stand: the title comes from QueryOrder and the
            // message from Querying.
            string title = global::Tallafen.Properties.Resources.QueryOrder;
            string msg = global::Tallafen.Properties.Resources.Querying;

            // Stays empty when the number fails validation, so after the error box the trace box
            // shows the No resource.
            string result = string.Empty;

            if (CheckWayBillNo(wayBillNo))
            {
                AsyncExecute.Show(title, msg, delegate(AsyncExecute exe)
                {
                    // Progress gets exe.SetMessage as a callback for the progress text; its return
                    // value reaches result through the closure.
                    result = WaybillQuery.Progress(wayBillNo, exe.SetMessage);
                }, null, true, true);
            }



            // A null or empty result is shown as the No resource, never as a blank box.
            if (!string.IsNullOrEmpty(result))
            {
                txtTrace.Text = result;
            }
            else
            {
                txtTrace.Text = global::Tallafen.Properties.Resources.No;
            }
        }

        private void btnQry_Click(object sender, EventArgs e)
        {
            try
            {
                QueryWayBill(txtWayBillNo.Text);
            }
            catch (Exception ex)
            {
                // Errors from validation, from the query or from showing the result end up here;
                // the user sees the message, and it is also written to the log.
                MessageBox.Show("查询有误！" + ex.Message, "查询", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ZenbeNia.Log.WriteLog("查询有误" + ex.Message);
            }
        }

        #endregion END_<条码输入

        #region BEGIN_<扫  描

        protected override void HScan()
        {
            // An empty scan leaves the box empty and skips the query.
            this.txtWayBillNo.Text = Scanner.StartScan();

            //扫描运单加载
            if (!string.IsNullOrEmpty(this.txtWayBillNo.Text))
            {
                btnQry_Click(this, null);
            }

            base.HScan();
        }

        #endregion END_<扫  描

        #region <验证单号是否合法

        /// <summary>
        /// 单号不合法返回假，否则返回真
        /// </summary>
        private bool CheckWayBillNo(string wayBillNo)
        {
            if (!BillNoValidate(wayBillNo))
            {
                // An invalid number gets an error box and a false return, which skips the query.
                MessageBox.Show(Tallafen.Properties.Resources.MainChildOnly, Tallafen.Properties.Resources.SysInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// 运单验证
        /// </summary>
        private bool BillNoValidate(string billNo)
        {
            // Only Main and Child pass; any other OrderType returned is rejected.
            switch (OrderValidate.Validate(billNo))
            {
                case  OrderType.Main:
                case OrderType.Child: return true;
                default: return false;
            }
        }

        #endregion
    }
}
