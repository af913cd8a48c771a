/*
 * Records signed deliveries for waybill numbers that are scanned or typed, together with the
 * signer's name. A scan, the Enter key in the number box and the add button all lead to
 * btnAdd_Click and then AddWayBill. AddWayBill checks the signer and the number format, then
 * rejects numbers already saved as signed. For a new number it builds a tWayBill and hands it to
 * Seller.Instance.SignIn, then adds it to the in-memory list and the list view and refreshes the
 * count label. The scanner runs from OnLoad to OnClosed, and handwriting input is shown only while
 * the signer box has focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using Tallafen.Entity;
using Tallafen.Bll.Station;
using ZenbeNia;
using ZenbeNia.Device.Scan;
using Tallafen.Bll;
using Tallafen.Bll.Employee;
using ZenbeNia.Device;
using Tallafen.Properties;
using ZenbeNia.Ord.Utility;

namespace Tallafen
{
    /// <summary>
    /// 签收操作
    /// </summary>
    public class FrmSignIn : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Used for the duplicate check; the bill itself is saved through Seller.Instance.
        /// </summary>
        NetStation station = NetStation.Instance;

        /// <summary>
        /// Each bill is added right after SignIn returns, in the same order as the rows appended to
        /// listView1.
        /// </summary>
        IList<tWayBill> WayBillList = new List<tWayBill>();
        public FrmSignIn()
        {
            // Wires the Enter handler on the number box, the click on btnAdd, and the KeyPress,
            // GotFocus and LostFocus handlers on comSignName.
            InitializeComponent();
         
            
        }
        /// <summary>
        /// Scanner is started here and stopped in OnClosed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Scanner.Initilize();
            // The signer name is required before any number can be stored, so it gets focus first.
            this.comSignName.Focus();
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Scanner.Deinitilize();

            InputMethod.HideInput();
            base.OnClosed(e);
        }

        /// <summary>
        /// Shared entry point for the button, Enter in the number box and HScan, which pass null
        /// for both arguments, so neither may be used here.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the problem screen, the text is trimmed before the empty check.
                if (string.IsNullOrEmpty(txtWayBillNo.Text.Trim()))
                {
                    // A blank or whitespace-only number only plays the error tone; no message is
                    // shown and nothing is stored.
                    SoundPlay.Play(tSoud.ScanWrong);
                    return;
                }
                // Any exception from validation or saving lands in the catch below, and nothing is
                // added to the list.
                AddWayBill();
            }
            catch (Exception)
            {
                // Only a fixed text is logged; the exception object is dropped.
                Log.WriteLog("添加签收单");
                MessageBox.Show(Tallafen.Properties.Resources.OrderAddError, Tallafen.Properties.Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        protected override void HScan()
        {
            // An empty scan result is ignored, so a cancelled or failed read leaves the text box
            // unchanged.
            string orderNo = Scanner.StartScan(ScanType.Any);
            if (!string.IsNullOrEmpty(orderNo))
            {
                txtWayBillNo.Text = orderNo;
                btnAdd_Click(null, null);
            }
        }

        private void AddWayBill()
        {
            // The signer check runs before the format check, so a missing name is reported first.
            if (string.IsNullOrEmpty(this.comSignName.Text.Trim()))
            {
                MessageBox.Show(Tallafen.Properties.Resources.SignisnotEmpty, Tallafen.Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                this.comSignName.Focus();
                return;
            }
            //验证运单号格式
            if (!BillNoValidate(this.txtWayBillNo.Text.Trim()))
            {
                MessageBox.Show(Resources.OrderValidError, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                txtWayBillNo.Focus();
                txtWayBillNo.SelectAll();
                return;
            }

            // Duplicates are checked only among signed deliveries.
            if (!station.IsWayBillSaved(this.txtWayBillNo.Text.Trim(),tWayBill.Fuction.Sign))
            {
                tWayBill bill = new tWayBill();
                bill.BillOper = GlobalParam.TUser.sUserID;
                bill.FuncType = tWayBill.Fuction.Sign;
                bill.OrderNo = this.txtWayBillNo.Text.Trim();
                bill.ProTypeId = string.Empty;
                bill.OperateDate = DateTime.Now;
                bill.IsUped = 0;
                bill.ReasonID = string.Empty;
                bill.StationID = string.Empty;
                // The current user is also stored as the seller.
                bill.SellerID = GlobalParam.TUser.sUserID;
                // The signer name is stored as typed, without trimming.
                bill.SignName = this.comSignName.Text;
                // The save happens before the list, the view and the count change, so if SignIn
                // throws, the catch in btnAdd_Click leaves all three untouched.
                Seller.Instance.SignIn(bill);
                WayBillList.Add(bill);

                // Order must match the two column headers: number, signer.
                string[] buffer = new string[] { 
                    bill.OrderNo,
                    this.comSignName.Text,
                    
                };
                ListViewItem item = new ListViewItem(buffer);
                this.listView1.Items.Add(item);
                SoundPlay.Play(tSoud.ScanRight);
                // For example, after the third accepted bill the label shows Resources.Scanned
                // formatted with 3.
                ResetSum();

                // Only the number is cleared; the signer name stays for the next parcel.
                this.txtWayBillNo.Text = string.Empty;
                this.txtWayBillNo.Focus();
            }
            else
            {
                
               
                // Duplicates get a message but no tone, and the number is left in place.
                string error = string.Format("{0}: [{1}]", Resources.OrderNoExist, this.txtWayBillNo.Text.Trim());
                // The number stays in the box, so pressing Enter again runs the same checks and
                // shows the same message.
                MessageBox.Show(error, Resources.TipRepeat, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
        private void ResetSum()
        {
            // The count comes from the list view rows, not from WayBillList.
            this.lblSum.Text = string.Format(Resources.Scanned, this.listView1.Items.Count);

        }
        protected override void OnActivated(EventArgs e)
        {
            // Runs on every activation, so returning to this form from another one puts its title
            // back.
            Program.Login.SetTitle(Resources.ScanSign);
            base.OnActivated(e);
        }

        protected override void HExit()
        {
            
            // If closing throws, the failure is logged and Close is tried once more.
            try
            {
                base.Close();
            }
            catch
            {
                Log.WriteLog("签收退出");
                base.Close();
            }
        }
       

        private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter ('\r') in the number box does the same as clicking btnAdd.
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


        /// <summary>
        /// 签收人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSignName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the signer field moves to the number field and stores nothing.
            if (e.KeyChar == '\r')
            {
                this.txtWayBillNo.Focus();
            }
        }

        /// <summary>
        /// Rigorous mode is passed as an int. Every OrderType other than Normal returns false, and
        /// AddWayBill then shows OrderValidError and selects the text.
        /// </summary>
        private bool BillNoValidate(string billNo)
        {
            // Only the Normal type is accepted here, a narrower rule than on the problem screen.
            if (OrderValidate.Validate(billNo, (int)OrderValidateType.Rigorous) == OrderType.Normal)
                return true;
            else
                return false;
        }

        private void txtSignName_GotFocus(object sender, EventArgs e)
        {
            // Handwriting input is shown only while the signer field has focus and hidden on
            // leaving it or closing.
            InputMethod.SwitchInput(Resources.InputMethod, GlobalParam.sHandWritingMethod);    //切换输入法
        }

        /// <summary>
        /// Pairs with txtSignName_GotFocus. Moving to the number box, for example by Enter in the
        /// signer box, hides the handwriting input again.
        /// </summary>
        private void txtSignName_LostFocus(object sender, EventArgs e)
        {
            InputMethod.HideInput();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView1;
        private ZenbeNia.Ord.Control.ButtonEx btnAdd;
        private ZenbeNia.Ord.Control.TextboxEx txtWayBillNo;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblSum;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comSignName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, texts and column headers come from the form's resources. comSignName uses the
        /// DropDown style, so a signer can be picked from the two preset entries or typed freely.
        /// lblExit, panMain and panBottom are set up here but not declared in this class.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSignIn));
            this.txtWayBillNo = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnAdd = new ZenbeNia.Ord.Control.ButtonEx();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.lblSum = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comSignName = new System.Windows.Forms.ComboBox();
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
            this.panMain.Controls.Add(this.comSignName);
            this.panMain.Controls.Add(this.lblSum);
            this.panMain.Controls.Add(this.btnAdd);
            this.panMain.Controls.Add(this.txtWayBillNo);
            this.panMain.Controls.Add(this.listView1);
            this.panMain.Controls.Add(this.label3);
            this.panMain.Controls.Add(this.label6);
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
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // comSignName
            // 
            this.comSignName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comSignName.Items.Add(resources.GetString("comSignName.Items"));
            this.comSignName.Items.Add(resources.GetString("comSignName.Items1"));
            resources.ApplyResources(this.comSignName, "comSignName");
            this.comSignName.Name = "comSignName";
            this.comSignName.LostFocus += new System.EventHandler(this.txtSignName_LostFocus);
            this.comSignName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSignName_KeyPress);
            this.comSignName.GotFocus += new System.EventHandler(this.txtSignName_GotFocus);
            // 
            // FrmSignIn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSignIn";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
