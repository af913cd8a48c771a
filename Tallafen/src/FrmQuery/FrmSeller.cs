/*
 * Shows the logged-in user's station workers in a grid, narrows the grid as text is typed, and
 * stores the chosen worker in the public worker field with DialogResult set to OK. DelayLoad loads
 * and binds the full list. Each keystroke refilters that full list and rebinds it. Enter,
 * double-click, the OK link and HOK all go through SelectWorkerID, which takes the selected grid
 * row if there is one and otherwise the typed text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tallafen.Bll.Employee;
using Tallafen.Entity;
using Tallafen.Properties;
using ZenbeNia;
using ZenbeNia.Ord.Utility;
using Tallafen.Bll;

namespace Tallafen.FrmQuery
{
    public partial class FrmSeller : ZenbeNia.Ord.Control.View
    {
        #region Property
        /// <summary>
        /// Kept unfiltered, so each filter pass searches the whole station list and not the
        /// previous result.
        /// </summary>
        private List<tWorker> WorkerList = new List<tWorker>();
        /// <summary>
        /// The same instance is overwritten on every selection and is not replaced.
        /// </summary>
        public tWorker worker = new tWorker();
        #endregion
        #region 构造函数
        public FrmSeller()
        {
            InitializeComponent();
        }
        #endregion

        #region 事件
        #region OnActive
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.TipSeller);
            base.OnActivated(e);
        }
        #endregion
        #region 延时加载
        protected override void DelayLoad()
        {
            InitialDataGrid();
            // The list is passed in, and this same instance is then bound, so the grid shows
            // whatever the call leaves in it.
            Worker.Instance.QueryStationWorker(WorkerList, GlobalParam.TUser.sStation);
            bindingSource1.DataSource = WorkerList;
            // Set once a list is bound: before that, Mono's grid fails on the first binding.
            bindingSource1.AllowNew = false;
            // Passing true also refreshes the column metadata, because the data source was just
            // set.
            bindingSource1.ResetBindings(true);
            this.txtWorkerID.Focus();
            base.DelayLoad();
        }
        #endregion

        #region 退出
        protected override void HExit()
        {
            this.Close();
        }
        #endregion
        #region 金豪
        protected override void HJinHao()
        {
            InputMethod.SwitchInput(null);
        }
        #endregion
        #region 选择
        private void lblOK_Click(object sender, EventArgs e)
        {
            this.SelectWorkerID();
        }
        #endregion
        #region btnOK_Click
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.SelectWorkerID();
        }
        #endregion
        #region 选择营业员
        private void SelectWorkerID()
        {
            try
            {
                // With nothing typed and no row selected, it returns without setting DialogResult,
                // so the form stays open.
                if (string.IsNullOrEmpty(this.txtWorkerID.Text.Trim()) && this.dvGrid.CurrentRowIndex < 0)
                {
                    return;
                }
                else if (this.dvGrid.CurrentRowIndex >= 0)
                {
                    // A selected row takes priority over the typed text. Cells 0 and 1 are read as
                    // ID and name.
                    int iRow = this.dvGrid.CurrentRowIndex;
                    this.worker.WorkerID = this.dvGrid[iRow, 0].ToString();
                    this.worker.WorkerName = this.dvGrid[iRow, 1].ToString();
                    // Writing the ID back fires TextChanged, which refilters the grid to rows
                    // matching that ID.
                    this.txtWorkerID.Text = this.worker.WorkerID;
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // Reached only when no row is selected but text exists; the trimmed text is
                    // returned as the ID and the name is left empty.
                    this.worker.WorkerID = this.txtWorkerID.Text.Trim();
                    this.worker.WorkerName = string.Empty;
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // On failure, DialogResult is not set, so the form stays open.
                Log.WriteLog("营业员查询", ex);
            }

        }
        #endregion
        #region 初始化下级表格
        private void InitialDataGrid()
        {
            DataGridTableStyle dgTableStyle = new DataGridTableStyle();
            // The DataGrid applies this style only when this name matches the bound list's mapping
            // name.
            dgTableStyle.MappingName = "tWorker";
            DataGridTextBoxColumn dgID = new DataGridTextBoxColumn();
            dgID.HeaderText = Resources.MsgID;
            dgID.MappingName = "WorkerID";
            // Widths are in pixels.
            dgID.Width = 98;
            DataGridTextBoxColumn dgName = new DataGridTextBoxColumn();
            dgName.HeaderText = Resources.MsgName;
            dgName.MappingName = "WorkerName";
            dgName.Width = 123;
            dgTableStyle.GridColumnStyles.Add(dgID);
            dgTableStyle.GridColumnStyles.Add(dgName);
            this.dvGrid.TableStyles.Add(dgTableStyle);
        }
        private void dvGrid_DoubleClick(object sender, EventArgs e)
        {
            this.SelectWorkerID();
        }
        #endregion
        #region 确定
        protected override void HOK()
        {
            this.SelectWorkerID();
            // The base handler runs even when SelectWorkerID returned early or logged an error.
            base.HOK();
        }
        #endregion
        #region txtWorkerID KeyPress
        private void txtWorkID_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Enter in the text box selects the same way the OK link does.
            if (e.KeyChar == '\r')//如果是回车键
            {
                SelectWorkerID();
            }
        }
        #endregion
        #region 营业员查询
        /// <summary>
        /// 营业员查询
        /// </summary>
        private void txtWorkID_TextChanged(object sender, EventArgs e)
        {
            List<tWorker> workerList = new List<tWorker>();
            string strcontent = this.txtWorkerID.Text.Trim();
            if (!System.String.IsNullOrEmpty(strcontent))
            {
                workerList = WorkerList.FindAll(delegate(tWorker ent)
                {
                    // The match is a case-insensitive substring test on either field. For example,
                    // "ab" matches ID "XAB1" and name "Abel".
                    return (ent.WorkerID.ToUpper().IndexOf(strcontent.ToUpper()) >= 0)
                        || (ent.WorkerName.ToUpper().IndexOf(strcontent.ToUpper()) >= 0);
                });
                bindingSource1.DataSource = workerList;
                // Passing false refreshes only the rows, since the columns are unchanged.
                bindingSource1.ResetBindings(false);
            }
            else
            {
                // Clearing the text restores the full list.
                bindingSource1.DataSource = WorkerList;
                bindingSource1.ResetBindings(false);
            }
        }
        #endregion
        #endregion
    }
}
