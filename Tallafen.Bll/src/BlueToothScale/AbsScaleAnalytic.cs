namespace Tallafen.Bll.BlueToothScale
{
    /// <summary>
    /// Each scale model turns its own raw Bluetooth text into a two-element result: index 0 is the
    /// weight text and index 1 is the unit.
    /// </summary>
    public abstract class AbsScaleAnalytic
    {
        /// <summary>
        /// 取得数据的最小长度
        /// </summary>
        public abstract int MinDataLeng { get; }
        /// <summary>
        /// 格式化数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public abstract string[] BluetoothFormatString(string str);

    }
}
