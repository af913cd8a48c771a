/*
 * Client for a middleware reached through a SOAP Server proxy at the base address plus
 * /Server.asmx, covering HTTP zip downloads, web-service downloads and uploads, and online checks.
 * HttpDownload stores the POS id, zip name and request in fields, then drives HttpDownfile. During
 * the transfer, CheckFileEvent asks the server for the file length and MD5, and FileExistEvent
 * asks the user how to treat an existing file. A finished download is unzipped and its files
 * passed to a logic client. The request's first '|' segment picks that client: __Default selects
 * the built-in DefaultLogicClient, anything else the one given to SetLogicClass.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using ZenbeNia.Web.Core;
using ZenbeNia.Compress;
using ZenbeNia.Web.Client.SPWeb;
using ZenbeNia.Web.Utility;
using ZenbeNia.Web.Client.UIDownload;
using ZenbeNia.Web.HttpDownload;
using System.Windows.Forms;
using ZenbeNia.Web.Analysis;

namespace ZenbeNia.Web.Client
{
    public class WebClient
    {
        /// <summary>
        /// SOAP proxy whose Url, Timeout and security header are set through this class.
        /// </summary>
        ZenbeNia.Web.Client.SPWeb.Server _server = new Server();
        ZenbeNia.Web.Client.SPWeb.SPSecuritySoap _soap = new SPSecuritySoap();
        private string _url;
        /// <summary>
        /// Handles requests whose first '|' segment is __Default.
        /// </summary>
        private ILogicClient _defaulticlient;
        /// <summary>
        /// Handles every other request, so it must be supplied through SetLogicClass before such a
        /// request is made.
        /// </summary>
        private ILogicClient _iclient;
        private ResultAnalysis _resAnaly;
        private HttpDownfile _httpDownFile;
        /// <summary>
        /// Request values kept for _httpDownFile_CheckFileEvent, which runs inside DownFile and
        /// needs them to query the server. A second HttpDownload on the same instance overwrites
        /// them, so downloads on one instance must not overlap.
        /// </summary>
        private string __posid;
        private string __zipfile;
        private string __param;
        /// <summary>
        /// Local download root, the assembly folder plus __down. It stays empty under the
        /// parameterless constructor until URL is assigned.
        /// </summary>
        private string __downpath = string.Empty;

        /// <summary>
        /// Leaves _url and the server Url unset, so URL must be assigned before any download or
        /// server call.
        /// </summary>
        public WebClient()
        {
            _httpDownFile = new HttpDownfile();
            _httpDownFile.CheckFileEvent += new HttpDownRequest<HttpEventArgs>(_httpDownFile_CheckFileEvent);
            _httpDownFile.FileExistEvent += new HttpDownRequest<HttpEventArgs>(_httpDownFile_FileExistEvent);
            _resAnaly = new ResultAnalysis(ClientXml.Instance);     
            _soap.ValidString = "YOUR_VALID_STRING";
            _server.SPSecuritySoapValue = _soap;
            _defaulticlient = new DefaultLogicClient();
        }

        /// <summary>
        /// 创建同步客户端
        /// </summary>
        /// <param name="url">Web服务器地址</param>
        public WebClient(string url)
            : this(url, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// 创建同步客户端
        /// </summary>
        /// <param name="url">Web服务器地址</param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        public WebClient(string url, string userid, string password)
        {
            // CodeBase gives a file URI; LocalPath and GetDirectoryName reduce it to the assembly
            // folder, and __down is appended.
            __downpath = string.Format("{0}\\{1}", System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "__down");

            // TrimStart strips any leading run of the characters f, i, l, e, colon and backslash,
            // not a fixed prefix string.
            __downpath = __downpath.TrimStart(new char[] { 'f', 'i', 'l', 'e', ':', '\\' });

            _httpDownFile = new HttpDownfile();
            _httpDownFile.CheckFileEvent += new HttpDownRequest<HttpEventArgs>(_httpDownFile_CheckFileEvent);
            _httpDownFile.FileExistEvent += new HttpDownRequest<HttpEventArgs>(_httpDownFile_FileExistEvent);

            // Base address for HTTP downloads with trailing slashes removed, e.g. …/app/ becomes
            // …/app.
            _url = url.TrimStart(new char[] { 'f', 'i', 'l', 'e', ':', '\\' }).TrimEnd(new char[] { '/' });

            // The endpoint is built from the url as given, with trailing slashes removed before
            // /Server.asmx is added.
            _server.Url = string.Format("{0}/Server.asmx", url.TrimEnd(new char[] { '/' }));

            _resAnaly = new ResultAnalysis(ClientXml.Instance);

            _soap.ValidString = "YOUR_VALID_STRING";
            _soap.UserID = userid;
            _soap.Password = password;
            _server.SPSecuritySoapValue = _soap;

            _defaulticlient = new DefaultLogicClient();
                       
        }

        /// <summary>
        /// 释放类
        /// </summary>
        ~WebClient()
        {
            // Removal works with newly built delegates because delegate equality compares target
            // and method, so these match the handlers added in the constructor.
            _httpDownFile.CheckFileEvent -= new HttpDownRequest<HttpEventArgs>(_httpDownFile_CheckFileEvent);

            _httpDownFile.FileExistEvent -= new HttpDownRequest<HttpEventArgs>(_httpDownFile_FileExistEvent);
        }

        /// <summary>
        /// The getter returns the endpoint including /Server.asmx. The setter instead takes the
        /// base address and appends /Server.asmx itself.
        /// </summary>
        public string URL
        {
            get { return _server.Url; }
            set 
            {
                _server.Url = string.Format("{0}/Server.asmx", value.TrimEnd(new char[] { '/' }));
                _url = value.TrimEnd(new char[] { '/' });

                // The setter also recomputes the download root, which is how the parameterless
                // constructor's instance gets one.
                __downpath = string.Format("{0}\\{1}", System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "__down");

                __downpath = __downpath.TrimStart(new char[] { 'f', 'i', 'l', 'e', ':', '\\' });
            }
        }

        public int Timeout
        {
            get { return _server.Timeout; }
            set { _server.Timeout = value; }
        }

        public string UserID
        {
            get { return _soap.UserID; }
            set { _soap.UserID = value; }
        }

        public string Password
        {
            get { return _soap.Password; }
            set { _soap.Password = value; }
        }


        /// <summary>
        /// 设置逻辑层对象
        /// </summary>
        /// <param name="logic"></param>
        public void SetLogicClass(ILogicClient logic)
        {
            // Used for every request whose first '|' segment is not __Default.
            _iclient = logic;
        }


        /// <summary>
        /// 界面方式下载
        /// </summary>
        /// <param name="POSID"></param>
        /// <param name="param"></param>
        [Obsolete("Post version 6.1.28 abort execute HttpDownload(string POSID, string param) Method",true)]
        public void UIHttpDownload(string POSID, string param)
        {
            // Obsolete as an error, so calls no longer compile. The arguments are ignored and only
            // the form is shown, in mode 0 here and mode 1 in UIWebDownload.
            UIDownload.DownForm form = new DownForm(0);
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// Web服务下载
        /// </summary>
        /// <param name="param"></param>
        /// <param name="drType"></param>
        [Obsolete("Post version 6.1.28 abort execute WebDownload(string POSID, DownResultType drType) Method",true)]
        public void UIWebDownload(string param, DownResultType drType)
        {
            UIDownload.DownForm form = new DownForm(1);
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// Web服务下载
        /// </summary>
        /// <param name="param"></param>
        [Obsolete("Post version 6.1.28 abort execute WebDownload(string param) Method", true)]
        public void UIWebDownload(string param)
        {
            UIWebDownload(param, DownResultType.ListTable);
        }

        /// <summary>
        /// Http方式下载
        /// </summary>
        /// <param name="POSID"></param>
        /// <param name="ZIPFile"></param>
        /// <param name="param">终端请求条件</param>
        /// <param name="MessageMethod"></param>
        public int HttpDownload(string POSID, string ZIPFile, string param, MessageHandler MessageMethod)
        {
            // Defaults executeEvent to true.
            return HttpDownload(POSID, ZIPFile, param, true, MessageMethod);
        }

        /// <summary>
        /// Http方式下载
        /// </summary>
        /// <param name="POSID"></param>
        /// <param name="ZIPFile"></param>
        /// <param name="param">终端请求条件</param>
        /// <param name="MessageMethod"></param>
        public int HttpDownload(string POSID, string ZIPFile, string param, bool executeEvent, MessageHandler MessageMethod)
        {
            // Defaults Continue to false.
            return HttpDownload(POSID, ZIPFile, param, executeEvent, false, MessageMethod);
        }
        /// <summary>
        /// Http方式下载
        /// </summary>
        /// <param name="POSID"></param>
        /// <param name="ZIPFile"></param>
        /// <param name="param">终端请求条件</param>
        /// <param name="MessageMethod"></param>
        public int HttpDownload(string POSID, string ZIPFile, string param, bool executeEvent, bool Continue,MessageHandler MessageMethod)
        {
            // POSID and ZIPFile are required. param must also be non-null, because after unzipping
            // its first '|' segment picks the logic client.
            if (string.IsNullOrEmpty(POSID))
            {
                throw new WebClientException("PosId can't empty!");
            }

            if (string.IsNullOrEmpty(ZIPFile))
            {
                throw new WebClientException("ZipFile can't empty!");
            }

            // Stays 1 when the file was downloaded, unzipped and handed on; otherwise it is
            // replaced by the DownFile code.
            int result = 1;

            if (MessageMethod != null)
            {
                // A null MessageMethod skips these registrations, so the clients are not given a
                // new handler.
                _defaulticlient.MessageMethod(MessageMethod);
                if (_iclient != null)
                {
                    _iclient.MessageMethod(MessageMethod);                
                }
            }

            // Set before DownFile, because the CheckFileEvent handler reads them during the
            // transfer.
            __posid = POSID;
            __zipfile = ZIPFile;
            __param = param;

            // Local target is __downpath\POSID\ZIPFile. For example, POSID 001 and ZIPFile a.zip
            // give …\__down\001\a.zip, fetched from _url/__Download/001/a.zip.
            string filespath = string.Format("{0}\\{1}\\{2}", __downpath, POSID, ZIPFile);
            filespath = filespath.TrimStart(new char[] { 'f','i','l','e',':','\\' });

            string httpRequestProt = string.Format("{0}/__Download/{1}/{2}", _url, POSID, ZIPFile);

            if (MessageMethod != null)
            {
                _httpDownFile.MessageMethod(MessageMethod);
            }
            
            int ret = -1;
            try
            {
                // executeEvent and Continue are passed straight to the downloader, whose return
                // code decides what happens next.
                ret = _httpDownFile.DownFile(httpRequestProt, filespath, executeEvent, Continue);
            }
            catch (System.Net.WebException ex)
            {
                throw new WebClientException(Properties.Resource.ServerError,ex);
            }
            catch (Exception ex)
            {
                // Messages containing Valid are reported with the ServerCheckError text; others
                // keep their own message.
                if (ex.Message.IndexOf("Valid") >= 0)
                {
                    throw new WebClientException(Properties.Resource.ServerCheckError,ex);
                }
                else
                {
                    throw new WebClientException(ex.Message,ex);
                }
            }

            // Only codes 1 and -2 lead to unzipping and dispatch; any other code is returned to
            // the caller with the files left untouched.
            if (1 == ret || -2 == ret)
            {
                // The zip is extracted into __downpath\POSID, the folder that holds it. The
                // returned file list is what the logic client receives.
                if (MessageMethod != null)
                {
                    MessageMethod(Properties.Resource.UnzipFile);
                }

                //解压下载的文件
                List<string> list_file = SharpZIP.UnZipMutiFile(filespath, string.Format("{0}\\{1}", __downpath, POSID), false);

                if (MessageMethod != null)
                {
                    MessageMethod(Properties.Resource.UnzipComplete);
                }

                // __Default requests go to the built-in client and the rest to the one from
                // SetLogicClass. Exceptions raised here are not wrapped.
                if (param.Split('|')[0] == "__Default")
                {
                    _defaulticlient.HttpDownload(param, list_file);
                }
                else
                {
                    _iclient.HttpDownload(param, list_file);
                }

            }
            else
            {
                result = ret;
            }

            return result;
        }

        #region 下载事件
        /// <summary>
        /// Answers the downloader's metadata requests from the server, whose reply is the length
        /// and the MD5 separated by a space. For example, a reply of 10240 followed by a hash sets
        /// Filelength to 10240 and MD5 to the hash. The two options differ only in the bool passed
        /// to the server, and other options leave args unchanged.
        /// </summary>
        void _httpDownFile_CheckFileEvent(HttpEventArgs args, string msg)
        {
            switch (args.Option)
            {
                case HttpDownOption.CheckDownZipInfo:
                    {
                        string fileinfo = _server.HttpDownload(__posid, __zipfile, false, __param);

                        // A reply without a space makes index 1 throw, and a non-numeric first
                        // token makes long.Parse throw; either escapes into DownFile.
                        args.Filelength = long.Parse(fileinfo.Split(' ')[0]);

                        args.MD5 = fileinfo.Split(' ')[1];
                    }
                    break;

                case HttpDownOption.CloneZipFile:
                    {
                        string fileinfo = _server.HttpDownload(__posid, __zipfile, true, __param);

                        args.Filelength = long.Parse(fileinfo.Split(' ')[0]);

                        args.MD5 = fileinfo.Split(' ')[1];
                    }
                    break;

            }
        }

        /// <summary>
        /// Returns the user's choice by writing a new Option into args, which the downloader reads
        /// after the event. A dialog result not listed leaves the option as it was.
        /// </summary>
        void _httpDownFile_FileExistEvent(HttpEventArgs args, string msg)
        {
            switch (args.Option)
            {
                case HttpDownOption.DialogDefault:
                    {
                        // Two-way prompt: Yes overrides the file, No cancels.
                        DialogResult result = MessageBox.Show(Properties.Resource.DownAsk, Properties.Resource.TipInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        switch (result)
                        {
                            case DialogResult.Yes:
                                args.Option = HttpDownOption.@override;
                                break;

                            case DialogResult.No:
                                args.Option = HttpDownOption.Cancel;
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                case HttpDownOption.Dialog:
                    {
                        // Three-way prompt: Yes overrides, No selects ret, Cancel cancels.
                        DialogResult result = MessageBox.Show(string.Format("{0}\n{1}\n{2}\n{3}",Properties.Resource.DownInfo01,Properties.Resource.DownInfo02,Properties.Resource.DownInfo03,Properties.Resource.DownIno04),
                                                               Properties.Resource.TipInfo, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        switch (result)
                        {
                            case DialogResult.Yes:
                                args.Option = HttpDownOption.@override;
                                break;

                            case DialogResult.No:
                                args.Option = HttpDownOption.ret;
                                break;

                            case DialogResult.Cancel:
                                args.Option = HttpDownOption.Cancel;
                                break;

                            default:
                                break;
                        }
                        
                    }
                    break;

                case HttpDownOption.jmp:
                    {
                        // Here Yes keeps jmp, No switches to override, and Cancel cancels.
                        DialogResult result = MessageBox.Show(string.Format("{0}\n{1}\n{2}\n{3}",Properties.Resource.DownFile01,Properties.Resource.DownFile02,Properties.Resource.DownFile03,Properties.Resource.DownFile04), 
                                                              Properties.Resource.TipInfo, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        switch (result)
                        {
                            case DialogResult.Yes:
                                args.Option = HttpDownOption.jmp;
                                break;

                            case DialogResult.No:
                                args.Option = HttpDownOption.@override;
                                break;

                            case DialogResult.Cancel:
                                args.Option = HttpDownOption.Cancel;
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion


        /// <summary>
        /// web服务进行下载
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string WebDownload(string param)
        {
            // Defaults to no progress messages and DownResultType.ListTable.
            return WebDownload(param, (MessageHandler)null);
        }

        /// <summary>
        /// web服务进行下载
        /// </summary>
        /// <param name="param"></param>
        public string WebDownload(string param,MessageHandler MessageMethod)
        {
            return WebDownload(param, DownResultType.ListTable, MessageMethod);
        }

        /// <summary>
        /// web服务进行下载
        /// </summary>
        /// <param name="param"></param>
        /// <param name="drType"></param>
        public string WebDownload(string param, DownResultType drType, MessageHandler MessageMethod)
        {
            // All progress work, including the table-name lookup, runs only when MessageMethod is
            // given.
            if (MessageMethod != null)
            {
                _defaulticlient.MessageMethod(MessageMethod);
                if (_iclient != null)
                {
                    _iclient.MessageMethod(MessageMethod);
                }

                ClientXml xml = ClientXml.Instance;

                string[] splitarray = param.Split('|');

                StringBuilder dataname = new StringBuilder();
                // For __Default requests, the second segment lists entries of the form {key:…}
                // separated by ';'. Each key is looked up in DownList for its description. For
                // example, __Default|{A:x};{B:y} announces the Value texts of A and B joined by a
                // comma.
                if (splitarray[0] == "__Default" && splitarray.Length >= 2)
                {
                    string[] requests = splitarray[1].Split(';');
                    foreach (string request in requests)
                    {
                        string entry = request.TrimStart('{').TrimEnd('}');

                        string key = entry.Split(':')[0];

                        // A key absent from DownList throws KeyNotFoundException here. This is
                        // outside the try below, so it reaches the caller unwrapped.
                        dataname.Append(string.Format("{0},", xml.DownList[key].Value));
                    }
                }

                MessageMethod(string.Format(Properties.Resource.DowningData, dataname.ToString().TrimEnd(',')));
            }
            

            try
            {
                string xml = string.Empty;

                try
                {
                    xml = _server.WebDownload(param);
                }
                catch (System.Net.WebException ex)
                {
                    throw new WebClientException(Properties.Resource.ServerError, ex);
                }
                catch (Exception ex)
                {
                    if (ex.Message.IndexOf("Valid") >= 0)
                    {
                        throw new WebClientException(Properties.Resource.ServerCheckError, ex);
                    }
                    else
                    {
                        throw new WebClientException(ex.Message,ex);
                    }
                }

                // An empty reply returns the __empty marker without calling any logic client.
                if (string.IsNullOrEmpty(xml))
                {
                    if (MessageMethod != null)
                    {
                        MessageMethod(Properties.Resource.DataEmpty);
                    }
                    return "__empty";
                }

                // The client is chosen after the server call, so a non-__Default request still
                // reaches the server before needing SetLogicClass.
                ILogicClient iclient =  (param.Split('|')[0] == "__Default")?_defaulticlient:_iclient;

                string result = string.Empty;
                         

                // ListTable parses the XML through ResultAnalysis before handing it over, and
                // String passes the raw XML. Any other value returns an empty string.
                switch (drType)
                {
                    case DownResultType.ListTable:
                        {
                            if (MessageMethod != null)
                            {
                                MessageMethod(Properties.Resource.DataAnaly);
                            }
                            TableList tablelist = _resAnaly.PopListTable(xml);

                            result = iclient.WebDownload(param, tablelist);                            
                        }
                        break;

                    case DownResultType.String:
                        {
                            result = iclient.WebDownload(param, xml);
                        }
                        break;
                } 

                return result;

            }
            catch (Exception ex)
            {
                // Wraps everything from the block in one more WebClientException with the same
                // message, including the WebClientException raised by the inner catches.
                throw new WebClientException(ex.Message, ex);
            }
        }

        /// <summary>
        /// web服务上传
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string WebUpload(string param)
        {
            // Uploads without progress messages.
            return WebUpload(param, (MessageHandler)null);
        }

        /// <summary>
        /// web服务上传
        /// </summary>
        /// <param name="param"></param>
        /// <param name="MessageMethod"></param>
        /// <returns></returns>
        public string WebUpload(string param, MessageHandler MessageMethod)
        {
            if (MessageMethod != null)
            {
                _defaulticlient.MessageMethod(MessageMethod);
                if (_iclient != null)
                {
                    _iclient.MessageMethod(MessageMethod);
                }
            }

            // The logic client builds the upload payload from param. Only this call is covered by
            // the exception mapping below.
            ILogicClient iclient = (param.Split('|')[0] == "__Default") ? _defaulticlient : _iclient;

            string xmldata = string.Empty;

            try
            {
                xmldata = iclient.WebUpload(param);
            }
            catch (System.Net.WebException ex)
            {
                throw new WebClientException(Properties.Resource.ServerError, ex);
            }
            catch (Exception ex)
            {
                if (ex.Message.IndexOf("Valid") >= 0)
                {
                    throw new WebClientException(Properties.Resource.ServerCheckError,ex);
                }
                else
                {
                    throw new WebClientException(ex.Message, ex);
                }
            }

            string result = string.Empty;

            // A null or empty payload ends the upload and returns the text no data!
            if(string.IsNullOrEmpty(xmldata))
            {
                return "no data!";
            }

            // The __empty marker means nothing to send: the server is not called and an empty
            // string is returned.
            if (xmldata != "__empty")
            {
                // Exceptions from the server upload are not caught here and reach the caller as
                // thrown.
                result = _server.WebUpload(param, xmldata);


                if (MessageMethod != null)
                {
                    MessageMethod(Properties.Resource.UpComplete);
                }

                // Only an exact true reply lets the logic client run its completion step.
                if (result == "true")
                {
                    iclient.WebUploadComplete();
                }
            }

            return result;

        }


        /// <summary>
        /// web服务上传
        /// </summary>
        /// <param name="param"></param>
        /// <param name="content"></param>
        /// <param name="MessageMethod"></param>
        /// <returns></returns>
        public string WebUpload(string param,string content,MessageHandler MessageMethod)
        {
            if (MessageMethod != null)
            {
                _defaulticlient.MessageMethod(MessageMethod);
                if (_iclient != null)
                {
                    _iclient.MessageMethod(MessageMethod);
                }
            }

            // Sends the caller's content directly, without asking a logic client for a payload.
            // Server exceptions are not wrapped.
            if (string.IsNullOrEmpty(content))
            {
                return "no data!";
            }

            string result = _server.WebUpload(param, content);

            if (MessageMethod != null)
            {
                MessageMethod(Properties.Resource.UpComplete);
            }

            return result;        
        }


        /// <summary>
        /// web服务方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string WebMethod(string param)
        {
            // Passes param straight to the server and returns its reply; exceptions are not
            // wrapped.
            return _server.WebMethod(param);
        }

        /// <summary>
        /// 与中间件通信
        /// </summary>
        /// <returns></returns>
        public string GetDateTime()
        {
            return _server.GetDateTime();
        }

        /// <summary>
        /// 判断中间件是否在线
        /// </summary>
        /// <returns></returns>
        public bool IsOnline()
        {
            // Counts as online only when GetDateTime returns a non-empty string; any exception
            // counts as offline.
            bool result = false;

            try
            {
                string msg = _server.GetDateTime();

                if (!string.IsNullOrEmpty(msg))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                result = false;
            }


            return result;
        }

        /// <summary>
        /// 判断中间件是否在线
        /// </summary>
        /// <returns></returns>
        public string Online()
        {
            // Returns an empty string whenever the call succeeds, even with an empty reply.
            // Otherwise it returns the ServerError or NetError text followed by the exception
            // message.
            try
            {
                _server.GetDateTime();
            }
            catch (System.Net.WebException ex)
            {
                return Properties.Resource.ServerError+ex.Message;
            }
            catch (Exception ex)
            {
                return Properties.Resource.NetError+ex.Message; 
            }

            return string.Empty;
        }

    }
}
