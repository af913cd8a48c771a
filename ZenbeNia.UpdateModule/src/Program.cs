/*
 * Command-line entry point for the updater: with no arguments it shows a usage message. Otherwise
 * it reads only the first argument and chooses a mode from it. The modes open the download, apply
 * or configure window, or run an update check with no window.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using ZenbeNia.UpdateModule.Configure;

namespace ZenbeNia.UpdateModule
{
    class Program
    {
        static void Main(string[] args)
        {
            // No arguments: show the usage text and exit.
            if (args.Length == 0)
            {
                MessageBox.Show("参数列表:\n\n带提示界面的下载：UIupgrade\n配置：configure\nUI应用更新：UIApply");
                return;
            }

            if ( args.Length > 0 )
            {
                // Lowercased so that UIupgrade, UIApply and similar spellings match the lowercase
                // cases below.
                string tmp = args[0].ToLower();
                // A form like pid=1234 becomes the key pid plus process id 1234, which is stored
                // for other code to read.
                if (tmp.IndexOf("pid") > -1)
                {
                    string[] tmpstrings = tmp.Split('=');
                    tmp = tmpstrings[0];
                    CommonVaribles.MainAppProcessId = int.Parse( tmpstrings[1] );
                }
                switch (tmp.ToLower())
                {
                    case "pid":
                        // Kills the process whose id was passed, then runs the same download
                        // window as upgrade.
                        Process proc = Process.GetProcessById( CommonVaribles.MainAppProcessId );
                        proc.Kill();
                        MainForm invokemainForm = new MainForm();
                        invokemainForm.ShowDialog();
                        invokemainForm.Dispose();
                        break;
                    case "uiapply":
                    case "apply":
                        ApplyForm applyForm = new ApplyForm();
                        applyForm.ShowDialog();
                        applyForm.Dispose();
                        break;
                    case "uiupgrade":
                    case "upgrade":
                        MainForm mainForm = new MainForm();
                        mainForm.ShowDialog();
                        mainForm.Dispose();
                        break;
                    case "check":
                        // Runs the update check and records its status without showing any window.
                        ZenbeNia.UpdateModule.Logic.DownLogic.Instance.CheckUpdateAndWriteStatus();
                        break;
                    case "configure":
                        FrmConfigure frmConfigure = new FrmConfigure();
                        frmConfigure.ShowDialog();
                        frmConfigure.Dispose();
                        break;
                    default:
                        // Unknown mode: show the same usage text as for no arguments.
                        MessageBox.Show("参数列表:\n\n带提示界面的下载：UIupgrade\n配置：configure\nUI应用更新：UIApply");
                        break;
                }
            }
        }
    }
}
