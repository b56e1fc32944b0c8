#region Namespaces

// Standard
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Notification;

// UI
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Controls;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Business.Util;
using CMS.Business.User;
using IxmeVex.AML.Jalravel.Interface;



#endregion

namespace IxmeVex.AML.Jalravel.Client
{
    /// <summary>
    /// Lists unusual activities and keeps them current from notifications; permitted users can mark
    /// selected rows as reported or suspicious from a right-click menu.
    /// </summary>
    public class DataDrivenUnusualActivityView : AAMLGridView, INotificationSink
    {
        private const string GRID_NAME = "Unusual Activity";
        public override string ModelName
        {
            get { return modelName; }
        }
        private string modelName = GRID_NAME;
        /// <summary>
        /// Handle returned by the notification registration; holds INVALID_ID until the constructor
        /// registers.
        /// </summary>
        private int unusualCookie = InfoBase.INVALID_ID;

        public DataDrivenUnusualActivityView()
        {
            // Registers for all notification types under the grid name; the events arrive in
            // OnEvent.
            unusualCookie = BusinessAdapter.Instance.Notification.Register(this, GRID_NAME, NotificationType.ALL);
            List<IDataDrivenInfo> items = AMLMgmtSession.GetUnusualActivities(false);
            dataDrivenGridView.DoubleClick += new EventHandler(DataDrivenGridView_DoubleClick);
            AddDataDrivenInfos(items);
        }

        private ContextMenu contextMenu;

        /// <summary>
        /// Builds the menu once, on the first paint with permission data in Tag. Each item is added
        /// only if its flag is set, so the menu can end up empty.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (HasPermission())
            {
                if (contextMenu == null)
                {
                    contextMenu = new ContextMenu();
                    this.rightClickOptions = contextMenu;
                    if (CanMarkAsReported()) rightClickOptions.MenuItems.Add(new WrapperMenuCommand(new MarkAsReportedCommands(this)));
                    if (CanMarkAsSuspicious()) rightClickOptions.MenuItems.Add(new WrapperMenuCommand(new MarkAsSuspiciousCommands(this)));
                }
            }
        }

        /// <summary>
        /// Exact type check; the Can methods below cast Tag and assume this check passed.
        /// </summary>
        internal bool HasPermission() { return this.Tag != null && this.Tag.GetType() == typeof(UnusualActivitiesPermissionData); }
        internal bool CanMarkAsReported() { return (this.Tag as UnusualActivitiesPermissionData).MarkAsReportedActivity; }
        internal bool CanMarkAsSuspicious() { return (this.Tag as UnusualActivitiesPermissionData).MarkAsSuspiciousActivity; }

        private void DataDrivenGridView_DoubleClick(object sender, EventArgs e)
        {
            this.ShowEditor();
        }

        #region INotificationSink Members

        public void OnEvent(ObjectEventArgs e)
        {
            // Ignores events whose object is not an IDataDrivenInfo.
            IDataDrivenInfo entity = e.EventObject as IDataDrivenInfo;
            if (entity == null) return;
            
            switch (e.EventType)
            {
                // CREATE adds only entities not already shown, UPDATE changes only shown ones, and
                // other event types change no rows; both checks use Contains, so they depend on
                // the entity's equality.
                case NotificationType.CREATE:
                    if (!this.DataDrivenInfos.Contains(entity))
                        this.AddDataDrivenInfos(new List<IDataDrivenInfo>() { entity });
                    break;
               
                case NotificationType.UPDATE:
                    if (this.DataDrivenInfos.Contains(entity))
                        this.UpdateDataDrivenInfos(new List<IDataDrivenInfo>() { entity });
                    break;
            }
            // Repaints after every event with an IDataDrivenInfo object, even when no row changed.
            this.Refresh();
        }

        #endregion

        internal void MarkAsReported()
        {
            // Stamps each selected entity with the logged-on user and the current UTC date, saves
            // them one at a time, then refreshes the grid rows in one batch.
            foreach (IDataDrivenInfo info in this.SelectedDataDrivenInfos)
            {
                info.AttributePairs["reportedby"].Value = AuthenticatedUserId.LoggedOnUserId;
                info.AttributePairs["reportedon"].Value = DateTimeUtil.CurrentDateAsUtc;

                IDataDrivenInfo value = info;
                // Copied into a local because a foreach variable cannot be passed by ref.
                EntityUtil.Instance.Session.Update(ref value);
            }
            this.UpdateDataDrivenInfos(this.SelectedDataDrivenInfos);
        }

        internal void MarkAsSuspicious()
        {
            foreach (IDataDrivenInfo info in this.SelectedDataDrivenInfos)
            {
                // Sets the literal Suspicious, the same string both menu commands test for.
                info.AttributePairs["status"].Value = "Suspicious";

                IDataDrivenInfo value = info;
                EntityUtil.Instance.Session.Update(ref value);
            }
            this.UpdateDataDrivenInfos(this.SelectedDataDrivenInfos);
        }
    }

    /// <summary>
    /// Enabled only when the selection has a Suspicious row and no row that is already reported.
    /// </summary>
    internal class MarkAsReportedCommands : CMSMenuCommand
    {
        DataDrivenUnusualActivityView gridView;

        public MarkAsReportedCommands(DataDrivenUnusualActivityView gridView)
        {
            this.Text = "Mark As Reported";
            this.gridView = gridView;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            this.Enabled = IsAllSuspiciousActivities() && !IsAlreadyReported();
        }

        private bool IsAllSuspiciousActivities()
        {
            // True as soon as at least one selected row has status Suspicious; an empty selection
            // gives false.
            return gridView.SelectedDataDrivenInfos.Where(si => (string)si.AttributePairs["status"].Value == "Suspicious").FirstOrDefault() != null;
        }

        /// <summary>
        /// Example: a selected row holding a UserInfo with ID 7 counts as reported and disables the
        /// command.
        /// </summary>
        private bool IsAlreadyReported()
        {
            // A reporter ID of -1 means not reported. A non-null reportedby value that is not a
            // UserInfo is a stored reporter id.
            return gridView.SelectedDataDrivenInfos.Where(si => si.AttributePairs["reportedby"].Value is UserInfo ? (si.AttributePairs["reportedby"].Value as UserInfo).ID != -1 : si.AttributePairs["reportedby"].Value != null).FirstOrDefault() != null;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // After the base click handling, marks every selected row as reported.
            gridView.MarkAsReported();
        }
    }


    /// <summary>
    /// Enabled only when no selected row is Suspicious. Example: two rows with one Suspicious
    /// disables it; an empty selection leaves it enabled.
    /// </summary>
    internal class MarkAsSuspiciousCommands : CMSMenuCommand
    {
        DataDrivenUnusualActivityView gridView;

        public MarkAsSuspiciousCommands(DataDrivenUnusualActivityView gridView)
        {
            this.Text = "Mark As Suspicious";
            this.gridView = gridView;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            this.Enabled = !IsAllSuspiciousActivities();
        }

        private bool IsAllSuspiciousActivities()
        {
            return gridView.SelectedDataDrivenInfos.Where(si => (string)si.AttributePairs["status"].Value == "Suspicious").FirstOrDefault() != null;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // After the base click handling, sets every selected row to Suspicious and saves it.
            gridView.MarkAsSuspicious();
        }
    }
}
