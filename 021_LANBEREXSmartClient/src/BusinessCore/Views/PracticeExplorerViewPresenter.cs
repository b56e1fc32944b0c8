/*
 * Acts as the presenter behind the practice explorer view. It sets up the global search targets,
 * runs searches by firing the PerformGlobalSearch topic once per target and gathering what
 * subscribers return, and loads starred clients, active clients and a client's matters on a
 * background path before handing them to view callbacks. Starred and active clients are cached in
 * fields and reused until a caller asks to reload. The client cache is also patched in place when
 * ClientCommitted events arrive. Clients and matters searches are answered by this same class,
 * matched by reference against the targets InitSearch creates, so InitSearch must run before any
 * search can produce those results.
 */
using System;
using System.Linq;
using System.ServiceModel;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts.BusinessCore.Events;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Provides behavior for the <see cref="IPracticeExplorerView"/>.
    /// </summary>
    public class PracticeExplorerViewPresenter : BaseBusinessCorePresenter<IPracticeExplorerView>
    {
        #region Private Fields

        /// <summary>
        /// Stays null until InitSearch runs, which makes it the marker for whether initialization
        /// has already happened.
        /// </summary>
        private System.Collections.Generic.List<GlobalSearchTarget> searchTargets;
        /// <summary>
        /// These two instances are compared by reference in OnPerformGlobalSearch, so only these
        /// exact objects route a search to the client or matter queries.
        /// </summary>
        private GlobalSearchTarget clientsSearchTarget;
        private GlobalSearchTarget mattersSearchTarget;

        /// <summary>
        /// Cache of the first page of up to 200 clients, inactive ones included; it is null until
        /// LoadActiveClients first completes, and OnClientCommitted ignores events while it is
        /// null.
        /// </summary>
        private PagedList<ClientSimpleAggregate> allClientsResults;
        /// <summary>
        /// Cache of recently used clients wrapped for display; it is rebuilt whenever a star is
        /// added or removed so ClientIsStarred stays current.
        /// </summary>
        private System.Collections.Generic.IList<FormattedClient> starredClientResults;

        #endregion

        #region Event Handlers

        /// <inheritdoc/>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion

        #region Search Methods

        /// <summary>
        /// Initialize GlobalSearchTargets available in this view. This method should be called
        /// before the user is presented with the interface.
        /// </summary>
        public void InitSearch()
        {
            // Repeat calls return early, so targets are not added twice and
            // SearchTargetListQueried is not fired again.
            if (searchTargets != null)
            {
                return;
            }

            searchTargets = new System.Collections.Generic.List<GlobalSearchTarget>();

            // The assignment inside Add keeps the reference needed later for the identity checks
            // in OnPerformGlobalSearch.
            searchTargets.Add(clientsSearchTarget = new GlobalSearchTarget("Clients", IconResources.Clients_16, true));
            searchTargets.Add(mattersSearchTarget = new GlobalSearchTarget("Matters", IconResources.Matters_16, false));

            // Allow domain modules to add targets
            var e = new SearchTargetListQueryEventArgs();
            // Subscribers append their own targets to e.SearchTargets; these follow the built-in
            // Clients and Matters entries in the list sent to the view.
            WorkItem.EventTopics["SearchTargetListQueried"].Fire(this, e, null, PublicationScope.Global);
            searchTargets.AddRange(e.SearchTargets);

            View.UpdateLookUp(searchTargets);
        }

        /// <summary>
        /// Search
        /// </summary>
        /// <param name="targets"></param>
        /// <param name="searchPattern"></param>
        /// <param name="callback"></param>
        public void Search(GlobalSearchTarget[] targets, string searchPattern, Action<PagedList<GlobalSearchResult>> callback)
        {
            // Filled by the first delegate and read by the second, so the callback only sees
            // complete results if the second runs after the first has finished.
            var globalResults = new System.Collections.Generic.List<GlobalSearchResult>();

            ExecuteAsync
            (
                e =>
                {
                    // Targets are searched one after another and results are concatenated in
                    // target order, so clients come before matters when both are selected; an
                    // empty targets array produces an empty list.
                    foreach (GlobalSearchTarget target in targets)
                    {
                        GlobalSearchEventArgs eventArgs = new GlobalSearchEventArgs(target, new SearchCriteria(searchPattern));
                        WorkItem.EventTopics["PerformGlobalSearch"].Fire(this, eventArgs, null, PublicationScope.Global);

                        globalResults.AddRange(eventArgs.Results);
                    }
                },
                e =>
                {
                    // The combined results are wrapped with a default PageInfo rather than keeping
                    // any paging returned by individual subscribers.
                    callback(PagedListBuilder.Build(globalResults, new PageInfo()));
                },
                null
            );
        }

        /// <summary>
        /// Queries recently used client aggregates only when nothing is cached yet or reload is
        /// true; otherwise the cached list is returned unchanged.
        /// </summary>
        public void LoadMyClients(string searchPattern, bool reload, Action<PagedList<FormattedClient>> callback)
        {
            ExecuteAsync
            (
                e =>
                {
                    if (starredClientResults == null ||
                        reload)
                    {
                        starredClientResults = base.SmartClientService.FindRecentlyUsed<ClientSimpleAggregate>().Select
                        (
                            ca => new FormattedClient(EntityTranslatorService.Translate<Client>(ca))
                        ).ToList();
                    }
                },
                e =>
                {
                    // PageInfo(0, int.MaxValue) places every starred client on a single page.
                    callback(PagedListBuilder.Build(starredClientResults, new PageInfo(0, int.MaxValue)));
                },
                null
            );
        }

        /// <summary>
        /// Fetches clients with ShowInactive set, first page of 200, and caches the raw aggregates;
        /// the conversion to FormattedClient is repeated on every callback.
        /// </summary>
        public void LoadActiveClients(string searchPattern, bool reload, Action<PagedList<FormattedClient>> callback)
        {
            ExecuteAsync
            (
                e =>
                {
                    if (allClientsResults == null ||
                        reload)
                    {
                        allClientsResults = BusinessCoreService.FindClientsByCriteria
                        (
                            new ClientSearchCriteria() { ShowInactive = true },
                            new PageInfo(0, 200)
                        );
                    }

                },
                e =>
                {
                    callback(PagedListBuilder.Build(allClientsResults, ma => new FormattedClient(EntityTranslatorService.Translate<Client>(ma))));
                },
                null
            );
        }

        /// <summary>
        /// Nothing is cached here, so every call queries all matters for the given client's
        /// ClientID as one unbounded page.
        /// </summary>
        public void LoadMatters(FormattedClient client, Action<PagedList<FormattedMatter>> callback)
        {
            PagedList<FormattedMatter> results = null;

            ExecuteAsync
            (
                e =>
                {
                    var criteria = new MatterSearchCriteria();
                    criteria.ClientID = client.ClientID;
                    results = ModuleService.FindMattersByCriteriaSet(criteria, new PageInfo(0, int.MaxValue));
                },
                e =>
                {
                    callback(results);
                },
                null
            );
        }

        #endregion

        #region Subscriptions

        /// <summary>
        /// Handles only the two built-in targets, matched by reference; targets added by other
        /// modules fall through and are left to their own subscribers. Both queries are capped at
        /// the first 200 hits.
        /// </summary>
        [EventSubscription("PerformGlobalSearch")]
        public void OnPerformGlobalSearch(object sender, GlobalSearchEventArgs e)
        {
            if (ReferenceEquals(e.Target, clientsSearchTarget))
            {
                e.Results = PagedListBuilder.Build
                (
                    BusinessCoreService.FindClientsByCriteria
                    (
                        new ClientSearchCriteria() { QuickSearchText = e.Criteria.SearchPattern },
                        new PageInfo(0, 200)
                    ),
                    ca =>
                    {
                        FormattedClient client = new FormattedClient(EntityTranslatorService.Translate<Client>(ca));

                        return new GlobalSearchResult()
                        {
                            Glyph = IconResources.Clients_16,
                            Title = client.FullName,
                            Breadcrumb = "Clients",
                            Target = client
                        };
                    }
                );

            }
            else if (ReferenceEquals(e.Target, mattersSearchTarget))
            {
                // Matter titles join the number and details, so a matter numbered 12 with details
                // "Lease" shows as "12: Lease", with the client name as breadcrumb.
                e.Results = PagedListBuilder.Build
                (
                    ModuleService.FindMattersByCriteriaSet
                    (
                        new MatterSearchCriteria() { Keywords = e.Criteria.SearchPattern }
                        , new PageInfo(0, 200)
                    ),
                    matter =>
                    {
                        return new GlobalSearchResult()
                        {
                            Glyph = IconResources.Matters_16,
                            Title = matter.MatterNumber + ": " + matter.Details,
                            Breadcrumb = matter.ClientName,
                            Target = matter
                        };
                    }
                );
            }
        }

        [EventSubscription("event://LANBEREX.BusinessCore/MatterCommitted", ThreadOption.UserInterface)]
        public void OnMatterCommitted(object sender, MatterCommittedEventArgs e)
        {
            // Runs on the UI thread, translates the committed matter and passes it straight to the
            // view; none of the caches is touched.
            View.UpdateData(new ChangedEventArgs<Matter>(e.ChangeType, EntityTranslatorService.Translate<Matter>(e.Entity)));
        }

        [EventSubscription("event://LANBEREX.BusinessCore/ClientCommitted", ThreadOption.UserInterface)]
        public void OnClientCommitted(object sender, ChangedEventArgs<Client> e)
        {
            // Don't do anything if we don't have a client cache to work with
            if (allClientsResults is null)
            {
                return;
            }

            // If there are any clients that match the comitted client, remove them
            var existing = allClientsResults.FirstOrDefault(cs => cs.Client.ClientID == e.Entity.ClientID);
            if (existing != null)
            {
                // The list is rebuilt without the matching entry, keeping the original page index
                // and size.
                allClientsResults = PagedListBuilder.Build(allClientsResults.Where(cs => !ReferenceEquals(cs, existing)), new PageInfo(allClientsResults.PageIndex, allClientsResults.PageSize));
            }

            // If the client was not deleted, add it to the cache
            if (e.ChangeType != ChangedEventType.Deleted)
            {
                // An update is therefore a removal followed by an append. For example, an edited
                // client with ID 7 loses its old entry and the new one goes to the end, a deletion
                // only removes it, and an addition only appends.
                allClientsResults.Add(EntityTranslatorService.Translate<ClientSimpleAggregate>(e.Entity));
            }

            // The view is told about the change even when the cache held no matching entry.
            View.UpdateData(e);
        }

        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/RecentlyUsedEntityUpdated", ThreadOption.UserInterface)]
        public void OnRecentlyUsedEntityUpdated(object sender, ChangedEventArgs<object> e)
        {
            var entity = e.Entity;
            // Only client aggregates trigger a starred refresh; changes to other recently used
            // entity types are ignored.
            if (entity != null && entity is ClientSimpleAggregate)
            {
                View.UpdateStarredClients();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// send a request to service for unstar a client 
        /// </summary>
        /// <param name="formattedClient"></param>
        public void ClientRemoveStar(FormattedClient formattedClient)
        {
            // Runs synchronously on the caller's thread, and ClientID is used as the key that
            // identifies which recently used entry to drop. The list is then re-read so the cache
            // matches the service.
            SmartClientService.RemoveRecentlyUsed<ClientSimpleAggregate>(EntityTranslatorService.Translate<ClientSimpleAggregate>(formattedClient.Inner), ca => ca.Client.ClientID);
            starredClientResults = SmartClientService.FindRecentlyUsed<ClientSimpleAggregate>().Select(ca => new FormattedClient(EntityTranslatorService.Translate<Client>(ca))).ToList();
        }

        /// <summary>
        /// send a request to service for star a client 
        /// </summary>
        /// <param name="formattedClient"></param>
        public void ClientAddStar(FormattedClient formattedClient)
        {
            // Records the client under its ClientID key and then reloads the starred cache the
            // same way ClientRemoveStar does.
            SmartClientService.RecordRecentlyUsed(EntityTranslatorService.Translate<ClientSimpleAggregate>(formattedClient.Inner), ca => ca.Client.ClientID);
            starredClientResults = SmartClientService.FindRecentlyUsed<ClientSimpleAggregate>().Select(ca => new FormattedClient(EntityTranslatorService.Translate<Client>(ca))).ToList();
        }

        /// <summary>
        /// Determines if the Client is starred.
        /// </summary>
        /// <returns></returns>
        public bool ClientIsStarred(FormattedClient subjectClient)
        {
            // Guard against null collections.
            if (starredClientResults == null)
            {
                return false;
            }

            // Membership uses FormattedClient's equality, which is reference equality unless that
            // type overrides Equals.
            return starredClientResults.Contains(subjectClient);
        }

        /// <summary>
        /// Invokes the actions to create a new matter.
        /// </summary>
        /// <param name="formattedClient"></param>
        public void CreateMatter(FormattedClient formattedClient)
        {
            // Runs the create-matter action in the parent WorkItem, passing the chosen client as
            // the target.
            ActionCatalog.Execute("O:BusinessCore.CreateNewMatter", WorkItem.Parent, this, new MatterActionTarget() { Client = formattedClient });
        }

        /// <summary>
        /// Invokes the actions to create a new client.
        /// </summary>
        public void CreateClient()
        {
            // Same action mechanism as CreateMatter, with no target because a new client has no
            // context yet.
            ActionCatalog.Execute("O:BusinessCore.CreateNewClient", WorkItem.Parent, this, null);
        }

        #endregion
    }
}
