namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class AccountListView
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTreeList.TreeList accountTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAccountCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colNotes;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCategory;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit journalLookUpEdit;
        private System.Windows.Forms.BindingSource journalBindingSource;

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
            this.accountTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colAccountCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colNotes = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCategory = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.journalLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.Views.AccountListNode);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.dataGridViewPanel.Controls.Add(this.accountTreeList);
            this.dataGridViewPanel.Controls.Add(this.labelControl7);
            this.dataGridViewPanel.Controls.Add(this.panelControl1);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(715, 354);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            // 
            // searchTabPage
            // 
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Size = new System.Drawing.Size(715, 354);
            // 
            // accountTreeList
            // 
            this.accountTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colAccountCode,
            this.colName,
            this.colNotes,
            this.colCategory});
            this.accountTreeList.CustomizationFormBounds = new System.Drawing.Rectangle(727, 280, 216, 178);
            this.accountTreeList.DataSource = this.itemBindingSource;
            this.accountTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountTreeList.KeyFieldName = "UniqueID";
            this.accountTreeList.Location = new System.Drawing.Point(0, 29);
            this.accountTreeList.Name = "accountTreeList";
            this.accountTreeList.OptionsMenu.EnableNodeMenu = false;
            this.accountTreeList.OptionsBehavior.Editable = false;
            this.accountTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.accountTreeList.OptionsView.ShowHorzLines = false;
            this.accountTreeList.OptionsView.ShowIndicator = false;
            this.accountTreeList.OptionsView.ShowVertLines = false;
            this.accountTreeList.ParentFieldName = "ParentCategoryID";
            this.accountTreeList.Size = new System.Drawing.Size(715, 283);
            this.accountTreeList.TabIndex = 0;
            // 
            // colAccountCode
            // 
            this.colAccountCode.FieldName = "AccountCode";
            this.colAccountCode.Name = "colAccountCode";
            this.colAccountCode.OptionsColumn.FixedWidth = true;
            this.colAccountCode.OptionsColumn.ReadOnly = true;
            this.colAccountCode.Visible = true;
            this.colAccountCode.VisibleIndex = 1;
            this.colAccountCode.Width = 92;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 538;
            // 
            // colNotes
            // 
            this.colNotes.Caption = "Notes";
            this.colNotes.FieldName = "Notes";
            this.colNotes.Name = "colNotes";
            // 
            // colCategory
            // 
            this.colCategory.Caption = "Category";
            this.colCategory.FieldName = "Category";
            this.colCategory.Name = "colCategory";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl7.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.itemBindingSource, "Notes", true));
            this.labelControl7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelControl7.Location = new System.Drawing.Point(0, 312);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(715, 42);
            this.labelControl7.TabIndex = 4;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.journalLookUpEdit);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(715, 29);
            this.panelControl1.TabIndex = 5;
            // 
            // journalLookUpEdit
            // 
            this.journalLookUpEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.journalLookUpEdit.Location = new System.Drawing.Point(59, 5);
            this.journalLookUpEdit.Name = "journalLookUpEdit";
            this.journalLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.journalLookUpEdit.Properties.DataSource = this.journalBindingSource;
            this.journalLookUpEdit.Properties.DisplayMember = "JournalName";
            this.journalLookUpEdit.Properties.NullText = "";
            this.journalLookUpEdit.Properties.ShowFooter = false;
            this.journalLookUpEdit.Properties.ShowHeader = false;
            this.journalLookUpEdit.Size = new System.Drawing.Size(645, 20);
            this.journalLookUpEdit.TabIndex = 9;
            this.journalLookUpEdit.EditValueChanged += new System.EventHandler(this.journalLookUpEdit_EditValueChanged);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Location = new System.Drawing.Point(3, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(45, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Journal:";
            // 
            // AccountListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AccountListView";
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
