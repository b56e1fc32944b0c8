/*
 * Loads a client into the edit view, commits it and manages its access list, passing state to
 * other parts through work-item event topics. LoadClient fetches the client, wraps it in a
 * FormattedClient held in formattedClient, records it as recently used, pushes it to the view,
 * shows any alert text, then starts a background alert lookup. Commit, ManagePermission and the
 * notify helpers all read or replace that same formattedClient, so LoadClient must run before any
 * of them. A commit fires a request topic and, if still handled, publishes committed events at
 * work-item, descendant and global scope.
 */
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using log4net;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.BusinessCore.Client.Properties;
using IxmeVex.Jalravel.Interface.Services;
using System;
using System.Text;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using LANBEREX.BusinessCore.Interface.Security;
using Microsoft.Practices.CompositeUI;


namespace IxmeVex.BusinessCore.Client.Views
{
    public class IntegratedClientEditViewPresenter : SmartClientPresenter<IIntegratedClientEditView>
    {
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IxmeVex.Jalravel.Interface.Services.IIntegrationService IntegrationService { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IxmeVex.Jalravel.Interface.Services.IRulesEngine RulesService { get; set; }

        /// <summary>
        /// The one client this presenter works on; it is replaced on load, after a commit handler
        /// substitutes it and on each ManagePermission refresh.
        /// </summary>
        private FormattedClient formattedClient;

        private IClientInfoDescriptor oeClientDes; 

        /// <summary>
        /// If any step fails, the view is closed and the exception rethrown, so the caller never
        /// keeps a half-loaded view open.
        /// </summary>
        public void LoadClient(long c1ClientID, IClientInfoDescriptor oeClientDes)
        {
            try
            {
                //load client
                LANBEREX.Infrastructure.Domain.Client cl = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(BusinessCoreService.GetClient(c1ClientID));
                formattedClient = new FormattedClient(cl);
                this.oeClientDes = oeClientDes;

                //update recently used
                SmartClientService.RecordRecentlyUsed<ClientSimpleAggregate>(
                    EntityTranslatorService.Translate<ClientSimpleAggregate>(cl),
                    fc => fc.Client.ClientID);

                // Runs after formattedClient is assigned because the changed event carries that
                // object to descendant views.
                NotifyClientChanged();

                //update view's data
                View.OnUpdateData(formattedClient, oeClientDes);

                AlertMessage(oeClientDes);
                //Get matter alerts
                LoadMatterAlerts(c1ClientID);
            }
            catch
            {
                CloseView();
                throw;
            }
        }

        /// <summary>
        /// Commits the Client.
        /// </summary>
        public void Commit()
        {
            //case: client create mode.
            bool creatingNew = formattedClient.ClientID == 0;
            // Handled starts as true, so the commit counts as done unless a subscriber clears it;
            // with no subscribers the committed notifications still fire.
            var eventArgs = new CommitEventArgs<FormattedClient>(formattedClient);
            eventArgs.Handled = true;
            // Fired within this work item only, so the save handler that answers must live in the
            // same work item.
            WorkItem.EventTopics["BusinessCore.ClientEditClientCommit"].Fire(this, eventArgs, WorkItem,
                PublicationScope.WorkItem);

            // When a handler sets Handled to false, nothing is republished and the view keeps its
            // current data.
            if (eventArgs.Handled)
            {
                // save handler may have substitute state object.
                formattedClient = eventArgs.State;

                //Commit successfully
                NotifyClientCommitted(creatingNew);

                // ensure all updated values are shown in UI.
                View.OnUpdateData(formattedClient, oeClientDes);
            }
        }

        /// <summary>
        /// Managers the permission.
        /// </summary>
        public void ManagePermission()
        {
            // Refresh to get new state
            var client = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(BusinessCoreService.GetClient(formattedClient.ClientID));
            // The fresh copy replaces formattedClient before the ACL action runs, so the action
            // edits the latest state rather than what was loaded earlier.
            formattedClient = new FormattedClient(client);
            var acl = formattedClient.ACL;
            ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this,
                new ACLConfigTarget() {
                    Resource =
                        formattedClient.Inner, Operations = typeof (MatterOperations)
                });

            // Check whether permission really done change.
            if (!ReferenceEquals(formattedClient.ACL, acl))
            {
                // Only runs when formattedClient.ACL no longer returns the object captured before
                // the action, which is taken to mean permissions changed. LabelIDs is split on
                // commas and pipes, empty pieces are dropped and the rest parsed, so "3,|7"
                // becomes [3, 7]; blank or null gives null, and a non-numeric piece makes
                // long.Parse throw.
                var client1 = new ClientUpdateSimpleAggregate
                {
                    ClientID = formattedClient.ClientID,
                    DebtorPlanID = formattedClient.DebtorPlanID,
                    RateSetID = formattedClient.RateSetID,
                    BillingRateSetID  = formattedClient.BillingRateSetID,
                    DefaultPaymentTerm = formattedClient.DefaultPaymentTerm,
                    CostCentreID = formattedClient.CostCentreID,
                    InvoiceTemplateID = formattedClient.InvoiceTemplateID,
                    LabelIDs = 
                        formattedClient.LabelIDs == null || string.IsNullOrWhiteSpace(formattedClient.LabelIDs)
                            ? null
                            : formattedClient.LabelIDs.Split(new[] { ',', '|' })
                                .Where(l => !string.IsNullOrEmpty(l))
                                .Select(lb => long.Parse(lb)).ToArray(),
                    ACLGuid = formattedClient.ACLGuid
                };
                BusinessCoreService.SaveClientUpdate(client1);
                // Descendant views are refreshed only after the save call returns.
                NotifyClientChanged();
            }
        }

