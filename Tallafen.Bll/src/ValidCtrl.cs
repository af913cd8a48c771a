using Tallafen.Entity;

namespace Tallafen.Bll
{
    public  class ValidCtrl
    {
        #region 枚举空间集控件的ID
        /// <summary>
        /// The values are set explicitly and are not consecutive; keep them as they are when adding
        /// members.
        /// </summary>
        public enum Ctrl
        {
            /// <summary>
            /// 运单号
            /// </summary>
            txtWayBillNo=0,

            /// <summary>
            /// 确认
            /// </summary>
            btnAdd = 3,

            /// <summary>
            /// 手持扫描器
            /// </summary>
            HScan = 5,
        }  
        #endregion
    }

    /// <summary>
    /// 单号验证类型
    /// </summary>
    public enum OrderValidateType
    {
        /// <summary>
        /// 宽松型验证，验证标准，如：子单号必须为9位数字验证，子母单号组合为16位，第12位为-，其他是数字
        /// </summary>
        VeryLoose = 0,
        /// <summary>
        /// 严格验证，只能验证符合特殊12位AB开头子单号
        /// </summary>
        Rigorous = 1,
        /// <summary>
        /// 最严格的验证，验证标准只能验证符合现有的验证标准，且子单必须以AB开头，主子单组合时以-连接，主单不能以AB开头
        /// </summary>
        VeryRigorous = 2
    }

    /// <summary>
    /// 单号类型
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 无效单号
        /// </summary>
        Invalidation = 0,
        /// <summary>
        /// 客户单号
        /// </summary>
        MainOrder = 1,
        /// <summary>
        /// 子单号
        /// </summary>
        ChildOrder = 3,
        /// <summary>
        /// 集包单
        /// </summary>
        BagOrder = 4,

        // The names the screens accept: each is one of the kinds Validate returns.
        Normal = ChildOrder,
        Child = ChildOrder,
        Express = ChildOrder,
        Main = MainOrder,
        Other = MainOrder,
        OrderNo = MainOrder,
        Order = MainOrder,
        Next = BagOrder,
        Import = BagOrder,
        ExpressSite = BagOrder
    }
}
