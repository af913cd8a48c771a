/*
 * Edits the updater's stored settings. OnLoad fills the fields from ReadConfig, and pressing Enter
 * checks the URL, writes the values back through Save and closes the form. Escape closes the form
 * without saving. The version is shown, but Save does not write it.
 */
using System;
using System.Windows.Forms;
using ZenbeNia.Ord.Utility;

namespace ZenbeNia.UpdateModule.Configure {
    /// <summary>
    /// 修改配置
    /// </summary>
    public partial class FrmConfigure : Form {
        public FrmConfigure() {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            this.txt_URL.Text = ReadConfig.GetValue("Url");
            string requ = ReadConfig.GetValue("IsRequest");
            // A missing or empty value leaves the box unchecked; any other text must be "True" or
            // "False" in any case, or bool.Parse throws.
            this.chk_ask.Checked = !String.IsNullOrEmpty(requ) && bool.Parse(requ);
            // The version string goes both to the label and to Tag.
            this.Tag = (this.lbl_Ver.Text = ReadConfig.GetValue("Ver"));
            this.txt_Appfile.Text = ReadConfig.GetValue("Appfile");
            this.txt_EID.Text = ReadConfig.GetValue("EnterpriseID");
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            switch (e.KeyValue) {
                // KeyPreview is on, so these keys reach the form even while a text box has focus.
                case (int)Keys.Enter: // OK键保存配置
                    if (String.IsNullOrEmpty(this.txt_URL.Text)) {
                        MessageBox.Show("更新URL地址不能为空!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    } else {
                        try {
                            this.Save();
                            MessageBox.Show("配置保存成功!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            this.Close();
                        } catch (Exception ex) {
                            MessageBox.Show("配置保存失败\n" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        }
                    }
                    break;
                case (int)Keys.Escape: // Esc键
                    this.Close();
                    break;
            }
        }

        private void Save() {
            ReadConfig.Save("Url", this.txt_URL.Text.Trim());
            ReadConfig.Save("EnterpriseID", this.txt_EID.Text.Trim());
            // Written as "True" or "False", which bool.Parse in OnLoad reads back.
            ReadConfig.Save("IsRequest", this.chk_ask.Checked.ToString().Trim());
            ReadConfig.Save("Appfile", this.txt_Appfile.Text.Trim());
        }

        private void txt_URL_KeyDown(object sender, KeyEventArgs e) {
            // Shared by all three text boxes; ShiftKey or F19 toggles the input method.
            if (e.KeyValue == (int)Keys.ShiftKey || e.KeyValue == (int)Keys.F19) {
                InputMethod.SwitchInput();
            }
        }
    }
}
