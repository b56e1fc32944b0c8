/*
 * Shows one scan window inside the desktop and keeps it current. ShowInstance reuses the open
 * window or builds a new one. Building it does two things in order: it registers a sink for scan
 * notifications, then loads a row for each active user in the transcriber or scanning role along
 * with their waiting scans. From then on, the sink adds, updates and removes scan rows as create,
 * update and delete notifications arrive. Dispose unregisters the sink.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Notification;
using CMS.Business.Scanning;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Desktop;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.TreeListView;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Util;

namespace CMS.Ui.Scanning
{
    /// <summary>
    /// The scan centre that the toolbar's Scans button opens: one window, a child of the desktop,
    /// listing under each transcriber and scanning user the scans they have waiting to be filed.
    /// Scan notifications add, change and remove its rows.
    /// </summary>
    public class ScanCentreViewerEx : Form
    {
        /// <summary>
        /// The one window that ShowInstance hands out. It is replaced once it has been disposed,
        /// which is what closing the window does.
        /// </summary>
        private static ScanCentreViewerEx instance;

        private readonly ScanTreeListView treeList = new ScanTreeListView(ScanTreeListViewMode.Standard);
        /// <summary>
        /// Holds the registration handle from Register; -1 means nothing is registered, so Dispose
        /// has nothing to undo.
        /// </summary>
        private int scanEventCookie = -1;

        public static ScanCentreViewerEx ShowInstance()
        {
            // A closed window is disposed but still referenced here, so the IsDisposed check
            // creates a fresh one instead of showing a dead form.
            if (instance == null || instance.IsDisposed)
            {
                instance = new ScanCentreViewerEx();
            }
            // These settings are applied on every call, so a window that is already open is also
            // re-parented, maximised and brought to the front.
            instance.MdiParent = DesktopMdiParent.Instance.MdiParent;
            instance.WindowState = FormWindowState.Maximized;
            instance.Show();
            instance.BringToFront();
            return instance;
        }

        protected ScanCentreViewerEx()
        {
            Text = "Scans";
            treeList.Dock = DockStyle.Fill;
            Controls.Add(treeList);
            treeList.CustomInitializeComponent();
            InitializeData();
        }

        private void InitializeData()
        {
            // The constructor runs on the UI thread, so SynchronizationContext.Current is captured
            // there and given to the sink. That lets it apply notifications to the tree on that
            // thread.
            scanEventCookie = BusinessAdapter.Instance.Notification.Register(new EventSink(treeList, SynchronizationContext.Current), EnumUtil.GetDescription(NotificationClass.SCAN), NotificationType.ALL);

            ArrayList users = IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllActiveUsers("Transcriber"));
            // The scanning role name comes from configuration and defaults to "Scanning". These
            // users are appended after the transcribers.
            users.AddRange(IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllActiveUsers(CMSConfigurationSettings.GetConfigString("cms.scanning.role", "Scanning"))));

            List<int> userIds = new List<int>();
            ArrayList scans = new ArrayList();
            foreach (IUserInfo user in users)
            {
                // A user who holds both roles appears twice in the list. Skipping repeat IDs gives
                // them one row and fetches their scans only once.
                if (userIds.Contains(user.ID)) continue;
                userIds.Add(user.ID);
                treeList.AddUser(user);
                scans.AddRange(IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Scan.GetScansForUser(user)));
            }
            // All scans are added in one call, after every user row exists.
            treeList.AddScanRange(scans);

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in treeList.Nodes)
            {
                // Only the logged-on user's row starts expanded. Rows whose Tag is not a user are
                // passed over.
                if ((node.Tag as IUserInfo) != null && (node.Tag as IUserInfo).ID == Authentication.Instance.LoggedOnUser.ID)
                {
                    node.Expanded = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unregistering stops further notifications reaching a tree that is being disposed.
            // Resetting the cookie makes a second Dispose skip this step.
            if (disposing && scanEventCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(scanEventCookie);
                scanEventCookie = -1;
            }
            base.Dispose(disposing);
        }

        private class EventSink : UiEventSink
        {
            private readonly ScanTreeListView treeList;

            public EventSink(ScanTreeListView treeList, SynchronizationContext context) : base(context)
            {
                this.treeList = treeList;
            }

            public override void OnUiEvent(ObjectEventArgs e)
            {
                ScanInfo scan = e.EventObject as ScanInfo;
                // Events that carry no ScanInfo are ignored. A notification already posted before
                // the window closed can still run, so a disposed tree is left alone.
                if (scan == null || treeList.IsDisposed) return;
                // Notification types other than create, update and delete fall through without any
                // change.
                switch (e.EventType)
                {
                    case NotificationType.CREATE:
                        treeList.AddScan(scan);
                        break;
                    case NotificationType.UPDATE:
                        treeList.UpdateScan(scan);
                        break;
                    case NotificationType.DELETE:
                        treeList.RemoveScan(scan);
                        break;
                }
            }
        }
    }
}
