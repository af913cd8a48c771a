/*
 * Moves data between the local database and a web service through one shared WebClient, whose URL
 * and POS id come from configuration when the singleton is built. Downloads send each requested
 * item with the user's credentials and ask for a zip file. Up reads pending rows with configured
 * queries, formats them into one text block, compresses it and posts it. Only when the service
 * answers "true" does it archive the text and run the configured update for each row id. UpSync
 * wraps Up in a non-blocking lock so that uploads do not overlap, and each method that calls the
 * service first checks PDA.Connect.
 */
namespace Tallafen.Bll
{
    using Tallafen;
    using Tallafen.Device;
    using Tallafen.Entity;
    using ZenbeNia;
    using ZenbeNia.Compress;
    using ZenbeNia.Data;
    using ZenbeNia.Data.DALayer;
    using ZenbeNia.Ord.Utility;
    using ZenbeNia.Web;
    using ZenbeNia.Web.Analysis;
    using ZenbeNia.Web.Client;
    using ZenbeNia.Web.Utility;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;

    public class DataTransfer
    {
        /// <summary>
        /// Created by the static initializer, so the constructor reads configuration before
        /// Instance first returns.
        /// </summary>
        private static readonly DataTransfer instance = new DataTransfer();
        /// <summary>
        /// Read once in the constructor. RefreshURL leaves it unchanged, while Up reads POSID from
        /// configuration again on every call.
        /// </summary>
        private readonly string POSID;
        private WebClient webClient = new WebClient();
        private string webURL = string.Empty;

        private DataTransfer()
        {
            this.webClient.SetLogicClass(new ClientLogic());
            this.webClient.URL = this.webURL = ConfigLogic.Instance.GetParams<ConfigParam>().WebservicesURL;
            this.POSID = ConfigLogic.Instance.GetParams<ConfigParam>().POSID;
            this.webClient.Timeout = 60000;
        }

        /// <summary>
        /// Pushes each item name with the current user's id and password as its arguments, then
        /// requests baseData.zip for this POS. An empty list still sends a request with no items,
        /// and throws the Neterror resource when offline.
        /// </summary>
        public void DataDownload(List<string> downItem, MessageHandler showMsg)
        {
            if (PDA.Connect())
            {
                ClientParameter cp = new ClientParameter();
                foreach (string param in downItem)
                {
                    cp.Push(param, new string[] { GlobalParam.TUser.sUserID, GlobalParam.TUser.sPwd });
                }
                this.webClient.HttpDownload(this.POSID, "baseData.zip", cp.Finish(false), false, showMsg);
            }
            else
            {
                throw new Exception(Tallafen.Bll.Properties.Resources.Neterror);
            }
        }

        /// <summary>
        /// Falls back to the device clock when offline, or when fetching or parsing the reply
        /// fails, because those exceptions are swallowed.
        /// </summary>
        public DateTime GetServerTime()
        {
            DateTime srvTime = DateTime.Now;
            if (PDA.Connect())
            {
                try
                {
                    srvTime = DateTime.Parse(this.webClient.GetDateTime());
                }
                catch
                {
                }
            }
            return srvTime;
        }

        /// <summary>
        /// Sends the newest ddate of tUser and tStation as cutoffs in yyyyMMdd HHmmss form. An
        /// empty table makes max() return DBNull, which becomes DateTime.MinValue ("00010101
        /// 000000"). Does nothing when offline.
        /// </summary>
        [Obsolete("亚风没有增量更新")]
        public void IncremntDown(MessageHandler showMsg)
        {
            if (PDA.Connect())
            {
                object udate = Dalyer.SqlCE.ExecuteScalar("SELECT max(ddate) FROM tUser  with(nolock)");
                object stationdate = Dalyer.SqlCE.ExecuteScalar("SELECT max(ddate) FROM tStation  with(nolock)");
                string maxUserDate = null;
                string maxStationDate = null;
                if (udate is DBNull)
                {
                    maxUserDate = DateTime.MinValue.ToString("yyyyMMdd HHmmss");
                }
                else
                {
                    maxUserDate = Convert.ToDateTime(udate).ToString("yyyyMMdd HHmmss");
                }
                if (stationdate is DBNull)
                {
                    maxStationDate = DateTime.MinValue.ToString("yyyyMMdd HHmmss");
                }
                else
                {
                    maxStationDate = Convert.ToDateTime(stationdate).ToString("yyyyMMdd HHmmss");
                }
                ClientParameter cp = new ClientParameter();
                cp.Push("tStation_ADD", new string[] { maxStationDate }).Push("tUser_ADD", new string[] { maxUserDate });
                this.webClient.HttpDownload(this.POSID, "increment.zip", cp.Finish(), showMsg);
            }
        }

