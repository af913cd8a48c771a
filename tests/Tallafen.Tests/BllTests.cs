using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tallafen.Bll;
using Tallafen.Bll.BaseData;
using Tallafen.Bll.BlueToothScale;
using Tallafen.Bll.Employee;
using Tallafen.Bll.Goods;
using Tallafen.Bll.OnLine;
using Tallafen.Bll.Station;
using Tallafen.Device;
using Tallafen.Entity;
using Xunit;
using ZenbeNia.Device.Net;
using ZenbeNia.Ord.Utility;

// The business part as the program joins it: Dalyer on the database ClientTableSchema.cfg names,
// DataTransfer on the server stand-in, the base data downloaded from it as FrmInitdata does.
public class BllTests : IDisposable
{
    readonly ServerStandIn server = new ServerStandIn();
    readonly NetStation station = NetStation.Instance;
    readonly List<string> messages = new List<string>();

    public BllTests()
    {
        // Removes the database file left by the previous test before Schema replays the script, so
        // no rows carry over.
        File.Delete(Path.Combine(ServerStandIn.Bin, "tallafen.sdf"));
        DataTests.Schema(Dalyer.SqlCE);
        File.Delete(Path.Combine(ServerStandIn.Bin, "ConfigParam.xml"));
        ConfigLogic.Initialize(new ConfigParam { WebservicesURL = server.Url, POSID = "PDA01", UpLoad = true, UpInterval = "0" });
        // Called after Initialize so that DataTransfer picks up the URL just configured.
        DataTransfer.Instance.RefreshURL();
        PDA.SetNetworkType(NetworkType.GPRS);
        // The user is set before DataDownload, and its station S01 is the one the later worker and
        // trace checks expect.
        GlobalParam.TUser = new tUser { sUserID = "A001", sPwd = "123", sStationID = "S01" };
        // Downloads seven base tables, and progress messages are collected in the messages list
        // rather than shown.
        DataTransfer.Instance.DataDownload(new List<string> { "tUser", "tStation", "tClass", "tProblem", "tTraffic", "tReserve", "tStayType" }, messages.Add);
    }

    public void Dispose()
    {
        server.Dispose();
    }

    static tWayBill Bill(tWayBill.Fuction func, string no)
    {
        // Fixed fields the tests rely on later: station S02, class "01" and weight 1.5.
        return new tWayBill { FuncType = func, OrderNo = no, BillOper = "A001", OperateDate = DateTime.Now, StationID = "S02", Weight = 1.5m, ClassID = "01", CarID = "京A12345" };
    }

    [Fact]
    public void LoginChecksTheDownloadedUsers()
    {
        // A successful Valid replaces GlobalParam.TUser with the downloaded record for A002, which
        // is why its name, site type and station S02 can be read back.
        Assert.True(Login.Valid("A002", "456"));
        Assert.Equal("李四", GlobalParam.TUser.sUserName);
        Assert.Equal("一级分拨中心", GlobalParam.TUser.sSiteType);
        Assert.Equal("S02", GlobalParam.TUser.sStationID);
        Assert.False(Login.Valid("A002", "123"));
        // The test expects a user ID and password that contain quotes and an always-true condition
        // to be refused like any other wrong pair.
        Assert.False(Login.Valid("A002' or '1'='1", "x' or '1'='1"));
    }

    [Fact]
    public void RegistryKeepsAKeysValuesAndReadsNothingFromAMissingKey()
    {
        var path = @"Software\Tallafen.Tests\Regedit";
        // Passing false makes the delete quiet when the key is absent, so the read below starts
        // from a missing key.
        Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(path, false);
        // A value read from a missing key comes back as an empty string, not null.
        Assert.Equal("", Regedit.Instance.ReadKey(path, "a"));
        Regedit.Instance.WriteKey(path, "a", "1");
        Regedit.Instance.WriteKey(path, "b", "2");
        Assert.Equal("1", Regedit.Instance.ReadKey(path, "a"));
        Assert.Equal("2", Regedit.Instance.ReadKey(path, "b"));
        // Without the false argument this delete throws if the key is gone, so it also checks that
        // WriteKey created it.
        Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(path);
    }

