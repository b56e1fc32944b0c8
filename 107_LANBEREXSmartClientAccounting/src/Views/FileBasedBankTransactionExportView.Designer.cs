namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class FileBasedBankTransactionExportView
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton importButton;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LookUpEdit readerLookUpEdit;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private System.Windows.Forms.BindingSource fileReadersBindingSource;
		private DevExpress.XtraEditors.PanelControl accountPanelControl;
		private System.Windows.Forms.BindingSource cashAccountBindingSource;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.importButton = new DevExpress.XtraEditors.SimpleButton();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.readerLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.fileReadersBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.cashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.accountPanelControl = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.readerLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileReadersBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.accountPanelControl)).BeginInit();
			this.SuspendLayout();
			// 
			// importButton
			// 
			this.importButton.Location = new System.Drawing.Point(276, 313);
			this.importButton.Name = "importButton";
			this.importButton.Size = new System.Drawing.Size(75, 23);
			this.importButton.TabIndex = 6;
			this.importButton.Text = "OK";
			this.importButton.Click += new System.EventHandler(this.importButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(357, 313);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.Options.UseTextOptions = true;
			this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl2.Location = new System.Drawing.Point(22, 22);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(410, 22);
			this.labelControl2.TabIndex = 0;
			this.labelControl2.Text = "Select the bank file format you would like to export to.";
			// 
			// readerLookUpEdit
			// 
			this.readerLookUpEdit.Location = new System.Drawing.Point(22, 89);
			this.readerLookUpEdit.Name = "readerLookUpEdit";
			this.readerLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.readerLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 37, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.readerLookUpEdit.Properties.DataSource = this.fileReadersBindingSource;
			this.readerLookUpEdit.Properties.DisplayMember = "Name";
			this.readerLookUpEdit.Properties.NullText = "[Select Bank File Format]";
			this.readerLookUpEdit.Size = new System.Drawing.Size(410, 20);
			this.readerLookUpEdit.TabIndex = 2;
			this.readerLookUpEdit.EditValueChanged += new System.EventHandler(this.readerLookUpEdit_EditValueChanged);
			// 
			// fileReadersBindingSource
			// 
			this.fileReadersBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.IBankTransactionFileExporter);
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(22, 70);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(83, 13);
			this.labelControl3.TabIndex = 1;
			this.labelControl3.Text = "Bank File Format:";
			// 
			// cashAccountBindingSource
			// 
			this.cashAccountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
			// 
			// accountPanelControl
			// 
			this.accountPanelControl.AutoSize = true;
			this.accountPanelControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.accountPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.accountPanelControl.Location = new System.Drawing.Point(22, 270);
			this.accountPanelControl.Name = "accountPanelControl";
			this.accountPanelControl.Size = new System.Drawing.Size(0, 0);
			this.accountPanelControl.TabIndex = 15;
			// 
			// FileBasedBankTransactionExportView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.accountPanelControl);
			this.Controls.Add(this.readerLookUpEdit);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.importButton);
			this.MaximumSize = new System.Drawing.Size(458, 355);
			this.MinimumSize = new System.Drawing.Size(458, 355);
			this.Name = "FileBasedBankTransactionExportView";
			this.Size = new System.Drawing.Size(458, 355);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.readerLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileReadersBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.accountPanelControl)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
