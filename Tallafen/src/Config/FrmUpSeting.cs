/*
 * Edits two upload settings, the auto-upload flag and the upload interval in minutes, on the
 * shared ConfigParam that ConfigLogic holds. DelayLoad copies the stored values into the controls,
 * and the change handlers of both controls mark the form as modified. Saving through the F4 key or
 * the link checks the input, writes both values back and persists the whole configuration. HExit
 * uses the modified flag to decide whether to offer a save before closing.
 */
using System;
using System.Windows.Forms;
using ZenbeNia.Ord.Control;
using Tallafen.Entity;
using ZenbeNia.Ord.Utility;
using ZenbeNia;
using Tallafen.Properties;
namespace Tallafen.Config
{
    public partial class FrmUpSeting : ZenbeNia.Ord.Control.View
    {
        /// <summary>
        /// Set by either control's change event and cleared after loading or after a successful
        /// save; HExit reads it to decide whether to ask.
        /// </summary>
        private bool IsChanged = false;


        public FrmUpSeting()
        {
            InitializeComponent();
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle("上传设置");
            base.OnActivated(e);
        }

        protected override void DelayLoad()
        {
            chkAutoUp.Checked = ConfigLogic.Instance.GetParams<ConfigParam>().UpLoad;
            txtTime.Text = ConfigLogic.Instance.GetParams<ConfigParam>().UpInterval;
            // Setting Checked and Text above fires the change handlers, so the flag is reset here;
            // otherwise every freshly loaded form would count as modified.
            IsChanged = false;
        }

        protected override void HExit()
        {
            if (IsChanged)
            {
                if (MessageBox.Show("是否保存修改?"
                             , "系统提示!"
                             , MessageBoxButtons.YesNo
                             , MessageBoxIcon.Question
                             , MessageBoxDefaultButton.Button1)
                             == DialogResult.Yes)
                {
                    // The form closes only if the save clears IsChanged; after a failed check or a
                    // failed save the test below still sees true, so the form stays open.
                    HF4();
                }
                else
                {
                    Close();
                }
                
            }

            if (!IsChanged)
            {
                Close();
            }
        }

        protected override void HF4()
        {
            // The F4 key and the link share one save path; the handler does not use its arguments.
            lnkF4_Click(null, null);
        } 

        private void lnkF4_Click(object sender, EventArgs e)
        {
            // An empty interval is refused only when auto-upload is on; with it off, the empty
            // text is stored as is. A value of 3 fails the 5-minute minimum below, while 5 passes.
            if (string.IsNullOrEmpty(txtTime.Text))
            {            
                if (chkAutoUp.Checked)
                {
                    MessageBox.Show("请输入上传间隔时间!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    txtTime.Focus();
                    return;
                }
            }
            else
            {
                if (int.Parse(txtTime.Text) < 5)
                {
                    MessageBox.Show("上传间隔时间最小为5分钟!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    txtTime.Focus();
                    return;
                }
            }
            ConfigLogic.Instance.GetParams<ConfigParam>().UpLoad = chkAutoUp.Checked;
            ConfigLogic.Instance.GetParams<ConfigParam>().UpInterval = txtTime.Text;
            // The parameters are already changed in memory at this point; if SaveConfig throws,
            // the message is logged and IsChanged stays true.
            try
            {
                ConfigLogic.Instance.SaveConfig();
                MessageBox.Show("保存成功!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                IsChanged = false;
            }
            catch (Exception ex)
            {
                Log.WriteLog("配置保存失败", ex.Message);
                MessageBox.Show("保存失败!", "保存", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        private void chkAutoUp_CheckStateChanged(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void txtTime_TextChanged(object sender, EventArgs e)
        {
            IsChanged = true;
        }
    }
}