    [Fact]
    public void SendRecordIsSavedCheckedQueriedUpdatedAndDeleted()
    {
        station.Send(Bill(tWayBill.Fuction.Send, "A123456786"));

        // The saved check is per function code: the same order number under the arrival code is
        // not yet saved.
        Assert.True(station.IsWayBillSaved("A123456786", tWayBill.Fuction.Send));
        Assert.False(station.IsWayBillSaved("A123456786", tWayBill.Fuction.ComeIn));
        var saved = station.QueryWayBill("A123456786", tWayBill.Fuction.Send);
        Assert.Equal("S02", saved.StationID);
        // New records start as not uploaded (0).
        Assert.Equal(0, saved.IsUped);
        Assert.Equal(DateTime.Now.Date, saved.OperateDate.Date);

        saved.FuncType = tWayBill.Fuction.Send;
        saved.StationID = "S03";
        saved.ClassID = "03";
        saved.CarID = "沪B00001";
        station.UpdateWayBill(saved);
        // SQLite's || joins the three columns into one scalar, so a single query checks the whole
        // update.
        Assert.Equal("S03|03|沪B00001", Dalyer.SqlCE.ExecuteScalar("select sStationID||'|'||sClass||'|'||sCarID from tRecordList where sOrderNo='A123456786'"));

        // "Together" arrival: saved once under the arrival code, whatever name asks for it.
        station.CreateComeIn(Bill(tWayBill.Fuction.Send, "A123456786"));
        station.CreateComeIn(Bill(tWayBill.Fuction.Send, "A123456786"));
        Assert.True(station.IsWayBillSaved("A123456786", tWayBill.Fuction.Recive));
        // The two rows are the send record and a single arrival record, so the second CreateComeIn
        // added nothing.
        Assert.Equal(2L, Dalyer.SqlCE.ExecuteScalar("select count(*) from tRecordList"));

        // Holding a parcel deletes its pre-sort (send) record.
        station.DelWayBill("A123456786", tWayBill.Fuction.预分拣);
        Assert.Null(station.QueryWayBill("A123456786", tWayBill.Fuction.Send));
        // GetNonUprecord maps each function code to its count of unuploaded records; only the
        // arrival under "03" is left.
        Assert.Equal(1, new Thing().GetNonUprecord()["03"]);
    }

    [Fact]
    public void EachScreensRecordsAreCountedAndDeletedUnderItsFrmDeleteButton()
    {
        // Eight records, one from each screen's save method, each ending up under a different one
        // of the eight codes checked below.
        station.Send(Bill(tWayBill.Fuction.Send, "1000000001"));
        station.CreateComeIn(Bill(tWayBill.Fuction.Send, "1000000002"));
        station.GiveOut(Bill(tWayBill.Fuction.GiveOut, "1000000003"));
        var bag = Bill(tWayBill.Fuction.BagIn, "1000000004");
        bag.BagNo = "BAG00001";
        station.MakeBag(bag);
        station.Problem(Bill(tWayBill.Fuction.留仓件, "1000000005"));
        var sign = Bill(tWayBill.Fuction.Sign, "1000000006");
        sign.SignName = "本人";
        Seller.Instance.SignIn(sign);
        Seller.Instance.WholeWeight(Bill(tWayBill.Fuction.WholeWeight, "1000000007"));
        station.Problem(Bill(tWayBill.Fuction.Problem, "1000000008"));

        var counts = new Thing().GetNonUprecord();
        // GetrecordFromList reads one code's count from the precomputed dictionary; each of the
        // eight codes holds exactly one record.
        foreach (var tag in new[] { "02", "03", "04", "05", "06", "07", "11", "13" })
            Assert.Equal(1, new Thing().GetrecordFromList(tag, counts));
        Assert.Equal(1, station.GetCountOfBagNo());
        Assert.Equal("本人", Dalyer.SqlCE.ExecuteScalar("select sSignName from tRecordList where sFuncID='07'"));
        var whole = station.GetwayBill("11");
        // The 1.5 is the weight Bill gives every record.
        Assert.Equal(1.5m, whole[0].Weight);
        Seller.Instance.UpdateWholeCarID("1000000007", "11", "粤C0001");
        Assert.Equal("粤C0001", station.GetwayBill("11")[0].CarID);
        // The delete matches on order number, function and class, and "01" is the class Bill sets.
        station.DelWayBillClass("1000000007", tWayBill.Fuction.WholeWeight, "01");
        Assert.Empty(station.GetwayBill("11"));
        // The key is the name of station S02, the next station every Bill carries.
        Assert.Equal(new List<string> { "张三" }, station.QueryNextStationSend()["北京分拨中心"]);

        // Deleting by function clears whole codes: SignIn removes the "07" record and WrongBill
        // the "13" one.
        station.DelWayBill(tWayBill.Fuction.SignIn);
        station.DelWayBill(tWayBill.Fuction.WrongBill);
        counts = new Thing().GetNonUprecord();
        Assert.False(counts.ContainsKey("07") || counts.ContainsKey("13"));
        station.DelAllWayBill();
        Assert.Empty(new Thing().GetNonUprecord());
    }

    [Fact]
    public void PickersListTheDownloadedBaseData()
    {
        var problems = new List<tPackProblem>();
        // The Load methods fill the list they are given, while LoadClass and LoadStation return
        // their results.
        BaseDataLoader.Instance.LoadProblem(problems);
        Assert.Equal("地址不详", problems.Find(p => p.ID == 2).ProblemRemark);
        var stays = new List<tStayType>();
        BaseDataLoader.Instance.LoadStayType(stays);
        Assert.Equal(3, stays.Count);
        var traffic = new List<tTraffic>();
        BaseDataLoader.Instance.LoadTraffic(traffic);
        Assert.Contains(traffic, t => t.TrafficID == "02" && t.TrafficName == "航空");
        var reserve = new List<tReserve>();
        BaseDataLoader.Instance.LoadReserve(reserve);
        Assert.Equal(2, reserve.Count);
        Assert.Equal(3, BaseDataLoader.Instance.LoadClass().Count);
        Assert.Contains(BaseDataLoader.Instance.LoadStation(), s => s.Key == "S04" && s.Value == "广州天河网点");
        var stations = new List<tStation>();
        station.QueryAllStation(stations);
        Assert.Equal(4, stations.Count);
        var workers = new List<tWorker>();
        Worker.Instance.QueryStationWorker(workers, "S01");
        // Only the workers of station S01 are listed, in the order A001 then A003.
        Assert.Equal(new[] { "A001", "A003" }, workers.ConvertAll(w => w.WorkerID).ToArray());

        Assert.Equal("晚班", station.QueryClass("03"));
        // An unknown class or station ID gives an empty string, not null.
        Assert.Equal(string.Empty, station.QueryClass("99"));
        Assert.Equal("北京分拨中心", station.QueryStation("S02"));
        Assert.Equal(string.Empty, station.QueryStation("S99"));
        Assert.Equal("王五", Worker.Instance.QueryWorker("A003"));
    }

