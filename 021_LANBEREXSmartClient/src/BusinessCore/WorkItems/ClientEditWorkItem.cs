/*
 * Client editing work item that supplies a ClientEditView and a window SmartPartInfo to the
 * EntityEditWorkItem base. It remembers the latest FormattedClient published on the
 * ClientEditClientChanged topic. It uses that client to retitle the window, and re-fires it to
 * descendants whenever a smart part is added. CreateClient and EditClient forward to the view, and
 * activation shows the view in MainWorkspace.
 */
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    /// <summary>
    /// WorkItem to interact with Client Edit.
    /// </summary>
    public class ClientEditWorkItem : EntityEditWorkItem
    {
        /// <summary>
        /// Set only in CreateEntityEditView; CreateClient, EditClient and EnsureVisible need that
        /// method to have run first.
        /// </summary>
        private ClientEditView editView;

        /// <summary>
        /// Created lazily in GetSmartPartInfo; OnClientEditClientChanged writes its Title and
        /// expects it to exist.
        /// </summary>
        private WindowSmartPartInfo editViewSpInfo;

        private FormattedClient formattedClient;

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            // Reapplies the window info after the base run.
            Workspaces["MainWorkspace"].ApplySmartPartInfo(editView, editViewSpInfo);
        }

        protected override IEntityEditView CreateEntityEditView()
        {
            // The assignment stores the new view in the field and returns it in one step.
            return editView = SmartParts.AddNew<ClientEditView>();
        }

        protected override SmartPartInfo GetSmartPartInfo()
        {
            if (editViewSpInfo == null)
            {
                // Placeholder title until a client-changed event provides a name.
                editViewSpInfo = new WindowSmartPartInfo { Title = "Client [Loading...]" };
                // Converts the 16-pixel bitmap resource into an Icon through its handle.
                editViewSpInfo.Icon = System.Drawing.Icon.FromHandle(IconResources.Clients_16.GetHicon());
            }
            return editViewSpInfo;
        }

        #region Event Subscriptions
        /// <summary>
        /// Handled on the publisher's thread and only records the client; a second handler on the
        /// same topic runs on the UI thread and updates the title.
        /// </summary>
        [EventSubscription("BusinessCore.ClientEditClientChanged", ThreadOption.Publisher)]
        public void OnClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            formattedClient = e.Data;
        }
        #endregion

        protected override void OnSmartPartAdded(object smartPart)
        {
            base.OnSmartPartAdded(smartPart);

            // Nothing is re-fired until a client has been published at least once.
            if (formattedClient == null)
                return;

            // Republishes the current client, scoped to descendants, so a newly added smart part
            // receives the client already being edited.
            EventTopics["BusinessCore.ClientEditClientChanged"].Fire(this, new EventArgs<FormattedClient>(formattedClient), this, PublicationScope.Descendants);
        }

        /// <summary>
        /// Starts creating a new client in the edit view
        /// </summary>
        public virtual void CreateClient()
        {
            editView.CreateClient();
        }

        /// <summary>
        /// Loads the given client into the edit view
        /// </summary>
        /// <param name="clientId"></param>
        public virtual void EditClient(long clientId)
        {
            editView.EditClient(clientId);
        }

        #region Event subscriptions
        /// <summary>
        /// Handler for the client Edited event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("BusinessCore.ClientEditClientChanged", ThreadOption.UserInterface)]
        public void OnClientEditClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            formattedClient = e.Data;
            // EntityID 0 marks an unsaved client, which gets "Client [New]". Otherwise the
            // preferred name is used when it is non-empty, else the full name. For example,
            // PreferredName "" and FullName "A B" give "Client [A B]".
            if (formattedClient.EntityID != 0)
                editViewSpInfo.Title = string.Format("Client [{0}]", !string.IsNullOrEmpty(formattedClient.Entity.PreferredName) ? formattedClient.Entity.PreferredName : formattedClient.Entity.FullName);
            else
                editViewSpInfo.Title = "Client [New]";
            // Pushes the new title to the window shown in MainWorkspace.
            Workspaces["MainWorkspace"].ApplySmartPartInfo(editView, editViewSpInfo);
        }
        #endregion

        protected override void OnActivated()
        {
            base.OnActivated();
            // Activating the WorkItem also brings its view to the front.
            EnsureVisible();
        }

        /// <summary>
        /// Shows the edit view in its workspace
        /// </summary>
        public void EnsureVisible()
        {
            Workspaces["MainWorkspace"].Show(editView);
        }
    }
}
