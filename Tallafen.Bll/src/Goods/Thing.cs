/*
 * Counts and deletes operation records in tRecordList, where iUped 0 marks rows still to upload
 * and 1 marks uploaded ones.
 */
using System.Collections.Generic;
using System.Text;

namespace Tallafen.Bll.Goods
{
    /// <summary>
    /// 扫描记录操作类
    /// </summary>
    public class Thing
    {
        /// <summary>
        /// 按功能统计未上传的记录数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetNonUprecord()
        {
            Dictionary<string, int> recordList = new Dictionary<string, int>();
            // Grouping by sFuncID keeps the keys unique, so Add never meets a duplicate. A
            // function with no pending rows has no entry, which GetrecordFromList turns into 0.
            Dalyer.SqlCE.ExecuteReader("SELECT sFuncID,count(*) FROM tRecordList with(nolock) where iUped=0 group by sFuncID", delegate(System.Data.Common.DbDataReader dr)
            {
                while (dr.Read())
                {
                    recordList.Add(dr.GetString(0), dr.GetInt32(1));
                }
            });
            return recordList;
        }

        /// <summary>
        /// 取得某功能的未上传记录数
        /// </summary>
        /// <param name="funcID"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public int GetrecordFromList(string funcID, Dictionary<string, int> list)
        {
            if (list.ContainsKey(funcID))
            {
                return list[funcID];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 清除已上传的历史记录
        /// </summary>
        /// <param name="days"></param>
        public void ClearHistory(int days)
        {
            // The day count is compared with the whole-day difference from today. For example,
            // days 7 deletes uploaded rows dated 8 or more day boundaries back.
            string strSql = string.Format("delete from tRecordList where iUped=1 and datediff(day, dOperatDate, getdate())>'{0}'", days);
            Dalyer.SqlCE.ExecuteScalar(strSql);
        }
    }
}
