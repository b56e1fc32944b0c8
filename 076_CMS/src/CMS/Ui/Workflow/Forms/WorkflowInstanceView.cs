/*
 * Shows the workflow instances linked to one source object (a client, a case, a document or a
 * template) in a drilldown tree. Under the tree it shows the selected instance's scheduled tasks,
 * audit log and properties, plus check boxes that filter the tree. Setting SourceObject builds the
 * filter boxes, gathers the matching instances and loads each one with its children. Selecting a
 * node reloads that instance from the workflow session and refreshes the lower panes. A nested
 * event sink, registered for WORKFLOW and REMINDER notifications, marshals changes onto the UI
 * thread and routes them to the add, remove and refresh methods. Layout preferences are loaded at
 * construction and saved again in Dispose, which also unregisters the notifications and key
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;

using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Util;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.Forms
{
    /// <summary>
    /// User control that keeps the drilldown tree and the detail panes in step with one source
    /// object and with workflow notifications.
    /// </summary>
    public class WorkflowInstanceView : UserControl
    {
        /// <summary>
        /// The north panel holds the drilldown tree. The south panel splits into a west side (tasks
        /// above the audit log) and an east side (properties above the view options). Each panel's
        /// layout is stored under its own preference key.
        /// </summary>
        CMSPreferencePanel northPanel;
        CMSPreferencePanel southPanel;
        CMSPreferencePanel southWestPanel;
        CMSPreferencePanel southEastPanel;
        CMSPreferencePanel southEastNorthPanel;
        CMSPreferencePanel southEastSouthPanel;
        CMSPreferencePanel southWestNorthPanel;
        /// <summary>
        /// Splitters between the panels; the designer code sets their docking and sizes.
        /// </summary>
        Splitter splitterNS;
        Splitter splitterSSE;
        Splitter splitterSSES;
        PropertiesListView propertiesListView;
        /// <summary>
        /// Holds the filter check boxes created by SetViewOptions; an empty Controls collection
        /// means they have not been built yet.
        /// </summary>
        GroupBox viewGroup;
        GroupBox taskGroup;
        /// <summary>
        /// Lists the reminders of the selected instance only; RefreshInstance rebuilds it.
        /// </summary>
        TaskListViewControl taskListViewControl;
        /// <summary>
        /// Drilldown tree of instances; its selection drives every lower pane.
        /// </summary>
        WorkflowInstanceDrilldownControl workflowInstanceControl;
        GroupBox auditLogGroup;
        WorkflowInstanceAuditLogControl workflowInstanceAuditLog;
        Splitter splitterLogTask;

        /// <summary>
        /// Workflow session fetched in CustomInitializeComponent and shared with the event sink;
        /// all instance, reminder, request and tracking lookups go through it.
        /// </summary>
        WorkflowFeatureSession workflow = null;
        /// <summary>
        /// Registration handle returned by the notification service, -1 until registered; Dispose
        /// passes it to Unregister.
        /// </summary>
        int workflowCookie = -1;
        int taskCookie = -1;
        /// <summary>
        /// Stays null until SourceObject is set; RefreshInstances and SupportsSourceObject treat
        /// null as nothing to show.
        /// </summary>
        IDDInfoDescriptor sourceObject = null;
        IContainer components = null;

        /// <summary>
        /// Initialises a new instance of WorkflowInstanceView
        /// </summary>
        public WorkflowInstanceView()
        {
            // Designer setup must run first because CustomInitializeComponent uses the controls it
            // creates.
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Gets or sets source object
        /// </summary>
        /// <remarks>
        /// This can be either an entity object instance, or a template file to be used as default
        /// </remarks>
        public IDDInfoDescriptor SourceObject
        {
            get
            {
                return sourceObject;
            }
            set
            {
                // A null assignment is ignored and the previous source object stays.
                if (value == null) return;

                sourceObject = value;
                // Builds the filter check boxes, but only the first time a source object is set.
                SetViewOptions(sourceObject);

                // Restricts the task list to the logged-on user's tasks.
                taskListViewControl.CurrentUsers = new List<CMS.Business.User.IUserInfo>(new CMS.Business.User.IUserInfo[] { Authentication.Instance.LoggedOnUser });

                workflowInstanceControl.Name = sourceObject.Name;
                // Text is used as a format pattern with {0} replaced by the source name. Once the
                // placeholder has been filled, later sets leave Text unchanged.
                this.Text = String.Format(this.Text, sourceObject.Name);

                // Start time for the debug timing of the fetch below.
                DateTime start = DateTime.Now;
                List<WorkflowInstanceInfo> wInfos = GetWorkflowsForSourceObject(sourceObject);
                CMSLogger.Logger.Debug(new TimeSpan(DateTime.Now.Ticks - start.Ticks).ToString() + String.Format(" to get {0} WORKFLOWS", wInfos.Count));

                start = DateTime.Now;
                // Loads each instance together with its descendants, then selects the first node.
                LoadWorkflows(wInfos);
                workflowInstanceControl.SelectFirstNode();
                CMSLogger.Logger.Debug(new TimeSpan(DateTime.Now.Ticks - start.Ticks).ToString() + String.Format(" to load {0} WORKFLOWS", wInfos.Count));
            }
        }

        public WorkflowInstanceInfo Instance
        {
            get { return workflowInstanceControl.SelectedInstance; }
            set { workflowInstanceControl.SelectedInstance = value; }
        }

        public void HideTreeView()
        {
            workflowInstanceControl.InnerTreeListView.Visible = false;
        }

        public void ShowTreeView()
        {
            workflowInstanceControl.InnerTreeListView.Visible = true;
        }

        /// <summary>
        /// Initialise custom elements
        /// </summary>
        void CustomInitializeComponent()
        {
            workflow = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;

            propertiesListView.Initialise();

            taskListViewControl.AllowNew = false;
            taskListViewControl.CheckBoxes = true;

            taskListViewControl.LoadPreferences("workflow_task_list_view");
            workflowInstanceAuditLog.InnerListView.LoadPreferences("workflow_audit_view");

            workflowInstanceControl.LoadPreferences("workflow_instance_view");

            northPanel.LoadPreferences("workflow_instance_np");
            southPanel.LoadPreferences("workflow_instance_sp");
            southWestPanel.LoadPreferences("workflow_instance_swp");
            southEastPanel.LoadPreferences("workflow_instance_sep");
            southEastNorthPanel.LoadPreferences("workflow_instance_senp");
            southEastSouthPanel.LoadPreferences("workflow_instance_sesp");
            southWestNorthPanel.LoadPreferences("workflow_instance_swnp");

            workflowInstanceControl.SelectedInstanceChanged += new WorkflowInstanceDrilldownControl.WorkflowInstanceEvent(OnWorkflowInstanceChanged);
            workflowInstanceControl.RefreshInvoked += new EventHandler(OnRefreshInvoked);
            taskListViewControl.TaskChecked += new TaskCancelEventHandler(OnTaskChecked);

            // intialise event sinks last
            WorkflowInstanceEventSink sink = new WorkflowInstanceEventSink(this, workflow, System.Threading.SynchronizationContext.Current);
            workflowCookie = BusinessAdapter.Instance.Notification.Register(
                sink, NotificationClass.WORKFLOW.ToString(), NotificationType.None);
            taskCookie = BusinessAdapter.Instance.Notification.Register(
                sink, NotificationClass.REMINDER.ToString(), NotificationType.None);
        }

        /// <summary>
        /// Refresh all instances
        /// </summary>
        public void RefreshInstances()
        {
            if (SourceObject == null) return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Remembered because LoadWorkflows rebuilds the tree and the selection must be
                // restored afterwards.
                WorkflowInstanceInfo selInstance = workflowInstanceControl.SelectedInstance;

                // Clears the detail panes so nothing from the old selection remains if it cannot
                // be restored.
                taskListViewControl.Clear();
                workflowInstanceAuditLog.InnerListView.Items.Clear();
                propertiesListView.Items.Clear();

                List<WorkflowInstanceInfo> wInfos = GetWorkflowsForSourceObject(sourceObject);
                LoadWorkflows(wInfos);
                if (selInstance != null)
                {
                    // Re-fetched by id to get its current state; if it no longer exists, nothing
                    // is reselected and the panes stay empty.
                    selInstance = workflow.GetInstance(selInstance.InstanceId);
                    if (selInstance != null)
                    {
                        workflowInstanceControl.SelectedInstance = selInstance;
                    }
                }
            }
            finally
            {
                // Runs even if loading throws, so the wait cursor never sticks.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Refresh workflow instance
        /// </summary>
        /// <param name="wiInfo">instance to refresh</param>
        public void RefreshInstance(WorkflowInstanceInfo wiInfo)
        {
            // Start ticks for the debug timing logged at the end.
            long start = DateTime.Now.Ticks;

            WorkflowInstanceInfo selInstance = workflowInstanceControl.SelectedInstance;
            // When Update returns true, the children of wiInfo are loaded through the recursive
            // LoadWorkflows.
            if (workflowInstanceControl.Update(wiInfo, true))
            {
                // failure to update, try to see if this is a new parent
                LoadWorkflows(workflow.GetChildInstances(wiInfo.InstanceId));
            }

            // The detail panes are rebuilt only when the refreshed instance is the selected one;
            // otherwise only its tree node changes.
            if (selInstance != null && selInstance.InstanceId == wiInfo.InstanceId)
            {
                // if it is, update everything else
                propertiesListView.DisplayProperties = wiInfo.DisplayProperties;

                // Task list is cleared and refilled from the instance's reminders, so deleted
                // tasks disappear.
                taskListViewControl.Clear();
                List<ReminderInfo> reminderInfos = workflow.GetReminders(wiInfo.InstanceId);
                foreach (ReminderInfo rInfo in reminderInfos)
                {
                    taskListViewControl.Add(rInfo);
                }

                // The instance is set before its tracking records are assigned to the audit log.
                workflowInstanceAuditLog.Instance = wiInfo;
                workflowInstanceAuditLog.Records = workflow.GetTrackingRecords(wiInfo.InstanceId);
            }

            // The IsDebugEnabled guard avoids building the message when debug logging is off.
            if (CMSLogger.Logger.IsDebugEnabled) CMSLogger.Logger.Debug("Refresh of workflow instance took - " + TimeSpan.FromTicks(DateTime.Now.Ticks - start).ToString());
        }

        /// <summary>
        /// Adds a new instance
        /// </summary>
        /// <param name="wiInfo">Instance to add</param>
        public void AddInstance(WorkflowInstanceInfo wiInfo)
        {
            // Ignores instances that are not attached to this view's source object or to its
            // related cases and documents.
            if (!SupportsSourceObject(wiInfo.SourceObject)) return;

            workflowInstanceControl.Add(wiInfo);
        }

        /// <summary>
        /// Removes an instance
        /// </summary>
        /// <param name="wiInfo">Instance to remove</param>
        public void RemoveInstance(WorkflowInstanceInfo wiInfo)
        {
            if (!SupportsSourceObject(wiInfo.SourceObject)) return;

            // Captured before removal so the check below can tell whether the removed node was
            // selected.
            WorkflowInstanceInfo selInstance = workflowInstanceControl.SelectedInstance;
            workflowInstanceControl.Remove(wiInfo);

            if (selInstance != null && selInstance.InstanceId == wiInfo.InstanceId)
            {
                // clear if we were selected
                taskListViewControl.Clear();
                workflowInstanceAuditLog.InnerListView.Items.Clear();
                propertiesListView.Items.Clear();
            }
        }

        /// <summary>
        /// Load a single workflow
        /// </summary>
        /// <param name="wiInfo"></param>
        void LoadWorkflows(WorkflowInstanceInfo wiInfo)
        {
            // Wraps a single instance so it goes through the list overload.
            List<WorkflowInstanceInfo> wInfos = new List<WorkflowInstanceInfo>();
            wInfos.Add(wiInfo);
            LoadWorkflows(wInfos);
        }

        /// <summary>
        /// Load a collection of worklfows
        /// </summary>
        /// <param name="wids"></param>
        void LoadWorkflows(List<WorkflowInstanceInfo> wids)
        {
            // attempt to speed this up by adding parents first and their children
            wids.Sort(new WorkflowInstanceDrilldownControl.ParentsFirstComparer());

            // Depth first: each instance is added, then its children are fetched, sorted and
            // loaded. For parent P with child C and grandchild G, the order is Add P,
            // GetChildInstances(P) giving [C], Add C, GetChildInstances(C) giving [G], Add G. The
            // Sort above reorders the caller's list in place.
            foreach (WorkflowInstanceInfo wiInfo in wids)
            {
                workflowInstanceControl.Add(wiInfo);
                LoadWorkflows(workflow.GetChildInstances(wiInfo.InstanceId));
            }
        }

        /// <summary>
        /// Both parameters are passed by ref. When the request manager reports failure, cancel
        /// becomes true and the check is cancelled; HandleTask may also replace taskInfo.
        /// </summary>
        void OnTaskChecked(ref ReminderInfo taskInfo, ref bool cancel)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                cancel = !TaskRequestManager.Instance.HandleTask(ref taskInfo);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Refresh event handler
        /// </summary>
        void OnRefreshInvoked(object sender, EventArgs e)
        {
            // Detached while refreshing so refresh events raised during the reload are not handled
            // again, then reattached below.
            workflowInstanceControl.RefreshInvoked -= new EventHandler(OnRefreshInvoked);

            WorkflowInstanceInfo wiInfo = workflowInstanceControl.SelectedInstance;
            if (wiInfo != null)
            {
                // need to reload workflow info to pick up case changes
                RefreshInstance(workflow.GetInstance(wiInfo.InstanceId));
            }
            workflowInstanceControl.RefreshInvoked += new EventHandler(OnRefreshInvoked);
        }

        public void OnKeyDown(object sender, KeyEventArgs e)
        {
            // F5 without Ctrl refreshes every instance; Ctrl+F5 is ignored here.
            if (!e.Control && e.KeyCode == Keys.F5)
            {
                RefreshInstances();
            }
        }

        void OnWorkflowInstanceChanged(object sender, WorkflowInstanceInfo wiInfo)
        {
            // The event carries the selected instance, which is reloaded by id so the panes show
            // current data.
            wiInfo = workflow.GetInstance(wiInfo.InstanceId);
            RefreshInstance(wiInfo);
        }

        /// <summary>
        /// Handler for the filter check boxes built by SetViewOptions. It identifies the box by its
        /// caption text, which must match the strings from GetSourceObjectTypes.
        /// </summary>
        void OnFilterChanged(object sender, EventArgs e)
        {
            CMSPreferenceCheckBox cb = sender as CMSPreferenceCheckBox;
            if (cb == null) return;

            // Saved because changing a Show* flag can change the tree's contents and selection.
            WorkflowInstanceInfo selInstance = workflowInstanceControl.SelectedInstance;

            if (cb.Text == "Documents")
            {
                workflowInstanceControl.ShowDocuments = cb.Checked;
            }
            else if (cb.Text == DomainManager.Instance.CasePlural)
            {
                workflowInstanceControl.ShowCases = cb.Checked;
            }
            else if (cb.Text == Local.Instance.GetText(200074) + "s")
            {
                workflowInstanceControl.ShowClients = cb.Checked;
            }
            else if (cb.Text == "Show Closed")
            {
                workflowInstanceControl.ShowClosed = cb.Checked;
            }

            if (selInstance != null)
            {
                // retain what was already selected
                workflowInstanceControl.SelectedInstance = selInstance;
            }
        }

        /// <summary>
        /// On load event override, register for keydown events
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // After the base load, every nested control gets the F5 handler so refresh works
            // wherever focus is; Dispose removes it again.
            base.OnLoad(e);
            RegisterForKeyDown(this.Controls);
        }

        /// <summary>
        /// Set the view options after source object has been set
        /// </summary>
        void SetViewOptions(IDDInfoDescriptor value)
        {
            // do this only once
            if (viewGroup.Controls.Count != 0) return;

            // if template, view only specific nodes
            List<string> optionStrings = GetSourceObjectTypes(value);

            // Boxes start 12 px down and are spaced 19 px apart. With three options, the tops are
            // 12, 31 and 50, optionTop ends at 69, and the parent panel becomes 81 px high.
            int optionTop = 12;
            int optionTabIndex = 0;
            foreach (string caption in optionStrings)
            {
                CMSPreferenceCheckBox checkBox = new CMSPreferenceCheckBox(true);
                checkBox.Name = caption;
                checkBox.Text = caption;
                checkBox.TabIndex = optionTabIndex++;
                checkBox.Location = new Point(8, optionTop);
                checkBox.Width = viewGroup.Width - 9;
                optionTop += 19;

                // The handler is attached before LoadPreferences, so any change to Checked made
                // while loading would reach the drilldown filter.
                checkBox.CheckedChanged += new EventHandler(OnFilterChanged);
                // The preference key joins the runtime type name and the caption, so each kind of
                // source object keeps its own filter choices; Dispose saves under the same key.
                checkBox.LoadPreferences("workflow_instance_viewoptions_" + value.GetType().Name + caption);
                viewGroup.Controls.Add(checkBox);
            }

            // Resizes the panel that hosts the view group to fit the boxes just added.
            viewGroup.Parent.Height = optionTop + 12;
        }

        void RegisterForKeyDown(Control.ControlCollection controls)
        {
            foreach (Control con in controls)
            {
                con.KeyDown += new KeyEventHandler(OnKeyDown);
                // Leaf controls have no children to walk.
                if (con.Controls == null || con.Controls.Count == 0) continue;
                RegisterForKeyDown(con.Controls);
            }
        }

        void UnregisterForKeyDown(Control.ControlCollection controls)
        {
            foreach (Control con in controls)
            {
                // Mirror of RegisterForKeyDown; it removes the same handler from the same control
                // tree.
                con.KeyDown -= new KeyEventHandler(OnKeyDown);
                if (con.Controls == null || con.Controls.Count == 0) continue;
                UnregisterForKeyDown(con.Controls);
            }
        }

        /// <summary>
        /// The task list only holds reminders of the selected instance, so a matching task ID means
        /// that instance owns the task. Returns null when the task is not listed.
        /// </summary>
        public WorkflowInstanceInfo GetInstanceForTask(ReminderInfo taskInfo)
        {
            foreach (ReminderInfo info in taskListViewControl.Tasks)
            {
                if (info.ID == taskInfo.ID)
                {
                    return workflowInstanceControl.SelectedInstance;
                }
            }

            return null;
        }


        /// <summary>
        /// Get all workflow instances that could be associated with a source object
        /// </summary>
        private List<WorkflowInstanceInfo> GetWorkflowsForSourceObject(IDDInfoDescriptor sourceObject)
        {
            List<WorkflowInstanceInfo> wiInfos = new List<WorkflowInstanceInfo>();

            // Instances whose source ID matches. For a template, every match is kept; otherwise
            // the model IDs must also be equal, ignoring case.
            foreach (WorkflowInstanceInfo wiInfo in workflow.GetInstances(sourceObject.ID))
            {
                if (sourceObject is WorkflowInstanceForm.TemplateSourceObject || String.Compare(wiInfo.SourceObject.ModelId, sourceObject.ModelId, true) == 0)
                {
                    wiInfos.Add(wiInfo);
                }
            }

            // A client also collects instances attached to the client descriptor and to each of
            // its cases.
            if (sourceObject is IClientInfoDescriptor)
            {
                wiInfos.AddRange(workflow.GetInstances(sourceObject as IClientInfoDescriptor));
                List<ICaseInfoDescriptor> cInfos = BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID(this.sourceObject.ID);

                foreach (ICaseInfoDescriptor cInfo in cInfos)
                {
                    wiInfos.AddRange(workflow.GetInstances(cInfo));
                }
            }
            else if (sourceObject is CMS.Business.DataDriven.ICaseInfoDescriptor)
            {
                // A case also collects instances attached to the case descriptor.
                wiInfos.AddRange(workflow.GetInstances(sourceObject as CMS.Business.DataDriven.ICaseInfoDescriptor));
            }

            return wiInfos;
        }

        /// <summary>
        /// Test to see if the object is supported by the viewer
        /// </summary>
        protected bool SupportsSourceObject(IDDInfoDescriptor checkSourceObject)
        {
            // With no source object set, nothing is supported.
            if (sourceObject == null)
            {
                return false;
            }

            // A direct ID match is accepted without any back-end lookups.
            if (checkSourceObject.ID == sourceObject.ID)
            {
                return true;
            }

            // For a client, the client's documents, its cases and each case's documents are
            // checked in turn. Each check calls the back end, so the cost grows with the number of
            // cases.
            if (sourceObject is IClientInfoDescriptor)
            {
                List<IDocumentInfo> docs = BusinessAdapter.Instance.Document.GetDocuments(sourceObject as IClientInfoDescriptor);
                foreach (IDocumentInfo doc in docs)
                {
                    if (doc.ID == checkSourceObject.ID)
                    {
                        return true;
                    }
                }

                List<ICaseInfoDescriptor> casesInfos = BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID(sourceObject.ID);
                foreach (ICaseInfoDescriptor casesInfo in casesInfos)
                {
                    if (casesInfo.ID == checkSourceObject.ID)
                    {
                        return true;
                    }

                    List<IDocumentInfo> casesDocs = BusinessAdapter.Instance.Document.GetDocuments(casesInfo);
                    foreach (IDocumentInfo casesDoc in casesDocs)
                    {
                        if (casesDoc.ID == checkSourceObject.ID)
                        {
                            return true;
                        }
                    }
                }
            }
            else if (sourceObject is CMS.Business.DataDriven.ICaseInfoDescriptor)
            {
                // For a case, only the case's own documents are checked.
                List<IDocumentInfo> docs = BusinessAdapter.Instance.Document.GetDocuments(sourceObject as CMS.Business.DataDriven.ICaseInfoDescriptor);
                foreach (IDocumentInfo doc in docs)
                {
                    if (doc.ID == checkSourceObject.ID)
                    {
                        return true;
                    }
                }
            }

            // Other source objects, such as a document, match only their own ID.
            return false;
        }

        /// <summary>
        /// Gets the source object types allowed to be loaded as based on an instance
        /// </summary>
        protected List<string> GetSourceObjectTypes(IDDInfoDescriptor sourceObject)
        {
            // The order of these captions sets the order of the check boxes. For example, a case
            // yields three boxes: the case plural name, Documents and Show Closed.
            List<string> view = new List<string>();

            if (sourceObject is DocumentInfoDescriptor)
            {
                view.Add("Documents");
                view.Add("Show Closed");
            }
            else if (sourceObject is ICaseInfoDescriptor)
            {
                view.Add(DomainManager.Instance.CasePlural);
                view.Add("Documents");
                view.Add("Show Closed");
            }
            else if (sourceObject is IClientInfoDescriptor || sourceObject == null)
            {
                view.Add(String.Format("{0}", Local.Instance.GetText(200215)));
                view.Add(DomainManager.Instance.CasePlural);
                view.Add("Documents");
                view.Add("Show Closed");
            }
            else
            {
                // Any other source, such as a template, only gets the Show Closed option.
                view.Add("Show Closed");
            }

            return view;
        }

        /// <summary>
        /// Picks the image index by source type. Documents use the document image helper; anything
        /// else falls back to the ImportPrecedent image.
        /// </summary>
        protected int GetInstanceImage(IDDInfoDescriptor sourceObject)
        {
            if (sourceObject is IClientInfoDescriptor)
            {
                return CMSImageList.Instance.Client;
            }
            else if (sourceObject is ICaseInfoDescriptor)
            {
                return CMSImageList.Instance.Case;
            }
            else if (sourceObject is IDocumentInfoDescriptor)
            {
                return DocumentImageUtil.GetImageIndex(sourceObject as IDocumentInfoDescriptor);
            }
            else
            {
                return CMSImageList.Instance.ImportPrecedent;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Preferences are saved under the same keys that CustomInitializeComponent loaded them
            // from.
            taskListViewControl.SavePreferences("workflow_task_list_view");
            workflowInstanceAuditLog.InnerListView.SavePreferences("workflow_audit_view");

            workflowInstanceControl.SavePreferences("workflow_instance_view");

            northPanel.SavePreferences("workflow_instance_np");
            southPanel.SavePreferences("workflow_instance_sp");
            southWestPanel.SavePreferences("workflow_instance_swp");
            southEastPanel.SavePreferences("workflow_instance_sep");
            southEastNorthPanel.SavePreferences("workflow_instance_senp");
            southEastSouthPanel.SavePreferences("workflow_instance_sesp");
            southWestNorthPanel.SavePreferences("workflow_instance_swnp");

            // Filter boxes exist only after SourceObject was set, so sourceObject is non-null here
            // whenever there is a box to save. cb.Name equals the caption, giving the same key
            // SetViewOptions loaded.
            foreach (Control con in viewGroup.Controls)
            {
                CMSPreferenceCheckBox cb = con as CMSPreferenceCheckBox;
                if (cb == null) continue;
                cb.SavePreferences("workflow_instance_viewoptions_" + sourceObject.GetType().Name + cb.Name);
            }

            // Removes the F5 handlers added in OnLoad.
            UnregisterForKeyDown(this.Controls);

            // Unregistering both handles stops the sink from calling into the view after disposal.
            BusinessAdapter.Instance.Notification.Unregister(workflowCookie);
            BusinessAdapter.Instance.Notification.Unregister(taskCookie);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Receives WORKFLOW and REMINDER notifications for one view. The base class gets the
        /// synchronization context captured when the view was built, and each change is then run on
        /// the view's thread through Invoke.
        /// </summary>
        internal class WorkflowInstanceEventSink : UiEventSink
        {
            WorkflowInstanceView view = null;
            WorkflowFeatureSession workflow = null;

            public WorkflowInstanceEventSink(WorkflowInstanceView view, WorkflowFeatureSession workflow, System.Threading.SynchronizationContext context) : base(context)
            {
                this.view = view;
                this.workflow = workflow;
            }

            public override void OnUiEvent(ObjectEventArgs e)
            {
                // Routes by notification class; other classes are ignored.
                if (NotificationHelper.IsEqual(e.EventClass, NotificationClass.REMINDER))
                {
                    OnTaskEvent(e);
                }
                else if (NotificationHelper.IsEqual(e.EventClass, NotificationClass.WORKFLOW))
                {
                    OnWorkflowEvent(e);
                }
            }

            /// <summary>
            /// Routes a reminder notification by event type to the matching thread-safe method.
            /// </summary>
            private void OnTaskEvent(ObjectEventArgs e)
            {
                if (e.EventType == NotificationType.CREATE)
                {
                    // Invoke runs the delegate synchronously on the control's thread and passes
                    // the event object as the single argument.
                    view.Invoke(new ThreadSafeMethod(ThreadSafeAddTask), new object[] { e.EventObject });
                }

                if (e.EventType == NotificationType.DELETE)
                {
                    view.Invoke(new ThreadSafeMethod(ThreadSafeDeleteTask), new object[] { e.EventObject });
                }
                else if (e.EventType == NotificationType.UPDATE)
                {
                    view.Invoke(new ThreadSafeMethod(ThreadSafeUpdateTask), new object[] { e.EventObject });
                }
            }

            /// <summary>
            /// Resolves reminder, then request, then workflow instance, then refreshes. Any missing
            /// link stops the chain.
            /// </summary>
            protected void ThreadSafeAddTask(object obj)
            {
                ReminderInfo taskInfo = obj as ReminderInfo;
                if (obj == null) return;

                // currently only supports requests
                if (taskInfo.RequestId == -1) return;

                IActivityRequestInfo reqInfo = workflow.GetRequest(taskInfo.RequestId);
                if (reqInfo == null) return;

                WorkflowInstanceInfo wiInfo = workflow.GetInstance(reqInfo.WorkflowInstanceId);
                if (wiInfo == null) return;

                view.RefreshInstance(wiInfo);
            }

            /// <summary>
            /// The instance is found through the view's own task list, so a deleted task matters
            /// only if it is currently displayed. That instance is then reloaded by id.
            /// </summary>
            protected void ThreadSafeDeleteTask(object obj)
            {
                ReminderInfo taskInfo = obj as ReminderInfo;
                if (obj == null) return;

                WorkflowInstanceInfo wiInfo = view.GetInstanceForTask(taskInfo);
                if (wiInfo == null) return;

                wiInfo = workflow.GetInstance(wiInfo.InstanceId);
                view.RefreshInstance(wiInfo);
            }

            /// <summary>
            /// Without a request, the instance comes from the view's task list; with one, it comes
            /// from the request's instance id.
            /// </summary>
            protected void ThreadSafeUpdateTask(object obj)
            {
                ReminderInfo taskInfo = obj as ReminderInfo;
                if (obj == null) return;

                WorkflowInstanceInfo wiInfo = null;
                if (taskInfo.RequestId == -1)
                {
                    wiInfo = view.GetInstanceForTask(taskInfo);
                }
                else
                {
                    IActivityRequestInfo reqInfo = workflow.GetRequest(taskInfo.RequestId);
                    if (reqInfo == null) return;

                    wiInfo = workflow.GetInstance(reqInfo.WorkflowInstanceId);
                }

                // only if in the view of course, otherwise ignore 
                if (wiInfo == null) return;
                view.RefreshInstance(wiInfo);
            }

            /// <summary>
            /// Same routing as OnTaskEvent for workflow instances.
            /// </summary>
            public void OnWorkflowEvent(ObjectEventArgs e)
            {
                if (e.EventType == NotificationType.CREATE)
                {
                    view.Invoke(new ThreadSafeMethod(ThreadSafeAddWorkflow), new object[] { e.EventObject });
                }
                else if (e.EventType == NotificationType.DELETE)
                {
                    view.Invoke(new ThreadSafeMethod(ThreadSafeDeleteWorkflow), new object[] { e.EventObject });
                }
                else if (e.EventType == NotificationType.UPDATE)
                {
                    view.Invoke(new ThreadSafeMethod(ThreadSafeUpdateWorkflow), new object[] { e.EventObject });
                }
            }

            protected void ThreadSafeAddWorkflow(object obj)
            {
                WorkflowInstanceInfo wiInfo = obj as WorkflowInstanceInfo;
                // Only instances whose source ID equals the view's own are added. Instances on a
                // client's cases or documents are not added here.
                if (wiInfo == null || wiInfo.SourceObject.ID != view.SourceObject.ID) return;

                List<WorkflowInstanceInfo> wids = new List<WorkflowInstanceInfo>();
                wids.Add(wiInfo);
                // Goes through LoadWorkflows so the new instance's children are loaded too.
                view.LoadWorkflows(wids);
            }

            protected void ThreadSafeDeleteWorkflow(object obj)
            {
                WorkflowInstanceInfo wiInfo = obj as WorkflowInstanceInfo;
                if (wiInfo == null) return;
                // RemoveInstance applies the source object check and clears the panes if the
                // instance was selected.
                view.RemoveInstance(wiInfo);
            }

            protected void ThreadSafeUpdateWorkflow(object obj)
            {
                WorkflowInstanceInfo wiInfo = obj as WorkflowInstanceInfo;
                if (wiInfo == null) return;
                // The tree updates its node; the panes change only if the instance is selected.
                view.RefreshInstance(wiInfo);
            }

            /// <summary>
            /// Single-argument signature used for every Invoke call in this sink.
            /// </summary>
            private delegate void ThreadSafeMethod(object obj);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            CMS.Ui.Forms.CustomItemSorter customItemSorter2 = new CMS.Ui.Forms.CustomItemSorter();
            this.northPanel = new CMSPreferencePanel();
            this.workflowInstanceControl = new WorkflowInstanceDrilldownControl();
            this.splitterNS = new Splitter();
            this.southPanel = new CMSPreferencePanel();
            this.southWestPanel = new CMSPreferencePanel();
            this.southWestNorthPanel = new CMSPreferencePanel();
            this.taskGroup = new System.Windows.Forms.GroupBox();
            this.taskListViewControl = new CMS.Ui.Diary.Beta.Features.TaskListViewControl();
            this.splitterSSE = new Splitter();
            this.southEastPanel = new CMSPreferencePanel();
            this.southEastNorthPanel = new CMSPreferencePanel();
            this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
            this.splitterSSES = new Splitter();
            this.southEastSouthPanel = new CMSPreferencePanel();
            this.viewGroup = new System.Windows.Forms.GroupBox();
            this.splitterLogTask = new Splitter();
            this.auditLogGroup = new System.Windows.Forms.GroupBox();
            this.workflowInstanceAuditLog = new WorkflowInstanceAuditLogControl();
            this.northPanel.SuspendLayout();
            this.southPanel.SuspendLayout();
            this.southWestPanel.SuspendLayout();
            this.southWestNorthPanel.SuspendLayout();
            this.taskGroup.SuspendLayout();
            this.southEastPanel.SuspendLayout();
            this.southEastNorthPanel.SuspendLayout();
            this.southEastSouthPanel.SuspendLayout();
            this.auditLogGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // northPanel
            // 
            this.northPanel.Controls.Add(this.workflowInstanceControl);
            this.northPanel.Dock = DockStyle.Top;
            this.northPanel.Location = new System.Drawing.Point(0, 0);
            this.northPanel.Name = "northPanel";
            this.northPanel.Size = new System.Drawing.Size(774, 171);
            this.northPanel.TabIndex = 0;
            // 
            // workflowInstanceControl
            // 
            this.workflowInstanceControl.Dock = DockStyle.Fill;
            this.workflowInstanceControl.Location = new Point(0, 0);
            this.workflowInstanceControl.Name = "workflowInstanceControl";
            this.workflowInstanceControl.ShowCases = true;
            this.workflowInstanceControl.ShowClients = true;
            this.workflowInstanceControl.ShowClosed = true;
            this.workflowInstanceControl.ShowDocuments = true;
            this.workflowInstanceControl.Size = new System.Drawing.Size(774, 171);
            this.workflowInstanceControl.TabIndex = 0;
            // 
            // splitterNS
            // 
            this.splitterNS.Dock = DockStyle.Top;
            this.splitterNS.Location = new System.Drawing.Point(0, 171);
            this.splitterNS.Name = "splitterNS";
            this.splitterNS.Size = new System.Drawing.Size(774, 1);
            this.splitterNS.TabIndex = 1;
            this.splitterNS.TabStop = false;
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.southWestPanel);
            this.southPanel.Controls.Add(this.splitterSSE);
            this.southPanel.Controls.Add(this.southEastPanel);
            this.southPanel.Dock = DockStyle.Fill;
            this.southPanel.Location = new System.Drawing.Point(0, 172);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(774, 327);
            this.southPanel.TabIndex = 2;
            // 
            // southWestPanel
            // 
            this.southWestPanel.Controls.Add(this.auditLogGroup);
            this.southWestPanel.Controls.Add(this.splitterLogTask);
            this.southWestPanel.Controls.Add(this.southWestNorthPanel);
            this.southWestPanel.Dock = DockStyle.Fill;
            this.southWestPanel.Location = new System.Drawing.Point(0, 0);
            this.southWestPanel.Name = "southWestPanel";
            this.southWestPanel.Size = new System.Drawing.Size(563, 327);
            this.southWestPanel.TabIndex = 2;
            // 
            // southWestNorthPanel
            // 
            this.southWestNorthPanel.Controls.Add(this.taskGroup);
            this.southWestNorthPanel.Dock = DockStyle.Top;
            this.southWestNorthPanel.Location = new System.Drawing.Point(0, 0);
            this.southWestNorthPanel.Name = "southWestNorthPanel";
            this.southWestNorthPanel.Size = new System.Drawing.Size(563, 121);
            this.southWestNorthPanel.TabIndex = 0;
            // 
            // taskGroup
            // 
            this.taskGroup.Controls.Add(this.taskListViewControl);
            this.taskGroup.Dock = DockStyle.Fill;
            this.taskGroup.Location = new System.Drawing.Point(0, 0);
            this.taskGroup.Name = "taskGroup";
            this.taskGroup.Size = new System.Drawing.Size(563, 121);
            this.taskGroup.TabIndex = 0;
            this.taskGroup.TabStop = false;
            this.taskGroup.Text = "Scheduled Tasks";
            // 
            // taskListViewControl
            // 
            this.taskListViewControl.CurrentEndDate = new System.DateTime(2008, 9, 25, 13, 9, 17, 110);
            this.taskListViewControl.CurrentStartDate = new System.DateTime(2008, 9, 25, 13, 9, 17, 110);
            this.taskListViewControl.CurrentStatus = CMS.Ui.Diary.Beta.Features.TaskStatus.AllActive;
            this.taskListViewControl.CurrentUsers = new List<CMS.Business.User.IUserInfo>();
            this.taskListViewControl.CurrentView = CMS.Ui.Diary.Beta.Features.TaskViews.AllTime;
            this.taskListViewControl.CurrentViewInfo = null;
            this.taskListViewControl.Dock = DockStyle.Fill;
            this.taskListViewControl.Location = new System.Drawing.Point(3, 16);
            this.taskListViewControl.Name = "taskListViewControl1";
            this.taskListViewControl.SelectedTask = null;
            this.taskListViewControl.Size = new System.Drawing.Size(557, 102);
            this.taskListViewControl.TabIndex = 1;
            // 
            // splitterSSE
            // 
            this.splitterSSE.Dock = DockStyle.Right;
            this.splitterSSE.Location = new System.Drawing.Point(563, 0);
            this.splitterSSE.Name = "splitterSSE";
            this.splitterSSE.Size = new System.Drawing.Size(3, 327);
            this.splitterSSE.TabIndex = 1;
            this.splitterSSE.TabStop = false;
            // 
            // southEastPanel
            // 
            this.southEastPanel.Controls.Add(this.southEastNorthPanel);
            this.southEastPanel.Controls.Add(this.splitterSSES);
            this.southEastPanel.Controls.Add(this.southEastSouthPanel);
            this.southEastPanel.Dock = DockStyle.Right;
            this.southEastPanel.Location = new System.Drawing.Point(566, 0);
            this.southEastPanel.Name = "southEastPanel";
            this.southEastPanel.Size = new System.Drawing.Size(208, 327);
            this.southEastPanel.TabIndex = 0;
            // 
            // southEastNorthPanel
            // 
            this.southEastNorthPanel.Controls.Add(this.propertiesListView);
            this.southEastNorthPanel.Dock = DockStyle.Fill;
            this.southEastNorthPanel.Location = new System.Drawing.Point(0, 0);
            this.southEastNorthPanel.Name = "southEastNorthPanel";
            this.southEastNorthPanel.Size = new System.Drawing.Size(208, 183);
            this.southEastNorthPanel.TabIndex = 2;
            // 
            // propertiesListView
            // 
            customItemSorter2.Column = 0;
            customItemSorter2.Order = System.Windows.Forms.SortOrder.None;
            this.propertiesListView.CustomListItemComparer = customItemSorter2;
            this.propertiesListView.Dock = DockStyle.Fill;
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.HideSelection = false;
            this.propertiesListView.Location = new System.Drawing.Point(0, 0);
            this.propertiesListView.MenuCommandsDisplayed = false;
            this.propertiesListView.MultiSelect = false;
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.PaintSortedColumnBackground = false;
            this.propertiesListView.Preferences = null;
            this.propertiesListView.Size = new System.Drawing.Size(208, 183);
            this.propertiesListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.propertiesListView.SortingEnabled = true;
            this.propertiesListView.SortOrder = System.Windows.Forms.SortOrder.None;
            this.propertiesListView.TabIndex = 0;
            this.propertiesListView.UseColumnMenuCommands = false;
            this.propertiesListView.UseCompatibleStateImageBehavior = false;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            // 
            // splitterSSES
            // 
            this.splitterSSES.Dock = DockStyle.Bottom;
            this.splitterSSES.Location = new System.Drawing.Point(0, 183);
            this.splitterSSES.Name = "splitterSSES";
            this.splitterSSES.Size = new System.Drawing.Size(208, 1);
            this.splitterSSES.TabIndex = 1;
            this.splitterSSES.TabStop = false;
            // 
            // southEastSouthPanel
            // 
            this.southEastSouthPanel.Controls.Add(this.viewGroup);
            this.southEastSouthPanel.Dock = DockStyle.Bottom;
            this.southEastSouthPanel.Location = new System.Drawing.Point(0, 184);
            this.southEastSouthPanel.Name = "southEastSouthPanel";
            this.southEastSouthPanel.Size = new System.Drawing.Size(208, 143);
            this.southEastSouthPanel.TabIndex = 0;
            // 
            // viewGroup
            // 
            this.viewGroup.Dock = DockStyle.Fill;
            this.viewGroup.Location = new System.Drawing.Point(0, 0);
            this.viewGroup.Name = "viewGroup";
            this.viewGroup.Size = new System.Drawing.Size(208, 143);
            this.viewGroup.TabIndex = 0;
            this.viewGroup.TabStop = false;
            this.viewGroup.Text = "Views";
            // 
            // splitterLogTask
            // 
            this.splitterLogTask.Dock = DockStyle.Top;
            this.splitterLogTask.Location = new System.Drawing.Point(0, 121);
            this.splitterLogTask.Name = "splitterLogTask";
            this.splitterLogTask.Size = new System.Drawing.Size(563, 3);
            this.splitterLogTask.TabIndex = 1;
            this.splitterLogTask.TabStop = false;
            // 
            // auditLogGroup
            // 
            this.auditLogGroup.Controls.Add(this.workflowInstanceAuditLog);
            this.auditLogGroup.Dock = DockStyle.Fill;
            this.auditLogGroup.Location = new System.Drawing.Point(0, 124);
            this.auditLogGroup.Name = "auditLogGroup";
            this.auditLogGroup.Size = new System.Drawing.Size(563, 203);
            this.auditLogGroup.TabIndex = 2;
            this.auditLogGroup.TabStop = false;
            this.auditLogGroup.Text = "Audit Log";
            // 
            // workflowInstanceAuditLog
            // 
            this.workflowInstanceAuditLog.Dock = DockStyle.Fill;
            this.workflowInstanceAuditLog.Location = new System.Drawing.Point(3, 16);
            this.workflowInstanceAuditLog.Name = "workflowInstanceAuditLog";
            this.workflowInstanceAuditLog.ShowActivityRecords = false;
            this.workflowInstanceAuditLog.Size = new System.Drawing.Size(557, 184);
            this.workflowInstanceAuditLog.TabIndex = 2;
            // 
            // WorkflowInstanceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.southPanel);
            this.Controls.Add(this.splitterNS);
            this.Controls.Add(this.northPanel);
            this.Name = "WorkflowInstanceView";
            this.Size = new System.Drawing.Size(774, 499);
            this.northPanel.ResumeLayout(false);
            this.southPanel.ResumeLayout(false);
            this.southWestPanel.ResumeLayout(false);
            this.southWestNorthPanel.ResumeLayout(false);
            this.taskGroup.ResumeLayout(false);
            this.southEastPanel.ResumeLayout(false);
            this.southEastNorthPanel.ResumeLayout(false);
            this.southEastSouthPanel.ResumeLayout(false);
            this.auditLogGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
