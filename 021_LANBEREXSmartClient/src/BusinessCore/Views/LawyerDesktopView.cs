/*
 * Shows a task list filtered by date range, assigned employee and overdue/completed flags, next to
 * a month calendar that marks days with tasks and days with overdue tasks. The presenter is
 * injected before loading, and OnLoad registers the ribbon sites, hosts a TaskListView child,
 * notifies the presenter and then applies the default two-week filter. Calendar clicks, the ribbon
 * buttons and the employee lookup all write the shared filter fields and then call LoadTasks
 * followed by PopulateCalendarInfo. OnUpdateCalendar stores the TaskCalendarInfo that the day-cell
 * custom drawing reads.
 */
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraEditors.Calendar;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using Calendar = System.Globalization.Calendar;
using LANBEREX.SmartClient.BusinessCore.Properties;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public class LawyerDesktopView : BaseView, ILawyerDesktopView
    {
        private LawyerDesktopViewPresenter _presenter;
        private TaskListView taskListView;
        private TaskCalendarInfo calendarInfo;
        /// <summary>
        /// Filter state shared by every handler. Each filter change sets these fields and then
        /// hands them unchanged to TaskListView.LoadTasks.
        /// </summary>
        private DateTime? filterMinDate = null;
        private DateTime? filterMaxDate = null;
        /// <summary>
        /// Null means no employee filter, which the lookup shows as its null text.
        /// </summary>
        private long? filterEmployeeId = null;
        private bool filterIncludeOverdue = false;
        private bool filterHideCompleted = false;

        public LawyerDesktopView()
        {
            InitializeComponent();
            // Replaces the date set by the designer, so the calendar opens on the current month.
            monthCalendar.DateTime = DateTime.Today;
        }

        /// <summary>
        /// The injection container creates the presenter and assigns it here. The setter also sets
        /// the presenter's View back-reference, and OnLoad depends on both having happened.
        /// </summary>
        [CreateNew]
        public LawyerDesktopViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // This is overwritten almost immediately, because LoadActiveTasks(null) at the end of
            // OnLoad sets the filter to null.
            filterEmployeeId = _presenter.Identity.Employee.EmployeeID;

            // Exposes this page's group collection as an extension site and places the page in the
            // contextual main menu, so other parts can add ribbon groups.
            _presenter.WorkItem.UIExtensionSites.RegisterSite("TaskListNavigatorPageGroups", new RibbonPageGroupCollectionUIAdapter(tasksRibbonPage.Groups));
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(tasksRibbonPage);

            // The child view is created through the WorkItem's SmartParts. The placeholder panel
            // is cleared and the child is docked to fill it before it is switched to context mode.
            taskListView = _presenter.WorkItem.SmartParts.AddNew<TaskListView>();
            taskListViewPanel.Controls.Clear();
            taskListView.Dock = DockStyle.Fill;
            taskListViewPanel.Controls.Add(taskListView);
            taskListView.SetContextMode();

            // The presenter is notified before the first task load runs.
            _presenter.OnViewReady();

            LoadActiveTasks(null);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Passes the same CancelEventArgs to the child view so that it can take part in
            // cancelling the close.
            taskListView.OnClosingInternal(e);
        }

        #region ILawyerDesktopView Members

        void ILawyerDesktopView.OnUpdateCalendar(TaskCalendarInfo calendarInfo)
        {
            // Refresh repaints the cells, which makes CustomDrawDayNumberCell read the new data.
            this.calendarInfo = calendarInfo;
            monthCalendar.Refresh();
        }

        void ILawyerDesktopView.OnUpdateLookUp(IList<FormattedEmployee> employees)
        {
            employeeBindingSource.DataSource = employees;
        }

        #endregion

        #region Event Handlers

        private void monthCalendar_EditDateModified(object sender, EventArgs e)
        {
        }

        private void assignedToBarEdit_EditValueChanged(object sender, EventArgs e)
        {
            // The "as long?" cast gives null when nothing is selected, which clears the employee
            // filter. LoadActiveTasks also reaches this handler indirectly by setting EditValue.
            filterEmployeeId = assignedToBarEdit.EditValue as long?;

            LoadTasks();
            PopulateCalendarInfo();
        }

        private void monthCalendar_MouseUp(object sender, MouseEventArgs e)
        {
            CalendarHitInfo hitInfo = monthCalendar.GetHitInfo(e);
            // Only clicks on a date cell apply a filter; clicks on headers or arrows are ignored.
            // An explicit range clears the overdue and hide-completed flags, so every task in the
            // selected range is shown.
            if (hitInfo.HitDate != DateTime.MinValue && hitInfo.InfoType == CalendarHitInfoType.CalendarCell)
            {
                filterMinDate = monthCalendar.SelectionStart;
                filterMaxDate = monthCalendar.SelectionEnd;
                filterIncludeOverdue = false;
                filterHideCompleted = false;

                LoadTasks();
                PopulateCalendarInfo();
            }
        }

        private void myOutstandingTasksBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            LoadActiveTasks(_presenter.Identity.Employee.EmployeeID);
        }

        private void allOutstandingTasksBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            LoadActiveTasks(null);
        }

        private void monthCalendar_CustomDrawDayNumberCell(object sender, CustomDrawDayNumberCellEventArgs e)
        {
            // Days without data fall back to the default drawing.
            if (calendarInfo == null || !calendarInfo.HasDayInfo(e.Date))
            {
                e.Handled = false;
                return;
            }

            TaskCalendarDayInfo dayInfo = calendarInfo.GetDayInfo(e.Date);

            // Days with entries are bold. Overdue days are pink when selected and dark red when
            // not, so they stay readable against the selection highlight.
            e.Style.Font = new Font(e.Style.Font, dayInfo.HasEntries ? FontStyle.Bold : FontStyle.Regular);
            if (e.Selected)
            {
                e.Style.ForeColor = dayInfo.HasOverdueTasks ? Color.Pink : Color.White;
            }
            else
            {
                e.Style.ForeColor = dayInfo.HasOverdueTasks ? Color.DarkRed : Color.Black;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// diff is the number of days since the culture's first day of the week; the +7 keeps it
        /// non-negative. For example, on a Wednesday (3) with Monday (1) as first day, diff =
        /// (3-1+7)%7 = 2. On a Sunday (0) with Monday first, diff = 6. The range runs from that
        /// week start plus 14 days, includes overdue tasks and hides completed ones.
        /// </summary>
        private void LoadActiveTasks(long? employeeId)
        {
            DateTime now = DateTime.Today;
            int diff = ((int)now.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
            filterMinDate = now.AddDays(-diff);
            filterMaxDate = filterMinDate.Value.AddDays(14);
            filterIncludeOverdue = true;
            filterHideCompleted = true;
            monthCalendar.Selection.Clear();
            // TotalDays is 14, so i runs from 0 to 13 and the selection covers the two weeks
            // without filterMaxDate itself.
            for (int i = 0; i < (filterMaxDate.Value - filterMinDate.Value).TotalDays; ++i)
            {
                monthCalendar.Selection.Add(filterMinDate.Value.AddDays(i));
            }

            filterEmployeeId = employeeId;
            // If the value differs, setting it raises EditValueChanged, and that handler does the
            // reload. Only an unchanged value reloads here, so the reload never happens twice.
            if (assignedToBarEdit.EditValue as long? != employeeId)
            {
                assignedToBarEdit.EditValue = employeeId;
            }
            else
            {
                LoadTasks();
                PopulateCalendarInfo();
            }

        }

        private void LoadTasks()
        {
            taskListView.LoadTasks(filterMinDate, filterMaxDate, null, filterEmployeeId, filterIncludeOverdue, filterHideCompleted);
        }

        private void PopulateCalendarInfo()
        {
            // The range starts at the first day of the month before the displayed date and ends at
            // the first of the displayed month. For example, a displayed date of 15 March gives 1
            // February to 1 March. A temporary draw handler then widens the range to every cell
            // painted during the synchronous Refresh, such as trailing days of April, and is
            // removed right after so that later repaints leave the range alone.
            DateTime startDate = monthCalendar.DateTime.AddMonths(-1);
            startDate = new DateTime(startDate.Year, startDate.Month, 1, 0, 0, 0, DateTimeKind.Local);
            DateTime endDate = startDate.AddMonths(1);
            CustomDrawDayNumberCellEventHandler drawEventHandler = delegate(object sender, CustomDrawDayNumberCellEventArgs e)
            {
                startDate = e.Date < startDate ? e.Date : startDate;
                endDate = e.Date > endDate ? e.Date : endDate;
            };
            monthCalendar.CustomDrawDayNumberCell += drawEventHandler;
            monthCalendar.Refresh();
            monthCalendar.CustomDrawDayNumberCell -= drawEventHandler;
            // Sends the widened range together with the current employee filter.
            _presenter.PopulateCalendarInfo(startDate, endDate, filterEmployeeId);
        }

        #endregion

        #region Component Designerts

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components, such as the dock manager and the
            // binding source.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LawyerDesktopView));
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.monthCalendar = new DevExpress.XtraScheduler.DateNavigator();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.assignedToBarEdit = new DevExpress.XtraBars.BarEditItem();
            this.employeeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.myOutstandingTasksBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.allOutstandingTasksBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.tasksRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.employeeGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.taskListViewPanel = new System.Windows.Forms.Panel();
            this.calendarPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.monthCalendar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGridLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockManager
            // 
            this.dockManager.Form = this;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel1});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel1.ID = new System.Guid("1f2caacb-4812-4c0d-aec6-5ebe42e280bc");
            this.dockPanel1.Location = new System.Drawing.Point(0, 95);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Options.AllowDockBottom = false;
            this.dockPanel1.Options.AllowDockFill = false;
            this.dockPanel1.Options.AllowDockTop = false;
            this.dockPanel1.Options.FloatOnDblClick = false;
            this.dockPanel1.Options.ShowCloseButton = false;
            this.dockPanel1.Size = new System.Drawing.Size(213, 499);
            this.dockPanel1.Text = "Tasks Explorer";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.monthCalendar);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Padding = new System.Windows.Forms.Padding(3);
            this.dockPanel1_Container.Size = new System.Drawing.Size(207, 471);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // monthCalendar
            // 
            this.monthCalendar.AppearanceCalendar.Font = new System.Drawing.Font("Tahoma", 10F);
            this.monthCalendar.AppearanceCalendar.Options.UseFont = true;
            this.monthCalendar.BoldAppointmentDates = false;
            this.monthCalendar.CellPadding = new System.Windows.Forms.Padding(2);
            this.monthCalendar.DateTime = new System.DateTime(2008, 2, 7, 0, 0, 0, 0);
            this.monthCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monthCalendar.HighlightHolidays = false;
            this.monthCalendar.Location = new System.Drawing.Point(3, 3);
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.ShowWeekNumbers = false;
            this.monthCalendar.Size = new System.Drawing.Size(201, 465);
            this.monthCalendar.TabIndex = 22;
            this.monthCalendar.View = DevExpress.XtraEditors.Controls.DateEditCalendarViewType.MonthInfo;
            this.monthCalendar.CustomDrawDayNumberCell += new DevExpress.XtraEditors.Calendar.CustomDrawDayNumberCellEventHandler(this.monthCalendar_CustomDrawDayNumberCell);
            this.monthCalendar.EditDateModified += new System.EventHandler(this.monthCalendar_EditDateModified);
            this.monthCalendar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.monthCalendar_MouseUp);
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonKeyTip = Resources.View_Control_Property;
            this.ribbonControl1.ApplicationIcon = null;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.assignedToBarEdit,
            this.myOutstandingTasksBarButton,
            this.allOutstandingTasksBarButton});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 9;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.tasksRibbonPage});
            this.ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.employeeGridLookUpEdit,
            this.employeeLookUpEdit});
            this.ribbonControl1.SelectedPage = this.tasksRibbonPage;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(762, 95);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // assignedToBarEdit
            // 
            this.assignedToBarEdit.Edit = this.employeeLookUpEdit;
            this.assignedToBarEdit.Glyph = ((System.Drawing.Image)(resources.GetObject("assignedToBarEdit.Glyph")));
            this.assignedToBarEdit.Id = 6;
            this.assignedToBarEdit.Name = "assignedToBarEdit";
            this.assignedToBarEdit.Width = 125;
            this.assignedToBarEdit.EditValueChanged += new System.EventHandler(this.assignedToBarEdit_EditValueChanged);
            // 
            // employeeLookUpEdit
            // 
            this.employeeLookUpEdit.AutoHeight = false;
            this.employeeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.employeeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ShortName", "ShortName", 72, DevExpress.Utils.FormatType.None, Resources.View_Control_Property, true, DevExpress.Utils.HorzAlignment.Near)});
            this.employeeLookUpEdit.DataSource = this.employeeBindingSource;
            this.employeeLookUpEdit.DisplayMember = "ShortName";
            this.employeeLookUpEdit.Name = "employeeLookUpEdit";
            this.employeeLookUpEdit.NullText = "[All Employee]";
            this.employeeLookUpEdit.ShowFooter = false;
            this.employeeLookUpEdit.ShowHeader = false;
            this.employeeLookUpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.employeeLookUpEdit.ValueMember = "EmployeeID";
            // 
            // employeeBindingSource
            // 
            this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // myOutstandingTasksBarButton
            // 
            this.myOutstandingTasksBarButton.AllowAllUp = true;
            this.myOutstandingTasksBarButton.Caption = "My Current Active Tasks";
            this.myOutstandingTasksBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("myOutstandingTasksBarButton.Glyph")));
            this.myOutstandingTasksBarButton.GroupIndex = 1;
            this.myOutstandingTasksBarButton.Id = 7;
            this.myOutstandingTasksBarButton.Name = "myOutstandingTasksBarButton";
            this.myOutstandingTasksBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.myOutstandingTasksBarButton_ItemClick);
            // 
            // allOutstandingTasksBarButton
            // 
            this.allOutstandingTasksBarButton.AllowAllUp = true;
            this.allOutstandingTasksBarButton.Caption = "All Current Active Tasks";
            this.allOutstandingTasksBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("allOutstandingTasksBarButton.Glyph")));
            this.allOutstandingTasksBarButton.GroupIndex = 1;
            this.allOutstandingTasksBarButton.Id = 8;
            this.allOutstandingTasksBarButton.Name = "allOutstandingTasksBarButton";
            this.allOutstandingTasksBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.allOutstandingTasksBarButton_ItemClick);
            // 
            // tasksRibbonPage
            // 
            this.tasksRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.tasksRibbonPage.KeyTip = Resources.View_Control_Property;
            this.tasksRibbonPage.Name = "tasksRibbonPage";
            this.tasksRibbonPage.Text = "Tasks";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.myOutstandingTasksBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.allOutstandingTasksBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.assignedToBarEdit);
            this.ribbonPageGroup1.KeyTip = Resources.View_Control_Property;
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = "Filters";
            // 
            // employeeGridLookUpEdit
            // 
            this.employeeGridLookUpEdit.AutoHeight = false;
            this.employeeGridLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.employeeGridLookUpEdit.Name = "employeeGridLookUpEdit";
            this.employeeGridLookUpEdit.View = this.repositoryItemGridLookUpEdit1View;
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.taskListViewPanel);
            this.panel1.Controls.Add(this.calendarPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(213, 95);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(549, 499);
            this.panel1.TabIndex = 2;
            // 
            // taskListViewPanel
            // 
            this.taskListViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskListViewPanel.Location = new System.Drawing.Point(0, 0);
            this.taskListViewPanel.Name = "taskListViewPanel";
            this.taskListViewPanel.Size = new System.Drawing.Size(549, 499);
            this.taskListViewPanel.TabIndex = 22;
            // 
            // calendarPanel
            // 
            this.calendarPanel.AutoSize = true;
            this.calendarPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.calendarPanel.Location = new System.Drawing.Point(16, 2);
            this.calendarPanel.Name = "calendarPanel";
            this.calendarPanel.Size = new System.Drawing.Size(0, 0);
            this.calendarPanel.TabIndex = 20;
            // 
            // LawyerDesktopView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "LawyerDesktopView";
            this.Size = new System.Drawing.Size(762, 594);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.monthCalendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGridLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
    }

        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        /// <summary>
        /// The calendar selection is read as the filter by the MouseUp handler and written by
        /// LoadActiveTasks.
        /// </summary>
        private DevExpress.XtraScheduler.DateNavigator monthCalendar;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage tasksRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit employeeGridLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel taskListViewPanel;
        private System.Windows.Forms.Panel calendarPanel;
        private System.Windows.Forms.BindingSource employeeBindingSource;
        /// <summary>
        /// The lookup's value member is EmployeeID, so EditValue holds an ID, or null for all
        /// employees.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem assignedToBarEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit employeeLookUpEdit;
        private DevExpress.XtraBars.BarButtonItem myOutstandingTasksBarButton;
        private DevExpress.XtraBars.BarButtonItem allOutstandingTasksBarButton;

        #endregion

    }
}
