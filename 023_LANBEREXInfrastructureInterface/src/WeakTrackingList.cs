/*
 * Keeps the same added, updated and deleted bookkeeping as ItemTrackingList, but holds its members
 * as keys of a WeakDictionary rather than an ordered list, so entries have no position and
 * enumeration yields _inner.Keys. Add and Remove record changes and raise EntityAdded and
 * EntityRemoved, while Attach and Detach change membership without marks. Each member is
 * subscribed to PropertyChanged, and Entity_PropertyChanged marks untracked members as updated. An
 * optional key index built by IndexWith lives in a second WeakDictionary and is kept in step on
 * each membership change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Interface.Collections;
using LANBEREX.Infrastructure.Interface.Constants;

namespace LANBEREX.Infrastructure.Interface
{
    public class WeakTrackingList<TEntity> : IEnumerable<TEntity> where TEntity : class, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        private Func<TEntity, object> function;
        private List<TEntity> added;
        private List<TEntity> deleted;
        private List<TEntity> updated;

        private bool isMonitoringSuspended;

        private PropertyChangedEventHandler changedHandler;
        private PropertyChangingEventHandler changingHandler;

        /// <summary>
        /// Used as a set: every value stored is null, and only the keys matter.
        /// </summary>
        private WeakDictionary<TEntity, object> _inner = new WeakDictionary<TEntity, object>();
        /// <summary>
        /// Maps the key computed by function to its entity; IndexWith replaces it.
        /// </summary>
        private WeakDictionary<object, TEntity> _index = new WeakDictionary<object, TEntity>();

        public WeakTrackingList()
        {
            Construct();
        }

        private void Construct()
        {
            added = new List<TEntity>();
            deleted = new List<TEntity>();
            updated = new List<TEntity>();
            changedHandler = new PropertyChangedEventHandler(Entity_PropertyChanged);
            changingHandler = new PropertyChangingEventHandler(Entity_PropertyChanging);
        }

        /// <summary>
        /// Unsubscribes from each current member; exceptions are not caught here.
        /// </summary>
        ~WeakTrackingList()
        {
            foreach (var item in this)
                StopMonitor(item);
        }

        #region events

        public event EventHandler<EntityEventArg> EntityAdded;
        public event EventHandler<EntityEventArg> EntityRemoved;
        public event EventHandler<EntityEventArg> EntityChanged;

        /// <summary>
        /// Event args carry only the entity, since members have no position.
        /// </summary>
        protected virtual void OnEntityAdded(TEntity item)
        {
            if (this.EntityAdded != null)
                this.EntityAdded(this, new EntityEventArg(item));
        }

        protected virtual void OnEntityRemoved(TEntity item)
        {
            if (this.EntityRemoved != null)
                this.EntityRemoved(this, new EntityEventArg(item));
        }

        protected virtual void OnEntityChanged(TEntity item)
        {
            if (this.EntityChanged != null)
                this.EntityChanged(this, new EntityEventArg(item));
        }

        #endregion events

        #region indexing

        public virtual TEntity GetByIndex(object key)
        {
            if (this.function == null)
                throw new InvalidOperationException("No index expression is specified, use IndexWith() to specify one.");

            return this._index[key];
        }

        public void IndexWith(Expression<Func<TEntity, object>> expression)
        {
            this.function = expression.Compile();

            this._index = new WeakDictionary<object, TEntity>();

            // Built from the current members; a later call replaces the function and the index.
            foreach (var item in this._inner.Keys)
                this._index[this.function(item)] = item;
        }

        public bool ContainsKey(object key)
        {
            if (this.function == null)
                throw new InvalidOperationException("No index expression is specified, use IndexWith() to specify one.");

            return this._index.ContainsKey(key);
        }

        private void Index(TEntity entity)
        {
            if (this.function == null)
                return;

            if (entity == null)
                return;

            this._index[this.function(entity)] = entity;
        }

        private void UnIndex(TEntity entity)
        {
            if (this.function == null)
                return;

            if (entity == null)
                return;

            this._index.Remove(this.function(entity));
        }
        #endregion

        #region Entity change plumbing

        private void StartMonitor(TEntity obj)
        {
            obj.PropertyChanged += changedHandler;
            obj.PropertyChanging += changingHandler;
        }

        /// <summary>
        /// Besides unsubscribing, this clears all three marks for the entity.
        /// </summary>
        private void StopMonitor(TEntity obj)
        {
            obj.PropertyChanged -= changedHandler;
            obj.PropertyChanging -= changingHandler;

            added.Remove(obj);
            updated.Remove(obj);
            deleted.Remove(obj);
        }

        void Entity_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
        }

        void Entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isMonitoringSuspended)
                return;

            TEntity entity = (TEntity)sender;

            // Only an entity in none of the sets becomes updated, so added and deleted marks win
            // and a second edit adds nothing.
            if (!added.Contains(entity) && !deleted.Contains(entity) && !updated.Contains(entity))
                updated.Add(entity);

            OnEntityChanged(entity);
        }

        /// <summary>
        /// Used to give the list a chance to ignore the PropertyChange signaling of entities.
        /// </summary>
        public void SuspendMonitoring()
        {
            // Changes made while suspended are dropped; resuming does not replay them.
            this.isMonitoringSuspended = true;
        }

        /// <summary>
        /// Use this to re-start monitoring after a call to SuspendMonitoring().
        /// </summary>
        public void ResumeMonitoring()
        {
            this.isMonitoringSuspended = false;
        }

        #endregion Entity change plumbing

        #region Change tracking

        /// <summary>
        /// Used to provide a way to check if the Entity has been modified.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool IsModified(TEntity entity)
        {
            return (added.Contains(entity) || updated.Contains(entity) || deleted.Contains(entity));
        }

        /// <summary>
        /// Used to check if a given item has been deleted or not
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool IsDeleted(TEntity entity)
        {
            return (deleted.Contains(entity));
        }

        /// <summary>
        /// Used to check if there are any changes to the underlying collection, so that changes can be persisted.
        /// </summary>
        public bool HasChanges
        {
            get { return (added.Count > 0 || updated.Count > 0 || deleted.Count > 0); }
        }

        /// <summary>
        /// Returns a list of changed entities.  Note that if a single item was changed, then sub-lists will
        /// hold the actual instance of the item.
        /// </summary>
        /// <returns></returns>
        public WeakTrackingList<TEntity> GetChanges()
        {
            // Deleted entities are no longer members here, but attaching them makes them members
            // of the copy; the marks are then copied so the copy reports the same changes.
            var list = new WeakTrackingList<TEntity>();
            list.AttachRange(added);
            list.AttachRange(deleted);
            list.AttachRange(updated);

            list.added.AddRange(added);
            list.deleted.AddRange(deleted);
            list.updated.AddRange(updated);

            return list;
        }

        /// <summary>
        /// Returns a list of entities of any type of change that occurred to the underlying collection
        /// </summary>
        /// <returns></returns>
        public IList<TEntity> GetChanges(EntityChangeType type)
        {
            var returnList = new List<TEntity>();

            // Each flag is tested on its own; the result lists added, then deleted, then updated
            // entities for the flags set.
            if ((type & EntityChangeType.Added) == EntityChangeType.Added)
            {
                foreach (var item in added)
                {
                    item.EndEdit();
                    returnList.Add(item);
                }
            }

            if ((type & EntityChangeType.Deleted) == EntityChangeType.Deleted)
            {
                foreach (var item in deleted)
                {
                    item.CancelEdit();
                    returnList.Add(item);
                }
            }

            if ((type & EntityChangeType.Updated) == EntityChangeType.Updated)
            {
                foreach (var item in updated)
                {
                    item.EndEdit();
                    returnList.Add(item);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Clears all Add, Delete, and Update object lists - makes them unchanged.
        /// </summary>
        public void AcceptChanges()
        {
            // Backwards because StopMonitor removes each entity from deleted while the loop runs.
            for (int i = deleted.Count - 1; i >= 0; i--)
                this.StopMonitor(deleted[i]);
            foreach (var item in added)
                item.EndEdit();

            foreach (var item in updated)
                item.EndEdit();

            added.Clear();
            deleted.Clear();
            updated.Clear();
        }

        /// <summary>
        /// Used to commit changes to a specific entity.
        /// A common use case is to only have “saved” entities in your view, and not things that were just added.
        /// </summary>
        /// <param name="entity"></param>
        public void AcceptChanges(TEntity entity)
        {
            // The entity is re-indexed only if it was added or updated; otherwise it stays out of
            // the index.
            this.UnIndex(entity);

            if (added.Contains(entity))
            {
                entity.EndEdit();
                added.Remove(entity);
                this.Index(entity);
                return;
            }

            if (updated.Contains(entity))
            {
                entity.EndEdit();
                updated.Remove(entity);
                this.Index(entity);
                return;
            }

            if (deleted.Contains(entity))
            {
                updated.Remove(entity);
                this.StopMonitor(entity);
            }
        }

        /// <summary>
        /// Throws away all pending changes.
        /// </summary>
        public void RejectChanges()
        {
            // Backwards because Remove takes each entity out of added; removed new entities are
            // not marked deleted.
            for (int i = added.Count - 1; i >= 0; i--)
                this.Remove(added[i]);

            foreach (var item in updated)
                item.CancelEdit();

            // A deleted entity's edits are cancelled too, since removing it dropped its updated
            // mark. Add marks each restored entity as added again; the Clear calls below erase
            // that mark.
            foreach (var item in deleted)
            {
                item.CancelEdit();
                this.Add(item);
            }

            added.Clear();
            deleted.Clear();
            updated.Clear();
        }

        #endregion Change tracking

        #region Implementation of IEnumerable

        public IEnumerator<TEntity> GetEnumerator()
        {
            return _inner.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region attach entities

        /// <summary>
        /// Registers a member as unchanged, with no mark and no EntityAdded event; an entity
        /// already present is left alone.
        /// </summary>
        public virtual void Attach(TEntity item)
        {
            if (!this._inner.ContainsKey(item))
            {
                this._inner[item] = null;
                this.Index(item);
                StartMonitor(item);
            }
        }

        /// <summary>
        /// Drops the subscription, marks, index entry and membership without recording a deletion.
        /// </summary>
        public void Detach(TEntity entity)
        {
            this.StopMonitor(entity);
            this.UnIndex(entity);
            this._inner.Remove(entity);
        }

        public virtual void AttachRange(IEnumerable<TEntity> entities)
        {
            foreach (var item in entities)
                this.Attach(item);
        }
        #endregion

        #region Add / Remove

        /// <summary>
        /// Unlike Attach, this writes the entry without a membership check, marks it added and
        /// subscribes. EntityAdded fires before the mark, so a handler sees IsModified as false.
        /// </summary>
        public void Add(TEntity item)
        {
            this._inner[item] = null;
            this.Index(item);
            OnEntityAdded(item);
            added.Add(item);
            StartMonitor(item);
        }

        public void Remove(TEntity entity)
        {
            // A new entity is forgotten rather than marked deleted.
            if (added.Contains(entity))
            {
                added.Remove(entity);
                OnEntityRemoved(entity);
                StopMonitor(entity);
            }
            else
            {
                // Any other entity is unsubscribed, loses an update mark and is recorded as
                // deleted.
                if (updated.Contains(entity))
                {
                    updated.Remove(entity);
                    StopMonitor(entity);
                }
                StopMonitor(entity);
                OnEntityRemoved(entity);
                deleted.Add(entity);
            }

            this.UnIndex(entity);
            // Leaving _inner means enumeration no longer returns the entity; within this object
            // only the deleted list still refers to it.
            this._inner.Remove(entity);
        }
        #endregion

        /// <summary>
        /// Unlike the ordered list's args, these have no Index, because set members have no
        /// position.
        /// </summary>
        public class EntityEventArg : System.EventArgs
        {
            public EntityEventArg(TEntity entity)
            {
                this.Entity = entity;
            }

            public TEntity Entity { get; private set; }
        }
    }
}
