/*
 * Shows scheduled jobs in a read-only DevExpress grid and keeps the list current by polling every
 * five seconds. OnLoad sets the first page and empty criteria, and a search replaces both.
 * ReloadData stops the timer and asks the presenter to load jobs. Results come back through
 * IScheduledJobsView.OnUpdateData, which binds them, keeps the scroll position and restarts the
 * timer. Ribbon buttons pass the selected jobs to the presenter and then reload, and a contextual
 * ribbon page is added to the main menu while it is shown.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.Infrastructure.Client.Properties;
using IxmeVex.Infrastructure.Interface.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace IxmeVex.Infrastructure.Client.Views
{
    [SmartPart]
    public class ScheduledJobsView : ItemListView, IScheduledJobsView
    {
        private ScheduledJobsViewPresenter _presenter;
        /// <summary>
        /// Page index and size for the next load; null until OnLoad runs, and ReloadData does
        /// nothing while it is null.
        /// </summary>
        private PageInfo currentPage;
        /// <summary>
        /// The last page of results, which is also the grid's binding source.
        /// </summary>
        private IPagedList<UIScheduledJob> pagedResults;
        private ScheduledJobCriteria currentCriteria;
        /// <summary>
        /// Stopped while a load is pending and started again only when results arrive, so polling
        /// waits for the previous load.
        /// </summary>
        private Timer timer;

        #region Initialize / Dispose
        public ScheduledJobsView()
        {
            InitializeComponent();

            ItemXtraGridView = this.jobsGridView;

            // Not started here; the first Start happens in OnUpdateData after the first load.
            timer = new Timer();
            timer.Interval = 5000;
            timer.Tick += (s, e1) => ReloadData();
        }

        /// <summary>
        /// Guards Dispose so a second call returns early and the timer is disposed once.
        /// </summary>
        private bool _disposed = false;

        protected override void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            _disposed = true;

            // Runs whether or not disposing is true, before the designer components are released.
            timer.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CompositeUI injects a new presenter through this setter. It sets the presenter's view to
        /// this one and adds a search bar to the presenter's WorkItem each time the setter runs.
        /// </summary>
        [CreateNew]
        public ScheduledJobsViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;

                // Create SearchBarView
                SearchBar = _presenter.WorkItem.SmartParts.AddNew<ScheduledJobsSearchBar>();
            }
        }

        // When page is loaded, I load the data
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Starts at page 0 with 200 rows and empty criteria; ReloadData needs both to be
            // non-null.
            currentPage = new PageInfo(0, 200);
            currentCriteria = new ScheduledJobCriteria();

            ReloadData();
        }
        #endregion

        #region Base methods override
        // Called when main menu show button is hit
        protected override void OnShowContextualMainMenu()
        {
            base.OnShowContextualMainMenu();

            // Insert the ribbon page in the Contextual Main Menu
            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualMainMenu"))
            {
                UIExtensionSite extSite = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];

                // Repeated show calls would otherwise insert the same ribbon page again.
                if (!extSite.Contains(scheduledJobsRibbonPage))
                    extSite.Add(scheduledJobsRibbonPage);
            }
        }

        // Called when main menu hide button is hit
        protected override void OnHideContextualMainMenu()
        {
            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualMainMenu"))
            {
                UIExtensionSite extSite = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];

                // Loops until every copy of the page is removed from the site.
                while (extSite.Contains(scheduledJobsRibbonPage))
                    extSite.Remove(scheduledJobsRibbonPage);
            }

            base.OnHideContextualMainMenu();
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // Direct cast, so criteria of any other type throws InvalidCastException.
            UIScheduledJobCriteria uiCriteria = (UIScheduledJobCriteria)e.SearchCriteria;

            currentPage = e.PageInfo;
            currentCriteria = uiCriteria.GetCriteria();

            ReloadData();
        }

        /// <summary>
        /// Rebinding scrolls the grid back to the top. For example, with row 40 at the top, the
        /// index is saved, the new rows are bound, and row 40 is set as the top again. BeginUpdate
        /// and EndUpdate hold repainting until both steps are done.
        /// </summary>
        void IScheduledJobsView.OnUpdateData(IPagedList<UIScheduledJob> pagedResults)
        {
            jobsGridView.BeginUpdate();

            // Save top row index. Updating data will cause grid to go to top row.
            int currentTopIndex = jobsGridView.TopRowIndex;

            itemBindingSource.DataSource = this.pagedResults = pagedResults;

            // Restore the top row index after updating is complete.
            jobsGridView.TopRowIndex = currentTopIndex;

            jobsGridView.EndUpdate();

            // Starts the five-second countdown to the next poll only after the results are bound.
            timer.Start();

            // Takes the page index and size from the returned results, so the next poll asks for
            // the page the results report.
            currentPage = new PageInfo(pagedResults.PageIndex, pagedResults.PageSize);
            SetPageInfo(currentPage, pagedResults.Count, pagedResults.TotalCount);
        }

        public void ReloadData()
        {
            // Returns early before OnLoad, and the timer is left as it is.
            if (currentPage == null || currentCriteria == null)
                return;

            // Stopping first stops ticks from starting more loads while this one is pending. If no
            // results ever arrive, polling stays stopped.
            timer.Stop();
            _presenter.LoadJobs(currentCriteria, currentPage);
        }

        protected override void OnItemDoubleClicked(SelectEventArgs e)
        {
            base.OnItemDoubleClicked(e);
        }

        protected override void OnItemOpen(SelectEventArgs e)
        {
            base.OnItemOpen(e);

            // If nothing is selected or the item isn't a job, it returns without reloading.
            UIScheduledJob job = e.SelectedItem as UIScheduledJob;
            if (job == null) return;

            // Edit the selected job
            _presenter.ModifyJob(job);

            ReloadData();
        }

        protected override void OnItemDelete()
        {
            base.OnItemDelete();

            UIScheduledJob[] jobArray = GetSelectedEntities().Cast<UIScheduledJob>().ToArray();

            // With an empty selection it returns without asking for confirmation or reloading.
            if (jobArray == null || jobArray.Length == 0)
                return;

            // The second button (No) is the default, so pressing Enter doesn't delete. The reload
            // below runs whether or not the user confirms.
            if (DialogResult.Yes == _presenter.MessageBoxService.Show(
                "Are you sure you want to delete the selected scheduled jobs?",
                "Scheduled Jobs",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button2))
            {
                _presenter.DeleteJobs(jobArray);
            }

            ReloadData();
        }

        #endregion

        #region Event handlers
        
        private void modifyJobBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // GetSelectedEntity may give null; OnItemOpen then returns without action.
            OnItemOpen(new SelectEventArgs(this.GetSelectedEntity()));
        }

        private void deleteJobBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnItemDelete();
            ReloadData();
        }

        private void runNowBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sends one RunNow call for each selected job, then reloads once for the whole batch.
            foreach (UIScheduledJob job in GetSelectedEntities().Cast<UIScheduledJob>().ToArray())
                _presenter.RunNow(job);

            ReloadData();
        }

        private void suspendBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // True asks the presenter to suspend the selected jobs.
            _presenter.SuspendResume(GetSelectedEntities().Cast<UIScheduledJob>().ToArray(), true);

            ReloadData();
        }

        private void resumeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // False asks the presenter to resume the selected jobs.
            _presenter.SuspendResume(GetSelectedEntities().Cast<UIScheduledJob>().ToArray(), false);

            ReloadData();
        }

        private void itemBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Sets which buttons are enabled from the current selection. For example, one
            // suspended and one active job enables both Resume and Suspend, and only suspended
            // jobs disables Suspend. An empty selection disables Run Now, Resume and Suspend;
            // Modify and Delete are not changed here.
            UIScheduledJob[] selectedJobs = GetSelectedEntities().Cast<UIScheduledJob>().ToArray();
            bool anySelected = selectedJobs.Length > 0;

            runNowBarButtonItem.Enabled = anySelected;
            resumeBarButtonItem.Enabled = anySelected && selectedJobs.Any(sj => sj.Suspended);
            suspendBarButtonItem.Enabled = anySelected && selectedJobs.Any(sj => sj.Suspended == false);
        }
        #endregion

        #region Component Designer generated code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The grid binds to itemBindingSource. Of its twenty columns only eight are set Visible,
        /// with indices 0 to 7; the others have only a field name.
        /// </summary>
        private DevExpress.XtraGrid.GridControl jobsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView jobsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colJobName;
        private DevExpress.XtraGrid.Columns.GridColumn colTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colRunAsUserID;
        private DevExpress.XtraGrid.Columns.GridColumn colLastRunOn;
        private DevExpress.XtraGrid.Columns.GridColumn colSucceeded;
        private DevExpress.XtraGrid.Columns.GridColumn colResultMessage;
        private DevExpress.XtraGrid.Columns.GridColumn colLastCompletedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colNextRunTime;
        private DevExpress.XtraGrid.Columns.GridColumn colStartAt;
        private DevExpress.XtraGrid.Columns.GridColumn colEndAt;
        private DevExpress.XtraGrid.Columns.GridColumn colRepeatCount;
        /// <summary>
        /// The ribbon buttons use Ids 6 to 10, which stay below the ribbon's MaxItemId of 11.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem deleteJobBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory ribbonPageCategory1;
        /// <summary>
        /// The page that the menu show and hide overrides add to and remove from the
        /// ContextualMainMenu site.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPage scheduledJobsRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup jobsRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem modifyJobBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem runNowBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem suspendBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup tasksRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem resumeBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colSuspended;
        private DevExpress.XtraGrid.Columns.GridColumn colExecutesOnUI;
        private DevExpress.XtraGrid.Columns.GridColumn colScheduledJobID;
        private DevExpress.XtraGrid.Columns.GridColumn colJobCategory;

        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            jobsGridControl = new DevExpress.XtraGrid.GridControl();
            jobsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colScheduledJobID = new DevExpress.XtraGrid.Columns.GridColumn();
            colJobCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            colJobName = new DevExpress.XtraGrid.Columns.GridColumn();
            colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            colRunAsUserID = new DevExpress.XtraGrid.Columns.GridColumn();
            colLastRunOn = new DevExpress.XtraGrid.Columns.GridColumn();
            colSucceeded = new DevExpress.XtraGrid.Columns.GridColumn();
            colResultMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            colLastCompletedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            colNextRunTime = new DevExpress.XtraGrid.Columns.GridColumn();
            colStartAt = new DevExpress.XtraGrid.Columns.GridColumn();
            colEndAt = new DevExpress.XtraGrid.Columns.GridColumn();
            colRepeatCount = new DevExpress.XtraGrid.Columns.GridColumn();
            colSuspended = new DevExpress.XtraGrid.Columns.GridColumn();
            colExecutesOnUI = new DevExpress.XtraGrid.Columns.GridColumn();
            ribbonPageCategory1 = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            scheduledJobsRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            jobsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            runNowBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            modifyJobBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            deleteJobBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            tasksRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            resumeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            suspendBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)itemBindingSource).BeginInit();
            dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)contextualRibbonControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)selectionBindingSource).BeginInit();
            entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)jobsGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)jobsGridView).BeginInit();
            SuspendLayout();
            // 
            // itemBindingSource
            // 
            itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UIScheduledJob);
            itemBindingSource.CurrentChanged += itemBindingSource_CurrentChanged;
            // 
            // dataGridViewPanel
            // 
            dataGridViewPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            dataGridViewPanel.Controls.Add(jobsGridControl);
            dataGridViewPanel.Dock = DockStyle.Fill;
            dataGridViewPanel.Size = new System.Drawing.Size(715, 258);
            // 
            // contextualRibbonControl
            // 
            contextualRibbonControl.ExpandCollapseItem.Id = 0;
            contextualRibbonControl.ExpandCollapseItem.Name = "";
            contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            deleteJobBarButtonItem,
            modifyJobBarButtonItem,
            runNowBarButtonItem,
            suspendBarButtonItem,
            resumeBarButtonItem});
            contextualRibbonControl.MaxItemId = 11;
            contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            ribbonPageCategory1});
            contextualRibbonControl.SelectedPage = scheduledJobsRibbonPage;
            contextualRibbonControl.Size = new System.Drawing.Size(721, 96);
            // 
            // entityListPanel
            // 
            entityListPanel.Location = new System.Drawing.Point(3, 122);
            entityListPanel.Size = new System.Drawing.Size(721, 270);
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.SelectedTabPage = searchTabPage;
            xtraTabControl1.Size = new System.Drawing.Size(721, 264);
            // 
            // searchTabPage
            // 
            searchTabPage.Size = new System.Drawing.Size(715, 258);
            searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            selectedTabPage.Size = new System.Drawing.Size(715, 258);
            // 
            // jobsGridControl
            // 
            jobsGridControl.DataSource = itemBindingSource;
            jobsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            jobsGridControl.Location = new System.Drawing.Point(0, 0);
            jobsGridControl.MainView = jobsGridView;
            jobsGridControl.MenuManager = contextualRibbonControl;
            jobsGridControl.Name = "jobsGridControl";
            jobsGridControl.ShowOnlyPredefinedDetails = true;
            jobsGridControl.Size = new System.Drawing.Size(715, 258);
            jobsGridControl.TabIndex = 0;
            jobsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            jobsGridView});
            // 
            // jobsGridView
            // 
            jobsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            jobsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            jobsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            colScheduledJobID,
            colJobCategory,
            colJobName,
            colTitle,
            colDescription,
            colCreatedOn,
            colCreatedBy,
            colLastUpdatedOn,
            colLastUpdatedBy,
            colRunAsUserID,
            colLastRunOn,
            colSucceeded,
            colResultMessage,
            colLastCompletedOn,
            colNextRunTime,
            colStartAt,
            colEndAt,
            colRepeatCount,
            colSuspended,
            colExecutesOnUI});
            jobsGridView.GridControl = jobsGridControl;
            jobsGridView.Name = "jobsGridView";
            jobsGridView.OptionsBehavior.Editable = false;
            jobsGridView.OptionsView.EnableAppearanceEvenRow = true;
            jobsGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colScheduledJobID
            // 
            colScheduledJobID.FieldName = "ScheduledJobID";
            colScheduledJobID.Name = "colScheduledJobID";
            // 
            // colJobCategory
            // 
            colJobCategory.FieldName = "JobCategory";
            colJobCategory.Name = "colJobCategory";
            // 
            // colJobName
            // 
            colJobName.Caption = "Job Type";
            colJobName.FieldName = "DisplayName";
            colJobName.Name = "colJobName";
            colJobName.Visible = true;
            colJobName.VisibleIndex = 0;
            colJobName.Width = 79;
            // 
            // colTitle
            // 
            colTitle.FieldName = "Title";
            colTitle.Name = "colTitle";
            colTitle.Visible = true;
            colTitle.VisibleIndex = 1;
            colTitle.Width = 79;
            // 
            // colDescription
            // 
            colDescription.FieldName = "Description";
            colDescription.Name = "colDescription";
            colDescription.Visible = true;
            colDescription.VisibleIndex = 2;
            colDescription.Width = 79;
            // 
            // colCreatedOn
            // 
            colCreatedOn.FieldName = "CreatedOn";
            colCreatedOn.Name = "colCreatedOn";
            // 
            // colCreatedBy
            // 
            colCreatedBy.FieldName = "CreatedBy";
            colCreatedBy.Name = "colCreatedBy";
            // 
            // colLastUpdatedOn
            // 
            colLastUpdatedOn.FieldName = "LastUpdatedOn";
            colLastUpdatedOn.Name = "colLastUpdatedOn";
            // 
            // colLastUpdatedBy
            // 
            colLastUpdatedBy.FieldName = "LastUpdatedBy";
            colLastUpdatedBy.Name = "colLastUpdatedBy";
            // 
            // colRunAsUserID
            // 
            colRunAsUserID.FieldName = "RunAsUserID";
            colRunAsUserID.Name = "colRunAsUserID";
            // 
            // colLastRunOn
            // 
            colLastRunOn.DisplayFormat.FormatString = "g";
            colLastRunOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            colLastRunOn.FieldName = "LastRunOn";
            colLastRunOn.Name = "colLastRunOn";
            colLastRunOn.OptionsColumn.FixedWidth = true;
            colLastRunOn.Visible = true;
            colLastRunOn.VisibleIndex = 5;
            colLastRunOn.Width = 120;
            // 
            // colSucceeded
            // 
            colSucceeded.FieldName = "Succeeded";
            colSucceeded.Name = "colSucceeded";
            colSucceeded.OptionsColumn.FixedWidth = true;
            colSucceeded.Visible = true;
            colSucceeded.VisibleIndex = 6;
            colSucceeded.Width = 60;
            // 
            // colResultMessage
            // 
            colResultMessage.FieldName = "ResultMessage";
            colResultMessage.Name = "colResultMessage";
            colResultMessage.Visible = true;
            colResultMessage.VisibleIndex = 7;
            colResultMessage.Width = 100;
            // 
            // colLastCompletedOn
            // 
            colLastCompletedOn.FieldName = "LastCompletedOn";
            colLastCompletedOn.Name = "colLastCompletedOn";
            // 
            // colNextRunTime
            // 
            colNextRunTime.DisplayFormat.FormatString = "g";
            colNextRunTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            colNextRunTime.FieldName = "NextRunTime";
            colNextRunTime.Name = "colNextRunTime";
            colNextRunTime.OptionsColumn.FixedWidth = true;
            colNextRunTime.Visible = true;
            colNextRunTime.VisibleIndex = 4;
            colNextRunTime.Width = 120;
            // 
            // colStartAt
            // 
            colStartAt.FieldName = "StartAt";
            colStartAt.Name = "colStartAt";
            // 
            // colEndAt
            // 
            colEndAt.FieldName = "EndAt";
            colEndAt.Name = "colEndAt";
            // 
            // colRepeatCount
            // 
            colRepeatCount.FieldName = "RepeatCount";
            colRepeatCount.Name = "colRepeatCount";
            // 
            // colSuspended
            // 
            colSuspended.FieldName = "Suspended";
            colSuspended.Name = "colSuspended";
            colSuspended.OptionsColumn.FixedWidth = true;
            colSuspended.Visible = true;
            colSuspended.VisibleIndex = 3;
            colSuspended.Width = 60;
            // 
            // colExecutesOnUI
            // 
            colExecutesOnUI.Caption = "Runs on UI";
            colExecutesOnUI.FieldName = "ExecutesOnUI";
            colExecutesOnUI.Name = "colExecutesOnUI";
            // 
            // ribbonPageCategory1
            // 
            ribbonPageCategory1.Color = System.Drawing.Color.Empty;
            ribbonPageCategory1.Name = "ribbonPageCategory1";
            ribbonPageCategory1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { scheduledJobsRibbonPage });
            ribbonPageCategory1.Text = "Scheduled Jobs";
            // 
            // scheduledJobsRibbonPage
            // 
            scheduledJobsRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            jobsRibbonPageGroup,
            tasksRibbonPageGroup});
            scheduledJobsRibbonPage.Name = "scheduledJobsRibbonPage";
            scheduledJobsRibbonPage.Text = "Scheduled Jobs";
            // 
            // jobsRibbonPageGroup
            // 
            jobsRibbonPageGroup.ItemLinks.Add(runNowBarButtonItem);
            jobsRibbonPageGroup.ItemLinks.Add(modifyJobBarButtonItem);
            jobsRibbonPageGroup.ItemLinks.Add(deleteJobBarButtonItem);
            jobsRibbonPageGroup.Name = "jobsRibbonPageGroup";
            jobsRibbonPageGroup.ShowCaptionButton = false;
            jobsRibbonPageGroup.Text = "Job";
            // 
            // runNowBarButtonItem
            // 
            runNowBarButtonItem.Caption = "Run Now";
            runNowBarButtonItem.Glyph = Resources.ScheduledJob_RunNow_16;
            runNowBarButtonItem.Id = 8;
            runNowBarButtonItem.LargeGlyph = Resources.ScheduledJob_RunNow_32;
            runNowBarButtonItem.Name = "runNowBarButtonItem";
            runNowBarButtonItem.ItemClick += runNowBarButtonItem_ItemClick;
            // 
            // modifyJobBarButtonItem
            // 
            modifyJobBarButtonItem.Caption = "Modify Job";
            modifyJobBarButtonItem.Glyph = Resources.ScheduleEdit_16;
            modifyJobBarButtonItem.Id = 7;
            modifyJobBarButtonItem.LargeGlyph = Resources.ScheduleEdit_32;
            modifyJobBarButtonItem.Name = "modifyJobBarButtonItem";
            modifyJobBarButtonItem.ItemClick += modifyJobBarButtonItem_ItemClick;
            // 
            // deleteJobBarButtonItem
            // 
            deleteJobBarButtonItem.Caption = "Delete Job";
            deleteJobBarButtonItem.Glyph = Resources.ScheduleDelete_16;
            deleteJobBarButtonItem.Id = 6;
            deleteJobBarButtonItem.LargeGlyph = Resources.ScheduleDelete_32;
            deleteJobBarButtonItem.Name = "deleteJobBarButtonItem";
            deleteJobBarButtonItem.ItemClick += deleteJobBarButtonItem_ItemClick;
            // 
            // tasksRibbonPageGroup
            // 
            tasksRibbonPageGroup.ItemLinks.Add(resumeBarButtonItem);
            tasksRibbonPageGroup.ItemLinks.Add(suspendBarButtonItem);
            tasksRibbonPageGroup.Name = "tasksRibbonPageGroup";
            tasksRibbonPageGroup.ShowCaptionButton = false;
            tasksRibbonPageGroup.Text = "Schedule";
            // 
            // resumeBarButtonItem
            // 
            resumeBarButtonItem.Caption = "Resume";
            resumeBarButtonItem.Glyph = Resources.ScheduledJob_Resume_16;
            resumeBarButtonItem.Id = 10;
            resumeBarButtonItem.LargeGlyph = Resources.ScheduledJob_Resume_32;
            resumeBarButtonItem.Name = "resumeBarButtonItem";
            resumeBarButtonItem.ItemClick += resumeBarButtonItem_ItemClick;
            // 
            // suspendBarButtonItem
            // 
            suspendBarButtonItem.Caption = "Suspend";
            suspendBarButtonItem.Glyph = Resources.ScheduledJob_Pause_16;
            suspendBarButtonItem.Id = 9;
            suspendBarButtonItem.LargeGlyph = Resources.ScheduledJob_Pause_32;
            suspendBarButtonItem.Name = "suspendBarButtonItem";
            suspendBarButtonItem.ItemClick += suspendBarButtonItem_ItemClick;
            // 
            // ScheduledJobsView
            // 

            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Name = "ScheduledJobsView";
            ((System.ComponentModel.ISupportInitialize)itemBindingSource).EndInit();
            dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)contextualRibbonControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)selectionBindingSource).EndInit();
            entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)jobsGridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)jobsGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
		}
		#endregion

    }
}