        [Obsolete("亚风无此功能")]
        public string QueryTrace(string waybillNo, MessageHandler showMsg)
        {
            if (PDA.Connect())
            {
                showMsg(Tallafen.Bll.Properties.Resources.Query);
                // Request form is command "1", then "<->", then the waybill number. A non-empty
                // reply is BZip-decompressed, and an empty or null reply gives an empty string.
                string query = string.Format("1<->{0}", Dalyer.SqlString(waybillNo));
                string result = this.webClient.WebMethod(query);
                if (!string.IsNullOrEmpty(result))
                {
                    return SharpZIP.BZipUnString(result);
                }
                return string.Empty;
            }
            throw new Exception(Tallafen.Bll.Properties.Resources.Neterror);
        }

        /// <summary>
        /// Rereads only the service URL; the POSID field keeps its constructed value.
        /// </summary>
        public void RefreshURL()
        {
            this.webClient.URL = ConfigLogic.Instance.GetParams<ConfigParam>().WebservicesURL;
        }

        /// <summary>
        /// Runs each configured query for the given keys on the SqlAsync connection. It collects
        /// column 0 of every row as ids to mark and builds text shaped like
        /// key=&gt;lines&lt;-&gt;key=&gt;lines. Dictionary values are used only in progress
        /// messages.
        /// </summary>
        public void Up(Dictionary<string, string> upType, MessageHandler showMsg)
        {
            if (!PDA.Connect())
            {
                throw new Exception(Tallafen.Bll.Properties.Resources.Neterror);
            }
            ZenbeNia.Data.DALayer.BulkUpdateHandler act = null;
            string post_no = "SP";
            if (!string.IsNullOrEmpty(post_no))
            {
                ZenbeNia.Data.DALayer.ReaderDelegateHandler handler = null;
                // Shared by every query in the loop and captured by both delegates below.
                List<long> listID = new List<long>();
                StringBuilder sb = new StringBuilder();
                // Captured by the reader delegate, which is built only on the first pass.
                // Reassigning it each iteration makes that one delegate write the current key.
                KeyValuePair<string, string> upItem = new KeyValuePair<string, string>();
                try
                {
                    // One connection serves all the reads and the final status update, and the
                    // finally block closes it.
                    Dalyer.SqlAsync.Open();
                    foreach (KeyValuePair<string, string> pair in upType)
                    {
                        upItem = pair;
                        if (showMsg != null)
                        {
                            showMsg(string.Format(Tallafen.Bll.Properties.Resources.Uppackage, upItem.Value));
                        }
                        // The configured SQL for a key is a format string, and {0} is replaced by
                        // the key itself.
                        string cmd = string.Format(ClientXml.Instance.ConfigureList[upItem.Key].Value, upItem.Key);
                        if (handler == null)
                        {
                            handler = delegate (DbDataReader dr) {
                                int fields = dr.FieldCount;
                                bool keyWritten = false;
                                while (dr.Read())
                                {
                                    // Column 0 must be an Int64 row id. It is kept for the status
                                    // update and left out of the text, so columns 1..n move to
                                    // objarray[0..n-1].
                                    listID.Add(dr.GetInt64(0));
                                    object[] objarray = new object[fields];
                                    for (int i = 1; i < fields; i++)
                                    {
                                        objarray[i - 1] = dr[i];
                                    }
                                    try
                                    {
                                        // Slot 9 (reader column 10) is treated as a weight: "1.5"
                                        // stays "1.5", while "0" or negatives become empty.
                                        // Non-numeric text, or too few columns (null or
                                        // out-of-range slot), is logged and the row goes out
                                        // unchanged.
                                        decimal weight = decimal.Parse(objarray[9].ToString());
                                        objarray[9] = (weight > 0M) ? weight.ToString() : string.Empty;
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.WriteLog("重量处理出错!", ex);
                                    }
                                    // keyWritten is local to each reader call, so a key header
                                    // appears once per query that returns rows. A query with no
                                    // rows still appends the "<->" separator.
                                    if (!keyWritten)
                                    {
                                        sb.Append(upItem.Key);
                                        sb.Append("=>");
                                        keyWritten = true;
                                    }
                                    // Each row is rendered with the configured UpFormat template
                                    // and ends with CRLF.
                                    sb.Append(string.Format(ClientXml.Instance.ConfigureList["UpFormat"].Value, objarray));
                                    sb.Append("\r\n");
                                }
                                sb.Append("<->");
                            };
                        }
                        Dalyer.SqlAsync.ExecuteReader(cmd, handler);
                    }
                    // Nothing is sent when no query returned rows, even though separators were
                    // appended.
                    if (listID.Count > 0)
                    {
                        // Drops the trailing "<->" left by the last query.
                        if (sb.Length >= 3)
                        {
                            sb.Remove(sb.Length - 3, 3);
                        }
                        string upData = sb.ToString();
                        if (showMsg != null)
                        {
                            showMsg(Tallafen.Bll.Properties.Resources.Upcompress);
                        }
                        // Payload before compression becomes userId<=>SP|POSID<=>data, e.g.
                        // u1<=>SP|P01<=>... .
                        post_no = post_no + "|" + ConfigLogic.Instance.GetParams<ConfigParam>().POSID;
                        string data = SharpZIP.BZipString(GlobalParam.TUser.sUserID + "<=>" + post_no + "<=>" + upData);
                        if (showMsg != null)
                        {
                            showMsg(Tallafen.Bll.Properties.Resources.Updata);
                        }
                        Log.WriteLog("正在上传:" + post_no);
                        string result = "";
                        try
                        {
                            // Upload request is command "0", then "<->", then the compressed
                            // payload. A transport failure is logged and rethrown with a fixed
                            // message.
                            result = this.webClient.WebMethod(string.Format("0<->{0}", data));
                            Log.WriteLog("上传完毕:" + result);
                        }
                        catch (Exception ex)
                        {
                            Log.WriteLog("与服务器连接失败", ex);
                            throw new Exception("与服务器连接失败");
                        }
                        // Only the exact reply "true" counts as success; any other reply skips the
                        // archive and the status update.
                        if (result == "true")
                        {
                            sb.Remove(0, sb.Length);
                            string dir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                            // History goes under the assembly folder as UpHistory\year\month\day,
                            // with month and day unpadded, and the file is named HHmmss.FFF.txt.
                            string dir_date = string.Format(@"{0}\UpHistory\{1}\{2}\{3}", new object[] { dir, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day });
                            if (!Directory.Exists(dir_date))
                            {
                                Directory.CreateDirectory(dir_date);
                            }
                            string filename = string.Format(@"{0}\{1}.txt", dir_date, DateTime.Now.ToString("HHmmss.FFF"));
                            FileHelper.WriteFile(filename, upData, true);
                            Log.WriteLog("写上传历史:" + result);
                            if (showMsg != null)
                            {
                                showMsg(Tallafen.Bll.Properties.Resources.UpmodifyStatus);
                            }
                            if (act == null)
                            {
                                // Built once: sets the configured Up statement with a single Int64
                                // @ID parameter, then reuses the command for each collected id.
                                act = delegate (DbCommand cmd) {
                                    cmd.CommandText = ClientXml.Instance.ConfigureList["Up"].Value;
                                    cmd.Parameters.Add(Dalyer.SqlCE.CreateParam("@ID", DbType.Int64));
                                    foreach (long id in listID)
                                    {
                                        cmd.Parameters[0].Value = id;
                                        cmd.ExecuteNonQuery();
                                    }
                                };
                            }
                            Dalyer.SqlAsync.BulkOption(act);
                            Log.WriteLog("修改数据:" + result);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLog("上传失败!", ex.Message);
                    throw ex;
                }
                finally
                {
                    // Runs after success and after every failure, including a failed Open.
                    Dalyer.SqlAsync.Close();
                }
            }
            else
            {
                Log.WriteLog("获取验证码失败!");
                throw new Exception("获取验证码失败!");
            }
        }

        /// <summary>
        /// Tries the upload lock without waiting. If another upload holds it, a call with no
        /// callback is only logged and returns, while an interactive call throws the Upother
        /// resource.
        /// </summary>
        public void UpSync(Dictionary<string, string> upType, MessageHandler showMsg)
        {
            if (Monitor.TryEnter(LockObject.Upload))
            {
                try
                {
                    this.Up(upType, showMsg);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    Monitor.Exit(LockObject.Upload);
                }
            }
            else if (showMsg == null)
            {
                Log.WriteLog("另一过程正在上传,请稍后在试!");
            }
            else
            {
                throw new Exception(Tallafen.Bll.Properties.Resources.Upother);
            }
        }

        public static DataTransfer Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
