/*
 * Records problem shipments one waybill at a time. A number comes from the scanner, from Enter in
 * the waybill box, or from the add button, and each path ends in btnAdd_Click and then AddWayBill.
 * AddWayBill checks the number's format, rejects numbers already saved as problems, builds a bill
 * carrying the chosen reason and remark, submits it, and shows it as a new list row. Problem
 * reasons are loaded once in DelayLoad and bound to the combo box. The scanner is started in
 * OnLoad and released in OnClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenbeNia;
using ZenbeNia.Device.Scan;
using Tallafen.Bll.BaseData;
using Tallafen.Bll;
using Tallafen.Entity;
using Tallafen.Properties;
using Tallafen.Bll.Station;
using ZenbeNia.Device;
using ZenbeNia.Ord.Utility;

namespace Tallafen
{
    /// <summary>
    /// 问题件录入
    /// </summary>
    public class FrmWrong : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Filled by BaseDataLoader and bound to cboProblem, so each item's ID becomes the ReasonID
        /// of a new bill.
        /// </summary>
        IList<tPackProblem> ProblemList = new List<tPackProblem>();
        /// <summary>
        /// Gets each bill only after NetStation.Instance.Problem returns without throwing.
        /// </summary>
        IList<tWayBill> WayBillList = new List<tWayBill>();

        public FrmWrong()
        {
            InitializeComponent();
           
        }
        /// <summary>
        /// HScan and the Enter key call this with null arguments, which it ignores; any exception
        /// from AddWayBill, including a failed submit, is logged and shown as an add error.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtWayBillNo.Text))
                {
                    SoundPlay.Play(tSoud.ScanWrong);
                    txtWayBillNo.Focus();
                    return;
                }
                AddWayBill(this.txtWayBillNo.Text.Trim());
                
            }
            catch (Exception ecp)
            {
                Log.WriteLog("添加问题件单" + ecp.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
          

        }
        /// <summary>
        /// 延后加载
        /// </summary>
        protected override void DelayLoad()
        {
            LoadProblem();
        }
        protected override void OnLoad(EventArgs e)
        {
            // The scanner is initialized before base.OnLoad; OnClosed later deinitializes it.
            Scanner.Initilize();
            base.OnLoad(e);
        }
        private void LoadProblem()
        {
            try
            {
                BaseDataLoader.Instance.LoadProblem(ProblemList);
               
                // After this binding, cboProblem.SelectedValue is the problem ID that AddWayBill
                // stores as the reason.
                this.cboProblem.DataSource = ProblemList;
                this.cboProblem.DisplayMember = "ProblemRemark";
                this.cboProblem.ValueMember = "ID";
                this.cboProblem.Refresh();
            }
            catch (Exception ep)
            {

                Log.WriteLog("问题件：加载快件问题" + ep.Message);
                MessageBox.Show(Tallafen.Properties.Resources.ReasonLoadError, Tallafen.Properties.Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
        private void ResetSum()
        {
            // The count is read from the list view rows, so it only counts bills added while this
            // form is open.
            this.lblSum.Text = string.Format(Resources.Scanned,this.listView1.Items.Count);

        }
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.ScanWrong);
            base.OnActivated(e);
        }
        protected override void HScan()
        {
            // A null or empty result means nothing was scanned, and the form is left unchanged.
            string orderNo = Scanner.StartScan(ScanType.Any);
            if (!string.IsNullOrEmpty(orderNo))
            {
                txtWayBillNo.Text = orderNo;
                btnAdd_Click(null, null);
            }
        }

        /// <summary>
        /// 添加问题录入运单
        /// </summary>
        /// <param name="orderNo"></param>
        private void AddWayBill(string orderNo)
        {

            //验证运单号格式
            if (!BillNoValidate(orderNo))
            {
                MessageBox.Show(Resources.OrderValidError, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                txtWayBillNo.Focus();
                txtWayBillNo.SelectAll();
                return;
            }

            // The duplicate check is limited to the Problem function type; a repeated number shows
            // the repeat message and stays in the box.
            if (!NetStation.Instance.IsWayBillSaved(orderNo,tWayBill.Fuction.Problem))
            {
                tWayBill bill = new tWayBill();
                bill.BillOper = GlobalParam.TUser.sUserID;
                bill.FuncType = tWayBill.Fuction.Problem;
                bill.OrderNo = orderNo;
                bill.ProTypeId = string.Empty;
                bill.OperateDate = DateTime.Now;
                bill.IsUped = 0;
                // With no reason selected, "0" is stored as the reason.
                bill.ReasonID = cboProblem.SelectedValue==null?"0":cboProblem.SelectedValue.ToString();
                bill.StationID = string.Empty;
                bill.TrafficID = string.Empty;
                bill.SellerID = string.Empty;
                bill.Remark = this.txtRemark.Text;
                // The bill is submitted before it is listed; if this call throws, no row is added
                // and the number stays in the box.
                NetStation.Instance.Problem(bill);
                WayBillList.Add(bill);

                // The three values fill the list view's three columns: waybill number, displayed
                // reason text and remark.
                string[] buffer = new string[] { 
                    bill.OrderNo,
                    this.cboProblem.Text,
                    this.txtRemark.Text,
                };

                ListViewItem item = new ListViewItem(buffer);
                this.listView1.Items.Add(item);
                SoundPlay.Play(tSoud.ScanRight);
                ResetSum();

                // Only the number is cleared, so the reason and remark carry over to the next
                // waybill.
                this.txtWayBillNo.Text = string.Empty;
                this.txtWayBillNo.Focus();
            }
            else
            {


            string error = string.Format("{0}: [{1}]", Resources.OrderNoExist, orderNo);
            MessageBox.Show(error, Resources.TipRepeat, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            Scanner.Deinitilize();

           // Hides the input panel that txtRemark_GotFocus may have opened.
           InputMethod.HideInput();
            base.OnClosed(e);
        }

        /// <summary>
        /// If the first Close throws, the exit is logged and Close is called once more, this time
        /// with no catch.
        /// </summary>
        protected override void HExit()
        {
            try
            {
                base.Close();
            }
            catch
            {
                Log.WriteLog("问题件退出");
                base.Close();
            }
        }

        private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnAdd_Click(null, null);
            }
        }

        protected override void HJinHao()
        {
           
            ZenbeNia.Ord.Utility.InputMethod.SwitchInput(null);    //切换输入法
            base.HJinHao();
        }
        private bool BillNoValidate(string billNo)
        {
            // A number is accepted only when OrderValidate classifies it as Normal, OrderNo or
            // Import; every other type is rejected.
            if (OrderValidate.Validate(billNo) == OrderType.Normal || OrderValidate.Validate(billNo) == OrderType.OrderNo || OrderValidate.Validate(billNo) == OrderType.Import)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Picking a reason moves focus to the remark, selected so that typing replaces it.
        /// </summary>
        private void cboProblem_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtRemark.Focus();
            this.txtRemark.SelectAll();
        }

        /// <summary>
        /// Switches to the configured handwriting input while the remark is being typed;
        /// txtRemark_LostFocus hides it again.
        /// </summary>
        private void txtRemark_GotFocus(object sender, EventArgs e)
        {
            InputMethod.SwitchInput(Resources.InputMethod, GlobalParam.sHandWritingMethod);
        }

        private void txtRemark_LostFocus(object sender, EventArgs e)
        {
            InputMethod.HideInput();
        }

        /// <summary>
        /// Enter in the remark only moves focus back to the waybill box; it does not add a bill.
        /// </summary>
        private void txtRemark_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                this.txtWayBillNo.Focus();
            }
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView1;
        private ZenbeNia.Ord.Control.ButtonEx btnAdd;
        private ZenbeNia.Ord.Control.TextboxEx txtWayBillNo;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblSum;
        private System.Windows.Forms.ComboBox cboProblem;
        private ZenbeNia.Ord.Control.TextboxEx txtRemark;
        private System.Windows.Forms.Label label2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the controls in panMain, takes their layout and text from resources, and wires
        /// the key, click, focus and selection handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWrong));
            this.txtWayBillNo = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnAdd = new ZenbeNia.Ord.Control.ButtonEx();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblSum = new System.Windows.Forms.Label();
            this.cboProblem = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtRemark = new ZenbeNia.Ord.Control.TextboxEx();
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
            this.panMain.Controls.Add(this.cboProblem);
            this.panMain.Controls.Add(this.lblSum);
            this.panMain.Controls.Add(this.btnAdd);
            this.panMain.Controls.Add(this.txtRemark);
            this.panMain.Controls.Add(this.txtWayBillNo);
            this.panMain.Controls.Add(this.label2);
            this.panMain.Controls.Add(this.label1);
            this.panMain.Controls.Add(this.label3);
            this.panMain.Controls.Add(this.listView1);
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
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
            // cboProblem
            // 
            resources.ApplyResources(this.cboProblem, "cboProblem");
            this.cboProblem.Name = "cboProblem";
            this.cboProblem.SelectedIndexChanged += new System.EventHandler(this.cboProblem_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtRemark
            // 
            this.txtRemark.CanSelectedAll = true;
            this.txtRemark.F2NotTab = false;
            resources.ApplyResources(this.txtRemark, "txtRemark");
            this.txtRemark.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtRemark.InputXinhao = true;
            this.txtRemark.LineBorder = true;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Value = null;
            this.txtRemark.XinhaotoChar = "";
            this.txtRemark.GotFocus += new System.EventHandler(this.txtRemark_GotFocus);
            this.txtRemark.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRemark_KeyPress);
            this.txtRemark.LostFocus += new System.EventHandler(this.txtRemark_LostFocus);
            // 
            // FrmWrong
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmWrong";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