        /// <summary>
        /// Notifies the client committed.
        /// </summary>
        /// <param name="creatingNew">if set to <c>true</c> [creating new].</param>
        private void NotifyClientCommitted(bool creatingNew)
        {
            string workitemID =
                $"workitem://BusinessCore/EditClient/{formattedClient.ClientID}";

            if (WorkItem.ID != workitemID)
            {
                WorkItem.ID = workitemID;
            }
            WorkItem.EventTopics["BusinessCore.ClientEditClientCommitted"]
                .Fire(this, new EventArgs<FormattedClient>(formattedClient), WorkItem,
                    PublicationScope.Descendants);

            // Published globally with a null work item; creatingNew picks Created for a first save
            // and Changed otherwise.
            WorkItem.EventTopics["event://LANBEREX.BusinessCore/ClientCommitted"]
                .Fire(this,
                    new ChangedEventArgs<LANBEREX.Infrastructure.Domain.Client>(
                        creatingNew ? ChangedEventType.Created : ChangedEventType.Changed, formattedClient.Inner),
                    null, PublicationScope.Global);

            // BusinessCore Client updated. so record change to recents service
            SmartClientService.RecordRecentlyUsed<ClientSimpleAggregate>(
                EntityTranslatorService.Translate<ClientSimpleAggregate>(formattedClient.Inner),
                fc => fc.Client.ClientID);
        }


        private void AlertMessage(IClientInfoDescriptor clientDes)
        {

            if (clientDes == null)
                return;
            // Looks the client up again by the descriptor's ID; a null descriptor or an unknown ID
            // ends the method without a dialog.
            IClientInfo client_info = ClientMgmtSession.Session.GetClientByID(clientDes.ID);
            if (client_info == null)
                return;
            string alert = EntityUtil.Instance.Alert(client_info);
            IDataDrivenInfo aggregate_client_info = EntityUtil.GetAggregatedEntity(client_info);
            // The aggregated entity's alert is added only when it is a different object from the
            // client itself, so the same text is not shown twice.
            if (aggregate_client_info != null &&
                !object.ReferenceEquals(aggregate_client_info, client_info))
            {
                StringBuilder buf = new StringBuilder();
                buf.Append(alert);
                string aggr_alert = EntityUtil.Instance.Alert(aggregate_client_info);
                if (!string.IsNullOrWhiteSpace(aggr_alert))
                {
                    // A line break goes in only when both parts have text: "A" and "B" give "A",
                    // newline, "B", while "" and "B" give just "B".
                    if (buf.Length > 0)
                        buf.AppendLine();
                    buf.Append(aggr_alert);
                }
                alert = buf.ToString();
            }

            // A warning dialog appears only if the combined text has something other than
            // whitespace; the caption is the current domain name followed by ": Alert".
            if (!string.IsNullOrWhiteSpace(alert))
            {
                ShowMessageDialog(alert,
                    string.Format("{0}: Alert", DomainManager.Instance.Domain),
                    MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// The rules lookup runs on the thread pool and the continuation runs on the
        /// synchronization context current at the call, so this must be called from the UI thread
        /// for View.UpdateAlert to run there.
        /// </summary>
        public void LoadMatterAlerts(long clientID)
        {
            Task.Run<AlertResult>(() => RulesService.FindAlerts(new ConditionArgs()
            { TargetType = "Client", TargetID = clientID })
            ).ContinueWith(t => View.UpdateAlert(t.Result, string.Empty), 
            TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void NotifyClientChanged()
        {
            // force refresh for all views (on browser panel).
            WorkItem.EventTopics["BusinessCore.ClientEditClientChanged"]
                .Fire(this, new EventArgs<FormattedClient>(formattedClient),
                    WorkItem, PublicationScope.Descendants);
        }

    }
}
