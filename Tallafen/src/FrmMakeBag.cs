/*
 * Runs a bagging screen as a two-state flow held in bagNo. While bagNo is null, typed, Enter or
 * scanned input goes to the bag number box, and HF1 opens a bag once BagNoValidate accepts the
 * number. Once a bag is open, the bag box is read-only and each parcel number goes through
 * btnAdd_Click to AddWayBill. AddWayBill checks the format and asks NetStation whether the number
 * is already saved as BagIn, then saves it through NetStation.Instance.MakeBag and adds a row. HF2
 * closes the bag, clears bagNo and unlocks the bag box.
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
    /// 制作集包: 开始集包[F1] 后扫描的运单以装袋功能存入该集包, 结束集包[F2] 后再开始下一包
    /// </summary>
    public class FrmMakeBag : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Collects each record saved by AddWayBill during this screen's life, in the order they
        /// were saved.
        /// </summary>
        IList<tWayBill> WayBillList = new List<tWayBill>();

        /// <summary>
        /// 当前集包号; 未开始集包时为 null
        /// </summary>
        private string bagNo;

        public FrmMakeBag()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Paired with Scanner.Deinitilize in OnClosed; the two calls must stay balanced.
            Scanner.Initilize();
            // Shows the count from NetStation at load; it is asked for again after each saved
            // parcel and when a bag ends.
            ResetBagInfo();
            // A bag has to be started before any parcel, so the bag box gets focus first.
            this.txtBagNo.Focus();
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Scanner.Deinitilize();
            base.OnClosed(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.ScanBag);
            base.OnActivated(e);
        }

        #region 开始/结束集包
        /// <summary>
        /// 开始集包
        /// </summary>
        protected override void HF1()
        {
            // While a bag is open the bag box is read-only; it has to be ended first.
            if (bagNo != null)
            {
                // Pressing F1 again while a bag is open only sounds an error and sends the cursor
                // to the parcel box; the open bag is kept.
                SoundPlay.Play(tSoud.ScanWrong);
                this.txtWayBillNo.Focus();
                return;
            }
            // The trimmed number is written back to the box below, so the box shows exactly what
            // was stored in bagNo.
            string no = this.txtBagNo.Text.Trim();
            if (!BagNoValidate(no))
            {
                SoundPlay.Play(tSoud.ScanWrong);
                // An empty entry shows only the error text; a non-empty one appends it in
                // brackets, e.g. input ABC gives "BagError: [ABC]".
                string msg = string.IsNullOrEmpty(no) ? Resources.BagError : string.Format("{0}: [{1}]", Resources.BagError, no);
                MessageBox.Show(msg, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.txtBagNo.Focus();
                this.txtBagNo.SelectAll();
                return;
            }
            // From here on AddWayBill accepts parcels and HScan sends scans to the parcel box
            // instead of the bag box.
            bagNo = no;
            this.txtBagNo.Text = no;
            this.txtBagNo.ReadOnly = true;
            this.lblBag.Text = string.Format("{0}: [{1}]", Resources.BagStart, bagNo);
            SoundPlay.Play(tSoud.ScanRight);
            this.txtWayBillNo.Text = string.Empty;
            this.txtWayBillNo.Focus();
        }

        /// <summary>
        /// 结束集包: 集包号清空, 准备下一包
        /// </summary>
        protected override void HF2()
        {
            if (bagNo == null)
            {
                // Ending with no open bag only beeps and moves to the bag box.
                SoundPlay.Play(tSoud.ScanWrong);
                this.txtBagNo.Focus();
                return;
            }
            // The label is written before bagNo is cleared because it needs the closed bag's
            // number.
            this.lblBag.Text = string.Format("{0}: [{1}]", Resources.BagEnd, bagNo);
            // Setting bagNo back to null makes AddWayBill refuse parcels and makes HScan treat the
            // next scan as a bag number.
            bagNo = null;
            this.txtBagNo.ReadOnly = false;
            this.txtBagNo.Text = string.Empty;
            this.txtWayBillNo.Text = string.Empty;
            ResetBagInfo();
            this.txtBagNo.Focus();
        }

        private void lnkStart_Click(object sender, EventArgs e)
        {
            HF1();
        }

        private void lnkEnd_Click(object sender, EventArgs e)
        {
            HF2();
        }

        /// <summary>
        /// 集包号回车即开始集包
        /// </summary>
        private void txtBagNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Marking the key handled keeps the Enter character out of the box.
                e.Handled = true;
                // With a bag already open, Enter in the read-only bag box just moves to the parcel
                // box.
                if (bagNo == null)
                    HF1();
                else
                    this.txtWayBillNo.Focus();
            }
        }

        /// <summary>
        /// Only a bag number (the Next type) starts a bag.
        /// </summary>
        private bool BagNoValidate(string no)
        {
            return OrderValidate.Validate(no) == OrderType.Next;
        }
        #endregion

        #region 添加件单
        /// <summary>
        /// 添加按钮: 空单号给出提示
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Any exception from validation, the NetStation calls or the list updates is logged
            // and shown as a generic add failure, so the screen stays in use.
            try
            {
                if (string.IsNullOrEmpty(txtWayBillNo.Text.Trim()))
                {
                    SoundPlay.Play(tSoud.ScanWrong);
                    MessageBox.Show(Resources.OrderNoisNotEmpty, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    txtWayBillNo.Focus();
                    return;
                }
                // AddWayBill receives the trimmed text.
                AddWayBill(txtWayBillNo.Text.Trim());
            }
            catch (Exception ex)
            {
                Log.WriteLog("添加集包运单" + ex.Message);
                MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 回车即添加; 空单号只响错误提示音
        /// </summary>
        private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                // Checked here as well so that an empty Enter only beeps instead of reaching the
                // message box in btnAdd_Click.
                if (string.IsNullOrEmpty(txtWayBillNo.Text.Trim()))
                {
                    SoundPlay.Play(tSoud.ScanWrong);
                    return;
                }
                // Null sender and args are passed because btnAdd_Click reads neither.
                btnAdd_Click(null, null);
            }
        }

        /// <summary>
        /// 扫描键: 未开始集包时扫描的是集包号, 否则是运单号
        /// </summary>
        protected override void HScan()
        {
            // A null or empty result leaves both boxes untouched.
            string no = Scanner.StartScan();
            if (string.IsNullOrEmpty(no))
                return;
            if (bagNo == null)
            {
                // The scan is written into the box first because HF1 reads and trims txtBagNo
                // rather than taking a parameter.
                this.txtBagNo.Text = no;
                HF1();
            }
            else
            {
                // btnAdd_Click reads the box too, so the scanned number must be placed there
                // before the call.
                this.txtWayBillNo.Text = no;
                btnAdd_Click(null, null);
            }
        }

        /// <summary>
        /// 添加件单
        /// </summary>
        /// <param name="orderNo">件单号</param>
        private void AddWayBill(string orderNo)
        {
            // A parcel is refused until a bag has been started.
            if (bagNo == null)
            {
                SoundPlay.Play(tSoud.ScanWrong);
                MessageBox.Show(Resources.BagError, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.txtBagNo.Focus();
                return;
            }
            //验证运单号格式
            if (!BillNoValidate(orderNo))
            {
                // The text is left selected so the next scan or keystroke replaces it.
                SoundPlay.Play(tSoud.ScanWrong);
                MessageBox.Show(Resources.OrderValidError, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                txtWayBillNo.Focus();
                txtWayBillNo.SelectAll();
                return;
            }

            // A parcel not yet uploaded can be in one bag only.
            if (!NetStation.Instance.IsWayBillSaved(orderNo, tWayBill.Fuction.BagIn))
            {
                tWayBill wayBill = new tWayBill();
                wayBill.BillOper = GlobalParam.TUser.sUserID;//操作员工号
                wayBill.FuncType = tWayBill.Fuction.BagIn;//操作类型
                wayBill.OrderNo = orderNo;//件单号
                wayBill.BagNo = bagNo;//集包号
                // Fields this screen does not use are set to empty strings rather than left null.
                wayBill.ProTypeId = string.Empty;
                wayBill.OperateDate = DateTime.Now;
                wayBill.IsUped = 0;
                wayBill.ReasonID = string.Empty;
                wayBill.StationID = string.Empty;
                wayBill.TrafficID = string.Empty;
                wayBill.SellerID = string.Empty;
                //保存操作记录
                NetStation.Instance.MakeBag(wayBill);
                // The record is added here only after MakeBag returns, so if the save throws,
                // neither this list nor the list view changes.
                WayBillList.Add(wayBill);

                // Order must match the two column headers: number, bag number.
                string[] buffer = new string[] { wayBill.OrderNo, wayBill.BagNo };
                this.listView1.Items.Add(new ListViewItem(buffer));
                SoundPlay.Play(tSoud.ScanRight);
                // ResetSum counts the rows of listView1, so it must run after the row is added;
                // ResetBagInfo then asks NetStation again after the save.
                ResetSum();
                ResetBagInfo();
                this.txtWayBillNo.Text = string.Empty;
                this.txtWayBillNo.Focus();
            }
            else
            {
                SoundPlay.Play(tSoud.ScanWrong);
                string msg = string.Format("{0}: [{1}]", Resources.OrderNoExist, orderNo);
                // e.g. scanning the same number twice gives "OrderNoExist: [number]" under the
                // TipRepeat caption.
                MessageBox.Show(msg, Resources.TipRepeat, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                txtWayBillNo.Focus();
                txtWayBillNo.SelectAll();
            }
        }

        /// <summary>
        /// Parcel numbers only: the Normal and Other types.
        /// </summary>
        private bool BillNoValidate(string billNo)
        {
            // Any other type, including the Next type used for bag numbers, is refused, so a bag
            // number cannot be added as a parcel.
            switch (OrderValidate.Validate(billNo))
            {
                case OrderType.Normal:
                case OrderType.Other:
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        /// <summary>
        /// 重算总件数
        /// </summary>
        private void ResetSum()
        {
            // The row count is the only argument, and it covers only rows added on this screen,
            // not records saved before it opened.
            this.lblSum.Text = string.Format(Resources.Scanned, this.listView1.Items.Count);
        }

        /// <summary>
        /// 未上传的集包数
        /// </summary>
        private void ResetBagInfo()
        {
            try
            {
                // A failed count is only logged and the label keeps its previous text, so a lookup
                // error does not stop bagging.
                this.lblBagInfo.Text = string.Format("{0}: {1}", Resources.BagInfo, NetStation.Instance.GetCountOfBagNo());
            }
            catch (Exception ex)
            {
                Log.WriteLog("集包信息" + ex.Message);
            }
        }

        protected override void HExit()
        {
            try
            {
                // If Close throws, the error is logged without its details and Close is tried once
                // more; an exception from the second call is not caught here.
                this.Close();
            }
            catch
            {
                Log.WriteLog("集包退出");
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
        private ZenbeNia.Ord.Control.TextboxEx txtBagNo;
        private ZenbeNia.Ord.Control.TextboxEx txtWayBillNo;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblBag;
        private System.Windows.Forms.Label lblSum;
        private System.Windows.Forms.Label lblBagInfo;
        private System.Windows.Forms.LinkLabel lnkStart;
        private System.Windows.Forms.LinkLabel lnkEnd;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, sizes and positions come from the form's resource file through ApplyResources;
        /// events, colours and input options are set in code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMakeBag));
            this.txtBagNo = new ZenbeNia.Ord.Control.TextboxEx();
            this.txtWayBillNo = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnAdd = new ZenbeNia.Ord.Control.ButtonEx();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblBag = new System.Windows.Forms.Label();
            this.lblSum = new System.Windows.Forms.Label();
            this.lblBagInfo = new System.Windows.Forms.Label();
            this.lnkStart = new System.Windows.Forms.LinkLabel();
            this.lnkEnd = new System.Windows.Forms.LinkLabel();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.lnkStart);
            this.panBottom.Controls.Add(this.lnkEnd);
            this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
            this.panBottom.Controls.SetChildIndex(this.lnkStart, 0);
            this.panBottom.Controls.SetChildIndex(this.lnkEnd, 0);
            // 
            // lblExit
            // 
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            // 
            // lnkStart
            // 
            resources.ApplyResources(this.lnkStart, "lnkStart");
            this.lnkStart.ForeColor = System.Drawing.Color.Yellow;
            this.lnkStart.Name = "lnkStart";
            this.lnkStart.Click += new System.EventHandler(this.lnkStart_Click);
            // 
            // lnkEnd
            // 
            resources.ApplyResources(this.lnkEnd, "lnkEnd");
            this.lnkEnd.ForeColor = System.Drawing.Color.Yellow;
            this.lnkEnd.Name = "lnkEnd";
            this.lnkEnd.Click += new System.EventHandler(this.lnkEnd_Click);
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.lblBagInfo);
            this.panMain.Controls.Add(this.lblSum);
            this.panMain.Controls.Add(this.lblBag);
            this.panMain.Controls.Add(this.btnAdd);
            this.panMain.Controls.Add(this.txtWayBillNo);
            this.panMain.Controls.Add(this.txtBagNo);
            this.panMain.Controls.Add(this.listView1);
            this.panMain.Controls.Add(this.label1);
            this.panMain.Controls.Add(this.label3);
            // 
            // txtBagNo
            // 
            this.txtBagNo.CanSelectedAll = true;
            // F1 and F2 start and end the bag, so F2 does not move the focus here.
            this.txtBagNo.F2NotTab = true;
            resources.ApplyResources(this.txtBagNo, "txtBagNo");
            this.txtBagNo.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtBagNo.InputXinhao = true;
            this.txtBagNo.LineBorder = true;
            this.txtBagNo.Name = "txtBagNo";
            this.txtBagNo.Value = null;
            this.txtBagNo.XinhaotoChar = "";
            this.txtBagNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBagNo_KeyPress);
            // 
            // txtWayBillNo
            // 
            this.txtWayBillNo.CanSelectedAll = true;
            this.txtWayBillNo.F2NotTab = true;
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
            // lblBag
            // 
            resources.ApplyResources(this.lblBag, "lblBag");
            this.lblBag.Name = "lblBag";
            // 
            // lblSum
            // 
            resources.ApplyResources(this.lblSum, "lblSum");
            this.lblSum.Name = "lblSum";
            // 
            // lblBagInfo
            // 
            resources.ApplyResources(this.lblBagInfo, "lblBagInfo");
            this.lblBagInfo.Name = "lblBagInfo";
            // 
            // FrmMakeBag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmMakeBag";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
