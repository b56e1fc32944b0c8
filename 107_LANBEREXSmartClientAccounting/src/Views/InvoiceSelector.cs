/*
 * Lets a user pick an issued invoice in a grid column or editor, backed by the accounting web
 * service. Most constructors seed DefaultSearchCriteria with Issued status. CreateItemListView
 * uses that criteria to fill the pop-up list. When the user types text, OnParseEditValue searches
 * with it. A single match becomes the edit value. Several matches open the list with those
 * results, and a FormatException rejects the typed text. FindItems and GetTotalCount page through
 * issued invoices by quick-search text for the look-up grid. AccountingService and EntityTx are
 * injected by CompositeUI, so they must be set before any search runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Accounting.Interface.Constants;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class InvoiceSelector:ItemSelector<FormattedInvoice>
    {
        #region Private Members

        /// <summary>
        /// Set by CreateItemListView. OnParseEditValue fills it with search results after Show()
        /// when more than one invoice matches.
        /// </summary>
        private IInvoiceListView view;
        /// <summary>
        /// The cached look-up grid host. It is reset to null when disposed, so the next
        /// CreateSearchLookUpEditView builds a new one.
        /// </summary>
        private InvoiceListView selectorView;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public InvoiceSelector()
        {
            Initialise();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gridColumn">The grid column</param>
        public InvoiceSelector(GridColumn gridColumn)
            : base(gridColumn)
        {
            Initialise();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="buttonEdit">The Repository Button Edit</param>
        public InvoiceSelector(RepositoryItemButtonEdit buttonEdit)
            : base(buttonEdit)
        {
            Initialise();
        }

        /// <summary>
        /// Does not call Initialise, so DefaultSearchCriteria stays null. OnParseEditValue then
        /// falls back to its own Issued-only criteria.
        /// </summary>
        public InvoiceSelector(SearchLookUpEdit searchLookUpEdit)
            : base(searchLookUpEdit)
        {
        }

        public InvoiceSelector(ButtonEdit buttonEdit)
            : base(buttonEdit)
        {
            Initialise();
        }

        #endregion

        #region Private Methods

        private void Initialise()
        {
            // Each selector gets its own criteria instance, limited to issued invoices.
            DefaultSearchCriteria = new InvoiceSearchCriteria();
            DefaultSearchCriteria.InvoiceStatuses = new InvoiceStatusType[] { InvoiceStatusType.Issued };
        }

        #endregion

        #region Protected Methods

        protected override LANBEREX.SmartClient.Infrastructure.Library.Views.IItemListView CreateItemListView()
        {
            // Created through the WorkItem so the view gets its injected services. It is widened
            // to 500 while keeping the height it already has.
            this.view = WorkItem.SmartParts.AddNew<InvoiceListView>();
            this.view.ListViewMode = Infrastructure.Interface.Constants.ListViewModes.Selector;
            ((InvoiceListView)this.view).Size = new System.Drawing.Size(500, ((InvoiceListView)this.view).Size.Height);

            // Fills the list with the default criteria before the base class shows it.
            view.ListByCriteria(DefaultSearchCriteria);
            return view;
        }

        protected override string ItemSelectorTitle
        {
            get { return "Invoice Selector"; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Invoice List View
        /// </summary>
        public IInvoiceListView InvoiceListView
        {
            get { return view; }
        }

        public InvoiceSearchCriteria DefaultSearchCriteria { get; set; }

        #endregion

        #region Operts for Virtual Editor Mode

        /// <summary>
        /// Converts an edit value into a FormattedInvoice. Null and empty text clear the value, and
        /// an existing FormattedInvoice is accepted as is. Text is searched as a keyword. Exactly
        /// one hit is used, while several hits or none throw FormatException so the text is not
        /// accepted. Values of any other type return with the event left unhandled.
        /// </summary>
        protected override void OnParseEditValue(ConvertEditValueEventArgs e)
        {
            if (e.Value == null)
            {
                e.Value = null;
                e.Handled = true;
                return;
            }

            if (e.Value is FormattedInvoice)
            {
                e.Handled = true;
                return;
            }

            if (e.Value is string)
            {
                if (string.IsNullOrEmpty((string)e.Value))
                {
                    e.Value = null;
                    e.Handled = true;
                    return;
                }

                //Try to find an exact match based on the user entered text, if we can't find just do a partial search
                InvoiceSearchCriteria searchCriteria = DefaultSearchCriteria ?? new InvoiceSearchCriteria { InvoiceStatuses = new InvoiceStatusType[] { InvoiceStatusType.Issued } };
                searchCriteria.Keyword = (string)e.Value;

                // Searches only the first page, up to 200 invoices, so the multiple-match list
                // shows at most that many.
                var pageInfo = new PageInfo(0, 200);
                IPagedList<InvoiceSummary> summaries = null;
                try
                {
                    summaries = AccountingService.FindInvoicesByCriteria(
                                                                searchCriteria.GetServiceCriteria(),
                                                                pageInfo);
                }
                catch 
                {
                    // Any service failure is reported as a FormatException, and the original
                    // exception is not kept.
                    throw new FormatException("Cannot find an invoice with the given search criteria.");
                }
                
 
                // One result is translated and accepted. For example, typing a full invoice number
                // that matches a single invoice fills the editor directly.
                if (summaries != null && summaries.Count == 1)//found unique result use it
                {
                    e.Value = EntityTx.Translate<FormattedInvoice>(summaries[0]);
                    e.Handled = true;
                    return;
                }
                else if (summaries.Count > 0)//more than one matching show the list/grid
                {
                    //first display the grid
                    this.Show();
                    //then show the invoices
                    this.view.UpdateView(PagedListBuilder.Build<InvoiceSummary, FormattedInvoice>(
                                                                summaries,
                                                                pageInfo,
                                                                (ivs => EntityTx.Translate<FormattedInvoice>(ivs))),
                                                                searchCriteria);

                    ((System.Windows.Forms.Control)this.view).Focus();
                    // Thrown after the list is shown and focused, so the typed text is rejected
                    // while the user picks from the displayed matches.
                    throw new FormatException("Found multiple invoices matching the given search criteria.");
                }
                else
                {
                    // Reached when the search returns zero invoices.
                    throw new FormatException("Cannot find a invoice with the given search criteria.");
                }
            }
        }

        /// <summary>
        /// Builds the look-up grid host only once and reuses it until it is disposed. It returns
        /// the view's SelectorGridView for the editor.
        /// </summary>
        protected override DevExpress.XtraGrid.Views.Grid.GridView CreateSearchLookUpEditView()
        {
            if (selectorView == null)
            {
                selectorView = WorkItem.SmartParts.AddNew<InvoiceListView>();
                selectorView.Disposed += (s, e) => { selectorView = null; };
                selectorView.Size = new System.Drawing.Size(250, 250);
            }
            return selectorView.SelectorGridView;
        }

        /// <summary>
        /// Ignores DefaultSearchCriteria and always searches issued invoices by quick-search text.
        /// The page arguments are passed straight to the service. Each summary is translated to an
        /// Invoice and then wrapped, unlike OnParseEditValue, which translates to FormattedInvoice
        /// directly.
        /// </summary>
        protected override FormattedInvoice[] FindItems(string keyword, int pageIndex, int pageSize)
        {
            IAccountingService service = this.AccountingService;

            WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria searchCriteria = new WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria()
            {
                QuickSearchText = keyword,
                InvoiceStatus = new InvoiceStatusType[] { InvoiceStatusType.Issued },
            };

            var res = service.FindInvoicesByCriteria(
                                     searchCriteria,
                                     new PageInfo(pageIndex, pageSize)
                                     )
                              .Select(
                                     summary => new FormattedInvoice(EntityTx.Translate<LANBEREX.Infrastructure.Domain.Invoice>(summary))
                                     );

            return res.ToArray();
        }

        /// <summary>
        /// Gets the key value
        /// </summary>
        /// <param name="item">The item</param>
        /// <returns>The key value</returns>
        public override object GetKey(FormattedInvoice item)
        {
            return item.InvoiceID;
        }

        /// <summary>
        /// Uses the same filter as FindItems, so the count matches what FindItems pages through. It
        /// requests a one-item page because only TotalCount is read.
        /// </summary>
        protected override int GetTotalCount(string keyword)
        {
            IAccountingService service = this.AccountingService;
            var result = service.FindInvoicesByCriteria(new WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria() { QuickSearchText = keyword, InvoiceStatus = new InvoiceStatusType[] { InvoiceStatusType.Issued } }
                , new PageInfo(1, 1));
            return result.TotalCount;
        }

        #endregion

        #region Services

        /// <summary>
        /// Filled by CompositeUI when the selector is built or added through a WorkItem. It is null
        /// before that, and every search depends on it.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTx { get; set; }

        #endregion
    }
}
