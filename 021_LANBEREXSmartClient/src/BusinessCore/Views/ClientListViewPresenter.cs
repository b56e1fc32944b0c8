/*
 * Drives the client list: when the view is ready it fills it with recently used clients, runs
 * paged client searches in the background and pushes the results back to the view, and opens,
 * creates or deletes clients through the work item and services. The last search criteria and page
 * are kept in fields so Reload can repeat that search after a client is committed. Creating a
 * client opens an edit view in a new child work item. That item's commit event is relayed to this
 * presenter's work item and its descendants, where OnClientEditClientCommitted reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Properties;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Presenter for ClientListView
    /// </summary>
    public class ClientListViewPresenter : BaseBusinessCorePresenter<IClientListView>
    {
        /// <summary>
        /// Last loaded list, written both by the background search and by the recently used lookup;
        /// the search completion handler hands it to the view.
        /// </summary>
        private IPagedList<FormattedClient> clients;

        /// <summary>
        /// Criteria of the last search, which Reload reuses.
        /// </summary>
        private ClientSearchCriteria criteria;

        /// <summary>
        /// Page of the last search whose work step finished; it stays null until then, which makes
        /// Reload do nothing.
        /// </summary>
        private PageInfo currentPage;

        public override void OnViewReady()
        {
            base.OnViewReady();
            // Runs synchronously, so the view shows recently used clients before any search has
            // run.
            LoadRecentlyUsedClients();
        }

        /// <summary>
        /// Handles the OnCloseView event.
        /// </summary>
        public override void OnCloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Searches using the specified UI criteria.
        /// </summary>
        /// <param name="uiCriteria">The UI criteria.</param>
        /// <param name="pageInfo">The page info.</param>
        public void Search(
            UIClientSearchCriteria uiCriteria,
            PageInfo pageInfo)
        {
            criteria = uiCriteria.GetServiceCriteria();
            // Inactive clients are always included, whatever value the UI criteria carried.
            criteria.ShowInactive = true;
            FindByCriteria(criteria, pageInfo);
        }

        /// <summary> 
        /// Creates a new client.
        /// </summary>
        public void CreateClient()
        {
            // The edit view gets its own work item under the root rather than under this
            // presenter's work item, so its commit event is raised there and has to be relayed
            // through OnClientCommitted.
            WorkItem workItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();

            // Subscribes by method name on the UI thread, so renaming OnClientCommitted breaks
            // this subscription.
            workItem.EventTopics["BusinessCore.ClientEditClientCommitted"].AddSubscription(this, "OnClientCommitted", workItem, ThreadOption.UserInterface);

            ClientEditView view = workItem.SmartParts.AddNew<ClientEditView>();

            SmartPartInfo info = new SmartPartInfo(Resources.ClientEdit_TitleNew, Resources.ClientEdit_TitleNew);
            workItem.Workspaces["MainWorkspace"].Show(view, info);
            view.CreateClient();


        }

        /// <summary>
        /// this event is fired when a new client is committed in another work item. It needs to be passed along.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void OnClientCommitted(
            object sender,
            EventArgs<FormattedClient> e)
        {
            // Re-fires the committed client on this presenter's work item with descendant scope,
            // which reaches this presenter's own subscription below.
            WorkItem.EventTopics["BusinessCore.ClientEditClientCommitted"].Fire(sender, e, WorkItem, PublicationScope.Descendants);
        }

        /// <summary>
        /// Opens the client view.
        /// </summary>
        /// <param name="formattedClient">The client.</param>
        public void OpenClient(FormattedClient formattedClient)
        {
            // Opening is handed to the action catalog with only the client ID; the action name
            // string must match a registered action.
            ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem, this, formattedClient.ClientID);
        }

        public void DeleteClient(FormattedClient selected)
        {
            BusinessCoreService.DeleteClient(selected.ClientID);
        }
        /// <summary>
        /// Reloads the data
        /// </summary>
        public void Reload()
        {
            // There is nothing to repeat until a search has finished its work step.
            if (currentPage == null)
                return;

            FindByCriteria(criteria, currentPage);
        }

        /// <summary>
        /// Finds the clients by criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="page">The page.</param>
        private void FindByCriteria(
            ClientSearchCriteria criteria,
            PageInfo page)
        {
            // Null criteria means there is no search to run, so the view falls back to recently
            // used clients.
            if (criteria != null)
            {
                this.criteria = criteria;
                // Without a page from the caller, the default PageInfo(0, 200) is used.
                if (page == null)
                    page = new PageInfo(0, 200);
                // The first delegate runs the service call through ExecuteAsync; the second runs
                // on completion and either reports the error or updates the view.
                ExecuteAsync(
                    state =>
                    {
                        clients = new ItemTrackingList<FormattedClient>(
                            PagedListBuilder.Build(
                                    BusinessCoreService.FindClientsByCriteria(
                                        criteria, page),
                                    (ca) =>
                                    new FormattedClient(
                                   EntityTranslatorService.Translate<Client>(ca))));

                        // Set only after the list is built, so a call that throws keeps the
                        // previous page for Reload.
                        currentPage = page;
                    }, state =>
                    {
                        if (state.Error != null)
                        {
                            // On failure the view keeps its previous contents, and the user sees
                            // only this dialog.
                            ShowMessageDialog("An error occurred while searching for clients. Please try again later", "Client List", MessageBoxButtons.OK);
                            return;
                        }
                        View.OnUpdateView(clients);
                    }, null);
            }
            else
            {
                LoadRecentlyUsedClients();
            }
        }

        private void LoadRecentlyUsedClients()
        {
            // The list is wrapped for the view in the same way as search results.
            View.OnUpdateView(new ItemTrackingList<FormattedClient>(FindCommonlyUsedClients()));
        }

        private IList<FormattedClient> FindCommonlyUsedClients()
        {
            // Deleted clients are dropped before translation, and a page size of int.MaxValue puts
            // every remaining client on one page. Example: five recent entries with one deleted
            // give a single page of four.
            clients = PagedListBuilder.Build(
                SmartClientService.FindRecentlyUsed<ClientSimpleAggregate>()
                    .Where(cl => !cl.Client.IsDeleted)
                    .Select(
                        (cs) =>
                        new FormattedClient(
                            EntityTranslatorService.Translate<Client>(cs))).ToList(),
                        new PageInfo(0, int.MaxValue));
            return clients;
        }

        /// <summary>
        /// Called when a client is committed
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data holding the committed client.</param>
        [EventSubscription("BusinessCore.ClientEditClientCommitted")]
        public void OnClientEditClientCommitted(object sender, EventArgs<FormattedClient> e)
        {
            // Repeats the last search so a created or edited client shows up; it does nothing if
            // no search has run.
            Reload();
        }

    }
}
