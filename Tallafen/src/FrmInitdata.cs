/*
 * Builds a download page that lists each entry of ClientXml.Instance.DownList as a checked item,
 * showing the entry's Value as the text and keeping its ClientName in the item's Tag. The F1
 * link's click handler calls HF1. HF1 collects the Tags of the checked items, refuses an empty
 * selection and asks for confirmation. It then passes the names to
 * DataTransfer.Instance.DataDownload inside AsyncExecute.Show, with exe.SetMessage as the callback
 * through which the download can post message text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Tallafen.Bll;
using Tallafen.Properties;
using ZenbeNia.Ord.Control;
using ZenbeNia.Web.Analysis;

namespace Tallafen
{
    /// <summary>
    /// 基础数据下载: 选中的基础数据从服务器下载, 替换本地的旧数据
    /// </summary>
    public class FrmInitdata : ZenbeNia.Ord.Control.View
    {
        private readonly ListView lstItems = new ListView();
        private readonly LinkLabel lnkDown = new LinkLabel();

        public FrmInitdata()
        {
            Label label = new Label();
            label.Text = Resources.MsgDownItem;
            label.Location = new Point(8, 8);
            label.Size = new Size(224, 20);
            lstItems.CheckBoxes = true;
            lstItems.View = System.Windows.Forms.View.List;
            lstItems.Location = new Point(8, 30);
            lstItems.Size = new Size(224, 220);
            // Items are added in the dictionary's enumeration order and all start checked, so by
            // default every listed entry is downloaded.
            foreach (ClientXml.Down down in ClientXml.Instance.DownList.Values)
            {
                ListViewItem item = new ListViewItem(down.Value);
                // HF1 passes on the Tag, not the shown text, so the two must stay paired here.
                item.Tag = down.ClientName;
                item.Checked = true;
                lstItems.Items.Add(item);
            }
            panMain.Controls.Add(label);
            panMain.Controls.Add(lstItems);
            lnkDown.Text = Resources.TipDown + "[F1]";
            lnkDown.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            lnkDown.ForeColor = Color.Yellow;
            lnkDown.Location = new Point(2, 6);
            lnkDown.Size = new Size(120, 20);
            // The anonymous handler ignores the click arguments and runs the same path as the F1
            // key.
            lnkDown.Click += delegate { HF1(); };
            panBottom.Controls.Add(lnkDown);
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.TitleDataDown);
            base.OnActivated(e);
        }

        protected override void HF1()
        {
            List<string> items = new List<string>();
            foreach (ListViewItem item in lstItems.Items)
            {
                if (item.Checked)
                {
                    // The cast relies on the constructor having stored a string in each Tag.
                    items.Add((string)item.Tag);
                }
            }
            // With nothing checked, the prompt shown above the list doubles as the warning, and no
            // download starts.
            if (items.Count == 0)
            {
                MessageBox.Show(Resources.MsgDownItem, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            if (MessageBox.Show(Resources.QDownAsk, Resources.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                AsyncExecute.Show(Resources.TitleDataDown, Resources.MsgBasicDown, exe =>
                {
                    // items is a fresh list built on each call, so checking or unchecking boxes
                    // after this point does not change what this download receives.
                    DataTransfer.Instance.DataDownload(items, exe.SetMessage);
                }, null, false, false);
            }
        }
    }
}
