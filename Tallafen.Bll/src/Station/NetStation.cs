/*
 * Stores and queries scan records in the local tRecordList table through the single NetStation
 * instance. Each scan action inserts one row through Save, tagged with the waybill's function id
 * and the logged-in user's station as scan station, and iUped=0 marks a row as not yet uploaded.
 * Other methods count, list, update or delete rows by order number, function and class, prune rows
 * by age, and read station and class lookups. SQL is built with string.Format, and most text
 * values pass through Dalyer.SqlString first.
 */
namespace Tallafen.Bll.Station
{
    using Tallafen;
    using Tallafen.Bll;
    using Tallafen.Bll.ExpressType;
    using Tallafen.Entity;
    using ZenbeNia;
    using ZenbeNia.Data;
    using ZenbeNia.Data.DALayer;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;

    public sealed class NetStation : AbsStation, IExpress
    {
        /// <summary>
        /// Placeholders {0} to {14} are filled from the value arrays in Save and CreateComeIn, so
        /// their order must match. iUped is fixed at 0, so every new row starts as pending upload.
        /// </summary>
        private const string INSERT_WAYBILL_P11 = "insert into tRecordList (sFuncID,sOrderNo,sProTypeID,sReasonID,sStationID,sScanStationID,sTrafficID,sSellerID,sOperator,dOperatDate,sRemark,nWeight,sBagNo,iUped,sClass,sCarID) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}',0,'{13}','{14}')";
        private const string SELECT_ALLSTATION_P0 = "select sStationID as StationID,sStationName as StationName from tStation with(nolock)";
        /// <summary>
        /// Counts pending rows only, so an already uploaded record with the same order and function
        /// does not block a new insert.
        /// </summary>
        private const string SELECT_WAYBILL_COUNT_P2 = "select count(*) from tRecordList with(nolock) where sOrderNo = '{0}' and sFuncID = '{1}' and iUped=0";
        private const string DELETE_WAYBILL_P1 = "delete from tRecordList where sFuncID = '{0}'";
        private const string DELETE_ALLWAYBILL_P0 = "delete from tRecordList";
        private const string DELETE_WAYBILL_P2 = "delete from tRecordList where sOrderNo = '{0}' and sFuncID = '{1}'";
        private const string DELETE_WAYBILL_P3 = "delete from tRecordList where sOrderNo = '{0}' and sFuncID = '{1}' and sClass='{2}'";
        private const string SELECT_WAYBILL_P2 = "select sOrderNo as OrderNo,iUped as IsUped,dOperatDate as OperateDate,sStationID as StationID,sSellerID as SellerID from tRecordList with(nolock)  where sOrderNo = '{0}' and sFuncID = '{1}'";
        private const string UPDATE_WAYBILL_P6 = "update tRecordList set sStationID = '{0}',sSellerID = '{1}',sScanStationID = '{2}',dOperatDate = '{3}',sOperator = '{4}',nWeight='{5}',sBagNo='{6}' where sOrderNo = '{7}' and sFuncID='{8}'";
        private static readonly NetStation instance = new NetStation();
        private const string SELECT_SEND_P1 = "select b.sStationName,count(a.sStationID) from tRecordList a  with(nolock),tStation b  with(nolock) where a.sStationID = b.sStationID and iUped=0 and sFuncID = '02' and a.sOperator = '{0}' group by  b.sStationName ";
        /// <summary>
        /// Pending rows of one function, newest insert first by iID.
        /// </summary>
        private const string SELECT_WHOLEW_P1 = "SELECT sOrderNo,sCarID,nWeight,sClass FROM tRecordList where iUped=0 and sFuncID='{0}' order by iID desc";

        private NetStation()
        {
        }

        /// <summary>
        /// Like the other scan actions, it inserts through Save, so the stored function comes from
        /// wayBill.FuncId rather than from the method called.
        /// </summary>
        public void ComeIn(tWayBill wayBill)
        {
            this.Save(wayBill);
        }

