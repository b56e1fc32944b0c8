/*
 * Loads, tracks, validates and saves work item entries for a list view, and times running entries.
 * LoadData queues a background task that reads entries from the accounting service or from a
 * 30-second result cache. It merges them into a static tracking list that every presenter instance
 * shares, and LoadDataComplete then hands a per-criteria list to the view. SaveEntries sends new,
 * changed and deleted entries from the shared list to the service, accepts the changes that
 * succeed, and fires a committed event that other presenters use to refresh. Rates are found by
 * picking a matter, client or employee rate set and scoring its definitions; a static one-second
 * timer adds time to running entries, and the last disposed presenter stops timers and backs up
 * unsaved new entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.Infrastructure.Security;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Newtonsoft.Json;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.IO;
using DevExpress.XtraEditors;
using Timer = System.Windows.Forms.Timer;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Much of the state is static, so every open list view shares the same tracked entries, timers
    /// and caches. Per-instance state holds the current criteria, the lookup lists and the
    /// permission flags, which are read once in the constructor.
    /// </summary>
    public class WorkItemEntryListViewPresenter : BaseAccountingPresenter<IWorkItemEntryListView>
    {
        #region * Members *

        /// <summary>
        /// Criteria of the latest load or matter change. RefreshData,
        /// GetConvertedWorkItemEntryByID, LoadInvalidEntries and OnWorkItemEntriesCommitted reuse
        /// it, and SaveEntries reads its InvalidOnly flag after any successful commit.
        /// </summary>
        private WorkItemEntryLoadArgs loadArguments;
        /// <summary>
        /// A new GUID per instance, so every ExecuteAsync load from this presenter runs under the
        /// same task id.
        /// </summary>
        private readonly string WorkItemEntryLoadTaskID = Guid.NewGuid().ToString();

        /// <summary>
        /// Counts loads that have called View.BeginDataUpdate but not yet completed.
        /// LoadDataComplete decrements it and calls EndDataUpdate only at zero, so overlapping
        /// loads keep the view in update mode until the last one finishes.
        /// </summary>
        private int uiUpdatesPending;
        /// <summary>
        /// Makes Dispose run its body once per instance, so the active-presenter count drops only
        /// once for each presenter.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Holds every tracked entry from all presenters, indexed by EntryID; unsaved new entries
        /// have EntryID 0. Its change tracking (IsModified, GetChanges, AcceptChanges) decides what
        /// SaveEntries sends to the service.
        /// </summary>
        private static ItemTrackingList<FormattedWorkItemEntry> allWorkItems;
        /// <summary>
        /// Keyed by WorkItemEntryLoadArgs.ToString(). Entries use a 30-second sliding expiry, and
        /// SaveEntries removes the key for the current criteria after a successful save.
        /// </summary>
        private static ICacheManager resultCache;
        /// <summary>
        /// Maps each running entry to the time its Duration was last advanced. Access goes through
        /// a lock on this dictionary, except the first ContainsKey check in StartTimer.
        /// </summary>
        private static Dictionary<FormattedWorkItemEntry, DateTime> timedEntries = new Dictionary<FormattedWorkItemEntry, DateTime>();

        /// <summary>
        /// Runs once before the type is first used and builds the shared state that all instances
        /// rely on: the tracking list, the clock and the three cache managers.
        /// </summary>
        static WorkItemEntryListViewPresenter()
        {
            allWorkItems = new ItemTrackingList<FormattedWorkItemEntry>();
            // The EntryID index backs the ContainsKey and GetByIndex lookups that LoadData,
            // LoadLocalStore and the merge of server results use.
            allWorkItems.IndexWith(wi => wi.EntryID);

            clock = new Timer();
            // Every tick adds the real time elapsed since the last stamp rather than a fixed
            // second, so a late tick loses no time.
            clock.Interval = 1000;
            clock.Tick += Clock_Tick;
            clock.Start();

            // Cache managers come from the Enterprise Library configuration source. Rate
            // definitions and client/matter rate sets each get their own manager.
            CacheManagerFactory factory = new CacheManagerFactory(Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ConfigurationSourceFactory.Create());
            _rateDefinitionCache = factory.CreateDefault();
            _clientMatterRateSetCache = factory.CreateDefault();

            //create singleton cache and keep track of active instances to ensure its disposed only when required i.e. When we have no active presenters
            resultCache = factory.CreateDefault();
        }

        //rate cache expiry timeout
        private readonly TimeSpan RateDefinitionExpiryTimeout = new TimeSpan(0, 3, 0);

        /// <summary>
        /// A Windows Forms timer, so its Tick is raised through the message loop of the thread that
        /// created it.
        /// </summary>
        private static Timer clock;
        /// <summary>
        /// Incremented in the constructor and decremented in Dispose. Reaching zero triggers timer
        /// shutdown and the local backup.
        /// </summary>
        private static int _activePresenters;

        /// <summary>
        /// Permission flags are evaluated once here. A privilege change only takes effect for
        /// presenters constructed afterwards.
        /// </summary>
        public WorkItemEntryListViewPresenter()
            : base()
        {
            _activePresenters++;

            // Per-instance map from criteria to the list built for them. LoadData reuses a list
            // when it runs again with args that the dictionary treats as equal.
            _criteriaWorkItems = new Dictionary<WorkItemEntryLoadArgs, ItemTrackingList<FormattedWorkItemEntry>>();

            // Each permission object sets a single flag, and IsGranted reports whether the current
            // identity holds that one privilege.
            WorkItemEntryPermission workItemEntryPermission = new WorkItemEntryPermission { SetCustomBillingRate = true };
            _canSetCustomRate = workItemEntryPermission.IsGranted();

            workItemEntryPermission = new WorkItemEntryPermission { ChangeTaxCode = true };
            _canChangeTaxCode = workItemEntryPermission.IsGranted();

            workItemEntryPermission = new WorkItemEntryPermission { SetCustomTaxAmount = true };
            _canSetCustomTax = workItemEntryPermission.IsGranted();

            workItemEntryPermission = new WorkItemEntryPermission { LoadFromBackup = true };
            _canLoadFromBackup = workItemEntryPermission.IsGranted();

            workItemEntryPermission = new WorkItemEntryPermission { ManageOthersEntries = true };
            _canManageOthersEntries = workItemEntryPermission.IsGranted();
        }

        #endregion

        #region * Properties *

        /// <summary>
        /// Holds the last list handed to the view. LoadLocalStore adds restored entries to it and
        /// refuses to run while it is null.
        /// </summary>
        private ItemTrackingList<FormattedWorkItemEntry> _currentViewEntries;
        private Dictionary<WorkItemEntryLoadArgs, ItemTrackingList<FormattedWorkItemEntry>> _criteriaWorkItems;

        // cache to store List of rate definitions b/c there is lot of overhead in fetching rate defn.
        // we are not extending Rate Defn. entity as we want to keep it in sync.  It can be changed from setting
        // <expirationPollTimer> to change time to expire in millisecond.
        private static ICacheManager _rateDefinitionCache;

        //cache to store RateSet Iid based on MatterID, clientid
        private static ICacheManager _clientMatterRateSetCache;

        /// <summary>
        /// Default rate set learned from the last rate-set aggregate and shared by all presenters.
        /// While it is 0, GetRateSetID queries the service even without both a matter and a client
        /// ID.
        /// </summary>
        private static long _defaultRateSetId = 0;

        /// <summary>
        /// Gets a value indicating whether this user has custom billing rate privilege.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has custom billing rate privilege; otherwise, <c>false</c>.
        /// </value>
        public bool CanSetCustomBillingRate => _canSetCustomRate;

        /// <summary>
        /// Gets a value indicating whether this user has change tax code privilege
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has change tax code privilege; otherwise, <c>false</c>.
        /// </value>
        public bool CanChangeTaxCode => _canChangeTaxCode;

        /// <summary>
        /// Gets a value indicating whether this user has custom tax amount privilege.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has custom tax amount privilege; otherwise, <c>false</c>.
        /// </value>
        public bool CanSetCustomTaxAmount => _canSetCustomTax;

        /// <summary>
        /// Gets a value indicating whether this user has load from backup privilege.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can load from backup; otherwise, <c>false</c>.
        /// </value>
        public bool CanLoadFromBackup => _canLoadFromBackup;

        /// <summary>
        /// Gets a value indicating whether this instance can manage others entries.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can manage others entries; otherwise, <c>false</c>.
        /// </value>
        public bool CanManageOthersEntries => _canManageOthersEntries;

        /// <summary>
        /// Lookup lists filled by LoadLookUpData. OnWorkItemTaskTypesChanged refreshes taskTypes,
        /// and AddNewEntry resolves an entry's employee from employees.
        /// </summary>
        private IList<FormattedTaskType> taskTypes;
        private IList<WorkItemTypeInfo> workItemTypes;
        private IList<FormattedEmployee> employees;
        private IList<FormattedWorkItemTag> workItemTags;
        /// <summary>
        /// Makes the first LoadData call load the lookups once per presenter.
        /// </summary>
        private bool lookupLoaded = false;
        /// <summary>
        /// True only while this presenter fires its own committed event, so that
        /// OnWorkItemEntriesCommitted ignores it.
        /// </summary>
        private bool workItemEntriesCommitting;

        private bool _canSetCustomRate;

        private bool _canChangeTaxCode;

        private bool _canSetCustomTax;

        private bool _canLoadFromBackup;

        private bool _canManageOthersEntries;

        /// <summary>
        /// Created lazily by SelectMatter and reused each time it is shown.
        /// </summary>
        private MatterListView listView;
        /// <summary>
        /// Set by OnMatterEditMatterChanged. It limits invalid-entry loads to this matter, becomes
        /// the matter of new entries, and selects the rate set loaded by LoadMatterRateDefinitions.
        /// </summary>
        private FormattedMatter contextMatter;
        /// <summary>
        /// Assigned in LoadLookUpData. ValidateWorkItemEntry reads TaskTypeMandatory from it, and
        /// FindRateDefinitions reads PrioritiseTaskTypeRates when it is set.
        /// </summary>
        private AccountingConfig config;
        private FormattedAccountingMatter _accountingMatter;
        /// <summary>
        /// Definitions of the context matter's rate set. LoadLookUpData uses their TaskTypeIDs to
        /// narrow the task type list.
        /// </summary>
        private RateDefinition[] _rates;

        #endregion

        #region * Base Class Overrides *

        /// <summary>
        /// Entries are shared across presenters, so cleanup waits for the last presenter to be
        /// disposed. Each instance still calls base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed) return;
            disposed = true;

            // The guard keeps the count from going below zero.
            if (_activePresenters > 0)
                _activePresenters--;

            // Running timers are closed off so their elapsed time is kept, and unsaved new entries
            // are written to the temp backup before the last view goes away.
            if (_activePresenters == 0)
            {
                lock (timedEntries)
                {
                    // Iterates over a snapshot because StopTimer removes keys. The nested lock in
                    // StopTimer is taken again by the same thread, which a C# lock allows.
                    foreach (FormattedWorkItemEntry wi in timedEntries.Keys.ToArray())
                    {
                        StopTimer(wi, true);
                    }
                }

                PersistLocalStore();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rate definitions depend on contextMatter. If no matter has been set by the time the view
        /// is ready, LoadMatterRateDefinitions leaves _rates and _accountingMatter unchanged.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            LoadMatterRateDefinitions();
        }

        /// <summary>
        /// Load Matter Rate Definitions, if configured. Return result.
        /// </summary>
        public void LoadMatterRateDefinitions()
        {
            // DotNet - 14921 - Only pull back rate definition for specific Matter Rate Set on time entry screen.
            // Otherwise billing plan doesn't populate if Matter Rate Set rate doesn't exist.
            if (AccountingService.GetAccountingConfig().OnlyTaskTypesLinkedMatterRateSet
                && this.contextMatter != null)
            {
                // The matter's rate set comes from its accounting record, and _rates then holds
                // every definition in that set.
                _accountingMatter = new FormattedAccountingMatter(AccountingService.GetAccountingMatter(this.contextMatter.MatterID));

                _rates = AccountingService.FindRateDefinitions(new RateDefinitionCriteria()
                {
                    RateSetID = _accountingMatter.RateSetID
                });
            }
        }

        #endregion

        #region * Methods *

        /// <summary>
        /// Sets ForceReload and queries the service again with the current criteria. It returns a
        /// fresh instance with the given ID, not the tracked one in allWorkItems, or null when
        /// there is no criteria or no match. ForceReload stays true, so the next LoadData also
        /// bypasses the cache.
        /// </summary>
        public FormattedWorkItemEntry GetConvertedWorkItemEntryByID(long? entryID)
        {
            if (this.loadArguments != null)
            {
                loadArguments.ForceReload = true;
                return this.GetWorkItemEntries(loadArguments).Where(x => x.EntryID == entryID).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// The handler only forwards to OnClockTick, which tests can call directly.
        /// </summary>
        private static void Clock_Tick(object sender, EventArgs e)
        {
            OnClockTick();
        }

        /// <summary>
        /// For each running TimedFee entry, adds the time since its stamp and moves the stamp to
        /// now. Example: a stamp of 10:00:00.2 and a tick at 10:00:01.3 add 1.1 seconds. Entries of
        /// another type stay in the dictionary but gain nothing.
        /// </summary>
        public static void OnClockTick()
        {
            lock (timedEntries)
            {
                foreach (FormattedWorkItemEntry entry in timedEntries.Keys.ToArray())
                {
                    if (entry.WorkItemTypeID == (short)WorkItemType.TimedFee)
                    {
                        DateTime now = DateTime.Now;
                        // A null duration counts as zero before time is added.
                        if (!entry.Duration.HasValue)
                            entry.Duration = TimeSpan.Zero;

                        entry.Duration = entry.Duration.Value.Add(now - timedEntries[entry]);
                        timedEntries[entry] = now;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores entries that are already timed or not Pending. Otherwise it stops every other
        /// timer and adds its time, so through this method only one entry runs at once. It also
        /// makes the entry a TimedFee so that ticks count it.
        /// </summary>
        public void StartTimer(FormattedWorkItemEntry entry)
        {
            if (timedEntries.ContainsKey(entry))
                return;

            if (entry.WorkItemStatus != (short)WorkItemStatusType.Pending)
                return;

            lock (timedEntries)
            {
                foreach (FormattedWorkItemEntry timed in timedEntries.Keys.ToArray())
                {
                    StopTimer(timed, true);
                }

                entry.WorkItemTypeID = (short)WorkItemType.TimedFee;
                timedEntries[entry] = DateTime.Now;
            }
        }

        /// <summary>
        /// Keeps the elapsed time by passing calculateDuration true.
        /// </summary>
        public void StopTimer(FormattedWorkItemEntry entry)
        {
            StopTimer(entry, true);
        }

        /// <summary>
        /// With calculateDuration false, the time since the last tick is discarded. Both callers in
        /// this class pass true. Does nothing for an entry that is not running.
        /// </summary>
        public void StopTimer(FormattedWorkItemEntry entry, bool calculateDuration)
        {
            lock (timedEntries)
            {
                if (!timedEntries.ContainsKey(entry))
                    return;

                if (calculateDuration)
                {
                    TimeSpan duration = entry.Duration ?? TimeSpan.Zero;
                    entry.Duration = duration.Add(DateTime.Now - timedEntries[entry]);
                }

                timedEntries.Remove(entry);
            }
        }

        /// <summary>
        /// Runs on the background thread when LoadData calls it. The config and lists are fetched
        /// there, then pushed to the view synchronously through SynchronizationContext.Send.
        /// </summary>
        public void LoadLookUpData()
        {
            config = AccountingService.GetAccountingConfig();
            this.taskTypes = this.GetTaskTypes();
            this.workItemTypes = this.GetWorkItemTypes();
            this.employees = this.FindEmployees();
            this.workItemTags = this.FindWorkItemTags();

            // When the config links task types to the matter rate set and
            // LoadMatterRateDefinitions has filled _rates, only task types with a definition in
            // that set remain.
            if (config.OnlyTaskTypesLinkedMatterRateSet &&
                this.contextMatter != null &&
                _accountingMatter != null &&
                _rates.Any() &&
                _rates.Length > 0)
            {
                var taskTypesIDs = this._rates.Select(r => r.TaskTypeID).ToList();

                this.taskTypes = this.taskTypes.Where(t => taskTypesIDs.Contains(t.TaskTypeID)).ToList();
            }

            // Only these five billing statuses are offered in the view's billing status list.
            var billingStatusTypes =
                EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>()
                    .Where(
                        wt =>
                            wt.InternalValue == BillingStatusType.UnCaptured
                            || wt.InternalValue == BillingStatusType.Pending
                            || wt.InternalValue == BillingStatusType.WriteOff
                            || wt.InternalValue == BillingStatusType.Billed
                            || wt.InternalValue == BillingStatusType.Billable
                    ).ToList();

            SynchronizationContext.Send(state =>
            {
                this.View.UpdateLookupData(this.taskTypes, this.workItemTags);
                this.View.UpdateLookupData(billingStatusTypes, EnumUtils.ToBindingList<WorkItemStatusType, WorkItemStatusTypeInfo>(),
                        this.workItemTypes, this.employees, AccountingClientServices.FindTaxCodeDefinitions(),
                        this.workItemTags);
            }, null);
            // Set after the view update, so a failure above leaves the flag false and the next
            // load tries again.
            lookupLoaded = true;
        }

        /// <summary>
        /// Reloads the current criteria in the background and bypasses the result cache. Does
        /// nothing before any criteria exist.
        /// </summary>
        public void RefreshData()
        {
            if (this.loadArguments != null)
            {
                loadArguments.ForceReload = true;
                // refresh data in a new thread
                this.LoadData(loadArguments);
            }
        }

        #endregion

        #region * Event Handlers * 

        /// <summary>
        /// Re-reads task types without the matter rate set filter that LoadLookUpData applies. The
        /// update runs inline when there is no synchronization context.
        /// </summary>
        [EventSubscription("event://LANBEREX.Accounting/WorkItemTaskTypesChanged")]
        public void OnWorkItemTaskTypesChanged(object sender, EventArgs e)
        {
            this.taskTypes = this.GetTaskTypes();

            SendOrPostCallback callback = delegate
            {
                this.View.UpdateLookupData(this.taskTypes, this.workItemTags);
            };

            if (this.SynchronizationContext != null)
                this.SynchronizationContext.Send(callback, null);
            else
                callback(null);
        }

        /// <summary>
        /// Replaces the criteria with one that covers this matter's UnCaptured, Pending and
        /// Billable entries and switches the view into matter mode. It starts no load and does not
        /// reload the matter rate definitions.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterEditMatterChanged(object sender, EventArgs<BusinessCore.BusinessEntities.FormattedMatter> e)
        {
            this.contextMatter = e.Data;
            this.loadArguments = new WorkItemEntryLoadArgs()
            {
                MatterID = e.Data.MatterID,
                BillingStatuses = new []
                {
                   BillingStatusType.UnCaptured, BillingStatusType.Pending, BillingStatusType.Billable
                }
            };
            this.View.SetContextMode(e.Data);
        }

        /// <summary>
        /// Stores the criteria and queues the worker under this presenter's task id. It always
        /// returns true, and the result arrives in LoadDataComplete.
        /// </summary>
        public bool LoadData(WorkItemEntryLoadArgs loadArguments)
        {
            this.loadArguments = loadArguments;
            this.ExecuteAsync(this.WorkItemEntryLoadTaskID, LoadData, LoadDataComplete, loadArguments);
            return true;
        }

        /// <summary>
        /// Background worker. It resolves the result set, merges server data into allWorkItems,
        /// reuses or builds the per-criteria list, and fills that list on the UI thread; args.State
        /// carries the list to LoadDataComplete.
        /// </summary>
        private void LoadData(ExecutionState loadArgs)
        {
            // Incremented before BeginDataUpdate and balanced in the finally block of
            // LoadDataComplete.
            this.uiUpdatesPending++;

            if (this.SynchronizationContext != null)
                this.SynchronizationContext.Send(s => this.View.BeginDataUpdate(), null);

            WorkItemEntryLoadArgs args = (WorkItemEntryLoadArgs)loadArgs;
            
            // The expression built from the criteria selects which unsaved new entries belong in
            // this list.
            Expression<Func<FormattedWorkItemEntry, bool>> filter = args.GetExpression();

            FormattedWorkItemEntry[] results = null;

            if (!lookupLoaded)
                LoadLookUpData();

            // Invalid-only mode shows tracked entries that carry errors, limited to the context
            // matter when one is set. If none exist, the flag is cleared on args and the normal
            // load below runs.
            if (args.InvalidOnly)
            {
                FormattedWorkItemEntry[] invalidResults = allWorkItems.Where(wi => wi.HasError
                    && (this.contextMatter == null || this.contextMatter.MatterID == wi.MatterID)).ToArray();
                if (invalidResults.Length > 0)
                {
                    results = invalidResults;
                }

                else
                    args.InvalidOnly = false;
            }

            if (!args.InvalidOnly)
            {
                // The cache is keyed by the criteria's string form. A miss or a forced reload goes
                // to the service and resets ForceReload.
                results = resultCache.GetData(args.ToString()) as FormattedWorkItemEntry[];

                if (results == null || args.ForceReload)
                {
                    args.ForceReload = false;
                    results = this.GetWorkItemEntries(args);

                    // Entries new to the shared list are attached first, so the updated set also
                    // contains them. For those, GetByIndex returns the same object, the timestamps
                    // match, and nothing more happens.
                    FormattedWorkItemEntry[] unknown = results.Where(wi => !allWorkItems.ContainsKey(wi.EntryID)).ToArray();
                    allWorkItems.AttachRange(unknown);

                    FormattedWorkItemEntry[] updated = results.Where(wi => allWorkItems.ContainsKey(wi.EntryID)).ToArray();
                    foreach (FormattedWorkItemEntry e in updated)
                    {
                        // For an entry that was already tracked, the server copy is compared by
                        // timestamp. If it differs, the tracked instance takes the server data on
                        // the UI thread and is marked unchanged.
                        FormattedWorkItemEntry existing = allWorkItems.GetByIndex(e.EntryID);
                        if (existing.Matter != null && e.Matter != null)
                        {
                            // Matter is attached to the work item entry, and changes are not automatically started.  Copy the change status specifically.
                            existing.Matter.MatterNotifications = e.Matter.MatterNotifications;
                        }
                        if (!EntityUtils.TimestampEquals(existing.Timestamp, e.Timestamp))
                        {
                            if (this.SynchronizationContext != null)
                                this.SynchronizationContext.Send(state => existing.Decorate(e.Inner), null);
                            else
                                existing.Decorate(e.Inner);
                            allWorkItems.AcceptChanges(existing);
                        }
                    }

                    // The cached array holds the objects just fetched. The normal path uses it
                    // only for EntryIDs and takes its items from allWorkItems; the invalid-only
                    // path attaches results directly.
                    resultCache.Add(args.ToString(), results, CacheItemPriority.High, null, new SlidingTime(TimeSpan.FromSeconds(30)));
                }
            }
            // Lists are reused per criteria so that repeated loads update the same bound list and
            // do not build a new one.
            ItemTrackingList<FormattedWorkItemEntry> data = null;
            if (this._criteriaWorkItems.ContainsKey(args))
                data = this._criteriaWorkItems[args];

            if (data == null)
            {
                data = new ItemTrackingList<FormattedWorkItemEntry>();
                
                // A new grid row is created by AddNewEntry with these criteria, so it gets the
                // criteria's employee and dates.
                data.AddingNew += (sender, e) =>
                                                    {
                                                        FormattedWorkItemEntry args1 = this.AddNewEntry(args);
                                                        e.NewObject = args1;
                                                    };
                // Rows added, changed or removed through the view are mirrored into allWorkItems,
                // which is the list SaveEntries reads.
                data.EntityAdded += (sender, e) =>
                                    {
                                        allWorkItems.Add(e.Entity);
                                        Log.Info($"[WorkItemEntry ADDED] {e.Entity}");
                                    };
                data.EntityChanged += (sender, e) =>
                                    {
                                        if (!allWorkItems.Contains(e.Entity))
                                            allWorkItems.Add(e.Entity);
                                        Log.Info($"[WorkItemEntry UPDATED] {e.Entity}");
                                    };
                data.EntityRemoved += (sender, e) =>
                                    {
                                        if (allWorkItems.Contains(e.Entity))
                                            allWorkItems.Remove(e.Entity);
                                        Log.Info($"[WorkItemEntry REMOVE] {e.Entity}");
                                    };

                // Invalid-only lists are not stored, so each such load builds a fresh one.
                if (!args.InvalidOnly)
                    this._criteriaWorkItems[args] = data;
            }

            // Runs on the UI thread because it changes the list bound to the view.
            SendOrPostCallback callback = e =>
            {
                if (args.InvalidOnly)
                    data.AttachRange(results);
                else
                {
                    // Unsaved entries from any presenter that match this filter appear here,
                    // together with tracked entries whose IDs the server returned.
                    var newEntries = from awi in allWorkItems
                                     where awi.EntryID == 0 && filter.Invoke(awi)
                                     select awi;

                    var updatedEntries = from awi in allWorkItems
                                         where awi.EntryID != 0 && results.Any(rwi => rwi.EntryID == awi.EntryID)
                                         select awi;

                    data.AttachRange(newEntries.Union(updatedEntries));

                    // Re-attach existing items
                    var reAttached = from rwi in results
                                     where rwi.EntryID != 0 && !data.Any(ewi => ewi.EntryID == rwi.EntryID)
                                     select allWorkItems.GetByIndex(rwi.EntryID);
                    data.AttachRange(reAttached);


                    // Remove deleted items..
                    foreach (FormattedWorkItemEntry fe in data.Where(fe => !allWorkItems.Contains(fe) || (!allWorkItems.IsModified(fe) && !results.Any(rwi => rwi.EntryID == fe.EntryID))).ToArray())
                    {
                        data.Detach(fe);
                    }
                }
            };

            if (SynchronizationContext != null)
                SynchronizationContext.Send(callback, null);
            else
                callback(null);

            // The completion callback reads the list from here.
            args.State = data;
        }

        /// <summary>
        /// Builds a new Pending, UnCaptured entry. The employee comes from the criteria or the
        /// current identity, and the tax code from configuration or 1. Rates are looked up before
        /// the entry is returned, so the row opens with a rate filled in.
        /// </summary>
        public FormattedWorkItemEntry AddNewEntry(WorkItemEntryLoadArgs args)
        {
            FormattedWorkItemEntry entry = new FormattedWorkItemEntry(this.WorkItem)
            {
                Employee = this.employees.SingleOrDefault(em => em.EmployeeID == (args.EmployeeID ?? Identity.Employee.EmployeeID))
            };

            // Uses the criteria's first date with the current time of day. Example: MinDate 3
            // March at 14:25 gives 3 March 14:25; with neither date set, it uses today.
            entry.StartTime = (args.MinDate ?? args.MaxDate ?? DateTime.Today).Add(DateTime.Now.TimeOfDay);
            entry.BillingStatus = (short)BillingStatusType.UnCaptured; //  set default BillingStatus to UnCaptured
            entry.WorkItemStatus = (short)WorkItemStatusType.Pending;
            entry.TaxCode = AccountingConfig.DefaultTaxableCodeID ?? 1; //  set default TaxCode to Taxable
            entry.IsTaxInclusive = false;
            entry.UniqueID = Guid.NewGuid();


            if (contextMatter != null)
            {
                entry.Matter = this.contextMatter;

                // The fee billing stage defaults to the first child stage of the matter's billing
                // plan, and only for itemised or timed fee entries.
                if (entry.WorkItemTypeID == (short)WorkItemType.ItemisedFee || entry.WorkItemTypeID == (short)WorkItemType.TimedFee)
                {
                    entry.BillingStage = FindBillingStages(this.contextMatter.MatterID, null).ChildStages.FirstOrDefault();
                }
            }

            // false selects from the standard rate set and true from the billing rate set. The
            // first item of each list is the top-ranked definition.
            RateInfo matterRate = FindRateDefinitions(entry, false).FirstOrDefault();
            RateInfo billingRate = FindRateDefinitions(entry, true).FirstOrDefault();

            entry.Rate = matterRate == null ? null : matterRate.Amount;
            entry.AdjustedRate = billingRate == null ? null : billingRate.Amount;

            // Any entry other than a timed fee is billed as itemised. A timed fee is itemised only
            // when its billing rate says so.
            entry.BillAsItemised = entry.WorkItemTypeID != (short)WorkItemType.TimedFee || (billingRate != null && billingRate.BillAsItemised);
            entry.EmployeeDepartment = entry.Employee.DepartmentName;

            // Stamps the entry as new and records the current identity's name.
            EntityUtils.TimestampAsNew(entry, Identity.Name);
            return entry;
        }

        /// <summary>
        /// Handles a finished load on the presenter side. Cancelled loads change nothing, errors go
        /// to the status bar, and the finally block always balances uiUpdatesPending.
        /// </summary>
        private void LoadDataComplete(ExecutionState e)
        {
            try
            {
                var args = (WorkItemEntryLoadArgs)e;

                if (e.Cancelled)
                    return;

                if (e.Error != null)
                {
                    this.ShowStatusMessage(e.Error.Message, Resources.error);
                    return;
                }

                // Kept so that LoadLocalStore can add restored entries to the list the user is
                // viewing.
                _currentViewEntries = args.State;

                this.View.UpdateView(args, args.State);
            }
            finally
            {
                // fixes an issue with 'InitializeDataSource' exception by ensuring that the control lifetime
                // outlasts the data update method.
                this.uiUpdatesPending--;
                if (this.uiUpdatesPending == 0)
                    this.View.EndDataUpdate();
            }
        }

        /// <summary>
        /// Writes to loadArguments directly, so a load or matter change must come first. LoadData
        /// clears the flag again if no entry has errors.
        /// </summary>
        public void LoadInvalidEntries()
        {
            this.loadArguments.InvalidOnly = true;
            this.RefreshData();
        }

        /// <summary>
        /// A null entry or an entry without a matter never requires a billing stage.
        /// </summary>
        public bool IsBillingPlanMandatory(FormattedWorkItemEntry selectedEntry)
        {
            if (selectedEntry == null || selectedEntry.Matter == null)
            {
                return false;
            }

            return selectedEntry.Matter.MandatoryStages;
        }

        /// <summary>
        /// Finalises time entries.
        /// </summary>
        public void FinaliseEntries(FormattedWorkItemEntry[] selected)
        {
	        // Only Pending entries become Finalized; entries with any other status are left as
	        // they are.
	        foreach (FormattedWorkItemEntry entry in selected)
	        {
		        if (entry.WorkItemStatus != (short) WorkItemStatusType.Finalized
		            && entry.WorkItemStatus == (short)WorkItemStatusType.Pending)
		        {
			        entry.WorkItemStatus = (short) WorkItemStatusType.Finalized;
		        }
	        }
            
	        // Saves all tracked changes, not only the selected entries, and shows the error dialog
	        // on failure.
	        this.SaveEntries();
        }

        /// <summary>
        /// Saves everything with no exclusions and shows the error dialog.
        /// </summary>
        public bool SaveEntries()
        {
            return SaveEntries(new List<FormattedWorkItemEntry>(), true);
        }

        /// <summary>
        /// Save all modified or new entries
        /// </summary>
        /// <param name="exceptions">Entries to be ignored from new or modified list while saving</param>
        /// <returns>success status indicator</returns>
        public bool SaveEntries(IList<FormattedWorkItemEntry> exceptions, bool showErrorDialog)
        {
            ItemTrackingList<FormattedWorkItemEntry> workItems = allWorkItems;

            HashSet<DateTime> updatedDates = new HashSet<DateTime>();
            HashSet<long> matterIDs = new HashSet<long>();
            Dictionary<long, UIMatterBillingStage> savedStges;
            bool globalSuccess = false;
            bool hasErrors = false;

            // Force all newly created work item entries UP to the context until they are committed to persistent storage
            foreach (FormattedWorkItemEntry we in workItems.Where(we => !allWorkItems.Contains(we)).ToArray())
            {
                allWorkItems.Add(we);
            }

            /*
             * Validation of required fields is now handed on a per item basis 
             */

            #region save new 

            string savePNUMsg = null, saveExMsg = null;
            IList<FormattedWorkItemEntry> newOrUpdatedEntries = null;

            try
            {
                // The batch holds new and modified entries. Excluded entries and entries that fail
                // client validation are removed from it before sending.
                newOrUpdatedEntries = workItems.GetChanges(EntityChangeType.Updates);

                // Validate 
                foreach (FormattedWorkItemEntry entry in newOrUpdatedEntries.ToArray())
                {
                    if (exceptions.Contains(entry) || !ValidateWorkItemEntry(entry))
                    {
                        // remove all which have validation Errors
                        newOrUpdatedEntries.Remove(entry);
                    }
                }

                if (newOrUpdatedEntries.Count > 0)
                {
                    // Dates and matter IDs collected here go into the committed event so other
                    // presenters know what to refresh.
                    foreach (DateTime start in newOrUpdatedEntries.Select(we => we.StartTime.Date))
                    {
                        updatedDates.Add(start);
                    }

                    foreach (long id in newOrUpdatedEntries.Where(we => we.MatterID.HasValue).Select(we => we.MatterID.Value))
                    {
                        matterIDs.Add(id);
                    }

                    // Maps stage IDs to the client-side stage objects, so saved entities get back
                    // the same stage object they were sent with.
                    savedStges = newOrUpdatedEntries.Where(we => we.BillingStage != null).Select(we => we.BillingStage).Distinct().ToDictionary(st => st.MatterBillingStageID);

                    // The result arrays line up with the batch by index: Exceptions[i] and
                    // WorkItemEntries[i] belong to newOrUpdatedEntries[i].
                    WorkItemEntriesCommitResult commitResult = AccountingService.SaveWorkItemEntry2(newOrUpdatedEntries.Select(entry => entry.Inner).ToArray(), false);

                    for (int i = 0; i < newOrUpdatedEntries.Count; i++)
                    {
                        if (commitResult.Exceptions[i] == null) // no validation errors
                        {
                            // successfully committed to database
                            if (commitResult.WorkItemEntries[i].BillingStageID.HasValue)
                            {
                                if (savedStges.ContainsKey(commitResult.WorkItemEntries[i].BillingStageID.Value))
                                {
                                    commitResult.WorkItemEntries[i].BillingStage = savedStges.GetValueOrDefault(commitResult.WorkItemEntries[i].BillingStageID.Value)?.Inner;
                                }
                            }
                            // The saved entity carries the server ID and timestamp, and accepting
                            // the changes takes the entry out of the pending set.
                            newOrUpdatedEntries[i].Decorate(commitResult.WorkItemEntries[i]);
                            workItems.AcceptChanges(newOrUpdatedEntries[i]);
                        }
                        else
                        {// all validation errors are processed and only matching records are returned
                            hasErrors = true;

                            // The message becomes an entity error, so the entry fails validation
                            // and shows in invalid-only loads. If the server reversed the entry,
                            // it is updated and dropped from tracking.
                            newOrUpdatedEntries[i].SetEntityError(commitResult.Exceptions[i].Message);

                            // If it has been reversed by the server, then update the reference
                            if (commitResult.WorkItemEntries[i] != null && commitResult.WorkItemEntries[i].IsReversed)
                            {
                                newOrUpdatedEntries[i].Decorate(commitResult.WorkItemEntries[i]);
                                workItems.Remove(newOrUpdatedEntries[i]);
                                workItems.AcceptChanges(newOrUpdatedEntries[i]);
                            }
                        }
                    }

                    // Set once the batch call returns, whatever the per-entry results.
                    globalSuccess = true;
                }
            }
            catch (Exception ex)
            {
                // Something went very wrong.  This is a logical block that should only ever be reached on system or logical errors.  
                // All we can do is forcably log all of the changes so they can be manually extracted and try to notify the user.

                hasErrors = true;
                // On an unexpected failure, unsaved new entries are backed up to the temp file and
                // the message is kept for the dialog.
                if (newOrUpdatedEntries != null)
                    // There are unsaved entries in the list so we should back up so they can be recovered for the user
                    PersistLocalStore();

                savePNUMsg = ex.Message;
                base.ShowStatusMessage(ex.Message, StatusMessageType.Error);
            }

            #endregion

            #region save deleted

            try
            {
                // Tracked deletions minus the excluded entries. The IDs of deleted cost recoveries
                // are taken first, so their interest entries can be removed after the entries
                // themselves.
                IList<FormattedWorkItemEntry> deleted = workItems.GetChanges(EntityChangeType.Deleted);

                foreach (FormattedWorkItemEntry e in exceptions)
                {
                    deleted.Remove(e);
                }

                if (deleted.Count > 0)
                {
                    // Before deleting them - hold on to the dates
                    InterestEntryCriteria intCrit = new InterestEntryCriteria
                    {
                        CostRecoveryIDs = deleted.Where(wi => wi.WorkItemTypeID == (short)WorkItemType.CostRecovery).Select(wi => wi.EntryID)
                            .ToArray()
                    };
                    // Dates of deleted entries are added to the set so the committed event also
                    // covers them.
                    updatedDates = new HashSet<DateTime>(updatedDates.Union(deleted.Select(we => we.StartTime.Date)));

                    AccountingService.DeleteWorkItemEntry(deleted.Select(we => we.EntryID).ToArray());
                    AccountingService.DeleteInterestEntries(intCrit);

                    globalSuccess = true;

                    deleted.ForEach(fe => workItems.AcceptChanges(fe));
                }
            }
            catch (Exception ex)
            {
                hasErrors = true;
                saveExMsg = ex.Message;
                base.ShowStatusMessage(ex.Message, StatusMessageType.Error);
            }

            #endregion

            // After a successful save, an invalid-only view is reloaded; otherwise the cached
            // results for the current criteria are dropped so the next load reads the server.
            if (globalSuccess)
            {
                if (loadArguments.InvalidOnly)
                {
                    this.RefreshData();
                }
                else
                {
                    // Flush the cache
                    resultCache.Remove(loadArguments.ToString());
                }

                // The flag makes this presenter's own handler skip the event. The finally block
                // resets it even if a subscriber throws.
                try
                {
                    this.workItemEntriesCommitting = true;

                    this.WorkItem.EventTopics["Accounting.WorkItemEntriesCommitted"].Fire(this, new ChangesCommittedEventArgs(updatedDates.ToArray(), matterIDs.ToArray()), this.WorkItem, PublicationScope.Global);
                }
                finally
                {
                    this.workItemEntriesCommitting = false;
                }
            }

            if (hasErrors && showErrorDialog)
            {
                // Lists batch entries that carry errors, at most five lines plus a "..." line.
                // Example: seven failures give five lines and "...".
                string[] errors = newOrUpdatedEntries?.Where(we => we.HasError).Select(we => string.Format("* {0} [{1}] {2}: {3}", we.StartTime, we.MatterDisplayName, we.Title, ((IDataErrorInfo)we).Error)).ToArray() ?? new string[0];
                if (errors.Length > 5)
                    errors = errors.Take(5).Union(new[] { "..." }).ToArray();

                // The save exception message, if any, comes first, then the deletion message; the
                // list of failing entries is appended after them.
                string message = null;
                if (savePNUMsg != null)
                    message = "Time entries could not be saved: " + savePNUMsg + ".  " + saveExMsg;
                else
                    message = "Time entries could not be saved.  " + saveExMsg;

                if (errors.Length > 0)
                    message += "Please review these entries and try again: " + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, errors);

                this.MessageBoxService.Show(message, "Time Entries", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return globalSuccess;
        }

        /// <summary>
        /// Persist the current workitementrydata in a backup file. (only unsaved ones)
        /// </summary>
        public void PersistLocalStore()
        {
            try
            {
                WorkItemEntry[] data = allWorkItems.Where(f => f.EntryID == 0).Select(f => f.Inner).ToArray();
                if (data.Length == 0)
                    return;

                string filename = string.Format("WorkItemEntryNew-{0}-{1}.xml", DateTime.Now.ToString("yyyyMMdd"), allWorkItems.GetHashCode());

                string backupDir = Path.Combine(Path.GetTempPath(), "IxmeVex");
                if (!Directory.Exists(backupDir))
                    Directory.CreateDirectory(backupDir);

                string backupFile = Path.Combine(backupDir, filename);

                string contents = SerializationUtils.GetString(data);

                StreamWriter sw = new StreamWriter(backupFile, false);
                sw.Write(contents);
                sw.Close();
            }
            catch (Exception e)
            {
                Log.Error("Cannot persist WorkItemEntry change list", e);
            }
        }

        /// <summary>
        /// Load the local store from the specified backup file.
        /// </summary>
        /// <param name="backupFile">The backup file.</param>
        public void LoadLocalStore(string backupFile)
        {
            if (_currentViewEntries == null)
            {
                this.MessageBoxService.Show("Cannot restore local store - the current view has not been initialized", "Time Entries", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (DialogResult.Yes != this.MessageBoxService.Show("Restoring from backup will overwrite any changes to time entries made after the backup was taken.\n\nAre you sure you want to continue?", "Time Entries", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                return;

            string content = null;
            WorkItemEntry[] entries;
            try
            {
                content = new StreamReader(backupFile).ReadToEnd();
                entries = SerializationUtils.GetObject<WorkItemEntry[]>(content);
            }
            catch (Exception e)
            {
                throw new ApplicationException("Failed to open the selected WorkItemEntry backup file.", e);
            }

            // Backup entries with a known ID update the tracked entry; any others become new rows
            // in the current view list. Matter and employee are fetched again by ID, and lookup
            // failures are ignored, which leaves those properties as decorated.
            entries.ForEach(r =>
            {
                FormattedWorkItemEntry fwi = null;
                if (r.EntryID != 0 && allWorkItems.ContainsKey(r.EntryID))
                    fwi = allWorkItems.GetByIndex(r.EntryID);

                if (fwi == null) // No ID or invalid ID 
                    fwi = _currentViewEntries.AddNew();

                fwi.Decorate(r);

                if (fwi.MatterID != null)
                {
                    try
                    {
                        fwi.Matter = ModuleServices.GetMatterByID((long) fwi.MatterID);
                    }
                    catch
                    {
                    }
                }

                if (fwi.EmployeeID != 0)
                {
                    try
                    {
                        fwi.Employee = ModuleServices.GetEmployeeByID(fwi.EmployeeID);
                    }
                    catch
                    {
                    }
                }
            });
        }

        /// <summary>
        /// Saves one entry outside the batch path and reattaches its billing stage object from the
        /// ID first. A server failure throws a WorkItemEntryFault rather than marking the entry,
        /// and no committed event is fired.
        /// </summary>
        public void SaveEntry(FormattedWorkItemEntry selected)
        {
            selected.BillingStage = FindBillingStage(selected.MatterID, selected.BillingStageID);
            WorkItemEntriesCommitResult commitResult = AccountingService.SaveWorkItemEntry2(new[] { selected.Inner }, false);

            if (commitResult.Exceptions[0] != null)
            {
                throw FaultUtils.CreateFaultException<WorkItemEntryFault>(commitResult.Exceptions[0]);
            }

            selected.Decorate(commitResult.WorkItemEntries[0]);
            allWorkItems.AcceptChanges(selected);
        }

        /// <summary>
        /// Task types are sorted by name.
        /// </summary>
        private IList<FormattedTaskType> GetTaskTypes()
        {
            return (from tt in AccountingClientServices.FindTaskTypes()
                    orderby tt.TaskTypeName
                    select tt).ToList();
        }

        private IList<WorkItemTypeInfo> GetWorkItemTypes()
        {
            return EnumUtils.ToBindingList<WorkItemType, WorkItemTypeInfo>();
        }

        /// <summary>
        /// Load work item entries based upon the search critera
        /// </summary>
        /// <returns>A list of works items found</returns>
        private FormattedWorkItemEntry[] GetWorkItemEntries(WorkItemEntryLoadArgs args)
        {
            WorkItemEntrySearchCriteria criteria = new WorkItemEntrySearchCriteria
            {
                EmployeeID = args.EmployeeID,
                EntryDateBound1 = args.MinDate,
                EntryDateBound2 = args.MaxDate,
                MatterID = args.MatterID,
                WorkItemStatus = args.WorkItemStatus,
                BillingStatus = args.BillingStatuses,
                ApplySecurityACL = true
            };

            if (criteria.MatterID.HasValue && criteria.MatterID.Value == 0) // zero
                return new FormattedWorkItemEntry[0]; // Prevent loading/binding all of the records available

            return base.EntityTranslatorService.Translate<IList<WorkItemEntry>>(AccountingService.FindWorkItemEntries(criteria)).Select(wa => new FormattedWorkItemEntry(wa, WorkItem)).ToArray();
        }

        /// <summary>
        /// Determines whether the modified time entry has corresponding edit branch in the local change list or not.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns>
        ///   <c>true</c> if the entry is modified; otherwise, <c>false</c>.
        /// </returns>
        public bool IsWorkItemEntryModified(FormattedWorkItemEntry entry)
        {
            return allWorkItems.IsModified(entry);
        }

        /// <summary>
        /// Determines whether [has changes].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [has changes]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasChanges()
        {
            // All new wi are tracked in allWorkItems, so this set is enough
            return allWorkItems.HasChanges || allWorkItems.Any(we => we.EntryID == 0);
        }

        /// <summary>
        /// Returns the dictionary of the entries that are having timer started from the session.
        /// </summary>
        /// <value>The timed entries.</value>
        public IDictionary<FormattedWorkItemEntry, DateTime> TimedEntries => timedEntries;

        /// <summary>
        /// Prints the entries.
        /// </summary>
        /// <param name="args">The args.</param>
        public void PrintEntries(WorkItemEntryLoadArgs args)
        {
            WorkItemEntrySearchCriteria criteria = new WorkItemEntrySearchCriteria
            {
                EmployeeID = args.EmployeeID,
                EntryDateBound1 = args.MinDate,
                EntryDateBound2 = args.MaxDate,
                MatterID = args.MatterID,
                WorkItemStatus = args.WorkItemStatus,
                ApplySecurityACL = true
            };

            WorkItemEntryReportData reportData = AccountingService.GetWorkItemEntryReport(criteria);

            Accounting.Reports.EmployeeTimeEntryReport report = ReportRegistryService.CreateReport<Accounting.Reports.EmployeeTimeEntryReport>("report://Accounting/EmployeeTimeEntryReport");
            report.SetData(reportData);
            report.CreateDocument();

            PrintingService.ShowPrintPreview("Employee Time Entry Report", report, (EMailMessage)null);
        }
        #endregion

        #region * Methods - Ancillary *

        /// <summary>
        /// Posts the message to the status bar through a global event topic.
        /// </summary>
        private void ShowStatusMessage(string message, Image image)
        {
            this.WorkItem.EventTopics["StatusUpdate"].Fire(this, new StatusEventArgs(message, image), this.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Select matter for time entries.
        /// </summary>
        public void SelectMatter()
        {
            if (listView == null)
                listView = this.WorkItem.SmartParts.AddNew<MatterListView>();

            this.WorkItem.Workspaces["MultitaskingContextWorkspace"].Show(listView);
        }

        /// <summary>
        /// Opens the matter.
        /// </summary>
        /// <param name="matterId">The matter id.</param>
        public void OpenMatter(long matterId)
        {
            // Runs the edit-matter action in the parent work item.
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem.Parent, this, matterId);
        }

        /// <summary>
        /// Validates every new or modified tracked entry with errors shown. The &amp;= keeps going
        /// after a failure, so every entry gets its errors marked.
        /// </summary>
        public bool ValidateEntries()
        {
            bool success = true;
            foreach (FormattedWorkItemEntry entry in allWorkItems.GetChanges(EntityChangeType.Updates))
            {
                success &= ValidateWorkItemEntry(entry);
            }
            return success;
        }

        public bool ValidateWorkItemEntry(FormattedWorkItemEntry entry)
        {
            return ValidateWorkItemEntry(entry, false);
        }

        public bool ValidateWorkItemEntry(FormattedWorkItemEntry entry, bool asFinalised)
        {
            return ValidateWorkItemEntry(entry, asFinalised, true);
        }

        /// <summary>
        /// Checks the rules and, when showErrors is true, clears and sets property errors on the
        /// entry. With showErrors false, existing errors are neither cleared nor set, yet they
        /// still make the result false through the final IDataErrorInfo check.
        /// </summary>
        public bool ValidateWorkItemEntry(FormattedWorkItemEntry entry, bool asFinalised, bool showErrors)
        {
            if (entry == null)
                return false;

            if (showErrors)
                entry.ClearErrors();

            bool success = true;

            if (string.IsNullOrEmpty(entry.Title))
            {
                if (showErrors)
                    entry.SetPropertyError("Title", "A narration must be entered.");
                success = false;
            }

            // A narration of 3999 characters passes; 4000 or more fails.
            if (entry != null && entry.Title != null && entry.Title.Length >= 4000)
            {
                if (showErrors)
                    entry.SetPropertyError("Title", "A narration must be less than 4000 letters.");
                success = false;
            }

            if (IsBillingPlanMandatory(entry))
            {
                if (!entry.BillingStageID.HasValue)
                {
                    if (showErrors)
                        entry.SetPropertyError("BillingStage", "The billing plan requires a billing stage to be selected");
                    success = false;
                }
            }

            if (entry.MatterID.HasValue)
            {
                // Checked for every entry that has a matter, not only finalised ones.
                if (!AccountingClientServices.WorkItemEntryPostingIsPermitted(entry.MatterID.Value))
                {
                    if (showErrors)
                        entry.SetPropertyError("Matter", "A posting restriction is in place for this matter");
                    success = false;
                }
            }

            // Applies to finalised entries, or to entries being validated as if finalised.
            // Adjustments skip the matter, rate and task type checks but still need units.
            if (entry.WorkItemStatus == (short)WorkItemStatusType.Finalized || asFinalised)
            {
                if (entry.WorkItemTypeID != (short)WorkItemType.Adjustment)
                {
                    if (entry.Matter == null)
                    {
                        if (showErrors)
                            entry.SetPropertyError("Matter", "A matter must be entered.");
                        success = false;
                    }

                    if (!entry.Rate.HasValue)
                    {
                        if (showErrors)
                            entry.SetPropertyError("EditRate", "Rate must be entered.");
                        success = false;
                    }

                    // If we are mandating the selection of task type...
                    if (!entry.TaskTypeID.HasValue && config.TaskTypeMandatory)
                    {
                        if (showErrors)
                            entry.SetPropertyError("TaskTypeID", "Task Type must be entered.");
                        success = false;
                    }
                }

                if (!entry.Units.HasValue)
                {
                    if (showErrors)
                        entry.SetPropertyError("Units", "The number of units must be entered.");
                    success = false;
                }
            }

            // New entries cannot target Completed, Destroyed or Closed matters, while existing
            // entries on such matters can still be edited.
            if (entry.EntryID == 0 && entry.Matter != null)
            {
                // Check the intended matter status of a "new" matter
                if (entry.Matter.Status == (short) MatterStatusType.Completed || entry.Matter.Status == (short) MatterStatusType.Destroyed || entry.Matter.Status == (short) MatterStatusType.Closed)
                {
                    success = false;
                    if (showErrors)
                        entry.SetPropertyError("Matter", "Cannot add new items against inactive matters.");
                }
            }


            // Errors set elsewhere, such as server messages from SaveEntries, also fail
            // validation.
            if (!string.IsNullOrEmpty(((IDataErrorInfo)entry).Error))
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Validates the cost recovery deletion, with check is none are already billed.
        /// </summary>
        /// <param name="workItemEntries">The work item entries.</param>
        /// <param name="disbursementIDs">The disbursement IDs that have interest entry</param>
        /// <returns>status success indicator</returns>
        public bool ValidateCostRecoveryDeletion(List<FormattedWorkItemEntry> workItemEntries, out long[] disbursementIDs)
        {
            foreach (FormattedWorkItemEntry workItemEntry in workItemEntries)
            {
                InterestEntryCriteria intCriteria = new InterestEntryCriteria
                {
                    CostRecoveryIDs = new[] { workItemEntry.EntryID },
                    AllEntriesForDisbursements = true
                };

                List<InterestEntry> costInterest = AccountingService.FindInterestEntries(intCriteria);
                // If the result count is 0, we go ahead and allow the disbursement to be deleted

                if (costInterest.Count > 0)
                {
                    long umem = costInterest.OrderByDescending(ie => ie.CreatedOn).Select(ie => ie.CostRecoveryID).FirstOrDefault();
                    if (!workItemEntries.Select(ie => ie.EntryID).Contains(umem))
                    {
                        disbursementIDs = costInterest.Select(ie => ie.SourceID).Distinct().ToArray();
                        return false;
                    }
                }
            }

            disbursementIDs = new long[0];
            return true;
        }

        #endregion
        #region * Methods - WorkItem Entry Banks *

        /// <summary>
        /// Whether the posting is permitted or not.
        /// </summary>
        /// <param name="matterId">The matter id.</param>
        public bool WorkItemEntryPostingIsPermitted(long matterId)
        {
            // Passes straight through to the client services check used in validation.
            return AccountingClientServices.WorkItemEntryPostingIsPermitted(matterId);
        }

        #endregion

        #region * RateDefinition Handling *

        /// <summary>
        /// Builds the criteria from the entry. The client comes from the matter lookup, and the
        /// billing grade is the employee's grade at the entry's start time.
        /// </summary>
        public IList<RateInfo> FindRateDefinitions(FormattedWorkItemEntry entry, bool getBillingRate)
        {
            long? clientID = null;
            if (entry.MatterID != null)
            {
                FormattedMatter matter = this.GetMatterByID((long)entry.MatterID);
                if (matter != null)
                {
                    clientID = matter.ClientID;
                }
            }

            // Rate calculation to use employee grade as at this entry date
            BillingRateExpressionCriteria billingCriteria = new BillingRateExpressionCriteria
            {
                TaskTypeID = entry.TaskTypeID,
                MatterID = entry.MatterID,
                ClientID = clientID,
                EmployeeID = entry.EmployeeID,
                EmployeeRateSetID = entry.Employee != null ? entry.Employee.RateSetID : null,
                BillingGradeID = entry.Employee != null ? entry.Employee.EffectiveAsAtBillingGradeId(entry.StartTime) : null,
                JobTitle = entry.Employee == null ? null : entry.Employee.JobTitle,
                MatterCategory = entry.Matter == null ? null : entry.Matter.MatterCategory,
                EntryTypeID = entry.WorkItemTypeID,
                Time = entry.StartTime,
                GetBillingRate = getBillingRate
            };

            return this.FindRateDefinitions(billingCriteria);
        }

        /// <summary>
        /// Picks a forced rate set, fetches candidate definitions through a 3-minute cache, scores
        /// them, and ranks them by score. The returned list may be empty.
        /// </summary>
        public IList<RateInfo> FindRateDefinitions(BillingRateExpressionCriteria billingRateCriteria)
        {
            long? forcedRateSetID = null;
            long? matterRateSetID;
            long? clientRateSetID;
            {
                GetRateSetID(billingRateCriteria.MatterID, billingRateCriteria.ClientID, billingRateCriteria.GetBillingRate, out matterRateSetID, out clientRateSetID);

                // Billing rates try the matter set, then the client set. Standard rates also fall
                // back to the employee set. Only sets other than the default are forced; otherwise
                // RateSetID stays null.
                if (billingRateCriteria.GetBillingRate)
                {
                    if (matterRateSetID.HasValue && matterRateSetID != _defaultRateSetId)
                    {
                        // matter specific billing rate set
                        forcedRateSetID = matterRateSetID;
                    }
                    else if (clientRateSetID.HasValue && clientRateSetID != _defaultRateSetId)
                    {
                        // client specific billing rate set
                        forcedRateSetID = clientRateSetID;
                    }
                }
                else
                {
                    if (matterRateSetID.HasValue && matterRateSetID != _defaultRateSetId)
                    {
                        // matter specific rate set
                        forcedRateSetID = matterRateSetID;
                    }
                    else if (clientRateSetID.HasValue && clientRateSetID != _defaultRateSetId)
                    {
                        // client specific rate set
                        forcedRateSetID = clientRateSetID;
                    }
                    else if (billingRateCriteria.EmployeeRateSetID.HasValue && billingRateCriteria.EmployeeRateSetID != _defaultRateSetId)
                    {
                        // emplyoee specific rate set
                        forcedRateSetID = billingRateCriteria.EmployeeRateSetID;
                    }
                }
            }

            #region Find rate definitions

            RateDefinitionCriteria myCriteria = new RateDefinitionCriteria
            {
                IncludeApplicable = true,
                ClientID = billingRateCriteria.ClientID,
                DateTime = billingRateCriteria.Time?.Date.AddHours(9),
                EmployeeID = billingRateCriteria.EmployeeID,
                JobTitle = billingRateCriteria.JobTitle,
                MatterCategory = billingRateCriteria.MatterCategory,
                MatterID = billingRateCriteria.MatterID,
                BillingGradeID = billingRateCriteria.BillingGradeID,
                RateSetID = forcedRateSetID,
                TaskTypeID = billingRateCriteria.TaskTypeID
            };

            // The key is the compact JSON of the criteria, so any field difference gives a
            // separate cache entry.
            string key = myCriteria == null ? "<null>" : JsonConvert.SerializeObject(myCriteria, Formatting.None);

            IList<RateDefinition> rateDefinitions = _rateDefinitionCache.GetData(key) as List<RateDefinition>;

            if (rateDefinitions == null)
            {
                rateDefinitions = AccountingService.FindRateDefinitions(myCriteria).ToList();
                _rateDefinitionCache.Add(key, rateDefinitions, CacheItemPriority.Normal, null, new AbsoluteTime(RateDefinitionExpiryTimeout));
            }
            #endregion

            #region Invoke AccountingExpressions value for each rate definition object

            // set the MatterRateSetID and ClientRateSetID. It is used in AccountingExpression.LookupRateDefinition function
            billingRateCriteria.MatterRateSetID = matterRateSetID;
            billingRateCriteria.ClientRateSetID = clientRateSetID;

            billingRateCriteria.DefaultRateSetID = _defaultRateSetId;
            billingRateCriteria.RateDefinitions = rateDefinitions.ToList();

            // DotNet - 14921 - Task Type logic should set rates from defaults wherever available when associated with an activity code
            billingRateCriteria.PrioritiseTaskTypeRates = config != null && config.PrioritiseTaskTypeRates;

            // Maps each candidate definition to a specificity score; higher means a closer match.
            IDictionary<RateDefinition, int> defnSpecificity = AccountingExpressions.LookUpRateDefinition(billingRateCriteria);

            IEnumerable<RateDefinition> selectedRateDefinition;
            // Select Highest Rate Definition but fallback when there are ties in Rate Definition object score
            if (!CanSetCustomBillingRate)
            {
                selectedRateDefinition =
                (from kv in defnSpecificity
                 where kv.Value == defnSpecificity.Values.Max()
                 orderby kv.Key.IsDefault descending
                 select kv.Key);
            }
            else
            {
                selectedRateDefinition =
                (from kv in defnSpecificity
                 orderby kv.Value descending, kv.Key.IsDefault descending, kv.Key.Amount descending
                 select kv.Key);
            }

            #endregion

            RateInfo[] blankRate = new RateInfo[0];

            return selectedRateDefinition.Select(rd =>
                    new RateInfo
                    {
                        Amount = rd.Amount,
                        BillAsItemised = rd.BillAsItemised,
                        DisplayName = new FormattedRateDefinition(rd).DisplayName
                    })
                    .Union(blankRate).ToList();
        }

        /// <summary>
        /// Queries only while the default set is unknown or both matter and client IDs are given;
        /// otherwise both outputs stay null. Results are cached for 3 minutes by the criteria
        /// string, and each found aggregate also updates the shared default rate set ID.
        /// </summary>
        private void GetRateSetID(long? matterID, long? clientID, bool getBillingRate, out long? matterRateSetID, out long? clientRateSetID)
        {
            matterRateSetID = null;
            clientRateSetID = null;

            if (_defaultRateSetId == 0 || (matterID.HasValue && clientID.HasValue))
            {
                RateSetCriteria rateSetCriteria = new RateSetCriteria() { MatterID = matterID, ClientID = clientID };

                RateSetSimpleAggregate rs = _clientMatterRateSetCache.GetData(rateSetCriteria.ToString()) as RateSetSimpleAggregate;
                if (rs == null)
                {
                    rs = AccountingService.FindRateSetAggregate(rateSetCriteria);
                    _clientMatterRateSetCache.Add(rateSetCriteria.ToString(), rs, CacheItemPriority.Normal, null, new AbsoluteTime(RateDefinitionExpiryTimeout));
                }

                if (rs != null)
                {
                    matterRateSetID = getBillingRate ? rs.MatterBillingRateSetID : rs.MatterRateSetID;
                    clientRateSetID = getBillingRate ? rs.ClientBillingRateSetID : rs.ClientRateSetID;
                    _defaultRateSetId = rs.DefaultRateSetID;
                }
            }
        }
        #endregion

        #region * Lookup Handling *

        /// <summary>
        /// Returns the matter's fee billing plan tree, starting at its root stage.
        /// </summary>
        public UIMatterBillingStage FindBillingStages(long? matterId, long? currentStageId)
        {
            return AccountingClientServices.FindBillingStages(matterId, currentStageId
                , BillingPlanActivityType.Fees);
        }

        /// <summary>
        /// Searches two levels: the root's child stages and their children. Returns null when no ID
        /// matches, including when currentStageId is null.
        /// </summary>
        public UIMatterBillingStage FindBillingStage(long? matterId, long? currentStageId)
        {
            UIMatterBillingStage allStages = AccountingClientServices.FindBillingStages(matterId, currentStageId, BillingPlanActivityType.Fees);

            foreach (var stage in allStages.ChildStages)
            {
                if (stage != null)
                {
                    if (currentStageId == stage.MatterBillingStageID)
                    {
                        return stage;
                    }

                    if (stage.ChildStages != null)
                    {
                        foreach (var childStage in stage.ChildStages)
                        {
                            if (currentStageId == childStage.MatterBillingStageID)
                            {
                                return childStage;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all employees, sorted by short name.
        /// </summary>
        public IList<FormattedEmployee> FindEmployees()
        {
            return ModuleServices.FindEmployeesByCriteria(new EmployeeSearchCriteria(), false).OrderBy(em => em.ShortName).ToList();
        }

        /// <summary>
        /// An employeeId of 0 leaves the employee criterion at 0. A null result from the service
        /// returns null; otherwise the tags are sorted by the tag type's own ordering.
        /// </summary>
        public IList<FormattedWorkItemTag> FindWorkItemTags(long employeeId = 0)
        {
	        var criteria = new WorkItemTagCriteria
	        {
		        IsAvailable = true,
		        EmployeeID = employeeId
            };

	        var workitemTagAggregates = AccountingService.FindWorkItemTags(criteria);
	        if (workitemTagAggregates == null)
                return null;

            var mapper = workitemTagAggregates.Select(ja => new FormattedWorkItemTag(EntityTranslatorService.Translate<WorkItemTag>(ja)));
            if (mapper == null)
                return null;

            var workItemTags = mapper.ToList();
            if (workItemTags == null)
                return null;

            return workItemTags.OrderBy(em => em).ToList();
        }

        #endregion

        #region * EventHandler *

        /// <summary>
        /// Flushes the static rate definition cache, so every presenter's next lookup reads fresh
        /// definitions.
        /// </summary>
        [EventSubscription("event://LANBEREX.Accounting/RateDefinitionsChanged")]
        public void OnRateDefinitionChanged(object sender, EventArgs e)
        {
            _rateDefinitionCache.Flush();
        }

        /// <summary>
        /// Runs on a background thread and ignores events fired by this presenter. Matter criteria
        /// refresh when their matter is affected; otherwise both bounds must be set and an affected
        /// date must equal MinDate. Example: 1–7 March with 3 March affected does not refresh.
        /// </summary>
        [EventSubscription("Accounting.WorkItemEntriesCommitted", ThreadOption.Background)]
        public void OnWorkItemEntriesCommitted(object sender, ChangesCommittedEventArgs e)
        {
            if (this.workItemEntriesCommitting)
                return;

            if (sender == this)
                return;

            if (loadArguments != null)
            {
                if (loadArguments.MatterID != null)
                {
                    if (e.MattersAffected.Contains((long)loadArguments.MatterID))
                        RefreshData();
                }
                else
                    if (loadArguments.MinDate != null && loadArguments.MaxDate != null && e.DatesAffected.Any(df => loadArguments.MinDate == df))
                        RefreshData();
            }
        }

        #endregion
    }
}
