/*
 * Base for workflow sequence activities that must have a user assigned before they do their own
 * work. The execution entry point first reads a start-at record to decide whether the step is
 * skipped, entered only to reach an inner start point, or run normally. A normal run looks for a
 * user in this order: a stored assignment, a source-object attribute, a named user, the team,
 * automatic assignment, and finally a request to a person that is awaited on a workflow queue.
 * Once a user is settled, the choice is stored for this instance and activity, the user may join
 * the team, and ContinueAfterUserResolve hands control to the subclass. The class is also its own
 * type descriptor: it hides some designer properties and reformats display names.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Text;
using System.Workflow.ComponentModel;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Data.Workflow;

using CMS.Ui.Workflow.Editors;
using System.Workflow.Runtime;
using System.Workflow.Activities;



namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// References:
    /// http://blogs.msdn.com/b/endpoint/archive/2009/02/10/notes-from-integration-world.aspx
    /// </summary>
    public abstract class ASequenceActivityV2 : System.Workflow.Activities.SequenceActivity, IActivityInfoV2, ICustomTypeDescriptor
    {
        /// <summary>
        /// Designer values live in dependency properties registered against this type, so each
        /// activity instance holds its own value; the CLR properties below only wrap GetValue and
        /// SetValue around them.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ASequenceActivityV2));
        public static DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ASequenceActivityV2));
        public static DependencyProperty UserProperty = DependencyProperty.Register("User", typeof(string), typeof(ASequenceActivityV2));
        public static DependencyProperty UserIdProperty = DependencyProperty.Register("UserId", typeof(string), typeof(ASequenceActivityV2));
        /// <summary>
        /// Broadcast, TeamMember and Automatic are bool-typed; their getters return false when no
        /// bool value has been stored.
        /// </summary>
        public static DependencyProperty BroadcastProperty = DependencyProperty.Register("Broadcast", typeof(bool), typeof(ASequenceActivityV2));
        public static DependencyProperty TeamMemberProperty = DependencyProperty.Register("TeamMember", typeof(bool), typeof(ASequenceActivityV2));
        public static DependencyProperty AutomaticProperty = DependencyProperty.Register("Automatic", typeof(bool), typeof(ASequenceActivityV2));
        /// <summary>
        /// UserAttribute names an attribute on the workflow's source object that holds the user;
        /// UseUserAttribute counts it as active only when its Attribute text is not empty.
        /// </summary>
        public static DependencyProperty UserAttributeProperty = DependencyProperty.Register("UserAttribute", typeof(BranchAttribute), typeof(ASequenceActivityV2));
        public static DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(ASequenceActivityV2));

        /// <summary>
        /// Returned by ToolboxName; this class never assigns it, so it stays empty unless a derived
        /// type sets it.
        /// </summary>
        protected string toolboxName = string.Empty;
        /// <summary>
        /// Exposed read-only through SubWorkflow and stays null unless a derived type assigns it.
        /// </summary>
        protected IDocumentInfo subWorkflow = null;
        /// <summary>
        /// Holds the broadcast registration ID made by the Users getter; -1 means there is no
        /// registration, and each read of Users resets it to -1 before deciding.
        /// </summary>
        protected int broadcastId = -1;
        /// <summary>
        /// Overrides for GetPropertyDisplayName, keyed by the descriptor's display name; an entry
        /// here wins over the automatic spacing of camel-case names.
        /// </summary>
        protected Dictionary<string, string> propertyDisplayNames = new Dictionary<string, string>();

        /// <summary>
        /// Designer constructor: Title takes the current Name, and every other designer value is
        /// written out so the string getters do not return unset values; User is also relabelled
        /// "User Security" in the property grid.
        /// </summary>
        public ASequenceActivityV2()
        {
            Title = Name;
            Description = string.Empty;
            User = string.Empty;
            UserId = string.Empty;
            Broadcast = false;
            TeamMember = false;
            UserAttribute = null;
            UserName = string.Empty;
            propertyDisplayNames["User"] = "User Security";
        } // ASequenceActivityV2()

        /// <summary>
        /// Only Title is set here, so User, Description and UserName may read as null, and the
        /// "User Security" label is not registered.
        /// </summary>
        public ASequenceActivityV2(string name)
            : base(name)
        {
            Title = Name;
        } // ASequenceActivityV2()

        [Category("User")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Editor(typeof(UserRoleTypeEditor), typeof(UITypeEditor))]
        [Description("This is the security role of the User required to execute this Activity.")]
        public virtual string User
        {
            get { return (string)GetValue(UserProperty); }
            set { SetValue(UserProperty, value); }
        } // User
        
        [Category("User")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the security role of the User required to execute this Activity.")]
        public virtual string UserId
        {
            get 
            {
                // Null is turned into an empty string on both read and write, so role and ID
                // comparisons in RequestingUser and HasActivityUser never get a null UserId from
                // this property.
                string text = (string)GetValue(UserIdProperty);
                return string.IsNullOrEmpty(text) ? string.Empty : text;
            } // get

            set { SetValue(UserIdProperty, string.IsNullOrEmpty(value) ? string.Empty : value); }
        } // UserId

        [Category("User")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Description("This determines whether or not the user assigned to this activity will be permanently assigned to the Team for subsequent tasks for this User:UserId pair.")]
        public virtual bool TeamMember
        {
            get
            {
                object value = GetValue(TeamMemberProperty);
                // Returns false when the value is unset or is not a bool, for example on an
                // activity built with the name-only constructor.
                return value != null && value is bool ? (bool)value : false;
            } // get

            set { SetValue(TeamMemberProperty, value); }
        } // TeamMember

        [Category("User\\Assignment")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Description("This determines if this task is given to a specific user, or broadcast to all users.")]
        public virtual bool Broadcast
        {
            get
            {
                object value = GetValue(BroadcastProperty);
                return value != null && value is bool ? (bool)value : false;
            } // get

            set { SetValue(BroadcastProperty, value); }
        } // Broadcast

        /// <summary>
        /// Unlike the other designer properties this one has no explicit Browsable attribute;
        /// RefreshProperties.Repaint redraws the grid after a change, and DefaultValue(null) marks
        /// null as "no attribute".
        /// </summary>
        [Category("User\\Assignment")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Description("This is the attribute of the Source Object that will be used to execute this activity")]
        public BranchAttribute UserAttribute
        {
            get { return (BranchAttribute)GetValue(UserAttributeProperty); }
            set { SetValue(UserAttributeProperty, value); }
        } // UserAttribute

        /// <summary>
        /// UserName is a second way to pick a user: RequestUserResolve uses it only when no user
        /// attribute is configured, and if it is set, _ExecuteNoStartAt skips the team lookup.
        /// </summary>
        [Category("User\\Assignment")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the name of the person responsible for executing the activity.")]
        public string UserName
        {
            get { return (string)GetValue(UserNameProperty); }
            set { SetValue(UserNameProperty, value); }
        } // UserName

        /// <summary>
        /// Automatic is read only by RequestUserResolve, and only after the attribute, named-user
        /// or team lookup has found nobody.
        /// </summary>
        [Category("User\\Assignment")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Description("This signals whether the assignment of a User to a team should be automatically determined by the workflow engine.")]
        public virtual bool Automatic
        {
            get
            {
                object value = GetValue(AutomaticProperty);
                return value != null && value is bool ? (bool)value : false;
            } // get

            set { SetValue(AutomaticProperty, value); }
        } // Automatic

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        public virtual string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        } // Title

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [Description("This is where you have the opportunity to provide detailed instructions, to help complete this particular activity.")]
        public virtual string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        } // Description

        /// <summary>
        /// ToolboxName and Version are read-only browsable values; Version is the fixed text "2"
        /// for every activity derived from this base.
        /// </summary>
        [Category("Information")]
        [Browsable(true)]
        public virtual string ToolboxName
        {
            get { return toolboxName; }
        } // ToolboxName

        [Category("Information")]
        [Browsable(true)]
        public virtual string Version
        {
            get { return "2"; }
        } // Version

        /// <summary>
        /// Hidden from the grid, because GetProperties drops every descriptor that is not
        /// browsable.
        /// </summary>
        [Browsable(false)]
        public virtual IDocumentInfo SubWorkflow
        {
            get { return subWorkflow; }
        } // SubWorkflow

        /// <summary>
        /// Each read returns a new empty list, so adding to the result changes nothing that is
        /// stored.
        /// </summary>
        [Browsable(false)]
        public virtual List<Type> Ancestry
        {
            get { return new List<Type>(); }
        } // Ancestry

        /// <summary>
        /// Gives the instance ID only while this activity is Executing and Guid.Empty in every
        /// other state; the Users getter passes this value to SetBroadcastUser.
        /// </summary>
        [Browsable(false)]
        public virtual Guid WorkflowInstance
        {
            get { return ExecutionStatus == ActivityExecutionStatus.Executing ? WorkflowInstanceId : Guid.Empty; }
        } // WorkflowInstance

        /// <summary>
        /// Always false in this base; the property is virtual so derived types can report
        /// otherwise.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabled
        {
            get { return false; }
        } // IsEnabled

        /// <summary>
        /// Builds the list of users who should get this task. With Broadcast on, an existing
        /// broadcast user is returned alone; otherwise every active user holding the User role is
        /// listed. No such users records a tracking entry and returns null. Exactly one user is
        /// returned with broadcastId left at -1. Two or more get a new broadcastId and a broadcast
        /// entry registered with the empty user, waiting for someone to take the task. Without
        /// Broadcast, the result is the single AssignedUser, or null after tracking that none was
        /// found.
        /// </summary>
        [Browsable(false)]
        protected List<IUserInfo> Users
        {
            get
            {
                List<IUserInfo> retval = new List<IUserInfo>();

                // Reset first so an ID from an earlier read never carries into this result.
                broadcastId = -1;

                IUserInfo assignedUser;

                if (Broadcast)
                {
                    // With Broadcast set, AssignedUser reads the broadcast user for this instance
                    // and activity, so a task someone has already taken goes only to them.
                    if (AssignedUser != null)
                    {
                        retval.Add(AssignedUser);
                    } // if
                    else
                    {
                        ArrayList users = IteratorUtil.GetAllAndRelease(WorkflowInstanceDataManager.Instance.UserSession.GetAllActiveUsers(User));
                        retval.AddRange((IUserInfo[])users.ToArray(typeof(IUserInfo)));

                        if (retval.Count == 0)
                        {
                            TrackData(new UserActionTrackData(UserInfo.EmptyUser, Name, Title, string.Format("Cannot broadcast '{0}' as there are no users of type '{1}'", Title, User)));
                            return null;
                        } // if
                        else if (retval.Count != 1)
                        {
                            // For example, three active users with the role get a new ID here; the
                            // broadcast record is keyed by WorkflowInstance, which is Guid.Empty
                            // unless this activity is executing at the time.
                            broadcastId = UidGenerater.Instance.Next;
                            WorkflowInstanceDataManager.Instance.SetBroadcastUser(WorkflowInstance, new WorkflowInstanceBroadcastUser(broadcastId, TeamMember, Name, UserInfo.EmptyUser, User, UserId));
                        } // else
                    } // else
                } // if
                else
                {
                    if ((assignedUser = AssignedUser) == null)
                    {
                        TrackData(new UserActionTrackData(UserInfo.EmptyUser, Name, Title, string.Format("There is no user attributes for '{0}'", Title)));
                        return null;
                    } // if

                    retval.Add(assignedUser);
                } // else

                return retval;
            } // get
        } // Users

        /// <summary>
        /// For an activity without Broadcast, the stored assignment for (instance, activity name)
        /// decides the user. If none is stored, WorkflowInstanceDataManager.GetUser(this) is asked
        /// and any user it finds is stored. If one is stored, that user is reloaded: a deleted user
        /// clears the record, and when a user attribute is configured, the source object's current
        /// attribute value can replace the stored user. For a broadcast activity, the broadcast
        /// user registered for this instance and activity is returned instead.
        /// </summary>
        [Browsable(false)]
        protected IUserInfo AssignedUser
        {
            get
            {
                IUserInfo assignedUser = null;

                if (Broadcast == false)
                {
                    int assignedUserId = ActivityUserPersistence.Instance.Find(WorkflowInstanceId, Name);
                    if (assignedUserId == InfoBase.INVALID_ID)
                    {
                        if ((assignedUser = WorkflowInstanceDataManager.Instance.GetUser(this)) != null)
                        {
                            // Storing the team's user means later reads take the stored-ID branch
                            // below.
                            ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, assignedUser.ID);
                        } // if
                    } // if
                    else
                    {
                        assignedUser = WorkflowInstanceDataManager.Instance.UserSession.GetUserByID(assignedUserId);
                        if (assignedUser == null)
                        {
                            // A stored ID whose user no longer exists is removed so the next
                            // resolution starts fresh; the getter then returns null.
                            ActivityUserPersistence.Instance.Delete(WorkflowInstanceId, Name);
                        } // if

                        // Reading the attribute again lets an edit to the source object move the
                        // task: for example, stored user 7 and an attribute now holding user 9,
                        // who has role User, give user 9, store 9 and, for a team member, update
                        // the team.
                        if (assignedUser != null && UseUserAttribute)
                        {
                            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                            if (data == null)
                            {
                                // If the instance data is missing, the whole getter returns null
                                // even though a stored user was found.
                                return null;
                            } // if

                            // Only the configured attribute name is passed to the broker, or null
                            // when no name is set; the source object is taken from the root
                            // instance, not from this instance's own data.
                            List<string> attributes = UserAttribute == null || string.IsNullOrWhiteSpace(UserAttribute.Attribute) ? null : new List<string> { UserAttribute.Attribute };
                            IDataDrivenInfo sourceObject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(data.InstanceId).SourceObject, attributes, false);

                            IDataDrivenAttribute userAttribute;
                            if ((userAttribute = GetUserAttribute(sourceObject)) != null)
                            {
                                IUserInfo newAssignedUser = userAttribute.Value as IUserInfo;
                                if (newAssignedUser != null)
                                {
                                    if (newAssignedUser.ID != assignedUser.ID)
                                    {
                                        // An empty User role accepts any user; otherwise the new
                                        // user must hold that role, or the stored user is kept.
                                        if (string.IsNullOrEmpty(User) || newAssignedUser.HasRole(User))
                                        {
                                            assignedUser = newAssignedUser;
                                            ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, assignedUser.ID);
                                            if (TeamMember)
                                            {
                                                WorkflowInstanceDataManager.Instance.SetUser(WorkflowInstanceId, User, UserId, assignedUser);
                                            } // if
                                        } // if
                                    } // if
                                } // if
                            } // if 
                        } // if
                    } // else
                } // if
                else
                {
                    // With Broadcast set, only the broadcast registration is used and stored
                    // assignments are ignored.
                    assignedUser = WorkflowInstanceDataManager.Instance.GetBroadcastUser(WorkflowInstanceId, Name);
                } // else

                return assignedUser;
            } // get
        } // AssignedUser

        [Browsable(false)]
        public virtual string Category
        {
            get { return string.Empty; }
        } // Category

        /// <summary>
        /// This base accepts every source object and adds no messages; the method is virtual so
        /// derived types can refuse.
        /// </summary>
        public virtual bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            return true;
        } // IsSupported(IDDInfoDescriptor sourceObject)

        /// <summary>
        /// Writes the User role definition into a subfolder named after this activity, for example
        /// path "exp" and Name "Approve" give "exp\Approve"; it always returns true. Import here
        /// does nothing and also returns true.
        /// </summary>
        public virtual bool Export(string path, IUserInfo userInfo)
        {
            string folder = string.Format(@"{0}\{1}", path, Name);
            DataManagement.ExportUserRole(folder, User);
            return true;
        } // Export(string path, IUserInfo userInfo)

        public virtual bool Import(string path, IUserInfo userInfo)
        {
            return true;
        } // Import(string path, IUserInfo userInfo)

        #region SequenceActivity overrides

        /// <summary>
        /// Clears the stored user assignment when the activity closes, so a later run of the same
        /// activity name in this instance resolves a user again. Exceptions are logged and not
        /// rethrown, so a failure in the base OnClosed does not propagate either.
        /// </summary>
        protected override void OnClosed(IServiceProvider provider)
        {
            try
            {
                ActivityUserPersistence.Instance.Delete(WorkflowInstanceId, Name);
                base.OnClosed(provider);
            } // try
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            } // catch
        } // OnClosed(IServiceProvider provider)

        /// <summary>
        /// Does the same cleanup as OnClosed before the base cancel; on any exception the error is
        /// logged and Closed is returned.
        /// </summary>
        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext executionContext)
        {
            try
            {
                ActivityUserPersistence.Instance.Delete(WorkflowInstanceId, Name);
                return base.Cancel(executionContext);
            } // try
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            } // catch
        } // Cancel(ActivityExecutionContext executionContext)

        /// <summary>
        /// Logs the fault, clears CurrentExceptionProperty on this activity so the exception is not
        /// handed to the parent when it closes, and sends the fault through Cancel. If the base
        /// cancel is still Canceling, Faulting is reported so the activity stays in its faulting
        /// state; any other status, such as Closed, is passed on. If this work itself throws,
        /// Faulting is returned.
        /// </summary>
        protected override ActivityExecutionStatus HandleFault(ActivityExecutionContext executionContext, Exception exception)
        {
            try
            {
                CMSLogger.Logger.Error(string.Format("Workflow activity {0} with instance id {1} is faulting", Name, WorkflowInstanceId), exception);
                SetValue(ActivityExecutionContext.CurrentExceptionProperty, null);
                ActivityExecutionStatus status = Cancel(executionContext);
                return status == ActivityExecutionStatus.Canceling ? ActivityExecutionStatus.Faulting : status;
            } // try
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Faulting;
            } // catch
        } // HandleFault(ActivityExecutionContext executionContext, Exception exception)

        /// <summary>
        /// Handler for a child's Faulting event; nothing in this class subscribes it, and it
        /// expects the sender to be an ActivityExecutionContext. It cancels the activity of that
        /// context only when that activity derives from this class, and it only logs errors.
        /// </summary>
        protected void OnChildFaulting(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            try
            {
                CMSLogger.Logger.ErrorFormat("{0} is faulting on {1}", WorkflowInstanceId, Title);
                // Detaching first means one child fault is handled once, even if the cancel below
                // raises more status changes.
                e.Activity.Faulting -= OnChildFaulting;
                e.Activity.SetValue(ActivityExecutionContext.CurrentExceptionProperty, null);

                ActivityExecutionContext context = sender as ActivityExecutionContext;
                if (context == null)
                {
                    return;
                } // if

                ASequenceActivityV2 myParent = context.Activity as ASequenceActivityV2;
                if (myParent == null)
                {
                    return;
                } // if

                myParent.Cancel(context);
            } // try
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            } // catch
        } // OnChildFaulting(object sender, ActivityExecutionStatusChangedEventArgs e)

        #endregion

        #region Queue and Request methods

        /// <summary>
        /// Returns the named workflow queue, creating it as a transactional queue when it is absent
        /// and createNew is true; with createNew false, a missing queue gives null. The
        /// two-argument overload always creates.
        /// </summary>
        protected WorkflowQueue GetQueue(ActivityExecutionContext context, IComparable queueName, bool createNew)
        {
            WorkflowQueuingService service = context.GetService<WorkflowQueuingService>();
            if (service.Exists(queueName))
            {
                return service.GetWorkflowQueue(queueName);
            } // if
            else if (createNew)
            {
                return service.CreateWorkflowQueue(queueName, true);
            } // else if

            return null;
        } // GetQueue(ActivityExecutionContext context, IComparable queueName, bool createNew)

        protected WorkflowQueue GetQueue(ActivityExecutionContext context, IComparable queueName)
        {
            return GetQueue(context, queueName, true);
        } // GetQueue(ActivityExecutionContext context, IComparable queueName)

        /// <summary>
        /// Deletes the queue only when it exists, so calling it for a missing name does nothing.
        /// </summary>
        protected void RemoveQueue(ActivityExecutionContext context, IComparable queueName)
        {
            WorkflowQueuingService service = context.GetService<WorkflowQueuingService>();
            if (service.Exists(queueName))
            {
                service.DeleteWorkflowQueue(queueName);
            } // if
        } // RemoveQueue(ActivityExecutionContext context, IComparable queueName)

        /// <summary>
        /// Waiting for a particular request to be confirmed. Receipt of that particular request automatically assumes it has been confirmed. 
        /// Use this for simple cases. If the logic for the receipt of a request is more complex, make your own implementation.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="requestInfo"></param>
        /// <returns></returns>
        protected ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context, IActivityRequestInfo requestInfo)
        {
            // Binds the default RequestConfirmed handler, which closes the activity after
            // recording who confirmed.
            return ConfirmRequest(context, requestInfo, new EventHandler<QueueEventArgs>(RequestConfirmed));
        } // ConfirmRequest(ActivityExecutionContext context, IActivityRequestInfo requestInfo)

        /// <summary>
        /// Waiting for a particular request to be confirmed.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="requestInfo"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        protected ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context, IActivityRequestInfo requestInfo, EventHandler<QueueEventArgs> handler)
        {
            // An item already waiting means the confirmation arrived before this call: it is
            // consumed, the queue is removed and Closed is returned at once. Otherwise the handler
            // is attached and Executing is returned, so the handler must close the activity
            // itself.
            WorkflowQueue queue = GetQueue(context, requestInfo.QueueName);
            if (queue.Count > 0)
            {
                queue.Dequeue();

                RemoveQueue(context, requestInfo.QueueName);

                return ActivityExecutionStatus.Closed;
            } // if

            queue.QueueItemAvailable += handler;

            return ActivityExecutionStatus.Executing;
        } // ConfirmRequest(ActivityExecutionContext context, IActivityRequestInfo requestInfo, EventHandler<QueueEventArgs> handler)

        /// <summary>
        /// Consumes the confirmation item, removes its queue and records who confirmed. The user
        /// comes from the request record stored under the queue name; an invalid ID, or an ID whose
        /// user no longer exists, falls back to the workflow instance owner. The activity is closed
        /// on every path, including when the queue cannot be found.
        /// </summary>
        protected void RequestConfirmed(object sender, QueueEventArgs e)
        {
            // The sender of a QueueItemAvailable event is used as the execution context needed to
            // reach the queuing service and close the activity.
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            } // if

            queue.Dequeue();

            RemoveQueue(context, e.QueueName);

            int userId = ActivityRequestPersistence.Instance.GetRequestUserId(e.QueueName.ToString());
            IUserInfo user = userId == InfoBase.INVALID_ID ? WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId) : UserMgmtSingleton.Session.GetUserByID(userId);
            if (userId != InfoBase.INVALID_ID && user == null)
            {
                user = WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId);
            } // if
            TrackData(new UserActionTrackData(user, Name, Title, string.Format("Request Confirmed.")));

            context.CloseActivity();
        } // RequestConfirmed(object sender, QueueEventArgs e)

        /// <summary>
        /// Resolves using this activity's own User role and UserId.
        /// </summary>
        protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context)
        {
            return RequestUserResolve(context, User, UserId);
        } // RequestUserResolve(ActivityExecutionContext context)

        /// <summary>
        /// Tries to find a user at once and, failing that, raises or joins a request to a person
        /// and waits. Inside a lock on the WorkflowInstanceDataManager singleton the sources are
        /// tried in a fixed order: the user attribute on the root source object, else the named
        /// user, else the team member for the role and ID, then automatic assignment if it is
        /// enabled. A found user is stored and ContinueAfterUserResolve runs; otherwise the answer
        /// arrives on the request's queue, either now or later through HasActivityUser.
        /// </summary>
        protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context, string userRole, string userId)
        {
            // Nothing to resolve: with no role, no user attribute and no user name, the activity
            // closes at once.
            if (string.IsNullOrEmpty(userRole) && !UseUserAttribute && string.IsNullOrEmpty(UserName))
            {
                return ActivityExecutionStatus.Closed;
            } // if

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            } // if

            #region Obtaining User response

            IUserInfo user = null;
            IActivityRequestInfo requestingUser = null;
            string dataTitle = string.Empty;
            WorkflowQueue queue;

            // The lock serialises the lookup and request creation on the shared manager, so a
            // second activity waiting for the same role and ID finds the first one's request
            // through RequestingUser and joins it instead of issuing another.
            lock (WorkflowInstanceDataManager.Instance)
            {
                if (UseUserAttribute)
                {
                    List<string> attributes = UserAttribute == null || string.IsNullOrWhiteSpace(UserAttribute.Attribute) ? null : new List<string> { UserAttribute.Attribute };
                    IDataDrivenInfo sourceObject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(data.InstanceId).SourceObject, attributes, false);

                    IDataDrivenAttribute userAttribute;
                    if ((userAttribute = GetUserAttribute(sourceObject)) != null)
                    {
                        // The attribute's user is accepted only when no role is required or the
                        // user holds User; the check uses the activity's User property, not the
                        // userRole argument.
                        if (userAttribute.Value is IUserInfo 
                            && (string.IsNullOrEmpty(User) || (!string.IsNullOrEmpty(User) && (userAttribute.Value as IUserInfo).HasRole(User))))
                        {
                            user = userAttribute.Value as IUserInfo;
                        } // if
                    } // if
                } // if
                else if (!string.IsNullOrEmpty(UserName))
                {
                    user = WorkflowInstanceDataManager.Instance.GetUser(UserName);
                    // A named user without the required role is dropped; the empty user passes
                    // this check and is treated as unresolved below.
                    if(user != null && user.ID != UserInfo.EmptyUser.ID && (!string.IsNullOrEmpty(User) && !user.HasRole(User)))
                    {
                        user = null;
                    } // if
                } // else
                else
                {
                    user = WorkflowInstanceDataManager.Instance.GetUser(WorkflowInstanceId, userRole, userId);
                } // else

                if (user == null || user == UserInfo.EmptyUser)
                {
                    if (Automatic)
                    {
                        // Automatic assignment writes the chosen user back to the source object's
                        // attribute when one is configured, so later reads of AssignedUser agree
                        // with it.
                        user = AutoAssignUserManager.Instance.Get(WorkflowInstanceId, userRole, userId);
                        if (user != null && user != UserInfo.EmptyUser && UseUserAttribute)
                        {
                            SetUserAttribute(data.SourceObject, user, userRole, userId);
                        } // if
                    } // if
                } // if

                if (user == null || user == UserInfo.EmptyUser)
                {
                    // An open request for the same role and ID is reused rather than sending
                    // people a second one.
                    requestingUser = RequestingUser(userRole, userId);
                    if (requestingUser == null)
                    {
                        // Title and Description go through text substitution against the source
                        // object together; index 0 is the title and index 1 the description, used
                        // in the tracking entry and the request text.
                        List<string> titleAndDescription = new List<string> { Title, Description };
                        titleAndDescription = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, titleAndDescription);
                        dataTitle = titleAndDescription[0];
                        string description = titleAndDescription[1];
                        
                        TrackData(new UserActionTrackData(data.InstanceOwner, Name, dataTitle, string.Format("Request for the assignment of a {0}{1} to the team.", userRole, userId)));
                        requestingUser = new ResolveUserActivityRequestInfo(
                            UidGenerater.Instance.Next,
                            string.Format("Please assign '{0}{1}' to the {2} Team for {3}", userRole, userId, dataTitle, data.SourceObject.Name),
                            WorkflowInstanceId,
                            data.SourceObject,
                            data.InstanceOwner,
                            userRole,
                            userId
                        );

                        // If the request cannot be issued, the activity closes without a user.
                        if (!WorkflowInstanceDataManager.Instance.IssueRequest(
                            this,
                            requestingUser,
                            description
                        ))
                        {
                            return ActivityExecutionStatus.Closed;
                        } // if
                    } // if
                    else
                    {
                        // Joining an open request: the new request carries the open request's ID
                        // as its last argument, and HasActivityUser later completes requests whose
                        // ParallelId equals the answered request's ID, so one answer releases
                        // every waiting activity.
                        requestingUser = new ResolveUserActivityRequestInfo(
                            UidGenerater.Instance.Next,
                            WorkflowInstanceId,
                            data.SourceObject,
                            data.InstanceOwner,
                            userRole,
                            userId,
                            requestingUser.ID
                        );

                        if (!WorkflowInstanceDataManager.Instance.AddRequest(requestingUser))
                        {
                            return ActivityExecutionStatus.Closed;
                        } // if
                    } // else
                } // if
            } // lock

            // A user was found without asking anyone: store the assignment, add the user to the
            // team when TeamMember is set, and continue.
            if(user != null && user != UserInfo.EmptyUser)
            {
                ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, user.ID);

                if (TeamMember)
                {
                    WorkflowInstanceDataManager.Instance.SetUser(WorkflowInstanceId, userRole, userId, user);
                } // if

                return ContinueAfterUserResolve(context);
            } // if

            #endregion

            #region Waiting for user's response

            // The request's queue may already hold the answer; it is consumed here so an answer
            // queued before this point is handled at once.
            queue = GetQueue(context, requestingUser.QueueName);
            if (queue.Count > 0)
            {
                requestingUser = queue.Dequeue() as IActivityRequestInfo;

                RemoveQueue(context, requestingUser.QueueName);

                if (requestingUser == null)
                {
                    return ActivityExecutionStatus.Closed;
                } // if

                // An answer without a real user closes the activity after logging.
                user = requestingUser.Result as IUserInfo;
                if (user == null || user == UserInfo.EmptyUser)
                {
                    CMSLogger.Logger.Error("It was not possible to resolve a User.");
                    return ActivityExecutionStatus.Closed;
                } // if

                // dataTitle is still empty here when the request was joined rather than issued,
                // because only the issuing branch fills it.
                TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, dataTitle, string.Format("{0} assigned to the team as {1}{2}.", user.FriendlyName, userRole, userId)));

                if (UseUserAttribute)
                {
                    SetUserAttribute(data.SourceObject, user, userRole, userId);
                } // if

                ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, user.ID);

                if (TeamMember)
                {
                    WorkflowInstanceDataManager.Instance.SetUser(WorkflowInstanceId, userRole, userId, user);
                } // if

                return ContinueAfterUserResolve(context);
            } // if

            // No answer yet: HasActivityUser runs when an item arrives, and returning Executing
            // keeps the activity open until then.
            queue.QueueItemAvailable += new EventHandler<QueueEventArgs>(HasActivityUser);

            return ActivityExecutionStatus.Executing;

            #endregion
        } // RequestUserResolve(ActivityExecutionContext context, string userRole, string userId)

        /// <summary>
        /// Handles the answer to a user request. Each failed check (queue missing, item not a
        /// ResolveUserActivityRequestInfo, result not a user, Data not a string, instance gone)
        /// logs and closes the activity. A valid answer updates the attribute, stores the
        /// assignment and sets team membership just as the immediate path in RequestUserResolve
        /// does.
        /// </summary>
        protected void HasActivityUser(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            } // if

            // The item is dequeued and the queue removed before the checks, so a bad item is
            // thrown away rather than read again.
            ResolveUserActivityRequestInfo request = queue.Dequeue() as ResolveUserActivityRequestInfo;

            RemoveQueue(context, e.QueueName);

            if (request == null)
            {
                CMSLogger.Logger.Error("The Queue contains invalid data " + e.QueueName);
                context.CloseActivity();
                return;
            } // if

            IUserInfo user = request.Result as IUserInfo;
            if (user == null)
            {
                CMSLogger.Logger.Error("The request result obtained from the Queue has an invalid result. " + e.QueueName);
                context.CloseActivity();
                return;
            } // if

            string dataTitle = request.Data as string;
            if (dataTitle == null)
            {
                CMSLogger.Logger.Error("The request data obtained from the Queue has an invalid value. " + e.QueueName);
                context.CloseActivity();
                return;
            } // if

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if(data == null)
            {
                CMSLogger.Logger.Error("The Workflow for this Queue event no longer exists. " + e.QueueName);
                context.CloseActivity();
                return;
            } // if

            if (UseUserAttribute)
            {
                SetUserAttribute(data.SourceObject, user, request.User, request.UserId);
            } // if

            ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, user.ID);

            if (TeamMember)
            {
                WorkflowInstanceDataManager.Instance.SetUser(WorkflowInstanceId, request.User, request.UserId, user);
            } // if

            // Only the original request (IsRequest) spreads its answer: every other resolve
            // request in this instance's tree with the same role and ID, compared without case,
            // and a ParallelId equal to this request's ID gets the same result and is completed.
            if (request.IsRequest)
            {
                lock (WorkflowInstanceDataManager.Instance)
                {
                    string activityTitle = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, Title);

                    TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, activityTitle, string.Format("{0} assigned to the team as {1}{2}.", user.FriendlyName, User, UserId)));

                    List<IActivityRequestInfo> requests = WorkflowInstanceDataManager.Instance.GetRequestTree(data.InstanceId);
                    for (int i = 0; i < requests.Count; i++)
                    {
                        ResolveUserActivityRequestInfo r = requests[i] as ResolveUserActivityRequestInfo;
                        if (r == null)
                        {
                            continue;
                        } // if
                        if (r.ID != request.ID && string.Compare(r.User, request.User, true) == 0 && string.Compare(r.UserId, request.UserId, true) == 0 && r.ParallelId == request.ID)
                        {
                            r.Result = request.Result;
                            WorkflowInstanceDataManager.Instance.CompleteRequest(r);
                        } // if
                    } // for
                } // lock
            } // if

            // The subclass decides what happens next; unless it reports Executing, the activity is
            // closed here, because an event handler cannot return a status to the runtime.
            if (ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
            {
                context.CloseActivity();
            } // if
        } // HasActivityUser(object sender, QueueEventArgs e)

        /// <summary>
        /// If a user has been resolved, then this method is called after this progress has been finalized.
        /// Override to perform any specific actions, after the User Resolution activities have been completed.
        /// </summary>
        protected virtual ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Base default: nothing more to do, so resolving the user ends the activity.
            return ActivityExecutionStatus.Closed;
        } // ContinueAfterUserResolve(ActivityExecutionContext context)
  
        #endregion

        #region ICustomTypeDescriptor methods

        /// <summary>
        /// Each descriptor method defers to TypeDescriptor with noCustomTypeDesc set to true, which
        /// skips this class's own descriptor and keeps the call from recursing back into it.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        } // GetAttributes()

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        } // GetClassName()

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        } // GetComponentName()

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        } // GetConverter()

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        } // GetDefaultEvent()

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        } // GetDefaultProperty()

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        } // GetEditor(Type editorBaseType)

        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        } // GetEvents(System.Attribute[] attributes)

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        } // GetEvents()

        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            // Drops descriptors in the "Activity" category and those not browsable, and wraps the
            // rest so the grid shows the name from GetPropertyDisplayName; for example
            // UserAttribute shows as "User Attribute", and User as "User Security" when the
            // default constructor ran.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, attributes, true);
            PropertyDescriptorCollection filteredProps = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor prop in props)
            {
                if (prop.Category == @"Activity" || !prop.IsBrowsable)
                {
                    continue;
                }
                filteredProps.Add(new ActivityPropertyDescriptor(prop, GetPropertyDisplayName(prop.DisplayName)));
            }
            return filteredProps;
        } // GetProperties(System.Attribute[] attributes)

        public PropertyDescriptorCollection GetProperties()
        {
            // Same filtering as the overload that takes attributes, but with no attribute filter.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, true);
            PropertyDescriptorCollection filteredProps = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor prop in props)
            {
                if (prop.Category == @"Activity" || !prop.IsBrowsable)
                {
                    continue;
                } // if
                filteredProps.Add(new ActivityPropertyDescriptor(prop, GetPropertyDisplayName(prop.DisplayName)));
            } // foreach

            return filteredProps;
        } // GetProperties()

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every property belongs to this activity itself.
            return this;
        } // GetPropertyOwner(PropertyDescriptor pd)

        #endregion

        /// <summary>
        /// Reports whether all enabled children of parent are Closed or Initialized. Any child in
        /// another state makes the result false, and children that are Executing are also cancelled
        /// through context, so a later call reports true once they have finished. Null arguments
        /// count as stopped; an exception is logged and reported as not stopped.
        /// </summary>
        protected bool StopChildren(SequenceActivity parent, ActivityExecutionContext context)
        {
            if (context == null || parent == null)
            {
                return true;
            } // if

            try
            {
                bool stop = true;

                foreach (Activity child in parent.EnabledActivities)
                {
                    switch (child.ExecutionStatus)
                    {
                        case ActivityExecutionStatus.Closed:
                        case ActivityExecutionStatus.Initialized:
                            break;
                        default:
                            stop = false;
                            // cancel any children to this condition
                            if (child.ExecutionStatus == ActivityExecutionStatus.Executing)
                            {
                                context.CancelActivity(child);
                            } // if
                            break;
                    } // switch
                } // foreach

                return stop;
            } // try
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            } // catch
        } // StopChildren(SequenceActivity parent, ActivityExecutionContext context)

        /// <summary>
        /// Same test without cancelling anything: for example, children that are Closed,
        /// Initialized and Executing give false. Exceptions, including one from a null parent, are
        /// logged and give false.
        /// </summary>
        protected bool AllChildrenStopped(System.Workflow.Activities.SequenceActivity parent)
        {
            try
            {
                bool stop = true;

                foreach (Activity ancestor in parent.EnabledActivities)
                {
                    switch (ancestor.ExecutionStatus)
                    {
                        case ActivityExecutionStatus.Closed:
                        case ActivityExecutionStatus.Initialized:
                            break;
                        default:
                            stop = false;
                            break;
                    } // switch
                } // foreach

                return stop;
            } // try
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            } // catch
        } // AllChildrenStopped(SequenceActivity parent)

        /// <summary>
        /// True only when an attribute with a non-empty name is configured; it controls every
        /// attribute read and write in this class.
        /// </summary>
        protected bool UseUserAttribute
        {
            get { return UserAttribute != null && !string.IsNullOrEmpty(UserAttribute.Attribute); }
        } // UseUserAttribute

        /// <summary>
        /// This attempts to set the User Attribute of the
        /// SourceObject, if the SourceObject is valid.
        /// </summary>
        /// <returns></returns>
        protected bool SetUserAttribute(IDDInfoDescriptor sourceObject, IUserInfo userInfo, string user, string userId)
        {
            // Changes are saved as the user named "Admin", or as the user being assigned when no
            // such user exists; that same user is named as the originator of the update
            // notification.
            IUserInfo updateUser = WorkflowInstanceDataManager.Instance.UserSession.GetUserByName(@"Admin");
            if (updateUser == null)
            {
                updateUser = userInfo;
            } // if

            #region Update Case with User Info

            // Only cases and clients are handled. For either, a missing object or missing
            // attribute returns false, and an attribute that already holds this user returns true
            // without saving or notifying. Otherwise the attribute is set, saved and an UPDATE
            // notification fired. A failed save is recorded only in tracking and still returns
            // true; callers in this class ignore the result.
            if (sourceObject is ICaseInfoDescriptor)
            {
                ICaseInfo ddCase = SourceObjectBroker.Broker.Obtain<ICaseInfo>(sourceObject, null, false);
                if (ddCase == null)
                {
                    return false;
                } // if

                IDataDrivenAttribute userAttribute;
                if ((userAttribute = GetUserAttribute(ddCase as IDataDrivenInfo)) == null)
                {
                    return false;
                } // if

                if ((userAttribute.Value is IUserInfo) && (userAttribute.Value as IUserInfo).ID == userInfo.ID)
                {
                    return true;
                } // if

                // The attribute is changed in place on the loaded case, and the save below writes
                // it back.
                userAttribute.Value = userInfo;

                if (DDCaseMgmtSession.Session.Update(ref ddCase, updateUser))
                {
                    ObjectEventArgs e = new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, new CaseInfoDescriptor(ddCase as CMS.Business.DataDriven.Case.IDataDrivenCaseInfo), updateUser.ID);
                    WorkflowInstanceDataManager.Instance.EventSession.Fire(e);

                    TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("Updated '{0}:{1}' with User '{2}' for '{3}{4}'.", sourceObject.Name, UserAttribute.Attribute, userInfo.FriendlyName, user, userId)));
                } // if
                else
                {
                    TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("It was not possible to update '{0}:{1}'.", sourceObject.Name, UserAttribute.Attribute)));
                } // else
            } // if
            #endregion
            #region Update Client with User Info
            else if (sourceObject is IClientInfoDescriptor)
            {
                IClientInfo client = SourceObjectBroker.Broker.Obtain<IClientInfo>(sourceObject, null, false);
                if (client == null)
                {
                    return false;
                } // if

                IDataDrivenAttribute userAttribute;
                if ((userAttribute = GetUserAttribute(client)) == null)
                {
                    return false;
                } // if

                if ((userAttribute.Value is IUserInfo) && (userAttribute.Value as IUserInfo).ID == userInfo.ID)
                {
                    return true;
                } // if

                userAttribute.Value = userInfo;

                if (ClientMgmtSession.Session.UpdateClient(ref client, updateUser))
                {
                    // The client notification needs a unique ID parsed from the client record.
                    Guid clientUniqueId = EntityUtil.ParseClientUniqueId(client);
                    ObjectEventArgs e = new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor(client, clientUniqueId), updateUser.ID);
                    WorkflowInstanceDataManager.Instance.EventSession.Fire(e);

                    TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("Updated '{0}:{1}' with User '{2}' for '{3}{4}'.", sourceObject.Name, UserAttribute.Attribute, userInfo.FriendlyName, user, userId)));
                } // if
                else
                {
                    TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("It was not possible to update '{0}:{1}'.", sourceObject.Name, UserAttribute.Attribute)));
                } // else
            } // else if
            #endregion
            else
            {
                // Any other kind of source object is left unchanged.
                TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("The SourceObject '{0}' does not support automatic User updates.", sourceObject.Name)));
                return false;
            } // else

            return true;
        } // SetUserAttribute(IDDInfoDescriptor sourceObject, IUserInfo userInfo, string user, string userId)

        /// <summary>
        /// Gets the IDataDrivenAttribute of the IDataDrivenInfo object,
        /// that represents the user attribute, of this activity, if
        /// such an attribute exists. Null otherwise
        /// </summary>
        /// <returns></returns>
        private IDataDrivenAttribute GetUserAttribute(IDataDrivenInfo info)
        {
            if (UserAttribute == null || string.IsNullOrEmpty(UserAttribute.Attribute))
            {
                return null;
            } // if
            if (info == null)
            {
                return null;
            } // if

            // find the attribute from the smart model collection
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                // The model's ROLE entry may list several names separated by semicolons; for
                // example "Owner;Manager" matches a configured attribute "manager", because the
                // comparison ignores case. The first attribute in collection order that matches
                // wins.
                if (attribute.Model.Attributes.ContainsKey(AActivityV2.ROLE))
                {
                    string[] names = attribute.Model.Attributes[AActivityV2.ROLE].ToString().Split(new char[] { ';' });
                    foreach (string name in names)
                    {
                        if (string.Compare(name, UserAttribute.Attribute, true) == 0)
                        {
                            return attribute;
                        } // if
                    } // foreach
                } // if
            } // foreach

            // else try to find it directly from the attribute pairs
            return info.AttributePairs.ContainsKey(UserAttribute.Attribute) ? info.AttributePairs[UserAttribute.Attribute] : null;
        } // GetUserAttribute(IDataDrivenInfo info)

        /// <summary>
        /// Finds the first open original request (IsRequest true) in this instance's request tree
        /// for the same role and ID, ignoring case; requests with IsRequest false are skipped.
        /// Returns null when there is none.
        /// </summary>
        protected IActivityRequestInfo RequestingUser(string user, string userId)
        {
            List<IActivityRequestInfo> requests = WorkflowInstanceDataManager.Instance.GetRequestTree(WorkflowInstanceId);
            foreach (IActivityRequestInfo r in requests)
            {
                ResolveUserActivityRequestInfo request = r as ResolveUserActivityRequestInfo;
                if (request == null)
                {
                    continue;
                } // if

                if (string.Compare(request.User, user, true) == 0 && string.Compare(request.UserId, userId, true) == 0 && request.IsRequest)
                {
                    return request;
                }  // if
            } // foreach

            return null;
        } // RequestingUser(string user, string userId)

        #region Abort methods

        /// <summary>
        /// _Execute reads this once per execution, and each read queries WorkflowStartAtManager
        /// again.
        /// </summary>
        virtual protected StartAtResult StartAt
        {
            get
            {
                // NA means this instance has no start-at point at all and runs normally.
                if (!WorkflowStartAtManager.Instance.Contains(WorkflowInstanceId))
                {
                    return StartAtResult.NA;
                } // if

                StartAtResult result = WorkflowStartAtManager.Instance.StartAt(WorkflowInstanceId, Name);
                if (result == StartAtResult.Yes)
                {
                    return result;
                } // if

                // When this step is not the start point, Children means the start point lies inside it
                // and No means it lies elsewhere, so the step closes.
                return StartAtChild(EnabledActivities);
            } // get
        } // StartAt

        /// <summary>
        /// Depth-first search of the given activities and their composite descendants for the start
        /// point. A match at any depth returns Children at once; the recursive call can only return
        /// Children or No, though the check accepts Yes as well. No means no activity in the
        /// subtree is the start point.
        /// </summary>
        virtual protected StartAtResult StartAtChild(ReadOnlyCollection<Activity> activities)
        {
            foreach (Activity activity in activities)
            {
                StartAtResult result = WorkflowStartAtManager.Instance.StartAt(WorkflowInstanceId, activity.Name);
                if (result == StartAtResult.Yes)
                {
                    // A match anywhere below reports Children, meaning this child is only passed
                    // through to reach the start point.
                    return StartAtResult.Children;
                } // if

                if (activity is CompositeActivity)
                {
                    result = StartAtChild((activity as CompositeActivity).EnabledActivities);
                    if (result == StartAtResult.Yes || result == StartAtResult.Children)
                    {
                        return StartAtResult.Children;
                    } // if
                } // if
            } // foreach

            return StartAtResult.No;
        } // StartAtChild(ReadOnlyCollection<Activity> activities)

        /// <summary>
        /// Lists the direct enabled children that either are the start point or contain it; for
        /// example, with branches A and B and the start point two levels inside B, only B is
        /// returned.
        /// </summary>
        virtual protected List<Activity> StartAtBranches
        {
            get
            {
                List<Activity> branches = new List<Activity>();

                foreach (Activity branch in EnabledActivities)
                {
                    StartAtResult result = WorkflowStartAtManager.Instance.StartAt(WorkflowInstanceId, branch.Name);
                    if (result == StartAtResult.Yes)
                    {
                        branches.Add(branch);
                    } // if
                    else if (branch is CompositeActivity)
                    {
                        result = StartAtChild((branch as CompositeActivity).EnabledActivities);
                        if (result == StartAtResult.Yes || result == StartAtResult.Children)
                        {
                            branches.Add(branch);
                        } // if
                    } // else if
                } // foreach

                return branches;
            } // get
        } // StartAtBranches

        /// <summary>
        /// Finds the first direct child whose name equals branchName exactly, case included, and
        /// collects the start-point activities from each of its children's subtrees. Returns an
        /// empty list when no branch has that name.
        /// </summary>
        virtual protected List<Activity> StartAtBranchActivities(string branchName)
        {
            List<Activity> activities = new List<Activity>();

            foreach (Activity branch in EnabledActivities)
            {
                if (string.Compare(branchName, branch.Name) != 0)
                {
                    continue;
                } // if

                foreach (Activity activity in (branch as CompositeActivity).EnabledActivities)
                {
                    activities.AddRange(StartAtBranchActivities(activity));
                } // foreach

                break;
            } // foreach

            return activities;
        } // StartAtBranchActivities(string branchName)

        /// <summary>
        /// Returns the activity itself when it is a start point, without looking below it;
        /// otherwise it gathers matches from its composite children. A leaf that is not a start
        /// point gives an empty list.
        /// </summary>
        virtual protected List<Activity> StartAtBranchActivities(Activity activity)
        {
            List<Activity> activities = new List<Activity>();

            StartAtResult result = WorkflowStartAtManager.Instance.StartAt(WorkflowInstanceId, activity.Name);
            if (result == StartAtResult.Yes)
            {
                activities.Add(activity);
            } // if
            else if (activity is CompositeActivity)
            {
                foreach (Activity a in (activity as CompositeActivity).EnabledActivities)
                {
                    activities.AddRange(StartAtBranchActivities(a));
                } // foreach
            } // else if

            return activities;
        } // StartAtBranchActivities(Activity activity)

        /// <summary>
        /// Continues execution, when StartAt is NA
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected ActivityExecutionStatus _ExecuteNoStartAt(ActivityExecutionContext context)
        {
            // Broadcast activities skip resolution and continue directly. Otherwise a stored
            // assignment lets the activity continue without asking again. With neither a user
            // attribute nor a user name, the team lookup GetUser(this) is tried and any user found
            // is stored; every other case goes to RequestUserResolve.
            if (Broadcast == false)
            {
                int assignedUserId = ActivityUserPersistence.Instance.Find(WorkflowInstanceId, Name);
                if (assignedUserId != InfoBase.INVALID_ID)
                {
                    return ContinueAfterUserResolve(context);
                } // if

                IUserInfo assignedUser = !UseUserAttribute && string.IsNullOrEmpty(UserName) ? WorkflowInstanceDataManager.Instance.GetUser(this) : null;
                if (assignedUser != null)
                {                    
                    ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, assignedUser.ID);

                    if (UseUserAttribute)
                    {
                        WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                        if (data == null)
                        {
                            return ActivityExecutionStatus.Closed;
                        } // if

                        List<string> attributes = UserAttribute == null || string.IsNullOrWhiteSpace(UserAttribute.Attribute) ? null : new List<string> { UserAttribute.Attribute };
                        IDataDrivenInfo sourceObject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(data.InstanceId).SourceObject, attributes, false);

                        IDataDrivenAttribute userAttribute;
                        if ((userAttribute = GetUserAttribute(sourceObject)) != null)
                        {
                            if (userAttribute.Value is IUserInfo && (userAttribute.Value as IUserInfo).ID != assignedUser.ID)
                            {
                                SetUserAttribute(data.SourceObject, assignedUser, User, UserId);
                            } // if
                        } // if
                    } // if

                    return ContinueAfterUserResolve(context);
                } // if
                else
                {
                    // The attribute and named-user cases always end here, because assignedUser is
                    // null for them.
                    return RequestUserResolve(context);
                } // else                              
            } // if

            return ContinueAfterUserResolve(context);
        } // _ExecuteNoStartAt(ActivityExecutionContext context)

        /// <summary>
        /// Called from inherting classes when Executing a unique activity, in the defined workflow.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected ActivityExecutionStatus _Execute(ActivityExecutionContext context)
        {
            // No closes the step because the start point is not on or under it; NA runs the normal
            // resolution; Yes and Children both go to ContinueStartAt. Any exception is logged and
            // the activity is closed rather than faulted.
            try
            {
                StartAtResult startAt = StartAt;
                if (startAt == StartAtResult.No)
                {
                    return ActivityExecutionStatus.Closed;
                } // if

                switch (startAt)
                {
                    case StartAtResult.NA:
                        return _ExecuteNoStartAt(context);
                    default:
                        return ContinueStartAt(context);
                } // switch
            } // try
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            } // catch
        } // _Execute(ActivityExecutionContext context)

        /// <summary>
        /// Continues execution, when StartAt is Yes or Children
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        virtual protected ActivityExecutionStatus ContinueStartAt(ActivityExecutionContext context)
        {
            // Base default closes at once; the method is virtual so derived types can run the
            // start point or pass through to the child that contains it.
            return ActivityExecutionStatus.Closed;
        } // ContinueStartAt(ActivityExecutionContext context)

        #endregion

        /// <summary>
        /// A custom name wins; otherwise a space is put before each upper-case letter and the ends
        /// are trimmed, so "TeamMember" becomes "Team Member" and "UserId" becomes "User Id". Each
        /// capital in a run is split, so "IDValue" becomes "I D Value".
        /// </summary>
        protected virtual string GetPropertyDisplayName(string propertyName)
        {
            // first see if the property display name has been customized
            if (propertyDisplayNames != null && propertyDisplayNames.ContainsKey(propertyName))
            {
                return propertyDisplayNames[propertyName];
            } // if

            // name is not customized, so we'll parse the name itself
            StringBuilder sb = new StringBuilder();
            foreach (char letter in propertyName)
            {
                if (Char.IsUpper(letter))
                {
                    sb.Append(' ');
                }
                sb.Append(letter);
            }
            return sb.ToString().Trim();
        } // GetPropertyDisplayName(string propertyName)
    } // class ASequenceActivityV2
} // CMS.Ui.Workflow.Activities
