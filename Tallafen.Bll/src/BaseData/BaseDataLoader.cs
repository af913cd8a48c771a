/*
 * Reads the lookup tables for problem remarks, traffic modes, reserve reasons, stay types, classes
 * and stations from the local database through Dalyer.SqlCE. The Load methods that take a list
 * pass one fixed query and the caller's list to the generic ExecuteReader. LoadClass and
 * LoadStation instead build and return their own list by running a two-column query through
 * LoadCore. One shared object is exposed through Instance, though the public constructor also
 * allows others to be made.
 */
using System.Collections.Generic;
using System.Text;
using Tallafen.Entity;

namespace Tallafen.Bll.BaseData
{
    public class BaseDataLoader
    {
        /// <summary>
        /// Each of these queries renames its columns with aliases, for example iID becomes ID and
        /// sTrafficName becomes TrafficName. The stay-type query keeps DICT_CODE and DICT_NAME
        /// unaliased.
        /// </summary>
        private const string SELECT_PROBLEM_P0 = "select  iID as ID,sProblemRemark as ProblemRemark  from  tProblem  with(nolock)";
        private const string SELECT_TRAFFIC_P0 = "select  sTrafficID  as TrafficID ,sTrafficName as TrafficName  from  tTraffic  with(nolock)";
        private const string SELECT_RESERVE_P0 = "select  sID  as ReasonID ,sName as ReasonName  from  tReserve  with(nolock)";
        private const string SELECT_STAYTYPE_P0 = "SELECT DICT_CODE,DICT_NAME FROM tStayType with(nolock)";
        private static readonly BaseDataLoader instance = new BaseDataLoader();

        public BaseDataLoader()
        { }

        public static BaseDataLoader Instance
        {
            get { return instance; }
        }

        #region 基础数据
        public void LoadProblem(IList<tPackProblem> problemList)
        {
            Dalyer.SqlCE.ExecuteReader<tPackProblem>(SELECT_PROBLEM_P0, problemList);
        }

        /// <summary>
        /// 加载滞留原因
        /// </summary>
        /// <param name="stayList"></param>
        public void LoadStayType(IList<tStayType> stayList)
        {
            Dalyer.SqlCE.ExecuteReader<tStayType>(SELECT_STAYTYPE_P0, stayList);
        }

        /// <summary>
        /// 加载交通方式
        /// </summary>
        /// <param name="trafficList"></param>
        public void LoadTraffic(IList<tTraffic > trafficList)
        {
            Dalyer.SqlCE.ExecuteReader<tTraffic>(SELECT_TRAFFIC_P0, trafficList);
        }
        /// <summary>
        /// 加载拒收原因
        /// </summary>
        /// <param name="reserveList"></param>
        public void LoadReserve(IList<tReserve> reserveList)
        {
            Dalyer.SqlCE.ExecuteReader<tReserve>(SELECT_RESERVE_P0, reserveList);
        }


        public List<tKeyValue> LoadClass()
        {
            string queryCommand = "SELECT DICT_CODE,DICT_NAME FROM tClass";
            return LoadCore(queryCommand);
        }

        public List<tKeyValue> LoadStation()
        {
            string queryCommand = "SELECT sStationID,sStationName FROM tStation";
            return LoadCore(queryCommand);
        }

        /// <summary>
        /// Builds a new list on each call, taking Key from column 0 and Value from column 1 of
        /// every row. With no rows it returns an empty list, and a NULL or non-string value in
        /// either column makes GetString throw.
        /// </summary>
        private List<tKeyValue> LoadCore(string queryCommand)
        {
            List<tKeyValue> result = new List<tKeyValue>();
            Dalyer.SqlCE.ExecuteReader(queryCommand, delegate(System.Data.Common.DbDataReader p)
            {
                while (p.Read())
                {
                    result.Add(new tKeyValue() { Key = p.GetString(0), Value = p.GetString(1) });
                }
            });
            return result;
        }
        #endregion
    }
}
