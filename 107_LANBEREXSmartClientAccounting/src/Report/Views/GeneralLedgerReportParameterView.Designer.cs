namespace LANBEREX.SmartClient.Accounting.Report.Views
{
    partial class GeneralLedgerReportParameterView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.journalLabel = new DevExpress.XtraEditors.LabelControl();
            this.dateRangeLabel = new DevExpress.XtraEditors.LabelControl();
            this.toLabel = new DevExpress.XtraEditors.LabelControl();
            this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.endDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.accountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.reportMethodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.taxCodeComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.taxCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.taxCodeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.accountLookUpEdit = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.searchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAccountCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccountName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.selectedListBoxControl = new DevExpress.XtraEditors.ListBoxControl();
            this.selectedBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.removeAccountButton = new DevExpress.XtraEditors.SimpleButton();
            this.journalCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.costCentreCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.excludeClosingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedListBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // journalLabel
            // 
            this.journalLabel.Location = new System.Drawing.Point(15, 18);
            this.journalLabel.Margin = new System.Windows.Forms.Padding(4);
            this.journalLabel.Name = "journalLabel";
            this.journalLabel.Size = new System.Drawing.Size(42, 13);
            this.journalLabel.TabIndex = 0;
            this.journalLabel.Text = "Journal: ";
            // 
            // dateRangeLabel
            // 
            this.dateRangeLabel.Location = new System.Drawing.Point(15, 91);
            this.dateRangeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.dateRangeLabel.Name = "dateRangeLabel";
            this.dateRangeLabel.Size = new System.Drawing.Size(61, 13);
            this.dateRangeLabel.TabIndex = 8;
            this.dateRangeLabel.Text = "Date Range:";
            // 
            // toLabel
            // 
            this.toLabel.Location = new System.Drawing.Point(264, 91);
            this.toLabel.Margin = new System.Windows.Forms.Padding(4);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(10, 13);
            this.toLabel.TabIndex = 10;
            this.toLabel.Text = "to";
            // 
            // startDateEdit
            // 
            this.startDateEdit.EditValue = null;
            this.startDateEdit.Location = new System.Drawing.Point(161, 89);
            this.startDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startDateEdit.Size = new System.Drawing.Size(95, 20);
            this.startDateEdit.TabIndex = 3;
            // 
            // endDateEdit
            // 
            this.endDateEdit.EditValue = null;
            this.endDateEdit.Location = new System.Drawing.Point(288, 89);
            this.endDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.endDateEdit.Name = "endDateEdit";
            this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.endDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.endDateEdit.Size = new System.Drawing.Size(93, 20);
            this.endDateEdit.TabIndex = 4;
            // 
            // accountCheckEdit
            // 
            this.accountCheckEdit.Location = new System.Drawing.Point(406, 16);
            this.accountCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.accountCheckEdit.Name = "accountCheckEdit";
            this.accountCheckEdit.Properties.Caption = "Show Only Account:";
            this.accountCheckEdit.Size = new System.Drawing.Size(140, 19);
            this.accountCheckEdit.TabIndex = 18;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(13, 165);
            this.checkEdit1.Margin = new System.Windows.Forms.Padding(4);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "Show Journal Entries";
            this.checkEdit1.Size = new System.Drawing.Size(149, 19);
            this.checkEdit1.TabIndex = 8;
            // 
            // reportMethodComboBoxEdit
            // 
            this.reportMethodComboBoxEdit.EditValue = "Accrual Basis";
            this.reportMethodComboBoxEdit.Location = new System.Drawing.Point(161, 115);
            this.reportMethodComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.reportMethodComboBoxEdit.Name = "reportMethodComboBoxEdit";
            this.reportMethodComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reportMethodComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Accrual Basis",
            "Cash Basis"});
            this.reportMethodComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.reportMethodComboBoxEdit.Size = new System.Drawing.Size(220, 20);
            this.reportMethodComboBoxEdit.TabIndex = 5;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(15, 117);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(90, 13);
            this.labelControl2.TabIndex = 12;
            this.labelControl2.Text = "Reporting Method:";
            // 
            // taxCodeComboBoxEdit
            // 
            this.taxCodeComboBoxEdit.EditValue = "";
            this.taxCodeComboBoxEdit.Location = new System.Drawing.Point(161, 140);
            this.taxCodeComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.taxCodeComboBoxEdit.Name = "taxCodeComboBoxEdit";
            this.taxCodeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.taxCodeComboBoxEdit.Properties.DataSource = this.taxCodeBindingSource;
            this.taxCodeComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.taxCodeComboBoxEdit.Properties.ValueMember = "TaxCodeDefinitionID";
            this.taxCodeComboBoxEdit.Size = new System.Drawing.Size(220, 20);
            this.taxCodeComboBoxEdit.TabIndex = 7;
            // 
            // taxCodeBindingSource
            // 
            this.taxCodeBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
            // 
            // taxCodeCheckEdit
            // 
            this.taxCodeCheckEdit.Location = new System.Drawing.Point(13, 141);
            this.taxCodeCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.taxCodeCheckEdit.Name = "taxCodeCheckEdit";
            this.taxCodeCheckEdit.Properties.Caption = "Show Only Tax Codes:";
            this.taxCodeCheckEdit.Size = new System.Drawing.Size(149, 19);
            this.taxCodeCheckEdit.TabIndex = 6;
            this.taxCodeCheckEdit.CheckedChanged += new System.EventHandler(this.taxCodeCheckEdit_CheckedChanged);
            // 
            // accountLookUpEdit
            // 
            this.accountLookUpEdit.EditValue = "";
            this.accountLookUpEdit.Location = new System.Drawing.Point(408, 39);
            this.accountLookUpEdit.Name = "accountLookUpEdit";
            this.accountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountLookUpEdit.Properties.DataSource = this.accountBindingSource;
            this.accountLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.accountLookUpEdit.Properties.NullText = "";
            this.accountLookUpEdit.Properties.NullValuePrompt = "[Select an Account]";
            this.accountLookUpEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.accountLookUpEdit.Properties.PopupView = this.searchLookUpEdit1View;
            this.accountLookUpEdit.Properties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.accountLookUpEdit.Properties.ViewType = DevExpress.XtraEditors.Repository.GridLookUpViewType.GridView;
            this.accountLookUpEdit.Size = new System.Drawing.Size(245, 20);
            this.accountLookUpEdit.TabIndex = 10;
            this.accountLookUpEdit.EditValueChanged += new System.EventHandler(this.accountLookUpEdit_EditValueChanged);
            // 
            // accountBindingSource
            // 
            this.accountBindingSource.DataSource = typeof(GeneralLedgerReportParameterView.UIAccountGrouped);
            // 
            // searchLookUpEdit1View
            // 
            this.searchLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAccountCode,
            this.colAccountName});
            this.searchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.searchLookUpEdit1View.Name = "searchLookUpEdit1View";
            this.searchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.searchLookUpEdit1View.OptionsView.ShowColumnHeaders = false;
            this.searchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            this.searchLookUpEdit1View.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.searchLookUpEdit1View.OptionsView.ShowIndicator = false;
            this.searchLookUpEdit1View.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.searchLookUpEdit1View.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colAccountCode, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colAccountName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colAccountCode
            // 
            this.colAccountCode.FieldName = "AccountCode";
            this.colAccountCode.Name = "colAccountCode";
            this.colAccountCode.OptionsColumn.FixedWidth = true;
            this.colAccountCode.Visible = true;
            this.colAccountCode.VisibleIndex = 0;
            this.colAccountCode.Width = 80;
            // 
            // colAccountName
            // 
            this.colAccountName.FieldName = "AccountName";
            this.colAccountName.Name = "colAccountName";
            this.colAccountName.Visible = true;
            this.colAccountName.VisibleIndex = 1;
            this.colAccountName.Width = 360;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Caption = "Check";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // selectedListBoxControl
            // 
            this.selectedListBoxControl.DataSource = this.selectedBindingSource;
            this.selectedListBoxControl.DisplayMember = "DisplayName";
            this.selectedListBoxControl.Location = new System.Drawing.Point(408, 63);
            this.selectedListBoxControl.Name = "selectedListBoxControl";
            this.selectedListBoxControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.selectedListBoxControl.Size = new System.Drawing.Size(245, 121);
            this.selectedListBoxControl.TabIndex = 11;
            this.selectedListBoxControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.selectedListBoxControl_KeyDown);
            // 
            // selectedBindingSource
            // 
            this.selectedBindingSource.DataSource = typeof(GeneralLedgerReportParameterView.UIAccount);
            // 
            // removeAccountButton
            // 
            this.removeAccountButton.Location = new System.Drawing.Point(659, 158);
            this.removeAccountButton.Name = "removeAccountButton";
            this.removeAccountButton.Size = new System.Drawing.Size(26, 26);
            this.removeAccountButton.TabIndex = 12;
            this.removeAccountButton.Text = "-";
            this.removeAccountButton.Click += new System.EventHandler(this.removeAccountButton_Click);
            // 
            // journalCheckedComboBoxEdit
            // 
            this.journalCheckedComboBoxEdit.EditValue = "";
            this.journalCheckedComboBoxEdit.Location = new System.Drawing.Point(161, 15);
            this.journalCheckedComboBoxEdit.Name = "journalCheckedComboBoxEdit";
            this.journalCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalCheckedComboBoxEdit.Properties.DataSource = this.formattedJournalBindingSource;
            this.journalCheckedComboBoxEdit.Properties.DisplayMember = "JournalName";
            this.journalCheckedComboBoxEdit.Properties.ValueMember = "JournalID";
            this.journalCheckedComboBoxEdit.Size = new System.Drawing.Size(220, 20);
            this.journalCheckedComboBoxEdit.TabIndex = 0;
            this.journalCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.journalCheckedComboBoxEdit_EditValueChanged);
            // 
            // formattedJournalBindingSource
            // 
            this.formattedJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(15, 44);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(65, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Cost Centre: ";
            // 
            // costCentreCheckedComboBoxEdit
            // 
            this.costCentreCheckedComboBoxEdit.EditValue = "";
            this.costCentreCheckedComboBoxEdit.Location = new System.Drawing.Point(161, 41);
            this.costCentreCheckedComboBoxEdit.Name = "costCentreCheckedComboBoxEdit";
            this.costCentreCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.costCentreCheckedComboBoxEdit.Properties.DataSource = this.costCentreBindingSource;
            this.costCentreCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.costCentreCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
            this.costCentreCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.costCentreCheckedComboBoxEdit.Properties.ValueMember = "CostCenterID";
            this.costCentreCheckedComboBoxEdit.Size = new System.Drawing.Size(220, 20);
            this.costCentreCheckedComboBoxEdit.TabIndex = 1;
            this.costCentreCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.journalCheckedComboBoxEdit_EditValueChanged);
            // 
            // costCentreBindingSource
            // 
            this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
            // 
            // excludeClosingCheckEdit
            // 
            this.excludeClosingCheckEdit.Location = new System.Drawing.Point(161, 165);
            this.excludeClosingCheckEdit.Name = "excludeClosingCheckEdit";
            this.excludeClosingCheckEdit.Properties.Caption = "Exclude Closing Entries";
            this.excludeClosingCheckEdit.Size = new System.Drawing.Size(143, 19);
            toolTipTitleItem1.Text = "Exclude Closing Entries";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Disregard any transactions with type Closing Entry, so you can view the report without the effects of an end-of-year closing process.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.excludeClosingCheckEdit.SuperTip = superToolTip1;
            this.excludeClosingCheckEdit.TabIndex = 9;
            // 
            // divisionCheckedComboBoxEdit
            // 
            this.divisionCheckedComboBoxEdit.EditValue = "";
            this.divisionCheckedComboBoxEdit.Location = new System.Drawing.Point(161, 65);
            this.divisionCheckedComboBoxEdit.Name = "divisionCheckedComboBoxEdit";
            this.divisionCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionCheckedComboBoxEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.divisionCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
            this.divisionCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.divisionCheckedComboBoxEdit.Properties.ValueMember = "DivisionID";
            this.divisionCheckedComboBoxEdit.Size = new System.Drawing.Size(220, 20);
            this.divisionCheckedComboBoxEdit.TabIndex = 2;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(14, 68);
            this.labelControl6.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(43, 13);
            this.labelControl6.TabIndex = 6;
            this.labelControl6.Text = "Division: ";
            // 
            // GeneralLedgerReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.divisionCheckedComboBoxEdit);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.costCentreCheckedComboBoxEdit);
            this.Controls.Add(this.journalCheckedComboBoxEdit);
            this.Controls.Add(this.excludeClosingCheckEdit);
            this.Controls.Add(this.removeAccountButton);
            this.Controls.Add(this.selectedListBoxControl);
            this.Controls.Add(this.accountLookUpEdit);
            this.Controls.Add(this.taxCodeComboBoxEdit);
            this.Controls.Add(this.taxCodeCheckEdit);
            this.Controls.Add(this.reportMethodComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.accountCheckEdit);
            this.Controls.Add(this.checkEdit1);
            this.Controls.Add(this.endDateEdit);
            this.Controls.Add(this.startDateEdit);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.dateRangeLabel);
            this.Controls.Add(this.journalLabel);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimumSize = new System.Drawing.Size(0, 200);
            this.Name = "GeneralLedgerReportParameterView";
            this.Size = new System.Drawing.Size(705, 200);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedListBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl journalLabel;
        private System.Windows.Forms.BindingSource formattedJournalBindingSource;
        private DevExpress.XtraEditors.LabelControl dateRangeLabel;
        private DevExpress.XtraEditors.LabelControl toLabel;
        private DevExpress.XtraEditors.DateEdit startDateEdit;
        private DevExpress.XtraEditors.DateEdit endDateEdit;
        private DevExpress.XtraEditors.CheckEdit accountCheckEdit;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private System.Windows.Forms.BindingSource accountBindingSource;
        private DevExpress.XtraEditors.ComboBoxEdit reportMethodComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckedComboBoxEdit taxCodeComboBoxEdit;
        private System.Windows.Forms.BindingSource taxCodeBindingSource;
        private DevExpress.XtraEditors.CheckEdit taxCodeCheckEdit;
        private DevExpress.XtraEditors.SearchLookUpEdit accountLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView searchLookUpEdit1View;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountCode;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountName;
        private DevExpress.XtraEditors.ListBoxControl selectedListBoxControl;
        private DevExpress.XtraEditors.SimpleButton removeAccountButton;
        private System.Windows.Forms.BindingSource selectedBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit journalCheckedComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckedComboBoxEdit costCentreCheckedComboBoxEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private DevExpress.XtraEditors.CheckEdit excludeClosingCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit divisionCheckedComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
    }
}
