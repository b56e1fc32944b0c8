/*
 * A user control that edits description/link pairs in a grid and stores them under the
 * "hyperlinks.widget" preference as "description,link" entries joined by semicolons. LoadData
 * parses the stored string into a BindingList and binds it to the grid. Add appends an empty
 * Hyperlink, and Save joins the list back into a string and writes it. Clear empties the list and
 * saves at once through SaveButton_Click. An event sink subscribes to reminder update
 * notifications when data loads and is unregistered in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Dashboard.Ui;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Editors.Forms;

namespace CMSDashboardUiLibrary
{
    public partial class HyperlinksDashboardWidgetControl : UserControl
    {
        private EventSink eventSink = null;

        HyperlinksDashboardWidget widget = null;

        Dictionary<string, object> Preferences;

        /// <summary>
        /// The list the grid edits; SaveButton_Click serializes whatever it holds.
        /// </summary>
        BindingList<Hyperlink> listOfHyperlinks;

        /// <summary>
        /// Preference key used both as the ReadPreferences argument and as the dictionary key.
        /// </summary>
        public const string HYPERLINKS = "hyperlinks.widget";


        /// <summary>
        /// Constructor: Initialize variables.
        /// </summary>
        public HyperlinksDashboardWidgetControl(HyperlinksDashboardWidget widget)
        {
            InitializeComponent();
            this.widget = widget;
            LoadData();
        }

        public void LoadData()
        {
            listOfHyperlinks = new BindingList<Hyperlink>();
            Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(HYPERLINKS);
            // Any entry at all is taken to mean the HYPERLINKS key exists. Distinct drops repeated
            // identical pairs.
            if (preferences.Any())
            {
                // Entries without a comma are skipped; the last comma separates the description
                // from the link.
                var hyperlinks = preferences[HYPERLINKS].ToString().Split(';').Distinct().ToList();
                foreach (var hyperlink in hyperlinks)
                {
                    int separator = hyperlink.LastIndexOf(',');
                    if (separator >= 0)
                    {
                        string desc = hyperlink.Substring(0, separator);
                        string originalLink = hyperlink.Substring(separator + 1);
                        listOfHyperlinks.Add(new Hyperlink(desc, originalLink));
                    }
                }
            }
            // AsEnumerable returns the same BindingList instance, so the grid binds to
            // listOfHyperlinks itself and edits in the grid change the objects that are saved.
            hyperlinkBindingSource.DataSource = listOfHyperlinks.AsEnumerable<Hyperlink>();
            eventSink = new EventSink(this, SynchronizationContext.Current);
            eventSink.Register();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // AddNew creates a Hyperlink through its parameterless constructor, giving a row with
            // empty fields. Rebinding afterwards refreshes the grid.
            listOfHyperlinks.AddNew();
            hyperlinkBindingSource.DataSource = listOfHyperlinks.AsEnumerable<Hyperlink>();
        }

        private void ClearReportsButton_Click(object sender, EventArgs e)
        {
            // No keeps the list; Yes clears it and saves immediately, so "" is stored.
            if (MessageBox.Show("This will remove all the links from the list, Do you want to continue?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
            }
            else
            {
                listOfHyperlinks.Clear();
                SaveButton_Click(sender, e);
            }
        }

        private void RepositoryItemHyperLinkEdit1_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            var stringListOfHyperlinks = listOfHyperlinks.Select(a => a.Description + "," + a.Link);
            // Only the HYPERLINKS entry of the freshly read dictionary is overwritten before the
            // dictionary is saved.
            Preferences = PreferenceController.Instance.ReadPreferences(HYPERLINKS);
            string Hyperlinks = String.Join(";", stringListOfHyperlinks);
            Preferences[HYPERLINKS] = Hyperlinks;
            PreferenceController.Instance.SavePreferences(Preferences);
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
            private HyperlinksDashboardWidgetControl control = null;

            public EventSink(HyperlinksDashboardWidgetControl control, SynchronizationContext context)
                : base(context)
            {
                this.control = control;
            }

            public void Register()
            {
                // Subscribes to REMINDER UPDATE notifications; the cookie identifies this
                // registration for Unregister.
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
            // Releases the notification registration before the designer components are disposed.
            eventSink.Unregister();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RepositoryItemHyperLinkEdit1_Click(object sender, EventArgs e)
        {
            TextEditorForm t = new TextEditorForm();
        }
    }
}
