/*
 * Base for station types. It holds a station id and name in plain properties, both starting as
 * null, and can look a station's name up in tStation by id.
 */
using System;
using Tallafen.Bll.Goods;

namespace Tallafen.Bll.Station
{
    /// <summary>
    /// 站点信息抽象类
    /// </summary>
    public abstract class AbsStation
    {
        private const string QUERY_STATION_P1 = "select sStationName from tStation with(nolock) where sStationID='{0}'";
        private string _stationID;
        private string _stationName;

        public string StationID
        {
            get
            {
                return _stationID;
            }
            set
            {
                _stationID = value;
            }
        }

        public string StationName
        {
            get
            {
                return _stationName;
            }
            set
            {
                _stationName = value;
            }
        }

        public string QueryStation(string stationID)
        {
            object obj = Dalyer.SqlCE.ExecuteScalar(string.Format(QUERY_STATION_P1, Dalyer.SqlString(stationID)));

            // QueryStation returns the name without storing it in StationName. A null result gives
            // empty text, a DBNull result the NoknowNetstation resource text, and query exceptions
            // reach the caller.
            if (object.Equals(obj, null))
            {
                return string.Empty;
            }
            else if (Convert.IsDBNull(obj))
            {
                return Tallafen.Bll.Properties.Resources.NoknowNetstation;
            }
            else
            {
                return obj.ToString();
            }
        }

    }
}
