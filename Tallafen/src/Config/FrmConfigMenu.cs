/*
 * Builds the system configuration menu at run time and opens each sub-screen as a modal dialog.
 * The texts and clicks arrays are paired by index, and the buttons are stacked down panMain in
 * that order. The first four buttons call the HF1 to HF4 overrides of the View base. The fifth
 * button and the 5 key both open FrmInitdata.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tallafen.Properties;

namespace Tallafen.Config
{
    /// <summary>
    /// 系统配置 (登录界面 F4): F1 服务地址, F2 上传设置, F3 配置密码, F4 时间设置, 5 初始化数据
    /// (以登录界面输入的用户名和密码下载基础数据)
    /// </summary>
    public class FrmConfigMenu : ZenbeNia.Ord.Control.View
    {
        public FrmConfigMenu()
        {
            string[] texts = { "F1  服务地址", "F2  上传设置", "F3  配置密码", "F4  时间设置", "5  初始化数据" };
            EventHandler[] clicks = { delegate { HF1(); }, delegate { HF2(); }, delegate { HF3(); }, delegate { HF4(); }, delegate { Open(new FrmInitdata()); } };
            for (int i = 0; i < texts.Length; i++)
            {
                Button button = new Button();
                button.Text = texts[i];
                button.Font = new Font("Tahoma", 11F, FontStyle.Regular);
                // Rows are 48 pixels apart, so the fifth button (i = 4) sits at y = 14 + 4 × 48 =
                // 206.
                button.Location = new Point(40, 14 + i * 48);
                button.Size = new Size(160, 36);
                button.Click += clicks[i];
                panMain.Controls.Add(button);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            Program.Login.SetTitle(Resources.Tipsysconf);
            base.OnActivated(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // base.OnKeyPress still runs after the dialog closes, so the base sees the key as
            // well.
            if (e.KeyChar == '5')
            {
                Open(new FrmInitdata());
            }
            base.OnKeyPress(e);
        }

        private static void Open(Form form)
        {
            // The dialog is disposed once ShowDialog returns, so every open builds a fresh form.
            using (form)
            {
                form.ShowDialog();
            }
        }

        protected override void HF1()
        {
            Open(new FrmWeb());
        }

        protected override void HF2()
        {
            Open(new FrmUpSeting());
        }

        protected override void HF3()
        {
            Open(new FrmChangePwd());
        }

        protected override void HF4()
        {
            Open(new FrmTime());
        }
    }
}
