/*
 * Plain data holders for base data lists. Each of the seven classes has two auto-properties, an
 * identifier and its display text, and no logic. Every identifier is a string except
 * tPackProblem.ID, which is an int.
 */
namespace Tallafen.Entity
{
    public class tKeyValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class tStation
    {
        public string StationID { get; set; }
        public string StationName { get; set; }
    }

    public class tWorker
    {
        public string WorkerID { get; set; }
        public string WorkerName { get; set; }
    }

    /// <summary>问题件类型</summary>
    public class tPackProblem
    {
        public int ID { get; set; }
        public string ProblemRemark { get; set; }
    }

    /// <summary>留仓类型</summary>
    public class tStayType
    {
        public string DICT_CODE { get; set; }
        public string DICT_NAME { get; set; }
    }

    public class tTraffic
    {
        public string TrafficID { get; set; }
        public string TrafficName { get; set; }
    }

    public class tReserve
    {
        public string ReasonID { get; set; }
        public string ReasonName { get; set; }
    }
}
