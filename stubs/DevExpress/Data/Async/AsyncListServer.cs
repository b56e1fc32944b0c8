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
        /// <summary>
        /// The context is only stored and never used: every event below is raised synchronously on
        /// the caller's thread, so a row is read when it is indexed. The real core reads rows on a
        /// worker thread and reaches the UI thread through this context, so it can show
        /// NotLoadedObject rows while they load.
        /// </summary>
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
            // Always passes zero groups and empty summary lists, so grouping and summaries never
            // reach the server in this stub. The real asynchronous server mode also sends the
            // grid's grouping and summaries.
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
    /// <summary>Turns a row read by the list server into a row info, and a row info into the row the grid shows.</summary>
    public abstract class TypeInfoBase
    {
        public abstract PropertyDescriptorCollection UIDescriptors { get; }
        public abstract object GetWorkerThreadRowInfo(object workerThreadRow);
        public abstract object GetUIThreadRow(object rowInfo);
    }

    /// <summary>
    /// Hands the grid the list server's own rows: the views that read their rows back (the purchase, transaction
    /// and trust ledger lists) cast them to their items. A row not fetched yet is NotLoadedObject.
    /// </summary>
    public class TypeInfoThreadSafe : TypeInfoBase
    {
        readonly PropertyDescriptorCollection descriptors;

        public TypeInfoThreadSafe(PropertyDescriptorCollection descriptors)
        {
            this.descriptors = descriptors;
        }

        public override PropertyDescriptorCollection UIDescriptors { get { return descriptors; } }

        /// <summary>
        /// Returns the worker row itself, with no copy. The real TypeInfoThreadSafe builds a
        /// separate thread-safe proxy row from the row's values instead.
        /// </summary>
        public override object GetWorkerThreadRowInfo(object workerThreadRow)
        {
            return workerThreadRow;
        }

        public override object GetUIThreadRow(object rowInfo)
        {
            return rowInfo ?? NotLoadedObject.Instance;
        }
    }
}
