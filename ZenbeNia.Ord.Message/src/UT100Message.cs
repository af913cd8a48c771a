/*
 * Forwards Windows CE window messages to a form or frame by calling its WndProc with handle,
 * message id, lParam and wParam as integers. UTMessage is one shared instance whose target form
 * comes from SetShowForm; FrameMessage gets its frame at construction and then runs base handling.
 */
using System;
using Microsoft.WindowsCE.Forms;
using ZenbeNia.Ord.Control;

namespace ZenbeNia.Ord.Message
{
	public class UTMessage : MessageWindow 
	{
		private ObjectForm objForm;    	
		private static readonly UTMessage _instance= new UTMessage();		
		public static UTMessage Instance
		{
			get {return _instance;}
		}
		
		private UTMessage()
		{
		}		
		public void SetShowForm(ObjectForm f)
		{
			objForm=f;
		}

		public void SendMessageToForm(Microsoft.WindowsCE.Forms.Message msg) 
		{
			// Nothing is sent until a form has been set.
			if (objForm != null)
			{
				SendMessage(ref msg);
			}
		}

		protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m) 
		{			
			objForm.WndProc(m.HWnd,m.Msg,m.LParam.ToInt32(),m.WParam.ToInt32());
		} 
	}

	public class FrameMessage : MessageWindow 
	{
		private Frame frm;

		public FrameMessage(Frame f)
		{
			frm=f;
		}
		
		protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m) 
		{
			frm.WndProc(m.HWnd,m.Msg,m.LParam.ToInt32(),m.WParam.ToInt32());
			base.WndProc (ref m);
		}
	}
}
