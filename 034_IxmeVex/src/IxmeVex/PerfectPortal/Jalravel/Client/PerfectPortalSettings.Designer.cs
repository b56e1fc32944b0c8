using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;

namespace IxmeVex.PerfectPortal.Jalravel.Client
{
    partial class PerfectPortalSettings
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
            this.perfectPortalTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.caseTypesTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.caseTypesGridControl = new DevExpress.XtraGrid.GridControl();
            this.caseTypesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.usersTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.usersGridControl = new DevExpress.XtraGrid.GridControl();
            this.usersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.contactMappingsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.contactMappingsGridControl = new DevExpress.XtraGrid.GridControl();
            this.contactMappingsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.matchNewUsersButton = new DevExpress.XtraEditors.SimpleButton();
            this.contactMappingsCaseTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.contactMappingsCaseTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.perfectPortalTabControl)).BeginInit();
            this.perfectPortalTabControl.SuspendLayout();
            this.caseTypesTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.caseTypesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseTypesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // perfectPortalTabControl
            // 
            this.perfectPortalTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.perfectPortalTabControl.Location = new System.Drawing.Point(3, 3);
            this.perfectPortalTabControl.Name = "perfectPortalTabControl";
            this.perfectPortalTabControl.SelectedTabPage = this.caseTypesTabPage;
            this.perfectPortalTabControl.Size = new System.Drawing.Size(439, 380);
            this.perfectPortalTabControl.TabIndex = 0;
            this.perfectPortalTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.caseTypesTabPage,
            this.usersTabPage,
            this.contactMappingsTabPage});
            this.perfectPortalTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.PerfectPortalTabControl_SelectedPageChanged);
            // 
            // caseTypesTabPage
            // 
            this.caseTypesTabPage.Controls.Add(this.caseTypesGridControl);
            this.caseTypesTabPage.Name = "caseTypesTabPage";
            this.caseTypesTabPage.Size = new System.Drawing.Size(433, 352);
            this.caseTypesTabPage.Text = "Case Types";
            // 
            // caseTypesGridControl
            // 
            this.caseTypesGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.caseTypesGridControl.Location = new System.Drawing.Point(3, 25);
            this.caseTypesGridControl.MainView = this.caseTypesGridView;
            this.caseTypesGridControl.Name = "caseTypesGridControl";
            this.caseTypesGridControl.Size = new System.Drawing.Size(427, 324);
            this.caseTypesGridControl.TabIndex = 3;
            this.caseTypesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.caseTypesGridView});
            this.caseTypesGridControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.CaseTypesGridControl_PreviewKeyDown);
            // 
            // caseTypesGridView
            // 
            this.caseTypesGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.caseTypesGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.caseTypesGridView.GridControl = this.caseTypesGridControl;
            this.caseTypesGridView.Name = "caseTypesGridView";
            this.caseTypesGridView.OptionsDetail.EnableDetailToolTip = true;
            this.caseTypesGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.caseTypesGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.caseTypesGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.caseTypesGridView.OptionsView.ShowGroupPanel = false;
            this.caseTypesGridView.OptionsSelection.MultiSelect = false;
            this.caseTypesGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.CaseTypesGridView_CustomRowCellEditForEditing);
            this.caseTypesGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.CaseTypesGridView_CellValueChanged);
            this.caseTypesGridView.ValidatingEditor += new BaseContainerValidateEditorEventHandler(this.CaseTypesGridView_ValidatingEditor);
            this.caseTypesGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.CaseTypesGridView_ValidateRow);
            // 
            // usersTabPage
            // 
            this.usersTabPage.Controls.Add(this.usersGridControl);
            this.usersTabPage.Controls.Add(this.matchNewUsersButton);
            this.usersTabPage.Name = "usersTabPage";
            this.usersTabPage.Size = new System.Drawing.Size(433, 352);
            this.usersTabPage.Text = "Users";
            // 
            // usersGridControl
            // 
            this.usersGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usersGridControl.Location = new System.Drawing.Point(3, 25);
            this.usersGridControl.MainView = this.usersGridView;
            this.usersGridControl.Name = "usersGridControl";
            this.usersGridControl.Size = new System.Drawing.Size(427, 300);
            this.usersGridControl.TabIndex = 3;
            this.usersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.usersGridView});
            this.usersGridControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.UsersGridControl_PreviewKeyDown);
            // 
            // usersGridView
            // 
            this.usersGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.usersGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.usersGridView.GridControl = this.usersGridControl;
            this.usersGridView.Name = "usersGridView";
            this.usersGridView.OptionsDetail.EnableDetailToolTip = true;
            this.usersGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.usersGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.usersGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.usersGridView.OptionsView.ShowGroupPanel = false;
            this.usersGridView.OptionsSelection.MultiSelect = true;
            this.usersGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.UsersGridView_CustomRowCellEditForEditing);
            this.usersGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.UsersGridView_CellValueChanging);
            this.usersGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.UsersGridView_CellValueChanged);
            this.usersGridView.ValidatingEditor += new BaseContainerValidateEditorEventHandler(this.UsersGridView_ValidatingEditor);
            this.usersGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.UsersGridView_ValidateRow);
            // 
            // matchNewUsersButton
            // 
            this.matchNewUsersButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.matchNewUsersButton.Location = new System.Drawing.Point(340, 326);
            this.matchNewUsersButton.Name = "matchNewUsersButton";
            this.matchNewUsersButton.Size = new System.Drawing.Size(90, 23);
            this.matchNewUsersButton.TabIndex = 0;
            this.matchNewUsersButton.Text = "Match New Users";
            this.matchNewUsersButton.ToolTip = "Matches any Perfect Portal users with IxmeVex Users and adds them if they" +
    " are not present";
            this.matchNewUsersButton.Click += new System.EventHandler(this.MatchNewUsersButton_Click);
            // 
            // contactMappingsTabPage
            // 
            this.contactMappingsTabPage.Controls.Add(this.contactMappingsCaseTypeLabel);
            this.contactMappingsTabPage.Controls.Add(this.contactMappingsCaseTypeLookUpEdit);
            this.contactMappingsTabPage.Controls.Add(this.contactMappingsGridControl);
            this.contactMappingsTabPage.Name = "contactMappingsTabPage";
            this.contactMappingsTabPage.Size = new System.Drawing.Size(433, 352);
            this.contactMappingsTabPage.Text = "Contacts";
            // 
            // contactMappingsCaseTypeLabel
            // 
            this.contactMappingsCaseTypeLabel.Text = "Case Type:";
            this.contactMappingsCaseTypeLabel.Name = "contactMappingsCaseTypeLabel";
            this.contactMappingsCaseTypeLabel.Location = new System.Drawing.Point(4, 10);
            this.contactMappingsCaseTypeLabel.Size = new System.Drawing.Size(25, 13);
            // 
            // contactMappingsCaseTypeLookUpEdit
            // 
            this.contactMappingsCaseTypeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contactMappingsCaseTypeLookUpEdit.Name = "contactMappingsCaseTypeLookUpEdit";
            this.contactMappingsCaseTypeLookUpEdit.Location = new System.Drawing.Point(66, 7);
            this.contactMappingsCaseTypeLookUpEdit.Size = new System.Drawing.Size(250, 13);
            this.contactMappingsCaseTypeLookUpEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.contactMappingsCaseTypeLookUpEdit.Properties.DisplayMember = CategoryInstancePerfectPortalName;
            this.contactMappingsCaseTypeLookUpEdit.Properties.ValueMember = SettingId;
            this.contactMappingsCaseTypeLookUpEdit.Properties.Columns.AddRange(new LookUpColumnInfo[] {
            new LookUpColumnInfo(CategoryInstancePerfectPortalName, "Case Types", 151, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.contactMappingsCaseTypeLookUpEdit.Properties.NullText = "[Select the 'Case Type' you want to map]";
            this.contactMappingsCaseTypeLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ContactMappingsCaseTypeLookUpEdit_EditValueChanging);
            this.contactMappingsCaseTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.ContactMappingsCaseTypeLookUpEdit_EditValueChanged);
            // 
            // contactMappingsGridControl
            // 
            this.contactMappingsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contactMappingsGridControl.Location = new System.Drawing.Point(3, 30);
            this.contactMappingsGridControl.MainView = this.contactMappingsGridView;
            this.contactMappingsGridControl.Name = "contactMappingsGridControl";
            this.contactMappingsGridControl.Size = new System.Drawing.Size(427, 324);
            this.contactMappingsGridControl.TabIndex = 3;
            this.contactMappingsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.contactMappingsGridView});
            this.contactMappingsGridControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ContactMappingsGridControl_PreviewKeyDown);
            // 
            // contactMappingsGridView
            // 
            this.contactMappingsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.contactMappingsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.contactMappingsGridView.GridControl = this.contactMappingsGridControl;
            this.contactMappingsGridView.Name = "contactMappingsGridView";
            this.contactMappingsGridView.OptionsDetail.EnableDetailToolTip = true;
            this.contactMappingsGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.contactMappingsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.contactMappingsGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.contactMappingsGridView.OptionsView.ShowGroupPanel = false;
            this.contactMappingsGridView.OptionsSelection.MultiSelect = false;
            this.contactMappingsGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ContactMappingsGridView_CustomRowCellEditForEditing);
            this.contactMappingsGridView.ValidatingEditor += new BaseContainerValidateEditorEventHandler(this.ContactMappingsGridView_ValidatingEditor);
            this.contactMappingsGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.ContactMappingsGridView_ValidateRow);
            this.contactMappingsGridView.RowCountChanged += new System.EventHandler(this.ContactMappingsGridView_RowCountChanged);
            this.contactMappingsGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ContactMappingsGridView_CellValueChanged);
            // 
            // PerfectPortalSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.perfectPortalTabControl);
            this.Name = "PerfectPortalSetting";
            this.Size = new System.Drawing.Size(445, 386);
            this.VisibleChanged += new System.EventHandler(this.PerfectPortalSettings_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.perfectPortalTabControl)).EndInit();
            this.perfectPortalTabControl.ResumeLayout(false);
            this.caseTypesTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.caseTypesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseTypesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl perfectPortalTabControl;
        private DevExpress.XtraTab.XtraTabPage caseTypesTabPage;
        private DevExpress.XtraGrid.GridControl caseTypesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView caseTypesGridView;
        private DevExpress.XtraTab.XtraTabPage usersTabPage;
        private DevExpress.XtraGrid.GridControl usersGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView usersGridView;
        private DevExpress.XtraEditors.SimpleButton matchNewUsersButton;
        private DevExpress.XtraTab.XtraTabPage contactMappingsTabPage;
        private DevExpress.XtraGrid.GridControl contactMappingsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView contactMappingsGridView;
        private DevExpress.XtraEditors.LabelControl contactMappingsCaseTypeLabel;
        private DevExpress.XtraEditors.LookUpEdit contactMappingsCaseTypeLookUpEdit;
    }
}
