/*
 * Lets the user set a new configuration password. F3 or a click on the bottom link runs HF3, which
 * checks both text boxes, stores the value in the shared ConfigLogic parameters and saves the
 * configuration.
 */
using System;
using System.Windows.Forms;
using Tallafen.Entity;
using ZenbeNia.Ord.Control;
using ZenbeNia.Ord.Utility;

namespace Tallafen.Config
{
    public partial class FrmChangePwd : ZenbeNia.Ord.Control.View
    {
        public FrmChangePwd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This runs on every activation, not only the first, so the shared login window gets this
        /// form's title back whenever the user returns to it.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Properties.Resources.TipPwdChg);
            base.OnActivated(e);
        }

        protected override void HExit()
        {
            Close(); 
        }

        private void linkLabel1_Click(object sender, EventArgs e)
        {
            HF3();
        }

        protected override void HF3()
        {
            // Emptiness is checked before equality, so two empty boxes give the empty-password
            // warning; "abc" and "abd" pass this check and reach the mismatch warning.
            if (string.IsNullOrEmpty(txtP1.Text) || string.IsNullOrEmpty(txtP2.Text))
            {
                MessageBox.Show(Properties.Resources.PwdEmpty, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (txtP2.Text != txtP1.Text)
            {
                MessageBox.Show(Properties.Resources.Pwd2Fail, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Any exception from reading the parameters or saving is caught and reported as a
            // failure. If only SaveConfig throws, the new password is already set in memory.
            try
            {
                ConfigLogic.Instance.GetParams<ConfigParam>().Password = txtP1.Text;
                ConfigLogic.Instance.SaveConfig();
                MessageBox.Show(Properties.Resources.PwdChgOK, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show(Properties.Resources.PwdChgFail, Properties.Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
