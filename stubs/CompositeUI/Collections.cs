// Stand-in for the Composite UI Application Block (CAB): the collections of a WorkItem (items, SmartParts,
// workspaces, child WorkItems, commands, event topics) and its service collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI.Collections
{
    /// <summary>
    /// One view over the objects of a WorkItem: those kept under one key type (and, for SmartParts, marked as
    /// such). Objects added are built by the WorkItem: their dependencies are injected, their event
    /// subscriptions and command handlers joined.
    /// </summary>
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly WorkItem owner;
        private readonly Type key;
        private readonly Predicate<WorkItem.Entry> filter;
        private readonly bool searchUp;
        private readonly Func<string, TItem> create;

        internal ManagedObjectCollection(WorkItem owner, Type key, Predicate<WorkItem.Entry> filter, bool searchUp, Func<string, TItem> create)
        {
            this.owner = owner;
            this.key = key;
            this.filter = filter;
            this.searchUp = searchUp;
            this.create = create;
        }

        public event EventHandler<DataEventArgs<TItem>> Added;

        public event EventHandler<DataEventArgs<TItem>> Removed;

        private bool IsSmartParts
        {
            get { return filter != null; }
        }

        public int Count
        {
            get { return Local().Count; }
        }

        /// <summary>The object with this id; commands and event topics are made when first asked for.</summary>
        public TItem this[string id]
        {
            get
            {
                if (create == null)
                {
                    return Get(id);
                }
                lock (create)
                {
                    TItem item = Get(id);
                    if (item == null)
                    {
                        item = create(id);
                        Add(item, id);
                    }
                    return item;
                }
            }
        }

        public void Add(TItem item)
        {
            Add(item, null);
        }

        public void Add(TItem item, string id)
        {
            owner.AddEntry(item, id, key, IsSmartParts);
            RaiseAdded(item);
        }

        public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), null);
        }

        public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), id);
        }

        public TItem AddNew(Type typeToBuild)
        {
            return AddNew(typeToBuild, null);
        }

        /// <summary>Creates an object of the type through its injection constructor, adds it and builds it.</summary>
        public TItem AddNew(Type typeToBuild, string id)
        {
            TItem item = (TItem)BuilderStrategies.CabBuilder.Create(owner, typeToBuild);
            Add(item, id);
            return item;
        }

        public bool Contains(string id)
        {
            WorkItem.Entry entry = owner.FindEntry(key, id);
            return entry != null && Accepts(entry);
        }

        public bool Contains(TItem item)
        {
            WorkItem.Entry entry = owner.FindEntry(item);
            return entry != null && Accepts(entry);
        }

        /// <summary>The object with this id, or null; workspaces are also looked up in the parent WorkItems.</summary>
        public TItem Get(string id)
        {
            for (WorkItem workItem = owner; workItem != null; workItem = searchUp ? workItem.Parent : null)
            {
                WorkItem.Entry entry = workItem.FindEntry(key, id);
                if (entry != null && (filter == null || filter(entry)))
                {
                    return (TItem)entry.Item;
                }
            }
            return default(TItem);
        }

        public TTypeToGet Get<TTypeToGet>(string id) where TTypeToGet : TItem
        {
            TItem item = Get(id);
            return item is TTypeToGet ? (TTypeToGet)(object)item : default(TTypeToGet);
        }

        public ICollection<TSearchType> FindByType<TSearchType>()
        {
            List<TSearchType> found = new List<TSearchType>();
            foreach (WorkItem.Entry entry in Local())
            {
                if (entry.Item is TSearchType)
                {
                    found.Add((TSearchType)entry.Item);
                }
            }
            return found;
        }

        /// <summary>Takes the object out of the WorkItem; it is torn down but not disposed.</summary>
        public void Remove(TItem item)
        {
            if (item != null && owner.RemoveEntry(item))
            {
                RaiseRemoved(item);
            }
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            foreach (WorkItem.Entry entry in Local())
            {
                yield return new KeyValuePair<string, TItem>(entry.Id, (TItem)entry.Item);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void RaiseRemoved(TItem item)
        {
            EventHandler<DataEventArgs<TItem>> handler = Removed;
            if (handler != null)
            {
                handler(this, new DataEventArgs<TItem>(item));
            }
        }

        private void RaiseAdded(TItem item)
        {
            EventHandler<DataEventArgs<TItem>> handler = Added;
            if (handler != null)
            {
                handler(this, new DataEventArgs<TItem>(item));
            }
        }

        private bool Accepts(WorkItem.Entry entry)
        {
            return (key == typeof(object) || entry.Key == key) && entry.Item is TItem && (filter == null || filter(entry));
        }

        private List<WorkItem.Entry> Local()
        {
            List<WorkItem.Entry> local = new List<WorkItem.Entry>();
            HashSet<WorkItem.Entry> seen = new HashSet<WorkItem.Entry>();
            foreach (WorkItem.Entry entry in owner.Snapshot())
            {
                if (Accepts(entry) && seen.Add(entry))
                {
                    local.Add(entry);
                }
            }
            return local;
        }
    }

    /// <summary>
    /// The services of a WorkItem, by the type they are registered as. A service not found here is looked up in
    /// the parent WorkItems. Services are built (injected) when added; on-demand ones when first asked for.
    /// </summary>
    public class ServiceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly Dictionary<Type, Type> onDemand = new Dictionary<Type, Type>();
        private readonly List<object> owned = new List<object>();

        internal ServiceCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public void Add<TService>(TService serviceInstance)
        {
            Add(typeof(TService), serviceInstance);
        }

        public void Add(Type serviceType, object serviceInstance)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            if (serviceInstance == null)
            {
                throw new ArgumentNullException("serviceInstance");
            }
            lock (services)
            {
                if (Contains(serviceType))
                {
                    throw new ArgumentException(string.Format("A service of type {0} is already registered.", serviceType.FullName));
                }
                services[serviceType] = serviceInstance;
                try
                {
                    owner.BuildItem(serviceInstance, serviceInstance.GetType(), null);
                }
                catch
                {
                    services.Remove(serviceType);
                    throw;
                }
            }
        }

        public TService AddNew<TService>()
        {
            return AddNew<TService, TService>();
        }

        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            return (TService)AddNew(typeof(TService), typeof(TRegisterAs));
        }

        public object AddNew(Type serviceType, Type registerAs)
        {
            object service = BuilderStrategies.CabBuilder.Create(owner, serviceType);
            lock (services)
            {
                Add(registerAs, service);
                owned.Add(service);
            }
            return service;
        }

        /// <summary>Registers a service that is created and built the first time it is asked for.</summary>
        public void AddOnDemand<TService>()
        {
            AddOnDemand<TService, TService>();
        }

        public void AddOnDemand<TService, TRegisterAs>() where TService : TRegisterAs
        {
            lock (services)
            {
                if (Contains(typeof(TRegisterAs)))
                {
                    throw new ArgumentException(string.Format("A service of type {0} is already registered.", typeof(TRegisterAs).FullName));
                }
                onDemand[typeof(TRegisterAs)] = typeof(TService);
            }
        }

        /// <summary>True when this WorkItem itself holds a service of the type.</summary>
        public bool Contains<TService>()
        {
            return Contains(typeof(TService));
        }

        public bool Contains(Type serviceType)
        {
            lock (services)
            {
                return services.ContainsKey(serviceType) || onDemand.ContainsKey(serviceType);
            }
        }

        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService), false);
        }

        public TService Get<TService>(bool ensureExists)
        {
            return (TService)Get(typeof(TService), ensureExists);
        }

        public object Get(Type serviceType)
        {
            return Get(serviceType, false);
        }

        /// <summary>The service of the type, from this WorkItem or its parents; null, or an error when ensureExists, if none.</summary>
        public object Get(Type serviceType, bool ensureExists)
        {
            for (WorkItem workItem = owner; workItem != null; workItem = workItem.Parent)
            {
                object service = workItem.Services.GetLocal(serviceType);
                if (service != null)
                {
                    return service;
                }
            }
            if (ensureExists)
            {
                throw new InvalidOperationException(string.Format("The service {0} is not registered.", serviceType.FullName));
            }
            return null;
        }

        public void Remove<TService>()
        {
            Remove(typeof(TService));
        }

        public void Remove(Type serviceType)
        {
            object service;
            lock (services)
            {
                onDemand.Remove(serviceType);
                if (!services.TryGetValue(serviceType, out service))
                {
                    return;
                }
                services.Remove(serviceType);
                if (services.ContainsValue(service))
                {
                    return;
                }
            }
            owner.TearDownItem(service);
        }

        private object GetLocal(Type serviceType)
        {
            lock (services)
            {
                object service;
                if (services.TryGetValue(serviceType, out service))
                {
                    return service;
                }
                Type implementation;
                if (onDemand.TryGetValue(serviceType, out implementation))
                {
                    onDemand.Remove(serviceType);
                    return AddNew(implementation, serviceType);
                }
                return null;
            }
        }

        internal void DisposeOwned()
        {
            object[] created;
            lock (services)
            {
                created = owned.ToArray();
                owned.Clear();
                services.Clear();
                onDemand.Clear();
            }
            for (int i = created.Length - 1; i >= 0; i--)
            {
                owner.TearDownItem(created[i]);
                IDisposable disposable = created[i] as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
