/*
 * Hosts the diary's task list: it loads reminders into the task control, either for the selected
 * users and calendar range or for one client or case, and shows the details of the selected task
 * below the list. The outlook bar calls Initialize, OnUserChanged and OnDateChanged, and the view
 * property setters also trigger loads. Those loads go to LoadForCurrentViewAndStatus or
 * LoadForClientCaseViewAndStatus, which query the reminder session and fill the task control; text
 * in the search box diverts to OnTaskSearch instead. Selecting a task fills the properties list
 * and the message box; message edits are saved after a one-second pause or when the box loses
 * focus, and checking a task off runs hooks, a request manager or a confirmed update to handled.
 * No date-based load happens until Initialize sets the initialised flag, and layout preferences
 * are read in OnLoad and written on hide and on dispose.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

using CMS.Ui.Forms;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Notification;

using CMS.Business.Domain;
using CMS.Business.Reminder;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.User;

using CMS.Util;
using CMS.Ui.Util;

using ReminderStatus = CMS.Business.Reminder.ReminderStatus;
#endregion

namespace CMS.Ui.Diary.Beta.Features
{
    public partial class TaskFeatureFormPanel : OutlookBarFormPanel
    {
        #region Variables

        /// <summary>
        /// Preference keys shared by OnLoad, which reads them, and by OnVisibleChanged and Dispose,
        /// which write them. Each control's layout is stored under its own key, so if a key is
        /// renamed, preferences saved under the old key are no longer read.
        /// </summary>
        private static string P_TASK_PROPERTIES_LIST = "taskPropertiesList";
        private static string P_TASK_DETAILS_PANEL = "taskDetailsPanel";
        private static string P_TASK_ATTACHMENT_PANEL = "taskAttachmentPanel";
        private static string P_TASK_MESSAGE_PANEL = "taskMessagePanel";
        private static string P_TASK_SUMMARY_LIST = "taskListView";

        /// <summary>
        /// Cache key for SetBoldedDatesForCurrentView: the user ID and UTC month start whose task
        /// dates were last fetched. When both match the current calendar month and user, the bold
        /// dates are not queried again.
        /// </summary>
        private int boldDateUserId;
        private DateTime boldDateMonthStart;

        #endregion

        #region Set Info Handlers

        /// <summary>
        /// Overrides the DefaultInfo and sets the CurrentViewInfo
        /// </summary>
        public override IDDInfoDescriptor DefaultInfo
        {
            get
            {
                return defaultInfoDes;
            }
            set
            {
                // The CurrentViewInfo setter runs first with the same value, storing it as the
                // current info and updating the task control. The value is then kept as the
                // default, and from then on it wins in the CurrentViewInfo getter and in
                // LoadForCurrentViewAndStatus.
                defaultInfoDes = CurrentViewInfo = value;
            }
        }

        private IDDInfoDescriptor defaultInfoDes = null;

        /// <summary>
        /// Sets the current information used for the diary view and passes that information onto the OutlookBarTaskControl
        /// </summary>
        public IDDInfoDescriptor CurrentViewInfo
        {
            get
            {
                // the default info takes priority over the current info
                return defaultInfoDes != null ? defaultInfoDes : currentViewInfo;
            }
            set
            {
                currentViewInfo = value;
                // Pushes the getter's result rather than the raw value, so while a default is set
                // the task control keeps receiving the default descriptor.
                taskControl.CurrentViewInfo = CurrentViewInfo;
            }
        }

        private IDDInfoDescriptor currentViewInfo = null;

        #endregion

        #region Load Handlers

        /// <summary>
        /// Flag to track if the data is already initialized
        /// </summary>
        private bool initialised = false;

        #endregion

        #region Task Type Packets

        /// <summary>
        /// Changing the view reloads the list immediately. Client and case views need a descriptor:
        /// DefaultInfo is used when it is set, otherwise the user picks one in a selection dialog.
        /// All other views go through LoadForCurrentViewAndStatus, which honours the search box,
        /// unsaved changes and the initialised flag.
        /// </summary>
        public TaskViews CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Assigning the same view again does nothing, so neither a reload nor a dialog
                // happens.
                if (currentView == value)
                {
                    return;
                }

                currentView = value;
                if (currentView == TaskViews.ByCase)
                {
                    // check if there is something specified
                    IDDInfoDescriptor clientCaseInfo = DefaultInfo;
                    if (clientCaseInfo == null)
                    {
                        // Case view: the dialog is set to show cases only. The chosen descriptor
                        // becomes CurrentViewInfo, so later reloads through OnTaskReload reuse it.
                        using (var dlg = new DiaryAttachmentSelectionForm())
                        {
                            dlg.StartPosition = FormStartPosition.CenterParent;
                            dlg.ClientsOnly = false;
                            dlg.CasesOnly = true;
                            dlg.InitializeData();
                            if (dlg.ShowDialog() == DialogResult.Cancel)
                            {
                                // On cancel the field falls back to ByDay and the setter returns
                                // without loading, so the list keeps what it held before and the
                                // task control's own view is not changed here.
                                currentView = TaskViews.ByDay;
                                return;
                            }

                            CurrentViewInfo = clientCaseInfo = dlg.InfoDescriptor;
                        }
                    }

                    // Goes straight to the client/case loader, which skips the search box, the
                    // unsaved-change prompt and the initialised check.
                    LoadForClientCaseViewAndStatus(clientCaseInfo);
                }
                else if (currentView == TaskViews.ByClient)
                {
                    // check if there is something specified
                    IDDInfoDescriptor clientCaseInfo = DefaultInfo;
                    if (clientCaseInfo == null)
                    {
                        using (var dlg = new DiaryAttachmentSelectionForm())
                        {
                            dlg.StartPosition = FormStartPosition.CenterParent;
                            // Client view: the dialog is limited to clients; CasesOnly is left at
                            // whatever the dialog already has.
                            dlg.ClientsOnly = true;
                            dlg.InitializeData();
                            if (dlg.ShowDialog() == DialogResult.Cancel)
                            {
                                currentView = TaskViews.ByDay;
                                return;
                            }

                            CurrentViewInfo = clientCaseInfo = dlg.InfoDescriptor;
                        }
                    }

                    LoadForClientCaseViewAndStatus(clientCaseInfo);
                }
                else
                {
                    LoadForCurrentViewAndStatus();
                }
            }
        }

        /// <summary>
        /// Starts at ByMonth. The task control's designer value of ByDay is overwritten on the
        /// first load, which copies this value into taskControl.CurrentView.
        /// </summary>
        private TaskViews currentView = TaskViews.ByMonth;

        public TaskStatus CurrentStatus
        {
            get
            {
                return currentStatus;
            }
            set
            {
                if (currentStatus == value)
                {
                    return;
                }

                // Only stores the status and reloads nothing. The new status takes effect at the
                // next load, for example through ReloadForCurrentViewAndStatus or a date or user
                // change.
                currentStatus = value;
            }
        }

        private TaskStatus currentStatus = TaskStatus.AllActive;

        #endregion

        #region Outlook Bar

        /// <summary>
        /// When true, hiding the panel skips the preference save in OnVisibleChanged; Dispose still
        /// saves them.
        /// </summary>
        public bool FromOutLookBarInitialised = false;

        /// <summary>
        /// Set by OnUserChanged to a name from the user list and passed to the reminder session as
        /// selectedGroupName on each date-based load; it is empty otherwise.
        /// </summary>
        public string selectedGroup = string.Empty;

        #endregion

        #region Message text

        /// <summary>
        /// Message edit state: originalText holds the body as last loaded or saved, and changedText
        /// holds the text being edited. A save happens only when the two differ.
        /// </summary>
        private string changedText = string.Empty;
        private string originalText = string.Empty;
        /// <summary>
        /// Debounce timer for message edits. This instance is replaced in
        /// CustomInitializeComponent, where its interval and Tick handler are set.
        /// </summary>
        private Timer timer = new Timer();

        #endregion

        #region Constructors

        public TaskFeatureFormPanel()
        {
            // The designer controls must exist before CustomInitializeComponent attaches handlers
            // to them.
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Wires the handlers the designer does not: the task control's key, add and reload events,
        /// the message box's text and focus events, and a one-second timer whose tick saves the
        /// message.
        /// </summary>
        private void CustomInitializeComponent()
        {
            taskControl.TaskKeyDown += OnTasksKeyDown;
            taskControl.TaskAdded += OnTaskAdded;
            taskControl.ReloadTasks += OnTaskReload;

            messageText.TextChanged += OnTextChanged;
            messageText.LostFocus += OnTextLostFocus;
            messageText.GotFocus += OnTextGotFocus;

            timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += OnTimerElapsed;
        }

        #endregion

        #region Message Text Handlers

        /// <summary>
        /// Takes a snapshot on entering the box; the box is read-only when no task is selected, so
        /// there is nothing to edit.
        /// </summary>
        private void OnTextGotFocus(object sender, EventArgs e)
        {
            if (messageText.ReadOnly)
            {
                return;
            }

            changedText = messageText.Text;
        }

        private void OnTextLostFocus(object sender, EventArgs e)
        {
            if (messageText.ReadOnly)
            {
                return;
            }

            // Leaving the box saves at once instead of waiting for the timer. OnTimerElapsed stops
            // any pending tick, so the same edit is not saved twice.
            OnTimerElapsed(this, EventArgs.Empty);
        }

        private void OnTimerElapsed(object sender, EventArgs e)
        {
            if (messageText.ReadOnly)
            {
                return;
            }

            try
            {
                // timer elapsed
                if (timer != null)
                {
                    // Stopping here makes each pause in typing produce a single save; the next
                    // keystroke restarts the timer.
                    timer.Stop();
                }

                // Example: the body loaded as "Call back" and the user types "Call back Monday".
                // The strings differ, so the reminder is updated and originalText becomes the new
                // text. A later tick with no further typing compares equal and saves nothing.
                if (!messageText.ReadOnly && taskControl.SelectedTask != null && string.Compare(originalText, changedText) != 0)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    ReminderInfo reminder = taskControl.SelectedTask;
                    originalText = reminder.MessageBody = changedText;

                    // Writes the edited body on the selected task as the logged-on user. Errors
                    // from this step go to the catch and are logged, not shown.
                    BusinessAdapter.Instance.Reminder.UpdateReminder(reminder, Authentication.Instance.LoggedOnUser);

                    // need to send an event just like any other update
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, reminder));
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            if (messageText.ReadOnly)
            {
                return;
            }

            // Each keystroke restarts the one-second countdown, so the save fires only after
            // typing pauses for a full second.
            changedText = messageText.Text;
            timer.Stop();
            timer.Start();
        }

        #endregion

        #region OverriddenMethods

        /// <summary>
        /// Load the preferences and get the task list
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Preferences load here, but LoadForCurrentViewAndStatus returns early until
            // Initialize has run, so a panel loaded before initialization stays empty.
            base.OnLoad(e);

            // load the preferences
            taskControl.LoadPreferences(P_TASK_SUMMARY_LIST);
            propertiesListView.LoadPreferences(P_TASK_PROPERTIES_LIST);
            detailPanel.LoadPreferences(P_TASK_DETAILS_PANEL);
            messagePanel.LoadPreferences(P_TASK_MESSAGE_PANEL);
            attachmentPanel.LoadPreferences(P_TASK_ATTACHMENT_PANEL);

            // get the tasks for the current information
            LoadForCurrentViewAndStatus();
        }

        /// <summary>
        /// Responsible for saving the user preferences for this user for this panel
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Saves the layout when the panel becomes hidden, unless FromOutLookBarInitialised is
            // set.
            if (Visible == false && FromOutLookBarInitialised == false)
            {
                taskControl.SavePreferences(P_TASK_SUMMARY_LIST);
                propertiesListView.SavePreferences(P_TASK_PROPERTIES_LIST);
                detailPanel.SavePreferences(P_TASK_DETAILS_PANEL);
                messagePanel.SavePreferences(P_TASK_MESSAGE_PANEL);
                attachmentPanel.SavePreferences(P_TASK_ATTACHMENT_PANEL);
            }
        }

        /// <summary>
        /// Responsible for checking for dirty records and giving the user a chance to save
        /// </summary>
        public override void OnClosing()
        {
            // Yes tries SaveChanges and stops if the save fails; No discards the edits through
            // CancelChanges. Unlike the prompt in LoadForCurrentViewAndStatus, there is no Cancel
            // choice here.
            if (taskControl.DirtyTasks.Count != 0)
            {
                DialogResult result = MessageBox.Show("You have unsaved tasks. Would you like to save them?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (taskControl.SaveChanges() == false)
                    {
                        return;
                    }
                }
                else
                {
                    taskControl.CancelChanges();
                }
            }
        }

        /// <summary>
        /// Process the reminder request
        /// </summary>
        /// <param name="e">The event argument</param>
        public override void OnEvent(ObjectEventArgs e)
        {
            // Every notification is handed to the task control unchanged.
            taskControl.OnEvent(e);
        }

        #endregion

        #region Task Handlers

        /// <summary>
        /// Adds the new task's local calendar day to the outlook bar's bold dates, creating the
        /// list if there is none. Because the date is taken after ToLocalTime, a task near midnight
        /// UTC can bold a different day than its UTC date.
        /// </summary>
        public void OnTaskAdded(ReminderInfo taskInfo)
        {
            List<DateTime> boldedDates = outlookBarPanel.BoldedDates;
            if (boldedDates == null)
            {
                boldedDates = new List<DateTime>();
            }

            // Compares local dates only, so several tasks on one day add a single entry.
            if (boldedDates.Contains(taskInfo.When.ToLocalTime().Date) == false)
            {
                boldedDates.Add(taskInfo.When.ToLocalTime().Date);
                outlookBarPanel.BoldedDates = boldedDates;
            }
        }

        /// <summary>
        /// Public entry point for refreshing after CurrentStatus or other state changes, because
        /// those setters do not reload on their own.
        /// </summary>
        public void ReloadForCurrentViewAndStatus()
        {
            LoadForCurrentViewAndStatus();
        }

        /// <summary>
        /// Loads reminders for one client or case descriptor. Unlike LoadForCurrentViewAndStatus,
        /// it does not check initialised, the search box or unsaved changes, and it clears the list
        /// straight away.
        /// </summary>
        public void LoadForClientCaseViewAndStatus(IDDInfoDescriptor attachment)
        {
            Cursor.Current = Cursors.WaitCursor;

            // set up the new tasks
            taskControl.Clear();

            // clear the property view
            propertiesListView.Items.Clear();

            taskControl.CurrentView = CurrentView;
            taskControl.CurrentStatus = CurrentStatus;

            ReminderMgmtSession rms = BusinessAdapter.Instance.Reminder;
            ReminderIterator iter = null;
            // Only ByClient and ByCase run a query; in any other view iter stays null and the list
            // is left empty. Both views make the same calls: AllActive asks for unhandled
            // reminders attached to the descriptor, and every other status asks for all reminders
            // by the descriptor's ID and model ID.
            switch (currentView)
            {
                case TaskViews.ByClient:
                    switch (CurrentStatus)
                    {
                        case TaskStatus.AllActive:
                            iter = rms.GetAllReminders(attachment, ReminderStatus.Unhandled);
                            break;
                        case TaskStatus.AllTasks:
                        default:
                            iter = rms.GetAllReminders(attachment.ID, ModelIdHelper.Instance.GetModeId(attachment));
                            break;
                    }
                    break;

                case TaskViews.ByCase:
                    switch (CurrentStatus)
                    {
                        case TaskStatus.AllActive:
                            iter = rms.GetAllReminders(attachment, ReminderStatus.Unhandled);
                            break;
                        case TaskStatus.AllTasks:
                        default:
                            iter = rms.GetAllReminders(attachment.ID, ModelIdHelper.Instance.GetModeId(attachment));
                            break;
                    }
                    break;
            }

            if (iter != null)
            {
                taskControl.AddRange(IteratorUtil.GetAllAndRelease<ReminderInfo>(iter));
            }

            // Refreshes the bold dates; these are cached per month and user, so this usually runs
            // no query.
            SetBoldedDatesForCurrentView();

            Cursor.Current = Cursors.Default;
        }

        private void OnClearTaskSearch(object sender, EventArgs e)
        {
            // Clearing the search reloads the normal view. With the box now blank,
            // LoadForCurrentViewAndStatus does not divert back to the search.
            LoadForCurrentViewAndStatus();
        }

        /// <summary>
        /// Runs a text search over reminders within the range and statuses that GetDateRange
        /// derives from the view and status. Unlike the normal load, it does not ask about unsaved
        /// tasks before clearing the list. Any failure is logged, and the list stays cleared.
        /// </summary>
        private void OnTaskSearch(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                taskControl.Clear();

                DateTime start = DateTimeUtil.MIN_VALUE;
                DateTime end = DateTimeUtil.MIN_VALUE;
                List<ReminderStatus> status = new List<ReminderStatus>();
                GetDateRange(out start, out end, out status);

                taskControl.AddRange(BusinessAdapter.Instance.Reminder.SearchReminders(OutlookBarPanel.User, start, end, status, searchTextBox.Text));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Control Handlers

        /// <summary>
        /// Receives the user and date range from the outlook bar, copies them to the task control,
        /// marks the panel initialised and loads. A NotAuthorizedException from the base call or
        /// from the load is logged and reported in a message box instead of propagating.
        /// </summary>
        public override void Initialize(IUserInfo userInfo, DateTime start, DateTime end)
        {
            try
            {
                base.Initialize(userInfo, start, end);

                // the users
                taskControl.CurrentUsers = new List<IUserInfo> { userInfo };
                taskControl.CurrentStartDate = start;
                taskControl.CurrentEndDate = end;

                // Set before the load so the guard in LoadForCurrentViewAndStatus lets it through.
                initialised = true;

                // if the view its ONE client or ONE case the taskcontrol is not set
                if (CurrentView == TaskViews.ByCase ||
                    CurrentView == TaskViews.ByClient)
                {
                    // Client and case views keep the list for the chosen descriptor; date and user
                    // changes do not replace it.
                    return;
                }

                LoadForCurrentViewAndStatus();
            }
            catch (NotAuthorizedException e)
            {
                CMSLogger.Logger.Error(e);
                MessageBox.Show("You do not have permission to view these reminders", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        public override void OnUserChanged(List<IUserInfo> userInfos)
        {
            base.OnUserChanged(userInfos);

            // Reset first so that a name from an earlier selection does not linger.
            selectedGroup = string.Empty;

            taskControl.CurrentUsers = userInfos;

            // A first entry with ID -1 and a non-empty name is kept as the group name. For
            // example, a list whose first item has ID -1 and name "Sales" sets selectedGroup to
            // "Sales", which the next load passes to the reminder session.
            if (userInfos.Count > 0 &&
                userInfos.FirstOrDefault().ID == -1 &&
                userInfos.FirstOrDefault().Name != string.Empty)
            {
                selectedGroup = userInfos.FirstOrDefault().Name;
            }

            // if the view its ONE client or ONE case the taskcontrol is not set
            if (CurrentView == TaskViews.ByCase ||
                CurrentView == TaskViews.ByClient)
            {
                return;
            }

            LoadForCurrentViewAndStatus();
        }

        public override void OnDateChanged(DateTime start, DateTime end)
        {
            base.OnDateChanged(start, end);

            // The dates always go to the task control, even in client or case view, where no
            // reload follows.
            taskControl.CurrentStartDate = start;
            taskControl.CurrentEndDate = end;

            // if the view its ONE client or ONE case the taskcontrol is not set
            if (CurrentView == TaskViews.ByCase ||
                CurrentView == TaskViews.ByClient)
            {
                return;
            }

            LoadForCurrentViewAndStatus();
        }

        /// <summary>
        /// Fills the detail area for the selected task: the message body and a properties list
        /// built from what the reminder is attached to. A null task clears both and makes the
        /// message box read-only.
        /// </summary>
        private void OnSelectedTaskChanged(ReminderInfo taskInfo)
        {
            propertiesListView.Items.Clear();

            // Read-only is set before Text changes, so clearing the box for a null task is ignored
            // by OnTextChanged and nothing is saved.
            messageText.ReadOnly = taskInfo == null;
            messageText.Tag = taskInfo;

            if (taskInfo == null)
            {
                messageText.Text = string.Empty;
                return;
            }

            // Both fields are set to the body before Text is assigned. The TextChanged event this
            // causes sets changedText to the same body, so the next timer tick compares equal and
            // saves nothing.
            changedText = taskInfo.MessageBody;
            originalText = taskInfo.MessageBody;


            try
            {
                messageText.Text = taskInfo.MessageBody;

                Dictionary<string, string> displayProperties = new Dictionary<string, string>();
                int caseID = -1;
                int clientID = -1;
                // For a document attachment, the document is fetched to get its InfoID as the case
                // and its FSID as the client, and its name is shown as "Document". A case gives
                // its ID and client ID, and a client gives only its ID. Any other info that
                // exposes DisplayProperties replaces the dictionary, and no IDs are set.
                if (taskInfo.Info is IDocumentInfoDescriptor)
                {
                    IDocumentInfoDescriptor documentDes = taskInfo.Info as IDocumentInfoDescriptor;
                    var docInfo = BusinessAdapter.Instance.Document.GetDocument(documentDes.ID, null);
                    caseID = docInfo.InfoID;
                    clientID = docInfo.FSID;
                    displayProperties["Document"] = docInfo.Name;
                }
                else if (taskInfo.Info is ICaseInfoDescriptor)
                {
                    ICaseInfoDescriptor caseInfoDes = taskInfo.Info as ICaseInfoDescriptor;
                    caseID = caseInfoDes.ID;
                    clientID = caseInfoDes.ClientId;
                }
                else if (taskInfo.Info is IClientInfoDescriptor)
                {
                    clientID = taskInfo.Info.ID;
                }
                else if (taskInfo.Info is IInfoProperties)
                {
                    displayProperties = (taskInfo.Info as IInfoProperties).DisplayProperties;
                }

                // A value of -1 means no ID was found, so that lookup is skipped. The client
                // summary is merged before the case summary, so a key present in both shows the
                // case value: client "Status"="Active" and case "Status"="Open" ends as "Open".
                if (clientID != -1)
                {
                    Dictionary<string, string> attributes = EntityUtil.GetSummaryAttributes(KnownDataDrivenEntities.CLIENT, clientID);
                    foreach (string key in attributes.Keys)
                    {
                        displayProperties[key] = attributes[key];
                    }
                }
                if (caseID != -1)
                {
                    Dictionary<string, string> attributes = EntityUtil.GetSummaryAttributes(KnownDataDrivenEntities.CASE, caseID);
                    foreach (string key in attributes.Keys)
                    {
                        displayProperties[key] = attributes[key];
                    }
                }
                propertiesListView.DisplayProperties = displayProperties;
            }
            catch (Exception ex)
            {
                // Lookup errors are logged. The message text was assigned before the lookups, so
                // it still shows.
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Clears the message box when the deleted task is the one it shows, matched by ID through
        /// the Tag set in OnSelectedTaskChanged.
        /// </summary>
        private void OnTaskDeleted(ReminderInfo taskInfo)
        {
            if (messageText.Tag is ReminderInfo &&
                (messageText.Tag as ReminderInfo).ID == taskInfo.ID)
            {
                messageText.Text = string.Empty;
                messageText.Tag = null;
            }
        }

        /// <summary>
        /// Reloads the current view. Client and case views reuse CurrentViewInfo, which prefers
        /// DefaultInfo; the others use the normal load, which may divert to the search or ask about
        /// unsaved tasks.
        /// </summary>
        private void OnTaskReload(object sender, EventArgs args)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (currentView == TaskViews.ByCase ||
                   currentView == TaskViews.ByClient)
                {
                    IDDInfoDescriptor clientCaseInfo = CurrentViewInfo;
                    LoadForClientCaseViewAndStatus(clientCaseInfo);
                    return;
                }

                LoadForCurrentViewAndStatus();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Processes the key down event and reloads the tasks on F5
        /// </summary>
        private void OnTasksKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                OnTaskReload(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs when a task is checked off; setting cancel to true reports to the task control that
        /// the check was refused. The first hook that supports the task handles it alone. Otherwise
        /// a task with a request ID goes to TaskRequestManager, and any other task needs the user's
        /// confirmation before it is marked handled.
        /// </summary>
        private void OnTaskChecked(ref ReminderInfo taskInfo, ref bool cancel)
        {
            if (taskInfo == null)
            {
                return;
            }

            foreach (var hook in TaskHandleHookManager.Instance.Hooks)
            {
                if (hook.IsSupported(taskInfo))
                {
                    hook.HandleTask(taskInfo);
                    // Returns after the first matching hook, so later hooks and the default
                    // handling never run and cancel stays false.
                    return;
                }
            }


            if (taskInfo.RequestId != -1)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    CMSLogger.Logger.DebugFormat("Task Checked Fired from the Control for {0}:{1}:{2}", taskInfo.ID, taskInfo.Name, taskInfo.RequestId);
                    // taskInfo is passed by ref, so the manager can replace the reminder that the
                    // caller gets back.
                    if (TaskRequestManager.Instance.HandleTask(ref taskInfo) == false)
                    {
                        cancel = true;
                        return;
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                if (MessageBox.Show("Are you sure you want to handle this Task?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    cancel = true;
                    return;
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The status is changed on the object the control passed in; that object is
                    // then saved as the logged-on user and broadcast so other listeners refresh.
                    taskInfo.Status = ReminderStatus.Handled;
                    CMSLogger.Logger.Debug("Updating the Task "
                        + taskInfo.ID.ToString()
                        + ":" + taskInfo.Subject +
                        " to handled");

                    BusinessAdapter.Instance.Reminder.UpdateReminder(taskInfo, Authentication.Instance.LoggedOnUser);


                    // need to send an event just like any other update
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, taskInfo));
                    CMSLogger.Logger.Debug("    Reminder updated and local event fired");
                }
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Sets the bolded dates from the ui
        /// </summary>
        private void SetBoldedDatesForCurrentView()
        {
            // The month bounds come from the calendar's selection start and pass through AsKind
            // with DateTimeKind.Utc. Any day in the same month gives the same start, so moving
            // within a month hits the cache and skips the query.
            var month = DateTimeUtil.AsKind(DateTimeUtil.StartOfMonth(OutlookBarPanel.Calendar.SelectionStart), DateTimeKind.Utc);
            // Falls back to the logged-on user when no user is selected in the outlook bar.
            var userID = OutlookBarPanel.User != null ? OutlookBarPanel.User.ID : Authentication.Instance.LoggedOnUser.ID;

            if (boldDateMonthStart == month && boldDateUserId == userID)
            {
                return;
            }

            boldDateMonthStart = month;
            boldDateUserId = userID;

            var end = DateTimeUtil.AsKind(DateTimeUtil.EndOfMonth(OutlookBarPanel.Calendar.SelectionStart), DateTimeKind.Utc);
            List<DateTime> boldedDates = new List<DateTime>();
            // Each returned date is converted with ToLocalDt and added once, so several tasks on
            // the same date produce a single bold entry.
            foreach(var date in BusinessAdapter.Instance.Reminder.TaskDates(OutlookBarPanel.User, month, end))
            {
                var dt = DateTimeUtil.ToLocalDt(date);
                if (!boldedDates.Contains(dt))
                {
                    boldedDates.Add(dt);
                }
            }
            OutlookBarPanel.BoldedDates = boldedDates;
        }

        /// <summary>
        /// Main loader for date-based views, and the order of its steps matters. It does nothing
        /// until the panel is initialised, and non-blank search text hands over to OnTaskSearch.
        /// Next, unsaved tasks are resolved. Only then is the list cleared, the control's view and
        /// status synced, the reminders fetched and the bold dates refreshed.
        /// </summary>
        private void LoadForCurrentViewAndStatus()
        {
            // dont bother if there hasn't been an initialization yet
            if (initialised == false)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(searchTextBox.Text) == false)
            {
                OnTaskSearch(this, EventArgs.Empty);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // Start tick for the debug timing log at the end.
            long start = DateTime.Now.Ticks;

            if (taskControl.DirtyTasks.Count != 0)
            {
                DialogResult result = MessageBox.Show("You have unsaved tasks. Would you like to save them?", DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Cancel stops the reload and leaves the current list and its unsaved edits in
                // place.
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    // A failed save also stops the reload, so the Clear below does not drop the
                    // unsaved edits.
                    if (taskControl.SaveChanges() == false)
                    {
                        return;
                    }
                }
                else
                {
                    // No discards the pending edits before the list is cleared.
                    taskControl.CancelChanges();
                }
            }

            // clear the tasks
            taskControl.Clear();

            taskControl.CurrentView = CurrentView;
            taskControl.CurrentStatus = CurrentStatus;

            // clear the property view
            propertiesListView.Items.Clear();

            // Same rule as the CurrentViewInfo getter: the default descriptor wins.
            IDDInfoDescriptor attachment = DefaultInfo != null ? DefaultInfo : CurrentViewInfo;

            ReminderMgmtSession rms = BusinessAdapter.Instance.Reminder;
            rms.selectedGroupName = selectedGroup;

            ReminderIterator iter = null;

            // The day range spans the whole selection, from the start of its first UTC day to the
            // end of its last. Selecting the 3rd to the 5th covers all three days, while the week
            // and month ranges use only SelectionStart.
            DateTime startOfDay = DateTimeUtil.StartOfUtcDay(outlookBarPanel.Calendar.SelectionStart);
            DateTime endOfDay = DateTimeUtil.EndOfUtcDay(outlookBarPanel.Calendar.SelectionEnd);

            DateTime startOfWeek = DateTimeUtil.StartOfUtcWeek(OutlookBarPanel.Calendar.SelectionStart);
            DateTime endOfWeek = DateTimeUtil.EndOfUtcWeek(OutlookBarPanel.Calendar.SelectionStart);

            DateTime startOfMonth = DateTimeUtil.StartOfUtcMonth(OutlookBarPanel.Calendar.SelectionStart);
            DateTime endOfMonth = DateTimeUtil.EndOfUtcMonth(OutlookBarPanel.Calendar.SelectionStart);

            // Overdue ignores the view: it loads unhandled reminders for all selected users from
            // the earliest date up to the selection start.
            if (CurrentStatus == TaskStatus.AllOverdue)
            {
                iter = rms.GetAllReminders(OutlookBarPanel.Users, DateTimeUtil.MIN_VALUE, OutlookBarPanel.Calendar.SelectionStart, ReminderStatus.Unhandled);
            }
            else
            {
                switch (CurrentView)
                {
                    // AllTime loads only for AllActive; any other status leaves iter null and the
                    // list empty.
                    case TaskViews.AllTime:
                        switch (CurrentStatus)
                        {
                            case TaskStatus.AllActive:
                                iter = rms.GetAllReminders(OutlookBarPanel.Users, DateTimeUtil.MIN_VALUE, DateTimeUtil.MAX_VALUE, ReminderStatus.Unhandled);
                                break;
                        }
                        break;

                    case TaskViews.ByDay:
                        switch (CurrentStatus)
                        {
                            case TaskStatus.AllActive:
                                iter = rms.GetAllReminders(OutlookBarPanel.Users, startOfDay, endOfDay, ReminderStatus.Unhandled);
                                break;
                            case TaskStatus.Assigned:
                                iter = BusinessAdapter.Instance.Reminder.GetAssignedReminders(startOfMonth, endOfMonth, OutlookBarPanel.Users.Select(u => u.ID).ToArray());
                                break;
                            case TaskStatus.AllTasks:
                            default:
                                iter = rms.GetAllReminders(OutlookBarPanel.Users, startOfDay, endOfDay);
                                break;
                        }
                        break;
                    case TaskViews.ByWeek:
                        switch (CurrentStatus)
                        {
                            case TaskStatus.AllActive:
                                iter = rms.GetAllReminders(OutlookBarPanel.Users, startOfWeek, endOfWeek, ReminderStatus.Unhandled);
                                break;
                            case TaskStatus.Assigned:
                                iter = BusinessAdapter.Instance.Reminder.GetAssignedReminders(startOfMonth, endOfMonth, OutlookBarPanel.Users.Select(u => u.ID).ToArray());
                                break;
                            case TaskStatus.AllTasks:
                            default:
                                iter = rms.GetAllReminders(OutlookBarPanel.Users, startOfWeek, endOfWeek);
                                break;
                        }
                        break;
                    case TaskViews.ByMonth:
                        switch (CurrentStatus)
                        {
                            case TaskStatus.AllActive:
                                iter = rms.GetAllReminders(OutlookBarPanel.Users, startOfMonth, endOfMonth, ReminderStatus.Unhandled);
                                break;
                            case TaskStatus.Assigned:
                                iter = BusinessAdapter.Instance.Reminder.GetAssignedReminders(startOfMonth, endOfMonth, OutlookBarPanel.Users.Select(u => u.ID).ToArray());
                                break;
                            case TaskStatus.AllTasks:
                            default:
                                iter = rms.GetAllReminders(OutlookBarPanel.Users, startOfMonth, endOfMonth);
                                break;
                        }
                        break;
                    // Client and case views load nothing when no descriptor is set.
                    case TaskViews.ByClient:
                        switch (CurrentStatus)
                        {
                            case TaskStatus.AllActive:
                                if (attachment != null)
                                {
                                    iter = rms.GetAllReminders(attachment, ReminderStatus.Unhandled);
                                }
                                break;
                            case TaskStatus.AllTasks:
                            default:
                                if (attachment != null)
                                {
                                    iter = rms.GetAllReminders(attachment.ID, ModelIdHelper.Instance.GetModeId(attachment));
                                }
                                break;
                        }
                        break;
                    case TaskViews.ByCase:
                        switch (CurrentStatus)
                        {
                            case TaskStatus.AllActive:
                                if (attachment != null)
                                {
                                    iter = rms.GetAllReminders(attachment, ReminderStatus.Unhandled);
                                }
                                break;
                            case TaskStatus.AllTasks:
                            default:
                                if (attachment != null)
                                {
                                    iter = rms.GetAllReminders(attachment.ID, ModelIdHelper.Instance.GetModeId(attachment));
                                }
                                break;
                        }
                        break;
                }
            }

            // A null iterator means no case matched, so the cleared list stays empty.
            if (iter != null)
            {
                taskControl.AddRange(IteratorUtil.GetAllAndRelease<ReminderInfo>(iter));
            }

            SetBoldedDatesForCurrentView();

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                // Elapsed time measured from the start tick taken before the unsaved-change
                // prompt.
                CMSLogger.Logger.Debug("Task LoadForCurrentViewAndStatus took " + TimeSpan.FromTicks(DateTime.Now.Ticks - start).ToString());
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Gets the start,end date and status based upon the current view and status
        /// </summary>
        private void GetDateRange(out DateTime start, out DateTime end, out List<ReminderStatus> status)
        {
            // Defaults to the raw calendar selection with unhandled status only. ByClient, ByCase,
            // and AllTime with any status except AllActive return these defaults unchanged.
            // OnTaskSearch uses the result, so searches cover ranges close to those the normal
            // load uses for each view.
            start = outlookBarPanel.Calendar.SelectionStart;
            end = outlookBarPanel.Calendar.SelectionEnd;
            status = new List<ReminderStatus>() { ReminderStatus.Unhandled };

            // Overdue: unhandled reminders up to the selection start, whatever the view.
            if (CurrentStatus == TaskStatus.AllOverdue)
            {
                start = DateTimeUtil.MIN_VALUE;
                end = outlookBarPanel.Calendar.SelectionStart;
                status = new List<ReminderStatus>() { ReminderStatus.Unhandled };
                return;
            }

            switch (CurrentView)
            {
                case TaskViews.AllTime:
                    switch (CurrentStatus)
                    {
                        case TaskStatus.AllActive:
                            {
                                start = DateTimeUtil.MIN_VALUE;
                                end = DateTimeUtil.MAX_VALUE;
                                status = new List<ReminderStatus>() { ReminderStatus.Unhandled };
                            }
                            break;
                    }
                    break;
                case TaskViews.ByDay:
                    switch (CurrentStatus)
                    {
                        case TaskStatus.AllActive:
                            {
                                start = DateTimeUtil.StartOfUtcDay(OutlookBarPanel.Calendar.SelectionStart);
                                end = DateTimeUtil.EndOfUtcDay(OutlookBarPanel.Calendar.SelectionEnd);
                                status = new List<ReminderStatus>() { ReminderStatus.Unhandled };
                            }
                            break;
                        // Every status except AllActive, including Assigned, searches both
                        // unhandled and handled reminders.
                        case TaskStatus.AllTasks:
                        default:
                            {
                                start = DateTimeUtil.StartOfUtcDay(OutlookBarPanel.Calendar.SelectionStart);
                                end = DateTimeUtil.EndOfUtcDay(OutlookBarPanel.Calendar.SelectionEnd);
                                status = new List<ReminderStatus>() { ReminderStatus.Unhandled, ReminderStatus.Handled };
                            }
                            break;
                    }
                    break;
                case TaskViews.ByWeek:
                    switch (CurrentStatus)
                    {
                        case TaskStatus.AllActive:
                            {
                                start = DateTimeUtil.StartOfUtcWeek(OutlookBarPanel.Calendar.SelectionStart);
                                end = DateTimeUtil.EndOfUtcWeek(OutlookBarPanel.Calendar.SelectionStart);
                                status = new List<ReminderStatus>() { ReminderStatus.Unhandled };
                            }
                            break;
                        case TaskStatus.AllTasks:
                        default:
                            {
                                start = DateTimeUtil.StartOfUtcWeek(OutlookBarPanel.Calendar.SelectionStart);
                                end = DateTimeUtil.EndOfUtcWeek(OutlookBarPanel.Calendar.SelectionStart);
                                status = new List<ReminderStatus>() { ReminderStatus.Unhandled, ReminderStatus.Handled };
                            }
                            break;
                    }
                    break;
                case TaskViews.ByMonth:
                    switch (CurrentStatus)
                    {
                        case TaskStatus.AllActive:
                            {
                                start = DateTimeUtil.StartOfUtcMonth(OutlookBarPanel.Calendar.SelectionStart);
                                end = DateTimeUtil.EndOfUtcMonth(OutlookBarPanel.Calendar.SelectionStart);
                                status = new List<ReminderStatus>() { ReminderStatus.Unhandled };
                            }
                            break;
                        case TaskStatus.AllTasks:
                        default:
                            {
                                start = DateTimeUtil.StartOfUtcMonth(OutlookBarPanel.Calendar.SelectionStart);
                                end = DateTimeUtil.EndOfUtcMonth(OutlookBarPanel.Calendar.SelectionStart);
                                status = new List<ReminderStatus>() { ReminderStatus.Unhandled, ReminderStatus.Handled };
                            }
                            break;
                    }
                    break;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Release the resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // save the preferences
            taskControl.SavePreferences(P_TASK_SUMMARY_LIST);
            propertiesListView.SavePreferences(P_TASK_PROPERTIES_LIST);
            detailPanel.SavePreferences(P_TASK_DETAILS_PANEL);
            messagePanel.SavePreferences(P_TASK_MESSAGE_PANEL);
            attachmentPanel.SavePreferences(P_TASK_ATTACHMENT_PANEL);

            // The preferences above are saved whether disposing is true or not, but the container
            // is disposed only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
