/*
 * Defines a workflow activity that schedules a call-log entry, either by asking resolved users to
 * fill in the call or by creating it directly. Subject and Message are aliases for Title and
 * Description. Both, together with the category, are text-substituted against the workflow
 * instance's source object before use. With Prompt set, which the constructor does by default, one
 * create-call request is issued and confirmed per user and the activity stays Executing. Without
 * it, a single call is created through the call-log session for the first user and the activity
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;
using CMS.Config;
using CMS.Ui.Workflow.Editors;
using CMS.Business.CallLog;

namespace CMS.Ui.Workflow.Activities
{
    [Designer(typeof(CallLogActivityDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(CallLogActivityValidatorV2))]
    public class CallLogActivityV2 : AActivityV2
    {
        public static readonly DependencyProperty CallLogCategoryProperty = DependencyProperty.Register("CallLogCategory", typeof(String), typeof(CallLogActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        public static readonly DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(Boolean), typeof(CallLogActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Subject and Message store nothing themselves; they read and write Title and Description,
        /// which are hidden from the property grid so each value is edited once under the Call
        /// category.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Editor(typeof(TextTypeEditor), typeof(UITypeEditor)), Category("Call"), Browsable(true), Description("This is the subject for the Call that will be created."), DefaultValue("")]
        public String Subject { get { return Title; } set { Title = value; } }
        [RefreshProperties(RefreshProperties.Repaint), Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor)), Category("Call"), Browsable(true), Description("This is the message for the Call that will be created."), DefaultValue("")]
        public String Message { get { return Description; } set { Description = value; } }
        [RefreshProperties(RefreshProperties.Repaint), Category("Call"), Browsable(true), Description("This is the Call Log category for the Call that will be created."), DefaultValue("")]
        public String CallLogCategory { get { return (String)GetValue(CallLogCategoryProperty); } set { SetValue(CallLogCategoryProperty, value); } }
        [RefreshProperties(RefreshProperties.Repaint), Category("Call"), Browsable(true), Description("This indicates whether or not the user should be prompted to fill out the call details or if it should be automated."), DefaultValue("")]
        public Boolean Prompt { get { return (Boolean)GetValue(PromptProperty); } set { SetValue(PromptProperty, value); } }
        [Browsable(false)]
        public override String Title { get { return base.Title; } set { base.Title = value; } }
        [Browsable(false)]
        public override String Description { get { return base.Description; } set { base.Description = value; } }
        [Browsable(false)]
        public override String Category
        {
            get
            {
                return "Diary";
            }
        }
        /// <summary>
        /// Adds the earlier CallLogActivity type to the list the base returns.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                var ancestry = base.Ancestry;
                ancestry.Add(typeof(CallLogActivity));
                return ancestry;
            }
        }
        /// <summary>
        /// Prompt is set after InitializeComponent, so a new activity defaults to asking the user.
        /// </summary>
        public CallLogActivityV2()
        {
            this.InitializeComponent();
            this.Prompt = true;
        }
        public void InitializeComponent()
        {
            Title = toolboxName = "Schedule a Call";
            CallLogCategory = String.Empty;
        }
        /// <summary>
        /// Reads the configuration flag on every access, with true passed as the default.
        /// </summary>
        public override bool IsEnabled { get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.calllog.activity", true); } }
        /// <summary>
        /// Any exception from the real work is logged and the activity closes instead of faulting
        /// the workflow.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }
        /// <summary>
        /// Closes without action when no user is resolved or no instance record exists.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<IUserInfo> users = Users;
            if (users == null || users.Count == 0) return ActivityExecutionStatus.Closed;
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null) return ActivityExecutionStatus.Closed;

            // Subject, message and category are substituted in one call; output indices 0 to 2
            // depend on this order.
            var textItems = new List<String> { Subject, Message, CallLogCategory };
            textItems = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textItems);

            var callLogSubject = textItems[0];
            var callLogMessage = textItems[1];
            var callLogCategory = textItems[2];

            if (Prompt)
            {
                // NO_BROADCAST_ID marks a single-user request, tracked against the first user;
                // otherwise the broadcast is tracked against the instance owner.
                if (broadcastId == NO_BROADCAST_ID)
                {
                    TrackData(new UserActionTrackData(users[0], Name, callLogSubject, String.Format(TrackingMessages.REQUEST_CALL_TO_USER, callLogSubject, users[0].FriendlyName)));
                }
                else
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, callLogSubject, String.Format(TrackingMessages.BROADCAST_CALL_TO_USERS, callLogSubject, User)));
                }
                // Each user gets a request with a new id. A failed issue closes the activity, and
                // a confirmation that does not stay Executing ends the loop with that status, so
                // later users are skipped.
                foreach (IUserInfo user in users)
                {
                    IActivityRequestInfo request = new CreateCallLogActivityRequestInfo(UidGenerater.Instance.Next, callLogSubject, callLogMessage, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user);

                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, callLogMessage)) return ActivityExecutionStatus.Closed;

                    ActivityExecutionStatus status = ConfirmRequest(context, request);
                    if (status != ActivityExecutionStatus.Executing) return status;
                }

                // Left Executing while the issued requests are outstanding.
                return ActivityExecutionStatus.Executing;
            }
            else
            {
                // On the automated path only users[0] is used, even when several users were
                // resolved.
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, callLogSubject, String.Format(TrackingMessages.AUTO_CALL, callLogSubject, users[0].FriendlyName)));
                try
                {
                    var callLogMgmtSession = (CallLogMgmtSession)SessionResolver.Resolve(typeof(CallLogMgmtSession), "CallLogMgmtSession");
                    if (callLogMgmtSession == null)
                    {
                        CMSLogger.Logger.Error("It was not possible to get a reference to the Call Log Session.");
                        return ActivityExecutionStatus.Closed;
                    }
                    // The new record uses INVALID_CALLLOG_ID, the current local time, status
                    // NotTaken and type Phone, and passes the instance owner and users[0] as its
                    // two user arguments.
                    var callLogItem = new CallLogInfo(CallLogInfo.INVALID_CALLLOG_ID, callLogSubject, DateTimeUtil.CurrentLocalTime, callLogMessage, instance.InstanceOwner, users[0], instance.SourceObject, CallLogStatus.NotTaken, CallLogType.Phone, callLogCategory, 0);
                    var callLogItems = new System.Collections.ArrayList();
                    callLogItems.Add(callLogItem);
                    // The session takes an ArrayList by ref, so the single item is wrapped in one.
                    callLogMgmtSession.CreateCallLog(ref callLogItems, instance.InstanceOwner);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
                // Whether creation succeeded or its error was logged, the automated path closes
                // the activity, since no request awaits a reply.
                return ActivityExecutionStatus.Closed;
            }
        }
    }
}