        /// <summary>
        /// Inserts only when no pending row has this order number under the 入站扫描 function. FuncType
        /// is set before the insert reads FuncId, and unlike Save the SQL is not logged.
        /// </summary>
        public void CreateComeIn(tWayBill wayBill)
        {
            if (!this.IsWayBillSaved(Dalyer.SqlString(wayBill.OrderNo), tWayBill.Fuction.入站扫描))
            {
                wayBill.FuncType = tWayBill.Fuction.入站扫描;
                string cmd = string.Format(INSERT_WAYBILL_P11, new object[] { wayBill.FuncId, Dalyer.SqlString(wayBill.OrderNo), Dalyer.SqlString(wayBill.ProTypeId), Dalyer.SqlString(wayBill.ReasonID), Dalyer.SqlString(wayBill.StationID), Dalyer.SqlString(GlobalParam.TUser.sStationID), Dalyer.SqlString(wayBill.TrafficID), Dalyer.SqlString(wayBill.SellerID), Dalyer.SqlString(wayBill.BillOper), wayBill.OperateDate, Dalyer.SqlString(wayBill.Remark), wayBill.Weight, Dalyer.SqlString(wayBill.BagNo), Dalyer.SqlString(wayBill.ClassID), Dalyer.SqlString(wayBill.CarID) });
                Dalyer.SqlCE.ExecuteNonQuery(cmd, null);
            }
        }

        public void DelAllWayBill()
        {
            // Removes every row, pending or uploaded.
            Dalyer.SqlCE.ExecuteNonQuery(DELETE_ALLWAYBILL_P0, null);
        }

        public void DeleteForNoUpedDays()
        {
            // Drops pending rows whose operate date is more than 20 day boundaries back. For
            // example, a row from day 1 is deleted on day 22 (21 > 20).
            string cmd = "delete from tRecordList where iUped=0 and datediff(day, dOperatDate, getdate())>'20'";
            Dalyer.SqlCE.ExecuteNonQuery(cmd, null);
        }

        public void DeleteForUpedDays()
        {
            // Drops uploaded rows more than 4 day boundaries old, e.g. five days after the operate
            // date.
            string cmd = "delete from tRecordList where iUped=1 and datediff(day, dOperatDate, getdate())>'4'";
            Dalyer.SqlCE.ExecuteNonQuery(cmd, null);
        }

        public void DelWayBill(tWayBill.Fuction wayBillFunc)
        {
            // Removes all rows of that function regardless of upload state.
            string cmd = string.Format(DELETE_WAYBILL_P1, tWayBill.GetFuncId(wayBillFunc));
            Dalyer.SqlCE.ExecuteNonQuery(cmd, null);
        }

        public void DelWayBill(string wayBillNo, tWayBill.Fuction func)
        {
            // Matches order number and function in any upload state. DelWayBillClass below also
            // requires the class to match.
            string cmd = string.Format(DELETE_WAYBILL_P2, Dalyer.SqlString(wayBillNo), tWayBill.GetFuncId(func));
            Dalyer.SqlCE.ExecuteNonQuery(cmd, null);
        }

        public void DelWayBillClass(string wayBillNo, tWayBill.Fuction func, string classID)
        {
            string cmd = string.Format(DELETE_WAYBILL_P3, Dalyer.SqlString(wayBillNo), tWayBill.GetFuncId(func), Dalyer.SqlString(classID));
            Dalyer.SqlCE.ExecuteNonQuery(cmd, null);
        }

        /// <summary>
        /// Counts distinct non-empty bag numbers among pending function 05 rows; null or empty bag
        /// values are skipped.
        /// </summary>
        public int GetCountOfBagNo()
        {
            List<string> bagNoList = new List<string>();
            string cmd = "select DISTINCT sBagNo from tRecordList where iUped=0 and sFuncID='05'";
            Dalyer.SqlCE.ExecuteReader(cmd, delegate (DbDataReader p) {
                while (p.Read())
                {
                    string bagNo = p.IsDBNull(0) ? string.Empty : p.GetString(0);
                    if (!string.IsNullOrEmpty(bagNo))
                    {
                        bagNoList.Add(bagNo);
                    }
                }
            });
            return bagNoList.Count;
        }

