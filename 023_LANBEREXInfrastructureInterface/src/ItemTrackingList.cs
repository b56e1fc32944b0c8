/*
 * Wraps a BindingList so each entity in it is watched for edits and sorted into added, updated or
 * deleted lists that a caller can inspect, commit or roll back. Add and Insert go through
 * InsertItem and count as new. Attach and the list-wrapping constructors count as unchanged.
 * Removals go through RemoveItem and count as deleted unless the item was new. A PropertyChanged
 * subscription on each item feeds Entity_PropertyChanged, which marks untracked items as updated,
 * and an optional key index set up by IndexWith is kept in step on insert and remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Infrastructure;
using LANBEREX.Infrastructure.Interface.Constants;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// The constraints let the list subscribe to each entity's change events and call EndEdit or
    /// CancelEdit on it.
    /// </summary>
    [Serializable]
    public class ItemTrackingList<TEntity> : BindingList<TEntity>, ISerializable, IPagedList<TEntity>
        where TEntity : INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Change sets searched with List.Contains, so entities are matched by their Equals; they
        /// hold the same instances the list holds.
        /// </summary>
        private List<TEntity> added;
        private List<TEntity> deleted;
        private List<TEntity> updated;

        private bool isSorted;
        /// <summary>
        /// While true, Entity_PropertyChanged ignores every change, so nothing is marked updated
        /// and no EntityChanged fires.
        /// </summary>
        private bool isMonitoringSuspended;

        /// <summary>
        /// Keep a referene of event handler so that the list can manage changes to entities
        /// </summary>
        private PropertyChangedEventHandler changedHandler;
        /// <summary>
        /// The same delegate instances are added in StartMonitor and removed in StopMonitor, so the
        /// -= matches the earlier +=.
        /// </summary>
        private PropertyChangingEventHandler changingHandler;

        /// <summary>
        /// Use for quick query by ID or other unique value on an item instead of scanning through the list
        /// </summary>
        private Func<TEntity, object> function;
        /// <summary>
        /// Maps the key computed by function to its entity; null until IndexWith is called.
        /// </summary>
        private Dictionary<object, TEntity> index;

        public ItemTrackingList()
        {
            Construct();
        }

        /// <summary>
        /// Convenient constructor to build entity change layer on top of existing list
        /// </summary>
        /// <param name="list"></param>
        public ItemTrackingList(IList<TEntity> list)
            : base(list)
        {
            // base(list) wraps the given list rather than copying it, so its items are present
            // without passing through InsertItem and none is marked added.
            Construct();

            this.totalCount = list.Count;
            // A page size of int.MaxValue equals PageInfo.AllRecords: the whole set is one page at
            // index 0.
            this.pageSize = int.MaxValue;
            this.pageIndex = 0;

            // Existing items still need a subscription so that later edits are recorded as
            // updates.
            foreach (var item in list)
                StartMonitor(item);
        }

        /// <summary>
        /// Suport paging scenario using ItemTrackingList
        /// </summary>
        /// <param name="list"></param>
        public ItemTrackingList(IPagedList<TEntity> list)
            : this((IList<TEntity>)list)
        {
            // Runs after the IList constructor, so these values replace its one-page defaults.
            this.totalCount = list.TotalCount;
            this.pageSize = list.PageSize;
            this.pageIndex = list.PageIndex;
        }

        /// <summary>
        /// Used to centralize the initialization logic for constructors
        /// </summary>
        private void Construct()
        {
            added = new List<TEntity>();
            deleted = new List<TEntity>();
            updated = new List<TEntity>();
            changedHandler = new PropertyChangedEventHandler(Entity_PropertyChanged);
            changingHandler = new PropertyChangingEventHandler(Entity_PropertyChanging);
        }

        /// <summary>
        /// Unsubscribes from each remaining item; exceptions are swallowed because one escaping a
        /// finalizer ends the process.
        /// </summary>
        ~ItemTrackingList()
        {
            try
            {
                foreach (var item in this)
                {
                    try { this.StopMonitor(item); }
                    catch { }
                }
            }
            catch { }
        }

        #region events

        /// <summary>
        /// EntityAdded and EntityRemoved fire on the InsertItem and RemoveItem paths only, not for
        /// Attach or Detach; EntityChanged fires on each property change while monitoring is not
        /// suspended.
        /// </summary>
        public event EventHandler<EntityEventArg> EntityAdded;
        public event EventHandler<EntityEventArg> EntityRemoved;
        public event EventHandler<EntityEventArg> EntityChanged;

        protected virtual void OnEntityAdded(int index, TEntity item)
        {
            if (EntityAdded != null)
                this.EntityAdded(this, new EntityEventArg(index, item));
        }

        protected virtual void OnEntityRemoved(int index, TEntity item)
        {
            if (EntityRemoved != null)
                this.EntityRemoved(this, new EntityEventArg(index, item));
        }

        protected virtual void OnEntityChanged(int index, TEntity item)
        {
            if (EntityChanged != null)
                this.EntityChanged(this, new EntityEventArg(index, item));
        }

        #endregion events

        #region Entity change plumbing

        private void StartMonitor(TEntity obj)
        {
            obj.PropertyChanged += changedHandler;
            obj.PropertyChanging += changingHandler;
        }

        /// <summary>
        /// Besides unsubscribing, this drops the entity from all three change sets, so the list
        /// stops reporting it as changed.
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

            // Only an entity in none of the sets becomes updated: a new entity stays added, a
            // removed one stays deleted, and a second edit is not recorded twice.
            if (!added.Contains(entity) && !deleted.Contains(entity) && !updated.Contains(entity))
                updated.Add(entity);

            // IndexOf gives -1 when the entity is no longer in the list, as for an unchanged item
            // that was removed and still holds its subscription.
            OnEntityChanged(this.IndexOf(entity), entity);
        }

        /// <summary>
        /// Used to give the list a chance to ignore the PropertyChange signaling of entities.
        /// </summary>
        public void SuspendMonitoring()
        {
            // Changes made while suspended are dropped, not queued; ResumeMonitoring does not
            // replay them.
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
        public ItemTrackingList<TEntity> GetChanges()
        {
            // The copy is filled with Attach so the insertion itself marks nothing, and the marks
            // are then copied over. It shares the entity instances and subscribes to them too, so
            // later edits are tracked by both lists.
            var list = new ItemTrackingList<TEntity>();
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

            // Each flag is tested on its own, so Added | Updated returns the added entities
            // followed by the updated ones; with Deleted set as well, the deleted ones come
            // between them.
            if ((type & EntityChangeType.Added) == EntityChangeType.Added)
            {
                foreach (var item in added)
                {
                    // Reading the changes ends any pending edit on new and updated entities,
                    // committing their values.
                    item.EndEdit();
                    returnList.Add(item);
                }
            }

            if ((type & EntityChangeType.Deleted) == EntityChangeType.Deleted)
            {
                foreach (var item in deleted)
                {
                    // Deleted entities get CancelEdit instead, which reverts any edit begun with
                    // BeginEdit.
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
            // Walks backwards because StopMonitor takes each entity out of deleted while the loop
            // runs; deleted entities also lose their subscription here.
            for (int i = deleted.Count - 1; i >= 0; i--)
                StopMonitor(deleted[i]);

            // New and updated entities keep their subscriptions and become unchanged members.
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
            // The entity leaves the index first and is re-added only if it was added or updated; a
            // deleted entity, or one with no pending change, stays out of the index.
            UnIndex(entity);

            if (added.Contains(entity))
            {
                entity.EndEdit();
                added.Remove(entity);
                Index(entity);
                return;
            }

            if (updated.Contains(entity))
            {
                entity.EndEdit();
                updated.Remove(entity);
                Index(entity);
                return;
            }

            // A deleted entity loses its subscription and its deleted mark; it has already left
            // the list itself.
            if (deleted.Contains(entity))
            {
                updated.Remove(entity);
                StopMonitor(entity);
            }
        }

        /// <summary>
        /// Throws away all pending changes.
        /// </summary>
        public void RejectChanges()
        {
            // Backwards because each Remove reaches RemoveItem, which takes the entity out of
            // added; removed new entities are not marked deleted.
            for (int i = added.Count - 1; i >= 0; i--)
                this.Remove(added[i]);

            // Updated entities are reverted with CancelEdit and stay in the list.
            foreach (var item in updated)
                item.CancelEdit();

            // A deleted entity's edits are cancelled too, since removing it dropped its updated
            // mark. Re-adding goes through InsertItem, which puts them in added again until the
            // lists are cleared below. They end up present with no pending change.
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

        #region attach entities

        /// <summary>
        /// Adds an entity as unchanged: base.InsertItem bypasses the override, so it is neither
        /// marked added nor announced. Contains compares with Equals across the whole list, and an
        /// equal entity already present is skipped.
        /// </summary>
        public virtual void Attach(TEntity item)
        {
            if (!Contains(item))
            {
                base.InsertItem(this.Count, item);
                Index(item);
                StartMonitor(item);
            }
        }

        /// <summary>
        /// Takes an entity out without recording a deletion. The entity has to be in the list:
        /// otherwise IndexOf returns -1 and removing at -1 throws.
        /// </summary>
        public void Detach(TEntity entity)
        {
            this.StopMonitor(entity);
            this.UnIndex(entity);
            base.RemoveItem(IndexOf(entity));
        }

        /// <summary>
        /// Reached by Add, Insert and AddNew. EntityAdded fires before the entity is put in added,
        /// so a handler calling IsModified on it gets false.
        /// </summary>
        protected override void InsertItem(int index, TEntity item)
        {
            base.InsertItem(index, item);
            Index(item);
            OnEntityAdded(index, item);
            added.Add(item);
            StartMonitor(item);
        }

        public virtual void AttachRange(IEnumerable<TEntity> entities)
        {
            foreach (var item in entities)
                Attach(item);
        }

        public virtual void Merge(ItemTrackingList<TEntity> other)
        {
            // Each item from other is inserted through InsertItem, so it is marked added here
            // whatever its mark in other. An item updated in other is first put in updated as
            // well, so it carries both marks.
            foreach (var item in other)
            {
                if (other.added.Contains(item))
                    this.Add(item);

                else if (other.updated.Contains(item))
                {
                    this.updated.Add(item);
                    InsertItem(this.Count, item);
                }
                else
                    this.InsertItem(this.Count, item); // normal entity
            }
            // Deleted entities of other are not list members; only their deleted marks are copied.
            foreach (var item in other.deleted)
                this.deleted.Add(item);
        }

        #endregion attach entities

        #region sorting

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        /// <summary>
        /// Sorting works only when the backing store is a List&lt;TEntity&gt;. Over another IList,
        /// such as an array passed to the wrapping constructor, the order is unchanged and
        /// IsSortedCore reports false. A wrapped caller's list is reordered along with this one.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            List<TEntity> list = this.Items as List<TEntity>;
            if (list != null)
            {
                PropertyComparer<TEntity> comparer = new PropertyComparer<TEntity>(property, direction);
                list.Sort(comparer);
                isSorted = true;
            }
            else
                isSorted = false;

            // Reset is raised on both branches, so bound views re-read the whole list.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override bool IsSortedCore
        {
            get { return isSorted; }
        }

        /// <summary>
        /// Only clears the flag; the items keep their sorted order.
        /// </summary>
        protected override void RemoveSortCore()
        {
            this.isSorted = false;
        }

        #endregion sorting

        #region indexing

        public virtual TEntity GetByIndex(object key)
        {
            if (function == null)
                throw new InvalidOperationException("No index expression is specified, use IndexWith() to specify one.");

            // A missing key makes the dictionary indexer throw KeyNotFoundException.
            return this.index[key];
        }

        public void IndexWith(Expression<Func<TEntity, object>> expression)
        {
            // The expression is compiled once, and the index is rebuilt from the current items; a
            // later call replaces both.
            this.function = expression.Compile();

            this.index = new System.Collections.Generic.Dictionary<object, TEntity>();

            // Assignment rather than Add means that when two items share a key, the later one
            // stays indexed; a null key makes the dictionary throw.
            foreach (var item in this)
                this.index[this.function(item)] = item;
        }

        public bool ContainsKey(object key)
        {
            if (this.function == null)
                throw new InvalidOperationException("No index expression is specified, use IndexWith() to specify one.");

            return this.index.ContainsKey(key);
        }

        /// <summary>
        /// Does nothing until IndexWith has set a key function, and nothing for a null entity.
        /// </summary>
        private void Index(TEntity entity)
        {
            if (this.function == null)
                return;

            if (entity == null)
                return;

            this.index[this.function(entity)] = entity;
        }

        private void UnIndex(TEntity entity)
        {
            if (this.function == null)
                return;

            if (entity == null)
                return;

            // Removes the entry under the key the function gives for the entity now.
            this.index.Remove(this.function(entity));
        }

        #endregion indexing

        #region addnew

        /// <summary>
        /// BindingList creates the new item and adds it, which goes through InsertItem and marks it
        /// added.
        /// </summary>
        protected override object AddNewCore()
        {
            return base.AddNewCore();
        }

        #endregion addnew

        #region remove

        protected override void RemoveItem(int index)
        {
            // A new entity is simply forgotten: StopMonitor drops its subscription and any marks,
            // and it is not marked deleted.
            if (added.Contains(this[index]))
            {
                added.Remove(this[index]);
                OnEntityRemoved(index, this[index]);
                StopMonitor(this[index]);
            }
            else
            {
                // A previously updated entity loses its update mark and subscription before it
                // becomes deleted; an unchanged one keeps its subscription.
                if (updated.Contains(this[index]))
                {
                    updated.Remove(this[index]);
                    StopMonitor(this[index]);
                }
                OnEntityRemoved(index, this[index]);
                deleted.Add(this[index]);
            }

            // The index entry and the item go last, after this[index] has been read for the
            // events.
            UnIndex(this[index]);
            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes items one at a time so that each passes through RemoveItem and is recorded.
        /// ToArray takes a snapshot because the list shrinks as the loop runs.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in this.ToArray())
                this.Remove(item);
        }

        #endregion remove

        #region paging

        /// <summary>
        /// Paging values; they are not serialized, so a deserialized list reports zero for all
        /// three.
        /// </summary>
        private int totalCount, pageIndex, pageSize;

        public int TotalCount
        {
            get { return totalCount; }
        }

        public int PageIndex
        {
            get { return pageIndex; }
        }

        public int PageSize
        {
            get { return pageSize; }
        }

        #endregion paging

        #region ISerializable Members

        /// <summary>
        /// Index is the position at the time of the event: the insertion point for EntityAdded, the
        /// position before removal for EntityRemoved, and the current IndexOf for EntityChanged.
        /// </summary>
        public class EntityEventArg : System.EventArgs
        {
            public EntityEventArg(int index, TEntity entity)
            {
                this.Entity = entity;
                this.Index = index;
            }

            public int Index { get; private set; }

            public TEntity Entity { get; private set; }
        }

        /// <summary>
        /// For Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ItemTrackingList(SerializationInfo info, StreamingContext context)
        {
            // Construct is not called here: the handlers are created directly and the change lists
            // come from the stream.
            this.changedHandler = new PropertyChangedEventHandler(Entity_PropertyChanged);
            this.changingHandler = new PropertyChangingEventHandler(Entity_PropertyChanging);

            // Items are attached first; Attach touches none of the change lists, so those can be
            // filled after it. No key function is restored, so GetByIndex throws until IndexWith
            // is called again.
            this.AttachRange((List<TEntity>)info.GetValue("Items", typeof(List<TEntity>)));
            this.added = (List<TEntity>)info.GetValue("added", typeof(List<TEntity>));
            this.deleted = (List<TEntity>)info.GetValue("deleted", typeof(List<TEntity>));
            this.updated = (List<TEntity>)info.GetValue("updated", typeof(List<TEntity>));
            this.isSorted = (bool)info.GetValue("isSorted", typeof(bool));
            foreach (var item in this.Items)
                StartMonitor(item);
        }

        /// <summary>
        /// Writes the keys that the serialization constructor reads back; the index and paging
        /// values are not written.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("added", added, typeof(List<TEntity>));
            info.AddValue("deleted", deleted, typeof(List<TEntity>));
            info.AddValue("updated", updated, typeof(List<TEntity>));
            info.AddValue("Items", this.Items, typeof(List<TEntity>));
            info.AddValue("isSorted", isSorted, typeof(bool));
        }

        #endregion ISerializable Members
    }
}
