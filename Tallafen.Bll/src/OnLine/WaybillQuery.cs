/*
 * Exposes waybill tracking as one static call that passes the bill number and message handler to
 * DataTransfer.Instance.QueryTrace and returns its text.
 */
using System;
using Tallafen.Entity;
using System.Windows.Forms;
using System.Net.Sockets;
using Tallafen.Bll.OnLine;
using ZenbeNia.Web;


namespace Tallafen.Bll.OnLine
{
    public class WaybillQuery
    {
        #region 运单跟踪查询
        /// <summary>
        /// 运单跟踪查询
        /// </summary>
        /// <param name="billNo"></param>
        /// <param name="showMsg"></param>
        /// <returns></returns>
        public static string Progress(string billNo, MessageHandler showMsg)
        {
            return DataTransfer.Instance.QueryTrace(billNo, showMsg);
        }
        #endregion
    }
}
