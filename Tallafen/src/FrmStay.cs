/*
 * Records scanned or typed waybill numbers as stay (留仓件) records, each with a reason picked from
 * the combo box. Scanner input, the Enter key and the add button all lead to btnAdd_Click and then
 * AddWayBill. AddWayBill validates the number, refuses ones NetStation reports as already saved
 * and saves the rest through NetStation.Problem. It then adds a row to the list view and updates
 * the count. The scanner is set up in OnLoad and released in OnClosed, and closing is refused
 * until DelayLoad has set loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Tallafen.Bll;
using Tallafen.Bll.BaseData;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Tallafen.Properties;
using ZenbeNia;
using ZenbeNia.Device;
using ZenbeNia.Device.Scan;
using ZenbeNia.Ord.Utility;

namespace Tallafen
{
	public class FrmStay : ZenbeNia.Ord.Control.View
	{
		/// <summary>
		/// Set by DelayLoad once the reason list has been loaded; OnClosing refuses to close the
		/// form until it is true.
		/// </summary>
		private volatile bool loaded;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView1;
		private ZenbeNia.Ord.Control.ButtonEx btnAdd;
		private ZenbeNia.Ord.Control.TextboxEx txtWayBillNo;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblSum;
		private System.Windows.Forms.ComboBox cboProblem;
		private System.Windows.Forms.CheckBox chkDelSend;
		#region 属性
		/// <summary>
		/// Filled in place by LoadStayType and bound to cboProblem; WayBillList gathers each
		/// waybill saved in this session.
		/// </summary>
		IList<tStayType> stayList = new List<tStayType>();
		IList<tWayBill> WayBillList = new List<tWayBill>();
		#endregion 属性

		#region 构造函数


		public FrmStay()
		{
			InitializeComponent();
		}

		#endregion 构造函数

		#region 窗体加载事件
		/// <summary>
		/// 添加按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			try
			{
				// Whitespace-only text passes this check; Trim then turns it into an empty string,
				// which goes on to BillNoValidate.
				if (string.IsNullOrEmpty(txtWayBillNo.Text))//为空不处理
				{
					SoundPlay.Play(tSoud.ScanWrong);
					txtWayBillNo.Focus();
					return;
				}
				string sbillNo = txtWayBillNo.Text.Trim();//获取件单号                
				AddWayBill(sbillNo);//添加件单
			}
			catch (Exception ex)
			{
				// Any exception from validating, saving or updating the list ends up here. If the
				// save threw, the number stays in the text box and no row is added.
				Log.WriteLog("添加留仓件单" + ex.Message);
				MessageBox.Show(Resources.OrderAddError, Resources.TipFail, MessageBoxButtons.OK,
					   MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// 延迟加载
		/// </summary>
		protected override void DelayLoad()
		{
			LoadProblem();
			// LoadProblem catches its own errors, so loaded is set even when the reasons failed to
			// load, and closing is not blocked.
			loaded = true;
		}

		protected override void OnLoad(EventArgs e)
		{
			Scanner.Initilize();
			base.OnLoad(e);
		}
		/// <summary>
		/// 加载留仓类型
		/// </summary>
		private void LoadProblem()
		{
			try
			{
				// DisplayMember shows DICT_NAME, while SelectedValue yields DICT_CODE, which
				// AddWayBill stores as ReasonID.
				BaseDataLoader.Instance.LoadStayType(stayList);
				this.cboProblem.DataSource = stayList;
				this.cboProblem.DisplayMember = "DICT_NAME";
				this.cboProblem.ValueMember = "DICT_CODE";
				this.cboProblem.Refresh();
			}
			catch (Exception ex)
			{
				Log.WriteLog("留仓件件：加载留仓件" + ex.Message);
				MessageBox.Show(Resources.ReasonLoadError, Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}

		}
		/// <summary>
		/// 重算总件数
		/// </summary>
		private void ResetSum()
		{
			// The count comes from the list view rows, so after three accepted numbers it shows 3;
			// refused or duplicate numbers are not counted.
			lblSum.Text = string.Format(Resources.Scanned, listView1.Items.Count);
		}

		/// <summary>
		/// 窗体激活
		/// </summary>
		/// <param name="e"></param>
		protected override void OnActivated(EventArgs e)
		{
			Program.Login.SetTitle("留仓件扫描");
			base.OnActivated(e);
		}

		/// <summary>
		/// 添加条形码
		/// </summary>
		protected override void HScan()
		{
			// An empty result is ignored; otherwise it takes the same path as the add button,
			// whose handler does not use its null arguments.
			string ret = Scanner.StartScan();
			if (!string.IsNullOrEmpty(ret))
			{
				txtWayBillNo.Text = ret;
				btnAdd_Click(null, null);
			}
		}

		#region 添加件单
		/// <summary>
		/// 添加件单
		/// </summary>
		/// <param name="orderNo">件单号</param>
		private void AddWayBill(string orderNo)
		{
			if (!BillNoValidate(orderNo))
			{
				MessageBox.Show(Resources.OrderValidError, Resources.TipInfo, MessageBoxButtons.OK,
				   MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				txtWayBillNo.Focus();
				txtWayBillNo.SelectAll();
				return;
			}
			// A number NetStation reports as saved for the stay function is refused with a repeat
			// message, and nothing is saved again.
			if (!NetStation.Instance.IsWayBillSaved(orderNo, tWayBill.Fuction.留仓件))
			{
				tWayBill wayBill = new tWayBill();
				wayBill.BillOper = GlobalParam.TUser.sUserID;//操作员工号
				wayBill.FuncType = tWayBill.Fuction.留仓件;//操作类型
				wayBill.OrderNo = orderNo;               //件单号
				wayBill.ProTypeId = string.Empty;//物品类别
				wayBill.OperateDate = DateTime.Now;
				wayBill.IsUped = 0;
				// With no reason selected, for example when the list is empty, ReasonID falls back
				// to "0".
				wayBill.ReasonID = object.Equals(this.cboProblem.SelectedValue, null) ? "0" : this.cboProblem.SelectedValue.ToString();//留仓件类型
				wayBill.StationID = string.Empty;//站部代码
				wayBill.TrafficID = string.Empty;
				wayBill.SellerID = string.Empty;//分拣员工号
				//保存操作记录
				NetStation.Instance.Problem(wayBill);
				// The record is saved before the list is touched, so a failed save leaves the list
				// and count unchanged.
				WayBillList.Add(wayBill);
				//添加列表
				string[] str = new string[] { wayBill.OrderNo, cboProblem.Text };
				ListViewItem lvitem = new ListViewItem(str);
				listView1.Items.Add(lvitem);
				SoundPlay.Play(tSoud.ScanRight);
				ResetSum();//重算总数
				this.txtWayBillNo.Text = string.Empty;
				this.txtWayBillNo.Focus();
				// When the box is checked, the record of this number under the 预分拣 function is
				// deleted after the stay is recorded.
				if (chkDelSend.Checked) NetStation.Instance.DelWayBill(orderNo, tWayBill.Fuction.预分拣);
			}
			else
			{
				string msg = string.Format("{0}: [{1}]", Resources.OrderNoExist, orderNo);
				MessageBox.Show(msg, Resources.TipRepeat, MessageBoxButtons.OK, MessageBoxIcon.Error,
					   MessageBoxDefaultButton.Button1);
			}

		}
		#endregion

		#endregion

		#region 预留代码
		/// <summary>
		/// OnClosed
		/// </summary>
		/// <param name="e"></param>
		protected  override void OnClosed(EventArgs e)
		{
			Scanner.Deinitilize();
			base.OnClosed(e);
		}
		/// <summary>
		/// HExit
		/// </summary>
		protected override void HExit()
		{
			try
			{
				this.Close();
			}
			catch
			{
				// If Close throws, the failure is logged and Close is tried a second time.
				Log.WriteLog("留仓件退出");
				this.Close();
			}
		}
		/// <summary>
		/// 回车即添加
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
		{
			// '\r' is the Enter key, so pressing Enter adds the typed number.
			if (e.KeyChar == '\r')
				btnAdd_Click(null, null);
		}

		/// <summary>
		/// HJinHao
		/// </summary>
		protected override void HJinHao()
		{
			InputMethod.SwitchInput(null);
			base.HJinHao();
		}
		protected override void OnClosing(CancelEventArgs e)
		{
			if (!loaded)
			{
				// Closing is refused while loaded is still false, that is, before DelayLoad has
				// finished.
				e.Cancel = true;
			}
			base.OnClosing(e);
		}

		private bool BillNoValidate(string billNo)
		{

			// Only Express, ExpressSite and Order numbers are accepted; every other result returns
			// false.
			switch (OrderValidate.Validate(billNo))
			{
				case OrderType.Express: return true;//快递单 
				case OrderType.ExpressSite: return true;//邮政单                    
				case OrderType.Order: return true;//销售单
			}
			return false;
		}
		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmStay));
			this.txtWayBillNo = new ZenbeNia.Ord.Control.TextboxEx();
			this.btnAdd = new ZenbeNia.Ord.Control.ButtonEx();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblSum = new System.Windows.Forms.Label();
			this.cboProblem = new System.Windows.Forms.ComboBox();
			this.chkDelSend = new System.Windows.Forms.CheckBox();
			this.panBottom.SuspendLayout();
			this.panMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblExit
			// 
			this.lblExit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(159)), ((System.Byte)(198)));
			resources.ApplyResources(this.lblExit, "lblExit");
			this.lblExit.ForeColor = System.Drawing.Color.Yellow;
			// 
			// panMain
			// 
			this.panMain.Controls.Add(this.chkDelSend);
			this.panMain.Controls.Add(this.cboProblem);
			this.panMain.Controls.Add(this.lblSum);
			this.panMain.Controls.Add(this.btnAdd);
			this.panMain.Controls.Add(this.txtWayBillNo);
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
			// lblSum
			// 
			resources.ApplyResources(this.lblSum, "lblSum");
			this.lblSum.Name = "lblSum";
			// 
			// cboProblem
			// 
			resources.ApplyResources(this.cboProblem, "cboProblem");
			this.cboProblem.Name = "cboProblem";
			// 
			// chkDelSend
			// 
			resources.ApplyResources(this.chkDelSend, "chkDelSend");
			this.chkDelSend.Name = "chkDelSend";
			// 
			// FrmStay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "FrmStay";
			this.panBottom.ResumeLayout(false);
			this.panMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

	}

}
