/*
 * Holds process-wide session state in static fields: the signed-in operator, battery and signal
 * readings, a message handle and the handwriting input mode.
 */
using System;
using System.Windows.Forms;
using Tallafen.Entity;

namespace Tallafen.Bll
{
    public class GlobalParam
    {
        /// <summary>
        /// 操作员
        /// </summary>
        public static tUser TUser = new tUser();

        public static int batValue = 0;//电量
        public static int gprsValue = 0;//信号强度
        public static int batType = 0;//电池类型

        public static IntPtr msgHandler = IntPtr.Zero; // 消息句柄

        /// <summary>
        /// 手写输入方式(中文或数字),默认中文手写
        /// </summary>
        public static string sHandWritingMethod = "中文手写";

        /// <summary>
        /// Nulls the operator's three fields in place and keeps the same tUser object, so existing
        /// references see the change. The battery, signal and other static fields are left
        /// untouched.
        /// </summary>
        public static void ClearALL()
        {
            TUser.sUserID = null;
            TUser.sUserName = null;
            TUser.sStation = null;
        }

        /// <summary>
        /// 保存操作员身份
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <param name="userStation"></param>
        public static void SaveUserInfo(string userId, string userName, string userStation)
        {
            TUser.sUserID = userId;
            TUser.sUserName = userName;
            TUser.sStation = userStation;
        }
    }
}
