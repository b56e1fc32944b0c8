namespace SelbeRa.SmartClient.Accounting.Report.Views
{
	partial class AgedCreditorsReportParameterView {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.journalLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.journalsBindingSource = new System.Windows.Forms.BindingSource();
			this.groupByAgingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.creditorsAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.creditorsAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupByAgingCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditorsAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditorsAsAtDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditorsAsAtCheckEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(7, 7);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(39, 13);
			this.labelControl1.TabIndex = 4;
			this.labelControl1.Text = "Journal:";
			// 
			// journalLookUpEdit
			// 
			this.journalLookUpEdit.Location = new System.Drawing.Point(132, 4);
			this.journalLookUpEdit.Name = "journalLookUpEdit";
			this.journalLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.journalLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.journalLookUpEdit.Properties.DataSource = this.journalsBindingSource;
			this.journalLookUpEdit.Properties.DisplayMember = "JournalName";
			this.journalLookUpEdit.Properties.NullText = "(Consolidated)";
			this.journalLookUpEdit.Properties.ValueMember = "JournalID";
			this.journalLookUpEdit.Size = new System.Drawing.Size(192, 20);
			this.journalLookUpEdit.TabIndex = 3;
			// 
			// journalsBindingSource
			// 
			this.journalsBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
			// 
			// groupByAgingCheckEdit
			// 
			this.groupByAgingCheckEdit.Location = new System.Drawing.Point(330, 4);
			this.groupByAgingCheckEdit.Name = "groupByAgingCheckEdit";
			this.groupByAgingCheckEdit.Properties.Caption = "Group by Due Date";
			this.groupByAgingCheckEdit.Size = new System.Drawing.Size(117, 19);
			this.groupByAgingCheckEdit.TabIndex = 6;
			// 
			// creditorsAsAtDateEdit
			// 
			this.creditorsAsAtDateEdit.EditValue = null;
			this.creditorsAsAtDateEdit.Enabled = false;
			this.creditorsAsAtDateEdit.Location = new System.Drawing.Point(132, 30);
			this.creditorsAsAtDateEdit.Name = "creditorsAsAtDateEdit";
			this.creditorsAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.creditorsAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.creditorsAsAtDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
			this.creditorsAsAtDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
			this.creditorsAsAtDateEdit.Size = new System.Drawing.Size(192, 20);
			this.creditorsAsAtDateEdit.TabIndex = 50;
			// 
			// creditorsAsAtCheckEdit
			// 
			this.creditorsAsAtCheckEdit.Location = new System.Drawing.Point(5, 30);
			this.creditorsAsAtCheckEdit.Name = "creditorsAsAtCheckEdit";
			this.creditorsAsAtCheckEdit.Properties.Caption = "Creditors As At:";
			this.creditorsAsAtCheckEdit.Size = new System.Drawing.Size(121, 19);
			this.creditorsAsAtCheckEdit.TabIndex = 49;
			// 
			// AgedCreditorsReportParameterView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.creditorsAsAtDateEdit);
			this.Controls.Add(this.creditorsAsAtCheckEdit);
			this.Controls.Add(this.groupByAgingCheckEdit);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.journalLookUpEdit);
			this.MinimumSize = new System.Drawing.Size(455, 76);
			this.Name = "AgedCreditorsReportParameterView";
			this.Size = new System.Drawing.Size(455, 76);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupByAgingCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditorsAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditorsAsAtDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditorsAsAtCheckEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LookUpEdit journalLookUpEdit;
		private DevExpress.XtraEditors.CheckEdit groupByAgingCheckEdit;
		private System.Windows.Forms.BindingSource journalsBindingSource;
		private DevExpress.XtraEditors.DateEdit creditorsAsAtDateEdit;
		private DevExpress.XtraEditors.CheckEdit creditorsAsAtCheckEdit;
	}
}
