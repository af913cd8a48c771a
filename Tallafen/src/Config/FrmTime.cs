/*
 * Lets the user pick a time and apply it as the device's system clock. Confirming, through the
 * link label or HOK, sets the clock, sends a time-refresh message through MsgUtil and ends the
 * form with OK. If anything throws, an error box is shown and the form stays open; exit ends it
 * with Cancel.
 */
using System;
using System.Windows.Forms;
using Tallafen.Properties;
using ZenbeNia.Device.Core;


namespace Tallafen.Config
{
	public class FrmTime : ZenbeNia.Ord.Control.View
	{
		private System.ComponentModel.IContainer components;
		private DateTimePicker dateTimePicker1;
		private Label label2;
		private LinkLabel linkLabel1;

		public FrmTime()
		{
			InitializeComponent();
		}

		protected  override void OnActivated(EventArgs e)
		{
			// Each time the form becomes active it writes its caption into the shared login form's
			// title.
			Program.Login.SetTitle(Resources.TipCfgTime);
			base.OnActivated(e);
		}

		protected override void HExit()
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void linkLabel1_Click(object sender, EventArgs e)
		{
			this.HOK();
		}

		protected override void HOK()
		{
			try
			{
				// The picker shows only the time, yet its whole DateTime Value is passed on, date
				// part included.
				Sys.SetSystemTime(dateTimePicker1.Value);
				// The refresh is sent only after the clock was set; if SetSystemTime throws,
				// neither the refresh nor the OK result happens.
				MsgUtil.SendTimefresh();
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception)
			{
				MessageBox.Show(Resources.TimeCfgFail, Resources.TipConf,
								MessageBoxButtons.OK, MessageBoxIcon.Error,
								MessageBoxDefaultButton.Button1);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTime));
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.panBottom.SuspendLayout();
			this.panMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// panBottom
			// 
			resources.ApplyResources(this.panBottom, "panBottom");
			this.panBottom.Controls.Add(this.linkLabel1);
			this.panBottom.Controls.SetChildIndex(this.lblExit, 0);
			this.panBottom.Controls.SetChildIndex(this.linkLabel1, 0);
			// 
			// lblExit
			// 
			resources.ApplyResources(this.lblExit, "lblExit");
			this.lblExit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(159)), ((System.Byte)(198)));
			this.lblExit.ForeColor = System.Drawing.Color.Yellow;
			// 
			// panMain
			// 
			resources.ApplyResources(this.panMain, "panMain");
			this.panMain.Controls.Add(this.dateTimePicker1);
			this.panMain.Controls.Add(this.label2);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// dateTimePicker1
			// 
			resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTimePicker1.Name = "dateTimePicker1";
			// 
			// linkLabel1
			// 
			resources.ApplyResources(this.linkLabel1, "linkLabel1");
			this.linkLabel1.ForeColor = System.Drawing.Color.Yellow;
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
			// 
			// FrmTime
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "FrmTime";
			this.panBottom.ResumeLayout(false);
			this.panMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
