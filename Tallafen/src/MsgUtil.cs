/*
 * Posts status messages to the window handle GlobalParam.msgHandler. Send always reports battery
 * type and level, but reports signal only when gprsValue is above zero. SendTimefresh sends a
 * time-refresh notice with both parameters zero.
 */
using System;
using Tallafen.Bll;
using ZenbeNia.Device;
using Microsoft.WindowsCE.Forms;

namespace Tallafen
{
	public class MsgUtil
	{
		public static void Send()
		{
			if (GlobalParam.gprsValue > 0)
			{
				Message signalMsg = Message.Create(GlobalParam.msgHandler, MessageValue.SemaphoreChange, IntPtr.Zero, new IntPtr(GlobalParam.gprsValue));
				MessageWindow.SendMessage(ref signalMsg);
			}
			Message msg = Message.Create(GlobalParam.msgHandler, MessageValue.BatteryChanged, new IntPtr(GlobalParam.batType), new IntPtr(GlobalParam.batValue));
			MessageWindow.SendMessage(ref msg);
		}
		
		public static void SendTimefresh()
		{
			Message msg = Message.Create(GlobalParam.msgHandler, MessageValue.TimeFresh, IntPtr.Zero, IntPtr.Zero);
			MessageWindow.SendMessage(ref msg);
		}
	}
}
