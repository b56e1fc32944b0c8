/*
 * Lists follow-ups inside an Outlook-bar panel. It gathers activities from each checked activity
 * source, for either the panel's user or all active users, up to the sink's end date, and keeps
 * only those whose Info is an IFollowUpInfo. Selecting an item fills the message box and
 * properties list, right-clicking builds a popup menu, double-clicking launches the item, and
 * checking its box marks the follow-up complete. The shared filtersChanged flag gates
 * LoadForCurrentView, so every caller sets it before reloading, and LoadForSource resets it. An
 * ActivityEventSink registered once per notify source carries the user, end date and user scope;
 * its registrations are undone in Dispose, and layout preferences are loaded in OnLoad and saved
 * when the panel is hidden or disposed.
 */
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Case.Digest;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.FollowUp;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.User;
using CMS.Ui.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Diary.Beta.Features
{
    ///<summary>
    ///	ToDoFeatureFormPanel
    ///</summary>
    public class ToDoFeatureFormPanel : OutlookBarFormPanel
    {
        #region Constants
        /// <summary>
        /// Preference keys, each passed to LoadPreferences in OnLoad and to SavePreferences in
        /// OnVisibleChanged and Dispose; renaming one means previously stored layout for that
        /// control is no longer found.
        /// </summary>
        private static string P_FOLLOWUP_LIST = "followUpList";
        private static string P_FOLLOWUP_PROPERTIES_LIST = "followUpPropertiesList";
        private static string P_FOLLOWUP_SUMMARY_PANEL = "followUpSummaryPanel";
        private static string P_FOLLOWUP_BOTTOM_PANEL = "followUpBottomPanel";
        private static string P_FOLLOWUP_FILL_PANEL = "followUpFillPanel";
        private static string P_FOLLOWUP_FILTER_PANEL = "followUpFilterPanel";
        private static string P_FOLLOWUP_RIGHTFILL_PANEL = "followUpRightFillPanel";
        #endregion
        #region Private fields

        private System.Windows.Forms.ColumnHeader dateHeader;
        private System.Windows.Forms.ColumnHeader alertHeader;
        private System.Windows.Forms.ColumnHeader DescriptionHeader;
        private System.Windows.Forms.ColumnHeader typeHeader;
        private CMSPreferencePanel bottomPanel;
        private CMSPreferencePanel rightFillPanel;
        private PreferenceGroupControl messageGroup;
        private System.Windows.Forms.TextBox messageText;
        private System.Windows.Forms.Splitter splitter2;
        private CMSPreferencePanel propertiesPanel;
        private System.Windows.Forms.Splitter splitter3;
        private CMSPreferencePanel filterPanel;
        private PreferenceGroupControl filterGroup;
        private System.Windows.Forms.Splitter splitter1;
        private CMSPreferencePanel summaryPanel;
        private CMSPreferencePanel fillPanel;

        /// <summary>
        /// Each item is an ActivityListViewItem whose Activity holds the ActivityInfo; FollowUps,
        /// BoldedDates and every handler read the data back from these items.
        /// </summary>
        private ActivityListView summaryListView = null;
        private PropertiesListView propertiesListView = null;
        /// <summary>
        /// Holds the user, end date and user scope that loading reads, and is the object registered
        /// with the notification service for every notify source.
        /// </summary>
        private ActivityEventSink eventSink = null;


        /// <summary>
        /// Setting the same value does nothing; a new value marks the filters as changed and
        /// reloads the list at once.
        /// </summary>
        public ToDoUsers CurrentUser
        {
            get { return eventSink.CurrentUser; }
            set
            {

                if (eventSink.CurrentUser == value)
                    return;

                eventSink.CurrentUser = value;
                filtersChanged = true;
                LoadForCurrentView();

            }
        }

        public DateTime CurrentDate
        {
            // Comes from the calendar's SelectionEnd, which may differ from eventSink.EndDate when
            // the date range is set through OnDateChanged.
            get { return this.OutlookBarPanel.Calendar.SelectionEnd; }
        }
        public string DisplayUser
        {
            get
            {

                return this.CurrentUser == ToDoUsers.CurrentUser ? this.OutlookBarPanel.User.FriendlyName : "All Users";

            }

        }
        /// <summary>
        /// A snapshot of the items currently shown, in list order; items removed by unchecking a
        /// filter are not included, and an empty list gives an empty array.
        /// </summary>
        public ActivityInfo[] FollowUps
        {
            get
            {
                ArrayList followUps = new ArrayList(summaryListView.Items.Count);
                foreach (ActivityListViewItem item in summaryListView.Items)
                {
                    followUps.Add(item.Activity);
                }

                return (ActivityInfo[])followUps.ToArray(typeof(ActivityInfo));
            }
        }

        /// <summary>
        /// Starts true so the first LoadForCurrentView call actually loads.
        /// </summary>
        private bool filtersChanged = true;

        /// <summary>
        /// One registration cookie per notify source, returned by Register in
        /// CustomInitializeComponent and handed back to Unregister in Dispose.
        /// </summary>
        private List<Int32> cookies = null;

        private List<DateTime> boldedDates = new List<DateTime>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        public ToDoFeatureFormPanel()
        {
            // Must come first, because CustomInitializeComponent adds controls into summaryPanel,
            // propertiesPanel and filterGroup, which the designer code creates.
            InitializeComponent();
            CustomInitializeComponent();
        }
        /// <summary>
        /// Builds both list views and creates the event sink bound to the current
        /// SynchronizationContext, so it should run on the UI thread. It then creates one checked
        /// filter box per activity source, tagged with that source, 19 pixels apart starting at
        /// y=24. The bottom panel height becomes yPos + 8; with three sources that is 24 + 3×19 =
        /// 81, so the height is 89.
        /// </summary>
        private void CustomInitializeComponent()
        {

            summaryListView = new ActivityListView();

            // add the summaryListView to the summaryPanel
            summaryPanel.Controls.Add(summaryListView);
            summaryListView.CheckBoxes = true;
            // hook in summaryListView's event handlers
            summaryListView.SelectedIndexChanged += new EventHandler(OnDigestSelected);
            summaryListView.GotFocus += new EventHandler(OnDigestSelected);
            summaryListView.DoubleClick += new EventHandler(OnDigestLaunch);
            summaryListView.MouseUp += new MouseEventHandler(OnDigestPopup);
            summaryListView.ItemChecked += new ItemCheckedEventHandler(OnDigestChecked);
            // always allow the user to reorder the columns
            summaryListView.AllowColumnReorder = true;


            propertiesListView = new PropertiesListView();

            // add the propertiesListView to the propertiesPanel
            propertiesPanel.Controls.Add(propertiesListView);
            propertiesListView.Dock = DockStyle.Fill;
            // always allow the user to reorder the columns
            propertiesListView.AllowColumnReorder = true;
            // start it up
            propertiesListView.Initialise();

            // wire up the textbox
            messageText.AcceptsReturn = true;

            // autocreate our event sink
            eventSink = new ActivityEventSink(null, SynchronizationContext.Current);
            // only =Handle Follow Ups
            eventSink.HandleFollowUpsOnly = true;
            // wire it into the system
            IList<string> notifySources = ActivityManager.Instance.NotifySources;
            this.cookies = new List<Int32>();
            foreach (string source in notifySources)
            {
                this.cookies.Add(BusinessAdapter.Instance.Notification.Register(eventSink, source, NotificationType.ALL));
            }

            // setup the filters buttons  
            // find the next x pixel in the summary panel group
            filterGroup.Controls.Clear();
            Int32 yPos = 24;
            Int32 tabIndex = 0;
            foreach (IActivitySource source in ActivityManager.Instance.Sources)
            {
                // create the check box
                CheckBox checkBox = new CheckBox();
                checkBox.Text = source.Name;
                checkBox.Tag = source;
                checkBox.TabIndex = tabIndex++;
                checkBox.Location = new Point(8, yPos);
                checkBox.Width = filterGroup.Width - 9;
                yPos += 19;
                checkBox.Checked = true;
                checkBox.CheckedChanged += new EventHandler(OnFilterChanged);

                filterGroup.Controls.Add(checkBox);
            }
            // make sure the currentviews box fills the entire panel
            filterGroup.Dock = DockStyle.Fill;
            // and make sure that it is big enough to fit all the radio buttons
            bottomPanel.Height = yPos + 8;
            // by default, we will always use Columnn Menu Commands
            summaryListView.UseColumnMenuCommands = true;
        }
        #region Private Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The list is loaded before preferences are applied, so saved column and panel layouts
            // are laid over an already filled list.
            Cursor.Current = Cursors.WaitCursor;
            eventSink.User = Authentication.Instance.LoggedOnUser;
            eventSink.EndDate = DateTime.Now;
            filtersChanged = true;
            LoadForCurrentView();
            // load user's configuration
            summaryListView.LoadPreferences(P_FOLLOWUP_LIST);
            propertiesListView.LoadPreferences(P_FOLLOWUP_PROPERTIES_LIST);
            summaryPanel.LoadPreferences(P_FOLLOWUP_SUMMARY_PANEL);
            bottomPanel.LoadPreferences(P_FOLLOWUP_BOTTOM_PANEL);
            fillPanel.LoadPreferences(P_FOLLOWUP_FILL_PANEL);
            filterPanel.LoadPreferences(P_FOLLOWUP_FILTER_PANEL);
            rightFillPanel.LoadPreferences(P_FOLLOWUP_RIGHTFILL_PANEL);
            Cursor.Current = Cursors.Default;
        }
        public override void OnEvent(ObjectEventArgs e)
        {
            base.OnEvent(e);
        }
        public override void Initialize(IUserInfo userInfo, DateTime start, DateTime end)
        {
            base.Initialize(userInfo, start, end);
        }
        /// <summary>
        /// Skips the reload when the list is empty or any new user has the same ID as the sink's
        /// user. For example, if the sink user's ID is 5 and the new IDs are [3, 5], nothing
        /// changes. Otherwise the first user becomes the sink's user.
        /// </summary>
        public override void OnUserChanged(List<IUserInfo> userInfos)
        {
            base.OnUserChanged(userInfos);
            Cursor.Current = Cursors.WaitCursor;
            // Don't reload for the same user
            if (userInfos.Count == 0 || eventSink.User != null && userInfos.Any(u => u.ID == eventSink.User.ID))
            {
                return;
            }
            filtersChanged = true;
            eventSink.User = userInfos.FirstOrDefault();
            LoadForCurrentView();
            Cursor.Current = Cursors.Default;
        }
        public override void OnDateChanged(DateTime start, DateTime end)
        {
            Cursor.Current = Cursors.WaitCursor;
            base.OnDateChanged(start, end);
            filtersChanged = true;
            // Only the end of the range is stored; LoadForSource always starts at
            // DateTimeUtil.MIN_VALUE, so the start argument does not narrow the list.
            eventSink.EndDate = end;
            LoadForCurrentView();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Preferences are saved whenever the panel becomes hidden, before base handling runs, so
        /// switching features keeps the current layout.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // if we're not visible, save the user configurations first
            if (!this.Visible)
            {
                summaryListView.SavePreferences(P_FOLLOWUP_LIST);
                propertiesListView.SavePreferences(P_FOLLOWUP_PROPERTIES_LIST);
                summaryPanel.SavePreferences(P_FOLLOWUP_SUMMARY_PANEL);
                bottomPanel.SavePreferences(P_FOLLOWUP_BOTTOM_PANEL);
                fillPanel.SavePreferences(P_FOLLOWUP_FILL_PANEL);
                filterPanel.SavePreferences(P_FOLLOWUP_FILTER_PANEL);
                rightFillPanel.SavePreferences(P_FOLLOWUP_RIGHTFILL_PANEL);
            }
            base.OnVisibleChanged(e);
        }
        /// <summary>
        /// Unchecking a filter removes the matching items from the list without fetching again.
        /// Checking one reloads everything through LoadForCurrentView, which clears the list first,
        /// so no item appears twice.
        /// </summary>
        private void LoadForFilterChange(CheckBox sourceCheckBox)
        {
            Cursor = Cursors.WaitCursor;
            // grab our source from the checkbox's tag
            IActivitySource source = sourceCheckBox.Tag as IActivitySource;
            if (sourceCheckBox == null)
            {
                Cursor = Cursors.Default;
                CMSLogger.Logger.Warn("Checkbox " + sourceCheckBox.Name + " has no Tag");
            }
            else if (!sourceCheckBox.Checked)
            {
                // go through all the items, nuking those with out source in their SourceID
                foreach (ActivityListViewItem lvItem in summaryListView.Items)
                {
                    // Items are matched by source Name rather than by source reference.
                    if (lvItem.Activity.Source.Name == source.Name)
                    {
                        // just nuke the item instead of going through the whole thing again
                        summaryListView.Items.Remove(lvItem);
                    }
                }
                Cursor = Cursors.Default;
            }
            else
            {
                // we've checked a box that was previously unchecked so 
                // we need to reload
                LoadForCurrentView();
            }

        }
        /// <summary>
        /// Appends to the list without clearing it, so the caller must clear first. For each user
        /// it fetches follow-ups from DateTimeUtil.MIN_VALUE to eventSink.EndDate and joins them
        /// into one batch before adding any.
        /// </summary>
        private void LoadForSource(IActivitySource source, List<IUserInfo> users)
        {
            // if we have no source, we can't do anything
            if (source == null)
            {
                return;
            }
            List<ActivityInfo> activityInfo = new List<ActivityInfo>();
            foreach (IUserInfo userInfo in users)
            {
                activityInfo.AddRange((ActivityInfo[])source.GetFollowUps(userInfo, DateTimeUtil.MIN_VALUE, eventSink.EndDate).ToArray(typeof(ActivityInfo)));
            }
            // When a source returns nothing, filtersChanged is left as it was; it is reset only
            // after a source that returned at least one activity.
            if (activityInfo.Count == 0)
            {
                Cursor = Cursors.Default;
                return;
            }
            try
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so the list repaints
                // even if adding or sorting throws.
                summaryListView.BeginUpdate();
                foreach (ActivityInfo info in activityInfo)
                {
                    // Activities without follow-up info are skipped, so every listed item's Info
                    // is an IFollowUpInfo.
                    if (info.Info == null || !(info.Info is IFollowUpInfo))
                    {
                        continue;
                    }
                    ActivityListViewItem lvItem = new ActivityListViewItem();
                    // tag the LVitem with the object and type identifiers
                    lvItem.Activity = info;

                    summaryListView.Items.Add(lvItem);
                }
                // and sort them
                summaryListView.Sort();

            }
            catch (Exception e)
            {
                // Failures are logged and swallowed; items added before the failure stay in the
                // list.
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                filtersChanged = false;
                summaryListView.EndUpdate();
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Distinct local due dates of the listed follow-ups. Values are compared as full DateTime
        /// values, so two items due at different times on the same day give two entries.
        /// </summary>
        private List<DateTime> BoldedDates
        {
            get
            {
                List<DateTime> dates = new List<DateTime>();
                foreach (ActivityListViewItem lvItem in summaryListView.Items)
                {
                    IFollowUpInfo followUpInfo = lvItem.Activity.Info as IFollowUpInfo;
                    if (followUpInfo == null)
                    {
                        continue;
                    }
                    DateTime dueDate = followUpInfo.FollowUpDueDate.ToLocalDt();
                    if (!dates.Contains(dueDate))
                    {
                        dates.Add(dueDate);
                    }
                }
                return dates;
            }
        }
        /// <summary>
        /// The list is rebuilt from scratch only when filtersChanged is true. The user set is
        /// either the panel's single user or all active users, and each checked filter's source is
        /// loaded for that set. The calendar's bolded dates are then refreshed from what was
        /// loaded.
        /// </summary>
        private void LoadForCurrentView()
        {
            this.Cursor = Cursors.WaitCursor;
            // if we haven't changed any of our filters - don't reload
            if (!filtersChanged)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            // always kill the items we have at the moment, because
            // we don't know what has changed, we don't know what 
            // the user has changed
            summaryListView.Items.Clear();
            // get the list of current users
            List<IUserInfo> users;
            // In the current-user scope only OutlookBarPanel.User is queried; in any other scope,
            // UserSessionProxy's active users are queried, one fetch per user per source.
            if (this.CurrentUser == ToDoUsers.CurrentUser)
            {
                users = new List<IUserInfo>();
                users.Add(this.OutlookBarPanel.User);
            }
            else
            {
                users = UserSessionProxy.Instance.ActiveUsers;
            }
            List<ActivityInfo> activityInfo = new List<ActivityInfo>();
            // go through the filtersGroupBox's controls
            foreach (CheckBox checkBox in filterGroup.Controls)
            {
                // if the checkBox is checked, we're going to render out its goodies
                if (!checkBox.Checked)
                {
                    continue;
                }
                // A tag that is not an IActivitySource becomes null, and LoadForSource returns at
                // once for it.
                LoadForSource(checkBox.Tag as IActivitySource, users);
            }

            // bold the dates on the outlook find calendar
            this.OutlookBarPanel.BoldedDates = this.BoldedDates;
        }

        /// <summary>
        /// Also runs on GotFocus, so the detail panes refresh when focus returns to the list.
        /// </summary>
        private void OnDigestSelected(object sender, EventArgs e)
        {
            if (summaryListView.SelectedItems.Count == 0)
            {
                return;
            }
            ActivityListViewItem listViewItem = (ActivityListViewItem)summaryListView.SelectedItems[0];
            ActivityInfo selectedActivity = listViewItem.Activity;
            if (selectedActivity == null)
            {
                return;
            }
            var messageBuilder = new StringBuilder();
            var followUp = selectedActivity.Info as IFollowUpInfo;
            // Follow-ups that are not complete get a prefix of the form "[Flag: <flag> - <note>]
            // " ahead of the source's message; the " - <note>" part is left out when the note
            // equals string.Empty.
            if ( followUp != null && followUp.FollowUp != FollowUpType.Complete)
            {

                messageBuilder.Append("[Flag: ");
                messageBuilder.Append(followUp.FollowUp.ToString());
                if (followUp.FollowUpNote != string.Empty)
                {
                    messageBuilder.Append(" - ");
                    messageBuilder.Append(followUp.FollowUpNote);
                }

                messageBuilder.Append("]    ");
            }
            messageBuilder.Append(selectedActivity.Source.GetMessage(selectedActivity.Info));
            messageText.Text = messageBuilder.ToString();
            // The properties pane shows whatever the item's own source reports for that Info.
            propertiesListView.DisplayProperties = selectedActivity.Source.GetDisplayProperties(selectedActivity.Info);
        }

        /// <summary>
        /// Only a right-button release shows the menu. MenuCommandsDisplayed is set even when
        /// nothing is selected.
        /// </summary>
        private void OnDigestPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            // When we pass the current object to the MenuCommand,
            // we want it to use the additional details of column menu commands.
            summaryListView.MenuCommandsDisplayed = true;
            // if we have nothing selected, return
            if (summaryListView.SelectedItems.Count == 0)
            {
                return;
            }
            // get the activity for the selected item
            ActivityInfo selectedActivity = ((ActivityListViewItem)summaryListView.SelectedItems[0]).Activity;
            // The menu holds the follow-up command, the print command and a separator, followed by
            // any commands the item's source supplies.
            PopupMenu popupMenu = new PopupMenu();
            // add the custom onscreen follow up options
            popupMenu.MenuCommands.Add(new FollowUpMenuCommand(selectedActivity.Info, selectedActivity.Source.NotifyClass, OutlookBarPanel.User, OutlookBarPanel.Calendar.SelectionStart));
            // Receives this panel itself, whose public FollowUps, DisplayUser and CurrentDate
            // properties expose the listed data.
            popupMenu.MenuCommands.Add(new PrintFollowUpMenuCommand(this));
            popupMenu.MenuCommands.Add(new SeparatorMenuCommand());
            // add the popup menu commands
            ArrayList menuCommands = selectedActivity.Source.GetMenuCommands(selectedActivity.Info, infoDes);
            if (menuCommands != null && menuCommands.Count > 0)
            {
                popupMenu.MenuCommands.AddRange(menuCommands);
            }
            popupMenu.TrackPopup(summaryListView, summaryListView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }
        private void OnDigestLaunch(object sender, EventArgs e)
        {
            if (summaryListView.SelectedItems.Count == 0)
            {
                return;
            }
            // get the activity for the selected item
            ActivityInfo selectedActivity = ((ActivityListViewItem)summaryListView.SelectedItems[0]).Activity;
            // The source decides how to open the item; false is passed as OnLaunch's second
            // argument.
            selectedActivity.Source.OnLaunch(selectedActivity.Info, false);
        }
        /// <summary>
        /// Acts only when a box becomes checked, the item is an ActivityListViewItem and its
        /// follow-up is not already complete. The user is asked to confirm before anything is
        /// changed.
        /// </summary>
        private void OnDigestChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }
            ActivityListViewItem item = e.Item as ActivityListViewItem;
            if (item == null)
            {
                return;
            }
            if (!item.Checked)
            {
                return;
            }
            IFollowUpInfo info = item.Activity.Info as IFollowUpInfo;
            if (info == null || info.FollowUp == FollowUpType.Complete)
            {
                return;
            }
            if (MessageBox.Show("Are you sure this Follow Up has been Completed?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                // Unchecking raises ItemChecked again; that second call returns at the Checked
                // test, so the prompt does not reappear.
                item.Checked = false;
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // take our stored item, flag it as having the green flag
            info.FollowUp = FollowUpType.Complete;
            if (!item.Activity.Source.SetFollowUp(info, Authentication.Instance.LoggedOnUser))
            {
                MessageBox.Show("It was not possible to Complete this Follow Up at this point. Please try again and if the problem persists contact a member of technical support.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // On success an UPDATE notification is raised for the source's notify class, so
            // listeners such as registered event sinks can react to the change.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(item.Activity.Source.NotifyClass, NotificationType.UPDATE, info));
        }
        /// <summary>
        /// Kicks off a load 
        /// </summary>
        /// <param name="sender">The checkbox that was checked</param>
        /// <param name="e"></param>
        private void OnFilterChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // Setting the flag first is what lets the re-check path in LoadForFilterChange get
            // past the filtersChanged guard in LoadForCurrentView.
            filtersChanged = true;
            LoadForFilterChange(checkBox);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disconnect us from all our notifications
            bool usingCookies = this.cookies != null;
            // Unregister failures are swallowed so that preference saving and base disposal still
            // run. The list is then cleared, so a second Dispose finds no cookies to unregister.
            if (usingCookies)
            {
                try
                {
                    foreach (Int32 cookie in this.cookies)
                    {
                        BusinessAdapter.Instance.Notification.Unregister(cookie);
                    }
                }
                catch (Exception)
                {
                    // do nothing
                }
                this.cookies.Clear();
            }
            // save the user configuration
            summaryListView.SavePreferences(P_FOLLOWUP_LIST);
            // Preferences are saved on every Dispose call, whether disposing is true or false.
            propertiesListView.SavePreferences(P_FOLLOWUP_PROPERTIES_LIST);
            summaryPanel.SavePreferences(P_FOLLOWUP_SUMMARY_PANEL);
            bottomPanel.SavePreferences(P_FOLLOWUP_BOTTOM_PANEL);
            fillPanel.SavePreferences(P_FOLLOWUP_FILL_PANEL);
            filterPanel.SavePreferences(P_FOLLOWUP_FILTER_PANEL);
            rightFillPanel.SavePreferences(P_FOLLOWUP_RIGHTFILL_PANEL);
            // The designer container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateHeader = new System.Windows.Forms.ColumnHeader();
            this.alertHeader = new System.Windows.Forms.ColumnHeader();
            this.DescriptionHeader = new System.Windows.Forms.ColumnHeader();
            this.typeHeader = new System.Windows.Forms.ColumnHeader();
            this.bottomPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.rightFillPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.filterPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.filterGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.propertiesPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.messageGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.messageText = new System.Windows.Forms.TextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.summaryPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.fillPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.bottomPanel.SuspendLayout();
            this.rightFillPanel.SuspendLayout();
            this.filterPanel.SuspendLayout();
            this.messageGroup.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateHeader
            // 
            this.dateHeader.Text = "Date";
            this.dateHeader.Width = 94;
            // 
            // alertHeader
            // 
            this.alertHeader.Text = "Alerts";
            this.alertHeader.Width = 81;
            // 
            // DescriptionHeader
            // 
            this.DescriptionHeader.Text = "Description";
            this.DescriptionHeader.Width = 484;
            // 
            // typeHeader
            // 
            this.typeHeader.Text = "Category";
            this.typeHeader.Width = 96;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.rightFillPanel);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 718);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(752, 130);
            this.bottomPanel.TabIndex = 0;
            // 
            // rightFillPanel
            // 
            this.rightFillPanel.Controls.Add(this.messageGroup);
            this.rightFillPanel.Controls.Add(this.splitter2);
            this.rightFillPanel.Controls.Add(this.propertiesPanel);
            this.rightFillPanel.Controls.Add(this.splitter3);
            this.rightFillPanel.Controls.Add(this.filterPanel);
            this.rightFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightFillPanel.Location = new System.Drawing.Point(0, 0);
            this.rightFillPanel.Name = "rightFillPanel";
            this.rightFillPanel.Size = new System.Drawing.Size(752, 130);
            this.rightFillPanel.TabIndex = 2;
            // 
            // filterPanel
            // 
            this.filterPanel.Controls.Add(this.filterGroup);
            this.filterPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.filterPanel.Location = new System.Drawing.Point(0, 0);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(102, 130);
            this.filterPanel.TabIndex = 0;
            // 
            // filterGroup
            // 
            this.filterGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterGroup.Location = new System.Drawing.Point(0, 0);
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Size = new System.Drawing.Size(102, 130);
            this.filterGroup.TabIndex = 4;
            this.filterGroup.TabStop = false;
            this.filterGroup.Text = "View";
            // 
            // splitter3
            // 
            this.splitter3.Location = new System.Drawing.Point(102, 0);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(3, 130);
            this.splitter3.TabIndex = 1;
            this.splitter3.TabStop = false;
            // 
            // propertiesPanel
            // 
            this.propertiesPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.propertiesPanel.Location = new System.Drawing.Point(105, 0);
            this.propertiesPanel.Name = "propertiesPanel";
            this.propertiesPanel.Size = new System.Drawing.Size(240, 130);
            this.propertiesPanel.TabIndex = 2;
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(345, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 130);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            // 
            // messageGroup
            // 
            this.messageGroup.Controls.Add(this.messageText);
            this.messageGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageGroup.Location = new System.Drawing.Point(348, 0);
            this.messageGroup.Name = "messageGroup";
            this.messageGroup.Size = new System.Drawing.Size(404, 130);
            this.messageGroup.TabIndex = 5;
            this.messageGroup.TabStop = false;
            this.messageGroup.Text = "Message";
            // 
            // messageText
            // 
            this.messageText.BackColor = System.Drawing.SystemColors.Window;
            this.messageText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageText.Location = new System.Drawing.Point(3, 16);
            this.messageText.Multiline = true;
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            this.messageText.Size = new System.Drawing.Size(398, 111);
            this.messageText.TabIndex = 0;
            this.messageText.ScrollBars = ScrollBars.Vertical;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 715);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(752, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // summaryPanel
            // 
            this.summaryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryPanel.Location = new System.Drawing.Point(0, 0);
            this.summaryPanel.Name = "summaryPanel";
            this.summaryPanel.Size = new System.Drawing.Size(752, 715);
            this.summaryPanel.TabIndex = 2;
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.summaryPanel);
            this.fillPanel.Controls.Add(this.splitter1);
            this.fillPanel.Controls.Add(this.bottomPanel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(752, 848);
            this.fillPanel.TabIndex = 4;
            // 
            // ToDoFeatureFormPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.fillPanel);
            this.Name = "ToDoFeatureFormPanel";
            this.Size = new System.Drawing.Size(752, 848);
            this.bottomPanel.ResumeLayout(false);
            this.rightFillPanel.ResumeLayout(false);
            this.filterPanel.ResumeLayout(false);
            this.messageGroup.ResumeLayout(false);
            this.messageGroup.PerformLayout();
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
