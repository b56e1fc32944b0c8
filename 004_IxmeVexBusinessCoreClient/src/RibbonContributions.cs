/*
 * Fills two recently-used lookup editors on the ribbon and turns a pick from either one into an
 * edit action. On build-up both lists are loaded, and later the recently-used-entity-updated event
 * reloads only the list that matches the updated entity's type. Picking an entry cancels the value
 * change, so the editor keeps its previous value, and then runs the catalog action with the chosen
 * ID. Every service is looked up from WorkItem, so loading can only happen once the builder has
 * supplied it.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using System.Linq;

namespace IxmeVex.BusinessCore.Client
{
    public partial class RibbonContributions : BaseView, IBuilderAware
    {
        public RibbonContributions()
        {
            InitializeComponent();
        }

        #region Event Subscriptions

        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/RecentlyUsedEntityUpdated")]
        public void OnRecentlyUsedEntityUpdated(object sender, ChangedEventArgs<object> e)
        {
            object affected = e.Entity;
            LoadRecentlyUsed(affected);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds a binding source from the service's recently used aggregates, translating each
        /// one to a domain entity and wrapping it in its formatted type. A null argument refreshes
        /// both lists, an aggregate refreshes only its own list, and any other type refreshes
        /// neither.
        /// </summary>
        private void LoadRecentlyUsed(object affected)
        {
            if (affected == null || affected is MatterSimpleAggregate)
            {
                // ToList runs the query once here, so the lookup binds to a fixed list rather than
                // a lazy sequence.
                mattersBindingSource.DataSource = SmartClientService.FindRecentlyUsed<MatterSimpleAggregate>()
                    .Select(ma => new FormattedMatter(EntityTranslatorService.Translate<Matter>(ma)))
                    .ToList();
            }

            if (affected == null || affected is ClientSimpleAggregate)
            {
                clientsBindingSource.DataSource = SmartClientService.FindRecentlyUsed<ClientSimpleAggregate>()
                    .Select(ca => new FormattedClient(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(ca)))
                    .ToList();
            }
        }

        private void recentMattersLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Cancelling keeps the lookup's value unchanged, so a pick acts as a command rather
            // than a stored selection.
            e.Cancel = true;

            // The unboxing cast requires NewValue to be a boxed long, which is what the lookup's
            // MatterID value member supplies.
            long matterId = (long)e.NewValue;
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, this, matterId);
        }

        private void recentClientsLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            e.Cancel = true;

            long clientId = (long)e.NewValue;
            // The client action receives an args object holding the ID, whereas the matter action
            // receives the bare ID.
            ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem, this, new ClientEditWorkItemArgs { C1ClientID = clientId });
        }

        #endregion

        #region Services

        /// <summary>
        /// Each service property asks WorkItem for the service on every access and keeps no cached
        /// copy.
        /// </summary>
        private IActionCatalogService ActionCatalog
        {
            get { return WorkItem.Services.Get<IActionCatalogService>(); }
        }

        private IBusinessCoreService BusinessCoreService
        {
            get { return WorkItem.Services.Get<IBusinessCoreService>(); }
        }

        private ISmartClientService SmartClientService
        {
            get { return WorkItem.Services.Get<ISmartClientService>(); }
        }

        private IEntityTranslatorService EntityTranslatorService
        {
            get { return WorkItem.Services.Get<IEntityTranslatorService>(); }
        }

        #endregion

        #region IBuilderAware Members

        /// <summary>
        /// Runs after the builder has set up this view, so WorkItem is available to the service
        /// properties, and the first load of both lists happens here rather than in the
        /// constructor.
        /// </summary>
        public void OnBuiltUp(string id)
        {
            LoadRecentlyUsed(null);
        }

        public void OnTearingDown()
        {
        }

        #endregion
    }
}
