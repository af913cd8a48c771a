/*
 * Shows a delete menu whose buttons carry counts of local records, and lets the operator remove
 * records either in bulk or one at a time. On load, the caption of every tagged button is saved in
 * dispDict. Loading then asks thing for one count dictionary, looks up each button's tag in it and
 * appends that count to the caption; the ALL button shows the sum. Bulk handlers confirm, delete
 * by function through NetStation.Instance and rerun Loading so the counts match. Single handlers
 * open FrmDelWayBill modally for one function. Closing is refused until Loading has finished once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Tallafen.Bll.Goods;
using Tallafen.Bll;
using Tallafen.Bll.Station;
using Tallafen.Entity;
using Tallafen.Device;

namespace Tallafen
{
    public partial class FrmDelete : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Maps each button Tag to its caption as set by the designer, before any count is
        /// appended. Loading rebuilds every caption from here, so a second refresh gives "X(2)"
        /// rather than "X(5)(2)".
        /// </summary>
        private Dictionary<string, string> dispDict = new Dictionary<string, string>();
        /// <summary>
        /// Set only at the end of Loading; OnClosing cancels any close while it is still false.
        /// </summary>
        private volatile bool loaded = false;
        /// <summary>
        /// Source of the per-tag counts that Loading reads on each refresh.
        /// </summary>
        private Thing thing = new Thing();

        #region BEGIN_构造及析构

        public FrmDelete()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any close, including the one started by HExit, is cancelled while loaded is false, that
        /// is, until Loading has run to its end at least once.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!loaded)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }


        /// <summary>
        /// Close passes through OnClosing, so an exit request before loading completes has no
        /// effect.
        /// </summary>
        protected override void HExit()
        {
            Close();
        }


        protected override void OnClosed(EventArgs e)
        {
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

        #endregion END_构造及析构

        #region BEGIN_加载界面

        protected override void OnLoad(EventArgs e)
        {
            // Key preview stays off until Loading turns it back on, so the form does not intercept
            // keys while the counts are being read.
            base.KeyPreview = false;

            // This must run before Loading changes any Text, so the saved captions carry no count.
            // Tags must be distinct, since Dictionary.Add throws on a duplicate key; the designer
            // gives each tagged button a different one, and untagged buttons are left out.
            foreach (Control ctl in panMain.Controls)
            {
                if (ctl is Button && ctl.Tag != null)
                {
                    dispDict.Add(ctl.Tag.ToString(), ctl.Text);
                }
            }

            // The buttons stay disabled until Loading has filled in the counts.
            panMain.Enabled = false;

             Loading();
               
            
            base.OnLoad (e);
        }

        /// <summary>
        /// Empty override; all loading happens synchronously in OnLoad through Loading.
        /// </summary>
        protected override void DelayLoad()
        {
        }

        /// <summary>
        /// Refreshes every tagged caption from one fresh count dictionary; it is called on load and
        /// again after each bulk delete.
        /// </summary>
        private void Loading()
        {
            // Fetched once per refresh and handed to GetrecordFromList for each tag, instead of
            // querying once per button.
            Dictionary<string, int> listOrderCount = thing.GetNonUprecord();

            int count = 0;

            foreach (Control ctl in panMain.Controls)
            {
                // The ALL button is skipped here because its count is the sum of the others and is
                // set after the loop; untagged single-delete buttons keep their plain caption.
                if (ctl is Button && ctl.Tag != null && ctl.Tag.ToString() != "ALL")
                {
                    int orderCount = thing.GetrecordFromList(ctl.Tag.ToString(), listOrderCount);
                    // For example, a button tagged "02" whose saved caption is X and whose count
                    // comes back as 3 now reads "X(3)", and 3 is added to the total.
                    ctl.Text = string.Format("{0}({1})", dispDict[ctl.Tag.ToString()], orderCount);
                    count += orderCount;
                }
            }

            // With counts of 3, 0 and 5 on the other tagged buttons, the ALL button shows its
            // saved caption followed by "(8)".
            btnDelAll.Text = string.Format("{0}({1})", dispDict["ALL"], count);

            // Closing, the buttons and key preview are enabled again only after every caption has
            // been set.
            loaded = true;
            panMain.Enabled = true;

            base.KeyPreview = true;

        }

        #endregion END_加载界面

        protected override void OnActivated(EventArgs e)
        {
            // Each time the form becomes active, the shared title is set to the data-delete
            // caption.
            Program.Login.SetTitle(Properties.Resources.DataDelete);
            base.OnActivated(e);
        }

        #region BEGIN_<待发订单

        /// <summary>
        /// Bulk delete for one function. It asks Yes/No; on Yes it deletes through NetStation and
        /// calls Loading so the counts drop before the confirmation box appears. On No nothing
        /// changes.
        /// </summary>
        private void btnDelAllSend_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.DataDelallSend, Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelWayBill(tWayBill.Fuction.Send);
                Loading();

                MessageBox.Show(Properties.Resources.DataDeletedSend, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Opens a modal dialog limited to the Send function and disposes it once it closes.
        /// Loading is not called afterwards, so the captions keep the counts from the last refresh.
        /// </summary>
        private void btnDelSend_Click(object sender, EventArgs e)
        {
            Tallafen.FrmDelWayBill fDelWayBill = new FrmDelWayBill(tWayBill.Fuction.Send);
            fDelWayBill.ShowDialog();
            fDelWayBill.Dispose();
        }

        #endregion END_<待发订单

        #region BEGIN_<待到订单

        /// <summary>
        /// Follows the same confirm, delete, refresh and report sequence as the send handler, for
        /// ComeIn.
        /// </summary>
        private void btnDelAllComeIn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.DataDelallComeIn, Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelWayBill(tWayBill.Fuction.ComeIn);
                Loading();
                MessageBox.Show(Properties.Resources.DataDeletedComeIn, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnDelComeIn_Click(object sender, EventArgs e)
        {
            FrmDelWayBill fDelWayBill = new FrmDelWayBill(tWayBill.Fuction.ComeIn);
            fDelWayBill.ShowDialog();
            fDelWayBill.Dispose();
        }

        #endregion END_<待到订单

        #region BEGIN_<上交中转

        /// <summary>
        /// Same bulk sequence for GiveOut; its button carries tag "04", so its count updates on
        /// refresh.
        /// </summary>
        private void btnDelAllGiveOut_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.DataDelallGiveout, Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelWayBill(tWayBill.Fuction.GiveOut);
                Loading();
                MessageBox.Show(Properties.Resources.DataDeletedGiveout, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnDelGiveOut_Click(object sender, EventArgs e)
        {
            FrmDelWayBill fDelWayBill = new FrmDelWayBill(tWayBill.Fuction.GiveOut);
            fDelWayBill.ShowDialog();
            fDelWayBill.Dispose();
        }

        #endregion END_<上交中转

        #region BEGIN_<当前签收

        /// <summary>
        /// Same bulk sequence for SignIn, wired to the button named btnDellAllSignIn.
        /// </summary>
        private void btnDellAllSignIn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.DataDelallSign, Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelWayBill(tWayBill.Fuction.SignIn);
                Loading();
                MessageBox.Show(Properties.Resources.DataDeletedSign, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnDelSignIn_Click(object sender, EventArgs e)
        {
            FrmDelWayBill fDelWayBill = new FrmDelWayBill(tWayBill.Fuction.SignIn);
            fDelWayBill.ShowDialog();
            fDelWayBill.Dispose();
        }

        #endregion END_<当前签收

        #region BEGIN_<错误运单

        /// <summary>
        /// Same bulk sequence for WrongBill, whose button carries tag "13".
        /// </summary>
        private void btnDelAllWrong_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.DataDelallError, Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelWayBill(tWayBill.Fuction.WrongBill);
                Loading();
                MessageBox.Show(Properties.Resources.DataDeletedError, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnDelWrong_Click(object sender, EventArgs e)
        {
            FrmDelWayBill fDelWayBill = new FrmDelWayBill(tWayBill.Fuction.WrongBill);
            fDelWayBill.ShowDialog();
            fDelWayBill.Dispose();

        }

        #endregion END_<错误运单

        #region BEGIN_<所有运单

        /// <summary>
        /// Uses DelAllWayBill, a single call that is not tied to one function, instead of calling
        /// DelWayBill for each function; the refresh that follows resets every count.
        /// </summary>
        private void btnDelAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.DataDelall, Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelAllWayBill();

                Loading();
                MessageBox.Show(Properties.Resources.DataDeletedall, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

    
        #endregion END_<所有运单

        /// <summary>
        /// Per-record dialog for the BagIn function; this button has no Tag, so it shows no count.
        /// </summary>
        private void delBagSign_Click(object sender, EventArgs e)
        {
            FrmDelWayBill fDelWayBill = new FrmDelWayBill(tWayBill.Fuction.BagIn);
            fDelWayBill.ShowDialog();
            fDelWayBill.Dispose();
        }

        /// <summary>
        /// Bulk BagIn delete; Loading shows the count for this button's tag "05".
        /// </summary>
        private void btnDelALLBag_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.DataDelallBag, Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelWayBill(tWayBill.Fuction.BagIn);
                Loading();
                MessageBox.Show(Properties.Resources.DataDeleteBag, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Bulk delete of Stay records; the prompt and the confirmation here are literal strings,
        /// not resources.
        /// </summary>
        private void btnDelStay_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("是否删除所有留仓信息", Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelWayBill(tWayBill.Fuction.Stay);
                Loading();
                MessageBox.Show("留仓记录已删除", Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
               
            }
        }

        /// <summary>
        /// Bulk delete of WholeWeight records, followed by the same refresh so the count for tag
        /// "11" updates.
        /// </summary>
        private void btnDelAllWholeWeight_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("是否删除所有整包称重记录", Properties.Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                NetStation.Instance.DelWayBill(tWayBill.Fuction.WholeWeight);
                Loading();
                MessageBox.Show("整包称重记录已删除!", Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

            }
        }

        /// <summary>
        /// Single-record WholeWeight dialog, wired up in the designer under the _Click_1 name.
        /// </summary>
        private void btnDelWholeWeight_Click_1(object sender, EventArgs e)
        {
            FrmDelWayBill fDelWayBill = new FrmDelWayBill(tWayBill.Fuction.WholeWeight);
            fDelWayBill.ShowDialog();
            fDelWayBill.Dispose();
        }
    }
}