        /// <summary>
        /// Returns pending rows of the function, newest first, filling only OrderNo, CarID, Weight
        /// and ClassID. Null columns become "" or 0, and a failure is logged and rethrown as a new
        /// Exception carrying only the message.
        /// </summary>
        public IList<tWayBill> GetwayBill(string funcID)
        {
            IList<tWayBill> wayList = new List<tWayBill>();
            string cmd = string.Format(SELECT_WHOLEW_P1, Dalyer.SqlString(funcID));
            try
            {
                Dalyer.SqlCE.ExecuteReader(cmd, delegate (DbDataReader dr) {
                    while (dr.Read())
                    {
                        tWayBill way = new tWayBill {
                            OrderNo = dr.IsDBNull(0) ? "" : dr[0].ToString()
                        };
                        way.CarID = dr.IsDBNull(1) ? "" : dr[1].ToString();
                        way.Weight = dr.IsDBNull(2) ? 0M : decimal.Parse(dr[2].ToString());
                        way.ClassID = dr.IsDBNull(3) ? "" : dr[3].ToString();
                        wayList.Add(way);
                    }
                });
                return wayList;
            }
            catch (Exception ex)
            {
                Log.WriteLog("查询站点SQL");
                throw new Exception(ex.Message);
            }
        }

        public void GiveOut(tWayBill wayBill)
        {
            this.Save(wayBill);
        }

        public void MakeBag(tWayBill wayBill)
        {
            this.Save(wayBill);
        }

