/*
 * Wraps remote business-core calls with several in-memory caches for clients, matters, matter and
 * employee searches, divisions and individual employees. A read checks its cache first. On a miss
 * it calls BusinessCoreService, translates the result through EntityTranslatorService into a
 * formatted wrapper, and stores that wrapper. Event subscriptions for client, matter-notification
 * and employee commits evict or flush the affected entries, so the next read goes back to the
 * service. Matter and employee state each have their own lock object, and a cached matter is
 * updated in place through SyncContext rather than replaced. The injected BusinessCoreService,
 * WorkItem and SmartClientService properties must be set before any lookup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.EventArgs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using Common.Logging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace LANBEREX.SmartClient.BusinessCore.Services
{
    public class BusinessCoreClientService : BaseModuleService, IBusinessCoreClientService
    {

        /// <summary>
        /// Holds FormattedMatter instances keyed by the matter ID as a decimal string, for example
        /// 42 becomes "42". Reads and adds go through matterCacheLock.
        /// </summary>
        private ICacheManager matterCache;

        /// <summary>
        /// A plain list scanned linearly. Each entry records when it was created, and GetEmployee
        /// drops an entry once it is more than five minutes old.
        /// </summary>
        private IList<LocalCacheItem<FormattedEmployee>> employeeCache;

        /// <summary>
        /// Holds the value most recently produced by GetBusinessCoreConfig, which replaces it on
        /// every call.
        /// </summary>
        private BusinessCoreConfig businessCoreConfig;

        private static readonly ILog Log = LogManager.GetLogger(typeof(BusinessCoreClientService));

        private ICacheManager entityCache;

        /// <summary>
        /// Holds both paged matter searches and matter ID lists. Both kinds of entry expire one
        /// minute after they are added.
        /// </summary>
        private ICacheManager matterSearchCache;

        /// <summary>
        /// Holds employee search results for ten minutes. Any employee commit flushes the whole
        /// cache.
        /// </summary>
        private ICacheManager employeeSearchCache;

        /// <summary>
        /// Entries are added with no expiration, so they stay until a client commit evicts them.
        /// </summary>
        private ICacheManager clientCache;

        private ICacheManager propertyCache;

        /// <summary>
        /// Holds a single entry, under the key "Divisions-All".
        /// </summary>
        private ICacheManager divisionCache;

        private object matterCacheLock = new object();

        private object employeeCacheLock = new object();

        private object businessCoreConfigLock = new object();

        public BusinessCoreClientService()
        {
            matterCache = CreateCache();
            employeeCache = new List<LocalCacheItem<FormattedEmployee>>();
            employeeSearchCache = CreateCache();
            clientCache = CreateCache();
            entityCache = CreateCache();
            matterSearchCache = CreateCache();
            divisionCache = CreateCache();
        }

        protected override void PreloadAync()
        {

        }

        #region Client

        /// <summary>
        /// Not locked. Two concurrent misses both call the service, and the Enterprise Library Add
        /// replaces an item with the same key, so the later wrapper wins.
        /// </summary>
        public FormattedClient GetClientByID(long clientId)
        {
            FormattedClient client = (FormattedClient)clientCache.GetData(clientId.ToString());
            if (client == null)
            {
                client = new FormattedClient(EntityTranslatorService.Translate<Client>(BusinessCoreService.GetClient(clientId)));
                clientCache.Add(clientId.ToString(), client);
            }
            return client;
        }

        [EventSubscription("event://LANBEREX.BusinessCore/ClientCommitted")]
        public void OnClientCommitted(object sender, ChangedEventArgs<Client> e)
        {
            // Evicted for every change type, so the next GetClientByID refetches. A deleted client
            // is also removed from the recently-used list, matched by ClientID.
            clientCache.Remove(e.Entity.ClientID.ToString());
            if (e.ChangeType == ChangedEventType.Deleted)
            {
                SmartClientService.RemoveRecentlyUsed(EntityTranslatorService.Translate<ClientSimpleAggregate>(e.Entity), (ca) => ca.Client.ClientID);
            }
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { protected get; set; }

        #endregion

        #region Matter

        /// <summary>
        /// Returns the one cached instance for the matter's ID. A new wrapper is created only when
        /// none is cached; otherwise the existing one is decorated with the new data.
        /// </summary>
        private FormattedMatter CacheMatter(Matter matter)
        {
            FormattedMatter existing = null;
            bool update = false;
            // Only one FormattedMatter instance per matter ID exists in the cache. Reads and
            // additions are serialized on matterCacheLock.
            lock (matterCacheLock)
            {
                existing = (FormattedMatter)matterCache.GetData(matter.MatterID.ToString());
                if (existing != null)
                {
                    update = true;
                }
                else
                {
                    existing = new FormattedMatter(matter);
                    matterCache.Add(existing.MatterID.ToString(), existing);
                }
            }
            if (update)
            {
                // The cached instance is updated in place on the synchronization context
                // rather than replaced, outside the lock. Holders of the earlier reference see
                // the new data, and the change happens on the context's thread.
                SyncContext.Send(delegate (object s)
                {
                    existing.Decorate(matter);
                }, null);
            }
            return existing;
        }

        public FormattedMatter GetMatterByNumber(string matterNumber)
        {
            // Runs a page-zero, size-one search, so the result can come from the one-minute search
            // cache and is not the instance held in matterCache. Returns null when nothing
            // matches.
            return FindMattersByCriteriaSet(new MatterSearchCriteria() { MatterNumber = matterNumber }, new PageInfo(0, 1)).FirstOrDefault();
        }

        public FormattedMatter GetMatterByID(long matterID)
        {
            return GetMatterByID(matterID, false);
        }

        public FormattedMatter GetMatterByID(long matterID, bool reload)
        {
            // An ID of zero is treated as no matter. It returns null without a remote call or an
            // event.
            if (matterID == 0)
                return null;

            FormattedMatter matter = null;
            // The cache is read under the lock. The remote call and CacheMatter run outside it,
            // and CacheMatter takes the lock itself.
            lock (matterCacheLock)
            {
                matter = (FormattedMatter)matterCache.GetData(matterID.ToString());
            }
            // With reload set, the service is called even on a cache hit, but CacheMatter still
            // decorates the existing instance, so callers keep the same reference.
            if (matter == null || reload)
            {
                MatterAggregate matterAggregate = null;
                try
                {
                    matterAggregate = BusinessCoreService.GetMatterByID(matterID);
                    matter = CacheMatter(EntityTranslatorService.Translate<Matter>(matterAggregate));
                }
                catch (FaultException<MissingDataFault>)
                {
                    return null;
                }
            }

            // Fired globally on every successful return, including cache hits, so subscribers hear
            // about the matter on each lookup.
            WorkItem.EventTopics["MatterUpdated"].Fire(this, new EventArgs<FormattedMatter>(matter), null, PublicationScope.Global);
            return matter;
        }

        [EventSubscription("event://LANBEREX.BusinessCore/MatterNotificationCommitted")]
        public void OnMatterNotificationCommitted(object sender, MatterNotificationUpdatedEventArgs e)
        {
            // Only evicts the entry. The next GetMatterByID builds a new instance, so holders of
            // the old reference no longer receive updates through CacheMatter.
            matterCache.Remove(e.MatterID.ToString());

        }

        public FormattedMatter GetMatterByIDForEditing(long matterId)
        {

            // Builds a fresh wrapper that is never cached, so edits to it leave the shared cached
            // instance untouched until SaveMatter runs.
            return new FormattedMatter(EntityTranslatorService.Translate<Matter>(BusinessCoreService.GetMatterByID(matterId)));
        }

        public PagedList<FormattedMatter> FindMattersByCriteriaSet(MatterSearchCriteria criteria, PageInfo pageInfo)
        {
            return FindMattersByCriteriaSet(criteria, pageInfo, false);
        }

        public PagedList<FormattedMatter> FindMattersByCriteriaSet(MatterSearchCriteria criteria, PageInfo pageInfo, bool reload)
        {
            // The cache key is the serialized criteria and page. Two calls with equal criteria
            // and page share one entry for one minute.
            string searchKey = SerializationUtils.GetString(criteria) + "|" + (pageInfo == null ? string.Empty : SerializationUtils.GetString(pageInfo));
            PagedList<FormattedMatter> matters = null;
            // With reload set, the cached read is skipped but the new result is still added,
            // replacing the entry under the same key.
            if (!reload)
            {
                matters = matterSearchCache.GetData(searchKey) as PagedList<FormattedMatter>;
            }
            if (matters == null)
            {
                matters = LANBEREX.Infrastructure.Library.PagedListBuilder.Build<MatterSimpleAggregate, FormattedMatter>(BusinessCoreService.FindMattersByCriteriaSet(criteria, pageInfo).Results, m =>
                {
                    return new FormattedMatter(EntityTranslatorService.Translate<Matter>(m));
                });

                // The expiry is absolute, one minute from the add, and is not extended when the
                // entry is read.
                matterSearchCache.Add(searchKey, matters, CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 1, 0)));
            }

            return matters;
        }

        /// <summary>
        /// Shares matterSearchCache with the paged search but has no reload option. The key is the
        /// serialized criteria alone, and the "as" cast treats an entry of any other type as a
        /// miss.
        /// </summary>
        public IList<long> FindMatterIdsForClient(MatterIdSearchCriteria criteria)
        {
            string searchKey = SerializationUtils.GetString(criteria);
            object matterIds = matterSearchCache.GetData(searchKey);
            IList<long> ids = matterIds as IList<long>;
            if (ids == null)
            {
                ids = BusinessCoreService.FindMatterIdsByCriteriaSet(criteria);
                matterSearchCache.Add(searchKey, ids, CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 1, 0)));
            }
            return ids;
        }

        #endregion

        #region Person

        public IList<FormattedEmployee> FindEmployeesByCriteria(global::LANBEREX.WebService.ServiceContracts.DataTypes.EmployeeSearchCriteria criteria, bool reload)
        {
            string searchKey = SerializationUtils.GetString(criteria);
            IList<FormattedEmployee> employees = null;
            if (!reload)
            {
                employees = employeeSearchCache.GetData(searchKey) as IList<FormattedEmployee>;
            }
            if (employees == null)
            {
                // The page of size Int32.MaxValue fetches every match in one page. The translated
                // list is cached for ten minutes.
                employees = BusinessCoreService.FindEmployeesByCriteria(criteria, new PageInfo(0, Int32.MaxValue)).Select(ea => new FormattedEmployee(EntityTranslatorService.Translate<Employee>(ea))).ToList();
                employeeSearchCache.Add(searchKey, employees, CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 10, 0)));
            }

            return employees;
        }

        [EventSubscription("event://LANBEREX.BusinessCore/EmployeeCommitted")]
        public void OnEmployeeCommitted(object sender, ChangedEventArgs<Employee> e)
        {
            // Clears every employee search whatever employee changed. The five-minute
            // employeeCache list is left untouched.
            employeeSearchCache.Flush();
        }

        #endregion

        public FormattedEmployee GetEmployeeByUserName(string userName)
        {
            return GetEmployee(null, null, userName);
        }

        public FormattedEmployee GetEmployeeByUserID(long userId)
        {
            return GetEmployee(null, userId, null);

        }

        public FormattedEmployee GetEmployeeByID(long employeeId)
        {
            return GetEmployee(employeeId, null, null);
        }

        /// <summary>
        /// Returns null when no key is given. The cache match requires every key that was supplied,
        /// while the remote call uses only the first supplied key, in the order employee ID, user
        /// ID, then user name.
        /// </summary>
        private FormattedEmployee GetEmployee(long? employeeId, long? userId, string userName)
        {
            if (string.IsNullOrEmpty(userName) && !employeeId.HasValue && !userId.HasValue)
                return null;

            FormattedEmployee employee = null;
            lock (employeeCacheLock)
            {
                // Keys that are not supplied are ignored. For example, GetEmployeeByUserID(7)
                // matches the first entry whose Entity.UserID equals 7, whatever its name or
                // employee ID.
                LocalCacheItem<FormattedEmployee> cachedEmployee = employeeCache.FirstOrDefault(em =>
                    (string.IsNullOrEmpty(userName) || em.Item.UserName == userName) &&
                    (!employeeId.HasValue || em.Item.EmployeeID == employeeId.Value) &&
                    (!userId.HasValue || em.Item.Entity.UserID == userId));

                if (cachedEmployee != null)
                {
                    // An entry created six minutes ago fails this test and is removed, and the
                    // method then falls through to a remote fetch. An entry four minutes old is
                    // returned.
                    if (cachedEmployee.CreatedOn < DateTime.Now.AddMinutes(-5))
                    {
                        employeeCache.Remove(cachedEmployee);
                    }
                    else
                    {
                        employee = cachedEmployee.Item;
                    }

                }
            }

            // The fetch runs outside the lock, so concurrent misses can each add an entry for the
            // same employee. Later lookups take the first match.
            if (employee == null)
            {
                EmployeeAggregate employeeAggregate = null;
                try
                {
                    if (employeeId.HasValue)
                        employeeAggregate = BusinessCoreService.GetEmployeeByID(employeeId.Value);
                    else if (userId.HasValue)
                        employeeAggregate = BusinessCoreService.GetEmployeeByUserID(userId.Value);
                    else if (!string.IsNullOrEmpty(userName))
                        employeeAggregate = BusinessCoreService.GetEmployeeByUserName(userName);
                }
                catch (FaultException<MissingDataFault>)
                {
                    // A missing employee yields null and adds nothing to the list.
                    return null;
                }

                employee = new FormattedEmployee(EntityTranslatorService.Translate<Employee>(employeeAggregate));
                lock (employeeCacheLock)
                {
                    employeeCache.Add(new LocalCacheItem<FormattedEmployee>(employee));
                }
            }

            return employee;
        }

        #region Configuration



        public BusinessCoreConfig GetBusinessCoreConfig()
        {
            // Looked up per user on every call, with no caching. When no setting is stored, a
            // default-constructed BusinessCoreConfig is returned.
            ConfigurationSetting config = ConfigurationService.GetConfig(ConfigScopeType.User, "LANBEREX.BusinessCore.Interface.Constants.ConfigurationNames.BusinessCoreConfig", "Global", Identity.UserID);
            if (config != null)
            {
                businessCoreConfig = ConfigurationUtils.Unpack<BusinessCoreConfig>(config.ConfigData);
            }
            else
            {
                businessCoreConfig = new BusinessCoreConfig();
            }
            return businessCoreConfig;
        }

        #endregion


        #region Property

        public PropertyDataAggregate[] FindProperties(long? propertyTypeId)
        {
            // Passed straight through to the service, with no caching.
            return BusinessCoreService.FindProperties(propertyTypeId);
        }

        #endregion


        /// <summary>
        /// The page argument is not used. All divisions are fetched with a null page and cached
        /// under one key with no expiration.
        /// </summary>
        public Division[] FindDivisions(PageInfo page = null)
        {
            Division[] divisions = (Division[])divisionCache.GetData("Divisions-All");
            if (divisions == null)
            {
                divisions = BusinessCoreService.FindDivisions(null);
                divisionCache.Add("Divisions-All", divisions);
            }
            return divisions;
        }

        public FormattedMatter SaveMatter(FormattedMatter matter)
        {
            // The commit topic is fired to descendant work items before the update aggregate is
            // read from matter.Inner and matter.EmployeeMatters.
            WorkItem.EventTopics["BusinessCore.MatterEditMatterCommit"].Fire(this, new CommitEventArgs<FormattedMatter>(matter), WorkItem, PublicationScope.Descendants);

            // Only the employee ID and association type are sent for each employee link. The
            // service returns the saved matter's ID.
            long answer = BusinessCoreService.SaveMatter(new MatterUpdateAggregate
            {
                Matter = matter.Inner,
                Employees = matter.EmployeeMatters.Select(em => new EmployeeMatterUpdateAggregate()
                {
                    EmployeeID = em.EmployeeID,
                    AssociationTypeID = em.AssociationTypeID,
                }).ToList(),
            });


            // The saved matter is refetched and passed through CacheMatter, so any cached instance
            // for that ID is decorated in place and returned.
            MatterAggregate matterAggregate = BusinessCoreService.GetMatterByID(answer);
            return CacheMatter(EntityTranslatorService.Translate<Matter>(matterAggregate));
        }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
        [ServiceDependency]
        public ISmartClientService SmartClientService { protected get; set; }

        /// <summary>
        /// Pairs an item with its creation time in local time. Both are set once, in the
        /// constructor.
        /// </summary>
        private class LocalCacheItem<T>
        {
            public T Item { get; private set; }

            public DateTime CreatedOn { get; private set; }

            public LocalCacheItem(T item)
            {
                Item = item;
                CreatedOn = DateTime.Now;
            }
        }
    }
}
