/*
 * Keeps a scrollable list of BoxControlItem rows, each pairing a size breakdown string with a
 * quantity, under a header strip whose add button appends an empty row. SetDataSource loads rows
 * from a dictionary and GetDataSource reads them back, converting each key between the
 * SourceSizeText and OrderSizeText size orders. AddItem wires each row's close, extra-button,
 * lost-focus, validating and value-changed events to shared state: isChanged, validAccess and the
 * QtyChanged report of the total from GetQuantity. When validData is set, duplicate breakdowns are
 * rejected with errorMsg.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control.SizePanel
{
	public partial class BoxControl : UserControl
	{
		public BoxControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Passed to each row when AddItem creates it; rows already shown keep the value they were
		/// given.
		/// </summary>
		private int maxLength = 12;

		public int MaxLength
		{
			get { return maxLength; }
			set { maxLength = value; }
		}

		/// <summary>
		/// Cleared when a row's validation rejects a duplicate breakdown, and set back to true by
		/// any later row value change.
		/// </summary>
		private bool validAccess = true;

		public bool ValidAccess
		{
			get { return validAccess; }
			set { validAccess = value; }
		}

		/// <summary>
		/// Target size order for row breakdowns; SetSortSize and GetSortSize split it on commas and
		/// spaces and match its entries exactly against SourceSizeText.
		/// </summary>
		private string orderSizeText = "XS#,S#,M#,L#,XL#,2XL#,3XL#,4XL#,5XL#,2XS#,6XL#,7XL#,8XL#";

		public string OrderSizeText
		{
			get { return orderSizeText; }
			set { orderSizeText = value; }
		}

		/// <summary>
		/// Size order of the dictionary keys passed to SetDataSource and returned by GetDataSource;
		/// when null or empty, keys pass through unchanged.
		/// </summary>
		private string sourceSizeText;

		public string SourceSizeText
		{
			get { return sourceSizeText; }
			set { sourceSizeText = value; }
		}

		/// <summary>
		/// Copied to each row at creation only.
		/// </summary>
		private bool readOnly;

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		private bool buttonVisilbe = true;

		public bool ButtonVisilbe
		{
			get { return buttonVisilbe; }
			set { buttonVisilbe = value; }
		}

		/// <summary>
		/// Set by row edits and row removal, and reset to false at the end of SetDataSource.
		/// </summary>
		private bool isChanged;

		public bool IsChanged
		{
			get { return isChanged; }
			set { isChanged = value; }
		}

		public string Header
		{
			get { return this.lblHader.Text; }
			set { this.lblHader.Text = value; }
		}

		public string AddButtonText
		{
			get { return this.btnAdd.Text; }
			set { this.btnAdd.Text = value; }
		}

		/// <summary>
		/// Prefix of the row captions built in AddItem.
		/// </summary>
		private string rowHeader = "row";

		public string RowHeader
		{
			get { return rowHeader; }
			set { rowHeader = value; }
		}

		/// <summary>
		/// Turns on the duplicate-breakdown checks in each row's extra-button and validating
		/// handlers.
		/// </summary>
		private bool validData;

		public bool ValidData
		{
			get { return validData; }
			set { validData = value; }
		}

		private string errorMsg = "已有相同的配码存在!";

		public string ErrorMsg
		{
			get { return errorMsg; }
			set { errorMsg = value; }
		}

		private EventHandler exButtonClick;

		public event EventHandler ExButtonClick
		{
			add { exButtonClick += value; }
			remove { exButtonClick -= value; }
		}

		/// <summary>
		/// Raised with the GetQuantity total formatted as a string.
		/// </summary>
		private ItemChangedHandler qtyChanged;

		public event ItemChangedHandler QtyChanged
		{
			add { qtyChanged += value; }
			remove { qtyChanged -= value; }
		}

		/// <summary>
		/// Walks backwards so that removing at i leaves the lower indices valid; the cast requires
		/// every child of panMain to be a BoxControlItem.
		/// </summary>
		public void Clear()
		{
			int count = this.panMain.Controls.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				BoxControlItem item = (BoxControlItem)this.panMain.Controls[i];
				this.panMain.Controls.RemoveAt(i);
				item.Dispose();
			}
			GC.Collect();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// New rows start with no breakdown and a quantity of 0.
			this.AddItem(string.Empty, "0");
		}

		private void AddItem(string boxdetail, string qty)
		{
			BoxControlItem item = new BoxControlItem();
			// int.Parse throws on text that is not an integer, so dictionary values given to
			// SetDataSource must be integer strings.
			item.Quantity = int.Parse(qty);
			item.BoxDetail = boxdetail;
			item.ReadOnly = this.readOnly;
			item.Validated = true;
			item.MaxLength = this.MaxLength;
			// Numbers come from the count before adding: with two rows present the caption is
			// "row[3]". Existing captions are not renumbered when rows are removed.
			item.RowHeaderText = string.Format("{0}[{1}]", this.RowHeader, this.panMain.Controls.Count + 1);
			// The row is removed before GetQuantity runs, which keeps it out of the reported
			// total.
			item.CloseButtonClick += new System.EventHandler((obj, ex) =>
			{
				this.panMain.Controls.Remove(obj as BoxControlItem);
				(obj as BoxControlItem).Dispose();
				this.isChanged = true;
				if (this.qtyChanged != null && (obj as BoxControlItem).Validated)
				{
					this.qtyChanged(this.GetQuantity().ToString());
				}
			});
			// Outer ExButtonClick handlers run before the duplicate check, so they see the
			// breakdown as entered. On a match with another row, the clicked row's breakdown is
			// cleared. The total is reported whether or not the check ran.
			item.ExButtonClick += new System.EventHandler((obj, ex) =>
			{
				if (this.exButtonClick != null && validData)
				{
					this.exButtonClick(obj, ex);
					string boxdetail = (obj as BoxControlItem).BoxDetail;
					foreach (BoxControlItem boxitem in this.panMain.Controls)
					{
						if (!boxitem.Equals(obj)
							&& !string.IsNullOrEmpty(boxdetail)
							&& boxitem.BoxDetail == boxdetail)
						{
							(obj as BoxControlItem).BoxDetail = string.Empty;
							MessageBox.Show(errorMsg, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
							break;
						}
					}
				}
				if (this.qtyChanged != null && (obj as BoxControlItem).Validated)
				{
					this.qtyChanged(this.GetQuantity().ToString());
				}
			});
			item.LostFocus += new System.EventHandler((obj, ex) =>
				{
					if (this.qtyChanged != null && (obj as BoxControlItem).Validated)
					{
						this.qtyChanged(this.GetQuantity().ToString());
					}
				});
			// Setting Cancel on a duplicate stops the row from completing validation, and
			// validAccess stays false until the next value change.
			item.DataValidating += new System.ComponentModel.CancelEventHandler((obj, ex) =>
			{
				if (validData)
				{
					string boxdetail = (obj as BoxControlItem).BoxDetail;
					foreach (BoxControlItem boxitem in this.panMain.Controls)
					{
						if (!boxitem.Equals(obj) && !string.IsNullOrEmpty(boxdetail) && boxitem.BoxDetail == boxdetail)
						{
							MessageBox.Show(errorMsg, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
							(obj as BoxControlItem).BoxDetail = string.Empty;
							ex.Cancel = true;
							validAccess = false;
							break;
						}
					}
				}
			});
			item.ValueChanged += new ValueChangedHandler(() =>
				{
						this.isChanged = true;
						this.validAccess = true;
				});
			item.ButtonVisible = this.buttonVisilbe;
			item.Dock = DockStyle.Top;
			this.panMain.Controls.Add(item);
			item.Focus();
		}

		/// <summary>
		/// Sums QuantityTotal, not Quantity, over rows whose Validated is true; an empty list gives
		/// 0.
		/// </summary>
		public decimal GetQuantity()
		{
			decimal total = 0;

			foreach (BoxControlItem item in this.panMain.Controls)
			{
				if (item.Validated)
				{
					total += item.QuantityTotal;
				}
			}

			return total;
		}

		/// <summary>
		/// Focuses the last child of panMain, which is the most recently added row.
		/// </summary>
		public void FocusItem()
		{
			int count = this.panMain.Controls.Count;
			if (count > 0)
			{
				this.panMain.Controls[count - 1].Focus();
			}
		}

		/// <summary>
		/// Empties the list the same way Clear does, then adds one row per entry in dictionary
		/// order.
		/// </summary>
		public void SetDataSource(Dictionary<string, string> source)
		{
			int count = this.panMain.Controls.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				BoxControlItem item = (BoxControlItem)this.panMain.Controls[i];
				this.panMain.Controls.RemoveAt(i);
				item.Dispose();
			}
			GC.Collect();

			foreach (var kv in source)
			{
				this.AddItem(this.SetSortSize(kv.Key), kv.Value);
			}
			// Reset after loading so a freshly filled list reads as unchanged.
			this.isChanged = false;
		}

		/// <summary>
		/// Reorders a breakdown string from SourceSizeText positions to OrderSizeText positions,
		/// one character per size. Example: with order "XS#,S#,M#", source "S#,M#,XS#" and input
		/// "123", the result is "312", because XS# is at source index 2 and so takes '3'. Order
		/// sizes missing from the source are dropped, and source indices past the end of the string
		/// give "0".
		/// </summary>
		private string SetSortSize(string boxDetail)
		{
			StringBuilder builder = new StringBuilder();

			if (!string.IsNullOrEmpty(this.OrderSizeText) && !string.IsNullOrEmpty(this.SourceSizeText))
			{
				string[] orderSizeArray = this.OrderSizeText.Split(new char[] { ',', ' ' });
				string[] sourceSizeArray = this.SourceSizeText.Split(new char[] { ',', ' ' });
				foreach (string s in orderSizeArray)
				{
					int index = Array.IndexOf(sourceSizeArray, s);
					if (index >= 0)
					{
						if (index < boxDetail.Length)
						{
							builder.Append(boxDetail[index].ToString());
						}
						else
						{
							builder.Append("0");
						}
					}
				}
			}
			else
			{
				builder.Append(boxDetail);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Inverse of SetSortSize: walks the source sizes and reads each one's character at its
		/// index in the order list. With the lists above, "312" turns back into "123". Source sizes
		/// missing from the order list are dropped, and indices past the end give "0".
		/// </summary>
		private string GetSortSize(string boxDetail)
		{
			StringBuilder builder = new StringBuilder();

			if (!string.IsNullOrEmpty(this.OrderSizeText) && !string.IsNullOrEmpty(this.SourceSizeText))
			{
				string[] sourceSizeArray = this.SourceSizeText.Split(new char[] { ',', ' ' });
				string[] orderSizeArray = this.OrderSizeText.Split(new char[] { ',', ' ' });
				foreach (string s in sourceSizeArray)
				{
					int index = Array.IndexOf(orderSizeArray, s);
					if (index >= 0)
					{
						if (index < boxDetail.Length)
						{
							builder.Append(boxDetail[index].ToString());
						}
						else
						{
							builder.Append("0");
						}						
					}
				}
			}
			else
			{
				builder.Append(boxDetail);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Rows whose converted breakdowns are equal map to one key; the first row wins and later
		/// ones are skipped. Values come from Quantity, not QuantityTotal.
		/// </summary>
		public Dictionary<string, string> GetDataSource()
		{
			Dictionary<string, string> source = new Dictionary<string, string>();

			foreach (BoxControlItem item in this.panMain.Controls)
			{
				string key = this.GetSortSize(item.BoxDetail);
				if (!source.ContainsKey(key))
				{
					source.Add(key, item.Quantity.ToString());
				}
			}

			return source;
		}
	}
}
