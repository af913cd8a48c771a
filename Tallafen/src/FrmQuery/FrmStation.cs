/*
 * Lets the user pick one station from a grid of every station, filtered as they type, and hands
 * the pick back to the caller. DelayLoad sets up the grid's columns, loads the full list once and
 * binds it. Each text change rebinds the grid to a matching subset. SelectStationID reads the
 * grid's current row into the public StationID and station fields and sets DialogResult to OK;
 * Enter in the text box, a double-click on the grid, the OK link and the OK key all lead to it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenbeNia.Device;
using ZenbeNia.Ord.Control;
using ZenbeNia.Ord.Message;
using ZenbeNia;
using Tallafen.Bll;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Tallafen.Properties;
using ZenbeNia.Ord.Utility;

namespace Tallafen.FrmQuery
{
    public partial class FrmStation : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// 网点
        /// </summary>
        List<tStation> StationList = new List<tStation>();
        /// <summary>
        /// 用于返回被选择网点编号
        /// </summary>
        public string StationID = string.Empty;

        /// <summary>
        /// 用于返回被选择网点信息
        /// </summary>
        public tStation station = new tStation();

        public FrmStation()
        {
            InitializeComponent();
        }

        protected override void OnActivated(EventArgs e)
        {
            // Runs on every activation, so the title is restored whenever this form regains focus.
            Program.Login.SetTitle(Resources.ScanNetstation);
            base.OnActivated(e);
        }

        protected override void DelayLoad()
        {
            // Table styles are added before the list is bound so the grid renders with these
            // columns from the first binding.
            InitialDataGrid();
            // Fills the existing StationList in place; filtering later binds other lists, so this
            // stays the full, unfiltered set.
            NetStation.Instance.QueryAllStation(StationList);
            bindingSource1.DataSource = StationList;
            // Set once a list is bound: before that, Mono's grid fails on the first binding.
            bindingSource1.AllowNew = false;
            bindingSource1.ResetBindings(true);
            txtStationID.Focus();
            base.DelayLoad();
        }


        protected override void HExit()
        {
            Close();
        }

        protected override void HJinHao()
        {
            InputMethod.SwitchInput(null);
        }

        /// <summary>
        /// 确定（可点击）
        /// </summary>
        private void lblOK_Click(object sender, EventArgs e)
        {
            SelectStationID();
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectStationID();
        }


        /// <summary>
        /// 网点编号文本框输入Enter键进行查询操作
        /// </summary>
        private void txtCarID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SelectStationID();
            }
        }

        private void SelectStationID()
        {
            try
            {
                // Does nothing while no row is current: a blank box, or typed text that matches no
                // station, leaves the form open with no station chosen.
                if (string.IsNullOrEmpty(txtStationID.Text.Trim())&&dvGrid.CurrentRowIndex<0)
                {
                    return;
                }
                if (dvGrid.CurrentRowIndex >= 0)
                {
                    int index = dvGrid.CurrentRowIndex;
                    // Cell 0 is the station ID and cell 1 the name, following the column order
                    // added in InitialDataGrid. The shared station object is updated in place
                    // rather than replaced.
                    station.StationID = StationID = dvGrid[index, 0].ToString();
                    station.StationName = dvGrid[index, 1].ToString();
                    // Writing the text raises TextChanged, which refilters the grid to stations
                    // containing this ID.
                    txtStationID.Text = station.StationID;
                    // Setting DialogResult is what lets a modal caller read StationID and station
                    // once the form closes.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    return;
                }
            }
            catch (Exception)
            {
                Log.WriteLog("网点查询");
                MessageBox.Show(Resources.NetstaionQueryError
                            , Resources.TipFail, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
        }

        private void InitialDataGrid()
        {
            //网点编号
            DataGridTableStyle tableStyleA = new DataGridTableStyle();
            // The style takes effect only if this name matches the name the grid gives the bound
            // list; the column mapping names must match tStation property names.
            tableStyleA.MappingName = "tStation";

            DataGridTextBoxColumn columnTextStationId = new DataGridTextBoxColumn();
            columnTextStationId.HeaderText = Resources.NetstationID;
            columnTextStationId.MappingName = "StationID";
            // Widths are in pixels, 98 for the ID and 123 for the name.
            columnTextStationId.Width = 98;

            DataGridTextBoxColumn columnTextStationName = new DataGridTextBoxColumn();
            columnTextStationName.HeaderText = Resources.NetstationName;
            columnTextStationName.MappingName = "StationName";
            columnTextStationName.Width = 123;

            tableStyleA.GridColumnStyles.Add(columnTextStationId);
            tableStyleA.GridColumnStyles.Add(columnTextStationName);
            dvGrid.TableStyles.Add(tableStyleA);
        }



        private void dvGrid_DoubleClick(object sender, EventArgs e)
        {
            SelectStationID();
        }

        protected override void HOK()
        {
            // The selection runs before the base OK handling.
            SelectStationID();
            base.HOK();
        }

        /// <summary>
        /// 网点编号
        /// </summary>
        private void txtStationID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SelectStationID();
            }
        }

        /// <summary>
        /// 网点编号
        /// </summary>
        private void txtStationID_TextChanged(object sender, EventArgs e)
        {
            List<tStation> _listStation = new List<tStation>();

            string strcontent = txtStationID.Text.Trim();

            if (!string.IsNullOrEmpty(strcontent))
            {

                // Case-insensitive substring match on either ID or name: typing "ab" keeps a
                // station with ID "XAB01" and one named "Abbey".
                _listStation = StationList.FindAll(ent => ((ent.StationID.ToUpper().IndexOf(strcontent.ToUpper()) >= 0)) || ((ent.StationName.ToUpper().IndexOf(strcontent.ToUpper()) >= 0)));

                // A new list is bound each time, so StationList is never modified.
                bindingSource1.DataSource = _listStation;

                bindingSource1.ResetBindings(false);
            }
            else
            {

                // A blank or whitespace-only box restores the complete list.
                bindingSource1.DataSource = StationList;
                bindingSource1.ResetBindings(false);
            }
        }

    }
}
