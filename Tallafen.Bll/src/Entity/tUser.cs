/*
 * Operator record of six strings; the delivery screen reads sUserID and sStationID from
 * GlobalParam.TUser for each record.
 */
namespace Tallafen.Entity
{
    /// <summary>
    /// 操作员; sStationID 为其 sAreaCode, 扫描记录的扫描网点
    /// </summary>
    public class tUser
    {
        public string sUserID { get; set; }
        public string sUserName { get; set; }
        public string sPwd { get; set; }
        public string sStation { get; set; }
        public string sStationID { get; set; }
        public string sSiteType { get; set; }
    }
}
