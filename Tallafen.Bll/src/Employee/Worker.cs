/*
 * Looks up staff in the local tUser table and writes waybill operation records to tRecordList
 * through Dalyer.SqlCE, building the SQL text with string.Format. Worker resolves a user id to a
 * name and lists the users of a station. Seller inherits these and adds the sign-in and
 * whole-vehicle weighing inserts plus a car-number update. Each class exposes a static Instance,
 * but both can also be constructed directly.
 */
using System;
using System.Collections.Generic;
using Tallafen.Entity;
using ZenbeNia.Data;
using System.Data.SqlClient;
using System.Data;

namespace Tallafen.Bll.Employee
{
    /// <summary>
    /// 员工信息操作类
    /// </summary>
    public class Worker
    {
        private static readonly Worker instance = new Worker();

        public static Worker Instance
        {
            get { return instance; }
        }
        #region 查询业务员
        /// <summary>
        /// 查询业务员
        /// </summary>
        /// <param name="workerID"></param>
        /// <returns></returns>
        public string QueryWorker(string workerID)
        {
            try
            {
                string strQuerySql = string.Empty;
                string strSql = string.Empty;

                strQuerySql = "select sUserName from tUser with(nolock) where sUserID = '{0}'";
                strSql = string.Format(strQuerySql, Dalyer.SqlString(workerID));

                object obj = Dalyer.SqlCE.ExecuteScalar(strSql);

                // A null result gives empty text and a DBNull result gives the NoknowSeller
                // resource text. Any other value is returned as its string form.
                if (object.Equals(obj, null))
                {
                    return string.Empty;
                }
                else if (Convert.IsDBNull(obj))
                {
                    return Tallafen.Bll.Properties.Resources.NoknowSeller;
                }
                else
                {
                    return obj.ToString();
                }

            }
            catch
            {
                // Every failure is logged and turned into empty text, so callers cannot tell it
                // apart from an unknown id.
                ZenbeNia.Log.WriteLog("查询业务员SQL");
                return string.Empty;
            }


        }
        #endregion

        #region 查询派件员
        public Worker()
        {
        }

        private const string SELECT_STATION_WORKER_P1 = "select sUserID,sUserName from tUser with(nolock) where sStation = '{0}' ";
        /// <summary>
        /// 查询派件员
        /// </summary>
        /// <param name="workList"></param>
        /// <param name="stationID"></param>
        public void QueryStationWorker(List<tWorker> workList, string stationID)
        {
            string strQuerySql;
            strQuerySql = string.Format(SELECT_STATION_WORKER_P1, Dalyer.SqlString(stationID));
            try
            {
                // Rows are appended to the caller's list, which is not cleared first. NULL id or
                // name columns become empty strings.
                Dalyer.SqlCE.ExecuteReader(strQuerySql, delegate(System.Data.Common.DbDataReader dr)
                {
                    while (dr.Read())
                    {
                        tWorker work = new tWorker();
                        work.WorkerID = dr.IsDBNull(0) ? "" : dr[0].ToString();
                        work.WorkerName = dr.IsDBNull(1) ? "" : dr[1].ToString();
                        workList.Add(work);
                    }
                });
            }
            catch (Exception EX)
            {
                ZenbeNia.Log.WriteLog("查询业务员SQL");
                // The rethrown Exception carries only the original message, not its type or stack
                // trace.
                throw new Exception(EX.Message);
            }
        }
        #endregion

    }


