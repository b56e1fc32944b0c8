/*
 * Shows one user's call logs in a list for one chosen view (by case, client, day, week or month,
 * or taken/not taken), and a detail area with the selected call's message and the properties of
 * the entity it is attached to. Initialize stores the user and date range on callLogControl and
 * sets the initialised flag, which LoadForCurrentView needs before it queries BusinessAdapter and
 * refills the list. User and date changes reload the list only for views that don't need a case or
 * client picked. Notifications passed to OnEvent add, update or remove single rows instead of
 * reloading. Handling a call marks it Returned, saves it and publishes an update event. Layout
 * preferences are loaded in OnLoad and saved when the panel is hidden and again in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.CallLog;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Exceptions;
using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Util;


namespace CMS.Ui.Diary.Beta.Features {
    public partial class OldCallLogFeatureFormPanel : OutlookBarFormPanel {
        /// <summary>
        /// Stays false until Initialize gets past its no-change check, so LoadForCurrentView does
        /// nothing when called from OnLoad or the CurrentView setter before that.
        /// </summary>
        private bool initialised = false;

        /// <summary>
        /// Preference keys, each used both to load a layout in OnLoad and to save it in
        /// OnVisibleChanged and Dispose, so load and save must keep using the same key or the
        /// stored layout is lost.
        /// </summary>
        private static string P_CALLLOG_PROPERTIES_LIST = "callLogPropertiesList";
        private static string P_CALLLOG_DETAILS_PANEL = "callLogDetailsPanel";
        private static string P_CALLLOG_MESSAGE_PANEL = "callLogMessagePanel";
        private static string P_CALLLOG_ATTACHMENT_PANEL = "callLogAttachmentPanel";
        private static string P_CALLLOG_SUMMARY_LIST = "callLogList";

        /// <summary>
        /// defaultViewInfo is set from outside through DefaultInfo, and currentViewInfo through
        /// CurrentViewInfo. The view starts as NotTaken.
        /// </summary>
        private IDDInfoDescriptor defaultViewInfo = null;
        private IDDInfoDescriptor currentViewInfo = null;
        private CallLogViews currentView = CallLogViews.NotTaken;


        #region Properties

        /// <summary>
        /// Setting this also goes through the CurrentViewInfo setter, so callLogControl gets the
        /// new descriptor straight away.
        /// </summary>
        public override IDDInfoDescriptor DefaultInfo {
            get {
                return this.defaultViewInfo;
            }
            set {
                defaultViewInfo = value;
                CurrentViewInfo = value;
            }
        }
        /// <summary>
        /// The getter gives defaultViewInfo when it is set, so the setter forwards that value, not
        /// the one it was given, to callLogControl. LoadForCurrentView never writes here, so a
        /// descriptor picked in the selection dialog is used only for that load, and
        /// CurrentlyValidForCreate does not see it.
        /// </summary>
        public IDDInfoDescriptor CurrentViewInfo {
            get {
                if (defaultViewInfo != null) {
                    //DefaultInfo overrides
                    return defaultViewInfo;
                } else {
                    return currentViewInfo;
                }
            }
            set {
                this.currentViewInfo = value;
                this.callLogControl.CurrentViewInfo = this.CurrentViewInfo;
            }
        }
        public CallLogViews CurrentView {
            get {
                return currentView;
            }
            // Case and client views reload every time they are set, even to the same value. Any
            // other view reloads only when it changes: setting AllByDay twice in a row queries
            // once.
            set {
                switch (value) {
                    case CallLogViews.AllByClient:
                    case CallLogViews.AllByCase:
                        //Always reload the By Client & By Case views as the user may change the case\client selection
                        currentView = value;
                        this.LoadForCurrentView();
                        break;
                    default:
                        if (currentView == value)
                            break;
                        currentView = value;
                        this.LoadForCurrentView();
                        break;
                }
            }
        }
        /// <summary>
        /// Fetches the call log dates for the UTC month holding the calendar's SelectionStart,
        /// turns each into a local calendar date and keeps one entry per date. Two calls at 09:00
        /// and 17:00 local time on the same day give one bolded date. Converting to local time can
        /// move a call near midnight UTC onto the day before or after.
        /// </summary>
        private List<DateTime> BoldedDates {
            get {
                List<DateTime> mmreCallLogDates =
                    BusinessAdapter.Instance.CallLog.GetCallLogDates(this.OutlookBarPanel.User, DateTimeUtil.StartOfUtcMonth(base.OutlookBarPanel.Calendar.SelectionStart), DateTimeUtil.EndOfUtcMonth(base.OutlookBarPanel.Calendar.SelectionStart));

                List<DateTime> callLogDates = new List<DateTime>();
                foreach(DateTime cld in mmreCallLogDates) {
                    if (!callLogDates.Contains(DateTimeUtil.ToLocalDt(cld).Date)) {
                        callLogDates.Add(DateTimeUtil.ToLocalDt(cld).Date);
                    }
                }

                return callLogDates;
            }
        }
        #endregion


        #region ctor
        public OldCallLogFeatureFormPanel()
        {
            InitializeComponent();
        }
		#endregion

        #region Overrides
		/// <summary>
		/// Preferences are restored before the first load so the list columns and panel sizes are
		/// set first. The load does nothing until Initialize has run.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad( e );

			this.propertiesListView.AllowColumnReorder = true;

			this.callLogControl.SummaryListView.LoadPreferences( P_CALLLOG_SUMMARY_LIST );
			this.propertiesListView.LoadPreferences( P_CALLLOG_PROPERTIES_LIST );
			this.detailPanel.LoadPreferences( P_CALLLOG_DETAILS_PANEL );
			this.messagePanel.LoadPreferences( P_CALLLOG_MESSAGE_PANEL );
			this.attachmentPanel.LoadPreferences( P_CALLLOG_ATTACHMENT_PANEL );

			this.LoadForCurrentView();
		}
		/// <summary>
		/// Saving when the panel is hidden keeps layout changes across panel switches, not only
		/// when the panel is disposed.
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
        {
            base.OnVisibleChanged(e);

            if (!this.Visible) {
                this.callLogControl.SummaryListView.SavePreferences( P_CALLLOG_SUMMARY_LIST );
                this.propertiesListView.SavePreferences( P_CALLLOG_PROPERTIES_LIST );
                this.detailPanel.SavePreferences( P_CALLLOG_DETAILS_PANEL );
                this.messagePanel.SavePreferences( P_CALLLOG_MESSAGE_PANEL );
                this.attachmentPanel.SavePreferences( P_CALLLOG_ATTACHMENT_PANEL );
            }
        }
		#endregion

		#region Methods
		/// <summary>
		/// Clears the list and properties, runs the query for CurrentView, adds the results, then
		/// refreshes the calendar's bolded dates and logs how long it took.
		/// </summary>
		private void LoadForCurrentView()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (!initialised) return;

            this.callLogControl.Clear();
            this.propertiesListView.Items.Clear();

            // Check boxes appear only in the NotTaken view.
            this.callLogControl.CheckBoxes = this.CurrentView == CallLogViews.NotTaken;

            DateTime debugTime = DateTime.Now;
            ArrayList calls = null;

            IDDInfoDescriptor descriptor;


            switch (this.CurrentView) {
                // With no DefaultInfo, a dialog limited to cases asks which case to show.
                // Cancelling returns with the list already cleared and the bolded dates left as
                // they were.
                case CallLogViews.AllByCase:
                    descriptor = this.defaultViewInfo;

                    //If the default info doesn't exist then popup the case\client selection form.
                    if (descriptor == null) {
                        DiaryAttachmentSelectionForm form = new DiaryAttachmentSelectionForm();
                        form.StartPosition = FormStartPosition.CenterParent;
                        form.ClientsOnly = false;
                        form.CasesOnly = true;
                        form.InitializeData();
                        if (form.ShowDialog() == DialogResult.Cancel)
                            return;

                        descriptor = form.InfoDescriptor;
                    }

                    // The cast uses as, so a descriptor that is not a case descriptor reaches
                    // GetAllCallLogs as null.
                    calls = IteratorUtil.GetAllAndRelease(
                        BusinessAdapter.Instance.CallLog.GetAllCallLogs(descriptor as ICaseInfoDescriptor));
                    break;

                // Same as AllByCase, but the dialog offers clients only and the descriptor is cast
                // to a client descriptor.
                case CallLogViews.AllByClient:
                    descriptor = this.defaultViewInfo;

                    //If the default info doesn't exist then popup the case\client selection form.
                    if (descriptor == null) {
                        var form = new DiaryAttachmentSelectionForm();
                        form.StartPosition = FormStartPosition.CenterParent;
                        form.ClientsOnly = true;
                        form.InitializeData();

                        if (form.ShowDialog() == DialogResult.Cancel)
                            return;

                        descriptor = form.InfoDescriptor;
                    }

                    calls = IteratorUtil.GetAllAndRelease(
                        BusinessAdapter.Instance.CallLog.GetAllCallLogs(descriptor as IClientInfoDescriptor));
                    break;

                // The range runs from the start of SelectionStart's day to the end of
                // SelectionEnd's day, so picking Monday to Wednesday loads all three days. The
                // month and week views use only SelectionStart.
                case CallLogViews.AllByDay:
                    calls = IteratorUtil.GetAllAndRelease(
                        BusinessAdapter.Instance.CallLog.GetAllCallLogs(
                            this.OutlookBarPanel.User,
                            DateTimeUtil.StartOfUtcDay(base.OutlookBarPanel.Calendar.SelectionStart),
                            DateTimeUtil.EndOfUtcDay(base.OutlookBarPanel.Calendar.SelectionEnd)));
                    break;

                case CallLogViews.AllByMonth:
                    calls = IteratorUtil.GetAllAndRelease(
                        BusinessAdapter.Instance.CallLog.GetAllCallLogs(
                            this.OutlookBarPanel.User,
                            DateTimeUtil.StartOfUtcMonth(base.OutlookBarPanel.Calendar.SelectionStart),
                            DateTimeUtil.EndOfUtcMonth(base.OutlookBarPanel.Calendar.SelectionStart)));
                    break;

                case CallLogViews.AllByWeek:
                    calls = IteratorUtil.GetAllAndRelease(
                        BusinessAdapter.Instance.CallLog.GetAllCallLogs(
                            this.OutlookBarPanel.User,
                            DateTimeUtil.StartOfUtcWeek(base.OutlookBarPanel.Calendar.SelectionStart),
                            DateTimeUtil.EndOfUtcWeek(base.OutlookBarPanel.Calendar.SelectionStart)));
                    break;

                // No date range here: every not-taken call for the user is loaded, however old.
                case CallLogViews.NotTaken:
                    calls = IteratorUtil.GetAllAndRelease(
                        BusinessAdapter.Instance.CallLog.GetAllCallLogs(outlookBarPanel.User, CallLogStatus.NotTaken));
                    break;

                // The date filter is done by the query and the status filter by the Where on the
                // loaded calls.
                case CallLogViews.Taken:
                    // This query loads the calls in the selected day range and keeps those whose
                    // status is anything other than NotTaken.
                    calls = IteratorUtil.GetAllAndRelease(
                        BusinessAdapter.Instance.CallLog.GetAllCallLogs(outlookBarPanel.User,
                            DateTimeUtil.StartOfUtcDay(base.OutlookBarPanel.Calendar.SelectionStart),
                            DateTimeUtil.EndOfUtcDay(base.OutlookBarPanel.Calendar.SelectionEnd)));
                    calls = new ArrayList(calls.Cast<CallLogInfo>().Where(c => c.Status != CallLogStatus.NotTaken).ToArray());
                    break;
                
            }

            // calls stays null only when CurrentView matches none of the cases above.
            if (calls != null) {
                this.AddCallLogs(calls);
            }
            
            base.OutlookBarPanel.BoldedDates = this.BoldedDates;
            // The tick difference is turned into seconds through TimeSpan, so 15,000,000 ticks
            // logs 1.5.
            CMSLogger.Logger.Debug(String.Format("Load Call Logs with bold dates took {0} seconds to process.", new TimeSpan(DateTime.Now.Ticks - debugTime.Ticks).TotalSeconds));
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Wrapper for the add range method
        /// </summary>
        private void AddCallLogs(ArrayList callLogs) {
            callLogControl.AddRange(callLogs);
        }

        /// <summary>
        /// Applies one notification to the list without a reload. Objects that are not call logs
        /// are ignored, and creates that don't belong to the current view are dropped.
        /// </summary>
        public override void OnEvent(ObjectEventArgs e)
        {
            base.OnEvent(e);

            CallLogInfo callLogInfo = e.EventObject as CallLogInfo;
            if (callLogInfo == null) return;

            if (e.EventType == NotificationType.CREATE && !this.CurrentlyValidForCreate(callLogInfo))
                return;

            // A call moved out of NotTaken leaves the NotTaken view, and one moved back to
            // NotTaken leaves the Taken view. These removals run before the switch, so the UPDATE
            // case below still calls Update for the same call.
            if (e.EventType == NotificationType.UPDATE
                && this.CurrentView == CallLogViews.NotTaken
                && callLogInfo.Status != CallLogStatus.NotTaken) {
                this.callLogControl.Remove(callLogInfo);
            }

            if (e.EventType == NotificationType.UPDATE
                && this.CurrentView == CallLogViews.Taken
                && callLogInfo.Status == CallLogStatus.NotTaken) {
                this.callLogControl.Remove(callLogInfo);
            }

            switch(e.EventType)
            {
                case NotificationType.CREATE:
                    this.callLogControl.Add(callLogInfo);
                    break;
                case NotificationType.DELETE:
                    this.callLogControl.Remove(callLogInfo);
                    break;
                case NotificationType.UPDATE:
                    this.callLogControl.Update(callLogInfo);
                    break;
            }
        }
        /// <summary>
        /// Decides whether a newly created call belongs in the current view, using the same rules
        /// as the queries in LoadForCurrentView. Date views compare the start of the day, week or
        /// month of SelectionStart with that of the call's When in local time, and also need the
        /// call to be addressed to the panel's user. A call at 23:30 local on the 10th matches a
        /// day view whose SelectionStart is the 10th. Views not listed here reject every create.
        /// </summary>
        private bool CurrentlyValidForCreate(CallLogInfo callLogInfo)
        {
            if (callLogInfo == null)
                return false;
            switch (currentView)
            {
                case CallLogViews.AllByClient:
                case CallLogViews.AllByCase:
                    // Case and client views match on the descriptor ID, so a call with no attached
                    // entity, or a view with no descriptor, never matches.
                    if (CurrentViewInfo == null || callLogInfo.InfoDescriptor == null || callLogInfo.InfoDescriptor.ID != this.CurrentViewInfo.ID)
                        return false;
                    break;
                case CallLogViews.AllByDay:
                    if (DateTimeUtil.StartOfDay(outlookBarPanel.Calendar.SelectionStart) != DateTimeUtil.StartOfDay(DateTimeUtil.ToLocalDt(callLogInfo.When)) || outlookBarPanel.User.ID != callLogInfo.To.ID)
                        return false;
                    break;
                case CallLogViews.AllByMonth:
                    if (DateTimeUtil.StartOfMonth(outlookBarPanel.Calendar.SelectionStart) != DateTimeUtil.StartOfMonth(DateTimeUtil.ToLocalDt(callLogInfo.When)) || outlookBarPanel.User.ID != callLogInfo.To.ID)
                        return false;
                    break;
                case CallLogViews.AllByWeek:
                    if (DateTimeUtil.StartOfWeek(outlookBarPanel.Calendar.SelectionStart) != DateTimeUtil.StartOfWeek(DateTimeUtil.ToLocalDt(callLogInfo.When)) || outlookBarPanel.User.ID != callLogInfo.To.ID)
                        return false;
                    break;
                case CallLogViews.NotTaken:
                    if (callLogInfo.Status != CallLogStatus.NotTaken || callLogInfo.To.ID != base.OutlookBarPanel.User.ID)
                        return false;
                    break;
                case CallLogViews.Taken:
                    if (callLogInfo.Status == CallLogStatus.NotTaken || callLogInfo.To.ID != base.OutlookBarPanel.User.ID)
                        return false;
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Base initialisation runs first, then the method returns early if the user (compared by
        /// reference) and both dates are unchanged. Case and client views are not reloaded here,
        /// because loading them can open the selection dialog.
        /// </summary>
        public override void Initialize(IUserInfo userInfo, DateTime start, DateTime end)
        {
            try
            {
                base.Initialize(userInfo, start, end);

                //bail out if we're already initialised
                if (this.callLogControl.CurrentUser == userInfo && this.callLogControl.CurrentStartDate == start && this.callLogControl.CurrentEndDate == end)
                    return;

                this.callLogControl.CurrentUser = userInfo;
                this.callLogControl.CurrentStartDate = start;
                this.callLogControl.CurrentEndDate = end;
                initialised = true;

                if (CurrentView != CallLogViews.AllByCase && CurrentView != CallLogViews.AllByClient)
                    this.LoadForCurrentView();

            }
            catch (NotAuthorizedException notEx)
            {
                // A NotAuthorizedException from the base call or the load is logged and shown as a
                // warning, with the domain name as the caption, instead of being thrown further.
                CMSLogger.Logger.Error(notEx);
                MessageBox.Show("You do not have permission to view these Call Logs", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Only the first user in the list is used, and none when the list is empty. The reference
        /// comparison skips a reload when that user is unchanged.
        /// </summary>
        public override void OnUserChanged(List<IUserInfo> userInfos)
        {
            base.OnUserChanged(userInfos);
            if (callLogControl.CurrentUser == userInfos.FirstOrDefault()) return;

            this.callLogControl.CurrentUser = userInfos.FirstOrDefault();

            if (CurrentView != CallLogViews.AllByCase && CurrentView != CallLogViews.AllByClient)
                this.LoadForCurrentView();
        }
        /// <summary>
        /// Skips the reload when the range is unchanged. Like Initialize, it leaves case and client
        /// views alone so no dialog opens.
        /// </summary>
        public override void OnDateChanged(DateTime start, DateTime end)
        {
            base.OnDateChanged(start, end);

            if (this.callLogControl.CurrentStartDate == start && this.callLogControl.CurrentEndDate == end)
                return;

            this.callLogControl.CurrentStartDate = start;
            this.callLogControl.CurrentEndDate = end;

            if (CurrentView != CallLogViews.AllByCase && CurrentView != CallLogViews.AllByClient)
                this.LoadForCurrentView();
        }
        
        /// <summary>
        /// Fills the detail area for the selected call, or clears it when the selection is null. A
        /// call with a follow-up flag of type T and note N shows as "[Flag: T - N]    " followed by
        /// the message body. The note part is left out when the note is empty.
        /// </summary>
        private void OnSelectedCallLogChanged(CallLogInfo callLogInfo)
        {
            this.propertiesListView.Items.Clear();

            if (callLogInfo == null)
            {
                this.messageText.Text = String.Empty;
                return;
            }

            StringBuilder messageBody = new StringBuilder();
            
            IFollowUpInfo followUp = callLogInfo;
            if (followUp != null && followUp.FollowUp != FollowUpType.None)
            {
                messageBody.Append("[Flag: ");
                messageBody.Append(followUp.FollowUp.ToString());
                if (followUp.FollowUpNote != string.Empty)
                {
                    messageBody.Append(" - ");
                    messageBody.Append(followUp.FollowUpNote);
                }
                messageBody.Append("]    ");
            }

            messageBody.Append(callLogInfo.MessageBody);
            this.messageText.Text = messageBody.ToString();


            // Properties are shown only when the call is attached to an entity, and are looked up
            // by that entity's model id and ID.
            if (callLogInfo.InfoDescriptor != null)
                this.propertiesListView.DisplayProperties = EntityUtil.GetSummaryAttributes(callLogInfo.InfoDescriptor.ModelId, callLogInfo.InfoDescriptor.ID);
        }
        /// <summary>
        /// Marks the call Returned, saves it as the logged-on user and passes an UPDATE event to
        /// EventSinkResponse. If that event reaches OnEvent while the NotTaken view is shown, the
        /// new status removes the row.
        /// </summary>
        private void OnCallLogHandled(CallLogInfo callLogInfo)
        {
            if (callLogInfo == null)
                return;

            Cursor.Current = Cursors.WaitCursor;

            callLogInfo.Status = CallLogStatus.Returned;
            CMSLogger.Logger.Debug("Updating the Call Log " + callLogInfo.ID.ToString() + ":" + callLogInfo.Subject + " to Returned"); 
            BusinessAdapter.Instance.CallLog.UpdateCallLog(callLogInfo, Authentication.Instance.LoggedOnUser);
            EventSinkResponse.Instance.Respond( new LocalObjectEventArgs( NotificationClass.CALLLOG, NotificationType.UPDATE, callLogInfo ) );
            CMSLogger.Logger.Debug( "    Call Log updated and local event fired" );
        }
		#endregion


		#region Overrides
		/// <summary>
		/// Preferences are saved before base.Dispose, while the child controls and their layout
		/// still exist.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			this.callLogControl.SummaryListView.SavePreferences( P_CALLLOG_SUMMARY_LIST );
			this.propertiesListView.SavePreferences( P_CALLLOG_PROPERTIES_LIST );
			this.detailPanel.SavePreferences( P_CALLLOG_DETAILS_PANEL );
			this.messagePanel.SavePreferences( P_CALLLOG_MESSAGE_PANEL );
			this.attachmentPanel.SavePreferences( P_CALLLOG_ATTACHMENT_PANEL );

			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion


		#region Fields
		private System.ComponentModel.IContainer components = null;
		#endregion
	}
}
