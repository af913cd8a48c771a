namespace Tallafen.Bll
{
    /// <summary>
    /// Zero is the invalid value, so a default or unset OrderType reads as invalid.
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 无效订单
        /// </summary>
        Invalidation = 0,
        /// <summary>
        /// 主单
        /// </summary>
        MainOrder = 1,
        /// <summary>
        /// 子单
        /// </summary>
        ChildOrder = 2,
        /// <summary>
        /// 包装印单
        /// </summary>
        BagOrder = 3
    }
}
