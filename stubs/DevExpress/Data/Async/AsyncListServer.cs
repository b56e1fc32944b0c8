// Stand-in for DevExpress (DevExpress.Data.Async.Helpers, DevExpress.Data.Linq.Helpers): the core that
// reads rows from a server-mode list (IListServer) for a grid, and the proxy list a grid binds to. Rows
// are read on request through the core's events: the server (ListServerGet), its type info and
// property descriptors, each row's values (GetWorkerThreadRowInfo) and the row the grid shows
// (GetUIThreadRow).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq.Helpers;

namespace DevExpress.Data.Async.Helpers
{
    public class ListServerGetOrFreeEventArgs : EventArgs
    {
        public object ListServerSource { get; set; }
        public object Tag { get; set; }
    }

    public class GetTypeInfoEventArgs : EventArgs
    {
        public GetTypeInfoEventArgs(object listServerSource, object tag) { ListServerSource = listServerSource; Tag = tag; }
        public object ListServerSource { get; private set; }
        public object Tag { get; private set; }
        public object TypeInfo { get; set; }
    }

    public class GetPropertyDescriptorsEventArgs : EventArgs
    {
        public GetPropertyDescriptorsEventArgs(object listServerSource, object typeInfo) { ListServerSource = listServerSource; TypeInfo = typeInfo; }
        public object ListServerSource { get; private set; }
        public object TypeInfo { get; private set; }
        public PropertyDescriptorCollection PropertyDescriptors { get; set; }
    }

    public class GetWorkerThreadRowInfoEventArgs : EventArgs
    {
        public GetWorkerThreadRowInfoEventArgs(object typeInfo, object workerThreadRow) { TypeInfo = typeInfo; WorkerThreadRow = workerThreadRow; }
        public object TypeInfo { get; private set; }
        public object WorkerThreadRow { get; private set; }
        public object RowInfo { get; set; }
    }

    public class GetUIThreadRowEventArgs : EventArgs
    {
        public GetUIThreadRowEventArgs(object typeInfo, object rowInfo) { TypeInfo = typeInfo; RowInfo = rowInfo; }
        public object TypeInfo { get; private set; }
        public object RowInfo { get; private set; }
        public object UIThreadRow { get; set; }
    }

    public class AsyncListServerCore
    {
        public AsyncListServerCore(SynchronizationContext context) { Context = context; }

        public SynchronizationContext Context { get; private set; }

        public event EventHandler<ListServerGetOrFreeEventArgs> ListServerGet;
        public event EventHandler<ListServerGetOrFreeEventArgs> ListServerFree;
        public event EventHandler<GetTypeInfoEventArgs> GetTypeInfo;
        public event EventHandler<GetPropertyDescriptorsEventArgs> GetPropertyDescriptors;
        public event EventHandler<GetWorkerThreadRowInfoEventArgs> GetWorkerThreadRowInfo;
        public event EventHandler<GetUIThreadRowEventArgs> GetUIThreadRow;

        internal IListServer RequestServer(out object tag)
        {
            var e = new ListServerGetOrFreeEventArgs();
            ListServerGet?.Invoke(this, e);
            tag = e.Tag;
            return e.ListServerSource as IListServer;
        }

        internal void FreeServer(IListServer server, object tag)
        {
            ListServerFree?.Invoke(this, new ListServerGetOrFreeEventArgs { ListServerSource = server, Tag = tag });
        }

        internal object RequestTypeInfo(IListServer server, object tag)
        {
            var e = new GetTypeInfoEventArgs(server, tag);
            GetTypeInfo?.Invoke(this, e);
            return e.TypeInfo;
        }

        internal PropertyDescriptorCollection RequestDescriptors(IListServer server, object typeInfo)
        {
            var e = new GetPropertyDescriptorsEventArgs(server, typeInfo);
            GetPropertyDescriptors?.Invoke(this, e);
            return e.PropertyDescriptors ?? System.Windows.Forms.ListBindingHelper.GetListItemProperties(server);
        }

        internal object RequestRow(object typeInfo, object workerRow)
        {
            var info = new GetWorkerThreadRowInfoEventArgs(typeInfo, workerRow);
            GetWorkerThreadRowInfo?.Invoke(this, info);
            var ui = new GetUIThreadRowEventArgs(typeInfo, GetWorkerThreadRowInfo == null ? workerRow : info.RowInfo);
            GetUIThreadRow?.Invoke(this, ui);
            return GetUIThreadRow == null ? ui.RowInfo : ui.UIThreadRow;
        }
    }

