/*
 * Defines an abstract base for Windows Workflow Foundation composite activities that a user must
 * carry out. It holds designer-serialized assignment settings as dependency properties, works out
 * which user runs the activity, and supplies helpers for waiting on workflow queues. Execution
 * starts in _Execute, which asks the restart-point manager through StartAt and then goes either to
 * ContinueStartAt or to _ExecuteNoStartAt. _ExecuteNoStartAt reuses a saved user, asks the
 * instance manager for one, or falls back to RequestUserResolve, which may issue a request and
 * wait on a queue until HasActivityUser receives the answer. Resolved users are saved per workflow
 * instance and activity name through ActivityUserPersistence, may be shared with the team through
 * SetUser, and may be written back into the source object's user attribute; derived classes
 * override ContinueAfterUserResolve and ContinueStartAt to do the actual work.
 */
using System;
using System.Text;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Workflow;
using CMS.Ui.Workflow.Editors;
using CMS.Data.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Client;
using CMS.Business.Notification;
using CMS.Business.Case;
using CMS.Business.Workflow.Activities;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Base for user-assigned composite activities; it also implements ICustomTypeDescriptor so
    /// that the property grid shows filtered and relabelled properties.
    /// </summary>
    public abstract class ACompositeActivityV2 : CompositeActivity, IActivityInfoV2, ICustomTypeDescriptor
    {
        /// <summary>
        /// Stays empty unless a derived class assigns it; it is exposed read-only through
        /// ToolboxName.
        /// </summary>
        protected string toolboxName = string.Empty;
        /// <summary>
        /// Null unless a derived class assigns it; it is exposed through SubWorkflow.
        /// </summary>
        protected IDocumentInfo subWorkflow = null;
        /// <summary>
        /// Holds -1 except after a read of Users that broadcast to more than one candidate, when it
        /// holds the id of the broadcast record registered for that read.
        /// </summary>
        protected int broadcastId = -1;
        /// <summary>
        /// Alias table keyed by a property's display name. GetPropertyDisplayName checks it before
        /// generating a spaced name, and the constructor fills in the entry for User.
        /// </summary>
        protected Dictionary<string, string> propertyDisplayNames = new Dictionary<string, string>();

        /// <summary>
        /// Each value is registered against this type and stored through GetValue/SetValue rather
        /// than in fields, so the workflow designer serializes it with the activity definition.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ACompositeActivityV2));
        public static DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ACompositeActivityV2));
        public static DependencyProperty UserProperty = DependencyProperty.Register("User", typeof(string), typeof(ACompositeActivityV2));
        public static DependencyProperty UserIdProperty = DependencyProperty.Register("UserId", typeof(string), typeof(ACompositeActivityV2));
        /// <summary>
        /// Read through a getter that turns an unset or non-bool stored value into false.
        /// </summary>
        public static DependencyProperty BroadcastProperty = DependencyProperty.Register("Broadcast", typeof(bool), typeof(ACompositeActivityV2));
        /// <summary>
        /// Read the same null-tolerant way as Broadcast; the constructor sets it to true.
        /// </summary>
        public static DependencyProperty TeamMemberProperty = DependencyProperty.Register("TeamMember", typeof(bool), typeof(ACompositeActivityV2));
        /// <summary>
        /// Read the same null-tolerant way as Broadcast; it has no constructor default and so reads
        /// false until set.
        /// </summary>
        public static DependencyProperty AutomaticProperty = DependencyProperty.Register("Automatic", typeof(bool), typeof(ACompositeActivityV2));
        /// <summary>
        /// Holds a BranchAttribute whose Attribute name selects a user-valued attribute on the
        /// source object; UseUserAttribute reads this value.
        /// </summary>
        public static DependencyProperty UserAttributeProperty = DependencyProperty.Register("UserAttribute", typeof(BranchAttribute), typeof(ACompositeActivityV2));
        public static DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(ACompositeActivityV2));

        /// <summary>
        /// Sets every assignment setting to a definite value, so getters that cast the stored
        /// value, such as User and UserName, see empty strings rather than unset values on a new
        /// activity.
        /// </summary>
        public ACompositeActivityV2()
        {
            // Title is copied from Name only here, so renaming the activity afterwards does not
            // change Title.
            this.Title = this.Name;
            this.Description = string.Empty;
            this.User = string.Empty;
            this.UserId = string.Empty;
            this.Broadcast = false;
            // Defaults to sharing a resolved user with the team, so later activities that ask for
            // the same role and id get that user.
            this.TeamMember = true;
            this.UserAttribute = null;
            this.UserName = string.Empty;

            // define any alias for each property
            this.propertyDisplayNames["User"] = "User Security";
        }


        #region Properties
        #region Serialized
        /// <summary>
        /// Role name that a resolved user must hold. RequestUserResolve and AssignedUser use it for
        /// HasRole checks, Users passes it to the active-user query when broadcasting, and an empty
        /// value accepts any user.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("User")]
        [Browsable(true)]
        [Editor(typeof(UserRoleTypeEditor), typeof(UITypeEditor))]
        [Description("This is the security role of the User required to execute this Activity.")]
        public virtual string User { get { return (string)this.GetValue(ACompositeActivityV2.UserProperty); } set { this.SetValue(ACompositeActivityV2.UserProperty, value); } }

        /// <summary>
        /// Both the getter and the setter turn null into an empty string, so code that joins User
        /// and UserId into text, or compares them, never sees null for the id part.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("User")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the security role of the User required to execute this Activity.")]
        public virtual string UserId { get { string value = (string)this.GetValue(ACompositeActivityV2.UserIdProperty); return string.IsNullOrEmpty(value) ? string.Empty : value; } set { this.SetValue(ACompositeActivityV2.UserIdProperty, string.IsNullOrEmpty(value) ? string.Empty : value); } }

        /// <summary>
        /// When true, every path that resolves a user also calls SetUser with the role and id, so
        /// the user is recorded against that role:id pair for the instance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("User")]
        [Browsable(true)]
        [Description("This determines whether or not the user assigned to this activity will be permanently assigned to the Team for subsequent tasks for this User:UserId pair.")]
        public virtual bool TeamMember { get { object value = this.GetValue(ACompositeActivityV2.TeamMemberProperty); return ((value != null) && (value is bool) && ((bool)value)); } set { this.SetValue(ACompositeActivityV2.TeamMemberProperty, value); } }

        /// <summary>
        /// When true, AssignedUser reads the broadcast user record instead of the saved
        /// per-activity user, and _ExecuteNoStartAt skips user resolution altogether.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("User\\Assignment")]
        [Browsable(true)]
        [Description("This determines if this task is given to a specific user, or broadcast to all users.")]
        public virtual bool Broadcast { get { object value = this.GetValue(ACompositeActivityV2.BroadcastProperty); return ((value != null) && (value is bool) && ((bool)value)); } set { this.SetValue(ACompositeActivityV2.BroadcastProperty, value); } }


        /// <summary>
        /// UseUserAttribute treats this as configured only when it is non-null and its Attribute
        /// name is non-empty; a null value or an empty name means no attribute lookup happens.
        /// </summary>
        [Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Category("User\\Assignment")]
        [Description("This is the attribute of the Source Object that will be used to execute this activity")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute UserAttribute { get { return (BranchAttribute)this.GetValue(ACompositeActivityV2.UserAttributeProperty); } set { this.SetValue(ACompositeActivityV2.UserAttributeProperty, value); } }

        /// <summary>
        /// A fixed user name. RequestUserResolve looks it up only when no user attribute is
        /// configured, and drops the user found if they lack the role in User.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("User\\Assignment")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the name of the person responsible for executing the activity.")]
        public string UserName { get { return (string)this.GetValue(ACompositeActivityV2.UserNameProperty); } set { this.SetValue(ACompositeActivityV2.UserNameProperty, value); } }

        /// <summary>
        /// Lets RequestUserResolve ask AutoAssignUserManager for a user when neither the attribute,
        /// the name nor the team lookup produced one, before any request is issued.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("User\\Assignment")]
        [Browsable(true)]
        [Description("This signals whether the assignment of a User to a team should be automatically determined by the workflow engine.")]
        public virtual bool Automatic { get { object value = this.GetValue(ACompositeActivityV2.AutomaticProperty); return ((value != null) && (value is bool) && ((bool)value)); } set { this.SetValue(ACompositeActivityV2.AutomaticProperty, value); } }

        /// <summary>
        /// Passed through text substitution against the source object before it appears in request
        /// text and in tracking entries written by RequestUserResolve and HasActivityUser.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        public virtual string Title { get { return (string)this.GetValue(ACompositeActivityV2.TitleProperty); } set { this.SetValue(ACompositeActivityV2.TitleProperty, value); } }

        /// <summary>
        /// After substitution, becomes the message body that IssueRequest receives when
        /// RequestUserResolve issues a new assignment request.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [Description("This is where you have the opportunity to provide detailed instructions, to help complete this particular activity.")]
        public virtual string Description { get { return (string)this.GetValue(ACompositeActivityV2.DescriptionProperty); } set { this.SetValue(ACompositeActivityV2.DescriptionProperty, value); } }
        #endregion


        /// <summary>
        /// Read-only view of toolboxName.
        /// </summary>
        [Browsable(true)]
        [Category("Information")]
        public virtual string ToolboxName { get { return this.toolboxName; } }

        /// <summary>
        /// Fixed marker of the activity generation; it is a constant and not a serialized value.
        /// </summary>
        [Browsable(true)]
        [Category("Information")]
        public virtual string Version { get { return "2"; } }

        /// <summary>
        /// Read-only view of subWorkflow; it is null unless a derived class sets the field.
        /// </summary>
        [Browsable(false)]
        public virtual IDocumentInfo SubWorkflow { get { return this.subWorkflow; } }

        /// <summary>
        /// Each read returns a new empty list, so callers can change the result without affecting
        /// the activity.
        /// </summary>
        [Browsable(false)]
        public virtual List<Type> Ancestry { get { return new List<Type>(); } }

        /// <summary>
        /// Gives the instance id only while the activity is Executing and Guid.Empty otherwise.
        /// Users passes this value when it registers a broadcast record, so a read of Users outside
        /// execution registers the record under Guid.Empty.
        /// </summary>
        [Browsable(false)]
        public virtual Guid WorkflowInstance { get { return (this.ExecutionStatus == ActivityExecutionStatus.Executing) ? this.WorkflowInstanceId :  Guid.Empty; } }

        /// <summary>
        /// The base class always reports false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabled { get { return false; } }

        /// <summary>
        /// Works out who receives the task. Without broadcast it is the single assigned user. With
        /// broadcast it is the user who already holds the broadcast, or else every active user with
        /// the role in User. It returns null, after writing a tracking entry, when no recipient
        /// exists. Reads have side effects: broadcastId is reset, and a broadcast record may be
        /// registered.
        /// </summary>
        [Browsable(false)]
        protected List<IUserInfo> Users 
        {
            get
            {
                List<IUserInfo> users = new List<IUserInfo>();
                // Reset on every read, so an id from an earlier broadcast is never reported for
                // the current one.
                this.broadcastId = -1;
                if (this.Broadcast)
                {
                    // In broadcast mode AssignedUser returns the stored broadcast user, so once
                    // someone holds the broadcast task only that person is returned.
                    if (this.AssignedUser != null)
                    {
                        users.Add(this.AssignedUser);
                    }
                    else
                    {
                        // Turns the user iterator into an ArrayList. ToArray(typeof(IUserInfo))
                        // then builds a typed array, which needs every element to be castable to
                        // IUserInfo.
                        ArrayList allUsers = IteratorUtil.GetAllAndRelease(WorkflowInstanceDataManager.Instance.UserSession.GetAllActiveUsers(this.User));
                        users.AddRange(allUsers.ToArray(typeof(IUserInfo)) as IUserInfo[]);

                        // An empty result means no one can receive the broadcast, so a tracking
                        // entry is written and null is returned instead of an empty list.
                        if (users.Count == 0)
                        {
                            TrackData(new UserActionTrackData(UserInfo.EmptyUser, this.Name, this.Title, string.Format("Cannot broadcast '{0}' as there are no users of type '{1}'", this.Title, this.User)));
                            return null;
                        }
                        else if (users.Count > 1)
                        {
                            // For two or more candidates a fresh id is drawn and registered with
                            // the role, id and TeamMember flag, and no specific user is set yet
                            // (EmptyUser).
                            this.broadcastId = UidGenerater.Instance.Next;
                            WorkflowInstanceDataManager.Instance.SetBroadcastUser(this.WorkflowInstance, new WorkflowInstanceBroadcastUser(this.broadcastId, this.TeamMember, this.Name, UserInfo.EmptyUser, this.User, this.UserId));
                        }
                    }
                }
                else
                { 
                    // Non-broadcast path: the result is the one assigned user, or null with a
                    // tracking entry when none can be found.
                    IUserInfo user = this.AssignedUser;
                    if (user == null)
                    {
                        TrackData(new UserActionTrackData(UserInfo.EmptyUser, this.Name, this.Title, string.Format("There is no user attributes for '{0}'", this.Title)));
                        return null;
                    }
                    users.Add(user);
                }
                return users;
            }
        }

        /// <summary>
        /// Resolves the single user for this activity. Without broadcast it first looks for a saved
        /// user id keyed by instance id and activity name. If none is saved, it asks the instance
        /// manager and saves the result. If an id is saved, it reloads that user and may switch to
        /// the user held in the source object's attribute. With broadcast it returns the stored
        /// broadcast user.
        /// </summary>
        [Browsable(false)]
        protected IUserInfo AssignedUser 
        {
            get
            {
                IUserInfo user = null;
                if (!this.Broadcast)
                {
                    // The saved id ties a resolved user to this activity name within this workflow
                    // instance, so repeated reads return the same person.
                    int userId = ActivityUserPersistence.Instance.Find(this.WorkflowInstanceId, this.Name);
                    // INVALID_ID means nothing has been saved yet for this activity in this
                    // instance.
                    if (userId == InfoBase.INVALID_ID)
                    {
                        user = WorkflowInstanceDataManager.Instance.GetUser(this);
                        if (user != null)
                        {
                            // Saving here means the next read takes the saved-id branch instead of
                            // asking the manager again.
                            ActivityUserPersistence.Instance.Save(this.WorkflowInstanceId, this.Name, user.ID);
                        }
                    }
                    else
                    {
                        // The saved id is reloaded through the user session; a deleted or unknown
                        // user yields null.
                        user = WorkflowInstanceDataManager.Instance.UserSession.GetUserByID(userId);
                        if (user == null)
                        {
                            // The saved record points at a user who can no longer be loaded, so it
                            // is removed; the next read then goes back through GetUser(this),
                            // while this read returns null.
                            ActivityUserPersistence.Instance.Delete(this.WorkflowInstanceId, this.Name);
                        }

                        // The source object's attribute is checked only on the saved-id path, so a
                        // change to that attribute can replace a user chosen earlier.
                        if ((user != null) && (this.UseUserAttribute))
                        {
                            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                            // If the instance data is gone, this returns null rather than the
                            // saved user.
                            if (instance == null)
                                return null;

                            // Loads the data of the root instance's source object, asking only for
                            // the configured attribute name. UseUserAttribute is true here, so the
                            // name list is always built, and GetUserAttribute then picks the
                            // matching attribute.
                            IDataDrivenAttribute collectionAttribute = GetUserAttribute(SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(instance.InstanceId).SourceObject, this.UserAttribute == null || string.IsNullOrWhiteSpace(this.UserAttribute.Attribute) ? null : new List<string>() { this.UserAttribute.Attribute }, false));
                            // Anything stored in the attribute that is not an IUserInfo counts as
                            // no user.
                            IUserInfo info = (collectionAttribute != null) ? collectionAttribute.Value as IUserInfo : null;
                            // When the attribute holds the user already saved, nothing changes.
                            if ((info != null) && (info.ID != user.ID))
                            {
                                // The attribute's user replaces the saved one only when no role is
                                // required or they hold it; otherwise the saved user is kept.
                                if ((string.IsNullOrEmpty(this.User)) || (info.HasRole(this.User)))
                                {
                                    user = info;
                                    // The switch is saved at once, so later reads return the
                                    // attribute's user without checking again.
                                    ActivityUserPersistence.Instance.Save(this.WorkflowInstanceId, this.Name, user.ID);

                                    if (this.TeamMember)
                                    {
                                        WorkflowInstanceDataManager.Instance.SetUser(this.WorkflowInstanceId, this.User, this.UserId, user);
                                    }   
                                }
                            }                            
                        }
                    }
                }
                else
                {
                    // In broadcast mode the saved per-activity id is ignored and the manager's
                    // broadcast user for this instance and activity name is returned; it may be
                    // null.
                    user = WorkflowInstanceDataManager.Instance.GetBroadcastUser(this.WorkflowInstanceId, this.Name);
                }
                return user;
            }
        }

        /// <summary>
        /// The base class reports an empty category.
        /// </summary>
        [Browsable(false)]
        public virtual string Category { get { return string.Empty; } }
        #endregion


        #region Methods
        #region IActivityInfoV2 Members

        /// <summary>
        /// The base class accepts every source object and adds no messages.
        /// </summary>
        public virtual bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            return true;
        }

        /// <summary>
        /// Exports the role in User under a folder path made of path, a backslash and the activity
        /// Name; for example, path "exp" and Name "task1" give "exp\task1". The result is true on
        /// every return, and userInfo is not read.
        /// </summary>
        public virtual bool Export(string path, IUserInfo userInfo)
        {
            string pathName = string.Format("{0}\\{1}", path, this.Name);
            DataManagement.ExportUserRole(pathName, this.User);
            return true;
        }

        /// <summary>
        /// The base class imports nothing and reports success.
        /// </summary>
        public virtual bool Import(string path, IUserInfo userInfo)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Removes the saved user when the activity closes, so a later run of the same activity
        /// name in this instance resolves its user afresh.
        /// </summary>
        protected override void OnClosed(IServiceProvider provider)
        {
            // Delete and base.OnClosed share one try, so an exception from either is logged and
            // not rethrown.
            try
            {
                ActivityUserPersistence.Instance.Delete(this.WorkflowInstanceId, this.Name);
                base.OnClosed(provider);
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
            }
        }

        /// <summary>
        /// Cancels in three steps: remove the saved user, stop every child workflow instance, then
        /// cancel executing child activities. It returns Closed when every enabled child is already
        /// Closed or Initialized and Canceling otherwise, so the runtime waits for the children to
        /// close.
        /// </summary>
        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext executionContext)
        {
            try
            {
                ActivityUserPersistence.Instance.Delete(this.WorkflowInstanceId, this.Name);
                // Each child instance is stopped inside its own try, so a failed stop is logged
                // and the remaining instances are still stopped.
                foreach (WorkflowInstanceData instance in WorkflowInstanceDataManager.Instance.GetChildInstances(this.WorkflowInstanceId))
                {
                    try { WorkflowEngine.Instance.Stop(instance.InstanceId); }
                    catch (Exception exc) { CMSLogger.Logger.Error(exc); }
                }
                // StopChildren both requests cancellation of executing children and reports
                // whether all children are already stopped. For example, one Executing child gives
                // false, the child is cancelled, and this returns Canceling.
                return this.StopChildren(this, executionContext) ? ActivityExecutionStatus.Closed : ActivityExecutionStatus.Canceling;
            }
            catch (Exception exc)
            {
                // Any exception in the cancel steps is logged and the activity reports Closed.
                CMSLogger.Logger.Error(exc);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Logs the fault, clears the exception stored on this activity, then reuses Cancel. A
        /// Canceling result becomes Faulting, because the activity is still waiting for children,
        /// and a Closed result is returned as is.
        /// </summary>
        protected override ActivityExecutionStatus HandleFault(ActivityExecutionContext executionContext, Exception exception)
        {
            try
            {
                CMSLogger.Logger.Error(string.Format("Workflow activity {0} with instance id {1} is faulting", this.Name, this.WorkflowInstanceId), exception);
                // The stored exception is cleared after logging, so only the log keeps the fault
                // details.
                this.SetValue(System.Workflow.ComponentModel.ActivityExecutionContext.CurrentExceptionProperty, null);

                ActivityExecutionStatus retVal = this.Cancel(executionContext);
                // Example: one child still Executing makes Cancel return Canceling, so this
                // returns Faulting; with no running children Cancel returns Closed and the fault
                // handling ends.
                return (retVal == ActivityExecutionStatus.Canceling) ? ActivityExecutionStatus.Faulting : retVal;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return ActivityExecutionStatus.Faulting;
            }
        }

        /// <summary>
        /// Handler for a child's Faulting event. It logs, unsubscribes itself from that child so it
        /// runs once per subscription, clears the child's stored exception, and then cancels the
        /// activity that owns the sender's execution context.
        /// </summary>
        protected void OnChildFaulting(Object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            try
            {
                CMSLogger.Logger.ErrorFormat("{0} is faulting on {1}", this.WorkflowInstanceId, this.Title);
                e.Activity.Faulting -= this.OnChildFaulting;
                e.Activity.SetValue(System.Workflow.ComponentModel.ActivityExecutionContext.CurrentExceptionProperty, null);

                // The sender is expected to be the execution context; any other sender ends the
                // handler after the exception has been cleared and nothing is cancelled.
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                if (context == null)
                    return;

                // The activity cancelled is the context's activity, which only needs to be an
                // ACompositeActivityV2; the status from Cancel is not used.
                ACompositeActivityV2 activity = context.Activity as ACompositeActivityV2;
                if (activity == null)
                    return;
                activity.Cancel(context);
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
            }
        }

        /// <summary>
        /// Returns the named queue, creating it if it does not exist yet. The second argument to
        /// CreateWorkflowQueue marks the new queue as transactional.
        /// </summary>
        protected System.Workflow.Runtime.WorkflowQueue GetQueue(ActivityExecutionContext context, IComparable queueName)
        {
            System.Workflow.Runtime.WorkflowQueuingService queueService = context.GetService<System.Workflow.Runtime.WorkflowQueuingService>();
            if (queueService.Exists(queueName))
            {
                return queueService.GetWorkflowQueue(queueName);
            }
            else
            {
                return queueService.CreateWorkflowQueue(queueName, true);
            }
        }

        /// <summary>
        /// Deletes the named queue if present; a missing queue is ignored.
        /// </summary>
        protected void RemoveQueue(ActivityExecutionContext context, IComparable queueName)
        {
            System.Workflow.Runtime.WorkflowQueuingService queueService = context.GetService<System.Workflow.Runtime.WorkflowQueuingService>();
            if (queueService.Exists(queueName))
            {
                queueService.DeleteWorkflowQueue(queueName);
            }        
        }

        /// <summary>
        /// Uses RequestConfirmed as the handler that runs when the confirmation arrives later.
        /// </summary>
        protected ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context, IActivityRequestInfo requestInfo)
        {
            return this.ConfirmRequest(context, requestInfo, this.RequestConfirmed);
        }

        /// <summary>
        /// Either finishes at once or waits. If the request's queue already holds an item, that
        /// item is dequeued and discarded, the queue is deleted and Closed is returned. Otherwise
        /// the handler is attached and Executing is returned, and the handler must close the
        /// activity.
        /// </summary>
        protected ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context, IActivityRequestInfo requestInfo, EventHandler<System.Workflow.ComponentModel.QueueEventArgs> handler)
        {
            System.Workflow.Runtime.WorkflowQueue resultQueue = this.GetQueue(context, requestInfo.QueueName);
            if (resultQueue.Count > 0)
            {
                // Only the presence of an item matters here; its content is not examined.
                resultQueue.Dequeue();
                this.RemoveQueue(context, requestInfo.QueueName);

                return ActivityExecutionStatus.Closed;
            }
            else
            {
                // Closing the activity is left to the handler, because Executing keeps the
                // activity open.
                resultQueue.QueueItemAvailable += handler;
                return ActivityExecutionStatus.Executing;
            } 
        }

        /// <summary>
        /// Runs when the confirmation queue receives an item. It consumes the item, deletes the
        /// queue, works out which user answered, writes a "Request Confirmed." tracking entry and
        /// closes the activity.
        /// </summary>
        protected void RequestConfirmed(Object sender, System.Workflow.ComponentModel.QueueEventArgs e)
        {
            // The sender is taken to be the execution context, which is needed both for the
            // queuing service and for CloseActivity.
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            System.Workflow.Runtime.WorkflowQueue resultQueue = this.GetQueue(context, e.QueueName);
            if (resultQueue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
            }
            else
            {
                resultQueue.Dequeue();
                this.RemoveQueue(context, e.QueueName);

                // The user who answered is looked up by the queue name's string form.
                int userId = ActivityRequestPersistence.Instance.GetRequestUserId(e.QueueName.ToString());
                // Without a recorded user id the instance owner is credited. With an id, that user
                // is loaded, and if the user is not found the next check also falls back to the
                // owner, so the tracking entry always names someone when the owner exists.
                IUserInfo userInfo = userId == InfoBase.INVALID_ID ? WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId) : UserMgmtSingleton.Session.GetUserByID(userId);
                if ((userId != InfoBase.INVALID_ID) && (userInfo == null))
                {
                    userInfo = WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId);
                }
                this.TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, string.Format("Request Confirmed.")));
                context.CloseActivity();
            }
        }

        /// <summary>
        /// Resolves the user for this activity's own role and id.
        /// </summary>
        protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context)
        {
            return this.RequestUserResolve(context, this.User, this.UserId);
        }

        /// <summary>
        /// Finds a user for a role and id. With the manager singleton locked, it tries the source
        /// attribute, then the fixed UserName, then the team's user for the role:id pair, then
        /// automatic assignment. If these fail, it joins an open request for the same pair or
        /// issues a new one. After the lock it continues at once with a found user, takes an answer
        /// already waiting in the queue, or waits on the queue for HasActivityUser.
        /// </summary>
        protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context, string userRole, string userId)
        {
            // With no role, no user attribute and no user name there is nothing to resolve, so the
            // activity closes without an assignment.
            if (string.IsNullOrEmpty(userRole) && !this.UseUserAttribute && string.IsNullOrEmpty(this.UserName))
            {
                return ActivityExecutionStatus.Closed;
            }

            // If the instance data no longer exists the activity also closes, because every later
            // step needs its source object and owner.
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            IUserInfo tempInfo = null;
            IActivityRequestInfo requestInfo = null;
            string activityName = string.Empty;
            System.Workflow.Runtime.WorkflowQueue requestQueue;

            // Locking the shared manager keeps the lookup and the find-or-issue of requests
            // together, so a parallel activity needing the same pair sees a request created here
            // and joins it.
            lock (WorkflowInstanceDataManager.Instance)
            {
                if (this.UseUserAttribute)
                {
                    IDataDrivenAttribute collectionAttribute = this.GetUserAttribute(SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(instance.InstanceId).SourceObject, this.UserAttribute == null || string.IsNullOrWhiteSpace(this.UserAttribute.Attribute) ? null : new List<string>() { this.UserAttribute.Attribute }, false));
                    // The attribute's value is accepted only when it is an IUserInfo and either no
                    // role is required or the user holds it.
                    if ((collectionAttribute != null) && 
                        (collectionAttribute.Value is IUserInfo) &&
                        ((string.IsNullOrEmpty(this.User)) ||
                         (!string.IsNullOrEmpty(this.User) && (collectionAttribute.Value as IUserInfo).HasRole(this.User))))
                    {
                        tempInfo = collectionAttribute.Value as IUserInfo;
                    }
                }
                else if (!string.IsNullOrEmpty(this.UserName))
                {
                    tempInfo = WorkflowInstanceDataManager.Instance.GetUser(this.UserName);
                    // A named user who is not EmptyUser and lacks the required role is discarded.
                    // EmptyUser itself is kept here, but the checks below treat it as unresolved.
                    if ((tempInfo != null) && 
                        (tempInfo.ID != UserInfo.EmptyUser.ID) &&
                        (!string.IsNullOrEmpty(this.User) && !tempInfo.HasRole(this.User)))
                    {
                        tempInfo = null;
                    }
                }
                else
                    tempInfo = WorkflowInstanceDataManager.Instance.GetUser(this.WorkflowInstanceId, userRole, userId);


                // EmptyUser is matched by reference and counts as unresolved, so automatic
                // assignment is tried for it as well as for null.
                if ((tempInfo == null || tempInfo == UserInfo.EmptyUser) && (this.Automatic))
                {
                    tempInfo = AutoAssignUserManager.Instance.Get(this.WorkflowInstanceId, userRole, userId);
                    // An automatically chosen user is also written into the source object's
                    // attribute when one is configured.
                    if (tempInfo != null && tempInfo != UserInfo.EmptyUser && this.UseUserAttribute)
                    {
                        this.SetUserAttribute(instance.SourceObject, tempInfo, userRole, userId);
                    }
                }

                // Still unresolved, so a request is needed.
                if (tempInfo == null || tempInfo == UserInfo.EmptyUser)
                {
                    // An open request for the same role and id, compared case-insensitively, is
                    // joined instead of being issued a second time.
                    requestInfo = this.RequestingUser(userRole, userId);
                    if (requestInfo == null)
                    {
                        // Title and Description are substituted against the source object as one
                        // list: index 0 becomes the activity name and index 1 the message.
                        // activityName is set only on this path, so it stays empty when a request
                        // is joined or a user is found directly.
                        List<string> substitutions = new List<string>() { this.Title, this.Description };
                        substitutions = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, substitutions);
                        activityName = substitutions[0];
                        string message = substitutions[1];

                        // Role and id are joined without a separator; for example, role "Reviewer"
                        // and id "2" give "Request for the assignment of a Reviewer2 to the team."
                        this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, activityName, string.Format("Request for the assignment of a {0}{1} to the team.", userRole, userId)));
                        requestInfo = new ResolveUserActivityRequestInfo(UidGenerater.Instance.Next, string.Format("Please assign '{0}{1}' to the {2} Team for {3}", userRole, userId, activityName, instance.SourceObject.Name), this.WorkflowInstanceId, instance.SourceObject, instance.InstanceOwner, userRole, userId);
                        // If the request cannot be issued, the activity closes without a user.
                        if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, requestInfo, message))
                        {
                            return ActivityExecutionStatus.Closed;
                        }
                    }
                    else
                    {
                        // The joining request passes the open request's ID as its last argument;
                        // HasActivityUser later completes requests whose ParallelId equals the ID
                        // of the request that was answered.
                        requestInfo = new ResolveUserActivityRequestInfo(UidGenerater.Instance.Next, this.WorkflowInstanceId, instance.SourceObject, instance.InstanceOwner, userRole, userId, requestInfo.ID);
                        // If the joining request cannot be added, the activity closes without a
                        // user.
                        if (!WorkflowInstanceDataManager.Instance.AddRequest(requestInfo))
                        {
                            return ActivityExecutionStatus.Closed;
                        }
                    }
                }
            }

            // A user was found without a request, so the assignment is saved and work continues at
            // once.
            if ((tempInfo != null) && (tempInfo != UserInfo.EmptyUser))
            {
                ActivityUserPersistence.Instance.Save(this.WorkflowInstanceId, this.Name, tempInfo.ID);

                if (this.TeamMember)
                {
                    WorkflowInstanceDataManager.Instance.SetUser(this.WorkflowInstanceId, userRole, userId, tempInfo);
                }

                // The derived class's status is returned directly, so it decides whether the
                // activity stays Executing.
                return this.ContinueAfterUserResolve(context);
            }
            else
            {
                // The queue is named by the request, so an answer delivered before execution
                // reached this point is already waiting in it.
                requestQueue = this.GetQueue(context, requestInfo.QueueName);
                if (requestQueue.Count > 0)
                {
                    // An answer is already waiting: it is taken from the queue and the queue is
                    // deleted, so HasActivityUser is never attached for it.
                    requestInfo = requestQueue.Dequeue() as IActivityRequestInfo;
                    this.RemoveQueue(context, requestInfo.QueueName);
                    if (requestInfo == null)
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    // An answer whose Result is not a user, or is EmptyUser, closes the activity
                    // after logging.
                    tempInfo = requestInfo.Result as IUserInfo;
                    if ((tempInfo == null) || (tempInfo == UserInfo.EmptyUser))
                    {
                        CMSLogger.Logger.Error("It was not possible to resolve a User.");
                        return ActivityExecutionStatus.Closed;
                    }
                    else
                    {
                        // activityName is empty here unless this run issued the request itself.
                        this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, activityName, string.Format("{0} assigned to the team as {1}{2}.", tempInfo.FriendlyName, userRole, userId)));

                        if (this.UseUserAttribute)
                        {
                            // The answered user is written back into the source object's attribute
                            // before being saved for the activity.
                            this.SetUserAttribute(instance.SourceObject, tempInfo, userRole, userId);
                        }

                        ActivityUserPersistence.Instance.Save(this.WorkflowInstanceId, this.Name, tempInfo.ID);

                        if (this.TeamMember)
                        {
                            WorkflowInstanceDataManager.Instance.SetUser(this.WorkflowInstanceId, userRole, userId, tempInfo);
                        }

                        return this.ContinueAfterUserResolve(context);
                    }
                }
                else
                {
                    // assign a listener to new entries to the queue, as one is being provided.
                    requestQueue.QueueItemAvailable += this.HasActivityUser;
                    // Executing keeps the activity open until HasActivityUser closes it or hands
                    // over to ContinueAfterUserResolve.
                    return ActivityExecutionStatus.Executing;
                }
            }
        }

        /// <summary>
        /// Runs when an answer to a resolve request arrives. Each invalid step (no queue, a wrong
        /// item type, a result that is not a user, non-string Data, or a missing instance) logs the
        /// problem and closes the activity. A valid answer is written to the attribute, saved and
        /// shared with the team, passed on to joined requests, and then handed to
        /// ContinueAfterUserResolve.
        /// </summary>
        protected void HasActivityUser(Object sender, System.Workflow.ComponentModel.QueueEventArgs e)
        {
            // The sender is taken to be the execution context; every exit from the handler closes
            // the activity through it.
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            System.Workflow.Runtime.WorkflowQueue requestQueue = this.GetQueue(context, e.QueueName);
            if (requestQueue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // The queue is deleted right after dequeuing, so each request queue delivers only one
            // answer.
            ResolveUserActivityRequestInfo requestInfo = requestQueue.Dequeue() as ResolveUserActivityRequestInfo;
            this.RemoveQueue(context, e.QueueName);

            if (requestInfo == null)
            {
                CMSLogger.Logger.Error("The Queue contains invalid data " + e.QueueName);
                context.CloseActivity();
                return;
            }

            IUserInfo userInfo = requestInfo.Result as IUserInfo;
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("The request result obtained from the Queue has an invalid result. " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // The request's Data has to be a string, or the activity closes.
            string requestData = requestInfo.Data as string;
            if (requestData == null)
            {
                CMSLogger.Logger.Error("The request data obtained from the Queue has an invalid value. " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // The instance must still exist, because its source object is needed for the attribute
            // write-back.
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                CMSLogger.Logger.Error("The Workflow for this Queue event no longer exists. " + e.QueueName);
                context.CloseActivity();
                return;
            }

            if (this.UseUserAttribute)
            {
                // The role and id come from the answered request, not from this activity's User
                // and UserId.
                this.SetUserAttribute(instance.SourceObject, userInfo, requestInfo.User, requestInfo.UserId);
            }

            // Saving the user makes later reads of AssignedUser, and _ExecuteNoStartAt, reuse this
            // answer.
            ActivityUserPersistence.Instance.Save(this.WorkflowInstanceId, this.Name, userInfo.ID);
            if (this.TeamMember)
            {
                WorkflowInstanceDataManager.Instance.SetUser(this.WorkflowInstanceId, requestInfo.User, requestInfo.UserId, userInfo);
            }

            // continue assigning this user to other requests.
            if (requestInfo.IsRequest)
            {
                // Held while joined requests are completed, matching the lock that
                // RequestUserResolve holds while it creates or joins requests.
                lock (WorkflowInstanceDataManager.Instance)
                {
                    string substitution = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, this.Title);
                    this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, substitution, string.Format("{0} assigned to the team as {1}{2}.", userInfo.FriendlyName, this.User, this.UserId)));

                    // Goes through the instance's request tree and completes every joined request.
                    List<IActivityRequestInfo> requestList = WorkflowInstanceDataManager.Instance.GetRequestTree(instance.InstanceId);
                    for (int i = 0; i < requestList.Count; i++)
                    {
                        ResolveUserActivityRequestInfo resultInfo = requestList[i] as ResolveUserActivityRequestInfo;
                        if (resultInfo == null)
                            continue;

                        // A request counts as joined when it is a different request with the same
                        // role and id (case-insensitive) and its ParallelId is the answered
                        // request's ID; for example, requests A (ID 7) and B (ParallelId 7) for
                        // "Reviewer"/"2" mean that answering A also completes B.
                        if ((resultInfo.ID != requestInfo.ID) && 
                            (string.Compare(resultInfo.User, requestInfo.User, true) == 0) && 
                            (string.Compare(resultInfo.UserId, requestInfo.UserId, true) == 0) &&
                            (resultInfo.ParallelId == requestInfo.ID))
                        {
                            // Each joined request receives the same Result before CompleteRequest
                            // is called for it.
                            resultInfo.Result = requestInfo.Result;
                            WorkflowInstanceDataManager.Instance.CompleteRequest(resultInfo);
                        }
                    }
                }
            }

            // A handler returns no status, so the activity is closed here unless the derived class
            // reports that it is still Executing.
            if (this.ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
                context.CloseActivity();
        }

        /// <summary>
        /// Hook for derived classes, called once a user is known or when no user is needed. The
        /// base class finishes at once.
        /// </summary>
        protected virtual ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            return ActivityExecutionStatus.Closed;
        }

        #region ICustomTypeDescriptor Members
        /// <summary>
        /// Every ICustomTypeDescriptor member delegates to TypeDescriptor with noCustomTypeDesc set
        /// to true, which reads the type's own metadata and does not call back into this
        /// descriptor.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Builds the grid's property list. Properties in the "Activity" category and non-browsable
        /// ones are dropped, and each remaining one is wrapped with a friendly display name. For
        /// example, "UserName" shows as "User Name" and "User" shows as its alias "User Security".
        /// </summary>
        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            PropertyDescriptorCollection collection = TypeDescriptor.GetProperties(this, attributes, true);
            PropertyDescriptorCollection retVal = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor pd in collection)
            {
                if ((pd.Category == "Activity") ||
                     !pd.IsBrowsable)
                    continue;

                retVal.Add(new ActivityPropertyDescriptor(pd, this.GetPropertyDisplayName(pd.DisplayName)));
            }
            return retVal;
        }

        /// <summary>
        /// Same filtering and relabelling as the overload that takes attributes, with no attribute
        /// filter.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection collection = TypeDescriptor.GetProperties(this, true);
            PropertyDescriptorCollection retVal = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor pd in collection)
            {
                if ((pd.Category == "Activity") ||
                    !pd.IsBrowsable)
                    continue;

                retVal.Add(new ActivityPropertyDescriptor(pd, this.GetPropertyDisplayName(pd.DisplayName)));
            }
            return retVal;
        }

        /// <summary>
        /// Every property belongs to this activity itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion


        /// <summary>
        /// Returns true only when every enabled child is Closed or Initialized, and cancels each
        /// child that is Executing. Children in any other state, such as Canceling or Faulting,
        /// only make the result false. Null arguments count as already stopped, and an exception
        /// counts as not stopped.
        /// </summary>
        protected bool StopChildren(CompositeActivity parent, ActivityExecutionContext context)
        {
            if ((context == null) || (parent == null))
                return true;

            try
            {
                bool retVal = true;
                foreach (Activity child in parent.EnabledActivities)
                {
                    ActivityExecutionStatus executionStatus = child.ExecutionStatus;
                    if ((executionStatus != ActivityExecutionStatus.Closed) &&
                        (executionStatus != ActivityExecutionStatus.Initialized))
                    {
                        retVal = false;
                        if (executionStatus == ActivityExecutionStatus.Executing)
                        {
                            // Cancellation is requested through the context and finishes later, so
                            // this pass still reports false for the child.
                            context.CancelActivity(child);
                        }
                    }
                }
                return retVal;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }
        }

        /// <summary>
        /// Same stopped test as StopChildren without cancelling anything; it stops at the first
        /// child that is still running. An exception, including one from a null parent, yields
        /// false.
        /// </summary>
        protected bool AllChildrenStopped(CompositeActivity parent)
        {
            try
            {
                bool retVal = true;
                foreach (Activity child in parent.EnabledActivities)
                {
                    ActivityExecutionStatus executionStatus = child.ExecutionStatus;
                    if ((executionStatus != ActivityExecutionStatus.Closed) &&
                        (executionStatus != ActivityExecutionStatus.Initialized))
                    {
                        retVal = false;
                        break;
                    }
                }
                return retVal;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }
        }

        /// <summary>
        /// True only when UserAttribute is set and names an attribute; every attribute lookup and
        /// write-back depends on it.
        /// </summary>
        protected bool UseUserAttribute
        {
            get
            {
                return ((this.UserAttribute != null) && (!string.IsNullOrEmpty(this.UserAttribute.Attribute)));
            }
        }

        /// <summary>
        /// Writes userInfo into the configured user attribute of a case or client source object and
        /// fires an update notification. It returns false when the object or attribute cannot be
        /// found or the type is not supported, and true otherwise, including when the update itself
        /// fails. The user and userId arguments appear only in tracking text.
        /// </summary>
        protected bool SetUserAttribute(IDDInfoDescriptor sourceObject, IUserInfo userInfo, string user, string userId)
        {
            // The update is credited to the user named "Admin", or to the assigned user when no
            // such user exists.
            IUserInfo updateBy = WorkflowInstanceDataManager.Instance.UserSession.GetUserByName("Admin");
            if (updateBy == null)
            {
                updateBy = userInfo;
            }
        
            if (sourceObject is ICaseInfoDescriptor)
            {
                ICaseInfo caseInfo = SourceObjectBroker.Broker.Obtain<ICaseInfo>(sourceObject, null, false);
                if (caseInfo == null)
                {
                    return false;
                }

                IDataDrivenAttribute attribute = this.GetUserAttribute(caseInfo as IDataDrivenInfo);
                if (attribute == null)
                {
                    return false;
                }

                // When the attribute already holds this user, nothing is written and true is
                // returned.
                if ((attribute.Value is IUserInfo) && ((attribute.Value as IUserInfo).ID == userInfo.ID))
                {
                    return true;
                }

                attribute.Value = userInfo;
                // The case is passed by reference and can be replaced by the updated instance,
                // which the notification descriptor below is then built from.
                if (DDCaseMgmtSession.Session.Update(ref caseInfo, updateBy))
                {
                    NotificationMgmtSession eventSession = WorkflowInstanceDataManager.Instance.EventSession;
                    ObjectEventArgs eventArgs = new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, new CaseInfoDescriptor(caseInfo as CMS.Business.DataDriven.Case.IDataDrivenCaseInfo), updateBy.ID);
                    // The update notification is raised only after a successful save.
                    eventSession.Fire(eventArgs);

                    this.TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, string.Format("Updated '{0}:{1}' with User '{2}' for '{3}{4}'.", sourceObject.Name, this.UserAttribute.Attribute, userInfo.FriendlyName, user, userId)));
                }
                else
                {
                    this.TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, string.Format("It was not possible to update '{0}:{1}'.", sourceObject.Name, this.UserAttribute.Attribute)));
                }
                // True is returned even when the save failed; that failure shows only in the
                // tracking entry.
                return true;
            }
            else if (sourceObject is IClientInfoDescriptor)
            { 
                IClientInfo clientInfo = SourceObjectBroker.Broker.Obtain<IClientInfo>(sourceObject, null, false);
                if (clientInfo == null)
                {
                    return false;
                }

                IDataDrivenAttribute attribute = this.GetUserAttribute(clientInfo);
                if (attribute == null)
                {
                    return false;
                }

                // As with cases, an attribute that already holds this user is left alone.
                if ((attribute.Value is IUserInfo) && ((attribute.Value as IUserInfo).ID == userInfo.ID))
                {
                    return true;
                }

                attribute.Value = userInfo;
                if (ClientMgmtSessionSingleton.Session.UpdateClient(ref clientInfo, updateBy))
                {
                    // The client's unique id is parsed from the updated client so that the
                    // notification descriptor can identify it.
                    Guid clientId = EntityUtil.ParseClientUniqueId(clientInfo);
                    NotificationMgmtSession eventSession = WorkflowInstanceDataManager.Instance.EventSession;
                    ObjectEventArgs eventArgs = new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor(clientInfo, clientId), updateBy.ID);
                    eventSession.Fire(eventArgs);

                    this.TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, string.Format("Updated '{0}:{1}' with User '{2}' for '{3}{4}'.", sourceObject.Name, this.UserAttribute.Attribute, userInfo.FriendlyName, user, userId)));
                }
                else
                {
                    this.TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, string.Format("It was not possible to update '{0}:{1}'.", sourceObject.Name, this.UserAttribute.Attribute)));
                }
                // As with cases, true is returned whether or not the client save succeeded.
                return true;
            }

            // Only case and client source objects can take the write-back; any other type is
            // tracked and reported as false.
            this.TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, string.Format("The SourceObject '{0}' does not support automatic User updates.", sourceObject.Name)));
            return false;
        }

        /// <summary>
        /// Finds the attribute that the configured name refers to. First it looks for any attribute
        /// whose model ROLE metadata lists that name in a semicolon-separated list, compared
        /// case-insensitively. If none does, it falls back to the attribute keyed by that name in
        /// AttributePairs. For example, ROLE "Owner;Reviewer" matches a configured name "reviewer".
        /// </summary>
        private IDataDrivenAttribute GetUserAttribute(IDataDrivenInfo info)
        {
            // No configured name, or no data, gives null, so callers treat the attribute as
            // missing.
            if ((this.UserAttribute == null) || (string.IsNullOrEmpty(this.UserAttribute.Attribute)))
            {
                return null;
            }
            else if (info == null)
            {
                return null;
            }

            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                if (attribute.Model.Attributes.ContainsKey(AActivityV2.ROLE))
                {
                    string[] roles = attribute.Model.Attributes[AActivityV2.ROLE].ToString().Split(new char[] { ';' });
                    foreach (string role in roles)
                    {
                        if (string.Compare(role, this.UserAttribute.Attribute, true) == 0)
                        {
                            // The first match in attribute order wins, even if later attributes
                            // also list the name.
                            return attribute;
                        }
                    }
                }
            }
            return info.AttributePairs.ContainsKey(this.UserAttribute.Attribute) ? info.AttributePairs[this.UserAttribute.Attribute] : null;
        }

        /// <summary>
        /// Returns the first ResolveUserActivityRequestInfo in this instance's request tree with
        /// the same role and id (compared case-insensitively) whose IsRequest flag is set, or null
        /// when none exists; RequestUserResolve uses it to decide whether to join or issue.
        /// </summary>
        protected IActivityRequestInfo RequestingUser(string user, string userId)
        {
            List<IActivityRequestInfo> requestList = WorkflowInstanceDataManager.Instance.GetRequestTree(this.WorkflowInstanceId);
            foreach (IActivityRequestInfo requestInfo in requestList)
            {
                ResolveUserActivityRequestInfo resultInfo = requestInfo as ResolveUserActivityRequestInfo;
                if (resultInfo == null)
                    continue;

                if ((string.Compare(resultInfo.User, user, true) == 0) && 
                    (string.Compare(resultInfo.UserId, userId, true) == 0) &&
                    (resultInfo.IsRequest))
                {
                    return resultInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Tells _Execute how this activity relates to a registered restart point. NA means no
        /// restart is registered for the instance, Yes means this activity is the restart point,
        /// Children means the point lies inside it, and No means the point is elsewhere.
        /// </summary>
        protected virtual StartAtResult StartAt
        {
            get
            {
                // we don't need to check for StartAt requests after this point.
                if(!WorkflowStartAtManager.Instance.Contains(this.WorkflowInstanceId))
                    return StartAtResult.NA;

                // The lookup uses this activity's Name within the current instance.
                StartAtResult result = WorkflowStartAtManager.Instance.StartAt(this.WorkflowInstanceId, this.Name);
                // Yes means this activity itself is the chosen restart point.
                if (result == StartAtResult.Yes)
                    return result;

                // Otherwise the restart point may be somewhere inside this composite; No means it
                // is not here at all.
                return this.StartAtChild(this.EnabledActivities);
            }
        }

        /// <summary>
        /// Depth-first search of the given activities and their nested composites for the restart
        /// point. A hit at any depth, direct child or deeper, is reported as Children, so this
        /// method never returns Yes.
        /// </summary>
        protected virtual StartAtResult StartAtChild(ReadOnlyCollection<Activity> activities)
        {
            foreach (Activity a in activities)
            {
                // Check if the current activity has the Start From StartAtResult.Yes
                StartAtResult result = WorkflowStartAtManager.Instance.StartAt(this.WorkflowInstanceId, a.Name);
                // A direct child being the restart point is reported to the caller as Children, not
                // Yes, so the caller knows to descend.
                if (result == StartAtResult.Yes)
                    return StartAtResult.Children;

                // Check if the current is a composite activity. If it is, call the method recursivelly.
                if (a is CompositeActivity)
                {
                    // A nested composite that contains the restart point makes this level report
                    // Children as well, so the result rises unchanged to the top caller.
                    result = this.StartAtChild((a as CompositeActivity).EnabledActivities);
                    if (result == StartAtResult.Yes || result == StartAtResult.Children)
                    {
                        return StartAtResult.Children;
                    }
                }
            }
            // No when no activity in this subtree is the restart point.
            return StartAtResult.No;
        }

        /// <summary>
        /// Lists the direct enabled children from which a restart has to proceed: those that are
        /// the restart point and composites that contain it, in EnabledActivities order. For
        /// example, if the restart point is a grandchild under the second child, only that second
        /// child is returned.
        /// </summary>
        protected virtual List<Activity> StartAtBranches
        {
            get
            {
                List<Activity> retVal = new List<Activity>();
                foreach (Activity a in this.EnabledActivities)
                {
                    // Check if the current activity has the Start From StartAtResult.Yes
                    StartAtResult result = WorkflowStartAtManager.Instance.StartAt(this.WorkflowInstanceId, a.Name);
                    // A child that is itself the restart point is added without searching inside
                    // it.
                    if (result == StartAtResult.Yes)
                    {
                        retVal.Add(a);
                        continue;
                    }

                    // Check if the current is a composite activity. If it is, call the method recursivelly.
                    if (a is CompositeActivity)
                    {
                        // StartAtChild reports Children for any hit, so a composite child is added
                        // when the restart point lies anywhere below it.
                        result = this.StartAtChild((a as CompositeActivity).EnabledActivities);
                        if (result == StartAtResult.Yes || result == StartAtResult.Children)
                        {
                            retVal.Add(a);
                            continue;
                        }
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Normal run when no restart point applies. In broadcast mode, or when a user is already
        /// saved, work continues at once. Otherwise the manager is asked directly for a user, but
        /// only when neither a user attribute nor a fixed UserName is configured; all other cases
        /// go to RequestUserResolve.
        /// </summary>
        protected ActivityExecutionStatus _ExecuteNoStartAt(ActivityExecutionContext context)
        {
            if (!this.Broadcast)
            {
                // A saved user for this activity name means resolution already happened in this
                // instance, so it is not repeated.
                int userId = ActivityUserPersistence.Instance.Find(this.WorkflowInstanceId, this.Name);
                if (userId != InfoBase.INVALID_ID)
                {
                    return this.ContinueAfterUserResolve(context);
                }
            
                // The direct lookup skips the role checks and requests in RequestUserResolve; it
                // is used only when no attribute or name would narrow the choice.
                IUserInfo user = (!this.UseUserAttribute && string.IsNullOrEmpty(this.UserName)) ? WorkflowInstanceDataManager.Instance.GetUser(this) : null;
                if (user != null)
                {
                    // Saving the user found makes later AssignedUser reads return the same person.
                    ActivityUserPersistence.Instance.Save(this.WorkflowInstanceId, this.Name, user.ID);
                    if (this.UseUserAttribute)
                    {
                        WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                        if (instance == null)
                            return ActivityExecutionStatus.Closed;

                        IDataDrivenAttribute collectionAttribute = GetUserAttribute(SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(instance.InstanceId).SourceObject, this.UserAttribute == null || string.IsNullOrWhiteSpace(this.UserAttribute.Attribute) ? null : new List<string>() { this.UserAttribute.Attribute }, false));           
                        if ((collectionAttribute != null) && (collectionAttribute.Value is IUserInfo) && ((collectionAttribute.Value as IUserInfo).ID != user.ID))
                        {
                            this.SetUserAttribute(instance.SourceObject, user, this.User, this.UserId);
                        }
                    }

                    return this.ContinueAfterUserResolve(context);
                }
                else
                {
                    // No user could be found directly, so the full resolution runs, which may
                    // leave the activity Executing while a request is open.
                    return this.RequestUserResolve(context);
                }
            }
            else
            {
                // Broadcast activities need no single user here.
                return this.ContinueAfterUserResolve(context);
            }
        }

        /// <summary>
        /// Entry point for derived Execute overrides. It chooses between skipping the activity,
        /// restarting through ContinueStartAt, and the normal run, based on StartAt.
        /// </summary>
        protected ActivityExecutionStatus _Execute(ActivityExecutionContext context)
        {

            StartAtResult result = this.StartAt;
            // No means the restart point is outside this activity, so it is skipped by closing at
            // once.
            if (result == StartAtResult.No)
            {
                return ActivityExecutionStatus.Closed;
            }
            
            // Yes or Children restarts through ContinueStartAt; NA runs the normal user
            // resolution path.
            return result != StartAtResult.NA ? this.ContinueStartAt(context) : this._ExecuteNoStartAt(context);

        }

        /// <summary>
        /// Hook used when a restart point is this activity or lies inside it. The base class closes
        /// at once.
        /// </summary>
        protected virtual ActivityExecutionStatus ContinueStartAt(ActivityExecutionContext context)
        {
            return ActivityExecutionStatus.Closed;
        }
        

        /// <summary>
        /// Returns the display string to use in PropertyGrids.  If the display name has been defined
        /// in the property then this is returned, otherwise it will provide a user friendly version
        /// of the name.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected virtual string GetPropertyDisplayName(string propertyName)
        {
            // check if the display name has been explicity defined
            if (this.propertyDisplayNames != null && this.propertyDisplayNames.ContainsKey(propertyName))
            {
                // An explicit alias wins over the generated name.
                return this.propertyDisplayNames[propertyName];
            }

            // otherwise generate a user friendly version
            StringBuilder displayName = new StringBuilder();
            // A space goes before every capital letter; for example, "UserId" becomes " User Id",
            // and consecutive capitals are split as well, so "ID" becomes " I D".
            foreach (char letter in propertyName)
            {
                if (Char.IsUpper(letter))
                {
                    displayName.Append(' ');
                }
                displayName.Append(letter);
            }
            // Trim removes the leading space added before the first capital, so " User Id" becomes
            // "User Id".
            return displayName.ToString().Trim();
        }

        #endregion
    }
}
