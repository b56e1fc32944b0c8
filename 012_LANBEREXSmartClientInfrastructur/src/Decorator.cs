/*
 * Wraps an entity for data binding. It re-raises the entity's own change events as its own and
 * keeps whole-entity and per-property error messages for IDataErrorInfo. It also serializes itself
 * on BeginEdit so that CancelEdit can restore that state. The constructor first lets
 * DecoratorRegistry set WorkItem and SyncContext, then compiles an optional key expression that
 * Equals uses, then calls Decorate. A subclass can also choose asynchronous initialization, which
 * queues work per decorator type on a worker thread that ends once its queue is empty.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    [DataContract]
    public abstract class Decorator<TEntity> : INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject, IDataErrorInfo {

        #region Event Handling
        /// <summary>
        /// Handlers subscribed to the inner entity, kept in fields so the same delegate instances
        /// can be removed when the entity is replaced or the decorator is finalized.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        private PropertyChangingEventHandler propertyChanging;
        /// <summary>
        /// Compiled from the constructor's key expression; when it is null, Equals compares the
        /// inner entities by reference.
        /// </summary>
        private Func<TEntity, Object> keyFunc;
        /// <summary>
        /// Reentrancy guards: while a notification of one kind is being raised, further
        /// notifications of that kind are dropped instead of nesting.
        /// </summary>
        private bool notifyingPropertyChanged, notifyingPropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        protected Decorator(TEntity inner)
            : this(inner, null) {
        }
        #endregion

        /// <summary>
        /// Snapshot taken by BeginEdit; null means no edit is in progress.
        /// </summary>
        [DataMember]
        private byte[] before;
        private string entityError;
        /// <summary>
        /// Maps a property name to its error message; each Decorate call replaces it with a new
        /// dictionary.
        /// </summary>
        private IDictionary<string, string> propertyErrors;


        protected Decorator(TEntity inner, Expression<Func<TEntity, Object>> keyExpr) {
            // Runs before Decorate, so WorkItem and SyncContext are already set when a subclass's
            // OnDecorate runs.
            DecoratorRegistry.Instance.Init(this);

            if (keyExpr != null) {
                keyFunc = keyExpr.Compile();
            }

            // Re-raises the entity's events under the same property name, so bindings on the
            // decorator also see changes made on the entity.
            propertyChanged = delegate(object sender, PropertyChangedEventArgs e) {
                NotifyPropertyChanged(e.PropertyName);
            };

            propertyChanging = delegate(object sender, PropertyChangingEventArgs e) {
                NotifyPropertyChanging(e.PropertyName);
            };
            Decorate(inner);
        }


        public void Decorate(TEntity inner) {
            // Replaced before the null check, so even a call that throws drops the existing
            // property errors.
            propertyErrors = new Dictionary<string, string>();

            if (inner == null) {
                throw new ArgumentNullException("inner", "An object must be supplied to be decorated.");
            }

            // Any edit snapshot belongs to the previous entity and is discarded.
            before = null;

            // When an entity is being replaced, the old entity's events are detached first so they
            // stop reaching this decorator, and then a change with a null name tells bindings to
            // refresh every property.
            if (Inner != null) {

                if (Inner is INotifyPropertyChanged) {
                    ((INotifyPropertyChanged)Inner).PropertyChanged -= propertyChanged;
                }

                if (Inner is INotifyPropertyChanging) {
                    ((INotifyPropertyChanging)Inner).PropertyChanging -= propertyChanging;
                }

                Inner = inner;
                OnDecorate(inner);

                NotifyPropertyChanged(null);
            } else { // First time decorator
                // While Inner is still null, as during construction, no change notification is
                // raised.
                Inner = inner;
                OnDecorate(inner);
            }

            // Attach events for non-null items.
            if (inner is INotifyPropertyChanged) {
                ((INotifyPropertyChanged)inner).PropertyChanged += propertyChanged;
            }

            if (inner is INotifyPropertyChanging) {
                ((INotifyPropertyChanging)inner).PropertyChanging += propertyChanging;
            }
        }


        ~Decorator() {
            if (Inner != null) {
                if (Inner is INotifyPropertyChanged) {
                    ((INotifyPropertyChanged)Inner).PropertyChanged -= propertyChanged;
                }

                if (Inner is INotifyPropertyChanging) {
                    ((INotifyPropertyChanging)Inner).PropertyChanging -= propertyChanging;
                }
            }
        }


        /// <summary>
        /// Controls BeginEdit, CancelEdit and EndEdit; while it is false, as it is by default, all
        /// three do nothing.
        /// </summary>
        protected bool Editable { get; set; }


        /// <summary>
        /// Set through reflection by DecoratorRegistry.Init.
        /// </summary>
        [XmlIgnore]
        protected WorkItem WorkItem { get; set; }


        /// <summary>
        /// Looks up the format provider registered for the decorator's runtime type and returns
        /// null when the work item has no registry service. WorkItem is used directly, so it must
        /// be set.
        /// </summary>
        [XmlIgnore]
        protected virtual IFormatProvider FormatProvider {
            get {
                IFormatProviderRegistry formatProviderRegistry = WorkItem.Services.Get<IFormatProviderRegistry>();
                if (formatProviderRegistry == null) {
                    return null;
                }

                return formatProviderRegistry.GetFormatProvider(this.GetType());
            }
        }


        virtual protected void OnDecorate(TEntity inner) {
        }


        [DataMember]
        public TEntity Inner { get; protected set; }


        /// <summary>
        /// Subclasses supply the rules in OnValidate; the base version accepts everything.
        /// </summary>
        public bool Validate() {
            return OnValidate();
        }


        virtual protected bool OnValidate() { return true; }


        /// <summary>
        /// When set, PropertyChanged and PropertyChanging are raised through Send, so handlers run
        /// synchronously on this context's thread.
        /// </summary>
        public SynchronizationContext SyncContext { get; set; }

        #region IWorkItemInitializer Members

        /// <summary>
        /// Subclasses call this. InitializeSync runs at once on the caller's thread. When
        /// RequireInitializeAsync is true, InitializeAsync is queued for a worker thread that is
        /// shared by all pending decorators of the same type.
        /// </summary>
        protected void Initialize() {
            // Always execute this.
            InitializeSync();

            if (RequireInitializeAsync) {
                // Captured on the calling thread, so notifications raised later by the worker go
                // back through the caller's context.
                SyncContext = SyncContext ?? SynchronizationContext.Current;
                Stack<InitializationTask> queue;
                // Queues are keyed by the runtime type's GUID, so each concrete decorator type
                // gets its own queue and worker.
                Guid typeId = GetType().GUID;

                // This lock covers the lookup, the creation and the push. The worker takes the
                // same lock before removing an empty queue, so a new task is either pushed in time
                // for the worker to see it or finds no entry and starts a new thread.
                lock (initQueues) {
                    if (initQueues.ContainsKey(typeId)) {
                        queue = initQueues[typeId];
                    } else {
                        queue = new Stack<InitializationTask>();
                        initQueues[typeId] = queue;

                        // Start worker for this type.
                        new Thread(new InitThreadRunner(typeId, queue).Run) { 
                            // The worker takes on the caller's UI culture, so culture-dependent
                            // work during initialization matches the caller.
                            CurrentUICulture = Thread.CurrentThread.CurrentUICulture, Name = "AsyncInitializer " + GetType().FullName 
                        }.Start();

                    }

                    lock(queue) {
                        // The queue is a stack, so the decorator queued most recently is
                        // initialized first.
                        queue.Push(new InitializationTask { InitMethod = new InitMethod(InitializeAsync) });
                        // Wakes the worker if it is waiting on an empty queue.
                        Monitor.Pulse(queue);
                    }
                }
            }
        }



        private class InitializationTask {
            public InitMethod InitMethod { get; set; } 
        }


        private class InitThreadRunner {
            private Guid typeId;
            private Stack<InitializationTask> queue;

            public InitThreadRunner(Guid typeId, Stack<InitializationTask> queue) {
                this.typeId = typeId;
                this.queue = queue;
            }

            public void Run() {
                do {
                    InitializationTask task;
                    lock (queue) {
                        // Waits in a loop, so the worker goes back to waiting if the queue is
                        // still empty when it wakes.
                        while (queue.Count == 0) {
                            Monitor.Wait(queue);
                        }

                        task = queue.Pop();
                    }

                    // Runs outside the queue lock, so other decorators of this type can be queued
                    // while this one initializes.
                    task.InitMethod();

                    lock(initQueues)
                    lock (queue) {
                        // Checked under both locks, so no Initialize call can add to this queue
                        // between the check and the removal.
                        if (queue.Count == 0) {
                            initQueues.Remove(typeId);
                            return;
                        }
                    }

                } while(true);
            }
        }


        private delegate void InitMethod();


        virtual protected void InitializeSync() {
        }


        // If requires initialisation method, the thread:
        // 1. Calls initialise method.
        // 2. Checks if there are any other items of the type have are waiting to be initialised.
        // 3. If so, jumps to 1.
        // 4. If not, terminates.
        // A new thread should be started if an item is added to a threadless queue.
        
        virtual protected void InitializeAsync() {
        }


        /// <summary>
        /// Defaults to false, so Initialize only runs InitializeSync unless a subclass overrides
        /// this.
        /// </summary>
        virtual protected bool RequireInitializeAsync {
            get { return false;  }
        }


        /// <summary>
        /// Static in a generic class, so each TEntity gets a separate dictionary; access is guarded
        /// by locking the dictionary itself.
        /// </summary>
        private static Dictionary<Guid, Stack<InitializationTask>> initQueues = new Dictionary<Guid, Stack<InitializationTask>>();
        private static Dictionary<Type, FieldInfo[]> typeFields = new Dictionary<Type, FieldInfo[]>();

        #endregion

        #region INotifyPropertyChange Members



        /// <summary>
        /// CallerMemberName supplies the calling property's name when no name is given. Unlike
        /// NotifyPropertyChanged, exceptions thrown by handlers reach the caller.
        /// </summary>
        protected void NotifyPropertyChanging([CallerMemberName] string propertyName = null) {
            if (notifyingPropertyChanging) {
                return;
            }
            notifyingPropertyChanging = true;
            try {
                if (PropertyChanging == null) {
                    return;
                }

                if (SyncContext != null) {
                    SyncContext.Send(delegate(object c) {
                        PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
                    }, null);
                } else {
                    PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
                }
            } finally {
                notifyingPropertyChanging = false;
            }
        }


        /// <summary>
        /// A null name, as sent by NotifyChanged and by Decorate, means every property changed;
        /// ClearPropertyError ignores null, so existing errors stay. Exceptions thrown by handlers
        /// are swallowed.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null) {
            if (notifyingPropertyChanged) {
                return;
            }

            notifyingPropertyChanged = true;
            try {
                // Returns before clearing the property's error, so with no subscribers a change
                // leaves that error in place.
                if (PropertyChanged == null) {
                    return;
                }

                // Modification of records invalidates them...
                ClearPropertyError(propertyName);

                if (SyncContext != null) {
                    SyncContext.Send(delegate(object c) {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }, null);
                } else {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            } catch {
            } finally {
                notifyingPropertyChanged = false;
            }
        }


        public void NotifyChanged() {
            NotifyPropertyChanged(null);
        }

        #endregion

        #region IEditableObject Members

        public event EventHandler EditCancelled;

        public event EventHandler EditEnded;


        /// <summary>
        /// Takes a snapshot only when none exists, so repeated BeginEdit calls keep the state from
        /// the first call.
        /// </summary>
        public void BeginEdit() {
            if (!Editable) {
                return;
            }

            if (before == null) {
                MemoryStream stream = new MemoryStream();
                EntityUtils.CopyToStream<Decorator<TEntity>>(this, stream);
                before = stream.GetBuffer();
            }
        }


        public void CancelEdit() {
            if (!Editable) {
                return;
            }

            // EditCancelled is raised only when a snapshot was taken, so a CancelEdit without a
            // BeginEdit does nothing.
            if (before != null) {
                EntityUtils.CopyFromStream<Decorator<TEntity>>(new MemoryStream(before), this);
                NotifyEditCancelled();
            }
        }


        public void EndEdit() {
            if (!Editable) {
                return;
            }

            // Drops the snapshot and keeps the current values; the next BeginEdit takes a new
            // snapshot.
            before = null;
            NotifyEditEnded();
        }


        protected void NotifyEditCancelled() {
            OnEditCancelled();
        }


        protected void NotifyEditEnded() {
            OnEditEnded();
        }


        protected virtual void OnEditCancelled() {
            if (EditCancelled != null) {
                EditCancelled(this, EventArgs.Empty);
            }
        }


        protected virtual void OnEditEnded() {
            if (EditEnded != null) {
                EditEnded(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IDataErrorInfo Members
        /// <summary>
        /// Returned by IDataErrorInfo.Error and counted by HasError; unlike property errors, change
        /// notifications do not clear it.
        /// </summary>
        public void SetEntityError(string message) {
            entityError = message;
        }


        public void ClearErrors() {
            entityError = null;

            if (propertyErrors == null) {
                return;
            }

            lock (propertyErrors) {
                propertyErrors.Clear();
            }
        }


        /// <summary>
        /// Adds the message for a property or replaces an existing one; a null name makes the
        /// dictionary throw.
        /// </summary>
        public void SetPropertyError(string propertyName, string description) {
            if (propertyErrors == null) {
                return;
            }

            lock (propertyErrors) {
                propertyErrors[propertyName] = description;
            }
        }

        public void ClearPropertyError(string propertyName) {
            if (String.IsNullOrEmpty(propertyName)) {
                return;
            }

            if (propertyErrors == null) {
                return;
            }

            lock (propertyErrors) {
                if (propertyErrors.ContainsKey(propertyName)) {
                    propertyErrors.Remove(propertyName);
                }
            }
        }

        /// <summary>
        /// True when an entity message is set or at least one property message remains.
        /// </summary>
        public bool HasError {
            get { return !String.IsNullOrEmpty(entityError) || propertyErrors.Count > 0; }
        }

        string IDataErrorInfo.Error {
            get {
                return entityError;
            }
        }


        /// <summary>
        /// Returns null for properties with no recorded error, which IDataErrorInfo treats as
        /// valid.
        /// </summary>
        string IDataErrorInfo.this[string propertyName] {
            get {
                if (propertyErrors == null) {
                    return null;
                }

                lock (propertyErrors) {
                    return propertyErrors.ContainsKey(propertyName) ? propertyErrors[propertyName] : null;
                }
            }
        }

        #endregion

        /// <summary>
        /// With a key function, two decorators are equal when the keys of their entities are equal,
        /// for example wrappers of two separately loaded copies of one record; without one, they
        /// are equal only when they wrap the same instance.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }

            if (!(obj is Decorator<TEntity>)) {
                return false;
            }

            if (keyFunc != null) {
                return Object.Equals(keyFunc(Inner), keyFunc(((Decorator<TEntity>)obj).Inner));
            }

            return Object.ReferenceEquals(Inner, ((Decorator<TEntity>)obj).Inner);
        }
    }
}
