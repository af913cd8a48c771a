/*
 * Shows, for each upload function, how many records are still waiting to be uploaded, and uploads
 * the checked functions on request. Loading rebuilds the list from the shared function table,
 * keeping each function code in the row's Tag and checking rows with pending records. HF1, also
 * run by the upload link, collects the checked rows, asks for confirmation, runs the upload with
 * progress messages, reports any failure and then calls Loading again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tallafen.Bll;
using Tallafen.Bll.Goods;
using Tallafen.Properties;
using ZenbeNia;
using ZenbeNia.Ord.Control;

namespace Tallafen.UP
{
    /// <summary>
    /// 数据上传: 按功能列出未上传的记录数, 选中的功能立即上传
    /// </summary>
    public class FrmUp : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// 上传的功能 (与自动上传相同): 功能号 => 名称
        /// </summary>
        private static readonly Dictionary<string, string> operationTypeList = ScheduleUp.OperationTypes;

        private Thing thing = new Thing();

        public FrmUp()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            Loading();
            this.listView1.Focus();
            base.OnLoad(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.DataUp);
            base.OnActivated(e);
        }

        protected override void HExit()
        {
            Close();
        }

        /// <summary>
        /// 刷新各功能的未上传记录数; 有记录的功能选中
        /// </summary>
        private void Loading()
        {
            // Pending counts are fetched once per refresh, and each function's count is then taken
            // from this dictionary.
            Dictionary<string, int> listOrderCount = thing.GetNonUprecord();

            // Repainting is held off while the items are cleared and rebuilt, and EndUpdate below
            // turns it back on.
            listView1.BeginUpdate();
            listView1.Items.Clear();
            foreach (KeyValuePair<string, string> pair in operationTypeList)
            {
                int orderCount = thing.GetrecordFromList(pair.Key, listOrderCount);
                ListViewItem item = new ListViewItem(new string[] { pair.Value, orderCount.ToString() });
                // HF1 reads this function code back as the upload key.
                item.Tag = pair.Key;
                // A function with, say, 3 pending records starts checked and one with 0 starts
                // unchecked, though the user can change either.
                item.Checked = orderCount > 0;
                listView1.Items.Add(item);
            }
            listView1.EndUpdate();
        }

        private void lnkUp_Click(object sender, EventArgs e)
        {
            HF1();
        }

        /// <summary>
        /// 上传选中的功能
        /// </summary>
        protected override void HF1()
        {
            Dictionary<string, string> upType = new Dictionary<string, string>();
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.Checked)
                {
                    // The keys come from the function table's keys, so Add never meets a
                    // duplicate; Text is the first column, the function name.
                    upType.Add((string)item.Tag, item.Text);
                }
            }
            // When nothing is checked, the user is warned and the confirmation prompt is skipped.
            if (upType.Count == 0)
            {
                MessageBox.Show(Resources.UpNochoice, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            if (MessageBox.Show(Resources.AskUpChoice, Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                return;
            }

            // The failure is kept and shown after the progress dialog has closed.
            string error = null;
            AsyncExecute.Show(Resources.DataUp, Resources.DataUping, exe =>
            {
                try
                {
                    // The progress dialog's SetMessage is handed in so the upload can report its
                    // steps.
                    DataTransfer.Instance.UpSync(upType, exe.SetMessage);
                }
                catch (Exception ex)
                {
                    // The exception is logged and only its message is kept, so it does not escape
                    // the delegate.
                    Log.WriteLog(ex);
                    error = ex.Message;
                }
            }, null, false, true);

            if (error != null)
            {
                MessageBox.Show(Resources.WebUpError + "\r\n" + error, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            // Counts are reloaded whether the upload succeeded or failed, so the rows show what is
            // still pending.
            Loading();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.LinkLabel lnkUp;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUp));
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lnkUp = new System.Windows.Forms.LinkLabel();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.lnkUp);
            // 
            // lblExit
            // 
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.listView1);
            this.panMain.Controls.Add(this.label1);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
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
            // lnkUp
            // 
            this.lnkUp.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            resources.ApplyResources(this.lnkUp, "lnkUp");
            this.lnkUp.ForeColor = System.Drawing.Color.Yellow;
            this.lnkUp.Name = "lnkUp";
            this.lnkUp.Click += new System.EventHandler(this.lnkUp_Click);
            // 
            // FrmUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmUp";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
