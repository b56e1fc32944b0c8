/*
 * Lists the debtor notices found by its search bar, keeps a second list of chosen notices, and
 * drives a batch report over the chosen list. The presenter setter creates the search bar and
 * hands the base list view the search bar and both grid views, in multi-select mode. The base
 * class raises OnPerformSearch, whose results come back through UpdateSearchResults, while the
 * chosen list arrives through UpdateSelectedList. The batch side reads DistributableItems and
 * DistributionOptions, calls Process once per item, calls Preview for the first chosen notice, and
 * calls GetCriteria to serialize the current search.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The debtor notices task of the issue-statements screen: the notices the search bar's criteria
    /// find (grouped as the debtor notice settings say), the ones chosen (opened in the list), and
    /// the batch that previews, processes and distributes each chosen notice's statement.
    /// </summary>
    [SmartPart]
    public class DebtorNoticeView : ItemListView, IBatchReportTaskView
    {
        private DebtorNoticeViewPresenter _presenter;
        private DebtorNoticeSearchBarView searchView;
        /// <summary>
        /// Null until the first UpdateSelectedList. DistributableItems and Preview treat null as no
        /// selection.
        /// </summary>
        private ItemTrackingList<UIDebtorNotice> selectedNotices;
        private readonly GridControl noticeGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView noticeGridView = new GridView();
        private readonly GridControl selectedGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView selectedGridView = new GridView();

        public DebtorNoticeView()
        {
            noticeGridControl.MainView = noticeGridView;
            noticeGridView.GridControl = noticeGridControl;
            selectedGridControl.MainView = selectedGridView;
            selectedGridView.GridControl = selectedGridControl;
            dataGridViewPanel.Controls.Add(noticeGridControl);
            selectedTabPage.Controls.Add(selectedGridControl);
        }

        [CreateNew]
        public DebtorNoticeViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                searchView = _presenter.WorkItem.SmartParts.AddNew<DebtorNoticeSearchBarView>();
                SearchBar = searchView;
                ItemXtraGridView = noticeGridView;
                SelectionXtraGridView = selectedGridView;
                // Multi-select mode is what makes the base view keep the chosen list that
                // UpdateSelectedList later receives.
                ListViewMode = ListViewModes.SelectMultipleMode;
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
                _presenter.OnViewReady();
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // When the search comes without paging info, a PageInfo built from 0 and 200 is used
            // instead.
            _presenter.FindDebtorNotices((UIDebtorNoticeSearchCriteria)e.SearchCriteria, e.PageInfo ?? new PageInfo(0, 200));
        }

        public void UpdateSearchResults(ItemTrackingList<UIDebtorNotice> notices, IList<UIDebtorPlan> debtorPlans)
        {
            noticeGridControl.DataSource = notices;
            // The count shown is the number of rows in this result.
            SetResultCount(notices.Count);
        }

        public void UpdateSelectedList(ItemTrackingList<UIDebtorNotice> notices)
        {
            // Kept alongside the binding, so the batch members read the same list the selection
            // grid shows.
            selectedNotices = notices;
            selectionBindingSource.DataSource = notices;
            selectedGridControl.DataSource = selectionBindingSource;
        }

        public string ReportName
        {
            get { return _presenter.ReportName; }
        }

        public string ReportDisplayName
        {
            get { return "Debtor Notice"; }
        }

        public IEnumerable<IDistributableItem> DistributableItems
        {
            // Copied with ToList, so later changes to the selection do not alter a list already
            // handed to the batch.
            get { return selectedNotices == null ? Enumerable.Empty<IDistributableItem>() : selectedNotices.Cast<IDistributableItem>().ToList(); }
        }

        public IDictionary<string, object> DistributionOptions
        {
            // Both the key and the value are plain strings, not references to the constants whose
            // names they spell, so renaming those constants will not update them.
            get { return new Dictionary<string, object> { { "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.InvoiceStatement" } }; }
        }

        public void LoadCriteria(string criteria)
        {
        }

        /// <summary>The search bar's criteria as the service takes them, serialized for a scheduled run.</summary>
        public string GetCriteria()
        {
            // The cast assumes the search bar is the one the presenter setter created.
            return SerializationUtils.GetString(((UIDebtorNoticeSearchCriteria)searchView.SearchCriteria).GetServiceCriteria());
        }

        public void Process(IDistributableItem item)
        {
            _presenter.Process(item);
        }

        /// <summary>Shows the first chosen notice's statement without moving its invoices on.</summary>
        public void Preview()
        {
            var notice = selectedNotices == null ? null : selectedNotices.FirstOrDefault();
            // Only the first chosen notice is previewed; with none chosen, nothing happens.
            if (notice != null)
                _presenter.PrintingService.ShowPrintPreview("Debtor Notice", _presenter.Process(notice, true));
        }
    }
}
