namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class MatterSearchBarView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource propertyBindingSource;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.LookUpEdit employeeLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit employeeCheckEdit;
        private System.Windows.Forms.BindingSource employeeBindingSource;
        private DevExpress.XtraEditors.CheckEdit matterNumberCheckBox;
        private DevExpress.XtraEditors.CheckEdit clientNameCheckBox;
        private DevExpress.XtraEditors.TextEdit matterNumberTextBox;
        private DevExpress.XtraEditors.TextEdit clientNameTextBox;
        private DevExpress.XtraEditors.CheckEdit matterCategoryCheckEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusesCheckedComboBox;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.CheckEdit statusCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit divisionsCheckEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit categoryComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit creditRatingCheckEdit;
        private DevExpress.XtraEditors.TextEdit creditRatingTextEdit;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.propertyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.employeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientNameCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.clientNameTextBox = new DevExpress.XtraEditors.TextEdit();
            this.matterNumberTextBox = new DevExpress.XtraEditors.TextEdit();
            this.matterNumberCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.matterCategoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusesCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.categoryComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.creditRatingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.creditRatingTextEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditRatingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditRatingTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.creditRatingTextEdit);
            this.advancedPanel.Controls.Add(this.creditRatingCheckEdit);
            this.advancedPanel.Controls.Add(this.categoryComboBoxEdit);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.statusesCheckedComboBox);
            this.advancedPanel.Controls.Add(this.divisionsCheckEdit);
            this.advancedPanel.Controls.Add(this.statusCheckEdit);
            this.advancedPanel.Controls.Add(this.employeeLookUpEdit);
            this.advancedPanel.Controls.Add(this.matterCategoryCheckEdit);
            this.advancedPanel.Controls.Add(this.matterNumberCheckBox);
            this.advancedPanel.Controls.Add(this.clientNameCheckBox);
            this.advancedPanel.Controls.Add(this.employeeCheckEdit);
            this.advancedPanel.Controls.Add(this.matterNumberTextBox);
            this.advancedPanel.Controls.Add(this.clientNameTextBox);
            this.advancedPanel.Location = new System.Drawing.Point(4, 44);
            this.advancedPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.advancedPanel.Size = new System.Drawing.Size(541, 341);
            // 
            // propertyBindingSource
            // 
            this.propertyBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // employeeCheckEdit
            // 
            this.employeeCheckEdit.Location = new System.Drawing.Point(9, 123);
            this.employeeCheckEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.employeeCheckEdit.Name = "employeeCheckEdit";
            this.employeeCheckEdit.Properties.Caption = "Show Matters Assigned To:";
            this.employeeCheckEdit.Size = new System.Drawing.Size(232, 27);
            this.employeeCheckEdit.TabIndex = 13;
            this.employeeCheckEdit.CheckedChanged += new System.EventHandler(this.EmployeeCheckEdit_CheckedChanged);
            // 
            // employeeLookUpEdit
            // 
            this.employeeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "EmployeeID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.employeeLookUpEdit.Location = new System.Drawing.Point(250, 123);
            this.employeeLookUpEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.employeeLookUpEdit.Name = "employeeLookUpEdit";
            this.employeeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.employeeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "FullName", 73, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.employeeLookUpEdit.Properties.DataSource = this.employeeBindingSource;
            this.employeeLookUpEdit.Properties.DisplayMember = "FullName";
            this.employeeLookUpEdit.Properties.NullText = "";
            this.employeeLookUpEdit.Properties.ShowFooter = false;
            this.employeeLookUpEdit.Properties.ShowHeader = false;
            this.employeeLookUpEdit.Properties.ValueMember = "EmployeeID";
            this.employeeLookUpEdit.Size = new System.Drawing.Size(270, 26);
            this.employeeLookUpEdit.TabIndex = 14;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities.UIMatterSearchCriteria);
            // 
            // employeeBindingSource
            // 
            this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // clientNameCheckBox
            // 
            this.clientNameCheckBox.Location = new System.Drawing.Point(9, 162);
            this.clientNameCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.clientNameCheckBox.Name = "clientNameCheckBox";
            this.clientNameCheckBox.Properties.Caption = "Client name:";
            this.clientNameCheckBox.Size = new System.Drawing.Size(232, 27);
            this.clientNameCheckBox.TabIndex = 13;
            this.clientNameCheckBox.CheckedChanged += new System.EventHandler(this.ClientNameCheckBox_CheckedChanged);
            // 
            // clientNameTextBox
            // 
            this.clientNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ClientName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.clientNameTextBox.Location = new System.Drawing.Point(250, 162);
            this.clientNameTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.clientNameTextBox.Name = "clientNameTextBox";
            this.clientNameTextBox.Size = new System.Drawing.Size(270, 26);
            this.clientNameTextBox.TabIndex = 8;
            // 
            // matterNumberTextBox
            // 
            this.matterNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MatterNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.matterNumberTextBox.Location = new System.Drawing.Point(250, 275);
            this.matterNumberTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.matterNumberTextBox.Name = "matterNumberTextBox";
            this.matterNumberTextBox.Size = new System.Drawing.Size(270, 26);
            this.matterNumberTextBox.TabIndex = 8;
            // 
            // matterNumberCheckBox
            // 
            this.matterNumberCheckBox.Location = new System.Drawing.Point(10, 274);
            this.matterNumberCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.matterNumberCheckBox.Name = "matterNumberCheckBox";
            this.matterNumberCheckBox.Properties.Caption = "Matter number:";
            this.matterNumberCheckBox.Size = new System.Drawing.Size(232, 27);
            this.matterNumberCheckBox.TabIndex = 13;
            this.matterNumberCheckBox.CheckedChanged += new System.EventHandler(this.MatterNumberCheckBox_CheckedChanged);
            // 
            // matterCategoryCheckEdit
            // 
            this.matterCategoryCheckEdit.Location = new System.Drawing.Point(10, 239);
            this.matterCategoryCheckEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.matterCategoryCheckEdit.Name = "matterCategoryCheckEdit";
            this.matterCategoryCheckEdit.Properties.Caption = "Matter category:";
            this.matterCategoryCheckEdit.Size = new System.Drawing.Size(232, 27);
            this.matterCategoryCheckEdit.TabIndex = 13;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // statusesCheckedComboBox
            // 
            this.statusesCheckedComboBox.EditValue = "";
            this.statusesCheckedComboBox.Location = new System.Drawing.Point(250, 84);
            this.statusesCheckedComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.statusesCheckedComboBox.Name = "statusesCheckedComboBox";
            this.statusesCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusesCheckedComboBox.Properties.DataSource = this.statusBindingSource;
            this.statusesCheckedComboBox.Properties.DisplayMember = "DisplayName";
            this.statusesCheckedComboBox.Properties.ValueMember = "InternalValue";
            this.statusesCheckedComboBox.Size = new System.Drawing.Size(270, 26);
            this.statusesCheckedComboBox.TabIndex = 51;
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // statusCheckEdit
            // 
            this.statusCheckEdit.Location = new System.Drawing.Point(9, 84);
            this.statusCheckEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.statusCheckEdit.Name = "statusCheckEdit";
            this.statusCheckEdit.Properties.Caption = "Show Matters with Status:";
            this.statusCheckEdit.Size = new System.Drawing.Size(231, 27);
            this.statusCheckEdit.TabIndex = 50;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(250, 45);
            this.divisionLookUpEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 103, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(270, 26);
            this.divisionLookUpEdit.TabIndex = 52;
            // 
            // divisionsCheckEdit
            // 
            this.divisionsCheckEdit.Location = new System.Drawing.Point(9, 45);
            this.divisionsCheckEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.divisionsCheckEdit.Name = "divisionsCheckEdit";
            this.divisionsCheckEdit.Properties.Caption = "Show Matters in Division:";
            this.divisionsCheckEdit.Size = new System.Drawing.Size(231, 27);
            this.divisionsCheckEdit.TabIndex = 50;
            // 
            // categoryComboBoxEdit
            // 
            this.categoryComboBoxEdit.EditValue = "";
            this.categoryComboBoxEdit.Location = new System.Drawing.Point(250, 240);
            this.categoryComboBoxEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.categoryComboBoxEdit.Name = "categoryComboBoxEdit";
            this.categoryComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryComboBoxEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryComboBoxEdit.Properties.DisplayMember = "Name";
            this.categoryComboBoxEdit.Properties.ValueMember = "Name";
            this.categoryComboBoxEdit.Size = new System.Drawing.Size(270, 26);
            this.categoryComboBoxEdit.TabIndex = 53;
            // 
            // creditRatingCheckEdit
            // 
            this.creditRatingCheckEdit.Location = new System.Drawing.Point(9, 200);
            this.creditRatingCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.creditRatingCheckEdit.Name = "creditRatingCheckEdit";
            this.creditRatingCheckEdit.Properties.Caption = "Client Credit Rating:";
            this.creditRatingCheckEdit.Size = new System.Drawing.Size(232, 27);
            this.creditRatingCheckEdit.TabIndex = 54;
            // 
            // creditRatingTextEdit
            // 
            this.creditRatingTextEdit.Location = new System.Drawing.Point(250, 201);
            this.creditRatingTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.creditRatingTextEdit.Name = "creditRatingTextEdit";
            this.creditRatingTextEdit.Size = new System.Drawing.Size(270, 26);
            this.creditRatingTextEdit.TabIndex = 55;
            // 
            // MatterSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MinimumSize = new System.Drawing.Size(75, 40);
            this.Name = "MatterSearchBarView";
            this.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Size = new System.Drawing.Size(549, 389);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditRatingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditRatingTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
