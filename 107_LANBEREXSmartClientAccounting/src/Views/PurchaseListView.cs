/*
 * Lists purchase disbursement sets in a DevExpress grid and hands each user action to
 * PurchaseListViewPresenter. The injected presenter must be set before OnLoad: its setter links
 * the view back to it, loads the user's accounting config and creates the DisbursementSearchBar,
 * and OnLoad then calls OnViewReady. One GridControl hosts two views, a full multi-select list and
 * a read-only selector. OnViewModeChanged switches the grid's MainView and ItemXtraGridView
 * together, and GetFocusedItem and GetNumberOfRows read whichever view is active. In Select mode
 * searches use fixed unpaid-only criteria, and the ribbon page and group are added to or removed
 * from the work item's UI extension sites as the tab page activates or deactivates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using EventArgs = System.EventArgs;
using IxmeVex.Infrastructure.Interface.Constants;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using LANBEREX.SmartClient.Infrastructure.Interface;
using System.Diagnostics.CodeAnalysis;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress;
using Microsoft.Practices.ObjectBuilder;


namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class PurchaseListView : ItemListView, IPurchaseListView, IRibbonTabPageView
	{
	    /// <summary>
	    /// Assigned once by the Presenter setter; every handler dereferences it without a null
	    /// check, so injection must happen before the view loads.
	    /// </summary>
	    private PurchaseListViewPresenter _presenter;
        /// <summary>
        /// Fixed criteria used only in Select mode; the constructor limits them to
        /// PaymentStatusType.Unpaid.
        /// </summary>
        private DisbursementSearchCriteria _selectorCriteria;
        /// <summary>
        /// Last mode passed to OnViewModeChanged; OnPerformSearch branches on it.
        /// </summary>
        private ListViewModes _viewMode;
        private AccountingUserConfig _userConfig;

        public PurchaseListView()
        {
            InitializeComponent();
            // The base class and GetFocusedItem compare against ItemXtraGridView, so it must start
            // on the full view to match the designer's MainView.
            this.ItemXtraGridView = this.disbursementGridView;
            _selectorCriteria = new DisbursementSearchCriteria() { PaymentStatusType = new PaymentStatusType[] { PaymentStatusType.Unpaid } };
        }

        /// <summary>
        /// CreateNew makes the CAB object builder inject a new presenter instance through this
        /// setter.
        /// </summary>
        [CreateNew]
        public PurchaseListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                // Reads the user-scoped config for the current user's ID; when nothing is stored,
                // a default AccountingUserConfig is used instead.
                ConfigurationSetting configSetting = _presenter.ConfigurationService.GetConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global", _presenter.Identity.UserID);
                if (configSetting != null && configSetting.ConfigData != null)
                {
                    _userConfig = ConfigurationUtils.Unpack<AccountingUserConfig>(configSetting.ConfigData);
                }
                else
                {
                    _userConfig = new AccountingUserConfig();
                }
                SearchEventArgs = new SearchEventArgs(_selectorCriteria);
                SearchEventArgs.PageInfo = new LANBEREX.Infrastructure.Interface.PageInfo(0, 200);
                // The search bar is created as a smart part in the presenter's work item, so the
                // work item holds it.
                SearchBar = _presenter.WorkItem.SmartParts.AddNew<DisbursementSearchBar>();
            }
        }

        #region Overrides & protected methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ((DisbursementSearchBar)(object)base.SearchBar).ContextMode = DisbursementSearchBar.DisbursementListContextMode.Purchase;

            _presenter.OnViewReady();

            // The attachment link raises OpenAttachment with a Uri, which the presenter opens; the
            // lambda is attached each time OnLoad runs.
            attachmentItemHyperLinkEdit.OpenAttachment += (s, a) => _presenter.OpenAttachment(a.Uri);

            if (!DesignMode)
            {
                var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
                // The Contains check stops the page being added twice, since
                // OnShowContextualMainMenu also adds it.
                if (!site.Contains(this.ribbonPage1))
                {
                    site.Add(this.ribbonPage1);
                }
            }
        }

        /// <summary>
        /// MainView and ItemXtraGridView must change together, or GetFocusedItem would read a view
        /// that is not shown. Advanced search options are hidden in Select mode because searches
        /// there ignore the bar's criteria.
        /// </summary>
        protected override void OnViewModeChanged(ListViewModes currentMode)
        {
            this._viewMode = currentMode;
            if (currentMode == ListViewModes.Select)
            {
                this.disbursementGridControl.MainView = this.selectorGridView;
                this.ItemXtraGridView = this.selectorGridView;
                base.SearchBar.AdvancedOptionsVisible = false;
            }
            else
            {
                this.disbursementGridControl.MainView = this.disbursementGridView;
                this.ItemXtraGridView = this.disbursementGridView;
                base.SearchBar.AdvancedOptionsVisible = true;
            }
        }

        void IRibbonTabPageView.OnPageActivate()
        {
            OnShowContextualMainMenu();
        }

        void IRibbonTabPageView.OnPageDeactivate()
        {
            OnHideContextualMainMenu();
        }

        void IRibbonTabPageView.OnPageLoad()
        {
        }

        /// <summary>
        /// Each add is guarded by Contains, so repeated activations don't duplicate the page or
        /// group.
        /// </summary>
        protected override void OnShowContextualMainMenu()
        {
            UIExtensionSite site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (site != null && !site.Contains(ribbonPage1))
            {
                site.Add(ribbonPage1);
            }

            // The ContextualRibbonTabPage site may be absent, so it is checked before indexing;
            // reading a missing key directly would fail.
            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                UIExtensionSite uiSite = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if (uiSite != null && !uiSite.Contains(supplierRibbonPageGroup))
                {
                    uiSite.Add(supplierRibbonPageGroup);
                }
            }
        }

        /// <summary>
        /// Mirrors OnShowContextualMainMenu, removing only items that are present, so hiding twice
        /// is harmless.
        /// </summary>
        protected override void OnHideContextualMainMenu()
        {
            UIExtensionSite site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (site != null && site.Contains(ribbonPage1))
            {
                site.Remove(ribbonPage1);
            }

            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                UIExtensionSite uiSite = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if (uiSite != null && uiSite.Contains(supplierRibbonPageGroup))
                {
                    uiSite.Remove(supplierRibbonPageGroup);
                }
            }
        }

        /// <summary>
        /// In Select mode the event's criteria are ignored but its PageInfo is still used.
        /// Otherwise the criteria are cast, so a different criteria type throws
        /// InvalidCastException.
        /// </summary>
        protected override void OnPerformSearch(SearchEventArgs e)
        {
            if (this._viewMode == ListViewModes.Select)
            {
                this._presenter.FindByCriteria(this._selectorCriteria, e.PageInfo);
            }
            else
            {
                _presenter.FindByCriteria((DisbursementSearchCriteria)e.SearchCriteria, e.PageInfo);
            }
        }

        #endregion

        #region Public & internal methods
        /// <summary>
        /// Passes the supplier to both the presenter and the search bar, switches the bar to
        /// Supplier context, and hides the Supplier column of the full grid view only.
        /// </summary>
        public void SetContextSupplier(long supplierId)
        {
            this._presenter.SetContextSupplier(supplierId);
            ((DisbursementSearchBar)(object)base.SearchBar).ContextMode = DisbursementSearchBar.DisbursementListContextMode.Supplier;
            ((DisbursementSearchBar)(object)base.SearchBar).SetContextSupplier(supplierId);
            this.colSupplierName1.Visible = false;
        }

        public void LoadDefaultData()
        {
            _presenter.LoadDefaultData();
        }

        /// <summary>
        /// Returns null when no row is focused or the focused row is not a
        /// FormattedDisbursementSet.
        /// </summary>
        public FormattedDisbursementSet SelectedDisbursement
        {
            get { return GetFocusedItem(); }
        }

        #endregion

		#region IPurchaseListView Members


		/// <summary>
		/// No tab bar item is provided for this page.
		/// </summary>
		BarCheckItem IRibbonTabPageView.TabBarItem
		{
			get { return null; }
		}

		/// <summary>
		/// Replaces the designer's itemBindingSource with the async source. Result counts reach the
		/// tab through TotalCountChanged, and each call subscribes on the new source it is given.
		/// </summary>
		void IPurchaseListView.UpdateData(AsyncListSource<FormattedDisbursementSet> disbursements)
		{
			disbursementGridControl.DataSource = disbursements;

			disbursements.TotalCountChanged += (s, e) => this.SetResultCount(e.Data);
		}

        /// <summary>
        /// Feeds the Journal column's lookup, which shows JournalName for each row's JournalID.
        /// </summary>
        void IPurchaseListView.OnUpdateLookUp(IList<FormattedJournal> journals)
        {
            journalsBindingSource.DataSource = journals;
        }


	    #endregion

	    #region Event Handlers

        /// <summary>
        /// The pay button is enabled only when the focused row's PaymentStatus equals Unpaid. If
        /// the focused row is not a FormattedDisbursementSet, the button keeps its previous state.
        /// </summary>
        private void disbursementGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            FormattedDisbursementSet setDecorator = this.disbursementGridView.GetRow( e.FocusedRowHandle ) as FormattedDisbursementSet;
            if ( setDecorator == null ) return;

            payDisbursementBarButtonItem.Enabled = setDecorator.PaymentStatus == (int)PaymentStatusType.Unpaid;
        }

	    private void disbursementGridView_DoubleClick(object sender, EventArgs e)
	    {
	        OpenSelectedDisbursementSet();
	    }

	    private void recordDisbursementBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
	    {
	        _presenter.RecordDisbursement();
        }

	    private void payDisbursementBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
	    {
            // Pays every selected row that has been loaded, not just the focused one, since the
            // list view allows multi-select. An empty selection does nothing.
            var disbursements = disbursementGridView.GetSelectedRows().Select(hdl => this.disbursementGridView.GetRow(hdl)).OfType<FormattedDisbursementSet>().ToArray();
            if (!disbursements.Any())
            {
                return;
            }
            _presenter.PayDisbursement(disbursements);
	    }

	    /// <summary>
	    /// Acts on the focused row only, even when several rows are selected.
	    /// </summary>
	    private void cancelDisbursementBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
	    {
	        var setDecorator = GetFocusedItem();
            if (setDecorator == null) return;
            _presenter.CancelAnticipatedDisubrsement(setDecorator);
        }

        private void editDisbursementBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
	        OpenSelectedDisbursementSet();
	    }

	    /// <summary>
	    /// Shared by double-click and the Edit button; does nothing when no row is focused.
	    /// </summary>
	    private void OpenSelectedDisbursementSet()
	    {
            var formattedDisbursementSet = GetFocusedItem();
	        if (formattedDisbursementSet == null)
	        {
	            return;
	        }
            _presenter.OpenDisbursementSet(formattedDisbursementSet);
	    }

        /// <summary>
        /// Reads from whichever view is active, and returns null if ItemXtraGridView is neither
        /// known view.
        /// </summary>
        private FormattedDisbursementSet GetFocusedItem()
        {
            if (ItemXtraGridView == disbursementGridView)
            {

                return disbursementGridView.GetRow(disbursementGridView.FocusedRowHandle) as FormattedDisbursementSet;
            }
            else if (ItemXtraGridView == this.selectorGridView)
            {
                return selectorGridView.GetRow(selectorGridView.FocusedRowHandle) as FormattedDisbursementSet;
            }
            return null;
        }

        /// <summary>
        /// Row count of the active view, 0 if ItemXtraGridView matches neither view.
        /// </summary>
        private int GetNumberOfRows()
        {
            if (ItemXtraGridView == disbursementGridView)
            {

                return disbursementGridView.RowCount;
            }
            else if (ItemXtraGridView == this.selectorGridView)
            {
                return selectorGridView.RowCount;
            }
            return 0;
        }

        /// <summary>
        /// Passes the selected FormattedDisbursementSet rows, plus a flag that is true when any
        /// selected entity is a NotLoadedObject.
        /// </summary>
        private void applyCreditBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            var entities = this.GetSelectedEntities();
            _presenter.ApplyCredits(entities.OfType<FormattedDisbursementSet>().ToList(), entities.Any(i => i is NotLoadedObject));
        }

        private void issueCreditNoteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only an empty active view is refused here. With rows present but none focused, the
            // presenter receives null.
            if (GetNumberOfRows() == 0)
            {
                MessageBoxService.Show("There are no Recorded Purchases to action.", "Issue Credit Note", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            FormattedDisbursementSet focusedItem = GetFocusedItem();

            _presenter.RecordCreditNote(focusedItem);
        }

         /// <summary>
         /// Applies to the full view only. A row gets the attachment link only when
         /// AggregateStorageID is non-empty; otherwise the repository item is cleared.
         /// </summary>
         private void disbursementGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == this.colStorageID)
            {
                var row = this.disbursementGridView.GetRow(e.RowHandle) as FormattedDisbursementSet;
                if (row != null && !string.IsNullOrEmpty(row.AggregateStorageID))
                {
                    e.RepositoryItem = this.attachmentItemHyperLinkEdit;
                }
                else
                {
                    e.RepositoryItem = null;
                }
            }
        }

        /// <summary>
        /// Both branches give the same result: the editor opens only in the attachment column. All
        /// other cells stay read-only while the link can still be clicked.
        /// </summary>
        private void DisbursementGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (this.disbursementGridView.FocusedColumn == this.colStorageID)
            {
                e.Cancel = false;
            }
            else
                e.Cancel = this.disbursementGridView.FocusedColumn != this.colStorageID;
        }

        /// <summary>
        /// Takes no selection; the presenter decides which purchases to pay.
        /// </summary>
        private void bulkPaymentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.BulkPayment();
        }
        #endregion

        #region ServiceDependencies
        
	    /// <summary>
	    /// Injected by CAB; used to warn when a credit note is requested on an empty list.
	    /// </summary>
	    [ServiceDependency]
	    public IMessageBoxService MessageBoxService { get; set; }

        #endregion
    }
}
