using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Provides the selector control for disbursements.
    /// </summary>
    public partial class DisbursementSelector : ItemSelector<FormattedDisbursement>
    {
        /// <summary>
        /// Null until CreateItemListView runs. The setters check it so they can be called before
        /// the view exists.
        /// </summary>
        private IMatterDisbursementView view;
        private long? contextSupplierId;
        private DisbursementType? contextDisbursementType;
        /// <summary>
        /// Defaults to allowing multiple selection until SetMultiSelectOption says otherwise.
        /// </summary>
        private bool enableMultilineSelection = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisbursementSelector"/> class.
        /// </summary>
        public DisbursementSelector()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisbursementSelector"/> class.
        /// </summary>
        /// <param name="gridColumn">The grid column.</param>
        public DisbursementSelector(GridColumn gridColumn)
            : base(gridColumn)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisbursementSelector"/> class.
        /// </summary>
        /// <param name="buttonEdit">The repository item button edit.</param>
        public DisbursementSelector(RepositoryItemButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisbursementSelector"/> class.
        /// </summary>
        /// <param name="buttonEdit">The button edit.</param>
        public DisbursementSelector(ButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        /// <summary>
        /// Creates the item list view.
        /// </summary>
        /// <returns>The view.</returns>
        protected override IItemListView CreateItemListView()
        {
            // The list view is created only when the selector first needs it. Until then the
            // context values wait in the fields below, and this method pushes them in right after
            // creation so the view starts with the latest settings.
            view = WorkItem.SmartParts.AddNew<MatterDisbursementView>();
            ((MatterDisbursementView)view).Size = new System.Drawing.Size(450, ((MatterDisbursementView)view).Size.Height);
            view.SetContextSupplier(contextSupplierId);
            view.SetContextDisbursementType(contextDisbursementType);
            view.SetMultiSelectOption(enableMultilineSelection);

            return view;
        }

        /// <summary>
        /// Sets the supplier of disbursements for lookup context.
        /// </summary>
        /// <param name="supplierId">The supplier id.</param>
        public void SetContextSupplier(long? supplierId)
        {
            // The value is stored even while no view exists, so CreateItemListView can apply it
            // later.
            contextSupplierId = supplierId;

            // If the view already exists, it is updated at once, keeping it in step with later
            // calls.
            if (view != null)
            {
                view.SetContextSupplier(contextSupplierId);
            }
        }

        /// <summary>
        /// Sets the type of disbursements for lookup context.
        /// </summary>
        /// <param name="type">The type.</param>
        public void SetContextType(DisbursementType? type)
        {
            // The value is stored for a view not yet created and is also forwarded to an existing
            // one, as with the supplier.
            contextDisbursementType = type;

            if (view != null)
            {
                view.SetContextDisbursementType(contextDisbursementType);
            }
        }
        /// <summary>
        /// Controls whether the list view allows selecting more than one row. The value is kept in
        /// a field and applied on creation or forwarded immediately, in the same way as the context
        /// setters.
        /// </summary>
        public void SetMultiSelectOption(bool enable)
        {
            enableMultilineSelection = enable;
            if (view != null)
            {
                view.SetMultiSelectOption(enableMultilineSelection);
            }
        }

        /// <summary>
        /// Gets the item selector title.
        /// </summary>
        /// <value>The item selector title.</value>
        protected override string ItemSelectorTitle
        {
            get { return "Disbursement Selector"; }
        }

        /// <summary>
        /// Gets the matter disbursement list view.
        /// </summary>
        /// <value>The matter disbursement list view.</value>
        public IMatterDisbursementView MatterDisbursementListView
        {
            get { return view; }
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The key.</returns>
        public override object GetKey(FormattedDisbursement item)
        {
            return item.DisbursementID;
        }

        /// <summary>
        /// Finds the disbursement by ID.
        /// </summary>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs"/> instance containing the event data.</param>
        protected override void OnParseEditValue(ConvertEditValueEventArgs e)
        {
            // A null value is accepted as cleared, and the parse is marked handled so no search
            // runs.
            if (e.Value == null)
            {
                e.Value = null;
                e.Handled = true;
                return;
            }

            // A value that is already a disbursement object is left as it is.
            if (e.Value is FormattedDisbursement)
            {
                e.Handled = true;
                return;
            }

            if (e.Value is string)
            {
                // Empty text is treated the same as null: it clears the value instead of
                // searching.
                if (string.IsNullOrEmpty((string)e.Value))
                {
                    e.Value = null;
                    e.Handled = true;
                    return;
                }

                var disbursements = FindDisbursementsByKeywords((string)e.Value);

                // Exactly one match is used directly as the edit value.
                if (disbursements != null && disbursements.Count == 1)
                {
                    e.Value = disbursements[0];
                    e.Handled = true;
                }
                else if (disbursements.Count > 0)
                {
                    // With several matches, the list is opened with those results and the
                    // exception makes the editor reject the typed text. The user then chooses from
                    // the list.
                    base.Show();
                    view.UpdateView(disbursements);
                    ((System.Windows.Forms.Control)view).Focus();
                    throw new FormatException("Found multiple disbursements matching the given search criteria.");
                }
                else
                {
                    // Throwing FormatException makes the editor treat the typed text as invalid.
                    throw new FormatException("Cannot find a disbursements with the given search criteria.");
                }
            }
        }

        /// <summary>
        /// Find disbursements by keywords.
        /// </summary>
        /// <param name="keywords">The disbursement keyword.</param>
        /// <returns>Disbursements matching keywords.</returns>
        private IPagedList<FormattedDisbursement> FindDisbursementsByKeywords(string keywords)
        {
            // Only the first page of 200 results is requested. Any further matches are never shown
            // in the list.
            var paging = new PageInfo(0, 200);
            // Only the keyword and the selector's context supplier and type are sent. The other
            // filters in the view are not applied to typed input.
            var searchCriteria =
                new LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria
                {
                    Keywords = keywords,
                    DisbursementType = this.contextDisbursementType,
                    SupplierID = this.contextSupplierId
                };
            try
            {
                var disbursements = this.AccountingService.FindDisbursementsByCriteria(searchCriteria, paging);
                // Each service result is translated into a Disbursement and wrapped together with
                // its invoice balance for display.
                var translatedDisbursement = 
                    PagedListBuilder.Build(disbursements, d =>
                       new FormattedDisbursement(
                           this.EntityTranslatorService.Translate<Disbursement>(d), 
                           d.InvoiceBalance
                       )
                    );
                return translatedDisbursement;
            }
            catch
            {
                // Any service or translation failure is reported as a FormatException, so the
                // editor responds as it does to an unmatched keyword.
                throw new FormatException("Cannot find a disbursement with the given search criteria.");
            }

        }

        #region service dependency
        /// <summary>
        /// Accounting service
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Entity translator service
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        #endregion
    }
}