        /// <summary>
        /// Maps each destination station's name to one operator name per pending function 02 row,
        /// so names repeat and come sorted. The first query collects distinct station ids, and then
        /// one joined query per id fetches the names.
        /// </summary>
        public Dictionary<string, List<string>> QueryNextStationSend()
        {
            string staionName;
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
            List<string> staionIDList = new List<string>();
            string cmd = "select DISTINCT sStationID from tRecordList where iUped=0 and sFuncID='02'";
            Dalyer.SqlCE.ExecuteReader(cmd, delegate (DbDataReader p) {
                while (p.Read())
                {
                    string stationID = p.IsDBNull(0) ? string.Empty : p.GetString(0);
                    if (!string.IsNullOrEmpty(stationID))
                    {
                        staionIDList.Add(stationID);
                    }
                }
            });
            if (staionIDList.Count > 0)
            {
                foreach (string stationID in staionIDList)
                {
                    staionName = string.Empty;
                    List<string> userNamelist = new List<string>();
                    cmd = string.Format("select ts.sStationName,tu.sUserName from tRecordList tr left join tStation ts on tr.sStationID=ts.sStationID left join tUser tu on tr.sOperator=tu.sUserID where tr.sStationID='{0}' and iUped=0 and tr.sFuncID='02' order by tu.sUserName", Dalyer.SqlString(stationID));
                    Dalyer.SqlCE.ExecuteReader(cmd, delegate (DbDataReader p) {
                        while (p.Read())
                        {
                            // Takes the first non-null station name; a null name on an earlier row
                            // lets later rows supply it.
                            if (string.IsNullOrEmpty(staionName))
                            {
                                staionName = p.IsDBNull(0) ? string.Empty : p.GetString(0);
                            }
                            string userName = p.IsDBNull(1) ? string.Empty : p.GetString(1);
                            userNamelist.Add(userName);
                        }
                    });
                    // If two ids share a name, only the first id's list is kept. An id with no
                    // station name is keyed by the empty string.
                    if (!dict.ContainsKey(staionName) && (userNamelist.Count > 0))
                    {
                        dict.Add(staionName, userNamelist);
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it first.
        /// </summary>
        public void QueryAllStation(List<tStation> stationList)
        {
            try
            {
                Dalyer.SqlCE.ExecuteReader(SELECT_ALLSTATION_P0, delegate (DbDataReader dr) {
                    while (dr.Read())
                    {
                        tStation station = new tStation {
                            StationID = dr.IsDBNull(0) ? "" : dr[0].ToString()
                        };
                        station.StationName = dr.IsDBNull(1) ? "" : dr[1].ToString();
                        stationList.Add(station);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.WriteLog("查询站点SQL");
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// True when at least one pending row matches. A query error is logged and reported as
        /// false, so CreateComeIn then inserts.
        /// </summary>
        public bool IsWayBillSaved(string wayBillID, tWayBill.Fuction wayBillFunc)
        {
            try
            {
                string cmd = string.Format(SELECT_WAYBILL_COUNT_P2, Dalyer.SqlString(wayBillID), tWayBill.GetFuncId(wayBillFunc));
                if (Convert.ToInt32(Dalyer.SqlCE.ExecuteScalar(cmd)) == 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                Log.WriteLog("查询已保存运单");
                return false;
            }
        }

        public void Problem(tWayBill wayBill)
        {
            this.Save(wayBill);
        }

        /// <summary>
        /// No row gives null and so an empty string, and a DBNull name also turns into empty text
        /// through ToString.
        /// </summary>
        public string QueryClass(string position)
        {
            string cmd = "select DICT_NAME from tClass where DICT_CODE='{0}'";
            object o = Dalyer.SqlCE.ExecuteScalar(string.Format(cmd, Dalyer.SqlString(position)));
            return ((o == null) ? string.Empty : o.ToString());
        }

        /// <summary>
        /// The query does not select the function, so FuncType is set from the argument when a row
        /// comes back.
        /// </summary>
        public tWayBill QueryWayBill(string wayBillNo, tWayBill.Fuction func)
        {
            string cmd = string.Format(SELECT_WAYBILL_P2, Dalyer.SqlString(wayBillNo), tWayBill.GetFuncId(func));
            tWayBill way = Dalyer.SqlCE.ExecuteReaderToObject<tWayBill>(cmd);
            if (way != null)
            {
                way.FuncType = func;
            }
            return way;
        }

        public void Receive(tWayBill wayBill)
        {
            this.Save(wayBill);
        }

        public void Reserve(tWayBill wayBill)
        {
            this.Save(wayBill);
        }

        /// <summary>
        /// Logs the full SQL, then executes it. The scan station is always the logged-in user's
        /// sStationID, not wayBill.ScanStationID.
        /// </summary>
        private void Save(tWayBill wayBill)
        {
            string cmd = string.Format(INSERT_WAYBILL_P11, new object[] { wayBill.FuncId, Dalyer.SqlString(wayBill.OrderNo), Dalyer.SqlString(wayBill.ProTypeId), Dalyer.SqlString(wayBill.ReasonID), Dalyer.SqlString(wayBill.StationID), Dalyer.SqlString(GlobalParam.TUser.sStationID), Dalyer.SqlString(wayBill.TrafficID), Dalyer.SqlString(wayBill.SellerID), Dalyer.SqlString(wayBill.BillOper), wayBill.OperateDate, Dalyer.SqlString(wayBill.Remark), wayBill.Weight, Dalyer.SqlString(wayBill.BagNo), Dalyer.SqlString(wayBill.ClassID), Dalyer.SqlString(wayBill.CarID) });
            Log.WriteLog("cmd:" + cmd);
            Dalyer.SqlCE.ExecuteNonQuery(cmd, null);
        }

        public void Send(tWayBill wayBill)
        {
            this.Save(wayBill);
        }

        /// <summary>
        /// Changes every row with this order number and function, uploaded or not, and leaves iUped
        /// untouched. The scan station comes from wayBill.ScanStationID, and the last two array
        /// values fill {9} class and {10} car.
        /// </summary>
        public void UpdateWayBill(tWayBill wayBill)
        {
            string cmd = string.Format("update tRecordList set sStationID = '{0}',sSellerID = '{1}',sScanStationID = '{2}',dOperatDate = '{3}',sOperator = '{4}',nWeight='{5}',sBagNo='{6}',sClass='{9}',sCarID='{10}' where sOrderNo = '{7}' and sFuncID='{8}'", new object[] { Dalyer.SqlString(wayBill.StationID), Dalyer.SqlString(wayBill.SellerID), Dalyer.SqlString(wayBill.ScanStationID), wayBill.OperateDate, Dalyer.SqlString(wayBill.BillOper), wayBill.Weight, Dalyer.SqlString(wayBill.BagNo), Dalyer.SqlString(wayBill.OrderNo), wayBill.FuncId, Dalyer.SqlString(wayBill.ClassID), Dalyer.SqlString(wayBill.CarID) });
            Dalyer.SqlCE.ExecuteNonQuery(cmd, null);
        }

        public static NetStation Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
