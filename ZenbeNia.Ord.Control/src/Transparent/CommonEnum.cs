using System;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.Transparent
{
    /// <summary>
    /// Same member order as ZenbeNia.Ord.Control.TextAlign under different names, so int casts
    /// between them keep the meaning.
    /// </summary>
    public enum TextAlign
    {
        /// <summary>
        /// 中左
        /// </summary>
        MidleLeft,
        /// <summary>
        /// 中右
        /// </summary>
        MidleRight,
        /// <summary>
        /// 中中
        /// </summary>
        MidleCenter,
        /// <summary>
        /// 中上
        /// </summary>
        MidleTop,
        /// <summary>
        /// 左上
        /// </summary>
        LeftTop,
        /// <summary>
        /// 右上
        /// </summary>
        RightTop,
        /// <summary>
        /// 中下
        /// </summary>
        MidleBottom,
        /// <summary>
        /// 左下
        /// </summary>
        LeftBottom,
        /// <summary>
        /// 右下
        /// </summary>
        RightBottom,

        // The names the program's screens use.
        Left = MidleLeft,
        Right = MidleRight,
        Center = MidleCenter,
        MiddleCenter = MidleCenter
    }

    /// <summary>
    /// Numbers match InputType one for one.
    /// </summary>
    public enum InputTypes
    {
        /// <summary>
        /// 普通字符键盘
        /// </summary>
        String=0,
        /// <summary>
        /// 数字键盘
        /// </summary>
        Number=1,

        UInt16 = 10,
        UInt32 = 11,
        UInt64 = 12,

        Int16 = 20,
        Int32 = 21,
        Int64 = 22,

        Double = 23,
        Decimal = 24,
        Money = 25,
    }

    /// <summary>
    /// Same order as AlarmIcon. None is 3, so the default value is Infomation.
    /// </summary>
    public enum MessageIcon
    {
        Infomation,
        Warning,
        Error,
        None,
        Question,
        OK
    }

    public enum BorderType
    {
        None,
        /// <summary>
        /// 有边框无带角
        /// </summary>
        Normal,
        /// <summary>
        /// 有边框带四角
        /// </summary>
        ForthCorner,

        // The names the program's screens use: a single border, a border with its corners.
        Singleborder = Normal,
        Rounded = ForthCorner
    }

    public enum ProgressBarStyle
    {
        Classic,
        Continuous,
        Cycle
    }
}
