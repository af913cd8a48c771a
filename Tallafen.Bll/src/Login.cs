/*
 * Checks an id and password against the local tUser table. On a match it copies the first row's
 * id, name, station, area code and site type into GlobalParam.TUser, along with the supplied
 * password. With no match it returns false and leaves TUser unchanged.
 */
namespace Tallafen.Bll
{
    using Tallafen;
    using System.Data.Common;

    public class Login
    {
        private const string QUERY_USER_P2 = "select sUserID,sUserName,sStation,sAreaCode,sSiteType from tUser with(nolock) where sUserID='{0}' and sPassword='{1}'";

        public static bool Valid(string userid, string password)
        {
            bool result = false;
            Dalyer.SqlCE.ExecuteReader(string.Format(QUERY_USER_P2, Dalyer.SqlString(userid), Dalyer.SqlString(password)), delegate (DbDataReader dr) {
                if (dr.Read())
                {
                    GlobalParam.TUser.sUserID = dr.GetString(0);
                    GlobalParam.TUser.sUserName = dr.GetString(1);
                    GlobalParam.TUser.sStation = dr.GetString(2);
                    // The sAreaCode column fills sStationID, which NetStation stores as the scan
                    // station of saved records.
                    GlobalParam.TUser.sStationID = dr.GetString(3);
                    GlobalParam.TUser.sSiteType = dr.GetString(4);
                    GlobalParam.TUser.sPwd = password;
                    result = true;
                }
            });
            return result;
        }
    }
}
