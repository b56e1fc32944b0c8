using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Provides the selector control for purchases.
    /// </summary>
    public partial class PurchaseSelector : ItemSelector<FormattedDisbursementSet>
    {

        /// <summary>
        /// Null until CreateItemListView runs.
        /// </summary>
        private IPurchaseListView view;
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseSelector"/> class.
        /// </summary>
        public PurchaseSelector()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseSelector"/> class.
        /// </summary>
        /// <param name="gridColumn">The grid column.</param>
        public PurchaseSelector(GridColumn gridColumn)
            : base(gridColumn)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseSelector"/> class.
        /// </summary>
        /// <param name="buttonEdit">The repository item button edit.</param>
        public PurchaseSelector(RepositoryItemButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        /// <summary>
        /// Creates the item list view.
        /// </summary>
        /// <returns>The view.</returns>
        protected override IItemListView CreateItemListView()
        {
            // The view is created on demand within the WorkItem and widened to 500 pixels, while
            // its designed height is kept.
            view = WorkItem.SmartParts.AddNew<PurchaseListView>();
            ((PurchaseListView)view).Size = new System.Drawing.Size(500, ((PurchaseListView)view).Size.Height);
            

            return view;
        }

        /// <summary>
        /// Gets the item selector title.
        /// </summary>
        /// <value>The item selector title.</value>
        protected override string ItemSelectorTitle
        {
            get { return "Purchase Selector"; }
        }

        /// <summary>
        /// Gets the purchase list view.
        /// </summary>
        /// <value>The disbursement list view.</value>
        public IPurchaseListView DisbursementListView
        {
            // Returns null until the list view has been created.
            get { return view; }
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The key.</returns>
        public override object GetKey(FormattedDisbursementSet item)
        {
            // Purchases are identified by their disbursement set ID, so selections are matched by
            // that value.
            return item.DisbursementSetID;
        }
    }
}
