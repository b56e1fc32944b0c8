/*
 * Lists approval tasks in a multi-select grid and lets the user approve, reject, open or see the
 * history of the selected tasks. Searches go through the presenter, which pushes results back via
 * OnUpdateData into the item binding source. The last criteria and page are kept in fields so each
 * approve or reject can reload the same results. OnApplySettings supplies the config that OnLoad
 * uses to restore the grid layout, and OnSaveSettings writes that layout back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView


{
    public partial class ApprovalListView : ItemListView, IApprovalListView, IRibbonTabPageView
    {
        private ApprovalListViewPresenter _presenter;
        private ApprovalFilterView _searchBar;
        private ApprovalSearchCriteria _criteria;
        private PageInfo _pageInfo;
        private ApprovalListViewConfig config;

        public ApprovalListView()
        {
            InitializeComponent();
            this.ItemXtraGridView = approvalTasksGridView;
        }

        /// <summary>
        /// The ObjectBuilder CreateNew attribute injects a fresh presenter; the setter links it
        /// back to this view and adds the filter bar from the presenter's work item.
        /// </summary>
        [CreateNew]
        public ApprovalListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                this.SearchBar = _searchBar = _presenter.WorkItem.SmartParts.AddNew<ApprovalFilterView>();
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(tabRibbonPage);
            statusBindingSource.DataSource = EnumUtils.ToBindingList<ApprovalStatus, ApprovalStatusInfo>();
            // config is read here, so OnApplySettings must have assigned it first. A stored layout
            // that fails to restore is ignored, leaving the designer's column layout.
            if (config.TaskViewLayout!=null)
            {
                try
                {
                    approvalTasksGridView.RestoreLayoutFromStream(new MemoryStream(config.TaskViewLayout));
                }
                catch
                {
                    
                }
            }
            LoadDefaultData();
        }

        public void LoadDefaultData()
        {
            // The initial load shows only Pending tasks; these fields are reused by the reload
            // after each approve or reject.
            _criteria = new ApprovalSearchCriteria
            {
                ApprovalStatuses = new List<ApprovalStatus> { ApprovalStatus.Pending }
            };
            _pageInfo = new PageInfo(0, 200);
            _presenter.LoadData(_criteria, _pageInfo);
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // The cast throws if the search bar supplies criteria of another type.
            _criteria = (ApprovalSearchCriteria)e.SearchCriteria;
            _pageInfo = e.PageInfo;
            _presenter.LoadData(_criteria, _pageInfo);
        }

        public void OnUpdateData(IPagedList<UIApprovalTask> tasks)
        {
            // An empty page clears the data source instead of binding an empty list.
            itemBindingSource.DataSource = tasks.Count == 0 ? null : tasks;
            SetPageInfo(tasks);
        }

        public BarCheckItem TabBarItem => null;

        public void OnPageActivate()
        {
            // Paired with OnPageDeactivate, so the ribbon group is present only while this page is
            // active.
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(approvalRibbonPageGroup);
        }

        public void OnPageDeactivate()
        {
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(approvalRibbonPageGroup);
        }

        public void OnPageLoad()
        {
            
        }

        private async void ApproveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Both buttons stay disabled while the await runs; the finally block recomputes
                // them from the selection, even when the call throws.
                approveBarButtonItem.Enabled = false;
                rejectBarButtonItem.Enabled = false;
                await _presenter.Approve(GetSelected());
                await _presenter.LoadData(_criteria, _pageInfo);
            }
            finally 
            {
                RenderSelection();
            }
        }

        private async void RejectBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                approveBarButtonItem.Enabled = false;
                rejectBarButtonItem.Enabled = false;
                UIApprovalTask[] selected = GetSelected();
                // Returning here still runs the finally block, so the buttons are re-enabled from
                // the selection.
                if (selected == null || selected.Length == 0)
                    return;

                var target = new RejectApprovableTarget();
                target.ApprovalTaskIDs = selected.Select(task => task.ApprovalTaskID).ToArray();

                // The reject is run as a catalog action with the selected task IDs, and the grid
                // is then reloaded with the stored criteria.
                _presenter.ActionCatalog.Execute("O:Accounting.RejectApprovable", WorkItem,
                    this, target);
                await _presenter.LoadData(_criteria, _pageInfo);
            }
            finally
            {
                RenderSelection();
            }
        }

        private void ViewBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            UIApprovalTask selectedTask = GetSelected().FirstOrDefault();
            if (selectedTask == null)
                return;

            _presenter.ViewApprovalTask(selectedTask);
        }

        private void HistoryBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            UIApprovalTask[] selected = GetSelected();
            // History needs exactly one task; its ApprovalJobID, not the task ID, is passed to the
            // action.
            if (selected.Length!=1)
                return;
            _presenter.ActionCatalog.Execute("O:Accounting.ShowApprovalHistory",
                WorkItem, this, selected.First().ApprovalJobID);
        }

        private UIApprovalTask[] GetSelected()
        {

            // Each selected row handle is mapped to its bound task object; the result is empty,
            // not null, when nothing is selected.
            return approvalTasksGridView.GetSelectedRows().Select(handle =>
                (UIApprovalTask)approvalTasksGridView.GetRow(handle))
                .ToArray();
        }

        private void itemBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
        }

        private void RenderSelection()
        {
            UIApprovalTask[] selected = GetSelected();
            // Approve and reject need a non-empty selection in which every task is Pending, e.g.
            // two Pending plus one non-Pending row disables both.
            approveBarButtonItem.Enabled = selected.Length != 0
                                           && selected.All(t => t.Status == (short)ApprovalStatus.Pending);
            rejectBarButtonItem.Enabled = selected.Length != 0
                                          && selected.All(t => t.Status == (short)ApprovalStatus.Pending);
            // Open Item and History apply to a single task only.
            viewBarButtonItem.Enabled = selected.Length == 1;
            historyBarButtonItem.Enabled = selected.Length == 1;
        }

        private void approvalTasksGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RenderSelection();
        }

        protected override void OnApplySettings()
        {
            config = GetViewConfig<ApprovalListViewConfig>();
            if (config ==null)
            {
                // Without saved settings a new config is used, so OnLoad finds no layout bytes and
                // keeps the default grid layout.
                config = new ApprovalListViewConfig();
            }
        }

        protected override void OnSaveSettings()
        {
            // The grid layout is serialized to bytes and stored in the config, which OnLoad later
            // restores.
            MemoryStream ms = new MemoryStream();
            approvalTasksGridView.SaveLayoutToStream(ms);
            config.TaskViewLayout = ms.ToArray();
            SaveViewConfig(config);
        }
    }
}
