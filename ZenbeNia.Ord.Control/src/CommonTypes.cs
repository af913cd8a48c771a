/*
 * Declares the callback signatures, the alarm icon set and the value-conversion contract that the
 * controls in this namespace share. None of these types holds state or behaviour of its own.
 */
using System;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control
{
    public delegate void CompletedHandler();

    public delegate void AsyncRunHandler(AsyncExecute frm);

    public delegate void CellEventHandler(CellEventArgs e);

    /// <summary>
    /// The members keep declaration order, so their int values run from 0 to 5 with None at 3. This
    /// is the same order as MessageIcon in the Transparent namespace.
    /// </summary>
    public enum AlarmIcon
    {
        /// <summary>
        /// 信息
        /// </summary>
        Infomation,
        /// <summary>
        /// 警告
        /// </summary>
        Warning,
        /// <summary>
        /// 错误
        /// </summary>
        Error,
        /// <summary>
        /// 没有图标
        /// </summary>
        None,
        /// <summary>
        /// 询问
        /// </summary>
        Question,
        /// <summary>
        /// 确定符号
        /// </summary>
        OK
    }

    /// <summary>
    /// Pairs a text Value with typed reads as int, decimal and DateTime. The format argument comes
    /// only with the int and decimal SetValue overloads.
    /// </summary>
    public interface ConvertInterface
    {
        int ToInt32();
        decimal ToDecimal();
        string ToString();
        DateTime ToDateTime();

        string Value { get; set; }
        void SetValue(string text);
        void SetValue(int text, string format);
        void SetValue(decimal text, string format);
    }
}
