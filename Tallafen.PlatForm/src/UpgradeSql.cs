/*
 * Runs new statements from tallafen.sql, which sits beside the executing assembly, by passing them
 * one line at a time to a caller-supplied delegate. It compares the script's MD5 with that of a
 * backup copy in SqlscripteBackup and scans the script only when they differ. After a statement
 * runs, the script overwrites the backup, so an unchanged script is skipped next time.
 */
#region Using

using System;
using System.IO;
using System.Reflection;
using Tallafen.PlatForm.Common.Utility;

#endregion

namespace Tallafen.PlatForm {
    /// <summary>
    /// 升级数据库时调用Upgrade(returnValue,mtd_ExecuteSql)
    /// </summary>
    public static class UpgradeSql {
        /// <summary>
        /// 当前文件路径
        /// </summary>
        private static string _currentPath;

        /// <summary>
        /// 静态构造函数获取以下信息
        /// </summary>
        static UpgradeSql() {
            // 文件当前路径
            _currentPath = string.Empty;
            // CodeBase is a file URI, and LocalPath turns it into a filesystem path.
            _currentPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        }

        public static void Upgrade(decimal preUpdateVersion, Action<string> ExecuteSqlscript) {
            if (null == ExecuteSqlscript)
            {
                return;
            }

            var CurSqlScriptVer = preUpdateVersion;
            var ISSQLSUCCESS = false;

            var SqlScriptPath = string.Format("{0}\\tallafen.sql", _currentPath);
            var DestSqlScriptPath = string.Format("{0}\\SqlscripteBackup\\tallafen.sql", _currentPath);

            // An empty hash marks a missing or unreadable script, which skips the upgrade.
            var curMd5 = File.Exists(SqlScriptPath) ? MD5Valid.MD5FileHash(SqlScriptPath) : string.Empty;
            var destMd5 = File.Exists(DestSqlScriptPath) ? MD5Valid.MD5FileHash(DestSqlScriptPath) : string.Empty;

            // With no backup, destMd5 is empty, so any readable script gets processed.
            if (0 < curMd5.Length && curMd5 != destMd5) {
                using (var sr = new StreamReader(SqlScriptPath)) {
                    var isReadLine = false;

                    while (-1 != sr.Peek()) {
                        var sqlLine = sr.ReadLine();
                        if (false == isReadLine)
                        {
                            // For example, "--VER:2.5" parses to 2.5. With preUpdateVersion 2.0,
                            // every later line is taken, and later markers are not compared.
                            if (6 < sqlLine.Length && "--ver:" == sqlLine.Substring(0, 6).ToLower())
                            {
                                var verSqlNo = new decimal(0);
                                try
                                {
                                    verSqlNo = decimal.Parse(sqlLine.Substring(6));
                                }
                                catch
                                {
                                    // Nothing has executed before a marker qualifies, so the
                                    // backup stays untouched.
                                    ISSQLSUCCESS = false;
                                    break;
                                }

                                if (verSqlNo > CurSqlScriptVer)
                                {
                                    isReadLine = true;
                                }
                            }
                        }
                        else
                        {
                            // Blank lines and "--" lines are skipped, including later version
                            // markers.
                            if (0 == sqlLine.Trim().Length || (2 <= sqlLine.Length && "--" == sqlLine.Substring(0, 2)))
                            {
                                continue;
                            }

                            // Each line is a separate call, so a statement spanning lines arrives
                            // in pieces.
                            ExecuteSqlscript(sqlLine);
                            ISSQLSUCCESS = true;
                        }
                    }
                    sr.Close();
                }

                // If no line qualified, the backup is not updated and the script is rescanned on
                // the next call.
                if (ISSQLSUCCESS)
                {
                    var destDic = Path.GetDirectoryName(DestSqlScriptPath);
                    if (false == Directory.Exists(destDic))
                    {
                        Directory.CreateDirectory(destDic);
                    }

                    File.Copy(SqlScriptPath, DestSqlScriptPath, true);
                }
            }
        }
    }
}
