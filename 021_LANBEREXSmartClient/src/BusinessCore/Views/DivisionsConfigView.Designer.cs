namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class DivisionsConfigView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DivisionsConfigView));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.templateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.letterheadsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.removeJournalButton = new DevExpress.XtraEditors.SimpleButton();
            this.addJournalSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.divisionGridControl = new DevExpress.XtraGrid.GridControl();
            this.divisionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDivisionName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPermissionsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.permissionsButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.divisionNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.matterNumberBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.visualStyleComboEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.letterheadsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visualStyleComboEdit.Properties)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.labelControl13);
            this.groupControl1.Controls.Add(this.templateLookUpEdit);
            this.groupControl1.Controls.Add(this.removeJournalButton);
            this.groupControl1.Controls.Add(this.addJournalSimpleButton);
            this.groupControl1.Controls.Add(this.divisionGridControl);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.divisionNameTextEdit);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(640, 267);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Divisions";
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(25, 240);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(104, 13);
            this.labelControl13.TabIndex = 15;
            this.labelControl13.Text = "Letterhead Template:";
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.divisionBindingSource, "LetterheadVariationID", true));
            this.templateLookUpEdit.Location = new System.Drawing.Point(163, 237);
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.templateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Name", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.templateLookUpEdit.Properties.DataSource = this.letterheadsBindingSource;
            this.templateLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.templateLookUpEdit.Properties.NullText = "";
            this.templateLookUpEdit.Properties.ShowFooter = false;
            this.templateLookUpEdit.Properties.ShowHeader = false;
            this.templateLookUpEdit.Properties.ValueMember = "Variation";
            this.templateLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.templateLookUpEdit.TabIndex = 16;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities.UIDivision);
            this.divisionBindingSource.CurrentChanged += new System.EventHandler(this.divisionBindingSource_CurrentChanged);
            // 
            // letterheadsBindingSource
            // 
            this.letterheadsBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo);
            // 
            // removeJournalButton
            // 
            this.removeJournalButton.Location = new System.Drawing.Point(491, 31);
            this.removeJournalButton.Name = "removeJournalButton";
            this.removeJournalButton.Size = new System.Drawing.Size(75, 23);
            this.removeJournalButton.TabIndex = 3;
            this.removeJournalButton.Text = "Remove";
            this.removeJournalButton.Visible = false;
            // 
            // addJournalSimpleButton
            // 
            this.addJournalSimpleButton.Location = new System.Drawing.Point(410, 31);
            this.addJournalSimpleButton.Name = "addJournalSimpleButton";
            this.addJournalSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.addJournalSimpleButton.TabIndex = 2;
            this.addJournalSimpleButton.Text = "Add New";
            this.addJournalSimpleButton.Click += new System.EventHandler(this.addJournalSimpleButton_Click);
            // 
            // divisionGridControl
            // 
            this.divisionGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.divisionGridControl.DataSource = this.divisionBindingSource;
            this.divisionGridControl.Location = new System.Drawing.Point(20, 77);
            this.divisionGridControl.MainView = this.divisionGridView;
            this.divisionGridControl.Name = "divisionGridControl";
            this.divisionGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.permissionsButtonEdit});
            this.divisionGridControl.ShowOnlyPredefinedDetails = true;
            this.divisionGridControl.Size = new System.Drawing.Size(602, 154);
            this.divisionGridControl.TabIndex = 5;
            this.divisionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.divisionGridView});
            // 
            // divisionGridView
            // 
            this.divisionGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.divisionGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.divisionGridView.ColumnPanelRowHeight = 24;
            this.divisionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDivisionName,
            this.colPermissionsColumn});
            this.divisionGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.divisionGridView.GridControl = this.divisionGridControl;
            this.divisionGridView.Name = "divisionGridView";
            this.divisionGridView.OptionsCustomization.AllowFilter = false;
            this.divisionGridView.OptionsCustomization.AllowGroup = false;
            this.divisionGridView.OptionsCustomization.AllowSort = false;
            this.divisionGridView.OptionsDetail.EnableMasterViewMode = false;
            this.divisionGridView.OptionsDetail.ShowDetailTabs = false;
            this.divisionGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.divisionGridView.OptionsFilter.AllowMRUFilterList = false;
            this.divisionGridView.OptionsMenu.EnableColumnMenu = false;
            this.divisionGridView.OptionsMenu.EnableFooterMenu = false;
            this.divisionGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.divisionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.divisionGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.divisionGridView.OptionsView.ShowDetailButtons = false;
            this.divisionGridView.OptionsView.ShowGroupPanel = false;
            this.divisionGridView.OptionsView.ShowIndicator = false;
            this.divisionGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colDivisionName
            // 
            this.colDivisionName.Caption = "Division Name";
            this.colDivisionName.FieldName = "DivisionName";
            this.colDivisionName.Name = "colDivisionName";
            this.colDivisionName.Visible = true;
            this.colDivisionName.VisibleIndex = 0;
            this.colDivisionName.Width = 540;
            // 
            // colPermissionsColumn
            // 
            this.colPermissionsColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.colPermissionsColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPermissionsColumn.Caption = "Permissions";
            this.colPermissionsColumn.ColumnEdit = this.permissionsButtonEdit;
            this.colPermissionsColumn.Name = "colPermissionsColumn";
            this.colPermissionsColumn.OptionsColumn.AllowSize = false;
            this.colPermissionsColumn.OptionsColumn.FixedWidth = true;
            this.colPermissionsColumn.Visible = true;
            this.colPermissionsColumn.VisibleIndex = 1;
            // 
            // permissionsButtonEdit
            // 
            this.permissionsButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("permissionsButtonEdit.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", null, null, true)});
            this.permissionsButtonEdit.Name = "permissionsButtonEdit";
            this.permissionsButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.permissionsButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.permissionsButtonEdit_ButtonClick);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(111, 58);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(106, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "(e.g. Sydney Division)";
            // 
            // divisionNameTextEdit
            // 
            this.divisionNameTextEdit.Location = new System.Drawing.Point(111, 32);
            this.divisionNameTextEdit.Name = "divisionNameTextEdit";
            this.divisionNameTextEdit.Size = new System.Drawing.Size(293, 20);
            this.divisionNameTextEdit.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(20, 35);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(70, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division Name:";
            // 
            // matterNumberBindingSource
            // 
            this.matterNumberBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.NumberSequence);
            // 
            // groupControl3
            // 
            this.groupControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl3.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl3.AppearanceCaption.Options.UseFont = true;
            this.groupControl3.Controls.Add(this.visualStyleComboEdit);
            this.groupControl3.Controls.Add(this.labelControl12);
            this.groupControl3.Controls.Add(this.labelControl11);
            this.groupControl3.Location = new System.Drawing.Point(3, 276);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(640, 72);
            this.groupControl3.TabIndex = 1;
            this.groupControl3.Text = "General Settings";
            // 
            // visualStyleComboEdit
            // 
            this.visualStyleComboEdit.EditValue = "Black";
            this.visualStyleComboEdit.Location = new System.Drawing.Point(163, 31);
            this.visualStyleComboEdit.Name = "visualStyleComboEdit";
            this.visualStyleComboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.visualStyleComboEdit.Properties.Sorted = true;
            this.visualStyleComboEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.visualStyleComboEdit.Size = new System.Drawing.Size(180, 20);
            this.visualStyleComboEdit.TabIndex = 1;
            // 
            // labelControl12
            // 
            this.labelControl12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl12.Location = new System.Drawing.Point(349, 28);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(285, 26);
            this.labelControl12.TabIndex = 2;
            this.labelControl12.Text = "Specify the application look and feel to help distinguish between multiple install" +
    "s";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(25, 34);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(132, 13);
            this.labelControl11.TabIndex = 0;
            this.labelControl11.Text = "Application Visual Style Set:";
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.groupControl2);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(657, 678);
            this.xtraScrollableControl1.TabIndex = 14;
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl2.Controls.Add(this.groupControl1);
            this.groupControl2.Controls.Add(this.groupControl3);
            this.groupControl2.Location = new System.Drawing.Point(0, 0);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(646, 355);
            this.groupControl2.TabIndex = 14;
            this.groupControl2.Text = "groupControl2";
            // 
            // DivisionsConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraScrollableControl1);
            this.Name = "DivisionsConfigView";
            this.Size = new System.Drawing.Size(657, 678);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.letterheadsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visualStyleComboEdit.Properties)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton removeJournalButton;
        private DevExpress.XtraEditors.SimpleButton addJournalSimpleButton;
        private DevExpress.XtraGrid.GridControl divisionGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView divisionGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colDivisionName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit divisionNameTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private System.Windows.Forms.BindingSource matterNumberBindingSource;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.ComboBoxEdit visualStyleComboEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colPermissionsColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit permissionsButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LookUpEdit templateLookUpEdit;
        private System.Windows.Forms.BindingSource letterheadsBindingSource;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
    }
}
