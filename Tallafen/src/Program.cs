/*
 * Runs Upgrade.Apply first; only when it returns false is the login form created, kept in Login
 * for other forms, and run.
 */
using System;
using System.Windows.Forms;
using Tallafen.PlatForm;

namespace Tallafen
{
    internal static class Program
    {

        /// <summary>
        /// 登录窗体
        /// </summary>
        public static FrmLogin Login;

        [MTAThread]
        private static void Main(string[] args)
        {
            if (!Upgrade.Apply())
            {
                Login = new FrmLogin();
                Application.Run(Login);
            }
        }
    }
}
