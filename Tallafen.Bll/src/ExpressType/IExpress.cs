using Tallafen.Entity;
namespace Tallafen.Bll.ExpressType
{
    /// <summary>
    /// Courier operations on a waybill; each member takes the waybill being scanned and returns
    /// nothing, so results go through the waybill or other state.
    /// </summary>
    public interface IExpress
    {
        /// <summary>
        /// 揽件
        /// </summary>
        void Receive(tWayBill wayBill);
        /// <summary>
        /// 发件
        /// </summary>
        void Send(tWayBill wayBill);
        /// <summary>
        /// 到件
        /// </summary>
        void ComeIn(tWayBill wayBill);
        /// <summary>
        /// 派件
        /// </summary>
        void GiveOut(tWayBill wayBill);
        /// <summary>
        /// 问题件
        /// </summary>
        void Problem(tWayBill wayBill);
        /// <summary>
        /// 预约
        /// </summary>
        void Reserve(tWayBill wayBill);
    }
}
