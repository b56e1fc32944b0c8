/*
 * A wizard page for searching matters and moving chosen ones into a selection list. Searches go
 * from the search bar through OnPerformSearch to the presenter. The presenter pushes results back
 * through UpdateSearchResult and the selected list through UpdateSelectedList. Selecting or
 * deselecting moves matters between the two lists and tells the presenter, using the billing
 * period of the last search. Grid layouts are saved to the view config and restored on load. The
 * Presenter setter must run before OnLoad, and OnLoad reads the config that OnApplySettings fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class InvoiceSelectMatterView : ItemListView,IInvoiceSelectMatterView,IWizardPage
    {
        InvoiceSelectMatterViewPresenter _presenter;
        /// <summary>
        /// Set by each search; selection and deselection read its billing period, so it is null
        /// until a search has run.
        /// </summary>
        UnbilledInvoiceSearchCriteria criteria;
        /// <summary>
        /// The list the presenter supplies, also bound to selectionBindingSource; Add and Remove
        /// below change that same list.
        /// </summary>
        IList<UIMatterAccountSummary> selectedMatters;
        /// <summary>
        /// The current page of search results, bound to itemBindingSource.
        /// </summary>
        IList<UIMatterAccountSummary> invoiceableMatters;
        PageInfo currentPage;

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        bool disposed;

        InvoiceSelectMatterViewConfig config;

        IWizardHostView host;

        #region Constructors
        public InvoiceSelectMatterView()
        {
            InitializeComponent();

            // The base list view drives search results and selection through these two grid views.
            base.ItemXtraGridView = invoiceableMatterGridView;
            base.SelectionXtraGridView = selectionGridView;

            // Captions and formats are set on both the search column and its selection twin, so
            // the two grids show a field the same way; these override the designer values.
            colTrustBalance.Caption = gridColumn3.Caption = SelbeRa.Accounting.Resources.UIResources.TrustBalance;
            colOfficeBalance.Caption = gridColumn4.Caption = SelbeRa.Accounting.Resources.UIResources.OfficeBalance;
            colActingPersons.Caption = SelbeRa.Accounting.Resources.UIResources.ActingPerson;
            colResponsiblePerson.Caption = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson;

            colOfficeBalance.DisplayFormat.FormatString = gridColumn4.DisplayFormat.FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyDebitPositive;
            colTrustBalance.DisplayFormat.FormatString = gridColumn3.DisplayFormat.FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive;     

            xtraTabControl1.SelectedTabPage = searchTabPage;
        }
        #endregion

        #region Method Definitions
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Needs _presenter, which is set only through the Presenter setter.
            _presenter.OnViewReady();

            base.ShowBottomButtons = true;

            if (config.SearchViewLayout != null)
            {
                // If a stored layout cannot be read, the exception is swallowed and the grid keeps
                // its designer layout.
                try
                {
                    this.invoiceableMatterGridView.RestoreLayoutFromStream(new MemoryStream(config.SearchViewLayout));
                }
                catch
                {
                }
            }

            if (config.SelectionViewLayout != null)
            {
                try
                {
                    this.selectionGridView.RestoreLayoutFromStream(new MemoryStream(config.SelectionViewLayout));
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Doman Properties

        /// <summary>
        /// Gets or sets the presenter.
        /// </summary>
        /// <value>The presenter.</value>
        [CreateNew()]
        public InvoiceSelectMatterViewPresenter Presenter
        {
            set
            {
                this._presenter = value;

                // Set owner.
                _presenter.View = this;

                // The search bar is added to the presenter's work item; Dispose removes it from
                // there again.
                UnbilledInvoiceSearchView searchView = _presenter.WorkItem.SmartParts.AddNew<UnbilledInvoiceSearchView>();
                searchView.HideKeywordPanel = true;
                base.SearchBar = searchView;
            }
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;

            if (disposing)
            {
                if (_presenter != null)
                {
                    // Takes the search bar back out of the work item's smart parts.
                    _presenter.WorkItem.SmartParts.Remove(base.SearchBar);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region IInvoiceableMatterSelectView Members

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // Kept so later selection changes can pass its billing period to the presenter.
            criteria = (UnbilledInvoiceSearchCriteria)e.SearchCriteria;
            _presenter.FindInvoices(criteria, e.PageInfo);
        }

        protected override void OnItemSelectionCommit(SelectEventArgs e)
        {
            // Each chosen matter leaves the search list, joins the selection list and becomes a
            // presenter target for the last search's billing period.
            foreach (UIMatterAccountSummary o in e.SelectedItems.Cast<UIMatterAccountSummary>())
            {
                selectedMatters.Add(o);
                invoiceableMatters.Remove(o);
                _presenter.AddTarget(o,criteria.BillingPeriodStart,criteria.BillingPeriodEnd);
            }
        }

        protected override void OnItemDeselect(SelectEventArgs e)
        {
            // Mirrors selection: each matter goes back to the search list and its target is
            // removed for the same period.
            foreach (UIMatterAccountSummary o in e.SelectedItems.Cast<UIMatterAccountSummary>())
            {
                selectedMatters.Remove(o);
                invoiceableMatters.Add(o);
                _presenter.RemoveTarget(o, criteria.BillingPeriodStart, criteria.BillingPeriodEnd);
            }
        }
     
        #endregion

        #region IWizardPage Members
       
        IWizardHostView IWizardPage.WizardHost
        {
            get { return host; }
        }

        string IWizardPage.Title
        {
            get { return Resources.MakeInvoiceViewSelectMatterTitle; }
            set { }
        }

        string IWizardPage.Description
        {
            get { return null; }
            set { }
        }

        void IWizardPage.Activate(IWizardHostView host)
        {
            this.host = host;
        }

        void IWizardPage.Deactivate()
        {
            // A new CancelEventArgs has Cancel false, so all three host flags are set to true.
            System.ComponentModel.CancelEventArgs ea = new System.ComponentModel.CancelEventArgs();
           
            host.CanMoveBack = !ea.Cancel;
            host.CanProceed = !ea.Cancel;
            host.CanFinish = !ea.Cancel;
        }

        bool IWizardPage.ValidatePage()
        {
            // The wizard can only move on with at least one selected matter; this needs
            // UpdateSelectedList to have set the list.
            return selectedMatters.Count > 0;
        }

        void IWizardPage.Commit()
        {
        }
        #endregion

        void IInvoiceSelectMatterView.UpdateSelectedList(IList<UIMatterAccountSummary> selectedMatters)
        {
            // The field and the binding source get the same list, so later Add and Remove act on
            // the bound data.
            selectionBindingSource.DataSource = this.selectedMatters = selectedMatters;
        }

        void IInvoiceSelectMatterView.UpdateSearchResult(IPagedList<UIMatterAccountSummary> matters)
        {
            // Assigned even when null, which empties the grid; page info is updated only for a
            // non-null page.
            itemBindingSource.DataSource = invoiceableMatters = matters;

            if (matters != null)
            {
                // For example, a page with PageIndex 2 and PageSize 50 gives PageInfo(2, 50), and
                // SetPageInfo gets the row count on that page and the overall total.
                this.currentPage = new PageInfo(matters.PageIndex, matters.PageSize);
                SetPageInfo(currentPage, matters.Count, matters.TotalCount);
            }
        }

        protected override void OnApplySettings()
        {
            // Falls back to a new config, so OnLoad and OnSaveSettings always have one.
            config = this.GetViewConfig<InvoiceSelectMatterViewConfig>();
            if (config == null)
                config = new InvoiceSelectMatterViewConfig();
        }

        protected override void OnSaveSettings()
        {
            // Each grid layout is serialized to a byte array in the config; OnLoad restores them
            // from these arrays.
            MemoryStream stream = new MemoryStream();
            this.invoiceableMatterGridView.SaveLayoutToStream(stream);
            config.SearchViewLayout = stream.ToArray();

            stream = new MemoryStream();
            this.selectionGridView.SaveLayoutToStream(stream);
            config.SelectionViewLayout = stream.ToArray();

            SaveViewConfig(config);
        }
    }
}
