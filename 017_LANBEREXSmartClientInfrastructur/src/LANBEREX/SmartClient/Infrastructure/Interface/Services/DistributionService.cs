using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Logging;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.SmartClient.Infrastructure.Module.Views;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    /// <summary>
    /// Keeps two kinds of registration: distributor types, which get a fresh instance each time one
    /// is needed, and distributor instances, which are shared and reused as given.
    /// </summary>
    public class DistributionService : IDistributionService
    {
        // cache predicate to distributorType mappings
        private readonly IDictionary<Type, Type> typeDistributorMap;
        // for added instances only, cache predicate to distributorInstances
        private readonly IDictionary<Type, IDistributor> typeInstanceMap;

        // both of these are used to populate CreateUI(...) and GetInstructionUI(...) between them we expose all the
        // distributor instances which we can use
        private readonly IList<Type> distributorTypes;
        private readonly IList<IDistributor> distributorInstances;

        // the view (there might be a better way of getting hold of this than this caching).
        private DistributionView _distributionView;

        /// <summary>
        /// The two maps cache the result of CanDistribute per distributable type, so a type is
        /// probed against the registered distributors only once.
        /// </summary>
        public DistributionService() {
            typeDistributorMap = new Dictionary<Type, Type>();
            typeInstanceMap = new Dictionary<Type, IDistributor>();
            
            distributorTypes = new List<Type>();
            distributorInstances = new List<IDistributor>();
        }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
        private static readonly ILog Log = LogManager.GetLogger<DistributionService>();

        /// <summary>
        /// Create the UI
        /// </summary>
        /// <param name="workItem"></param>
        /// <returns></returns>
        public IDistributionView CreateUI(WorkItem workItem)
        {
            // Registers this instance as the work item's distribution service only when none is
            // there yet, so a service already present is kept.
            if (!workItem.Services.Contains<IDistributionService>())
            {
                workItem.Services.Add<IDistributionService>(this);
            }

            // The view is cached so UpdateUI can pass arguments to the most recently created view;
            // each call to CreateUI replaces it.
            _distributionView = workItem.SmartParts.AddNew<DistributionView>();             
           
            // Only the registered types are instantiated here, and each call builds fresh
            // instances, so two open views never share distributor state. Registered instances are
            // not offered in this view.
            var distributors = distributorTypes.Select(t => (IDistributor)Activator.CreateInstance(t)).ToArray();

            // add the items to the work item so they can be injected. and the removed on the disposed event.
            foreach (var d in distributors)
            {
                // Adding the distributors to the work item lets them take part in its dependency
                // injection.
                workItem.Items.Add(d);
            }

            // Removes the distributors from the work item when the view goes away, so the work
            // item does not keep holding them.
            _distributionView.Disposed += (s, e) =>
                                              {
                                                  foreach (var h in distributors)
                                                  {
                                                      workItem.Items.Remove(h);
                                                  }
                                              };

            // Set the view for the list of distributors.
            _distributionView.Distributors = distributors;
            
            return _distributionView;
        }


        /// <summary>
        /// Handle the scenario that arguments have been passed in, which the distributionView may need to know about
        /// </summary>
        /// <param name="args"></param>
        public void UpdateUI(IDictionary<string, object> args){
            // Nothing happens if CreateUI has not been called yet.
            if (_distributionView != null)
                _distributionView.InitView(args);
        }

        public bool CanDistribute<TDistributable>()
        {
            return CanDistribute(typeof(TDistributable));
        }

        /// <summary>
        /// Returns true if any registered type or instance accepts the given type. Types are
        /// checked before instances, and the first match is cached.
        /// </summary>
        public bool CanDistribute(Type type)
        {
            if (typeDistributorMap.ContainsKey(type)) return true;
            if (typeInstanceMap.ContainsKey(type)) return true;

            // A throwaway instance is created for each type just to ask it; the map stores the
            // type that matched, not this instance.
            foreach (var t in distributorTypes)
            {
                var inst = (IDistributor)Activator.CreateInstance(t);
                if (inst.CanDistribute(type))
                {
                    typeDistributorMap[type] = t;
                    return true;
                }
            }

            foreach (var d in distributorInstances)
            {
                if (d.CanDistribute(type))
                {
                    typeInstanceMap[type] = d;
                    return true;
                }
            }
           
            // A negative result is not cached, so a type registered later can still match.
            return false;
        }

        /// <summary>
        /// Register a distributor
        /// </summary>
        /// <typeparam name="TDistributor"></typeparam>
        public void RegisterDistributor<TDistributor>() where TDistributor : IDistributor
        {
            // Removing and then re-adding moves an existing registration to the end of the list,
            // so each type appears only once and the latest registration sorts last.
            var type = typeof (TDistributor);
            if (distributorTypes.Contains(type)){
                distributorTypes.Remove(type);
            }
            distributorTypes.Add(type);
        }

        /// <summary>
        /// Register a distributor instance
        /// </summary>
        /// <param name="distributor"></param>
        public void RegisterDistributor(IDistributor distributor)
        {
            // Same rule as for types: one entry per instance, and re-registering moves it to the
            // end.
            if (distributorInstances.Contains(distributor))
            {
                distributorInstances.Remove(distributor);  
            }
            distributorInstances.Add(distributor);
        }

        public IList<IDistributor> GetDistributors()
        {
            // Union drops any instance that appears in both sets, and the fresh type instances
            // never collide with registered ones. Each call adds the new distributors to
            // WorkItem.Items, and nothing here removes them.
            var distributors = distributorTypes.Select(t => (IDistributor)Activator.CreateInstance(t)).Union(distributorInstances).ToList();
            foreach (var d in distributors)
            {
                WorkItem.Items.Add(d);
            }

            return distributors;
        }

     
        /// <summary>
        /// Runs the whole batch on a task-pool thread and returns straight away; callbacks are
        /// marshalled back through SyncContext when one is registered.
        /// </summary>
        public Task DistributeItems(IEnumerable<IDistributableItem> distributables, IDictionary<IDistributor, IDistributorConfig> channels, DistributionCallbacks callbacks)
        {
            return Task.Factory.StartNew(() => DoDistributeItems(distributables, channels, callbacks));
        }
       
        /// <summary>
        /// Order matters: every channel is started first, then each item is sent to every channel,
        /// and only after all items have been processed is Complete called on every channel.
        /// Distributors that collate output, such as the PDF one, rely on this sequence.
        /// </summary>
        private void DoDistributeItems(IEnumerable<IDistributableItem> distributables,
          IDictionary<IDistributor, IDistributorConfig> channels,
          DistributionCallbacks callbacks)
        {
            var exceptions = new ConcurrentBag<Exception>();

            // start all to handle the distribution (as relevant)
            foreach (var channel in channels){
                channel.Key.Start(channel.Value);            
            }
            
            // process all the actual distribution
            foreach (var item in distributables){
                // Items with no payload, or whose status is neither Selected nor Failed, are
                // skipped, so items that already succeeded are not sent again when a batch is
                // retried.
                if (item.Distributable != null && (item.DistributionProcessStatus == DistributionProcessStatus.Selected || item.DistributionProcessStatus == DistributionProcessStatus.Failed))
                {
                    // set the item to busy - it should already have been set as selected by the UI thread, so we set it here, because we
                    // could in theory start distributing other items in the list before they've all been marked as selected?
                    item.DistributionProcessStatus = DistributionProcessStatus.Busy;

                    var results = new DistributionResult();

                    foreach (var kvp in channels){
                        var channel = kvp.Key;
                        // loop through each distribution type and if relevant split the item 

                        if (!channel.CanDistribute(item.Distributable.GetType())){
                            // This only records the problem, which is reported through
                            // OnCompleted; DistributeItem is still attempted for this channel
                            // below.
                            exceptions.Add(new ApplicationException(string.Format("Cannot distribute item of type '{0}': no supported distributor found", item.Distributable.GetType())));
                        }

                        ChannelDistributionResult pdr = null;

                        try
                        {
                            // A failure in one channel is recorded as that channel's result and
                            // does not stop the other channels or the remaining items. Results are
                            // keyed by ChannelName, so two channels with the same name would
                            // overwrite each other's result.
                            pdr = channel.DistributeItem(item, kvp.Value); // synchronous call, so off to ui thread in here..
                            results.Channels[channel.ChannelName] = pdr;
                        }
                        catch (Exception ex)
                        {
                            results.Channels[channel.ChannelName] =
                                new ChannelDistributionResult(false, ex.Message);
                            
                            Log.Error("Error distributing item through $" + channel.ChannelName, ex);

                        }
                    }
                    
                    
                    // not the fastest performance in the world - but root item is sync context
                    if (callbacks != null && callbacks.OnProcessed != null)
                    {
                        // The status of item is not changed here; OnProcessed receives the results
                        // and the item together.
                        SendOrPostCallback cb = s =>
                            {
                                callbacks.OnProcessed(item, results);
                            };

                        // With no context registered in the root work item, the callback runs on
                        // the background thread.
                        if (SyncContext != null)
                        {
                            SyncContext.Post(cb, null);
                        }
                        else
                        {
                            cb(null);
                        }
                    }
                }
            }

            // process any remaining incomplete tasks.
            foreach (var channel in channels.Keys)
            {
                // Runs even if every item failed or was skipped, so a collating channel may merge
                // an empty set of files.
                channel.Complete();           
            }

            // callback that the process overall has completed
            // not the fastest performance in the world - but root item is sync context
            if (callbacks != null && callbacks.OnCompleted != null){
                SendOrPostCallback cb  = s =>
                    {
                        // Every exception recorded during the run is gathered into one
                        // DistributorException; a null argument means no channel reported an
                        // unsupported type.
                        if (exceptions.Count > 0)
                        {
                            callbacks.OnCompleted(new DistributorException("One or more exceptions occurred while distributing the given list of items.", exceptions));
                                                
                        }
                        else
                        {
                            callbacks.OnCompleted(null);
                        }
                    };

                if (SyncContext != null)
                {
                    SyncContext.Post(cb, null);
                }
                else
                {
                    cb(null);
                }

            }
        }

        private SynchronizationContext SyncContext
        {
            get {
                // Looked up by this fixed key in the root work item on every access, and null when
                // nothing is registered under it.
                return this.WorkItem.RootWorkItem.Items.Get<SynchronizationContext>("item://LANBEREX.SmartClient.Infrastructure/SynchronizationContext");
            }
        }

        // keep track of background tasks
        private readonly List<Task> _tasks = new List<Task>();

    }
}
