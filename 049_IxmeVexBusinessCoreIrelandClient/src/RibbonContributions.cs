/*
 * Fills the ribbon's two recently-used lookups and turns a pick in either one into an edit action.
 * OnBuiltUp loads both lists. After that, the broker event reloads only the list whose aggregate
 * type matches the changed entity. Each list is built by asking the smart-client service for
 * recent aggregates, translating each one to a domain object and wrapping it for display. Services
 * are fetched from the WorkItem each time they are used.
 */
using System;
using System.Linq;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;

namespace IxmeVex.BusinessCore.Ireland.Client
{
    /// <summary>
    /// Main ribbon bar for the Business Core SmartClient Module
    /// </summary>
    public partial class RibbonContributions : BaseView, IBuilderAware
    {
        public RibbonContributions() { InitializeComponent(); }

        #region Subscriptions and Event Handling

        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/RecentlyUsedEntityUpdated")]
        public void OnRecentlyUsedEntityUpdated(object sender, LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventArgs<object> e)
        {
            var o = e.Entity;
            LoadRecentlyUsed(o);
        }

        private void LoadRecentlyUsed(object affected)
        {
            // A null argument reloads both lists. A matter aggregate reloads only matters, a
            // client aggregate reloads only clients, and any other type reloads nothing.
            if (affected == null || affected is MatterSimpleAggregate)
                mattersBindingSource.DataSource = SmartClientService.FindRecentlyUsed<MatterSimpleAggregate>().Select(ma => new FormattedMatter(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Matter>(ma))).ToList();
            if (affected == null || affected is ClientSimpleAggregate)
                clientsBindingSource.DataSource = SmartClientService.FindRecentlyUsed<ClientSimpleAggregate>().Select(ca => new FormattedClient(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(ca))).ToList();
        }

        private void recentMattersLookUpEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Cancelling leaves the editor's value unchanged, so the box doesn't keep the
            // selection. Instead, the chosen MatterID, which is the lookup's ValueMember, is
            // passed to the edit-matter action.
            e.Cancel = true;
            var matterId = (long) e.NewValue;
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, this, matterId);
        }
        private void recentClientsLookUpEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            e.Cancel = true;
            var clientId = (long)e.NewValue;
            // Unlike the matter action, the client action takes its ID wrapped in
            // ClientEditWorkItemArgs rather than as a bare long.
            ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem, this, new ClientEditWorkItemArgs { C1ClientID = clientId });
        }
        #endregion

        #region Convenience Properties

        /// <summary>
        /// Each of these properties resolves its service from WorkItem on every access instead of
        /// caching it.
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

        private LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService
        { get { return WorkItem.Services.Get<LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService>(); } }

        #endregion

        #region Builder Implementation
        /// <summary>
        /// The builder calls this after build-up. Passing null makes LoadRecentlyUsed fill both
        /// lists.
        /// </summary>
        public void OnBuiltUp(string id)
        {
            LoadRecentlyUsed(null);
        }

        public void OnTearingDown() { }
        #endregion
    }
}
