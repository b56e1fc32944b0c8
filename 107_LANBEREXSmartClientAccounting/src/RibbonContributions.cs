// --------------------------------------------------------------------------
// File Summary : Provides ribbon menu event handler methods
// --------------------------------------------------------------------------

namespace LANBEREX.SmartClient.Accounting
{
    using SelbeRa.Accounting.Resources;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.WebService.ServiceContracts.DataTypes;
    using System.Linq;
    using LANBEREX.Infrastructure.Interface.Services;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.ObjectBuilder;
    using DevExpress.XtraEditors.Controls;
    using LANBEREX.Infrastructure.Interface.EventArgs;
    /// <summary>
    /// Ribbon contributions class
    /// </summary>
    public partial class RibbonContributions : BaseView, IBuilderAware
    {
        #region Event Handling Methods

        /// <summary>
        /// Builds the contributions before loading any pages or groups.
        /// </summary>
        /// <param name="id">The id in the builder.</param>
        public void OnBuiltUp(string id)
        {
            // EntityTranslatorService is a [ServiceDependency] property filled in during build-up,
            // so the recent-supplier list is loaded here rather than in the constructor.
            this.LoadRecentlyUsed();
        }

        /// <summary>
        /// On tearing down.
        /// </summary>
        public void OnTearingDown()
        {
            return;
        }

        private void recentSuppliersLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Cancelling the change leaves the editor's value as it was, so the lookup acts as a
            // launcher and keeps showing its null text instead of holding a pick.
            e.Cancel = true;

            // NewValue is the row's SupplierID (the ValueMember); unboxing needs a boxed long, and
            // null or another type throws here.
            var recentSupplier = (long)e.NewValue;

            // Opens the chosen supplier by running the catalog action with the supplier ID as its
            // argument.
            ActionCatalog.Execute("O:Accounting.EditSupplier", this.WorkItem, this, recentSupplier);
        }

        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/RecentlyUsedEntityUpdated")]
        public void OnRecentlyUsedEntityUpdated(object sender, ChangedEventArgs<object> e)
        {
            var entity = e.Entity;

            if (entity == null) return;

            // The exact type comparison means only SupplierAggregate updates reload the list;
            // derived types and other entities are ignored.
            if (entity.GetType() == typeof(SupplierAggregate))
            {
                this.LoadRecentlyUsed();
            }
        }

        private void LoadRecentlyUsed()
        {
            // Each call replaces the whole DataSource. ToList queries the service once. Each
            // aggregate is translated to a Supplier and wrapped so the lookup can bind its
            // FullName and SupplierID members.
            this.suppliersBindingSource.DataSource =
              this.SmartClientService.FindRecentlyUsed<SupplierAggregate>()
              .Select(sa => new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(sa)))
              .ToList();
        }

        /// <summary>
        /// Resolved from the WorkItem on every access, so it needs WorkItem to be set.
        /// </summary>
        private IActionCatalogService ActionCatalog
        {
            get { return WorkItem.Services.Get<IActionCatalogService>(); }
        }

        private ISmartClientService SmartClientService
        {
            get { return WorkItem.Services.Get<ISmartClientService>(); }
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IPermissionsRegistryService PermissionsRegistry { get; set; }

        #endregion Event Handling Methods
    }
}
