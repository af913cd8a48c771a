/*
 * Represents the central station as one shared object. The private constructor leaves the static
 * Instance as the only one, and StationFactory.CreateNetCenter returns it. It takes the station
 * id, name and name lookup from AbsStation and declares the IExpress waybill operations Receive,
 * Send, ComeIn, GiveOut, Problem and Reserve.
 */
using System;
using Tallafen.Entity;
using Tallafen.Bll.ExpressType;

namespace Tallafen.Bll.Station
{
    /// <summary>
    /// 中心站点
    /// </summary>
    public class NetCenter : AbsStation, IExpress
    {
        private static readonly NetCenter instance = new NetCenter();

        private NetCenter()
        {
        }

        public static NetCenter Instance
        {
            get { return instance; }
        }

        public void Receive(tWayBill wayBill)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Send(tWayBill wayBill)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ComeIn(tWayBill wayBill)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void GiveOut(tWayBill wayBill)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Problem(tWayBill wayBill)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Reserve(tWayBill wayBill)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