    [Fact]
    public void OrderNumbersAreSortedByTheirRules()
    {
        Assert.Equal(OrderType.Normal, OrderValidate.Validate("A123456786"));
        // Differs from the Normal number above only in its last digit, and is refused.
        Assert.Equal(OrderType.Invalidation, OrderValidate.Validate("A123456785"));
        // A valid number followed by "01" is a child number; followed by "00" it is refused.
        Assert.Equal(OrderType.Child, OrderValidate.Validate("A12345678601"));
        Assert.Equal(OrderType.Invalidation, OrderValidate.Validate("A12345678600"));
        Assert.Equal(OrderType.Invalidation, OrderValidate.Validate("A1234567X6"));
        Assert.Equal(OrderType.Other, OrderValidate.Validate("181010001"));
        Assert.Equal(OrderType.Invalidation, OrderValidate.Validate(new string('1', 26)));
        Assert.Equal(OrderType.Next, OrderValidate.Validate("BB12cd34"));
        Assert.Equal(OrderType.Invalidation, OrderValidate.Validate("BB12-d34"));
        Assert.Equal(OrderType.Next, OrderValidate.Validate("123455"));
        Assert.Equal(OrderType.Invalidation, OrderValidate.Validate("123456"));
        Assert.Equal(OrderType.Invalidation, OrderValidate.Validate(""));
        // The second argument sets how strict the check is: "181010001" is Other by default but
        // Normal under Rigorous, and "123456789012-345" is Normal with 0 but Other under
        // VeryRigorous.
        Assert.Equal(OrderType.Normal, OrderValidate.Validate("181010001", (int)OrderValidateType.Rigorous));
        Assert.Equal(OrderType.Normal, OrderValidate.Validate("123456789012-345", 0));
        Assert.Equal(OrderType.Other, OrderValidate.Validate("123456789012-345", (int)OrderValidateType.VeryRigorous));
    }

    [Fact]
    public void ScheduleUpUploadsAndMarksTheRecordsThenTheTraceAnswersFromThem()
    {
        station.Send(Bill(tWayBill.Fuction.Send, "A123456786"));
        station.Problem(Bill(tWayBill.Fuction.留仓件, "A123456786"));

        ScheduleUp.Start();
        // Polls every 100 ms for at most 100 rounds, about ten seconds, until no record has
        // iUped=0.
        for (int i = 0; i < 100 && Convert.ToInt32(Dalyer.SqlCE.ExecuteScalar("select count(*) from tRecordList where iUped=0")) > 0; i++)
            Thread.Sleep(100);
        ScheduleUp.Stop();

        Assert.Empty(new Thing().GetNonUprecord());
        var trace = WaybillQuery.Progress("A123456786", messages.Add);
        // Each trace line reads [function code] scan station->station operator: the logged-in
        // user's S01, Bill's S02 and operator A001.
        Assert.Contains("[02] S01->S02 A001", trace);
        Assert.Contains("[06] S01->S02 A001", trace);
        Assert.InRange(DataTransfer.Instance.GetServerTime(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

        // Offline mode reaches no server: the trace is refused.
        PDA.SetNetworkType(NetworkType.PDA);
        // Offline the trace throws a plain Exception; the network type is put back to GPRS
        // afterwards.
        Assert.Throws<Exception>(() => WaybillQuery.Progress("A123456786", messages.Add));
        PDA.SetNetworkType(NetworkType.GPRS);
    }

    [Theory]
    [InlineData("CWB22", "ST,GS,+  1.250kg\r\n", "1.250")]
    [InlineData("MSD", "ST,GS,+ 1.250 kg\r\n", "1.250")]
    [InlineData("SHYH", "=+01.25", "01.25")]
    [InlineData("SHYHR", "=052.1+", "1.250")]
    [InlineData("XCAR", "wn1.250kg", "1.25")]
    public void EachScaleReadsAFrameOfItsFormat(string type, string frame, string weight)
    {
        BlueTooth.Init(type);
        // Init picks the frame format and FormatString returns the weight as the first element;
        // for SHYHR the expected 1.250 is the frame "=052.1+" read backwards without its signs.
        Assert.Equal(weight, BlueTooth.FormatString(frame)[0]);
    }
}
