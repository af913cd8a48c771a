/*
 * Runs the ZenbeNia web client end to end against the server started by ServerStandIn. The
 * constructor gives each test a fresh local database built by DataTests.Schema and points the
 * WebClient at that server. Tests seed local tables through IDALayer, call upload, query, download
 * or raw file-transfer methods, and check the return values and the local rows or files left
 * behind. Progress text from the client collects in messages. Dispose stops the server after each
 * test, and entries a test adds to the shared ClientXml.Instance.UpList are removed in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Xunit;
using ZenbeNia.Compress;
using ZenbeNia.Data;
using ZenbeNia.Web.Analysis;
using ZenbeNia.Web.Client;
using ZenbeNia.Web.HttpDownload;
using WebClient = ZenbeNia.Web.Client.WebClient;

// ZenbeNia.Web against the server stand-in, started for each test; the local database is the one
// ClientTableSchema.cfg names.
public class WebTests : IDisposable
{
    static readonly string bin = ServerStandIn.Bin;
    readonly ServerStandIn server = new ServerStandIn();
    readonly string url;
    readonly IDALayer db = new SqlCeDALayer();
    readonly WebClient client = new WebClient();
    readonly List<string> messages = new List<string>();

    public WebTests()
    {
        // Removes any tallafen.sdf that an earlier test left in bin before Init and Schema build
        // the tables again.
        File.Delete(Path.Combine(bin, "tallafen.sdf"));
        db.Init(ClientXml.Instance.ConnectionString);
        DataTests.Schema(db);
        // Setting URL appends Server.asmx, as the first test asserts, so url keeps the bare
        // address that the __Download paths are built from.
        client.URL = url = server.Url;
    }

    public void Dispose()
    {
        server.Dispose();
        db.Release();
    }

    [Fact]
    public void ServerTimeIsTheServersClock()
    {
        Assert.Equal(url + "Server.asmx", client.URL);
        // The check allows one minute either way around local time, so the server clock and call
        // latency need not match exactly.
        Assert.InRange(DateTime.Parse(client.GetDateTime()), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Fact]
    public void UploadIsStoredMarkedAndTracedByWaybill()
    {
        db.ExecuteNonQuery("insert into tRecordList (sFuncID,sOrderNo,sScanStationID,sStationID,sOperator,dOperatDate,nWeight,iUped) values('02','A123456789','S01','S02','A001','2026-12-13 10:00:00',1.5,0)", null);
        db.ExecuteNonQuery("insert into tRecordList (sFuncID,sOrderNo,sScanStationID,sStationID,sOperator,dOperatDate,nWeight,iUped) values('03','B987654321','S02','S02','A002','2026-12-13 11:00:00',0,0)", null);

        // Both rows start with iUped=0, and "true" reports success, after which both should read
        // iUped=1.
        Assert.Equal("true", client.WebUpload("__Default|{tRecordList}", messages.Add));

        Assert.Equal(2L, db.ExecuteScalar("select count(*) from tRecordList where iUped=1"));
        // Query command 1 with a quoted waybill returns BZip-compressed text that lists only that
        // waybill's records, as "[function] scan station->station operator".
        var trace = SharpZIP.BZipUnString(client.WebMethod("1<->" + Utility.SqlString("A123456789")));
        Assert.Contains("[02] S01->S02 A001", trace);
        Assert.DoesNotContain("B987654321", trace);
        // An unknown waybill gives an empty string, and a second upload with no unmarked rows also
        // returns empty rather than "true".
        Assert.Equal("", client.WebMethod("1<->NONE"));
        Assert.Equal("", client.WebUpload("__Default|{tRecordList}", messages.Add));
    }

    // An upload entry over the scan records of one function, its mark command written with the given where.
    static ClientXml.Up Up(string func, string where, string pk)
    {
        var up = new ClientXml.Up("t" + func, func) { PK = pk };
        // For example, Up("02","WHERE","iID") marks with: update tRecordList set iUped=1 WHERE
        // sFuncID='02'.
        typeof(ClientXml.Up).GetProperty("SqlCommand").SetValue(up, "select iID,sOrderNo from tRecordList where iUped=0 and sFuncID='" + func + "'");
        typeof(ClientXml.Up).GetProperty("UpCommand").SetValue(up, "update tRecordList set iUped=1 " + where + " sFuncID='" + func + "'");
        return up;
    }

    [Fact]
    public void UploadOfTablesWithAndWithoutKeysMarksThemAll()
    {
        var up = ClientXml.Instance.UpList;
        // t02 has key iID and an upper-case WHERE, while t03 and t04 have no key and a lower-case
        // where, so one upload covers both key forms.
        up["t02"] = Up("02", "WHERE", "iID");
        up["t03"] = Up("03", "where", "");
        up["t04"] = Up("04", "where", "");
        try
        {
            foreach (var func in new[] { "02", "03", "04" })
                db.ExecuteNonQuery("insert into tRecordList (sFuncID,sOrderNo,iUped) values('" + func + "','A" + func + "',0)", null);

            Assert.Equal("true", client.WebUpload("__Default|{t02};{t03};{t04}", messages.Add));

            // No row left at iUped=0 shows that the mark command of each of the three entries ran.
            Assert.Equal(0L, db.ExecuteScalar("select count(*) from tRecordList where iUped=0"));
        }
        finally
        {
            up.Remove("t02");
            up.Remove("t03");
            up.Remove("t04");
        }
    }

    [Fact]
    public void BaseDataDownloadFillsTheLocalTables()
    {
        db.ExecuteNonQuery("insert into tUser (sUserID,sUserName,sPassword) values('OLD','旧','1')", null);
        db.ExecuteNonQuery("insert into tProblem (iID,sProblemRemark) values(9,'旧')", null);

        // Only tUser and tStation are requested, so the preloaded tProblem row is expected to stay
        // as it was.
        Assert.Equal(1, client.HttpDownload("PDA01", "baseData.zip", "__Default|{tUser:A001,123};{tStation:A001,123}", false, messages.Add));

        Assert.Equal(3L, db.ExecuteScalar("select count(*) from tUser"));
        Assert.Equal("123", db.ExecuteScalar("select sPassword from tUser where sUserID='A001'"));
        Assert.Equal("北京分拨中心", db.ExecuteScalar("select sStationName from tStation where sStationID='S02'"));
        Assert.Equal(1L, db.ExecuteScalar("select count(*) from tProblem"));
        Assert.Equal("旧", db.ExecuteScalar("select sProblemRemark from tProblem where iID=9"));
        // The downloaded zip is kept under bin/__down/PDA01, as the only file there.
        Assert.Equal(new[] { "baseData.zip" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(bin, "__down", "PDA01")), Path.GetFileName));
        Assert.Equal("数据写入完成!", messages[messages.Count - 1]);
    }

    [Fact]
    public void ResumedDownloadIsCheckedByMd5AndAnUnreachableServerIsReported()
    {
        // The server answers with the length and MD5 separated by a space, and CheckFileEvent
        // hands both to DownFile for checking.
        var info = new ZenbeNia.Web.Client.SPWeb.Server { Url = url + "Server.asmx" }.HttpDownload("PDA01", "baseData.zip", true, "{tUser};{tStation}").Split(' ');
        var zip = Path.Combine(server.Folder, "baseData.zip");
        var download = new HttpDownfile();
        download.CheckFileEvent += (args, msg) => { args.Filelength = long.Parse(info[0]); args.MD5 = info[1]; };
        download.FileExistEvent += (args, msg) => Assert.Equal(HttpDownOption.jmp, args.Option);

        // The first bytes of the right zip: the rest is fetched with Range and the whole passes.
        var head = new byte[100];
        using (var response = new System.Net.WebClient().OpenRead(url + "__Download/PDA01/baseData.zip"))
            response.Read(head, 0, head.Length);
        File.WriteAllBytes(zip, head);
        // A result of 1 means the resumed file passed, and its size must then equal the reported
        // length.
        Assert.Equal(1, download.DownFile(url + "__Download/PDA01/baseData.zip", zip, true, true));
        Assert.Equal(long.Parse(info[0]), new FileInfo(zip).Length);

        // A partial file of something else: resumed, it fails the MD5 and is removed.
        File.WriteAllBytes(zip, new byte[100]);
        Assert.Equal(-1, download.DownFile(url + "__Download/PDA01/baseData.zip", zip, true, true));
        Assert.False(File.Exists(zip));

        // Nothing answers on loopback port 1, so the WebException comes back wrapped in a
        // WebClientException.
        client.URL = "http://127.0.0.1:1";
        var ex = Assert.Throws<WebClientException>(() => client.HttpDownload("PDA01", "baseData.zip", "__Default|{tUser}", false, messages.Add));
        Assert.IsType<WebException>(ex.InnerException);
    }
}
