/*
 * Extends EntityEditView so that one editor edits both an entity and the client built on it. When
 * the base asks for contributed tabs, it publishes a global event, then adds a client tab and a
 * Matters tab holding a DemandAddPlaceholderControl for ClientMatterView; the Matters tab stays
 * hidden until the client has an ID. Loading goes through the presenter first: LoadClient leads
 * the presenter to call UpdateView, which stores formattedClient, and only then is that client's
 * entity loaded into the base editor. Saving commits the entity first, then the client.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The client editor: the entity editor of the client's entity with the client's own tabs
    /// (the client details and, once saved, its matters). Saving saves the entity, then the client.
    /// </summary>
    [SmartPart]
    public class ClientEditView : EntityEditView, IClientEditView
    {
        private ClientEditViewPresenter clientPresenter;
        private FormattedClient formattedClient;
        private IWorkspace workspace;
        private DemandAddPlaceholderControl mattersView;
        private XtraTabSmartPartInfo mattersInfo;

        [CreateNew]
        public ClientEditViewPresenter ClientEditViewPresenter
        {
            set
            {
                clientPresenter = value;
                clientPresenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Returns at once when HasLoaded is set, so a second OnLoad does not call OnViewReady
            // again.
            if (HasLoaded)
                return;
            base.OnLoad(e);
            if (DesignMode)
                return;
            clientPresenter.OnViewReady();
        }

        protected override void OnContributeSmartParts(IWorkspace workspace)
        {
            // Kept for UpdateView, which re-applies the Matters tab's info in this workspace.
            this.workspace = workspace;
            // Fired before the built-in tabs are shown, passing the WorkItem and workspace in
            // ViewExtensionEventArgs to subscribers in any scope.
            clientPresenter.WorkItem.EventTopics["BusinessCore.ClientEditViewOpened"].Fire(this, new ViewExtensionEventArgs(clientPresenter.WorkItem, workspace), null, PublicationScope.Global);

            // Registered under the IClientCoverView type name as its ID.
            var coverView = clientPresenter.WorkItem.SmartParts.AddNew<ClientCoverView>(typeof(IClientCoverView).FullName);
            workspace.Show(coverView, new XtraTabSmartPartInfo { Title = "Client", Image = IconResources.Information_16, ActivateTab = false });

            mattersView = new DemandAddPlaceholderControl(typeof(ClientMatterView));
            clientPresenter.WorkItem.SmartParts.Add(mattersView);
            // Assigned inline so that UpdateView can later change PageVisible on this same info
            // object; the tab starts hidden.
            workspace.Show(mattersView, mattersInfo = new XtraTabSmartPartInfo { Title = "Matters", Image = IconResources.Matters_16, ActivateTab = false, PageVisible = false });
        }

        protected override void OnEntityCommitted(FormattedEntity entity)
        {
            base.OnEntityCommitted(entity);
            // Runs after the base has committed the entity, so the client is committed after its
            // entity.
            clientPresenter.Commit();
        }

        public event EventHandler<EventArgs<FormattedClient>> ClientCommitted;

        public void CreateClient()
        {
            CreateEntity();
        }

        public void EditClient(long clientId)
        {
            // LoadClient must lead to UpdateView before it returns; otherwise formattedClient is
            // still null or left over from an earlier load.
            clientPresenter.LoadClient(clientId);
            LoadEntity(formattedClient.Entity);
        }

        public void ViewClient(long clientId)
        {
            EditClient(clientId);
            // Disabling the whole editor after loading leaves the client viewable but not
            // editable.
            Enabled = false;
        }

        public void UpdateView(FormattedClient formattedClient)
        {
            this.formattedClient = formattedClient;
            // Null until OnContributeSmartParts has run; after that, ClientID 0 hides the Matters
            // tab and any other ID shows it.
            if (mattersInfo != null)
            {
                // The matters of a client not yet saved cannot be listed.
                mattersInfo.PageVisible = formattedClient.ClientID != 0;
                workspace.ApplySmartPartInfo(mattersView, mattersInfo);
            }
        }

        /// <summary>The divisions; a client has no division of its own to choose here.</summary>
        public void UpdateLookUp(IList<Division> divisions)
        {
        }

        [EventSubscription("BusinessCore.ClientEditClientCommitted")]
        public void OnClientEditClientCommitted(object sender, EventArgs<FormattedClient> e)
        {
            // Re-raises the broker event as this view's ClientCommitted, carrying the same
            // FormattedClient; with no handler attached, nothing happens.
            ClientCommitted?.Invoke(this, new EventArgs<FormattedClient>(e.Data));
        }
    }
}
