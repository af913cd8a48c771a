/*
 * Runs the SqlCeDALayer data layer against a database in a new temporary folder, with the schema
 * loaded as the program loads it. The tests cover counting, grouping and reading rows into
 * objects, ageing out old records, transactions that commit all or nothing, bulk insert through
 * the result set, and the exception type for bad SQL. Schema is static so BllTests can build the
 * same tables on its own database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using Tallafen.PlatForm;
using ZenbeNia.Data;
using Xunit;

public class DataTests : IDisposable
{
    /// <summary>
    /// Property names match the column aliases in the queries, which is how the reader fills them.
    /// </summary>
    public class Problem
    {
        public int ID { get; set; }
        public string ProblemRemark { get; set; }
    }

    public class WayBill
    {
        public string OrderNo { get; set; }
        public int IsUped { get; set; }
        public DateTime OperateDate { get; set; }
    }

    /// <summary>
    /// A new folder per test instance, deleted in Dispose.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    readonly IDALayer db = new SqlCeDALayer();

    // The schema comes in as at login: the shipped tallafen.sql, replayed by UpgradeSql.
    public DataTests()
    {
        Directory.CreateDirectory(dir);
        db.Init("Data Source=" + dir + "\\tallafen.sdf;Persist Security Info=False");
        Schema(db);
    }

    public static void Schema(IDALayer db)
    {
        // Works in the folder of the platform assembly: the shipped script is copied next to it,
        // the backup copy is removed, and Upgrade runs each statement from version 1.0 through the
        // given delegate, after which the copy is deleted.
        var platform = Path.GetDirectoryName(new Uri(typeof(UpgradeSql).Assembly.CodeBase).LocalPath);
        File.Copy(Path.Combine(platform, "schema", "tallafen.sql"), Path.Combine(platform, "tallafen.sql"), true);
        File.Delete(Path.Combine(platform, "SqlscripteBackup", "tallafen.sql"));
        UpgradeSql.Upgrade(1.0m, sql => db.ExecuteNonQuery(sql, null));
        File.Delete(Path.Combine(platform, "tallafen.sql"));
    }

    public void Dispose()
    {
        db.Release();
        Directory.Delete(dir, true);
    }

    void Insert(string func, string orderNo, DateTime date)
    {
        // Only the order number goes through Utility.SqlString, which the "O'1" row needs; the
        // date and weight are placed with string.Format.
        db.ExecuteNonQuery(string.Format("insert into tRecordList (sFuncID,sOrderNo,sProTypeID,sReasonID,sStationID,sScanStationID,sTrafficID,sSellerID,sOperator,dOperatDate,sRemark,nWeight,sBagNo,iUped,sClass,sCarID) values('{0}','{1}','','','S01','S01','','','A001','{2}','','{3}','',0,'','')",
            func, Utility.SqlString(orderNo), date, 1.25m), null);
    }

    [Fact]
    public void ScanRecordsAreCountedGroupedReadAndAgedOut()
    {
        Insert("02", "A123456789", DateTime.Now);
        Insert("02", "O'1", DateTime.Now.AddDays(-30));
        Insert("03", "A123456789", DateTime.Now.AddDays(-5));

        // The quote in O'1 is doubled in the literal, matching how Insert stored it.
        Assert.Equal(1L, db.ExecuteScalar("select count(*) from tRecordList with(nolock) where sOrderNo = 'O''1' and sFuncID = '02' and iUped=0"));
        var groups = new Dictionary<string, int>();
        db.ExecuteReader("SELECT sFuncID,count(*) FROM tRecordList with(nolock) where iUped=0 group by sFuncID", dr => { while (dr.Read()) groups[dr.GetString(0)] = dr.GetInt32(1); });
        // Three unuploaded rows group as two under "02" and one under "03".
        Assert.Equal(new Dictionary<string, int> { { "02", 2 }, { "03", 1 } }, groups);

        var way = db.ExecuteReaderToObject<WayBill>("select sOrderNo as OrderNo,iUped as IsUped,dOperatDate as OperateDate from tRecordList with(nolock)  where sOrderNo = 'A123456789' and sFuncID = '03'");
        Assert.Equal(DateTime.Now.AddDays(-5).Date, way.OperateDate.Date);
        // A query with no rows gives null rather than an empty object.
        Assert.Null(db.ExecuteReaderToObject<WayBill>("select sOrderNo as OrderNo from tRecordList where sOrderNo = 'none'"));

        // Of the three rows only the one dated 30 days ago is older than 20 days; the 5-day-old
        // row stays.
        Assert.Equal(1, db.ExecuteNonQuery("delete from tRecordList where iUped=0 and datediff(day, dOperatDate, getdate())>'20'", null));
        Assert.Equal(0L, db.ExecuteScalar("select count(*) from tRecordList where sOrderNo = 'O''1'"));
    }

    [Fact]
    public void ReaderFillsAListOfObjectsByColumnName()
    {
        db.ExecuteNonQuery("insert into tProblem (iID, sProblemRemark) values (1, '破损')", null);
        db.ExecuteNonQuery("insert into tProblem (iID, sProblemRemark) values (2, '地址不详')", null);
        var list = new List<Problem>();

        db.ExecuteReader("select  iID as ID,sProblemRemark as ProblemRemark  from  tProblem  with(nolock)", list);

        Assert.Equal(2, list.Count);
        Assert.Equal(2, list[1].ID);
        Assert.Equal("地址不详", list[1].ProblemRemark);
    }

    [Fact]
    public void BulkOptionCommitsAllCommandsOrNone()
    {
        Insert("02", "A1", DateTime.Now);
        Insert("02", "A2", DateTime.Now);
        // The connection is opened before both batches and closed after them.
        db.Open();
        db.BulkOption(cmd =>
        {
            // IDs 1 and 2 are those of the two rows inserted just above.
            cmd.CommandText = "update tRecordList set iUped=1 where iID=@ID";
            cmd.Parameters.Add(db.CreateParam("@ID", DbType.Int64));
            foreach (long id in new[] { 1L, 2L })
            {
                cmd.Parameters[0].Value = id;
                cmd.ExecuteNonQuery();
            }
        });
        // The second batch fails on a missing table, so its first update, which would reset every
        // row to 0, is rolled back with it.
        Assert.Throws<SqlCeException>(() => db.BulkOption(cmd =>
        {
            cmd.CommandText = "update tRecordList set iUped=0";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "update tNothing set a=1";
            cmd.ExecuteNonQuery();
        }));
        db.Close();

        // Both rows still hold iUped=1 from the first batch, which shows the failed batch changed
        // nothing.
        Assert.Equal(2L, db.ExecuteScalar("select count(*) from tRecordList where iUped=1"));
    }

    [Fact]
    public void BulkCopyInsertsRowsThroughTheResultSet()
    {
        // The query must have the form "select columns from table" for the result set to build its
        // insert.
        db.BulkCopy("select DICT_CODE,DICT_NAME from tClass", (resultSet, record) =>
        {
            record.SetValues("1", "早班");
            resultSet.Insert(record);
            // A DBNull value is stored as null and read back as DBNull.
            record.SetValues("2", DBNull.Value);
            resultSet.Insert(record);
        });

        Assert.Equal("早班", db.ExecuteScalar("select DICT_NAME from tClass where DICT_CODE='1'"));
        Assert.Equal(DBNull.Value, db.ExecuteScalar("select DICT_NAME from tClass where DICT_CODE='2'"));
    }

    [Fact]
    public void BadSqlIsASqlCeException()
    {
        // A statement on a missing table surfaces as SqlCeException, not as the SQLite exception.
        Assert.Throws<SqlCeException>(() => db.ExecuteNonQuery("delete from tNothing", null));
    }
}
