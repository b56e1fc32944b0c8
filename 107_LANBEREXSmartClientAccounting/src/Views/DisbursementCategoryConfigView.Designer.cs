namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class DisbursementCategoryConfigView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.disbursementCategoryBindingSource = new System.Windows.Forms.BindingSource();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.costingGridControl = new DevExpress.XtraGrid.GridControl();
            this.categoryGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCategoryName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.jobTitleItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.enablePlanCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.defaultCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.addPlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.deletePlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.gridCategoryCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCategoryType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.categoryTypeComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.costingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryTypeComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // disbursementCategoryBindingSource
            // 
            this.disbursementCategoryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursementCategory);
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.costingGridControl);
            this.groupControl1.Controls.Add(this.addPlanButton);
            this.groupControl1.Controls.Add(this.deletePlanButton);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(742, 437);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Disbursement Category";
            // 
            // costingGridControl
            // 
            this.costingGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.costingGridControl.DataSource = this.disbursementCategoryBindingSource;
            this.costingGridControl.Location = new System.Drawing.Point(13, 31);
            this.costingGridControl.MainView = this.categoryGridView;
            this.costingGridControl.Name = "costingGridControl";
            this.costingGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.jobTitleItemComboBox,
            this.enablePlanCheckEdit,
            this.categoryTypeComboBox,
            this.defaultCheckEdit});
            this.costingGridControl.ShowOnlyPredefinedDetails = true;
            this.costingGridControl.Size = new System.Drawing.Size(716, 359);
            this.costingGridControl.TabIndex = 0;
            this.costingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.categoryGridView});
            // 
            // categoryGridView
            // 
            this.categoryGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.categoryGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.categoryGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCategoryName,
            this.gridCategoryCode,
            this.colCategoryType,
            this.gridDescription});
            this.categoryGridView.GridControl = this.costingGridControl;
            this.categoryGridView.Name = "categoryGridView";
            this.categoryGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.categoryGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.categoryGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.categoryGridView.OptionsView.ShowGroupPanel = false;
            this.categoryGridView.OptionsView.ShowIndicator = false;
            this.categoryGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.categoryGridView.RowHeight = 21;
            // 
            // colCategoryName
            // 
            this.colCategoryName.Caption = "Category Name";
            this.colCategoryName.FieldName = "DisbursementCategoryName";
            this.colCategoryName.Name = "colCategoryName";
            this.colCategoryName.Visible = true;
            this.colCategoryName.VisibleIndex = 0;
            this.colCategoryName.Width = 147;
            // 
            // jobTitleItemComboBox
            // 
            this.jobTitleItemComboBox.AutoHeight = false;
            this.jobTitleItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.jobTitleItemComboBox.Name = "jobTitleItemComboBox";
            this.jobTitleItemComboBox.Sorted = true;
            this.jobTitleItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // enablePlanCheckEdit
            // 
            this.enablePlanCheckEdit.AutoHeight = false;
            this.enablePlanCheckEdit.Caption = "Check";
            this.enablePlanCheckEdit.Name = "enablePlanCheckEdit";
            // 
            // defaultCheckEdit
            // 
            this.defaultCheckEdit.AutoHeight = false;
            this.defaultCheckEdit.Caption = "Check";
            this.defaultCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.defaultCheckEdit.Name = "defaultCheckEdit";
            // 
            // addPlanButton
            // 
            this.addPlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addPlanButton.Location = new System.Drawing.Point(13, 396);
            this.addPlanButton.Name = "addPlanButton";
            this.addPlanButton.Size = new System.Drawing.Size(75, 23);
            this.addPlanButton.TabIndex = 1;
            this.addPlanButton.Text = "Add";
            this.addPlanButton.Click += new System.EventHandler(this.addPlanButton_Click);
            // 
            // deletePlanButton
            // 
            this.deletePlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deletePlanButton.Location = new System.Drawing.Point(94, 396);
            this.deletePlanButton.Name = "deletePlanButton";
            this.deletePlanButton.Size = new System.Drawing.Size(75, 23);
            this.deletePlanButton.TabIndex = 2;
            this.deletePlanButton.Text = "Delete";
            this.deletePlanButton.Click += new System.EventHandler(this.deletePlanButton_Click);
            // 
            // gridCategoryCode
            // 
            this.gridCategoryCode.Caption = "Category Code";
            this.gridCategoryCode.FieldName = "DisbursementCategoryCode";
            this.gridCategoryCode.Name = "gridCategoryCode";
            this.gridCategoryCode.Visible = true;
            this.gridCategoryCode.VisibleIndex = 1;
            this.gridCategoryCode.Width = 100;
            // 
            // colCategoryType
            // 
            this.colCategoryType.Caption = "Type";
            this.colCategoryType.FieldName = "DisbursementCategoryType";
            this.colCategoryType.ColumnEdit = this.categoryTypeComboBox;
            this.colCategoryType.Name = "colCategoryType";
            this.colCategoryType.Visible = true;
            this.colCategoryType.VisibleIndex = 2;
            this.colCategoryType.Width = 156;
            // 
            // categoryTypeComboBox
            // 
            this.categoryTypeComboBox.Name = "categoryTypeComboBox";
            this.categoryTypeComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryTypeComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.categoryTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.categoryTypeComboBoxEdit_SelectedIndexChanged);
            this.categoryTypeComboBox.DoubleClick += new System.EventHandler(this.categoryTypeComboBoxEdit_DoubleClick);
            // 
            // gridDescription
            // 
            this.gridDescription.Caption = "Description";
            this.gridDescription.FieldName = "Description";
            this.gridDescription.Name = "gridDescription";
            this.gridDescription.Visible = true;
            this.gridDescription.VisibleIndex = 3;
            this.gridDescription.Width = 467;
            // 
            // DisbursementCategoryConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "DisbursementConfigView";
            this.Size = new System.Drawing.Size(742, 437);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.costingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryTypeComboBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource disbursementCategoryBindingSource;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl costingGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView categoryGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit enablePlanCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit defaultCheckEdit;
        private DevExpress.XtraEditors.SimpleButton addPlanButton;
        private DevExpress.XtraEditors.SimpleButton deletePlanButton;
        private DevExpress.XtraGrid.Columns.GridColumn colCategoryName;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox jobTitleItemComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn gridCategoryCode;
        private DevExpress.XtraGrid.Columns.GridColumn colCategoryType;
        private DevExpress.XtraGrid.Columns.GridColumn gridDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox categoryTypeComboBox;
    }
}