    /// <summary>The read-only list a grid binds to: it applies filter and sort to the server and reads its rows through the core.</summary>
    public class AsyncListServer2DatacontrollerProxy : IList, ITypedList
    {
        readonly AsyncListServerCore core;
        IListServer server;
        object tag, typeInfo;
        PropertyDescriptorCollection descriptors;

        public AsyncListServer2DatacontrollerProxy(AsyncListServerCore core) { this.core = core; }

        IListServer Server
        {
            get
            {
                if (server == null)
                {
                    server = core.RequestServer(out tag);
                    if (server == null) throw new InvalidOperationException("ListServerGet handed no list server.");
                    typeInfo = core.RequestTypeInfo(server, tag);
                    descriptors = core.RequestDescriptors(server, typeInfo);
                    Apply(null, null);
                }
                return server;
            }
        }

        /// <summary>Filters and sorts the server's rows.</summary>
        public void Apply(CriteriaOperator filter, ICollection<ServerModeOrderDescriptor[]> sortInfo)
        {
            Server.Apply(filter, sortInfo ?? new List<ServerModeOrderDescriptor[]>(), 0, new List<ServerModeSummaryDescriptor>(), new List<ServerModeSummaryDescriptor>());
        }

        public int Count { get { return Server.Count; } }
        public object this[int index] { get { return core.RequestRow(typeInfo, Server[index]); } set { throw new NotSupportedException(); } }
        public object GetRowKey(int index) { return Server.GetRowKey(index); }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { var s = Server; return descriptors; }
        public string GetListName(PropertyDescriptor[] listAccessors) { return string.Empty; }

        public bool IsReadOnly { get { return true; } }
        public bool IsFixedSize { get { return true; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public int Add(object value) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public bool Contains(object value) { return IndexOf(value) >= 0; }
        public int IndexOf(object value) { for (int i = 0; i < Count; i++) if (Equals(this[i], value)) return i; return -1; }
        public void Insert(int index, object value) { throw new NotSupportedException(); }
        public void Remove(object value) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        public void CopyTo(Array array, int index) { for (int i = 0; i < Count; i++) array.SetValue(this[i], index + i); }
        public IEnumerator GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }

        /// <summary>Hands the server back to its owner.</summary>
        public void Dispose()
        {
            if (server != null) core.FreeServer(server, tag);
            server = null;
        }
    }
}

namespace DevExpress.Data.Linq.Helpers
{
    /// <summary>Copies a row's values into a row info on the reading thread, and shows them as a row on the UI thread.</summary>
    public abstract class TypeInfoBase
    {
        public abstract PropertyDescriptorCollection UIDescriptors { get; }
        public abstract object GetWorkerThreadRowInfo(object workerThreadRow);
        public abstract object GetUIThreadRow(object rowInfo);
    }

    public class TypeInfoThreadSafe : TypeInfoBase
    {
        readonly PropertyDescriptor[] sources;
        readonly PropertyDescriptorCollection uiDescriptors;

        public TypeInfoThreadSafe(PropertyDescriptorCollection descriptors)
        {
            sources = descriptors.Cast<PropertyDescriptor>().ToArray();
            uiDescriptors = new PropertyDescriptorCollection(sources.Select((d, i) => (PropertyDescriptor)new RowValueDescriptor(d, i)).ToArray(), true);
        }

        public override PropertyDescriptorCollection UIDescriptors { get { return uiDescriptors; } }

        public override object GetWorkerThreadRowInfo(object workerThreadRow)
        {
            return workerThreadRow == null ? null : sources.Select(d => d.GetValue(workerThreadRow)).ToArray();
        }

        public override object GetUIThreadRow(object rowInfo)
        {
            var values = rowInfo as object[];
            return values == null ? NotLoadedObject.Instance : (object)new ThreadSafeRow(values);
        }

        /// <summary>A row of values copied from another thread.</summary>
        public sealed class ThreadSafeRow
        {
            internal readonly object[] Values;
            internal ThreadSafeRow(object[] values) { Values = values; }
        }

        sealed class RowValueDescriptor : PropertyDescriptor
        {
            readonly PropertyDescriptor source;
            readonly int index;
            public RowValueDescriptor(PropertyDescriptor source, int index) : base(source.Name, null) { this.source = source; this.index = index; }
            public override Type ComponentType { get { return typeof(ThreadSafeRow); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return source.PropertyType; } }
            public override string DisplayName { get { return source.DisplayName; } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { var row = component as ThreadSafeRow; return row == null ? null : row.Values[index]; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { throw new NotSupportedException(); }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
