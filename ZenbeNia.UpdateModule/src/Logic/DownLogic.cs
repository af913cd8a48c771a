/*
 * Singleton that runs the update workflow. CheckUpdate fetches the server's version and file list,
 * compares them with the application directory and builds the list of files to fetch, reusing
 * partial downloads when the recorded version and enterprise ID match. Downfile fetches one file
 * into the __Update folder as a .sp partial file, resumes with HTTP range requests, renames it and
 * verifies its MD5. It reports progress and results by posting window messages to the handle in
 * DownParam. Apply installs the downloaded files, backing up the replaced ones and restoring them
 * on failure. CheckUpdate must run before Downfile, since it fills in EnterprisePath for the
 * download URLs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ZenbeNia.UpdateModule.Component;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Threading;
using ZenbeNia.UpdateModule.Configure;
using ZenbeNia.UpdateModule.Ent;
using Message = Microsoft.WindowsCE.Forms.Message;

namespace ZenbeNia.UpdateModule.Logic
{
    public class DownLogic
    {
        /// <summary>
        /// Created when the type is first used, so the config reads in the constructor happen then,
        /// and a failure there surfaces as a type initialization error.
        /// </summary>
        private static readonly DownLogic _instance = new DownLogic();

        /// <summary>
        /// Directory of the running assembly, found by turning its CodeBase URI into a local path;
        /// it is both the install target and the parent of __Update.
        /// </summary>
        private string CurrentPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

        /// <summary>
        /// 本地企业ID
        /// </summary>
        private readonly string LocalEnterpriseID;

        /// <summary>
        /// 本地版本号
        /// </summary>
        private readonly double LocalVer;

        /// <summary>
        /// 服务端版本号
        /// </summary>
        private string ServerVer;

        /// <summary>
        /// 下载临时文件名
        /// </summary>
        public const string TempFile = "__downinfo.tmp";

        /// <summary>
        /// 请求更新
        /// </summary>
        public const string SuccessFile = "update.success";

        /// <summary>
        /// 已有最新版本
        /// </summary>
        public const string HasUpdate = "update.have";

        /// <summary>
        /// 服务端下载地址
        /// </summary>
        private readonly string URL;

        /// <summary>
        /// 本地升级文件存放路径
        /// </summary>
        private readonly string UpdatePath;

        /// <summary>
        /// 企业路径
        /// </summary>
        private string EnterprisePath;

        /// <summary>
        /// 本地升级文件存放路径
        /// </summary>
        public string LocalUpdatePath
        {
            get
            {
                return UpdatePath;
            }
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static DownLogic Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// 服务端版本
        /// </summary>
        public string ServerVersion
        {
            get
            {
                return ServerVer;
            }
        }

        private DownLogic()
        {
            // Trailing slashes are trimmed so that the later "{0}/..." formats add exactly one
            // separator.
            URL = ReadConfig.GetURL().TrimEnd('/');
            // Parsed as a double so versions compare numerically: server 1.5 is newer than local
            // 1.4, and "1.10" counts as 1.1, which is older than "1.9".
            LocalVer = double.Parse(ReadConfig.GetValue("Ver"));
            LocalEnterpriseID = ReadConfig.GetValue("EnterpriseID");
            UpdatePath = string.Format(@"{0}\__Update", CurrentPath);
        }

        #region 共用方法

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="obj">DownParam实体参数</param>
        public void Downfile(object obj)
        {
            // Any other argument type is ignored, and items already marked Complete are skipped.
            if (obj is DownParam)
            {
                DownParam param = obj as DownParam;
                if (!Directory.Exists(UpdatePath))
                {
                    Directory.CreateDirectory(UpdatePath);
                }

                if (!param.DownItem.Complete)
                {
                    // Partial data goes to name.sp and is renamed to the plain name only when the
                    // transfer ends, so an existing .sp file means an unfinished or unverified
                    // download.
                    string localFile = string.Format(@"{0}\{1}.sp", UpdatePath, param.DownItem.Name);

                    // -1 means there is no partial file; otherwise the value holds the bytes
                    // already on disk and becomes the resume offset.
                    int readCount = -1;
                    int toRead = param.DownItem.Length;

                    if (File.Exists(localFile))
                    {
                        //检查本地文件是否存在
                        FileInfo fileInfo = new FileInfo(localFile);
                        readCount = Convert.ToInt32(fileInfo.Length);
                    }

                    // The hash is computed only when the partial file is at least full length. A
                    // full-size .sp file with the wrong hash is deleted and fetched again from the
                    // start.
                    if (readCount >= toRead && param.DownItem.MD5 != MD5Valid.MD5ComputeHash(localFile))
                    {
                        //完整的续传文件校验失败, 重新下载
                        File.Delete(localFile);
                        readCount = -1;
                    }

                    // A full-size .sp file whose hash matched needs no network request; it is only
                    // renamed.
                    if (readCount >= toRead)
                    {
                        string oldFile = string.Format(@"{0}\{1}", UpdatePath, param.DownItem.Name);
                        //文件已经下载完成
                        if (File.Exists(oldFile))
                        {
                            // File.Move throws if the target exists, so the old copy is deleted
                            // first.
                            File.Delete(oldFile);
                        }

                        File.Move(localFile, oldFile);
                        // WM_END is posted before the final hash check, so the receiver learns
                        // that the transfer ended before it learns whether verification passed.
                        Message m = Message.Create(param.Handler, WMDown.WM_END, IntPtr.Zero, IntPtr.Zero);
                        MessageWindow.PostMessage(ref m);

                        if (param.DownItem.MD5 != MD5Valid.MD5ComputeHash(oldFile))
                        {
                            m = Message.Create(param.Handler, WMDown.WM_MD5, IntPtr.Zero, IntPtr.Zero);
                            MessageWindow.PostMessage(ref m);
                            if (File.Exists(oldFile))
                            {
                                File.Delete(oldFile);
                            }

                            Thread.Sleep(1000);
                        }

                        // Whatever the check above found, this branch ends by marking the item
                        // complete and posting WM_SUCCESS, which frees its slot in DownManager.
                        param.DownItem.Position = param.DownItem.Length;
                        param.DownItem.Start = false;
                        param.DownItem.Complete = true;
                        m = Message.Create(param.Handler, WMDown.WM_SUCCESS, IntPtr.Zero, IntPtr.Zero);
                        MessageWindow.PostMessage(ref m);
                    }
                    else
                    {
                        // Allows up to three attempts: the counter grows only after an MD5
                        // mismatch, and the check at the top gives up once it passes 2. Any
                        // exception instead ends the method at once, without another attempt.
                        int reTryCount = 0;
                        while (true)
                        {
                            if (reTryCount > 2) //重试三次
                            {
                                // On giving up, the item is marked Error rather than Complete and
                                // WM_SUCCESS is not posted, so DownManager's slot is not released.
                                param.DownItem.Start = false;
                                param.DownItem.Error = true;
                                Message errMsg = Message.Create(param.Handler, WMDown.WM_DOWNERROR, IntPtr.Zero, IntPtr.Zero);
                                MessageWindow.PostMessage(ref errMsg);
                                return;
                            }
                            bool HasError = false;
                            // Per-attempt copies, so the outer readCount and toRead keep their
                            // values across attempts.
                            int ReadCount = readCount;
                            int ToRead = toRead;
                            HttpWebRequest Request = null;
                            HttpWebResponse Response = null;
                            FileStream fs = null;
                            Stream responseStream = null;

                            try
                            {
                                #region 开始下载
                                Request = (HttpWebRequest)WebRequest.Create(string.Format("{0}/{1}/{2}", URL, EnterprisePath, param.DownItem.Name));

                                // A resume requests only the bytes from the current file length
                                // onward. For example, with 30000 bytes on disk of a 50000-byte
                                // file, the range starts at 30000.
                                if (readCount != -1)
                                {
                                    //表示续传
                                    Request.AddRange(readCount, toRead);
                                }
                                else
                                {
                                    //重头开始传
                                    ReadCount = 0;
                                }

                                Response = (HttpWebResponse)Request.GetResponse();

                                // ReadCount is never -1 here because starting over set it to 0, so
                                // the file is always opened for Append. When starting over, the
                                // .sp file was absent or had been deleted or moved, so Append
                                // creates it empty.
                                fs = new FileStream(localFile, ReadCount == -1 ? FileMode.OpenOrCreate : FileMode.Append, FileAccess.Write);
                                responseStream = Response.GetResponseStream();

                                int bufferCount = 1024 * 20;

                                byte[] buffer = new byte[bufferCount];

                                // ToRead starts at the full Length even when resuming, so the loop
                                // normally ends when the response stream returns 0 bytes.
                                while (ToRead > 0)
                                {
                                    int tmpCount = responseStream.Read(buffer, 0, bufferCount);

                                    if (tmpCount == 0)
                                    {
                                        break;
                                    }

                                    fs.Write(buffer, 0, tmpCount);
                                    ReadCount += tmpCount;
                                    ToRead -= tmpCount;
                                    // Position is absolute within the file, so on resume it
                                    // continues from the existing length.
                                    param.DownItem.Position = ReadCount;
                                    // One WM_UPDATE is posted per chunk of at most 20 KB.
                                    Message m = Message.Create(param.Handler, WMDown.WM_UPDATE, IntPtr.Zero, IntPtr.Zero);
                                    MessageWindow.PostMessage(ref m);

                                }

                                #endregion 开始下载
                            }
                            catch (ProtocolViolationException)
                            {
                                // Both handlers act the same way: they mark the item failed, post
                                // WM_DOWNERROR and let the check after finally leave the method.
                                HasError = true;
                                Message m = Message.Create(param.Handler, WMDown.WM_DOWNERROR, IntPtr.Zero, IntPtr.Zero);
                                MessageWindow.PostMessage(ref m);
                                param.DownItem.Start = false;
                                param.DownItem.Error = true;
                            }
                            catch (Exception)
                            {
                                HasError = true;
                                Message m = Message.Create(param.Handler, WMDown.WM_DOWNERROR, IntPtr.Zero, IntPtr.Zero);
                                MessageWindow.PostMessage(ref m);
                                param.DownItem.Start = false;
                                param.DownItem.Error = true;
                            }
                            finally
                            {
                                // The streams and the response are closed in every case, so the
                                // .sp file keeps whatever was written and a later run can resume
                                // from it.
                                if (responseStream != null)
                                {
                                    responseStream.Close();
                                }

                                if (fs != null)
                                {
                                    fs.Close();
                                }

                                if (Response != null)
                                {
                                    Response.Close();
                                }
                            }

                            if (HasError)
                            {
                                return;
                            }

                            //下载成功
                            string oldFile = string.Format(@"{0}\{1}", UpdatePath, param.DownItem.Name);
                            // The previous finished copy, if any, is replaced, because File.Move
                            // throws when the target exists.
                            if (File.Exists(oldFile))
                            {
                                File.Delete(oldFile);
                            }

                            File.Move(localFile, oldFile);
                            Message endMsg = Message.Create(param.Handler, WMDown.WM_END, IntPtr.Zero, IntPtr.Zero);
                            MessageWindow.PostMessage(ref endMsg);

                            // A matching hash leaves the retry loop; a mismatch deletes the file
                            // and starts a fresh full download.
                            if (param.DownItem.MD5 == MD5Valid.MD5ComputeHash(oldFile))
                            {
                                break;
                            }

                            endMsg = Message.Create(param.Handler, WMDown.WM_MD5, IntPtr.Zero, IntPtr.Zero);
                            MessageWindow.PostMessage(ref endMsg);
                            if (File.Exists(oldFile))
                            {
                                File.Delete(oldFile);
                            }

                            Thread.Sleep(1000);
                            reTryCount++;   //如果MD5校验失败 则从头进行新一轮下载
                            // Forces the next attempt to start at byte 0, with no range header.
                            readCount = -1;
                        }

                        // Reached only after a verified download; marking the item complete and
                        // posting WM_SUCCESS lets DownManager start the next pending file.
                        param.DownItem.Position = param.DownItem.Length;
                        param.DownItem.Start = false;
                        param.DownItem.Complete = true;
                        Message successMsg = Message.Create(param.Handler, WMDown.WM_SUCCESS, IntPtr.Zero, IntPtr.Zero);
                        MessageWindow.PostMessage(ref successMsg);
                    }
                }
            }
        }

        /// <summary>
        /// 检查是否有更新文件,并写标记文件
        /// </summary>
        public void CheckUpdateAndWriteStatus()
        {
            // Any failure inside CheckUpdate is swallowed here, including the exceptions it throws
            // when no update is needed.
            List<DownItemEnt> fileList = new List<DownItemEnt>();
            try
            {
                CheckUpdate(fileList);
            }
            catch
            {

            }

            // The flag file is written only when at least one file needs fetching.
            if (fileList.Count > 0)
            {
                File.Create(string.Format(@"{0}\{1}", UpdatePath, DownLogic.HasUpdate)).Close(); //写升级成功标记位
            }
        }

        /// <summary>
        /// 检查是否有更新文件
        /// </summary>
        /// <param name="fileList">更新列表</param>
        public void CheckUpdate(List<DownItemEnt> fileList)
        {
            // A finished but unapplied download blocks any new check, so the downloaded files and
            // the recorded versions stay in step.
            if (File.Exists(string.Format(@"{0}\{1}", UpdatePath, SuccessFile)))
            {
                throw new Exception("已有下载过新版本程序,请重启程序应用下载的更新文件!");
            }

            #region 获取版本号

            // Each GetFileXml call makes its own HTTP request, so the version and the file list
            // come from two separate responses.
            XmlNode verNode = GetFileXml(@"//Files/Ver");

            if (verNode == null)
            {
                throw new Exception("获取服务端信息失败!");
            }

            string ver = verNode.Attributes["ID"].Value;
            if (string.IsNullOrEmpty(ver))
            {
                throw new Exception("获取服务端版本号失败!");
            }

            this.ServerVer = ver;

            #endregion 获取版本号

            // Equal versions also stop here; only a strictly greater server version continues.
            if (double.Parse(ServerVer) <= LocalVer)
            {
                throw new Exception("已是最新版本,不用更新!");
            }

            //可下载列表
            XmlNode node = GetFileXml("Files");
            // SelectSingleNode("Files") on the document matches only a root element named Files.
            if (node == null || node.ChildNodes.Count == 0)
            {
                throw new Exception("获取服务端更新列表失败!");
            }

            #region 获取增量更新列表

            // Numbers only the files that end up in the list, starting at 1.
            int no = 0;
            foreach (XmlNode fileNode in node)
            {
                //处理file节点
                if (fileNode.Name.ToLower() != "file")
                    continue;

                // A name with directory parts, a drive separator, "." or ".." aborts the whole
                // check, so each joined path stays directly inside CurrentPath and UpdatePath.
                if (!IsPlainFileName(fileNode.Attributes["Name"].Value))
                {
                    throw new Exception("获取服务端更新列表失败!");
                }

                string path = string.Format(@"{0}\{1}", CurrentPath, fileNode.Attributes["Name"].Value);
                // A file is listed if it is missing locally or its hash differs. For example,
                // three server entries with one identical local file yield items No 1 and 2.
                if (!File.Exists(path) || !(fileNode.Attributes["MD5"].Value == MD5Valid.MD5ComputeHash(path)))
                {
                    no++;
                    DownItemEnt item = new DownItemEnt();
                    item.No = no;
                    item.URL = this.URL;
                    item.Name = fileNode.Attributes["Name"].Value;
                    item.MD5 = fileNode.Attributes["MD5"].Value;
                    // Length drives Downfile's completeness test: a .sp file at least this long is
                    // treated as fully downloaded.
                    item.Length = int.Parse(fileNode.Attributes["Length"].Value);
                    fileList.Add(item);
                }
            }

            #endregion 获取增量更新列表

            // A list with no entries means every file is current, reported through an exception
            // like the other no-update cases.
            if (fileList.Count == 0)
            {
                throw new Exception("程序文件最新版本,不用下载更新!");
            }

            #region 判断是否续传文件

            //记录文件用于标识续传  只有记录的版本号与企业号都与本地匹配  才会进行续传
            string tempFile = string.Format(@"{0}\{1}", UpdatePath, DownLogic.TempFile);

            if (File.Exists(tempFile))
            {
                //有下载记录
                //从记录文件中获取服务端的版本
                double TempVer = XMLDownload.Instance.ReadVerion();
                string tempEnterpriseID = XMLDownload.Instance.ReadEnterpriseID();

                // Earlier progress is reused only for the same target version and enterprise;
                // otherwise the loop below is skipped.
                if (TempVer == double.Parse(ServerVer) && tempEnterpriseID == this.LocalEnterpriseID)  //如果文件版本是新版且企业ID相同  则可续传
                {
                    foreach (DownItemEnt item in fileList)
                    {
                        string existFile = string.Format(@"{0}\{1}", UpdatePath, item.Name);

                        if (File.Exists(existFile))
                        {
                            // A file already under its final name counts as finished, so Downfile
                            // will skip it.
                            item.Position = item.Length;
                            item.Complete = true;
                        }
                        else if (File.Exists(existFile + ".sp"))
                        {
                            FileInfo info = new FileInfo(existFile + ".sp");
                            // A partial .sp file supplies the starting position shown for the
                            // item; Downfile reads the file length again when it starts.
                            item.Position = Convert.ToInt32(info.Length);
                            item.Complete = false;
                        }
                    }
                }
            }
            #endregion 判断是否续传文件

            //记录下载信息
            XMLDownload.Instance.WirteVersionAndEnterpriseID(this.LocalVer, double.Parse(ServerVer), this.LocalEnterpriseID);

            // Gives the old and new versions joined by an arrow; for example, local 1.4 and server
            // 1.5 give "1.4 -> 1.5".
            DownParam.OldVerToNewVer = string.Format("{0} -> {1}", LocalVer, ServerVer);

        }

        /// <summary>
        /// 应用更新
        /// </summary>
        /// <param name="obj">使用ApplyForm的句柄</param>
        public void Apply(object obj)
        {
            // The argument must be a boxed IntPtr; all status messages go to that window.
            IntPtr Handler = (IntPtr)obj;
            // Same expression as the CurrentPath field, so it names the same directory.
            string CurrentPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            string SourceBack = string.Format(@"{0}\__Bak", CurrentPath);
            // Holds a backup path only while that backup's original still exists in the
            // application directory, so the catch block can detect a half-finished replacement.
            string currentBackFile = string.Empty;
            // DownManager writes this marker only after every item completed, so without it
            // nothing is installed.
            if (File.Exists(string.Format(@"{0}\{1}", UpdatePath, SuccessFile)))
            {
                //解压更新文件
                string[] files = Directory.GetFiles(LocalUpdatePath);

                try
                {
                    Thread.Sleep(1000);
                    Message m = Message.Create(Handler, (int)ZenbeNia_UpdateMsg.ApplyStart, IntPtr.Zero, IntPtr.Zero);
                    ApplyForm.WMAppy.MSG = "正在应用更新文件,请稍后...!";
                    // SendMessage waits until the target window has handled the message, so the
                    // static MSG text set just before it is still current while that window
                    // processes it.
                    MessageWindow.SendMessage(ref m);

                    foreach (string file in files)
                    {
                        // The extension is everything after the last dot, compared
                        // case-insensitively, so "pack.SPZIP" also matches.
                        int index = file.LastIndexOf('.');
                        string extension = file.Substring(index + 1);
                        if (extension.ToLower() == "spzip")
                        {
                            // Archives are extracted into the update folder itself, so the second
                            // listing below also picks up their contents.
                            SharpZIP.UnZipMutiFile(file, this.UpdatePath, true);
                        }
                    }

                    #region 备份文件更新文件

                    if (!Directory.Exists(SourceBack))
                    {
                        Directory.CreateDirectory(SourceBack);
                    }

                    files = Directory.GetFiles(LocalUpdatePath);
                    foreach (string file in files)
                    {
                        //先将文件属性都改变为Normal否者不能删除文件
                        FileInfo info = new FileInfo(file);
                        info.Attributes = System.IO.FileAttributes.Normal;

                        string fileName = Path.GetFileName(file);

                        // Skips the three marker files, comparing lowercased names against the
                        // lowercase constants; every other file in the update folder is installed.
                        if (fileName.ToLower() != DownLogic.SuccessFile && fileName.ToLower() != DownLogic.TempFile && fileName.ToLower() != DownLogic.HasUpdate)
                        {
                            string OldFile = string.Format(@"{0}\{1}", CurrentPath, fileName);
                            if (File.Exists(OldFile))
                            {
                                FileInfo oldFileInfo = new FileInfo(OldFile);
                                // The installed copy is reset as well, before it is copied and
                                // deleted.
                                oldFileInfo.Attributes = System.IO.FileAttributes.Normal;
                                currentBackFile = string.Format(@"{0}\{1}", SourceBack, fileName);
                                // The backup comes first, and the original is deleted only after
                                // the copy succeeds; if either step throws, currentBackFile still
                                // names this backup.
                                File.Copy(OldFile, string.Format(@"{0}\{1}", SourceBack, fileName), true);
                                File.Delete(OldFile);
                                //原文件已删除, 失败时须由备份还原
                                currentBackFile = string.Empty;
                            }

                            m = Message.Create(Handler, (int)ZenbeNia_UpdateMsg.ApplyStart, IntPtr.Zero, IntPtr.Zero);
                            ApplyForm.WMAppy.MSG = string.Format("更新文件:{0}", fileName);
                            MessageWindow.SendMessage(ref m);
                            //复制
                            File.Copy(file, OldFile, true);
                        }
                    }

                    #endregion 备份文件,更新文件

                    //更新配置文件
                    ReadConfig.Save("OldVer",XMLDownload.Instance.ReadOldVerion().ToString());
                    // The versions come from the download record written by CheckUpdate, which is
                    // why DownStart(true) keeps that file.
                    ReadConfig.Save("Ver", XMLDownload.Instance.ReadVerion().ToString());

                    #region 删除更新文件

                    // The update folder, with its markers, and the backups are removed only after
                    // every file was copied in.
                    Directory.Delete(LocalUpdatePath, true);
                    Directory.Delete(SourceBack, true);
                    #endregion 删除更新文件

                    // Posted rather than sent, so the method returns without waiting for the
                    // window.
                    m = Message.Create(Handler, (int)ZenbeNia_UpdateMsg.ApplyComplete, IntPtr.Zero, IntPtr.Zero);
                    ApplyForm.WMAppy.MSG = "更新系统完成,正在重启系统,请稍后...";
                    MessageWindow.PostMessage(ref m);
                }
                catch (Exception)
                {
                    //处理备份文件,还原文件
                    Message m = Message.Create(Handler, (int)ZenbeNia_UpdateMsg.ApplyStart, IntPtr.Zero, IntPtr.Zero);
                    ApplyForm.WMAppy.MSG = "更新系统失败,正在还原系统,请稍后...!";
                    MessageWindow.SendMessage(ref m);
                    // currentBackFile is empty unless the failure happened between making a backup
                    // and deleting its original.
                    string currentFile = Path.GetFileName(currentBackFile);

                    // If the original is still in place, its fresh backup is dropped so the
                    // restore loop doesn't copy over it; for example, a failure while deleting
                    // app.exe leaves app.exe in place and removes its copy in __Bak.
                    if (File.Exists(string.Format(@"{0}\{1}", CurrentPath, currentFile))
                        && File.Exists(currentBackFile))
                    {
                        File.Delete(currentBackFile);
                    }

                    //删除更新成功标记位
                    File.Delete(string.Format(@"{0}\{1}", UpdatePath, SuccessFile));

                    // With the success marker gone, Apply won't run again on this download; each
                    // backup is then copied back over the application file and deleted.
                    string[] backFiles = Directory.Exists(SourceBack) ? Directory.GetFiles(SourceBack) : new string[0];
                    foreach (string file in backFiles)
                    {
                        string fileName = Path.GetFileName(file);
                        string source = string.Format(@"{0}\{1}", CurrentPath, fileName);
                        m = Message.Create(Handler, (int)ZenbeNia_UpdateMsg.ApplyStart, IntPtr.Zero, IntPtr.Zero);
                        ApplyForm.WMAppy.MSG = string.Format("还原文件:{0}", fileName);
                        MessageWindow.SendMessage(ref m);

                        if (File.Exists(source))
                        {
                            File.Delete(source);
                        }

                        File.Copy(file, source, true);
                        File.Delete(file);
                    }

                    // The update folder is removed too, so the files must be downloaded again
                    // before another attempt.
                    Directory.Delete(LocalUpdatePath, true);
                    if (Directory.Exists(SourceBack))
                    {
                        // Non-recursive delete: the loop above has removed every backup file from
                        // the folder.
                        Directory.Delete(SourceBack);
                    }

                    m = Message.Create(Handler, (int)ZenbeNia_UpdateMsg.ApplyComplete, IntPtr.Zero, IntPtr.Zero);
                    ApplyForm.WMAppy.MSG = "系统还原完成,正在重启系统 ,请稍后...!";
                    MessageWindow.PostMessage(ref m);
                }
            }
            else
            {
                //不应该进入应用界面
                Message m1 = Message.Create(Handler, (int)ZenbeNia_UpdateMsg.ApplyComplete, IntPtr.Zero, IntPtr.Zero);
                // Without the marker, the window only receives a completion message with this
                // text.
                ApplyForm.WMAppy.MSG = "更新文件未下载完成，不能更新。";
                MessageWindow.PostMessage(ref m1);
            }
        }

        #endregion 共用方法

        /// <summary>
        /// 判断是否为不含目录部分的文件名
        /// </summary>
        /// <param name="name">文件名</param>
        /// <returns></returns>
        private static bool IsPlainFileName(string name)
        {
            // For example, "app.exe" passes, while "..\app.exe", "sub/app.exe" and "C:app.exe"
            // fail the character check.
            return !string.IsNullOrEmpty(name)
                && name != "."
                && name != ".."
                && name.IndexOfAny(new char[] { '\\', '/', ':' }) < 0
                && Path.GetFileName(name) == name;
        }

        /// <summary>
        /// 读XML文件
        /// </summary>
        /// <param name="Node">节点</param>
        /// <returns>节点信包括节点信息和子节点信息</returns>
        private XmlNode GetFileXml(string Node)
        {
            // The enterprise ID is read from the config again on each call rather than taken from
            // LocalEnterpriseID.
            string url = string.Format("{0}/pos.update?eid={1}", URL, ReadConfig.GetValue("EnterpriseID"));
            XmlNode pNode = null;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            byte[] buffer = new byte[1024];
            // The Result response header decides the outcome: Empty or Error show the server's
            // message and return null, OK parses the body, and any other value also returns null.
            switch (response.Headers["Result"])
            {
                case "Empty":
                case "Error":
                    //错误
                    Stream stream = response.GetResponseStream(); int count = stream.Read(buffer, 0, 1024);
                    string msg = Encoding.UTF8.GetString(buffer, 0, count);
                    stream.Close();
                    MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;

                case "OK":
                    //从响应头获取企业地址
                    EnterprisePath = response.Headers["Path"];
                    XmlDocument sDoc = new XmlDocument();
                    sDoc.Load(response.GetResponseStream());
                    // Null when the XPath matches nothing, which CheckUpdate reports as a server
                    // failure.
                    pNode = sDoc.SelectSingleNode(Node);
                    break;
            }
            response.Close();
            return pNode;
        }
    }
}
