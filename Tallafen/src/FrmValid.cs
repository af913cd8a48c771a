/*
 * Provides a password dialog cached per title. GetInstance returns the stored form for a title, or
 * builds a new one when there is none or the stored one is disposed. The expected password is a
 * static field shared by every instance, so SetPassword on any one changes it for all. OK or Enter
 * compares the box with it: a match sets DialogResult.OK, a miss shows an error and clears the
 * box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenbeNia.Ord.Control;

namespace Tallafen
{
    /// <summary>
    /// 密码验证: 每个标题一个窗体, 都验证 SetPassword 设定的配置密码
    /// </summary>
    public class FrmValid : Form
    {
        /// <summary>
        /// Keyed by title; a disposed form found here is replaced on the next GetInstance call
        /// instead of being returned.
        /// </summary>
        private static readonly Dictionary<string, FrmValid> instances = new Dictionary<string, FrmValid>();
        private static string password = string.Empty;
        private readonly TextboxEx txtPwd = new TextboxEx();

        public static FrmValid GetInstance(string title)
        {
            FrmValid form;
            if (!instances.TryGetValue(title, out form) || form.IsDisposed)
            {
                // The chained assignment stores the new form and keeps it in form in one step,
                // overwriting any disposed entry.
                instances[title] = form = new FrmValid(title);
            }
            return form;
        }

        private FrmValid(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(220, 90);
            // KeyPreview lets OnKeyDown see Enter before the focused control does, so Enter checks
            // the password from any control.
            KeyPreview = true;
            Label label = new Label();
            label.Text = title;
            label.Location = new Point(8, 8);
            label.Size = new Size(204, 20);
            txtPwd.Name = "txtPwd";
            txtPwd.PasswordChar = '*';
            txtPwd.Location = new Point(8, 32);
            txtPwd.Size = new Size(204, 22);
            Button ok = new Button();
            ok.Text = "确定";
            ok.Location = new Point(40, 60);
            ok.Size = new Size(64, 24);
            ok.Click += delegate { Check(); };
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.Location = new Point(116, 60);
            cancel.Size = new Size(64, 24);
            // Clicking this button sets the form's DialogResult to Cancel without running Check;
            // as CancelButton it also answers the Esc key.
            cancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label, txtPwd, ok, cancel });
            CancelButton = cancel;
        }

        public void SetPassword(string pwd)
        {
            // A null argument is stored as an empty string, so Check never compares against null.
            password = pwd ?? string.Empty;
        }

        protected override void OnActivated(EventArgs e)
        {
            // The box is cleared on every activation, so a reused instance does not show an
            // earlier entry.
            txtPwd.Text = string.Empty;
            txtPwd.Focus();
            base.OnActivated(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Check();
            }
            base.OnKeyDown(e);
        }

        private void Check()
        {
            if (txtPwd.Text == password)
            {
                // Setting DialogResult ends the dialog when the form is shown with ShowDialog.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("密码错误!", Text, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                txtPwd.Text = string.Empty;
                txtPwd.Focus();
            }
        }
    }
}
