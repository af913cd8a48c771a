/*
 * Lets the user edit the web service URL kept in the shared ConfigParam. OnLoad fills the box from
 * ConfigLogic and typing marks the form dirty. Saving through the link or HF4 writes the URL back,
 * persists the configuration and has DataTransfer refresh its URL, and HExit offers to save
 * unsaved edits.
 */
namespace Tallafen.Config
{
    using Tallafen.Bll;
    using Tallafen.Entity;
    using Tallafen.Properties;
    using ZenbeNia.Ord.Control;
    using ZenbeNia.Ord.Utility;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmWeb : ZenbeNia.Ord.Control.View
    {
        private IContainer components;
        /// <summary>
        /// Dirty flag. Any text change sets it, and load or a successful save clears it; HExit
        /// reads it to decide whether to prompt.
        /// </summary>
        private bool IsChanged;
        private LinkLabel lblSave;
        private Label label1;
        private TextboxEx txtURL;

        public FrmWeb()
        {
            this.InitializeComponent();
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
            // Trace: answer Yes and the save succeeds, so the flag is cleared and the second check
            // closes the form; if the save fails the flag stays set and the form stays open.
            // Answer No and the form closes here, and the still-set flag skips the second check.
            if (this.IsChanged)
            {
                if (MessageBox.Show("是否保存修改?", "系统提示!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    this.HF4();
                }
                else
                {
                    base.Close();
                }
            }
            if (!this.IsChanged)
            {
                base.Close();
            }
        }

        protected override void HF4()
        {
            try
            {
                // The parameter is set before SaveConfig and RefreshURL so both see the new value.
                // An exception in any step shows the failure message and leaves the flag set.
                ConfigLogic.Instance.GetParams<ConfigParam>().WebservicesURL = this.txtURL.Text;
                ConfigLogic.Instance.SaveConfig();
                DataTransfer.Instance.RefreshURL();
                MessageBox.Show(Resources.StationSaveOK, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                this.IsChanged = false;
            }
            catch
            {
                MessageBox.Show(Resources.StationSaveFail, Resources.TipInfo, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmWeb));
            this.lblSave = new LinkLabel();
            this.label1 = new Label();
            this.txtURL = new TextboxEx();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            base.SuspendLayout();
            this.panBottom.Controls.Add(this.lblSave);
            this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
            this.panBottom.Controls.SetChildIndex(this.lblSave, 0);
            this.lblExit.BackColor = Color.FromArgb(61, 159, 198);
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.ForeColor = Color.Yellow;
            this.panMain.Controls.Add(this.txtURL);
            this.panMain.Controls.Add(this.label1);
            resources.ApplyResources(this.lblSave, "lblSave");
            this.lblSave.ForeColor = Color.Yellow;
            this.lblSave.Name = "lblSave";
            this.lblSave.Click += new EventHandler(this.lblSave_Click);
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.txtURL.CanSelectedAll = true;
            this.txtURL.F2NotTab = false;
            this.txtURL.InputType = InputType.Normal;
            this.txtURL.InputXinhao = true;
            this.txtURL.LineBorder = true;
            resources.ApplyResources(this.txtURL, "txtURL");
            this.txtURL.Name = "txtURL";
            this.txtURL.Value = null;
            this.txtURL.XinhaotoChar = "";
            this.txtURL.TextChanged += new EventHandler(this.txtURL_TextChanged);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "FrmWeb";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void lblSave_Click(object sender, EventArgs e)
        {
            this.HF4();
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.TipServerURL);
            base.OnActivated(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            this.txtURL.Text = ConfigLogic.Instance.GetParams<ConfigParam>().WebservicesURL;
            // Setting Text above raises TextChanged, so the flag is reset here to let an unedited
            // form close without a prompt.
            this.IsChanged = false;
            base.OnLoad(e);
        }

        private void txtURL_TextChanged(object sender, EventArgs e)
        {
            this.IsChanged = true;
        }
    }
}
