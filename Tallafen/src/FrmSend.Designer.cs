namespace Tallafen
{
    partial class FrmSend
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSend));
            this.txtNextStaID = new ZenbeNia.Ord.Control.TextboxEx();
            this.txtNextStaName = new ZenbeNia.Ord.Control.TextboxEx();
            this.txtWayBillNo = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnAdd = new ZenbeNia.Ord.Control.ButtonEx();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblSum = new System.Windows.Forms.Label();
            this.cbxTogether = new System.Windows.Forms.CheckBox();
            this.btnQuery = new ZenbeNia.Ord.Control.ButtonEx();
            this.chkWeight = new System.Windows.Forms.CheckBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.txtWeight = new ZenbeNia.Ord.Control.TextboxEx();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPositionName = new ZenbeNia.Ord.Control.TextboxEx();
            this.btnPositionQuery = new System.Windows.Forms.Button();
            this.txtPosition = new ZenbeNia.Ord.Control.TextboxEx();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCarID = new ZenbeNia.Ord.Control.TextboxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.panBottom.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblExit
            // 
            this.lblExit.BackColor = System.Drawing.Color.FromArgb(61, 159, 198);
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.ForeColor = System.Drawing.Color.Yellow;
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.txtCarID);
            this.panMain.Controls.Add(this.label2);
            this.panMain.Controls.Add(this.txtPositionName);
            this.panMain.Controls.Add(this.btnPositionQuery);
            this.panMain.Controls.Add(this.txtPosition);
            this.panMain.Controls.Add(this.label5);
            this.panMain.Controls.Add(this.txtWayBillNo);
            this.panMain.Controls.Add(this.chkWeight);
            this.panMain.Controls.Add(this.lblUnit);
            this.panMain.Controls.Add(this.txtWeight);
            this.panMain.Controls.Add(this.label4);
            this.panMain.Controls.Add(this.txtNextStaName);
            this.panMain.Controls.Add(this.lblSum);
            this.panMain.Controls.Add(this.listView1);
            this.panMain.Controls.Add(this.btnQuery);
            this.panMain.Controls.Add(this.btnAdd);
            this.panMain.Controls.Add(this.txtNextStaID);
            this.panMain.Controls.Add(this.label3);
            this.panMain.Controls.Add(this.label1);
            this.panMain.Controls.Add(this.cbxTogether);
            // 
            // txtNextStaID
            // 
            this.txtNextStaID.CanSelectedAll = true;
            this.txtNextStaID.F2NotTab = false;
            resources.ApplyResources(this.txtNextStaID, "txtNextStaID");
            this.txtNextStaID.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtNextStaID.InputXinhao = true;
            this.txtNextStaID.LineBorder = true;
            this.txtNextStaID.Name = "txtNextStaID";
            this.txtNextStaID.Value = null;
            this.txtNextStaID.XinhaotoChar = "";
            this.txtNextStaID.TextChanged += new System.EventHandler(this.txtNextStaId_TextChanged);
            this.txtNextStaID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNextStaID_KeyPress);
            this.txtNextStaID.LostFocus += new System.EventHandler(this.txtNextStaID_LostFocus);
            // 
            // txtNextStaName
            // 
            this.txtNextStaName.CanSelectedAll = true;
            this.txtNextStaName.F2NotTab = false;
            resources.ApplyResources(this.txtNextStaName, "txtNextStaName");
            this.txtNextStaName.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtNextStaName.InputXinhao = true;
            this.txtNextStaName.LineBorder = true;
            this.txtNextStaName.Name = "txtNextStaName";
            this.txtNextStaName.ReadOnly = true;
            this.txtNextStaName.TabStop = false;
            this.txtNextStaName.Value = null;
            this.txtNextStaName.XinhaotoChar = "";
            // 
            // txtWayBillNo
            // 
            this.txtWayBillNo.CanSelectedAll = true;
            this.txtWayBillNo.F2NotTab = false;
            resources.ApplyResources(this.txtWayBillNo, "txtWayBillNo");
            this.txtWayBillNo.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtWayBillNo.InputXinhao = true;
            this.txtWayBillNo.LineBorder = true;
            this.txtWayBillNo.Name = "txtWayBillNo";
            this.txtWayBillNo.Value = null;
            this.txtWayBillNo.XinhaotoChar = "";
            this.txtWayBillNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWayBillNo_KeyPress);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.Add(this.columnHeader1);
            this.listView1.Columns.Add(this.columnHeader2);
            this.listView1.Columns.Add(this.columnHeader3);
            this.listView1.Columns.Add(this.columnHeader4);
            this.listView1.Columns.Add(this.columnHeader5);
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.FullRowSelect = true;
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblSum
            // 
            resources.ApplyResources(this.lblSum, "lblSum");
            this.lblSum.Name = "lblSum";
            // 
            // cbxTogether
            // 
            resources.ApplyResources(this.cbxTogether, "cbxTogether");
            this.cbxTogether.Name = "cbxTogether";
            // 
            // btnQuery
            // 
            resources.ApplyResources(this.btnQuery, "btnQuery");
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // chkWeight
            // 
            resources.ApplyResources(this.chkWeight, "chkWeight");
            this.chkWeight.Name = "chkWeight";
            this.chkWeight.CheckStateChanged += new System.EventHandler(this.chkWeight_CheckStateChanged);
            // 
            // lblUnit
            // 
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            // 
            // txtWeight
            // 
            this.txtWeight.CanSelectedAll = true;
            this.txtWeight.F2NotTab = false;
            resources.ApplyResources(this.txtWeight, "txtWeight");
            this.txtWeight.InputType = ZenbeNia.Ord.Control.InputType.Decimal;
            this.txtWeight.InputXinhao = true;
            this.txtWeight.LineBorder = true;
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Value = null;
            this.txtWeight.XinhaotoChar = "";
            this.txtWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWeight_KeyPress);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtPositionName
            // 
            this.txtPositionName.CanSelectedAll = true;
            this.txtPositionName.F2NotTab = false;
            resources.ApplyResources(this.txtPositionName, "txtPositionName");
            this.txtPositionName.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtPositionName.InputXinhao = true;
            this.txtPositionName.LineBorder = true;
            this.txtPositionName.Name = "txtPositionName";
            this.txtPositionName.ReadOnly = true;
            this.txtPositionName.TabStop = false;
            this.txtPositionName.Value = null;
            this.txtPositionName.XinhaotoChar = "";
            // 
            // btnPositionQuery
            // 
            resources.ApplyResources(this.btnPositionQuery, "btnPositionQuery");
            this.btnPositionQuery.Name = "btnPositionQuery";
            this.btnPositionQuery.TabStop = false;
            this.btnPositionQuery.Click += new System.EventHandler(this.btnPositionQuery_Click);
            // 
            // txtPosition
            // 
            this.txtPosition.CanSelectedAll = true;
            this.txtPosition.F2NotTab = false;
            resources.ApplyResources(this.txtPosition, "txtPosition");
            this.txtPosition.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtPosition.InputXinhao = true;
            this.txtPosition.LineBorder = true;
            this.txtPosition.Name = "txtPosition";
            this.txtPosition.Value = null;
            this.txtPosition.XinhaotoChar = "";
            this.txtPosition.TextChanged += new System.EventHandler(this.txtPosition_TextChanged);
            this.txtPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPosition_KeyPress);
            this.txtPosition.LostFocus += new System.EventHandler(this.txtPosition_LostFocus);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtCarID
            // 
            this.txtCarID.CanSelectedAll = true;
            this.txtCarID.F2NotTab = false;
            resources.ApplyResources(this.txtCarID, "txtCarID");
            this.txtCarID.InputType = ZenbeNia.Ord.Control.InputType.Normal;
            this.txtCarID.InputXinhao = true;
            this.txtCarID.LineBorder = true;
            this.txtCarID.Name = "txtCarID";
            this.txtCarID.Value = null;
            this.txtCarID.XinhaotoChar = "";
            this.txtCarID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCarID_KeyPress);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // FrmSend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSend";
            this.panBottom.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listView1;
        private ZenbeNia.Ord.Control.ButtonEx btnAdd;
        private ZenbeNia.Ord.Control.TextboxEx txtWayBillNo;
        private ZenbeNia.Ord.Control.TextboxEx txtNextStaName;
        private ZenbeNia.Ord.Control.TextboxEx txtNextStaID;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblSum;
        private System.Windows.Forms.CheckBox cbxTogether;
        private ZenbeNia.Ord.Control.ButtonEx btnQuery;
        private System.Windows.Forms.CheckBox chkWeight;
        private System.Windows.Forms.Label lblUnit;
        private ZenbeNia.Ord.Control.TextboxEx txtWeight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private ZenbeNia.Ord.Control.TextboxEx txtPositionName;
        private System.Windows.Forms.Button btnPositionQuery;
        private ZenbeNia.Ord.Control.TextboxEx txtPosition;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private ZenbeNia.Ord.Control.TextboxEx txtCarID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ColumnHeader columnHeader5;
    }
}
