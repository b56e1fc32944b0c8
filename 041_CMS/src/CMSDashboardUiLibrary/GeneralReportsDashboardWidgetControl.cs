/*
 * A user control that embeds a borderless ReportsForm and shows only the reports whose names are
 * stored, separated by semicolons, under the "reportsWidget" preference. LoadData rebuilds the
 * embedded tree from the report plugins and the session's report infos, filtering both by that
 * list. Add Report opens a second ReportsForm as a dialog; double-clicking a report there appends
 * its name to the preference and reloads. Clear All stores an empty string and reloads. Each
 * LoadData replaces the event sink that subscribes to reminder update notifications, and Dispose
 * unregisters the current sink.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using CMS.Business.CallLog;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Business.Reminder;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Dashboard.Ui;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Reminder;
using CMS.Ui.Reports;
using CMS.Ui.Reports.Forms;
using System.Linq;
using CMS.Ui.Preference;
using System.Collections.Generic;

namespace CMSDashboardUiLibrary
{
    public partial class GeneralReportsDashboardWidgetControl : UserControl
    {
        /// <summary>
        /// Holds the dictionary most recently read by a click handler, which is edited and then
        /// saved back.
        /// </summary>
        Dictionary<string, object> Preferences;

        /// <summary>
        /// Replaced on every LoadData; Dispose unregisters whichever sink is current.
        /// </summary>
        private EventSink eventSink = null;

        GeneralReportsDashboardWidget widget = null;

        /// <summary>
        /// Embedded form whose tree LoadData fills; it is created in Customize.
        /// </summary>
        ReportsForm reportsForm = null;

        /// <summary>
        /// Constructor: Initialize variables.
        /// </summary>
        public GeneralReportsDashboardWidgetControl(GeneralReportsDashboardWidget widget)
        {
            InitializeComponent();

            // Customize must run first, because LoadData clears reportsForm's tree and would fail
            // on a null reportsForm.
            Customize(widget);
            LoadData();
        }

        /// <summary>
        /// Customize this instance.
        /// </summary>
        private void Customize(GeneralReportsDashboardWidget widget)
        {
            this.widget = widget;
            reportsForm = new ReportsForm();
            reportsForm.CustomizeForm(true);
            // A Form must be non-top-level before it is added to another control's Controls
            // collection; WinForms throws ArgumentException otherwise.
            reportsForm.TopLevel = false;
            panel1.Controls.Add(reportsForm);
            panel1.Dock = DockStyle.Fill;
            reportsForm.FormBorderStyle = FormBorderStyle.None;
            reportsForm.Dock = DockStyle.Fill;
            reportsForm.Show();
        }

        public void LoadData()
        {
            Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences("reportsWidget");
            List<String> reports = new List<string>();
            // Any entry at all is taken to mean the "reportsWidget" key exists. For example,
            // "A;B;A;" splits to A, B, A and an empty string, and Distinct leaves A, B and the
            // empty string.
            if (preferences.Any())
            {
                reports = preferences["reportsWidget"].ToString().Split(';').Distinct().ToList();
            }

            // Configures the manager to return implementations of the IReportSnapIn interface.
            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(IReportSnapIn);
            // Clearing first makes each reload rebuild the tree instead of adding duplicate nodes.
            reportsForm.ReportTreeView.Nodes.Clear();
            foreach (IReportSnapIn plugin in pluginManager.GetPlugins())
            {
                // A plugin appears only if it supports the logged-on user and its Title exactly
                // matches a stored name. The comparison is case-sensitive.
                if (plugin.IsSupported(Authentication.Instance.LoggedOnUser) && reports.Contains(plugin.Title))
                {
                    ReportsTreeView.ReportTreeNode reportTreeNode = new ReportsTreeView.ReportTreeNode(plugin);
                    (reportsForm.ReportTreeView as ReportsTreeView).GetCategoryTreeNodeCollection(plugin.Category).Add(reportTreeNode);
                }
            }

            // Session reports whose names are in the list are added and the others are removed; a
            // null result skips this step.
            List<IReportInfo> reportInfo = ReportsUtil.Instance.Session.GetAll();
            if (reportInfo != null)
            {
                foreach (IReportInfo reportInfoItem in reportInfo)
                {
                    if (reports.Contains(reportInfoItem.Name))
                    {
                        (reportsForm.ReportTreeView as ReportsTreeView).Add(reportInfoItem);
                    }
                    else
                    {
                        (reportsForm.ReportTreeView as ReportsTreeView).Remove(reportInfoItem);
                    }
                }
            }
            // Unregistering the previous sink before creating a new one keeps a single
            // registration across repeated reloads from Add and Clear All.
            if (eventSink != null)
            {
                eventSink.Unregister();
            }
            // The sink is given the SynchronizationContext of the thread that calls LoadData.
            eventSink = new EventSink(this, SynchronizationContext.Current);
            eventSink.Register();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // CustomizeForm(false) configures this dialog copy differently from the embedded one,
            // which uses true.
            ReportsForm form = new ReportsForm();
            form.CustomizeForm(false);
            // The lambda captures the dialog form so the handler reads that form's selection, not
            // the embedded one.
            form.ReportTreeView.DoubleClick += new EventHandler((a, w) => ReportTreeView_DoubleClick(a, w, form));
            form.ShowDialog();
        }

        private void ReportTreeView_DoubleClick(object sender, EventArgs e, CMS.Ui.Reports.Forms.ReportsForm form)
        {
            // A selection that is not a ReportTreeNode, or no selection at all, gives null and
            // leads to the warning.
            ReportsTreeView.ReportTreeNode treeNode = form.ReportTreeView.SelectedNode as ReportsTreeView.ReportTreeNode;
            if (treeNode != null)
            {
                Preferences = PreferenceController.Instance.ReadPreferences("reportsWidget");
                // Appends to the stored list. For example, "A;" plus node text "B" becomes "A;B;".
                // Repeats can be stored, but LoadData's Distinct collapses them.
                string value = (Preferences.Any() && Preferences.ContainsKey("reportsWidget")) ? Preferences["reportsWidget"].ToString() : "";
                string newPreference = value + treeNode.Text + ";";
                Preferences["reportsWidget"] = newPreference;
                PreferenceController.Instance.SavePreferences(Preferences);
                // The dialog closes before the widget reloads with the new list.
                form.Close();
                LoadData();
            }
            else
            {
                MessageBox.Show("Please select a report", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ClearReportsButton_Click(object sender, EventArgs e)
        {
            // No leaves everything unchanged. Yes stores "", so LoadData's split yields a single
            // empty name.
            if (MessageBox.Show("This will remove all the reports from the list, Do you want to continue?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {

            }
            else
            {
                Preferences = PreferenceController.Instance.ReadPreferences("reportsWidget");
                Preferences["reportsWidget"] = "";
                PreferenceController.Instance.SavePreferences(Preferences);
                LoadData();
            }

        }

        /// <summary>
        /// Event Sink class.
        /// </summary>
        private class EventSink : UiEventSink
        {
            /// <summary>
            /// -1 marks a sink that has not registered; Unregister skips the call in that state.
            /// </summary>
            private int cookie = -1;
            private GeneralReportsDashboardWidgetControl control = null;

            public EventSink(GeneralReportsDashboardWidgetControl control, SynchronizationContext context)
                : base(context)
            {
                this.control = control;
            }

            public void Register()
            {
                // Subscribes to UPDATE notifications of the REMINDER class; the returned cookie is
                // what Unregister needs.
                cookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.REMINDER.ToString(), NotificationType.UPDATE);
            }

            public void Unregister()
            {
                if (cookie != -1)
                {
                    BusinessAdapter.Instance.Notification.Unregister(cookie);
                }
            }

            /// <summary>
            /// Handle the service notification.
            /// </summary>
            public override void OnUiEvent(ObjectEventArgs e)
            {
                ReminderInfo info = e.EventObject as ReminderInfo;
                // Matches only reminders that exist, are not yet Handled and are addressed to the
                // logged-on user.
                if (info != null && info.Status != ReminderStatus.Handled && info.ToUser.ID == Authentication.Instance.LoggedOnUser.ID)
                {
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The notification registration is released before the designer components are
            // disposed.
            eventSink.Unregister();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
