using System;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control
{
    /// <summary>
    /// 键盘
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// Values are explicit and grouped. 0–1 are the general types, 10–12 unsigned, 20–22
        /// signed, and 23–25 Double, Decimal and Money.
        /// </summary>
        String = 0,
        Number = 1,
        /// <summary>
        /// The names the program's screens use for free text.
        /// </summary>
        All = String,
        Normal = String,
        
        /// <summary>
        /// These numbers equal those of Transparent.InputTypes one for one, so casting through int
        /// keeps the meaning.
        /// </summary>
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
    /// 对话窗口类型
    /// </summary>
    public enum DialogStyle
    {
        /// <summary>
        /// 一般对话框
        /// </summary>
        Normal,
        /// <summary>
        /// 是否对话框
        /// </summary>
        YesNo,
    }

    /// <summary>
    /// 文字对齐方式
    /// </summary>
    public enum TextAlign
    {
        /// <summary>
        /// 中间 左
        /// </summary>
        MiddleLeft = 0,
        /// <summary>
        /// 中间 右
        /// </summary>
        MiddleRight = 1,
        /// <summary>
        /// 中间 中
        /// </summary>
        MiddleCenter = 2,
        /// <summary>
        /// 中间 上
        /// </summary>
        TopMiddle =3,
        /// <summary>
        /// 左 上
        /// </summary>
        TopLeft = 4,
        /// <summary>
        /// 右 上
        /// </summary>
        TopRight = 5,
         /// <summary>
         /// 中间 下
         /// </summary>
        BottomMiddle = 6,
        /// <summary>
        /// 左 下
        /// </summary>
        BottomLeft = 7,
        /// <summary>
        /// 右 下
        /// </summary>
        BottomRight = 8
    }


    /// <summary>
    /// 信号图
    /// </summary>
    public struct SemphorePath
    {
        /// <summary>
        /// Fixed pixel size of the signal icon, with th as its line width.
        /// </summary>
        public const int Width = 18;
        public const int Height = 19;
        /// <summary>
        /// 信标线粗
        /// </summary>
        public const int th = 1;
    }

    /// <summary>
    /// 电池图
    /// </summary>
    public struct BatteryPath
    {
        /// <summary>
        /// Fixed pixel size of the battery icon. tWidth and tHeight size its small head.
        /// </summary>
        public const int Width = 18;
        public const int Height = 10;
        /// <summary>
        /// 电池小头宽度
        /// </summary>
        public const int tWidth = 3;
        /// <summary>
        /// 电池小头高度
        /// </summary>
        public const int tHeight = 2;
    }
}
