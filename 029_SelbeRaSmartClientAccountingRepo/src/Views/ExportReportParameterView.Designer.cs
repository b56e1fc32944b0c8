namespace SelbeRa.SmartClient.Accounting.Report.Views {
    partial class ExportReportParameterView {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.buttonUploadXMLReport = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDeobfuscateReport = new DevExpress.XtraEditors.SimpleButton();
            this.reportPathButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.generateTemplateButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.parametersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.parameterGridControl = new DevExpress.XtraGrid.GridControl();
            this.parameterGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.matterButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.employeeButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.entityButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.dateDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.stringTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.decimalTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.customComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.checkedCustomComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportPathButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parametersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stringTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedCustomComboBoxEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonUploadXMLReport
            // 
            this.buttonUploadXMLReport.Location = new System.Drawing.Point(455, 35);
            this.buttonUploadXMLReport.Name = "buttonUploadXMLReport";
            this.buttonUploadXMLReport.Size = new System.Drawing.Size(128, 23);
            this.buttonUploadXMLReport.TabIndex = 0;
            this.buttonUploadXMLReport.Text = "Obfuscate XML Report";
            // 
            // buttonDeobfuscateReport
            // 
            this.buttonDeobfuscateReport.Location = new System.Drawing.Point(455, 64);
            this.buttonDeobfuscateReport.Name = "buttonDeobfuscateReport";
            this.buttonDeobfuscateReport.Size = new System.Drawing.Size(128, 23);
            this.buttonDeobfuscateReport.TabIndex = 10;
            this.buttonDeobfuscateReport.Text = "De-Obfuscate Report";
            // 
            // reportPathButtonEdit
            // 
            this.reportPathButtonEdit.Location = new System.Drawing.Point(113, 9);
            this.reportPathButtonEdit.Name = "reportPathButtonEdit";
            this.reportPathButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.reportPathButtonEdit.Size = new System.Drawing.Size(336, 20);
            this.reportPathButtonEdit.TabIndex = 2;
            this.reportPathButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
            this.reportPathButtonEdit.Validated += new System.EventHandler(this.reportPathButtonEdit_Validated);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(15, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(85, 13);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "Report Definition:";
            // 
            // generateTemplateButton
            // 
            this.generateTemplateButton.Location = new System.Drawing.Point(455, 6);
            this.generateTemplateButton.Name = "generateTemplateButton";
            this.generateTemplateButton.Size = new System.Drawing.Size(128, 23);
            this.generateTemplateButton.TabIndex = 10;
            this.generateTemplateButton.Text = "Generate Template";
            this.generateTemplateButton.Click += new System.EventHandler(this.generateTemplateButton_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(15, 39);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(98, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Custom Parameters:";
            // 
            // parametersBindingSource
            // 
            this.parametersBindingSource.DataSource = typeof(CustomReportParameter);
            // 
            // parameterGridControl
            // 
            this.parameterGridControl.DataSource = this.parametersBindingSource;
            this.parameterGridControl.Location = new System.Drawing.Point(113, 35);
            this.parameterGridControl.MainView = this.parameterGridView;
            this.parameterGridControl.Name = "parameterGridControl";
            this.parameterGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.matterButtonEdit,
            this.employeeButtonEdit,
            this.clientButtonEdit,
            this.entityButtonEdit,
            this.dateDateEdit,
            this.stringTextEdit,
            this.decimalTextEdit,
            this.divisionLookUpEdit,
            this.customComboBox,
            this.checkedCustomComboBoxEdit});
            this.parameterGridControl.ShowOnlyPredefinedDetails = true;
            this.parameterGridControl.Size = new System.Drawing.Size(336, 175);
            this.parameterGridControl.TabIndex = 3;
            this.parameterGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.parameterGridView});
            // 
            // parameterGridView
            // 
            this.parameterGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDisplayName,
            this.colValueColumn});
            this.parameterGridView.GridControl = this.parameterGridControl;
            this.parameterGridView.Name = "parameterGridView";
            this.parameterGridView.OptionsCustomization.AllowColumnMoving = false;
            this.parameterGridView.OptionsCustomization.AllowGroup = false;
            this.parameterGridView.OptionsView.ShowGroupPanel = false;
            this.parameterGridView.OptionsView.ShowIndicator = false;
            this.parameterGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDisplayName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.parameterGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEditForEditing);
            // 
            // colDisplayName
            // 
            this.colDisplayName.FieldName = "DisplayName";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.OptionsColumn.AllowEdit = false;
            this.colDisplayName.Visible = true;
            this.colDisplayName.VisibleIndex = 0;
            // 
            // colValueColumn
            // 
            this.colValueColumn.Caption = "Value";
            this.colValueColumn.FieldName = "TargetValue";
            this.colValueColumn.Name = "colValueColumn";
            this.colValueColumn.Visible = true;
            this.colValueColumn.VisibleIndex = 1;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.AutoHeight = false;
            this.matterButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Name = "matterButtonEdit";
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.AutoHeight = false;
            this.employeeButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.AutoHeight = false;
            this.clientButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Name = "clientButtonEdit";
            // 
            // entityButtonEdit
            // 
            this.entityButtonEdit.AutoHeight = false;
            this.entityButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.entityButtonEdit.Name = "entityButtonEdit";
            // 
            // dateDateEdit
            // 
            this.dateDateEdit.AutoHeight = false;
            this.dateDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateDateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateDateEdit.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.dateDateEdit.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.dateDateEdit.Name = "dateDateEdit";
            // 
            // stringTextEdit
            // 
            this.stringTextEdit.AutoHeight = false;
            this.stringTextEdit.Name = "stringTextEdit";
            // 
            // decimalTextEdit
            // 
            this.decimalTextEdit.AutoHeight = false;
            this.decimalTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.decimalTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.decimalTextEdit.Name = "decimalTextEdit";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.AutoHeight = false;
            this.divisionLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "Division Name", 76, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.NullText = "(Show All Divisions)";
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // customComboBox
            // 
            this.customComboBox.AutoHeight = false;
            this.customComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.customComboBox.Name = "customComboBox";
            this.customComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // checkedCustomComboBoxEdit
            // 
            this.checkedCustomComboBoxEdit.AutoHeight = false;
            this.checkedCustomComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedCustomComboBoxEdit.Name = "checkedCustomComboBoxEdit";
            this.checkedCustomComboBoxEdit.SeparatorChar = ';';
            // 
            // ExportReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.parameterGridControl);
            this.Controls.Add(this.reportPathButtonEdit);
            this.Controls.Add(this.generateTemplateButton);
            this.Controls.Add(this.buttonDeobfuscateReport);
            this.Controls.Add(this.buttonUploadXMLReport);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.MinimumSize = new System.Drawing.Size(605, 270);
            this.Name = "ExportReportParameterView";
            this.Size = new System.Drawing.Size(638, 270);
            this.Load += new System.EventHandler(this.ExportReportParameterView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportPathButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parametersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stringTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedCustomComboBoxEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton buttonUploadXMLReport;
        private DevExpress.XtraEditors.SimpleButton buttonDeobfuscateReport;
        private DevExpress.XtraEditors.ButtonEdit reportPathButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton generateTemplateButton;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.BindingSource parametersBindingSource;
        private DevExpress.XtraGrid.GridControl parameterGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView parameterGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colValueColumn;
        private DevExpress.XtraGrid.Columns.GridColumn colDisplayName;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit employeeButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit entityButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit stringTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit decimalTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox customComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit checkedCustomComboBoxEdit;
    }
}
