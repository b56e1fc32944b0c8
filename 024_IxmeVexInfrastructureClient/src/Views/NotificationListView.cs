/*
 * A view that lists UINotification rows in a grid, with a count label above and Dismiss and
 * Dismiss All buttons below. Its data comes only from NotificationListViewPresenter. The presenter
 * arrives through the Presenter setter, which links the view back to it. OnLoad then calls
 * OnViewReady, and the presenter pushes rows through OnUpdateData. Dismissing never removes rows
 * locally: it asks the presenter to dismiss and then to Reload, so the grid and count are
 * refreshed from the presenter's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using IxmeVex.Infrastructure.Client.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace IxmeVex.Infrastructure.Client.Views
{
    /// <summary>
    /// The To-Do Bar: the user's notifications, latest first; opening one runs its open action, its menu its
    /// other actions; Dismiss and Dismiss All remove the ones that can be dismissed.
    /// </summary>
    [SmartPart]
    public class NotificationListView : BaseView, INotificationListView
    {
        private NotificationListViewPresenter _presenter;
        private readonly GridControl notificationsGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView notificationsGridView = new GridView();
        private readonly BindingSource notificationsBindingSource = new BindingSource();
        private readonly LabelControl countLabel = new LabelControl { Dock = DockStyle.Top };
        private readonly SimpleButton dismissButton = new SimpleButton { Text = "Dismiss", Dock = DockStyle.Left };
        private readonly SimpleButton dismissAllButton = new SimpleButton { Text = "Dismiss All", Dock = DockStyle.Right };
        private readonly ContextMenuStrip actionsMenu = new ContextMenuStrip();

        public NotificationListView()
        {
            // The grid is bound through the binding source, so OnUpdateData only has to swap the
            // source's DataSource.
            notificationsGridControl.MainView = notificationsGridView;
            notificationsGridControl.DataSource = notificationsBindingSource;
            // Columns bind by field name, so "Title", "Message" and "Time" must match
            // UINotification members.
            notificationsGridView.Columns.AddVisible("Title");
            notificationsGridView.Columns.AddVisible("Message");
            notificationsGridView.Columns.AddVisible("Time");
            notificationsGridView.DoubleClick += (s, e) => Open(FocusedNotification);
            notificationsGridControl.ContextMenuStrip = actionsMenu;
            // The menu is rebuilt each time it is about to open. Cancelling when FillActions
            // returns false keeps an empty menu from showing, for example when no row is focused
            // or every action is hidden.
            actionsMenu.Opening += (s, e) => e.Cancel = !FillActions(FocusedNotification);
            dismissButton.Click += (s, e) => Dismiss(FocusedNotification);
            dismissAllButton.Click += (s, e) => DismissAll();
            PanelControl buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 26 };
            buttons.Controls.AddRange(new Control[] { dismissButton, dismissAllButton });
            Controls.AddRange(new Control[] { notificationsGridControl, countLabel, buttons });
        }

        /// <summary>
        /// CreateNew has the object builder create a fresh presenter and inject it here. The setter
        /// sets the presenter's View before OnLoad needs it.
        /// </summary>
        [CreateNew]
        public NotificationListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The presenter must already be injected. OnViewReady comes after the base load, so
            // the controls exist when data is pushed.
            _presenter.OnViewReady();
        }

        public void OnUpdateData(IList<UINotification> notifications, int totalCount)
        {
            notificationsBindingSource.DataSource = notifications;
            // The label shows the totalCount passed in, which need not equal the number of rows
            // bound.
            countLabel.Text = string.Format("{0} notifications", totalCount);
        }

        private UINotification FocusedNotification
        {
            // Null when no row is focused or the row is not a UINotification. Every caller checks
            // for null.
            get { return notificationsGridView.GetFocusedRow() as UINotification; }
        }

        private void Open(UINotification notification)
        {
            // Runs only when the notification allows opening and both the open action and its
            // delegate exist; otherwise a double-click does nothing.
            if (notification != null && notification.CanOpen && notification.OpenAction != null && notification.OpenAction.Action != null)
            {
                notification.OpenAction.Action(notification);
            }
        }

        private bool FillActions(UINotification notification)
        {
            // Cleared first so items from a previously focused notification never linger.
            actionsMenu.Items.Clear();
            if (notification == null || notification.Actions == null)
            {
                return false;
            }
            foreach (ActionMenuItem action in notification.Actions.Where(a => a.Visible))
            {
                // Each item's handler captures its own action and the notification. Disabled
                // actions are still listed, but greyed out.
                ToolStripItem item = actionsMenu.Items.Add(action.ActionName, action.Glyph, (s, e) => action.Action(notification));
                item.Enabled = action.Enabled;
            }
            // True only if at least one visible action was added.
            return actionsMenu.Items.Count > 0;
        }

        private void Dismiss(UINotification notification)
        {
            if (notification != null && notification.CanDismiss)
            {
                // The reload refreshes the list and count, so the dismissed row disappears only if
                // the presenter's data no longer holds it.
                _presenter.Dismiss(notification);
                _presenter.Reload();
            }
        }

        private void DismissAll()
        {
            // Only rows currently bound with CanDismiss are passed. With none, an empty list is
            // still sent and the view reloaded.
            _presenter.DismissAll(((IEnumerable<UINotification>)notificationsBindingSource.List).Where(n => n.CanDismiss).ToList());
            _presenter.Reload();
        }
    }
}
