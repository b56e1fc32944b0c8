using LANBEREX.SmartClient.BusinessCore.Properties;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class TaskListView
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskListView));
            this.tasksGridControl = new DevExpress.XtraGrid.GridControl();
            this.matterTasksBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tasksGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.iconButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colMatter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.matterGridButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDueOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dueOnGridDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colRemindOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.remindOnGridDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaskStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.taskStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.taskStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colComplete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.completeCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.employeeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.assignedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.reminderCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.reminderDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.dueOnDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.tasksRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.listRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.saveBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.reloadBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.printBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.addTaskBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteTaskBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.colClient = new DevExpress.XtraGrid.Columns.GridColumn();
            this.clientButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterTasksBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterGridButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueOnGridDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueOnGridDateEdit.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.remindOnGridDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.remindOnGridDateEdit.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskStatusLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completeCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assignedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reminderCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reminderDateEdit.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reminderDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueOnDateEdit.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueOnDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Controls.Add(this.panelControl1);
            this.dataGridViewPanel.Controls.Add(this.groupControl1);
            this.dataGridViewPanel.Size = new System.Drawing.Size(628, 302);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.saveBarButton,
            this.addTaskBarButton,
            this.deleteTaskBarButton,
            this.reloadBarButton,
            this.printBarButton});
            this.contextualRibbonControl.MaxItemId = 11;
            this.contextualRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.tasksRibbonPage});
            this.contextualRibbonControl.SelectedPage = this.tasksRibbonPage;
            this.contextualRibbonControl.Size = new System.Drawing.Size(643, 115);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Size = new System.Drawing.Size(637, 311);
            // 
            // searchTabPage
            // 
            this.searchTabPage.Size = new System.Drawing.Size(628, 302);
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Size = new System.Drawing.Size(632, 165);
            // 
            // tasksGridControl
            // 
            this.tasksGridControl.DataSource = this.matterTasksBindingSource;
            this.tasksGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tasksGridControl.Location = new System.Drawing.Point(0, 0);
            this.tasksGridControl.MainView = this.tasksGridView;
            this.tasksGridControl.Name = "tasksGridControl";
            this.tasksGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.remindOnGridDateEdit,
            this.dueOnGridDateEdit,
            this.taskStatusLookUpEdit,
            this.matterGridButtonEdit,
            this.iconButtonEdit,
            this.completeCheckEdit,
            this.clientButtonEdit});
            this.tasksGridControl.ShowOnlyPredefinedDetails = true;
            this.tasksGridControl.Size = new System.Drawing.Size(628, 136);
            this.tasksGridControl.TabIndex = 0;
            this.tasksGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tasksGridView});
            // 
            // matterTasksBindingSource
            // 
            this.matterTasksBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedTask);
            this.matterTasksBindingSource.CurrentChanged += new System.EventHandler(this.matterTasksBindingSource_CurrentChanged);
            // 
            // tasksGridView
            // 
            this.tasksGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tasksGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.tasksGridView.Appearance.TopNewRow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.tasksGridView.Appearance.TopNewRow.Options.UseFont = true;
            this.tasksGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIcon,
            this.colClient,
            this.colMatter,
            this.colTitle,
            this.colDueOn,
            this.colRemindOn,
            this.colDescription,
            this.colTaskStatus,
            this.colComplete});
            this.tasksGridView.GridControl = this.tasksGridControl;
            this.tasksGridView.Name = "tasksGridView";
            this.tasksGridView.NewItemRowText = "Click here to add a new Task";
            this.tasksGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.tasksGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.tasksGridView.OptionsView.ShowGroupPanel = false;
            this.tasksGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDueOn, DevExpress.Data.ColumnSortOrder.Descending)});
            this.tasksGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.tasksGridView_RowUpdated);
            this.tasksGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.tasksGridView_ValidateRow);
            this.tasksGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.tasksGridView_RowStyle);
            // 
            // colIcon
            // 
            this.colIcon.ColumnEdit = this.iconButtonEdit;
            this.colIcon.MinWidth = 28;
            this.colIcon.Name = "colIcon";
            this.colIcon.OptionsColumn.AllowEdit = false;
            this.colIcon.OptionsColumn.AllowFocus = false;
            this.colIcon.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colIcon.OptionsColumn.AllowIncrementalSearch = false;
            this.colIcon.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colIcon.OptionsColumn.AllowMove = false;
            this.colIcon.OptionsColumn.AllowSize = false;
            this.colIcon.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colIcon.OptionsColumn.FixedWidth = true;
            this.colIcon.OptionsColumn.ReadOnly = true;
            this.colIcon.OptionsColumn.ShowCaption = false;
            this.colIcon.OptionsColumn.ShowInCustomizationForm = false;
            this.colIcon.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colIcon.Visible = true;
            this.colIcon.VisibleIndex = 0;
            this.colIcon.Width = 28;
            // 
            // iconButtonEdit
            // 
            this.iconButtonEdit.AutoHeight = false;
            this.iconButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, IconResources.WorkItemEntry_Itemised_16, null)});
            this.iconButtonEdit.Name = "iconButtonEdit";
            this.iconButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colMatter
            // 
            this.colMatter.Caption = "Matter";
            this.colMatter.ColumnEdit = this.matterGridButtonEdit;
            this.colMatter.FieldName = "Matter";
            this.colMatter.Name = "colMatter";
            this.colMatter.Visible = true;
            this.colMatter.VisibleIndex = 2;
            this.colMatter.Width = 99;
            // 
            // matterGridButtonEdit
            // 
            this.matterGridButtonEdit.AutoHeight = false;
            this.matterGridButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterGridButtonEdit.Name = "matterGridButtonEdit";
            // 
            // colTitle
            // 
            this.colTitle.Caption = "Title";
            this.colTitle.FieldName = "Title";
            this.colTitle.Name = "colTitle";
            this.colTitle.Visible = true;
            this.colTitle.VisibleIndex = 5;
            this.colTitle.Width = 142;
            // 
            // colDueOn
            // 
            this.colDueOn.Caption = "Due On";
            this.colDueOn.ColumnEdit = this.dueOnGridDateEdit;
            this.colDueOn.FieldName = "DueOn";
            this.colDueOn.Name = "colDueOn";
            this.colDueOn.OptionsColumn.FixedWidth = true;
            this.colDueOn.Visible = true;
            this.colDueOn.VisibleIndex = 4;
            this.colDueOn.Width = 79;
            // 
            // dueOnGridDateEdit
            // 
            this.dueOnGridDateEdit.AutoHeight = false;
            this.dueOnGridDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dueOnGridDateEdit.Name = "dueOnGridDateEdit";
            this.dueOnGridDateEdit.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dueOnGridDateEdit.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // colRemindOn
            // 
            this.colRemindOn.Caption = "Reminder";
            this.colRemindOn.ColumnEdit = this.remindOnGridDateEdit;
            this.colRemindOn.DisplayFormat.FormatString = "g";
            this.colRemindOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colRemindOn.FieldName = "RemindOn";
            this.colRemindOn.Name = "colRemindOn";
            this.colRemindOn.Width = 93;
            // 
            // remindOnGridDateEdit
            // 
            this.remindOnGridDateEdit.AutoHeight = false;
            this.remindOnGridDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.remindOnGridDateEdit.DisplayFormat.FormatString = "g";
            this.remindOnGridDateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.remindOnGridDateEdit.EditFormat.FormatString = "g";
            this.remindOnGridDateEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.remindOnGridDateEdit.Mask.EditMask = "g";
            this.remindOnGridDateEdit.Name = "remindOnGridDateEdit";
            this.remindOnGridDateEdit.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.remindOnGridDateEdit.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.remindOnGridDateEdit.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Width = 133;
            // 
            // colTaskStatus
            // 
            this.colTaskStatus.Caption = "Status";
            this.colTaskStatus.ColumnEdit = this.taskStatusLookUpEdit;
            this.colTaskStatus.FieldName = "TaskStatus";
            this.colTaskStatus.Name = "colTaskStatus";
            this.colTaskStatus.OptionsColumn.FixedWidth = true;
            this.colTaskStatus.Visible = true;
            this.colTaskStatus.VisibleIndex = 6;
            this.colTaskStatus.Width = 126;
            // 
            // taskStatusLookUpEdit
            // 
            this.taskStatusLookUpEdit.AutoHeight = false;
            this.taskStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.taskStatusLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, Resources.View_Control_Property, true, DevExpress.Utils.HorzAlignment.Near)});
            this.taskStatusLookUpEdit.DataSource = this.taskStatusBindingSource;
            this.taskStatusLookUpEdit.DisplayMember = "DisplayName";
            this.taskStatusLookUpEdit.Name = "taskStatusLookUpEdit";
            this.taskStatusLookUpEdit.NullText = "-";
            this.taskStatusLookUpEdit.ShowFooter = false;
            this.taskStatusLookUpEdit.ShowHeader = false;
            this.taskStatusLookUpEdit.ValueMember = "Value";
            // 
            // taskStatusBindingSource
            // 
            this.taskStatusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.TaskStatusTypeInfo);
            // 
            // colComplete
            // 
            this.colComplete.Caption = "Completed";
            this.colComplete.ColumnEdit = this.completeCheckEdit;
            this.colComplete.FieldName = "Completed";
            this.colComplete.MinWidth = 28;
            this.colComplete.Name = "colComplete";
            this.colComplete.OptionsColumn.FixedWidth = true;
            this.colComplete.OptionsColumn.ShowCaption = false;
            this.colComplete.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colComplete.Visible = true;
            this.colComplete.VisibleIndex = 1;
            this.colComplete.Width = 28;
            // 
            // completeCheckEdit
            // 
            this.completeCheckEdit.AutoHeight = false;
            this.completeCheckEdit.Name = "completeCheckEdit";
            this.completeCheckEdit.CheckedChanged += new System.EventHandler(this.completeCheckEdit_CheckedChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.employeeLookUpEdit);
            this.groupControl1.Controls.Add(this.matterButtonEdit);
            this.groupControl1.Controls.Add(this.assignedCheckEdit);
            this.groupControl1.Controls.Add(this.reminderCheckEdit);
            this.groupControl1.Controls.Add(this.memoEdit1);
            this.groupControl1.Controls.Add(this.reminderDateEdit);
            this.groupControl1.Controls.Add(this.dueOnDateEdit);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.textEdit2);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl1.Location = new System.Drawing.Point(0, 139);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(628, 163);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "Task Details";
            // 
            // employeeLookUpEdit
            // 
            this.employeeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.matterTasksBindingSource, "Employee", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.employeeLookUpEdit.Location = new System.Drawing.Point(124, 106);
            this.employeeLookUpEdit.Name = "employeeLookUpEdit";
            this.employeeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.employeeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "FullName", 49, DevExpress.Utils.FormatType.None, Resources.View_Control_Property, true, DevExpress.Utils.HorzAlignment.Near)});
            this.employeeLookUpEdit.Properties.DataSource = this.employeeBindingSource;
            this.employeeLookUpEdit.Properties.DisplayMember = "FullName";
            this.employeeLookUpEdit.Properties.NullText = "- Unassigned -";
            this.employeeLookUpEdit.Properties.ShowFooter = false;
            this.employeeLookUpEdit.Properties.ShowHeader = false;
            this.employeeLookUpEdit.Size = new System.Drawing.Size(150, 20);
            this.employeeLookUpEdit.TabIndex = 7;
            // 
            // employeeBindingSource
            // 
            this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.matterTasksBindingSource, "Matter", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.matterButtonEdit.Location = new System.Drawing.Point(104, 54);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(170, 20);
            this.matterButtonEdit.TabIndex = 6;
            // 
            // assignedCheckEdit
            // 
            this.assignedCheckEdit.Location = new System.Drawing.Point(102, 106);
            this.assignedCheckEdit.Name = "assignedCheckEdit";
            this.assignedCheckEdit.Properties.Caption = Resources.View_Control_Property;
            this.assignedCheckEdit.Size = new System.Drawing.Size(19, 19);
            this.assignedCheckEdit.TabIndex = 5;
            this.assignedCheckEdit.CheckedChanged += new System.EventHandler(this.assignedCheckEdit_CheckedChanged);
            // 
            // reminderCheckEdit
            // 
            this.reminderCheckEdit.Location = new System.Drawing.Point(102, 132);
            this.reminderCheckEdit.Name = "reminderCheckEdit";
            this.reminderCheckEdit.Properties.Caption = Resources.View_Control_Property;
            this.reminderCheckEdit.Size = new System.Drawing.Size(19, 19);
            this.reminderCheckEdit.TabIndex = 5;
            this.reminderCheckEdit.CheckedChanged += new System.EventHandler(this.reminderCheckEdit_CheckedChanged);
            // 
            // memoEdit1
            // 
            this.memoEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.matterTasksBindingSource, "Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.memoEdit1.Location = new System.Drawing.Point(358, 54);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(249, 100);
            this.memoEdit1.TabIndex = 3;
            // 
            // reminderDateEdit
            // 
            this.reminderDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.matterTasksBindingSource, "RemindOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.reminderDateEdit.EditValue = null;
            this.reminderDateEdit.Location = new System.Drawing.Point(124, 132);
            this.reminderDateEdit.Name = "reminderDateEdit";
            this.reminderDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reminderDateEdit.Properties.DisplayFormat.FormatString = "g";
            this.reminderDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.reminderDateEdit.Properties.EditFormat.FormatString = "g";
            this.reminderDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.reminderDateEdit.Properties.Mask.EditMask = "g";
            this.reminderDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.reminderDateEdit.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.reminderDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.reminderDateEdit.Size = new System.Drawing.Size(150, 20);
            this.reminderDateEdit.TabIndex = 2;
            // 
            // dueOnDateEdit
            // 
            this.dueOnDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.matterTasksBindingSource, "DueOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dueOnDateEdit.EditValue = null;
            this.dueOnDateEdit.Location = new System.Drawing.Point(104, 80);
            this.dueOnDateEdit.Name = "dueOnDateEdit";
            this.dueOnDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dueOnDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dueOnDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dueOnDateEdit.Size = new System.Drawing.Size(170, 20);
            this.dueOnDateEdit.TabIndex = 2;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(17, 31);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(24, 13);
            this.labelControl3.TabIndex = 1;
            this.labelControl3.Text = "Title:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(295, 57);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(57, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Description:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(17, 109);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(60, 13);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "Assigned to:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(17, 135);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(49, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "Reminder:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(17, 57);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(36, 13);
            this.labelControl5.TabIndex = 1;
            this.labelControl5.Text = "Matter:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 83);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Due On:";
            // 
            // textEdit2
            // 
            this.textEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.matterTasksBindingSource, "Title", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit2.Location = new System.Drawing.Point(104, 28);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Size = new System.Drawing.Size(502, 20);
            this.textEdit2.TabIndex = 0;
            // 
            // tasksRibbonPage
            // 
            this.tasksRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.listRibbonPageGroup,
            this.ribbonPageGroup1});
            this.tasksRibbonPage.Name = "tasksRibbonPage";
            this.tasksRibbonPage.Text = "Tasks";
            // 
            // listRibbonPageGroup
            // 
            this.listRibbonPageGroup.ItemLinks.Add(this.saveBarButton);
            this.listRibbonPageGroup.ItemLinks.Add(this.reloadBarButton);
            this.listRibbonPageGroup.ItemLinks.Add(this.printBarButton);
            this.listRibbonPageGroup.Name = "listRibbonPageGroup";
            this.listRibbonPageGroup.ShowCaptionButton = false;
            this.listRibbonPageGroup.Tag = 0;
            this.listRibbonPageGroup.Text = "Task List";
            // 
            // saveBarButton
            // 
            this.saveBarButton.Caption = "Save All Tasks";
            this.saveBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("saveBarButton.Glyph")));
            this.saveBarButton.Id = 5;
            this.saveBarButton.Name = "saveBarButton";
            this.saveBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.saveBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButton_ItemClick);
            // 
            // reloadBarButton
            // 
            this.reloadBarButton.Caption = "Reload Tasks";
            this.reloadBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("reloadBarButton.Glyph")));
            this.reloadBarButton.Id = 9;
            this.reloadBarButton.Name = "reloadBarButton";
            this.reloadBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.reloadBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadBarButton_ItemClick);
            // 
            // printBarButton
            // 
            this.printBarButton.Caption = "Print Tasks";
            this.printBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("printBarButton.Glyph")));
            this.printBarButton.Id = 10;
            this.printBarButton.Name = "printBarButton";
            this.printBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.printBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printBarButton_ItemClick);
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.addTaskBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.deleteTaskBarButton);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Tag = 1;
            this.ribbonPageGroup1.Text = "Task";
            // 
            // addTaskBarButton
            // 
            this.addTaskBarButton.Caption = "Add Task";
            this.addTaskBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("addTaskBarButton.Glyph")));
            this.addTaskBarButton.Id = 7;
            this.addTaskBarButton.Name = "addTaskBarButton";
            this.addTaskBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.addTaskBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addTaskBarButton_ItemClick);
            // 
            // deleteTaskBarButton
            // 
            this.deleteTaskBarButton.Caption = "Delete Task";
            this.deleteTaskBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("deleteTaskBarButton.Glyph")));
            this.deleteTaskBarButton.Id = 8;
            this.deleteTaskBarButton.Name = "deleteTaskBarButton";
            this.deleteTaskBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.deleteTaskBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteTaskBarButton_ItemClick);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.tasksGridControl);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.panelControl1.Size = new System.Drawing.Size(628, 139);
            this.panelControl1.TabIndex = 2;
            // 
            // colClient
            // 
            this.colClient.Caption = "Client";
            this.colClient.ColumnEdit = this.clientButtonEdit;
            this.colClient.FieldName = "Client";
            this.colClient.Name = "colClient";
            this.colClient.Visible = true;
            this.colClient.VisibleIndex = 3;
            this.colClient.Width = 105;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.AutoHeight = false;
            this.clientButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Name = "clientButtonEdit";
            // 
            // TaskListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.MinimumSize = new System.Drawing.Size(575, 359);
            this.Name = "TaskListView";
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(643, 496);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            this.searchTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterTasksBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterGridButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueOnGridDateEdit.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueOnGridDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.remindOnGridDateEdit.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.remindOnGridDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskStatusLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completeCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assignedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reminderCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reminderDateEdit.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reminderDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueOnDateEdit.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueOnDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl tasksGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView tasksGridView;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.BindingSource matterTasksBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colDueOn;
        private DevExpress.XtraGrid.Columns.GridColumn colRemindOn;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colTaskStatus;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit dueOnDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private System.Windows.Forms.BindingSource taskStatusBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.DateEdit reminderDateEdit;
        private DevExpress.XtraEditors.CheckEdit reminderCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit remindOnGridDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dueOnGridDateEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colMatter;
        private DevExpress.XtraBars.BarButtonItem saveBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPage tasksRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup listRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem addTaskBarButton;
        private DevExpress.XtraBars.BarButtonItem deleteTaskBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit taskStatusLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterGridButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit employeeLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.CheckEdit assignedCheckEdit;
        private System.Windows.Forms.BindingSource employeeBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colIcon;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit iconButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colComplete;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit completeCheckEdit;
        private DevExpress.XtraBars.BarButtonItem reloadBarButton;
        private DevExpress.XtraBars.BarButtonItem printBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colClient;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit clientButtonEdit;
    }
}
