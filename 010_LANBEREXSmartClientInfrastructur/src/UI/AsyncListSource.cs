/*
 * Exposes an AsyncListServer to data binding as an asynchronous list source. The first call to
 * GetList builds a DevExpress AsyncListServerCore whose events are answered here, wraps it in a
 * proxy list and caches it. Every later call returns that same proxy. The core asks for the list
 * server, for its type info and for conversions of rows between the worker thread and the UI
 * thread; the type info comes from the server's ITypedList columns. The server's
 * TotalCountChanged, raised wherever Count is read, is re-raised here through a
 * SynchronizationContext.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data.Async.Helpers;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public class AsyncListSource<TItem> : IListSource
    {
        public event EventHandler<EventArgs<int>> TotalCountChanged;

        private AsyncListServer<TItem> _searchFn;
        private AsyncListServer2DatacontrollerProxy _listProxy;
        private SynchronizationContext _syncContext;

        /// <summary>
        /// Captures the creating thread's SynchronizationContext. It is used both by the core built
        /// in GetList and for posting count changes. Because the subscription happens here, count
        /// changes are forwarded even before GetList is called.
        /// </summary>
        public AsyncListSource(AsyncListServer<TItem> searchFn)
        {
            if (_syncContext == null)
            {
                _syncContext = SynchronizationContext.Current;
            }

            _searchFn = searchFn;
            searchFn.TotalCountChanged += new EventHandler<EventArgs<int>>(searchFn_TotalCountChanged);
        }
        /// <summary>
        /// Runs the first constructor, then replaces the captured context with the one given.
        /// </summary>
        public AsyncListSource(AsyncListServer<TItem> searchFn, SynchronizationContext syncContext)
            : this(searchFn)
        {
            _syncContext = syncContext; 
        }

        private void searchFn_TotalCountChanged(object sender, EventArgs<int> e)
        {
            // refresh总数视图调用
            if (TotalCountChanged != null)
            {
                // Post queues the handler on the context instead of running it on the thread that
                // read Count. The handler is read again inside the callback, so it reaches the
                // subscribers present at the time it runs.
                _syncContext.Post((s) =>
                {
                    EventHandler<EventArgs<int>> handler = TotalCountChanged;
                    if (handler != null)
                    {
                        handler(this, new EventArgs<int>(e.Data));
                    }
                }, null);
            }
        }

        #region IListSource 成员

        public IList GetList()
        {
            if (_listProxy != null)
            {
                return _listProxy;
            }

            // The core is given the same context that count events are posted to.
            var _serverCore = new AsyncListServerCore(_syncContext);
            _serverCore.ListServerGet += new EventHandler<ListServerGetOrFreeEventArgs>(GetListServer);
            _serverCore.ListServerFree += new EventHandler<ListServerGetOrFreeEventArgs>(FreeListServer);
            _serverCore.GetTypeInfo += new EventHandler<GetTypeInfoEventArgs>(GetTypeInfo);
            _serverCore.GetPropertyDescriptors += new EventHandler<GetPropertyDescriptorsEventArgs>(GetPropertyDescriptors);
            _serverCore.GetWorkerThreadRowInfo += new EventHandler<GetWorkerThreadRowInfoEventArgs>(GetWorkerThreadRowInfo);
            _serverCore.GetUIThreadRow += new EventHandler<GetUIThreadRowEventArgs>(GetUIThreadRow);

            _listProxy = new AsyncListServer2DatacontrollerProxy(_serverCore);

            return _listProxy;
        }

        private void GetUIThreadRow(object sender, GetUIThreadRowEventArgs e)
        {
            // Both row conversions delegate to the type info created in GetTypeInfo, which is a
            // TypeInfoBase subclass, so the cast yields a usable object.
            e.UIThreadRow = (e.TypeInfo as DevExpress.Data.Linq.Helpers.TypeInfoBase).GetUIThreadRow(e.RowInfo);
        }

        private void GetWorkerThreadRowInfo(object sender, GetWorkerThreadRowInfoEventArgs e)
        {
            e.RowInfo = (e.TypeInfo as DevExpress.Data.Linq.Helpers.TypeInfoBase).GetWorkerThreadRowInfo(e.WorkerThreadRow);
        }

        private void GetPropertyDescriptors(object sender, GetPropertyDescriptorsEventArgs e)
        {
            e.PropertyDescriptors = (e.TypeInfo as DevExpress.Data.Linq.Helpers.TypeInfoBase).UIDescriptors;
        }

        private void GetTypeInfo(object sender, GetTypeInfoEventArgs e)
        {
            // For an ITypedList source this yields the TItem properties returned by
            // AsyncListServer's GetItemProperties.
            PropertyDescriptorCollection descriptors = ListBindingHelper.GetListItemProperties(e.ListServerSource);
            e.TypeInfo = new DevExpress.Data.Linq.Helpers.TypeInfoThreadSafe(descriptors);
        }

        /// <summary>
        /// Nothing is released, because the same server instance is handed out on every
        /// ListServerGet.
        /// </summary>
        private void FreeListServer(object sender, ListServerGetOrFreeEventArgs e)
        {
            // Empty. 
        }

        private void GetListServer(object sender, ListServerGetOrFreeEventArgs e)
        {
            e.ListServerSource = _searchFn;
        }


        #endregion

        /// <summary>
        /// GetList returns the row list itself, not a list of lists.
        /// </summary>
        public bool ContainsListCollection
        {
            get
            {
                return false;
            }
        }
    }
}
