/*
 * Hosts the integrated client edit view as a window in the main workspace and keeps that window's
 * title in step with the client being edited. The view and its window info are created by
 * overrides, and the info is applied to the workspace again when the run starts and on each
 * client-changed event. The last FormattedClient received is cached. It is re-published to
 * descendants whenever a smart part is added, and when the view asks to close it is used to check
 * in any documents of the linked Jalravel client that the current user has checked out on this
 * machine.
 */
using LANBEREX.BusinessCore.Library.Expressions;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Util;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.BusinessCore.Client.Views;
using IxmeVex.Jalravel.Interface.Services;
using System;
using System.ComponentModel;
using System.Drawing;

namespace IxmeVex.BusinessCore.Client.WorkItems
{
    public class ClientEditWorkItem : EntityEditWorkItem
    {
        #region Instance Fields

        /// <summary>
        /// Set by CreateEntityEditView; OnRunStarted, CreateClient, EditClient, EnsureVisible and
        /// DisplayTab all dereference it, so they assume that method has run.
        /// </summary>
        private IntegratedClientEditView editView;
        private WindowSmartPartInfo editViewSpInfo;
        private FormattedClient formattedClient;

        #endregion

        #region Methods

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();

            Workspaces["MainWorkspace"].ApplySmartPartInfo(editView, editViewSpInfo);
        }

        #region Create & Edit

        protected override IIntegratedEntityEditView CreateEntityEditView()
        {
            return this.editView = SmartParts.AddNew<IntegratedClientEditView>();
        }

        protected override Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo GetSmartPartInfo()
        {
            // Created on first call and cached, so later callers and the title updates all change
            // the same object the workspace shows; the title stays a placeholder until a client
            // arrives.
            return this.editViewSpInfo ?? (this.editViewSpInfo = new WindowSmartPartInfo()
            {
                Title = "Client [Loading...]",
                Icon = Icon.FromHandle(IconResources.Clients_16.GetHicon())
            });
        }

        [EventSubscription("BusinessCore.ClientEditClientChanged")]
        public void OnClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            this.formattedClient = e.Data;
        }

        [EventSubscription("BusinessCore.ClientEditQueryClose", Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface)]
        public void OnClientClosing(object sender, CancelEventArgs e)
        {
            // Skips check-in when no client is cached, when ClientID is -1, or when the
            // cms.checkin.dialog.show setting, read with true as its default, is false.
            if (this.formattedClient == null || this.formattedClient.ClientID == -1L || !CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog.show", true))
                return;

            // A client with no linked Jalravel record has no documents to check in.
            int? jalravelID = this.IntegrationService.GetJalravelID("Client", this.formattedClient.ClientID);
            bool hasValue = jalravelID.HasValue;

            if (!hasValue)
                return;

            // Gets the logged-on user's documents for the linked record; the helper then narrows
            // them to those checked out to this user on this machine before checking them in.
            var documentsByUser = BusinessAdapter.Instance.Document.GetDocumentsByUser(Authentication.Instance.LoggedOnUser.ID, jalravelID.Value);
            IClientInfoDescriptor clientDescriptor = BusinessAdapter.Instance.Client.GetClientDescriptor(jalravelID.Value);

            // Without a descriptor there is nothing to check documents in against, so the method
            // returns; this handler never sets Cancel, so the close goes ahead either way.
            if (clientDescriptor == null)
                return;

            var documentsCheckedOutToCurrentUserOnCurrentMachine = DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(documentsByUser);

            DocumentCheckinHelper.CheckinDocuments(clientDescriptor, documentsCheckedOutToCurrentUserOnCurrentMachine, clientDescriptor.Name);
        }

        protected override void OnSmartPartAdded(object smartPart)
        {
            base.OnSmartPartAdded(smartPart);

            if (this.formattedClient == null)
                return;

            // Sends the cached client to descendant subscribers, so a newly added smart part
            // receives the current client without waiting for the next change.
            this.EventTopics["BusinessCore.ClientEditClientChanged"].Fire(this, new EventArgs<FormattedClient>(this.formattedClient), this, PublicationScope.Descendants);
        }

        public virtual void CreateClient()
        {
            editView.CreateClient();
        }

        public virtual void EditClient(long c1ClientId, IClientInfoDescriptor oeCientDes)
        {
            this.editView.EditClient(c1ClientId, oeCientDes);
        }

        [EventSubscription("BusinessCore.ClientEditClientChanged", Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface)]
        public void OnClientEditClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            // Both this handler and OnClientChanged subscribe to this topic and set the cached
            // client; this one also updates the window title.
            this.formattedClient = e.Data;

            // An EntityID of 0 is titled Client [New]; any other ID is titled with the sort name
            // the expression computes from the wrapped entity.
            if (this.formattedClient.EntityID != 0L)
                this.editViewSpInfo.Title = string.Format("Client [{0}]", EntityExpressions.EntitySortName().Invoke(this.formattedClient.Entity.Inner));
            else
                this.editViewSpInfo.Title = "Client [New]";

            // Applying the info again is what makes the workspace show the new title.
            this.Workspaces["MainWorkspace"].ApplySmartPartInfo(editView, editViewSpInfo);
        }

        protected override void OnActivated()
        {
            base.OnActivated();
        }

        #endregion

        public void EnsureVisible()
        {
            // Activates the parent form only when the view sits in a form that has an MDI parent;
            // otherwise it does nothing.
            if (this.editView.ParentForm == null || this.editView.ParentForm.MdiParent == null)
                return;

            this.editView.ParentForm.Activate();
        }

        public void DisplayTab(string tabName)
        {
            this.editView.DisplayTab(tabName);
        }
        #endregion

        #region Dependent Services

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        #endregion
    }
}
