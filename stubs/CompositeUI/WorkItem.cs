// Stand-in for the Composite UI Application Block (CAB): the WorkItem, a container of items, services,
// child WorkItems, SmartParts, workspaces, commands, event topics and UI extension sites.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.BuilderStrategies;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public enum WorkItemStatus
    {
        Inactive,
        Active,
        Terminated
    }

    /// <summary>Marks a property, field or constructor parameter that gets a service (or a WorkItem) of its type.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
    }

    /// <summary>Values a WorkItem keeps by name.</summary>
    public class State
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            get
            {
                object value;
                return values.TryGetValue(key, out value) ? value : null;
            }
            set { values[key] = value; }
        }
    }

    /// <summary>
    /// A unit of the application: holds its objects and builds them (injection, event subscriptions, command
    /// handlers); looks services and workspaces up through its parents.
    /// </summary>
    public class WorkItem : IBuilderAware, IDisposable
    {
        internal sealed class Entry
        {
            public string Id;
            public object Item;
            public Type Key;
            public bool SmartPart;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private readonly HashSet<object> built = new HashSet<object>(ReferenceComparer.Instance);
        private readonly ManagedObjectCollection<object> items;
        private readonly ManagedObjectCollection<object> smartParts;
        private readonly ManagedObjectCollection<WorkItem> workItems;
        private readonly ManagedObjectCollection<IWorkspace> workspaces;
        private readonly ManagedObjectCollection<Command> commands;
        private readonly ManagedObjectCollection<EventTopic> eventTopics;
        private readonly ServiceCollection services;
        private readonly UIExtensionSiteCollection uiExtensionSites;
        private readonly State state = new State();
        private WorkItem parent;
        private Builder builder;
        private string id;
        private WorkItemStatus status = WorkItemStatus.Inactive;
        private bool initialized;
        private bool disposed;

        public WorkItem()
        {
            items = new ManagedObjectCollection<object>(this, typeof(object), null, false, null);
            smartParts = new ManagedObjectCollection<object>(this, typeof(object), e => e.SmartPart, false, null);
            workItems = new ManagedObjectCollection<WorkItem>(this, typeof(WorkItem), null, false, null);
            workspaces = new ManagedObjectCollection<IWorkspace>(this, typeof(IWorkspace), null, true, null);
            commands = new ManagedObjectCollection<Command>(this, typeof(Command), null, true, name => new Command(name));
            eventTopics = new ManagedObjectCollection<EventTopic>(this, typeof(EventTopic), null, false, name => new EventTopic(name));
            services = new ServiceCollection(this);
            uiExtensionSites = new UIExtensionSiteCollection(this);
        }

        public event EventHandler<DataEventArgs<string>> IdChanged;

        public event EventHandler Activated;

        public event EventHandler Deactivated;

        public event EventHandler RunStarted;

        public event EventHandler Terminating;

        public event EventHandler Disposed;

        public string ID
        {
            get { return id; }
            set
            {
                if (id == value)
                {
                    return;
                }
                id = value;
                if (parent != null)
                {
                    parent.Rename(this, value);
                }
                EventHandler<DataEventArgs<string>> handler = IdChanged;
                if (handler != null)
                {
                    handler(this, new DataEventArgs<string>(value));
                }
            }
        }

        public WorkItem Parent
        {
            get { return parent; }
        }

        public WorkItem RootWorkItem
        {
            get { return parent == null ? this : parent.RootWorkItem; }
        }

        public WorkItemStatus Status
        {
            get { return status; }
        }

        /// <summary>Every object of this WorkItem, SmartParts, workspaces and child WorkItems included.</summary>
        public ManagedObjectCollection<object> Items
        {
            get { return items; }
        }

        public ManagedObjectCollection<object> SmartParts
        {
            get { return smartParts; }
        }

        public ManagedObjectCollection<WorkItem> WorkItems
        {
            get { return workItems; }
        }

        /// <summary>Workspaces by name; a name not found here is looked up in the parents.</summary>
        public ManagedObjectCollection<IWorkspace> Workspaces
        {
            get { return workspaces; }
        }

        /// <summary>Commands by name; a name not found here or in the parents makes a new command here.</summary>
        public ManagedObjectCollection<Command> Commands
        {
            get { return commands; }
        }

        /// <summary>Event topics by name, shared by the whole tree: they live in the root WorkItem.</summary>
        public ManagedObjectCollection<EventTopic> EventTopics
        {
            get { return parent == null ? eventTopics : RootWorkItem.EventTopics; }
        }

        public ServiceCollection Services
        {
            get { return services; }
        }

        public UIExtensionSiteCollection UIExtensionSites
        {
            get { return uiExtensionSites; }
        }

        public State State
        {
            get { return state; }
        }

        internal Builder Builder
        {
            get
            {
                if (parent != null)
                {
                    return parent.Builder;
                }
                if (builder == null)
                {
                    builder = CabBuilder.CreateDefault();
                }
                return builder;
            }
        }

        /// <summary>The entries as they are now; entries are guarded, since background threads fire topics and get services.</summary>
        internal Entry[] Snapshot()
        {
            lock (entries)
            {
                return entries.ToArray();
            }
        }

        internal bool IsDisposed
        {
            get { return disposed; }
        }

        /// <summary>Makes this WorkItem the root of an application that builds with the given builder.</summary>
        internal void InitializeRootWorkItem(Builder rootBuilder)
        {
            builder = rootBuilder;
        }

        /// <summary>Builds the WorkItem itself, once: its dependencies are injected and OnBuiltUp runs.</summary>
        internal void BuildUpSelf()
        {
            BuildItem(this, GetType(), id);
        }

        public void Run()
        {
            OnRunStarted();
        }

        /// <summary>Makes this WorkItem the active one among its siblings.</summary>
        public void Activate()
        {
            if (status == WorkItemStatus.Active)
            {
                return;
            }
            if (parent != null)
            {
                foreach (Entry entry in parent.Snapshot())
                {
                    WorkItem sibling = entry.Item as WorkItem;
                    if (sibling != null && sibling != this && entry.Key == typeof(WorkItem) && sibling.status == WorkItemStatus.Active)
                    {
                        sibling.Deactivate();
                    }
                }
            }
            status = WorkItemStatus.Active;
            OnActivated();
        }

        public void Deactivate()
        {
            if (status != WorkItemStatus.Active)
            {
                return;
            }
            status = WorkItemStatus.Inactive;
            OnDeactivated();
        }

        /// <summary>Ends the WorkItem: raises Terminating, then disposes it with everything it holds.</summary>
        public void Terminate()
        {
            if (disposed)
            {
                return;
            }
            EventHandler handler = Terminating;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            Dispose();
        }

        public virtual void OnBuiltUp(string id)
        {
            if (this.id == null)
            {
                this.id = id;
            }
            if (!initialized)
            {
                initialized = true;
                OnInitialized();
            }
        }

        public virtual void OnTearingDown()
        {
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnRunStarted()
        {
            EventHandler handler = RunStarted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnActivated()
        {
            EventHandler handler = Activated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDeactivated()
        {
            EventHandler handler = Deactivated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDisposed()
        {
            EventHandler handler = Disposed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Tears down and disposes every item (child WorkItems and SmartParts included) and the services this
        /// WorkItem created, withdraws what it added to UI extension sites and leaves its parent.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed || !disposing)
            {
                return;
            }
            disposed = true;
            if (status == WorkItemStatus.Active)
            {
                status = WorkItemStatus.Inactive;
            }

            Entry[] held = Snapshot();
            for (int i = held.Length - 1; i >= 0; i--)
            {
                object item = held[i].Item;
                bool removed;
                lock (entries)
                {
                    removed = entries.Remove(held[i]);
                }
                if (removed)
                {
                    TearDownItem(item);
                    IDisposable disposable = item as IDisposable;
                    if (disposable != null && !ReferenceEquals(item, this))
                    {
                        disposable.Dispose();
                    }
                }
            }
            TearDownItem(this);
            services.DisposeOwned();
            uiExtensionSites.WithdrawAdded();
            if (parent != null)
            {
                parent.Forget(this);
            }
            status = WorkItemStatus.Terminated;
            OnDisposed();
        }

        internal Entry FindEntry(Type key, string entryId)
        {
            foreach (Entry entry in Snapshot())
            {
                if (entry.Key == key && entry.Id == entryId)
                {
                    return entry;
                }
            }
            return null;
        }

        internal Entry FindEntry(object item)
        {
            foreach (Entry entry in Snapshot())
            {
                if (ReferenceEquals(entry.Item, item))
                {
                    return entry;
                }
            }
            return null;
        }

        /// <summary>Adds an object under a key type and id, and builds it unless it was built here before.</summary>
        internal void AddEntry(object item, string entryId, Type key, bool smartPart)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            Entry existing = FindEntry(item);
            if (existing != null && (existing.Key == key || key == typeof(object)))
            {
                existing.SmartPart |= smartPart;
                return;
            }
            WorkItem child = item as WorkItem;
            if (child != null && key == typeof(WorkItem))
            {
                entryId = entryId ?? child.ID;
            }
            if (entryId == null)
            {
                entryId = Guid.NewGuid().ToString();
            }
            Entry entry = new Entry { Id = entryId, Item = item, Key = key, SmartPart = smartPart || IsSmartPartType(item.GetType()) };
            lock (entries)
            {
                if (FindEntry(key, entryId) != null)
                {
                    throw new ArgumentException(string.Format("An object with the ID \"{0}\" is already in this WorkItem.", entryId));
                }
                entries.Add(entry);
            }
            try
            {
                if (child != null && key == typeof(WorkItem))
                {
                    child.parent = this;
                    child.id = entryId;
                    child.BuildItem(child, child.GetType(), entryId);
                }
                else
                {
                    BuildItem(item, item.GetType(), entryId);
                }
            }
            catch
            {
                lock (entries)
                {
                    entries.Remove(entry);
                }
                if (child != null && key == typeof(WorkItem))
                {
                    child.parent = null;
                }
                throw;
            }
        }

        /// <summary>Takes an object out of this WorkItem and tears it down (its subscriptions and handlers end).</summary>
        internal bool RemoveEntry(object item)
        {
            Entry entry = FindEntry(item);
            if (entry == null)
            {
                return false;
            }
            lock (entries)
            {
                entries.RemoveAll(e => ReferenceEquals(e.Item, item));
            }
            WorkItem child = item as WorkItem;
            if (child != null && entry.Key == typeof(WorkItem))
            {
                child.TearDownItem(child);
                child.parent = null;
            }
            else
            {
                TearDownItem(item);
            }
            return true;
        }

        /// <summary>Builds an object that the WorkItem does not hold: its dependencies are injected, its subscriptions joined.</summary>
        public object BuildUp(object item)
        {
            return BuildItem(item, item.GetType(), null);
        }

        internal object BuildItem(object item, Type typeToBuild, string idToBuild)
        {
            lock (built)
            {
                if (item != null && !built.Add(item))
                {
                    return item;
                }
            }
            object result;
            try
            {
                result = Builder.BuildUp(new WorkItemLocator(this), typeToBuild, item, idToBuild);
            }
            catch
            {
                lock (built)
                {
                    built.Remove(item);
                }
                throw;
            }
            lock (built)
            {
                built.Add(result);
            }
            return result;
        }

        internal void TearDownItem(object item)
        {
            bool wasBuilt;
            lock (built)
            {
                wasBuilt = built.Remove(item);
            }
            if (wasBuilt)
            {
                Builder.TearDown(new WorkItemLocator(this), item);
            }
        }

        private void Rename(WorkItem child, string newId)
        {
            foreach (Entry entry in Snapshot())
            {
                if (ReferenceEquals(entry.Item, child) && entry.Key == typeof(WorkItem))
                {
                    entry.Id = newId;
                }
            }
        }

        private void Forget(WorkItem child)
        {
            bool removed;
            lock (entries)
            {
                removed = entries.RemoveAll(e => ReferenceEquals(e.Item, child)) > 0;
            }
            if (removed)
            {
                workItems.RaiseRemoved(child);
            }
        }

        private static bool IsSmartPartType(Type type)
        {
            return type.IsDefined(typeof(SmartPartAttribute), true);
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
