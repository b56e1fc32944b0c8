/*
 * Wraps an access-controlled resource and its ACL in decorators that a view binds to for editing
 * permissions. UIResourceACL builds the selectable operations from an operations enum and wraps
 * each inner entry as a UIResourceACLEntry, which holds its own clones of those operations.
 * Setting Allow or Deny on an operation switches the entry's Granted state, clears the opposite
 * flags and recomputes Permissions through Calculate. Entry names are resolved lazily by a
 * background loop that the UIResourceACL constructor starts: it dequeues security GUIDs, calls
 * Resolver and returns results through the SynchronizationContext captured at construction, until
 * Dispose stops it.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using System.Runtime.CompilerServices;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Collections;
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using System.Threading;
using System.Threading.Tasks;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
    public class UIAccessControlledResource : Decorator<IAccessControlledResource>
    {
        public UIAccessControlledResource(IAccessControlledResource inner, Type opsEnum) : base(inner)
        {
            // A resource without an ACL gets an empty ResourceACL stored on the resource itself,
            // so the resource and the wrapper refer to the same ACL object.
            if (Inner.ACL == null)
                Inner.ACL = new ResourceACL();

            _acl = new UIResourceACL(Inner.ACL, opsEnum);
        }

        public string ResourceName { get { return Inner.ResourceName; } }

        private UIResourceACL _acl;
        public UIResourceACL ACL { get { return _acl; } }
    }



    public class UIResourceACL : ResourceACLDecorator, IDisposable
    {
        IList<UIACLOperation> _allOperations;
        IList<UIResourceACLEntry> _entries;
        Func<Guid, UISecurityEntity> _resolver;
        private bool _disposed;
        /// <summary>
        /// Captured in the constructor; it is null when the object is created on a thread without a
        /// context, and callbacks then run on the background thread.
        /// </summary>
        private readonly SynchronizationContext _syncContext;
        private CancellationTokenSource _cancelTokenSrc = new CancellationTokenSource();
        /// <summary>
        /// Auto-reset signal that wakes the background loop; Resolve, the Resolver setter and
        /// Dispose set it.
        /// </summary>
        private AutoResetEvent _waitForTask = new AutoResetEvent(false);
        Queue<ResolutionTask> _queue = new Queue<ResolutionTask>();

        class ResolutionTask
        {
            public Guid SecurityGuid;
            public Action<UISecurityEntity> Callback;
        }

        public UIResourceACL(ResourceACL inner, Type opsEnum) : base(inner)
        {
            _syncContext = SynchronizationContext.Current;

            var descriptions = EnumUtils.GetDescriptions(opsEnum);
            var displayNames = EnumUtils.GetDisplayNames(opsEnum);
            // Each value is unboxed as int, so opsEnum must have an int underlying type; any other
            // underlying type throws InvalidCastException here.
            long[] values = Enum.GetValues(opsEnum).OfType<object>().Select(o => (long)(int)o).ToArray();


            _allOperations = new List<UIACLOperation>();

            // The three lists are matched by index and the loop runs over displayNames, so
            // descriptions and values need at least as many items, in the same order.
            for (int i = 0; i < displayNames.Count; i++)
                _allOperations.Add(new UIACLOperation() 
                { 
                    Name = displayNames[i],
                    Value = values[i],
                    Description = descriptions[i] } );

            // _allOperations must be filled before this point, because each UIResourceACLEntry
            // constructor clones it.
            this._entries = new DecoratedItemTrackingList<ResourceACLEntry, UIResourceACLEntry>(inner.ResourceACLEntries, (en) => new UIResourceACLEntry(en, this));

            System.Threading.Tasks.Task.Run(() => {
                RunResolutionQueue();
            });
        }

        /// <summary>
        /// Finalization only marks the object disposed; cancelling and waking the loop happen only
        /// through Dispose().
        /// </summary>
        ~UIResourceACL()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cancels before setting the event, so a loop woken from WaitOne sees the cancellation at
        /// its while check and exits.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            _disposed = true;

            if (disposing)
            {
                if (_cancelTokenSrc != null)
                    _cancelTokenSrc.Cancel();

                _waitForTask.Set();
            }

            _disposed = true;
        }

        protected override void OnDecorate(ResourceACL inner)
        {
            base.OnDecorate(inner);

            this.ACLGuid = inner.ACLGuid;
        }

        public Func<Guid, UISecurityEntity> Resolver
        {
            get { return _resolver; }
            // Assigning a non-null resolver wakes the loop, so lookups queued while no resolver
            // was set are then processed.
            set { 
                if (_resolver != value)
                {
                    _resolver = value;
                    if (_resolver != null)
                        _waitForTask.Set();
                }
            }
        }

        public IList<UIACLOperation> AllOperations { get { return _allOperations; } }

        public IList<UIResourceACLEntry> Entries
        {
            get { return _entries; }
        }

        /// <summary>
        /// Queues a lookup and wakes the loop; the callback gets the entity later, on the captured
        /// context when there is one.
        /// </summary>
        internal void Resolve(Guid securityGuid, Action<UISecurityEntity> callback)
        {
            var task = new ResolutionTask() { SecurityGuid = securityGuid, Callback = callback };
            lock (_queue)
            {
                if (_queue.Contains(task))
                    { return; }

                _queue.Enqueue(task);
            }
            _waitForTask.Set();
        }

        void RunResolutionQueue()
        {
            while (!_cancelTokenSrc.IsCancellationRequested)
            {
                // Sleeps when there is nothing to do; because the event auto-resets, each Set
                // releases one wait, after which the loop checks again.
                if (_queue.Count == 0 || this.Resolver == null)
                {
                    _waitForTask.WaitOne();
                    continue;
                }


                // An exception from the resolver or the callback is swallowed and that lookup is
                // dropped; the loop goes on with the next one.
                try
                {
                    // Read once into a local, so a Resolver set to null by another thread after
                    // the check is never called.
                    var resolver = Resolver;
                    if (resolver == null)
                        continue;

                    ResolutionTask task;
                    lock (_queue)
                        task = _queue.Dequeue();

                    UISecurityEntity entity = resolver(task.SecurityGuid);

                    // Send blocks until the callback has run on the captured context, so results
                    // arrive one at a time in queue order.
                    if (_syncContext != null)
                        _syncContext.Send((s) => { task.Callback(entity); }, null);
                    else
                        task.Callback(entity);
                }
                catch { }
            }
        }
    }

    public class UIResourceACLEntry : ResourceACLEntryDecorator
    {
        UIResourceACL _acl;
        private BindingList<UIACLOperation> _operations;

        public UIResourceACLEntry(ResourceACLEntry inner, UIResourceACL acl)
            : base(inner)
        {
            this._acl = acl;
            // MemberwiseClone gives each entry its own operation objects, so flags set on one
            // entry do not appear on another.
            _operations = new BindingList<UIACLOperation>(_acl.AllOperations.Select((op) => (UIACLOperation)op.Clone()).ToList());

            // Setting Entry reads this entry's Granted and Permissions to initialise each
            // operation's flags, so the inner entry's values must already be in place.
            foreach(var op in _operations)
                op.Entry = this;
        }

        /// <summary>
        /// Set only inside a resolution callback and shared by both name properties; until a
        /// callback has run, each read of either property queues another lookup.
        /// </summary>
        private bool _attemptedResolve = false;
        /// <summary>
        /// With entity "Sales", inherited, and AttributeName "Region", this gives "Sales
        /// (Inherited) (Region)"; with SecurityTemplateEntryID set and no attribute it gives "Sales
        /// " with a trailing space; otherwise it gives just the name.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                if (_securityEntity != null)
                {
                    if (IsInherited)
                        return $"{_securityEntity.Name} (Inherited) {(string.IsNullOrEmpty(AttributeName) ? "" : ("(" + AttributeName + ")"))}";
                    else if(SecurityTemplateEntryID.HasValue)
                        return $"{_securityEntity.Name} {(string.IsNullOrEmpty(AttributeName) ? "" : ("(" + AttributeName + ")"))}";
                    return _securityEntity.Name;
                }
                else
                {
                    if (!_attemptedResolve)
                        _acl.Resolve(this.SecurityGuid, (s) =>
                        {
                            _attemptedResolve = true;
                            this.SecurityEntity = s;
                            NotifyPropertyChanged("FriendlyName");
                        });
                }

                // While the entity is unresolved the GUID text is shown; the callback later raises
                // a FriendlyName change so bindings refresh.
                return SecurityGuid.ToString();
            }
        }

        public string FriendlyNameForUser
        {
            get
            {
                if (_securityEntity != null)
                    return _securityEntity.Name + (IsInherited ? " (Inherited)" : string.Empty);
                else
                {
                    if (!_attemptedResolve)
                        _acl.Resolve(this.SecurityGuid, (s) =>
                        {
                            _attemptedResolve = true;
                            this.SecurityEntity = s;
                            NotifyPropertyChanged("FriendlyNameForUser");
                        });
                }

                return "Loading...";
            }
        }

        public string AttributeName { get; set; }

        private UISecurityEntity _securityEntity;

        /// <summary>
        /// The setter also overwrites SecurityGuid with the entity's GUID, and raises a change only
        /// when a different instance is assigned.
        /// </summary>
        public UISecurityEntity SecurityEntity
        {
            get { return _securityEntity; }
            set {
                if (_securityEntity != value)
                {
                    _securityEntity = value;
                    this.SecurityGuid = value.SecurityGuid;
                    NotifyPropertyChanged("SecurityEntity");
                }
            }
        }

        /// <summary>
        /// Gets the List of Operations for this entry.
        /// </summary>
        public BindingList<UIACLOperation> Operations { get { return _operations; } }

        /// <summary>
        /// Rebuilds Permissions from zero, ORing the Value of allowed operations when Granted and
        /// of denied ones otherwise; for example, Granted with Read=1 and Write=2 allowed gives 3,
        /// and not Granted with Delete=4 denied gives 4.
        /// </summary>
        public void Calculate()
        {
            long newPerm = 0;
            foreach (var operation in _operations)
            {
                if (this.Granted && operation.Allow)
                    newPerm |= operation.Value;
                else if (!this.Granted && operation.Deny)
                    newPerm |= operation.Value;
            }

            this.Permissions = newPerm;
        }

    }

    public class UIACLOperation : ICloneable, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public UIACLOperation() { }
        public UIACLOperation(UIResourceACLEntry entry)
        {
            this.Entry = entry;
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (SynchronizationContext.Current != null)
                    SynchronizationContext.Current.Send((s) => { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }, null);
                else
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool _allow;
        private bool _deny;

        /// <summary>
        /// Returns true if the access rights are currently set to grant.  This will be false if the corresponding right has been denied.
        /// </summary>
        public bool Allow
        {
            get
            {
                return _allow;
            }
            set
            {
                if (this._allow != value)
                {
                    this._allow = value;
                    
                    // Turning Allow on makes the entry granted and clears every Deny flag in it;
                    // turning it off changes only this operation.
                    if(value)
                        SetAllNotDenied();
                    
                    // Needs Entry to be set; Calculate then folds the change into the entry's
                    // Permissions.
                    _entry.Calculate();
                    
                    NotifyPropertyChanged(null);
                }
            }
        }

        /// <summary>
        /// Returns true if the access rights are currently deny.  This will be false if the corresponding right has been granted.
        /// </summary>
        public bool Deny
        {
            get
            {
                return _deny;
            }
            set
            {
                if (this._deny != value)
                {
                    this._deny = value;

                    // Turning Deny on makes the entry not granted and clears every Allow flag in
                    // it.
                    if (value)
                        SetAllNotAllowed();

                    _entry.Calculate();

                    NotifyPropertyChanged(null);
                }
            }
        }

        /// <summary>
        /// Writes sibling fields directly instead of through Allow, so their setters do not rerun
        /// Calculate or the clearing; each changed sibling still raises its own Allow notification.
        /// </summary>
        private void SetAllNotAllowed()
        {
            if (this._entry == null)
                return;

            _entry.Granted = false;
            foreach (var op in _entry.Operations)
            {
                if (op._allow)
                {
                    op._allow = false;
                    op.NotifyPropertyChanged("Allow");
                }
            }
        }

        private void SetAllNotDenied()
        {
            if (this._entry == null)
                return;

            _entry.Granted = true;
            foreach (var op in _entry.Operations)
            {
                if (op._deny)
                {
                    op._deny = false;
                    op.NotifyPropertyChanged("Deny");
                }
            }
        }

        UIResourceACLEntry _entry;
        public UIResourceACLEntry Entry
        {
            get { return _entry; }
            set
            {
                if (_entry != value)
                {
                    _entry = value;
                    if (_entry != null)
                    {
                        // For example, Permissions 5 (1|4) with Granted true makes Value 4 allowed
                        // and Value 2 neither; Value 0 always matches, since x & 0 equals 0.
                        this._allow = _entry.Granted && (_entry.Permissions & this.Value) == this.Value;
                        this._deny = !_entry.Granted && (_entry.Permissions & this.Value) == this.Value;
                    }

                    NotifyPropertyChanged(null);
                }
            }
        }

        /// <summary>
        /// Shallow copy: the Entry reference and any PropertyChanged subscribers are copied too.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public string Name { get ; set ; }
        public string Description { get; set; }
        public long Value { get; set; }
    }

}
