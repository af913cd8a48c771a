/*
 * Hands callers the NetStation or NetCenter object through its Instance property, typed only as
 * IExpress.
 */
using Tallafen.Entity;
using Tallafen.Bll.ExpressType;

namespace Tallafen.Bll.Station
{
    /// <summary>
    /// 站点生成工厂
    /// </summary>
    public class StationFactory
    {
        public static IExpress CreateNetStation()
        {
            return NetStation.Instance;
        }

        public static IExpress CreateNetCenter()
        {
            return NetCenter.Instance;
        }
    }
}
