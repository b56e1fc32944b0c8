/*
 * Loads the first 100 notifications from the notification client into a bindable list and pushes
 * that list, with the service's total count, to the view when the view is ready and on each
 * Reload. Notification events arrive on the UI thread and first move the received item to the top
 * and bump the count locally, then trigger a full reload. Dismiss calls go straight to the client.
 * A nested list server runs the same Find call page by page for server-mode grids, turning grid
 * sort descriptors into sort specs on a shared criteria object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using LANBEREX.WebService.ServiceContracts;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Exceptions;

using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Library;

using IxmeVex.Infrastructure.Client.Interface;
using IxmeVex.Infrastructure.Interface;


namespace IxmeVex.Infrastructure.Client.Views
{
    public class NotificationListViewPresenter : SmartClientPresenter<INotificationListView>
    {
        /// <summary>
        /// Replaced as a whole by each LoadData call and null until the first one, so the event
        /// handler expects LoadData to have already run.
        /// </summary>
        private IList<UINotification> _notifications;
        /// <summary>
        /// Service-reported total, which can exceed the at most 100 loaded items.
        /// </summary>
        private int _totalCount;

        [ServiceDependency]
        public INotificationClientService NotificationClient { get; set; }

        [ServiceDependency]
        public INotificationService NotificationService { get; set; }

        public NotificationListViewPresenter() { }
        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // The first fetch waits for view readiness so that View can receive OnUpdateData.
            LoadData();
        }


        public void Reload()
        {
            LoadData();
        }

        [EventSubscription("pevolve://UINotificationReceived", Thread = ThreadOption.UserInterface)]
        public void OnNotificationReceived(object sender, EventArgs<UINotification> e)
        {
            // An item with the same ID is removed before inserting, e.g. ID 7 sitting at position
            // 3 ends up only at position 0.
            var notification = _notifications.FirstOrDefault(n => n.NotificationID == e.Data.NotificationID);
            if (notification != null)
            {
                _notifications.Remove(notification);
            }

            _notifications.Insert(0, e.Data);
            // The count rises by one even when an existing item was just replaced; the Reload that
            // follows overwrites both the list and the count with service values.
            View.OnUpdateData(_notifications, _totalCount += 1);

            // Reload new data from the service
            Reload();
        }

        public void LoadData()
        {
            // Empty criteria with page 0 and size 100 fetch only the first page.
            var notes = NotificationClient.Find(new NotificationCriteria(), new PageInfo(0, 100));

            // A BindingList lets a bound view see the Insert and Remove calls made later.
            _notifications = new BindingList<UINotification>(notes.ToList());
            _totalCount = notes.TotalCount;

            View.OnUpdateData(_notifications, _totalCount);
        }

        public void Dismiss(UINotification note)
        {
            NotificationClient.Dismiss(note);
        }

        public void DismissAll(List<UINotification> notes)
        {
            NotificationClient.DismissAll(notes);
        }

        /// <summary>
        /// Serves rows to a DevExpress server-mode source on demand: Apply sets the sort order,
        /// GetCount and GetValues both query the client, and each call reuses and mutates the
        /// single criteria instance.
        /// </summary>
        private class NotificationAsyncListServer : AsyncListServer<UINotification>
        {
            private NotificationListViewPresenter _presenter;
            private NotificationCriteria _criteria;

            public NotificationAsyncListServer(NotificationListViewPresenter presenter, NotificationCriteria criteria)
            {
                _presenter = presenter;
                _criteria = criteria;
            }

            public NotificationCriteria Criteria
            {
                get { return _criteria; }
                set { _criteria = value; }
            }

            protected override object GetKey(UINotification notification)
            {
                // NotificationID identifies each row to the list server.
                return notification.NotificationID;
            }

            protected override UINotification[] GetValues(int pageIndex, int pageSize)
            {
                return FindNotifications(pageIndex, pageSize).ToArray();
            }

            private LANBEREX.Infrastructure.Interface.PagedList<UINotification> FindNotifications(int pageIndex, int pageSize)
            {
                _criteria.SortSpecs = _criteria.SortSpecs;

                var notes = _presenter.NotificationClient.Find(_criteria, new PageInfo(pageIndex, pageSize));

                // The identity delegate keeps items unchanged while building the paged list.
                return PagedListBuilder.Build(notes, delegate(UINotification da) { return da; });
            }
            protected override void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor> sortInfo)
            {
                // Sort specs are rebuilt from scratch on each Apply, so an empty sortInfo leaves
                // no sort.
                _criteria.SortSpecs = new List<SortSpec>();
                foreach (ServerModeOrderDescriptor desc in sortInfo)
                {
                    _criteria.SortSpecs.Add(new SortSpec(
                        desc.SortExpression.LegacyToString().Trim(new char[2] { '[', ']' }),
                        desc.IsDesc ? SortOrder.Descending : SortOrder.Ascending
                        ));
                }
            }

            protected override int GetCount()
            {
                // A page of size 1 is enough because only TotalCount is read.
                return FindNotifications(0, 1).TotalCount;
            }
        }
    }
}
