/*
 * Pick list. DelayLoad calls the caller's DataSource delegate once and shows the rows in a
 * two-column grid. Typing in the filter box narrows the bound rows. The OK link, the OK key or a
 * double-click copies the current row into Key and Value and sets DialogResult to OK, while Exit
 * closes without a result.
 */
namespace Tallafen.FrmQuery
{
    using Tallafen.Entity;
    using ZenbeNia.Ord.Control;
    using ZenbeNia.Ord.Utility;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmFilter : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Full list from the single DataSource call. Every filter starts from it, so the delegate
        /// is never called again.
        /// </summary>
        private List<tKeyValue> datasource;
        private IContainer components;
        private Label label1;
        private TextBox txtFilter;
        private DataGrid dvGrid;
        private BindingSource bindingSource1;
        private LinkLabel lblOK;
        private string _title = string.Empty;

        public FrmFilter(string title)
        {
            this.InitializeComponent();
            this._title = title;
        }

        protected override void DelayLoad()
        {
            this.InitialDataGrid();
            // DataSource must already be assigned, because it is invoked here.
            this.bindingSource1.DataSource = this.datasource = this.DataSource();
            // Set once a list is bound: before that, Mono's grid fails on the first binding.
            this.bindingSource1.AllowNew = false;
            this.bindingSource1.ResetBindings(true);
            this.txtFilter.Focus();
            base.DelayLoad();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void HExit()
        {
            base.Close();
        }

        protected override void HJinHao()
        {
            InputMethod.SwitchInput(null);
        }

        protected override void HOK()
        {
            // While the filter box has focus the OK key does nothing and only confirms from
            // elsewhere, such as the grid.
            if (!this.txtFilter.Focused)
            {
                this.lblOK_Click(null, null);
            }
        }

        private void InitialDataGrid()
        {
            // Only Key and Value get column styles, in that order, and lblOK_Click relies on
            // column 0 being Key and column 1 being Value.
            DataGridTableStyle style = new DataGridTableStyle {
                MappingName = "tkeyValue"
            };
            DataGridTextBoxColumn column = new DataGridTextBoxColumn {
                HeaderText = "编号",
                MappingName = "Key",
                Width = 98
            };
            DataGridTextBoxColumn column2 = new DataGridTextBoxColumn {
                HeaderText = "名称",
                MappingName = "Value",
                Width = 123
            };
            style.GridColumnStyles.Add(column);
            style.GridColumnStyles.Add(column2);
            this.dvGrid.TableStyles.Add(style);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.txtFilter = new TextBox();
            this.bindingSource1 = new BindingSource(this.components);
            this.dvGrid = new DataGrid();
            this.lblOK = new LinkLabel();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            base.SuspendLayout();
            this.panBottom.Controls.Add(this.lblOK);
            this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
            this.panBottom.Controls.SetChildIndex(this.lblOK, 0);
            this.lblExit.BackColor = Color.FromArgb(61, 159, 198);
            this.lblExit.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            this.lblExit.ForeColor = Color.Yellow;
            this.lblExit.Location = new Point(3, 6);
            this.panMain.Controls.Add(this.txtFilter);
            this.panMain.Controls.Add(this.label1);
            this.panMain.Controls.Add(this.dvGrid);
            this.label1.Font = new Font("Tahoma", 9f, FontStyle.Regular);
            this.label1.Location = new Point(12, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "编号/名称:";
            this.txtFilter.Font = new Font("Tahoma", 9f, FontStyle.Regular);
            this.txtFilter.Location = new Point(88, 5);
            this.txtFilter.MaxLength = 30;
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new Size(149, 21);
            this.txtFilter.TabIndex = 13;
            this.txtFilter.TextChanged += new EventHandler(this.txtFilter_TextChanged);
            this.dvGrid.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dvGrid.DataSource = this.bindingSource1;
            this.dvGrid.Font = new Font("Arial", 9f, FontStyle.Regular);
            this.dvGrid.Location = new Point(3, 31);
            this.dvGrid.Name = "dvGrid";
            this.dvGrid.RowHeadersVisible = false;
            this.dvGrid.Size = new Size(234, 224);
            this.dvGrid.TabIndex = 15;
            this.dvGrid.DoubleClick += new EventHandler(this.dvGrid_DoubleClick);
            this.lblOK.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            this.lblOK.ForeColor = Color.Yellow;
            this.lblOK.Location = new Point(171, 6);
            this.lblOK.Name = "lblOK";
            this.lblOK.Size = new Size(66, 20);
            this.lblOK.TabIndex = 2;
            this.lblOK.Text = "确定[OK]";
            this.lblOK.Click += new EventHandler(this.lblOK_Click);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new Size(240, 288);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Location = new Point(0, 0);
            base.Name = "FrmFilter";
            this.Text = "FrmReceive";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            base.ResumeLayout(false);
        }

        private void lblOK_Click(object sender, EventArgs e)
        {
            if (this.dvGrid.CurrentRowIndex >= 0)
            {
                int currentRowIndex = this.dvGrid.CurrentRowIndex;
                // Cells are read by displayed row position, so the result follows the filtered
                // view.
                this.Key = this.dvGrid[currentRowIndex, 0].ToString();
                this.Value = this.dvGrid[currentRowIndex, 1].ToString();
                // On a form shown with ShowDialog this closes it, and the caller then reads Key
                // and Value.
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("请选择数据!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(this._title);
            base.OnActivated(e);
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            string searchValue = this.txtFilter.Text;
            if (!string.IsNullOrEmpty(searchValue))
            {
                // Case-sensitive substring match on either field. For example, filter "12" keeps
                // Key "A120" or Value "Box 12". An empty filter rebinds the full cached list.
                this.bindingSource1.DataSource = this.datasource.FindAll(p => p.Key.Contains(searchValue) || p.Value.Contains(searchValue));
                this.bindingSource1.ResetBindings(false);
            }
            else
            {
                this.bindingSource1.DataSource = this.datasource;
                this.bindingSource1.ResetBindings(false);
            }
        }

        private void dvGrid_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on a selected row acts like OK.
            if (this.dvGrid.CurrentRowIndex >= 0)
            {
                this.lblOK_Click(null, null);
            }
        }

        public Func<List<tKeyValue>> DataSource { get; set; }

        public string Key { get; private set; }

        public string Value { get; private set; }
    }
}
