/*
 * Describes one scan record and the function code it is saved under. Fuction gives each scan kind
 * a number, and the extra names below the main members reuse those numbers, so they produce the
 * same code. GetFuncId turns a function into two-digit text, and FuncId applies it to the record's
 * own FuncType, so the stored code always follows FuncType.
 */
using System;

namespace Tallafen.Entity
{
    /// <summary>
    /// 扫描记录 (tRecordList 一行)
    /// </summary>
    public class tWayBill
    {
        /// <summary>
        /// 功能; 值为 sFuncID 的功能代码. 各界面对同一功能的不同叫法是同一代码
        /// </summary>
        public enum Fuction
        {
            /// <summary>发件扫描</summary>
            Send = 2,
            /// <summary>到件扫描</summary>
            ComeIn = 3,
            /// <summary>派件扫描</summary>
            GiveOut = 4,
            /// <summary>装袋扫描</summary>
            BagIn = 5,
            /// <summary>留仓件</summary>
            Stay = 6,
            /// <summary>签收扫描</summary>
            SignIn = 7,
            /// <summary>整车称重</summary>
            WholeWeight = 11,
            /// <summary>异常件</summary>
            WrongBill = 13,

            /// <summary>
            /// Aliases share their target's number, so Recive and 入站扫描 both give "03".
            /// </summary>
            Recive = ComeIn,
            入站扫描 = ComeIn,
            Sign = SignIn,
            Problem = WrongBill,
            留仓件 = Stay,
            /// <summary>留仓时删除的发件 (预分拣) 记录</summary>
            预分拣 = Send,
            DelSendIn = Send,
            DelComboardIn = ComeIn,
            DelGiveOut = GiveOut,
            DelSignIn = SignIn,
            TransferPlace = WrongBill,
            RecheckBag = BagIn
        }

        public static string GetFuncId(Fuction func)
        {
            // The "00" format pads to at least two digits: Send (2) gives "02", and WholeWeight
            // (11) gives "11".
            return ((int)func).ToString("00");
        }

        public Fuction FuncType { get; set; }

        public string FuncId
        {
            get { return GetFuncId(FuncType); }
        }

        public string OrderNo { get; set; }
        public string ProTypeId { get; set; }
        public string ReasonID { get; set; }
        public string StationID { get; set; }
        public string ScanStationID { get; set; }
        public string TrafficID { get; set; }
        public string SellerID { get; set; }
        public string BillOper { get; set; }
        public DateTime OperateDate { get; set; }
        public string Remark { get; set; }
        public decimal Weight { get; set; }
        public string BagNo { get; set; }
        public int IsUped { get; set; }
        public string ClassID { get; set; }
        public string CarID { get; set; }
        public string PayTypeID { get; set; }
        public decimal BillMoney { get; set; }
        public string SignName { get; set; }
        public string SignStatus { get; set; }
    }
}
