using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Services
{
    /// <summary>
    /// Service for handling various Accounting Cache Operations.
    /// </summary>
    public class AccountingClientService : BaseModuleService, IAccountingClientService, IBuilderAware
    {
        #region Cache Keys

        private const string MatterAccountSummaryCacheName = "AccountingClientService.MatterAccountSummaryCacheName";
        private const string TaskTypeListCacheName = "AccountingClientService.TaskTypeListCacheName";
        private const string BillingGradeListCacheName = "AccountingClientService.BillingGradeListCacheName";
        private const string DisbursementCategoryCacheName = "AccountingClientService.DisbursementCategoryCacheName";
        private const string AccountingDivisionCacheKey = "AccountingClientService.AccountingDivisionCacheKey";
        private const string TaxCodeCacheKey = "AccountingClientService.TaxCodeDefinitionCacheKey";
        private const string AccountCategoryKey = "AccountingClientService.AccountCategoryKey";
        private const string PaymentMethodCacheKey = "AccountingClientService.PaymentMethodCacheKey";
        private const string AccountingConfigCacheKey = "AccountingClientService.AccountingConfigCacheKey";
        private const string OfficeSurchargeConfigCacheKey = "AccountingClientService.OfficeSurchargeConfigCacheKey";
        private const string CountryCacheKey = "AccountingClientService.CountryCacheKey";
        private const string CurrencyCacheKey = "AccountingClientService.CurrencyCacheKey";
        private const string TimeEntryRestrictionCacheKey = "AccountingClientService.TimeEntryRestrictionCacheKey";
        #endregion

        #region Private Members
        
        // This is used for storing matter account summaries. Generally should be cleared out regularly when any changes occur later.
        // There is no list equivalent because there are either less of these kinds of objects, so it makes more sense to just cache individually.
        private ICacheManager matterAccountSummaryCache = null;

        // This is used for most general lookups that are used repeatedly but are unlikely to change often
        private ICacheManager generalLookUpCache = null;

        private ICacheManager matterBillingPlanCache = null;

        // This cache manager exists only to cache results from the AccountingService.WorkItemEntryPostingIsPermitted 
        // method to ensure a smooth UI reaction when navigation around time entry screens.
        private ICacheManager timeEntryRestrictionCache = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The default constructor.
        /// </summary>
        /// <param name="workItem">Injected Smart Client workitem.</param>
        [InjectionConstructor]
        public AccountingClientService([ServiceDependency] WorkItem workItem)
        {
            matterAccountSummaryCache = CreateCache();
            generalLookUpCache = CreateCache();
            matterBillingPlanCache = CreateCache();
            timeEntryRestrictionCache = CreateCache();
            imageList = new ImageList();
            extensionToIndex = new Dictionary<string, int>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Implementation of the IBuilderAware interface.
        /// </summary>
        /// <param name="id"></param>
        void IBuilderAware.OnBuiltUp(string id)
        {
        }

        /// <summary>
        /// Implementation of the IBuilderAware interface.
        /// </summary>
        void IBuilderAware.OnTearingDown()
        {
        }

        /// <summary>
        /// Returns an analysed list of task types that a matter could be assigned to.
        /// </summary>
        /// <returns>ReadOnlyCollection of FormattedTaskType.</returns>
        public IList<FormattedTaskType> FindTaskTypes()
        {
            IList<FormattedTaskType> taskTypes = generalLookUpCache.GetData(TaskTypeListCacheName) as IList<FormattedTaskType>;
            if (taskTypes == null)
            {
                taskTypes = new List<FormattedTaskType>();

                TaskTypeConfig config = null;

                // If the config cannot be read for any reason, task types load without user
                // shortcuts instead of failing.
                try
                {
                    ConfigurationSetting cs = ConfigurationService.GetConfig(ConfigScopeType.System, "config://SelbeRa/Accounting/TaskTypeConfig", "Global", Identity.UserID);
                    if (cs != null)
                    {
                        config = cs.ConfigData.Unpack<TaskTypeConfig>();
                    }
                }
                catch
                {
                }

                var ttArray = AccountingService.FindWorkItemTaskTypes(new WorkItemTaskTypeCriteria());
                foreach (TaskType taskType in ttArray)
                {
                    FormattedTaskType fTaskType = new FormattedTaskType(taskType);
                    taskTypes.Add(fTaskType);

                    // Shortcuts are matched by task type name, so a renamed task type loses its
                    // shortcut.
                    if (config != null && config.UserShortcuts.ContainsKey(fTaskType.TaskTypeName))
                    {
                        fTaskType.Shortcut = config.UserShortcuts[fTaskType.TaskTypeName];
                    }
                }
                // An empty list is cached too, so a server that returns no task types is not asked
                // again until the 30-minute expiry or a change event.
                generalLookUpCache.Add(TaskTypeListCacheName, taskTypes,
                    CacheItemPriority.Normal, null,
                    new AbsoluteTime(new TimeSpan(0, 30, 0)));
            }
            // A read-only copy is returned so callers cannot add to or remove from the cached
            // list. The FormattedTaskType objects are still shared with the cache.
            return taskTypes.ToList().AsReadOnly();
        }
        #endregion

        /// <summary>
        /// Get a Task Type by its ID.
        /// </summary>
        /// <param name="taskTypeId">ID of task type to retrieve.</param>
        /// <returns>Task Type if found.</returns>
        public FormattedTaskType GetTaskTypeByID(long taskTypeId)
        {
            return FindTaskTypes().FirstOrDefault(tt => tt.TaskTypeID == taskTypeId);
        }

        /// <summary>
        /// Returns a list of disbursement categories.
        /// </summary>
        /// <returns>ReadOnlyCollection of FormattedDisbursementCategory.</returns>
        public IList<FormattedDisbursementCategory> FindDisbursementCategories()
        {
            IList<FormattedDisbursementCategory> cats = generalLookUpCache.GetData(DisbursementCategoryCacheName) as IList<FormattedDisbursementCategory>;
            if (cats == null)
            {
                // Stored as an array. The as-cast on the next read still succeeds because arrays
                // implement IList<T>.
                cats = AccountingService.FindDisbursementCategories(new DisbursementCategorySearchCriteria()).Select(dc => new FormattedDisbursementCategory(dc)).ToArray();
                generalLookUpCache.Add(DisbursementCategoryCacheName, cats,
                    CacheItemPriority.Normal, null,
                    new AbsoluteTime(new TimeSpan(0, 30, 0)));
            }

            return cats.ToList().AsReadOnly();
        }

        /// <summary>
        /// Get a division by its division ID.
        /// </summary>
        /// <param name="divisionId">The division ID.</param>
        /// <returns>An accounting division object.</returns>
        public AccountingDivision GetDivisionByID(long divisionId)
        {
            IList<AccountingDivision> divList = (IList<AccountingDivision>)generalLookUpCache.GetData(AccountingDivisionCacheKey);
            if (divList == null)
            {
                divList = AccountingService.FindAccountingDivisions().Select(ad => EntityTranslatorService.Translate<AccountingDivision>(ad)).ToList();
                generalLookUpCache.Add(AccountingDivisionCacheKey, divList, CacheItemPriority.Normal, null,
                    new AbsoluteTime(new TimeSpan(0, 5, 0)));
            }

            // Returns null when no division has that ID.
            return divList.FirstOrDefault(ad => ad.DivisionID == divisionId);
        }

        /// <summary>
        /// Get a division by its associated journal ID.
        /// </summary>
        /// <param name="journalId">The journal ID.</param>
        /// <returns>An accounting division object.</returns>
        public AccountingDivision GetDivisionByJournalID(long journalId)
        {
            IList<AccountingDivision> divList = (IList<AccountingDivision>)generalLookUpCache.GetData(AccountingDivisionCacheKey);
            if (divList == null)
            {
                divList = AccountingService.FindAccountingDivisions().Select(ad => EntityTranslatorService.Translate<AccountingDivision>(ad)).ToList();
                // This adds the same key as GetDivisionByID but with no expiration. Whichever
                // method fills the cache first sets how long the division list lasts.
                generalLookUpCache.Add(AccountingDivisionCacheKey, divList);
            }

            // A division matches if the journal is either its office journal or its trust journal.
            // The first match in the cached order wins.
            return divList.FirstOrDefault(ad => ad.OfficeJournalID == journalId || ad.TrustJournalID == journalId);
        }

        /// <summary>
        /// Get the matter account summary for the specified matter, via cache if possible.
        /// </summary>
        /// <param name="matterId">The matter ID.</param>
        /// <returns>The matter account summary object.</returns>
        public UIMatterAccountSummary GetMatterSummary(long matterId)
        {
            return GetMatterSummary(matterId, false);
        }

        /// <summary>
        /// Get the matter account summary for the specified matter, via cache if possible.
        /// </summary>
        /// <param name="matterId">The matter ID.</param>
        /// <param name="refresh">True if you want to figure that the cached information is outdated, false otherwise.</param>
        /// <returns>The matter account summary object.</returns>
        public UIMatterAccountSummary GetMatterSummary(long matterId, bool refresh)
        {
            UIMatterAccountSummary mSum =
                (UIMatterAccountSummary)matterAccountSummaryCache.GetData(matterId.ToString());

            // Setting refresh always goes to the server and overwrites the cached entry. Otherwise
            // a cached summary is reused for at most 10 seconds.
            if (refresh || mSum == null)
            {
                // The summary combines the accounting summary with the matter record, so each
                // cache miss makes two service calls.
                mSum = new UIMatterAccountSummary(AccountingService.GetMatterAccountSummary(matterId, false), BusinessCoreService.GetMatterByID(matterId));
                matterAccountSummaryCache.Add(matterId.ToString(), mSum, CacheItemPriority.Normal, null,
                    new AbsoluteTime(new TimeSpan(0, 0, 10)));
            }
            return mSum;
        }

        [EventSubscription("Accounting.MatterEditAccountingMatterChanged")]
        public void OnAccountingMatterChanged(object sender, EventArgs<LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingMatter> e)
        {
            // The summary and billing plan caches are both keyed by the matter ID as a string, so
            // one key clears that matter from both.
            matterAccountSummaryCache.Remove(e.Data.MatterID.ToString());
            matterBillingPlanCache.Remove(e.Data.MatterID.ToString());
        }

        /// <summary>
        /// Get the matter's billing plan.
        /// </summary>
        /// <param name="matterID">The matter ID.</param>
        /// <returns>Billing plan.</returns>
        public IList<MatterBillingStage> GetMatterBillingPlan(long matterID)
        {
            // Any non-null cached value counts as a hit, including an empty plan. Only a null
            // result or an expired entry causes a fetch.
            IEnumerable<MatterBillingStage> billingPlan = (IEnumerable<MatterBillingStage>)matterBillingPlanCache.GetData(matterID.ToString());
            if (billingPlan == null)
            {
                billingPlan = AccountingService.GetMatterBillingPlan(matterID);
                matterBillingPlanCache.Add(matterID.ToString(), billingPlan, CacheItemPriority.Normal, null,
                    new AbsoluteTime(new TimeSpan(0, 5, 0)));
            }
            // Each call returns a new list, so callers that edit it do not change the cached
            // sequence.
            return billingPlan.ToList();
        }

        /// <summary>
        /// Get the matter's billing plan stages from which an activity can be linked.
        /// </summary>
        /// <param name="matterId">The matter ID.</param>
        /// <param name="currentStageId">The ID of the current stage, if standing in an activity, to ensure it is included.</param>
        /// <param name="activityType">What kind of activity type do you need billing stages for.</param>
        /// <returns>Billing plan stages.</returns>
        public UIMatterBillingStage FindBillingStages(long? matterId, long? currentStageId, BillingPlanActivityType activityType)
        {
            UIMatterBillingStage billingStages = new UIMatterBillingStage();

            // With no matter there is no plan to read, so an empty container is returned rather
            // than null.
            if (matterId == null)
                return billingStages;

            // Read once before the loop so every child stage is described from the same grade
            // list, instead of one cache lookup per child.
            List<BillingGrade> billingGrades = FindBillingGrades(false).Select(bg => bg.Inner).ToList();

            // A stage is kept if it is the current stage, if it has started but not finished as of
            // now, or if one of its children is the current stage. Passing a null currentStageId
            // matches no stage, so only in-progress stages remain.
            GetMatterBillingPlan(matterId.Value).Where(bs =>
                // Include the current stage
                bs.MatterBillingStageID == currentStageId || (!bs.CompletedOn.HasValue && bs.CommencedOn <= DateTime.Now) || // Include Current Stage - IN PROGRESS
 bs.ChildStages.Any(cs => cs.MatterBillingStageID == currentStageId)).Select(bs => new UIMatterBillingStage(bs)).ForEach( // If a child is the current stage
delegate (UIMatterBillingStage stage)
{
    //  Do not include any child stages that are not of the activity type we are focussed on
    stage.ChildStages.Where(itr => itr.ActivityType.HasValue && itr.ActivityType != (short)activityType).ToList().ForEach(itr => stage.ChildStages.Remove(itr));

    // Grade names are looked up in the list that excludes deleted grades. A child that points at a
    // deleted grade gets only its job title.
    stage.ChildStages.ForEach(child => child.Description = GetBillingStageActivityDescription(child, billingGrades));

    billingStages.ChildStages.Add(stage);
});

            return billingStages;
        }

        /// <summary>
        /// Get the list of billing grades, decorated to be more UI friendly.
        /// </summary>
        /// <param name="includeDeleted">True if you want to include deleted grades, false otherwise.</param>
        /// <returns>List of grades.</returns>
        public IList<FormattedBillingGrade> FindBillingGrades(bool includeDeleted)
        {
            IList<FormattedBillingGrade> grades = generalLookUpCache.GetData(BillingGradeListCacheName) as IList<FormattedBillingGrade>;

            if (grades == null)
            {
                //Always pull in deleted ones because of cache limitation = cache must contain everything if it contains anything.
                IList<BillingGrade> list = AccountingService.FindBillingGrades(new BillingGradeSearchCriteria
                {
                    IncludeDeleted = true
                });

                grades = list.Select(bg => new FormattedBillingGrade(bg)).ToList();
                generalLookUpCache.Add(BillingGradeListCacheName, grades,
                    CacheItemPriority.Normal, null,
                    new AbsoluteTime(new TimeSpan(0, 30, 0)));
            }
            // The cache always holds every grade. includeDeleted filters on read, so both kinds of
            // call share one cache entry.
            return grades.Where(bg => includeDeleted || !bg.IsDeleted).ToList().AsReadOnly();
        }

        /// <summary>
        /// Get the activity description for a stage.
        /// </summary>
        /// <param name="stage">The stage.</param>
        /// <param name="billingGrades">A list of billing grades to assist in the process.</param>
        /// <returns>The activity description.</returns>
        private string GetBillingStageActivityDescription(UIMatterBillingStage stage, IList<BillingGrade> billingGrades)
        {
            // If there is no billing grade, that is typically because they have specified a job title only
            if (!stage.BillingGradeID.HasValue)
                return stage.JobTitle;

            string gradeStr = billingGrades.FirstOrDefault(b => b.BillingGradeID == stage.BillingGradeID)?.BillingGradeName;
            // The ", " separator is added only when both parts are present. For example, grade
            // "Partner" with job title "Advisor" gives "Partner, Advisor", and grade "Partner"
            // with no title gives "Partner".
            return gradeStr + ((string.IsNullOrEmpty(gradeStr) || string.IsNullOrEmpty(stage.JobTitle)) ? string.Empty : ", ") + stage.JobTitle;
        }

        /// <summary>
        /// Get a supplier by its ID.
        /// </summary>
        /// <param name="supplierId">THe supplier ID.</param>
        /// <returns>Supplier.</returns>
        public FormattedSupplier GetSupplierByID(long supplierId)
        {
            return new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(AccountingService.GetSupplier(supplierId)));
        }


        /// <summary>
        /// Get whether the ability to post new work items is permitted for a given matter.
        /// </summary>
        /// <param name="matterId">The ID of the matter.</param>
        /// <returns>True if entry is permitted, false otherwise.</returns>
        public bool WorkItemEntryPostingIsPermitted(long matterId)
        {
            // The cache stores the boolean boxed, so a missing or expired entry reads back as null
            // and both true and false count as hits.
            bool? isPermitted = timeEntryRestrictionCache.GetData(matterId.ToString()) as bool?;

            // Permissions are held for 30 minutes. They are cleared early only when the matter or
            // its client is committed, or when a full cache refresh is requested.
            if (isPermitted == null)
            {
                isPermitted = AccountingService.WorkItemEntryPostingIsPermitted(matterId);
                timeEntryRestrictionCache.Add(matterId.ToString(), isPermitted.Value, CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 30, 0)));
            }

            return isPermitted.Value;
        }

        /// <summary>
        /// Get the office surcharge configuration.
        /// </summary>
        /// <returns>Office surcharge configuration.</returns>
        public OfficeSurchargeConfig GetOfficeSurchargeConfig()
        {
            OfficeSurchargeConfig officeSurchargeConfig = generalLookUpCache.GetData(OfficeSurchargeConfigCacheKey) as OfficeSurchargeConfig;

            if (officeSurchargeConfig == null)
            {
                // When no stored setting exists, a default configuration is cached, so callers
                // never get null.
                ConfigurationSetting config = ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/OfficeSurchargeConfig", "Global", null);
                if (config != null)
                {
                    officeSurchargeConfig = config.ConfigData.Unpack<OfficeSurchargeConfig>();
                }
                else
                {
                    officeSurchargeConfig = new OfficeSurchargeConfig();
                }

                generalLookUpCache.Add(OfficeSurchargeConfigCacheKey, officeSurchargeConfig
                    , CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 1, 0)));
            }

            return officeSurchargeConfig;
        }

        /// <summary>
        /// Save the office surcharge configuration.
        /// </summary>
        /// <param name="config">Configuration settings to save.</param>
        public void SaveOfficeSurchargeConfig(OfficeSurchargeConfig config)
        {
            AccountingService.SaveOfficeSurchargeConfig(config);
            // The cache is updated only after the server save returns. If the save throws, the old
            // cached value stays.
            generalLookUpCache.Add(OfficeSurchargeConfigCacheKey, config
                        , CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 1, 0)));
        }

        public AccountingConfig GetAccountingConfig()
        {
            AccountingConfig accountingConfig =
                generalLookUpCache.GetData(AccountingConfigCacheKey) as AccountingConfig;
            if (accountingConfig == null)
            {
                // Unlike GetOfficeSurchargeConfig, there is no null check. A missing setting
                // throws here instead of falling back to a default.
                accountingConfig = ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/General", "Global", null).ConfigData.Unpack<AccountingConfig>();
                generalLookUpCache.Add(AccountingConfigCacheKey, accountingConfig
                    , CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 1, 0)));
            }
            return accountingConfig;
        }

        public void SaveAccountingConfig(AccountingConfig config)
        {
            AccountingService.SaveAccountingConfig(config);
            generalLookUpCache.Add(AccountingConfigCacheKey, config
                        , CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 1, 0)));
        }

        public IList<TaxCodeDefinition> FindTaxCodeDefinitions()
        {
            // Tax codes, payment methods, account categories and countries are cached with no
            // expiration. They refresh only on their change events or a full cache refresh.
            IList<TaxCodeDefinition> taxCodes = generalLookUpCache[TaxCodeCacheKey] as IList<TaxCodeDefinition>;

            if (taxCodes == null)
            {
                taxCodes = AccountingService.FindTaxCodeDefinitions();
                generalLookUpCache.Add(TaxCodeCacheKey, taxCodes);
            }
            return taxCodes;
        }

        public IList<PaymentMethod> FindPaymentMethods()
        {
            IList<PaymentMethod> paymentMethods = generalLookUpCache[PaymentMethodCacheKey] as IList<PaymentMethod>;

            if (paymentMethods == null)
            {
                paymentMethods = AccountingService.FindPaymentMethods();
                generalLookUpCache.Add(PaymentMethodCacheKey, paymentMethods);
            }
            return paymentMethods;
        }

        public IList<AccountCategory> FindAccountCategories()
        {
            IList<AccountCategory> accounCategories = generalLookUpCache[AccountCategoryKey] as IList<AccountCategory>;

            if (accounCategories == null)
            {
                accounCategories = AccountingService.FindAccountCategories();
                generalLookUpCache.Add(AccountCategoryKey, accounCategories);
            }
            return accounCategories;
        }

        public CountryData FindCountries()
        {
            CountryData cd = generalLookUpCache[CountryCacheKey] as CountryData;

            // Country data with a null Countries list is treated as a miss and fetched again.
            if (cd?.Countries == null)
            {
                cd = AccountingService.FindCountries();
                generalLookUpCache.Add(CountryCacheKey, cd);
            }
            return cd;
        }
        #region Event Subscriptions

        [EventSubscription("event://LANBEREX.Infrastructure/CacheRefreshRequested")]
        public void OnCacheRefreshRequested(object sender, EventArgs e)
        {
            // Clears every cache this service owns. The file-type icon list is kept, because it is
            // held outside the cache managers.
            generalLookUpCache.Flush();
            matterAccountSummaryCache.Flush();
            matterBillingPlanCache.Flush();
            timeEntryRestrictionCache.Flush();
        }

        [EventSubscription("event://LANBEREX.Accounting/TaxCodeDefinitionsChanged")]
        public void OnTaxCodeDefinitionsChanged(object sender, EventArgs e)
        {
            generalLookUpCache.Remove(TaxCodeCacheKey);
        }

        [EventSubscription("event://LANBEREX.Accounting/AccountCategoriesChanged")]
        public void OnAccountCategoriesChanged(object sender, EventArgs e)
        {
            generalLookUpCache.Remove(AccountCategoryKey);
        }

        [EventSubscription("event://LANBEREX.Accounting/WorkItemTaskTypesChanged")]
        public void OnWorkItemTaskTypesChanged(object sender, EventArgs e)
        {
            generalLookUpCache.Remove(TaskTypeListCacheName);
        }

        [EventSubscription("event://LANBEREX.Accounting/PaymentMethodsChanged")]
        public void OnPaymentMethodsChanged(object sender, EventArgs e)
        {
            generalLookUpCache.Remove(PaymentMethodCacheKey);
        }

        [EventSubscription("event://LANBEREX.Infrastructure/ConfigurationChanged")]
        public void OnConfigurationChanged(object sender, EventArgs e)
        {
            // This handler assumes the event carries EventArgs<string>; any other argument type
            // makes the cast throw. Only the General accounting config key is removed. The office
            // surcharge config relies on its one-minute expiry instead.
            if (((EventArgs<string>)e).Data == "config://SelbeRa/Accounting/General")
            {
                generalLookUpCache.Remove(AccountingConfigCacheKey);
            }
        }

        [EventSubscription("event://LANBEREX.Accounting/DisbursementCategoriesChanged")]
        public void OnDisbursementCategoryChanged(object sender, EventArgs e)
        {
            generalLookUpCache.Remove(DisbursementCategoryCacheName);
        }

        [EventSubscription("event://LANBEREX.Accounting/BillingGradesChanged")]
        public void OnBillingGradesChanged(object sender, EventArgs e)
        {
            generalLookUpCache.Remove(BillingGradeListCacheName);
        }

        [EventSubscription("event://LANBEREX.Accounting.MatterBillingPlanChanged")]
        public void OnMatterBillingPlanChanged(object sender, EventArgs e)
        {
            // The event carries no matter ID, so billing plans for every matter are dropped.
            matterBillingPlanCache.Flush();
        }

        [EventSubscription("event://LANBEREX.BusinessCore/MatterCommitted")]
        public void OnMatterUpdated(object sender, ChangedEventArgs<MatterSimpleAggregate> e)
        {
            // Null-safe because the event may carry no entity. Only the permission entry for that
            // matter is removed.
            if (e?.Entity?.Matter != null)
                timeEntryRestrictionCache.Remove(e.Entity.Matter.MatterID.ToString());
        }

        [EventSubscription("event://LANBEREX.BusinessCore/ClientCommitted")]
        public void OnClientCommitted(object sender, ChangedEventArgs<Client> e)
        {
            if (e?.Entity != null)
            {
                // Looking up the client's matters is a service call, so it runs in the background
                // instead of on the event thread. Entries removed in the background can briefly
                // still serve a stale permission.
                System.Threading.Tasks.Task.Run(() =>
                {
                    // Only open and closed matters are covered. Permission entries for matters in
                    // other statuses stay until they expire.
                    BusinessCoreService.FindMatterIdsForClient(new MatterIdSearchCriteria()
                    {
                        ClientID = e.Entity.ClientID,
                        MatterStatuses = new[] { MatterStatusType.InProgress, MatterStatusType.Completed }
                    }).ForEach(id =>
                    {
                        timeEntryRestrictionCache.Remove(id.ToString());
                    });
                });
            }
        }
        #endregion

        #region Dependency properties
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        #endregion

        public Image GetImageForFileName(string filename)
        {
            string extension = Path.GetExtension(filename);

            // Files without an extension share one cached icon under ".unknown". IconExtractor
            // applies the same substitution, so both use the same key.
            if (string.IsNullOrEmpty(extension))
                extension = ".unknown";

            // The dictionary key is the extension exactly as Path.GetExtension returns it, so
            // ".PDF" and ".pdf" get separate entries and separate extractions.
            if (extensionToIndex.ContainsKey(extension))
                return imageList.Images[extensionToIndex[extension]];

            // Reached only once per extension. Each new extension creates and deletes one temp
            // file and appends one image, so the image list grows with the number of distinct
            // extensions seen.
            LANBEREX.SmartClient.Accounting.Services.AccountingClientService.IconExtractor ie = new AccountingClientService.IconExtractor();
            Icon icon = ie.Extract(filename);
            // The returned index is recorded against the extension, so later calls look the image
            // up by position. White is passed as the transparent colour for the bitmap.
            int pos = imageList.Images.Add(icon.ToBitmap(), System.Drawing.Color.White);
            extensionToIndex[extension] = pos;

            return imageList.Images[pos];
        }

        internal class IconExtractor
        {
            private const uint SHGFI_ICON = 0x000000100;     // get icon 
            private const uint SHGFI_LARGEICON = 0x000000000;     // get large icon 
            private const uint SHGFI_SMALLICON = 0x000000001;     // get small icon 
            private const uint SHGFI_LINKOVERLAY = 0x000008000;
            private const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
            private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
            private const uint SHGFI_OPENICON = 0x000000002;     // get open icon 

            static readonly string UNKNOWN = ".unknown";


            [System.Runtime.InteropServices.DllImport("shell32.dll")]
            private static extern IntPtr SHGetFileInfo(
                    string pszPath,
                    uint dwFileAttributes,
                ref SHFILEINFO psfi,
                    uint cbSizeFileInfo,
                    uint uFlags
                    );

            /// <summary>
            /// Must match the native SHFILEINFO layout used by SHGetFileInfo: two pointer-sized
            /// fields, a 32-bit attribute field, then fixed 260 and 80 character strings. Changing
            /// field order or the SizeConst values changes the size passed as cbSizeFileInfo and
            /// misaligns what the shell writes back.
            /// </summary>
            private struct SHFILEINFO
            {
                public IntPtr hIcon;
                public IntPtr iIcon;
                public uint dwAttributes;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 260)]
                public string szDisplayName;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 80)]
                public string szTypeName;
            }

            public Icon Extract(string filename)
            {
                string tempFileName = string.Empty;
                try
                {
                    // Get icon data from the system
                    SHFILEINFO shinfo;
                    shinfo = new SHFILEINFO();

                    // Always display small icon
                    uint flags = SHGFI_ICON | SHGFI_SMALLICON;

                    string ext = Path.GetExtension(filename);
                    if (string.IsNullOrEmpty(ext))
                    {
                        ext = UNKNOWN;
                    }
                    // get the file association icon via a temporary file
                    tempFileName = Path.GetTempPath() + Guid.NewGuid().ToString() + ext;

                    // Close the handle straight away so the shell can open the file and the
                    // finally block can delete it.
                    File.Create(tempFileName).Close();

                    // The return value is not checked. If the shell finds no icon, hIcon stays at
                    // its zero default and Icon.FromHandle receives that.
                    SHGetFileInfo(tempFileName, 0, ref shinfo,
                        (uint)System.Runtime.InteropServices.Marshal.SizeOf(shinfo),
                              flags);

                    // The icon wraps the native handle returned by the shell. The caller copies it
                    // to a bitmap at once.
                    return Icon.FromHandle(shinfo.hIcon);
                }
                finally
                {
                    // This runs on every exit path, including when File.Create throws.
                    // tempFileName is empty until the path is built, and File.Exists returns false
                    // for an empty string, so nothing is deleted in that case.
                    if (File.Exists(tempFileName))
                        File.Delete(tempFileName);
                }
            }
        }

        private Dictionary<string, int> extensionToIndex;
        private ImageList imageList;
    }
}
