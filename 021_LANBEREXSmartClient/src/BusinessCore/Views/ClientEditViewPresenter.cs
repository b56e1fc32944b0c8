/*
 * Presenter for editing one client, held in a single FormattedClient that every method reads or
 * replaces. LoadClient and OnEntitySelected swap in a new client, fire ClientChanged to descendant
 * subscribers and refresh the view. Commit fires ClientCommitting first, then saves through the
 * business-core service and replaces the client with the saved result. It then announces the
 * commit locally and globally and fires ClientChanged again. DeleteClient reuses the same save
 * path, and ManagePermission opens access-control editing for the current client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Interface.EventArgs;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class ClientEditViewPresenter : BaseBusinessCorePresenter<IClientEditView>
    {
        /// <summary>
        /// The client being edited; null until LoadClient or OnEntitySelected has run, and Commit,
        /// DeleteClient, ManagePermission and OnEntityCommitted all read it, so one of those
        /// loaders must come first.
        /// </summary>
        private FormattedClient formattedClient;
        private FormattedContact primaryContact;
        private LANBEREX.Infrastructure.Interface.ItemTrackingList<FormattedContact> contactList;

        #region Constructors

        /// <summary>
        /// ObjectBuilder builds the presenter through this parameterless constructor; services such
        /// as BusinessCoreService are reached through inherited members rather than constructor
        /// parameters.
        /// </summary>
        [InjectionConstructor]
        public ClientEditViewPresenter()
        {
        }

        #endregion

        #region Methods

        #region IViewPresenter Members

        public override void OnViewReady()
        {

            // Division lookup data is loaded when the view is ready, with no criteria passed to
            // FindDivisions.
            Division[] divisions = BusinessCoreService.FindDivisions(null);
            View.UpdateLookUp(divisions);
            
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        #endregion

        /// <summary>
        /// Fetches the client by ID, translates it to the domain Client and wraps it. It records it
        /// as recently used, then fires ClientChanged before updating the view, so subscribers such
        /// as the matter tab already hold the new client.
        /// </summary>
        public void LoadClient(long clientId)
        {
            
            Client client =
                EntityTranslatorService.Translate<Client>(BusinessCoreService.GetClient(clientId));

            formattedClient = new FormattedClient(
                client);

            // The selector tells the recently-used list to key this entry by ClientID.
            SmartClientService.RecordRecentlyUsed(EntityTranslatorService.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.ClientSimpleAggregate>(client), fc => fc.Client.ClientID);

            NotifyClientChanged();

            View.UpdateView(formattedClient);
        }

        /// <summary>
        /// Handled on the UI thread. If the selected entity is the one the current client already
        /// belongs to (for example both EntityID 42), nothing is reloaded and the client in the
        /// editor is left as it is.
        /// </summary>
        [EventSubscription("BusinessCore.EntityEditEntitySelected", ThreadOption = ThreadOption.UserInterface)]
        public void OnEntitySelected(object sender, EventArgs<FormattedEntity> e)
        {
            FormattedEntity entity = e.Data;
            if
                (formattedClient != null && entity != null &&
                 formattedClient.EntityID == entity.EntityID)
            {
                return;
            }

            IList<Client> clients =null;
            // EntityID 0 marks an entity not yet saved, so no search is made and clients stays
            // null, which leads to the new-client branch.
            if (entity.EntityID != 0)
            {
                // Searches including inactive clients, on the first page of up to 200 results;
                // only the first match is loaded.
                clients = BusinessCoreService.FindClientsByCriteria(
                    new LANBEREX.WebService.ServiceContracts.DataTypes.ClientSearchCriteria {ShowInactive = true, EntityID = entity.EntityID},
                    new LANBEREX.Infrastructure.Interface.PageInfo(0, 200)).Select(ca => EntityTranslatorService.Translate<Client>(ca)).ToList();
            }

            if (clients != null && clients.Count > 0)
            {
                LoadClient(clients[0].ClientID);
            }

            else
            {
                // No client exists for this entity, so a blank Client (ClientID 0) is attached to
                // it; a later Commit then counts as a creation.
                formattedClient = new FormattedClient(new Client());
                formattedClient.Entity = e.Data;
                NotifyClientChanged();
                View.UpdateView(formattedClient);
            }
        }

        /// <summary>
        /// Replaces the current client's entity with the committed one; formattedClient must
        /// already be set.
        /// </summary>
        [EventSubscription("BusinessCore.EntityEditEntityCommitted")]
        public void OnEntityCommitted(object sender, EventArgs<FormattedEntity> e)
        {
            formattedClient.Entity = e.Data;
        }

        /// <summary>
        /// The Committing event goes out before the save so that subscribers can write their edits
        /// into the shared client before it is sent.
        /// </summary>
        public void Commit()
        {
            // Send client out before we send.
            WorkItem.EventTopics["BusinessCore.ClientEditClientCommitting"].Fire(
                this,
                new EventArgs<FormattedClient>(formattedClient),
                WorkItem,
                PublicationScope.Descendants);

            // Must be read before saving, because the saved client comes back with its assigned
            // ID, after which a new client could no longer be told from an edited one.
            Boolean creatingNew = formattedClient.ClientID == 0;

            // The server's reply replaces the local copy, so the view and all later events see the
            // saved values.
            formattedClient =
                new FormattedClient(
                    EntityTranslatorService.Translate<Client>(BusinessCoreService.SaveClient(new LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes.ClientUpdateAggregate {Client = formattedClient.Inner})));

            NotifyClientCommitted(creatingNew);
            View.UpdateView(formattedClient);
            NotifyClientChanged();
        }

        /// <summary>
        /// Deletion is not a separate call: the client is flagged and sent through the normal
        /// Commit.
        /// </summary>
        public void DeleteClient()
        {
            formattedClient.IsDeleted = true;
            Commit();
        }

        public void ManagePermission()
        {
            // Opens access-control editing with the current client as the resource and
            // MatterOperations as the operation set.
            ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this, new LANBEREX.SmartClient.Infrastructure.Interface.Views.ACLConfigTarget { Resource = formattedClient.Inner, Operations = typeof(LANBEREX.BusinessCore.Interface.Security.MatterOperations) });
        }

        

        #endregion

        #region Private Methods

        private void NotifyClientCommitted(Boolean creatingNew)
        {
            // Set the WorkItemID
            string workItemID = string.Format("workitem://BusinessCore/EditClient/{0}", formattedClient.ClientID);
            if (WorkItem.ID != workItemID)
            {
                WorkItem.ID = workItemID;
            }

            // Notify Presenters.
            WorkItem.EventTopics["BusinessCore.ClientEditClientCommitted"].Fire(
                this,
                new EventArgs<FormattedClient>(formattedClient),
                WorkItem,
                PublicationScope.Descendants);

            // Fire event if created
            if (creatingNew)
            {
                // Global-scope notification with no work item: Created when the client had ID 0
                // before saving, Modified otherwise.
                WorkItem.EventTopics["event://LANBEREX.BusinessCore/ClientCommitted"].Fire(
                    this,
                    new LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventArgs<Client>(
                        LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventType.Created, formattedClient.Inner),
                    null,
                    PublicationScope.Global);
            } 
            else
            {
                WorkItem.EventTopics["event://LANBEREX.BusinessCore/ClientCommitted"].Fire(
                    this,
                    new LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventArgs<Client>(
                        LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventType.Modified, formattedClient.Inner),
                    null,
                    PublicationScope.Global);
            }

            // Refreshes the recently-used entry with the saved data.
            SmartClientService.RecordRecentlyUsed(EntityTranslatorService.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.ClientSimpleAggregate>(formattedClient.Inner), fc => fc.Client.ClientID);
        }

        /// <summary>
        /// Reaches only subscribers in this work item and its descendants.
        /// </summary>
        private void NotifyClientChanged()
        {
            WorkItem.EventTopics["BusinessCore.ClientEditClientChanged"].Fire(
                this,
                new EventArgs<FormattedClient>(formattedClient),
                WorkItem,
                PublicationScope.Descendants);
        }


        #endregion
    }
}