    /// <summary>
    /// 业务员操作类
    /// </summary>
    public class Seller : Worker
    {
        /// <summary>
        /// Thirteen placeholders fill sFuncID through sSignStatus in order. iUped is always written
        /// as 0, the value Thing.GetNonUprecord counts as not yet uploaded.
        /// </summary>
        private const string INSERT_WAYBILL_P12 = "insert into tRecordList (sFuncID,sOrderNo,sProTypeID,sReasonID,sStationID,sTrafficID,sSellerID,sOperator,dOperatDate,sPayTypeID,nBillMoney,sSignName,sSignStatus,iUped) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}',0)";
        /// <summary>
        /// Extends the sign-in insert with sCarID, nWeight and sClass. Placeholder {14} is
        /// unquoted, so the weight's text goes into the SQL as a bare number.
        /// </summary>
        private const string INSERT_WAYBILL_P13 = "insert into tRecordList (sFuncID,sOrderNo,sProTypeID,sReasonID,sStationID,sTrafficID,sSellerID,sOperator,dOperatDate,sPayTypeID,nBillMoney,sSignName,sSignStatus,iUped,sCarID,nWeight,sClass) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}',0,'{13}',{14},'{15}')";
        /// <summary>
        /// The placeholder order differs from the column order: {0} is the order number, {1} the
        /// function id and {2} the new car id, matching UpdateWholeCarID's parameters.
        /// </summary>
        private const string UPDATE_WAYBILLCAR_P1 = "update tRecordList set sCarID='{2}' where sOrderNo='{0}' and sFuncID='{1}'";
        private static readonly Seller instance = new Seller();

        public static Seller Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Null becomes empty text, and each single quote is doubled so the value fits inside the
        /// quoted SQL literals; for example, a'b becomes a''b.
        /// </summary>
        private static string SqlValue(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        private void SignInSave(tWayBill wayBill)
        {
            // OrderNo and SignName go through Dalyer.SqlString and every other field through
            // SqlValue. The argument order must match the placeholders of INSERT_WAYBILL_P12.
            string strSql = string.Format(INSERT_WAYBILL_P12, SqlValue(wayBill.FuncId), Dalyer.SqlString(wayBill.OrderNo),
                 SqlValue(wayBill.ProTypeId), SqlValue(wayBill.ReasonID), SqlValue(wayBill.StationID),
                 SqlValue(wayBill.TrafficID), SqlValue(wayBill.SellerID), SqlValue(wayBill.BillOper), SqlValue(wayBill.OperateDate),
                 SqlValue(wayBill.PayTypeID), SqlValue(wayBill.BillMoney), Dalyer.SqlString(wayBill.SignName), SqlValue(wayBill.SignStatus));

            Dalyer.SqlCE.ExecuteNonQuery(strSql, null);
        }

        private void WholeWeightInSave(tWayBill wayBill)
        {
            string strSql = string.Format(INSERT_WAYBILL_P13, SqlValue(wayBill.FuncId), Dalyer.SqlString(wayBill.OrderNo),
                 SqlValue(wayBill.ProTypeId), SqlValue(wayBill.ReasonID), SqlValue(wayBill.StationID),
                 SqlValue(wayBill.TrafficID), SqlValue(wayBill.SellerID), SqlValue(wayBill.BillOper), SqlValue(wayBill.OperateDate),
                 SqlValue(wayBill.PayTypeID), SqlValue(wayBill.BillMoney), Dalyer.SqlString(wayBill.SignName), SqlValue(wayBill.SignStatus), SqlValue(wayBill.CarID), wayBill.Weight, SqlValue(wayBill.ClassID));

            Dalyer.SqlCE.ExecuteNonQuery(strSql, null);
        }

        /// <summary>
        /// 签收
        /// </summary>
        /// <param name="wayBill"></param>
        public void SignIn(tWayBill wayBill)
        {
            SignInSave(wayBill);
        }
        /// <summary>
        /// 称重
        /// </summary>
        /// <param name="wayBill"></param>
        public void WholeWeight(tWayBill wayBill)
        {
            WholeWeightInSave(wayBill);
        }
        /// <summary>
        /// 更新整车称重的车牌号
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="funcID"></param>
        /// <param name="carID"></param>
        public void UpdateWholeCarID(string orderID, string funcID,string carID)
        {
            string strSql = string.Format(UPDATE_WAYBILLCAR_P1, SqlValue(orderID), SqlValue(funcID), SqlValue(carID));

            // Changes every row with that order number and function id, and leaves the table
            // unchanged when none match.
            Dalyer.SqlCE.ExecuteNonQuery(strSql, null);
        }
    }
}
