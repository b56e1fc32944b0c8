/*
 * Shows a paged list of invoices in a DevExpress grid, either as a management list or as a
 * selector. Injecting the presenter wires the view to it, checks the user's invoicing permissions,
 * and creates the search bar and matter selector. OnLoad and OnViewModeChanged pick which grid is
 * shown and which saved layout is restored. The ListBy methods set the scope and the page, then
 * ask the presenter to search. Results arrive through IInvoiceListView.UpdateView, which binds
 * them at once and then fills in matter account summaries from a background task.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoMapper;
using LANBEREX.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Accounting.Library;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Humanizer;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class InvoiceListView : ItemListView, IInvoiceListView
    {
        #region Private Fields

        /// <summary>
        /// The client or matter the list is limited to. ListByClient and ListByMatter each clear
        /// the other, so at most one is set; while either is set, OnLoad skips the default layout
        /// and the default data load.
        /// </summary>
        private long? matterId, clientId;

		/// <summary>
		/// Only its Token is read, and it is passed to the background summary load in UpdateView.
		/// </summary>
		private System.Threading.CancellationTokenSource _tokenSource = new CancellationTokenSource();

		private FormattedMatter _contextMatter;

        private InvoiceListViewPresenter _presenter;

        /// <summary>
        /// Holds the saved grid layouts as byte arrays, which OnLoad restores for selector and
        /// management modes.
        /// </summary>
        private InvoiceListViewConfig config;

        /// <summary>
        /// Created in the Presenter setter around matterSearchLookUpEdit and also registered in the
        /// work item's Items.
        /// </summary>
        private MatterSelector _matterSelector;

        /// <summary>
        /// The plan of the selected invoice, kept between the view and create instalment dialogs.
        /// </summary>
        private InvoiceInstalmentPlan instalmentPlan;

        private bool _loadingDebtorPlanPopup;

        /// <summary>
        /// Where the list is shown (Default, Client, Matter or Select): picks the saved layout.
        /// </summary>
        private string Context { get; set; }

        #endregion Private Fields

        public InvoiceListView()
        {
            // The columns and grids exist only after InitializeComponent, so the captions and
            // formats below must come after it; the management grid is the default item view until
            // OnViewModeChanged swaps it.
            InitializeComponent();
            ItemXtraGridView = invoiceDataGridView;
            colMatterOfficeBalance.DisplayFormat.FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyDebitPositive;
            colMatterTrustBalance.DisplayFormat.FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive;
            colMatterTrustBalance.Caption = SelbeRa.Accounting.Resources.UIResources.TrustBalance;
            colActingPerson.Caption = SelbeRa.Accounting.Resources.UIResources.ActingPerson;
            cancelInvoiceBarButtonItem.Caption = SelbeRa.Accounting.Resources.UIResources.CancelInvoice;
            colResponsiblePerson.Caption = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                // The presenter is readied before the ribbon page is added to the work item's
                // contextual menu site.
                Presenter.OnViewReady();
                Presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(tabRibbonPage);
                // In selector mode the layout goes onto whatever grid is currently MainView; the
                // empty catch leaves the designer layout in place if the stored layout cannot be
                // read.
                if (ListViewMode == Infrastructure.Interface.Constants.ListViewModes.Selector)
                {
                    Context = "Select";

                    if (config.SelectorInvoiceViewLayout != null)
                    {
                        try
                        {
                            invoiceListGridControl.MainView.RestoreLayoutFromStream(new MemoryStream(config.SelectorInvoiceViewLayout));
                        }
                        catch { }
                    }
                }
                else if (((ListViewMode != Infrastructure.Interface.Constants.ListViewModes.HostedManageMode) && (!(clientId.HasValue || matterId.HasValue))))
                {
                    // Default context applies only outside hosted mode with no client or matter
                    // scope; only this branch loads labels and default data.
                    Context = "Default";

                    if (config.ManagementInvoiceViewLayout != null)
                    {
                        try
                        {
                            invoiceDataGridView.RestoreLayoutFromStream(new MemoryStream(config.ManagementInvoiceViewLayout));
                        }
                        catch { }
                    }
                    // Binds only labels of the Invoice type.
                    labelNameBindingSource.DataSource = Presenter.AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Invoice });
                    // Passes currentPage as it stands, which is whatever the last ListByKeywords,
                    // ListByCriteria or UpdateView call stored.
                    Presenter.LoadDefaultData(currentPage);
                }
                // Delete is turned off in every mode once the view runs outside the designer.
                AllowDelete = false;
            }

            // Runs in design mode too.
            SetColumnsToReadOnly();
        }

        private void SetColumnsToReadOnly()
        {
            foreach (GridColumn column in invoiceDataGridView.Columns)
            {
                // Columns are matched by name; only the note column stays editable.
                if (column.Name != "colNote")
                    column.OptionsColumn.AllowEdit = false;
            }
        }

        public GridView SelectorGridView
        {
            get { return selectorGridView; }
        }


        protected override void OnShowContextMenu(ContextMenuEventArgs e)
        {
            // Copies this view's own popup links into the shared menu, keeping their group
            // separators, before the base shows it.
            invoiceListPopupMenu.ItemLinks.Cast<DevExpress.XtraBars.BarItemLink>().ForEach(
                lnk => e.PopupMenu.ItemLinks.Add(lnk.Item, lnk.BeginGroup));
            base.OnShowContextMenu(e);
        }

        protected override void OnShowContextualMainMenu()
        {
            base.OnShowContextualMainMenu();

            UIExtensionSite site = Presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];

            // OnLoad already adds the page once, so the check stops a second copy from being
            // added.
            if (!site.Contains(tabRibbonPage))
            {
                site.Add(tabRibbonPage);
            }
        }

        protected override void OnHideContextualMainMenu()
        {
            UIExtensionSite site = Presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];

            // Removes every copy, since OnLoad adds the page without checking whether it is
            // already there.
            while (site.Contains(tabRibbonPage))
            {
                site.Remove(tabRibbonPage);
            }
            base.OnHideContextualMainMenu();
        }

        public override DevExpress.XtraBars.Ribbon.RibbonPageCategory ContextualRibbonPageCategory
        {
            get
            {
                // The view supplies no contextual ribbon category.
                return null;
            }
        }

        protected override void OnViewModeChanged(Infrastructure.Interface.Constants.ListViewModes currentMode)
        {
            base.OnViewModeChanged(currentMode);
            if (currentMode == Infrastructure.Interface.Constants.ListViewModes.Selector)
            {
                // MainView and ItemXtraGridView are swapped together so that base-class selection
                // works against the grid that is shown.
                invoiceListGridControl.MainView = selectorGridView;
                ItemXtraGridView = selectorGridView;

                Context = "Select";
            }
            else
            {
                invoiceListGridControl.MainView = invoiceDataGridView;
                ItemXtraGridView = invoiceDataGridView;
            }
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            var criteria = (InvoiceSearchCriteria)e.SearchCriteria;

            try
            {
                // The finally block restores the cursor even if the search throws.
                Cursor.Current = Cursors.AppStarting;
                // A positive count overrides the page size, for example 50 gives pages of 50 rows;
                // zero or a negative count keeps the current size.
                if (criteria.NumberOfInvoices > 0)
                {
                    e.PageInfo.PageSize = criteria.NumberOfInvoices;
                }

                Presenter.FindBySearchCriteria(criteria, e.PageInfo);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        protected override void OnItemSelect(LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs e)
        {
            base.OnItemSelect(e);
        }

        protected override void OnItemOpen(LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs e)
        {
            // Opening an item prints the selected invoice, and nothing is printed when no invoice
            // is selected.
            var invoice = (FormattedInvoice)GetSelectedEntity();
            if (invoice != null)
            {
                PrintInvoice(invoice);
            }
            base.OnItemOpen(e); 
        }

        private void invoiceDataGridView_DoubleClick(object sender, EventArgs e)
        {
            var invoice = (FormattedInvoice)GetSelectedEntity();
            if (invoice != null)
            {
                PrintInvoice(invoice);
            }   
        }


        protected override void OnItemCreate()
        {
            base.OnItemCreate();
        }

        /// <summary>
        /// These Can flags are set once in the Presenter setter from permission checks.
        /// </summary>
        protected bool CanFinalise;

        protected bool CanDraft;

        protected bool CanOfficePost;

        protected bool CanCancelFinalise;

        bool CanSend;

        bool CanApprove;

        bool CanApproveWhenActingFor;

        bool CanApproveWhenResponsibleFor;

        protected bool CanWriteOff;

        protected bool CanModifyNotes;

        protected bool CanModifyInstalmentPlan;

        /// <summary>
        /// The page last requested or shown; the keyword and criteria listings reset it, and
        /// UpdateView replaces it with the page the results report.
        /// </summary>
        private PageInfo currentPage;


        /// <summary>
        /// ObjectBuilder creates a new presenter for this property. The setter links the presenter
        /// back to the view and evaluates every permission once, so a change in rights shows up
        /// only when a presenter is assigned again.
        /// </summary>
        [Microsoft.Practices.ObjectBuilder.CreateNew]
        public InvoiceListViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
                _presenter.View = this;
                CanDraft = new LANBEREX.Accounting.Interface.Security.InvoicingPermission()
				{
					CanDraft = true
				}.IsGranted();
				CanFinalise = new LANBEREX.Accounting.Interface.Security.InvoicingPermission()
				{
					CanIssue = true
				}.IsGranted();				
				CanOfficePost = new LANBEREX.Accounting.Interface.Security.PostingPermission("P:Accounting.OfficePosting", false).IsGranted();				
				CanCancelFinalise = new LANBEREX.Accounting.Interface.Security.InvoicingPermission() { CanCancelIssued = true }.IsGranted();
				CanSend = new LANBEREX.Accounting.Interface.Security.InvoicingPermission() { CanMarkAsSent  = true}.IsGranted();
				CanApprove = new LANBEREX.Accounting.Interface.Security.InvoicingPermission() { CanMarkAsApproved  = true}.IsGranted();
				CanApproveWhenActingFor = new LANBEREX.Accounting.Interface.Security.InvoicingPermission(){ CanMarkAsApprovedWhenActingFor = true}.IsGranted();
				CanApproveWhenResponsibleFor = new LANBEREX.Accounting.Interface.Security.InvoicingPermission(){ CanMarkAsApprovedWhenResponsibleFor = true}.IsGranted();
				CanWriteOff = new LANBEREX.Accounting.Interface.Security.InvoicingPermission() { CanWriteOff = true }.IsGranted();		
				CanModifyNotes = new LANBEREX.Accounting.Interface.Security.InvoicingPermission(){CanModifyNote = true}.IsGranted();
				CanModifyInstalmentPlan = new LANBEREX.Accounting.Interface.Security.InvoicingPermission(){CanModifyInstallmentPlan = true}.IsGranted();
				

                // The search bar is created as a smart part in the presenter's work item;
                // ListByCriteria later casts it back to InvoiceSearchBarView.
                this.SearchBar = Presenter.WorkItem.SmartParts.AddNew<InvoiceSearchBarView>();
                this.SearchBar.SearchDropDownButton.ToolTip = "This will show all invoices that satisfy the Search criteria.If there are many invoices this could take some time";

				var matterSelector = new MatterSelector(matterSearchLookUpEdit);
                _matterSelector = matterSelector;
                Presenter.WorkItem.Items.Add(matterSelector);

            }
        }

        public void ListByKeywords(string keywords)
        {
            // Page index 0 and page size 200, in the same order UpdateView builds them from the
            // results.
            this.currentPage = new PageInfo(0, 200);
            Presenter.FindByKeywords(keywords);
        }

        public void ListByClient(long clientId)
        {
            // Clearing the matter id keeps only one scope active.
            this.matterId = null;
            this.clientId = clientId;

            Presenter.FindByClientID(clientId);
        }

        public void ListByMatter(long matterId)
        {
            this.clientId = null;
            this.matterId = matterId;

            Presenter.FindByMatterID(matterId);
        }

        public void ListByCriteria(InvoiceSearchCriteria criteria)
        {
            // A null criteria skips the status defaults on the search bar but is still passed on
            // to the presenter.
            if (criteria != null)
            {
                ((InvoiceSearchBarView)SearchBar).SetDefaultStatus(criteria.InvoiceStatuses);
            }
            this.currentPage = new PageInfo(0, 200);
            Presenter.FindBySearchCriteria(criteria, currentPage);
        }

		void IInvoiceListView.UpdateView(IPagedList<FormattedInvoice> invoices, InvoiceSearchCriteria criteria)
		{
			var token = _tokenSource.Token;
			// A reference check: when the same list instance comes back, rebinding and the summary
			// reload are both skipped.
			if (itemBindingSource.DataSource != invoices)
			{
				itemBindingSource.DataSource = invoices;
				itemBindingSource.ResetBindings(false);
				// The paging state is rebuilt from what the results report, and it is also stored
				// in SearchEventArgs together with the criteria.
				currentPage = new PageInfo(invoices.PageIndex, invoices.PageSize);
				SetPageInfo(currentPage, invoices.Count, invoices.TotalCount);
				this.SearchEventArgs = new SearchEventArgs(criteria) { PageInfo = currentPage };
				UpdateCurrentEmployeeApprovalStatus(invoices.ToArray());

				IDictionary<long, UIMatterAccountSummary> summaries = null;
				// Summaries are requested once per distinct matter, so invoices on matters 7, 7
				// and 9 ask for [7, 9]. The continuation is scheduled on the synchronization
				// context captured at this call, and it runs even if the task faults or is
				// cancelled; in that case summaries stays null and nothing changes.
				System.Threading.Tasks.Task.Run(() => summaries = Presenter.GetMatterSummaries(invoices.Select(inv => inv.MatterID).Distinct().ToArray()), token).ContinueWith((t) =>
				{
					if (summaries != null)
					{
						try
						{
							// Wrapping the assignments in BeginDataUpdate and EndDataUpdate makes
							// the grid refresh once. The finally block ends the update even if a
							// lookup throws, for example when a matter id is missing from the
							// returned dictionary.
							invoiceDataGridView.BeginDataUpdate();
							invoices.ForEach(inv => inv.MatterAccountSummary = summaries[inv.MatterID]);
						}
						finally
						{
							invoiceDataGridView.EndDataUpdate();
						}
					}
				}, TaskScheduler.FromCurrentSynchronizationContext()); 
			}
		}

    }
}
