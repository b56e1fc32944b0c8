/*
 * Base class for workflow activities that exposes editable Title, Description and role settings to
 * a property grid and runs shared request-and-wait steps. Derived activities call
 * RequestUserResolve or ConfirmRequest during execution; each either finishes inline, when there
 * is nothing to wait for or a result is already queued, or subscribes a handler to a workflow
 * queue and returns Executing. The handler later dequeues the result, deletes the queue, records
 * tracking data and, unless a continuation keeps it running, closes the activity. For the
 * designer, GetProperties hides the 'Activity' category and non-browsable properties and wraps the
 * rest with spaced-out labels.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Workflow.ComponentModel;

using System.ComponentModel;
using System.Drawing.Design;

using CMS.Ui.Workflow.Editors;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using System.Workflow.Runtime;

namespace CMS.Ui.Workflow.Activities
{
	public abstract class AActivity : Activity, IActivityInfo, ICustomTypeDescriptor
    {
        /// <summary>
        /// Each property below keeps its value in one of these dependency properties through
        /// GetValue and SetValue rather than in a field.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty
                                                            .Register("Title", typeof(string), typeof(AActivity));
        public static DependencyProperty DescriptionProperty = DependencyProperty
                                                                    .Register("Description", typeof(string), typeof(AActivity));
        public static DependencyProperty UserProperty = DependencyProperty
                                                            .Register("User", typeof(string), typeof(AActivity));
        public static DependencyProperty UserIdProperty = DependencyProperty
                                                            .Register("UserId", typeof(string), typeof(AActivity));


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(UserRoleTypeEditor), typeof(UITypeEditor))]
        [Description("This is the security role of the User required to execute this Activity.")]
        virtual public string User
        {
            get
            {
                return (string)GetValue(UserProperty);
            }
            set
            {
                SetValue(UserProperty, value);
            }
        }

        /// <summary>
        /// Appended directly after User in request and tracking texts: role 'Reviewer' and id '2'
        /// produce 'Reviewer2'.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the security role of the User required to execute this Activity.")]
        virtual public string UserId
        {
            get
            {
                // Null and empty are both normalized to string.Empty on read and on write, so
                // callers get a non-null value.
                string id = (string)GetValue(UserIdProperty);
                return string.IsNullOrEmpty(id) ? string.Empty : id;
            }
            set
            {
                SetValue(UserIdProperty, string.IsNullOrEmpty(value) ? string.Empty : value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This will be the text associated with this Activity in the Workflow Editor.")]
        virtual public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [Description("This is where you have the opportunity to provide detailed instructions, " +
                     "to help complete this particular activity.")]
        virtual public string Description
        {
            get
            {
                return (string)GetValue(DescriptionProperty);
            }
            set
            {
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Read-only here; derived classes set the protected toolboxName field, which starts empty.
        /// </summary>
        [Browsable(true)]
        [Category("Information")]
        virtual public string ToolboxName
        {
            get {
                return toolboxName;
            }
        }        

        [Browsable(false)]
        virtual public IDocumentInfo SubWorkflow
        {
            get
            {
                return subWorkflow;
            }
        }

        /// <summary>
        /// Exposes the runtime id of the running workflow instance; the same id keys the
        /// instance-data lookups below.
        /// </summary>
        [Browsable(false)]
        virtual public Guid WorkflowInstance
        {
            get
            {
                return WorkflowInstanceId;
            }
        }

        /// <summary>
        /// The base answers are false here and an empty string for Category; derived activities can
        /// override them.
        /// </summary>
        [Browsable(false)]
        virtual public bool IsEnabled
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        virtual public string Category
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Title is copied from Name at construction, so it is a snapshot that does not follow a
        /// later rename; User and UserId start empty, which makes RequestUserResolve close
        /// immediately until a role is set.
        /// </summary>
        public AActivity() {
            Title = Name;
            Description = "";
            User = "";
            UserId = string.Empty;
        }

        /// <summary>
        /// Writes the User role under a per-activity path built as path\Name, e.g. path C:\exp and
        /// Name review1 give C:\exp\review1; Import reads through ImportPath, which builds the same
        /// layout, so the two must stay in step.
        /// </summary>
        virtual public bool Export(string path, IUserInfo userInfo)
        {
            string fullPath = string.Format("{0}\\{1}", path, Name);

            return DataManagement.ExportUserRole(fullPath, User);
        }

        virtual public bool Import(string path, IUserInfo userInfo)
        {
            return DataManagement.ImportUserRole(ImportPath(path));
        }
        
        /// <summary>
        /// Accepts every source object by default; overrides can reject it and add reasons to
        /// messages.
        /// </summary>
        virtual public bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages) {
            return true;
        }

        /// <summary>
        /// Stay at their initial values unless a derived class assigns them; read through
        /// ToolboxName and SubWorkflow.
        /// </summary>
        protected string toolboxName = String.Empty;
        protected IDocumentInfo subWorkflow = null;

        /// <summary>
        /// Gets a reference to a Queue Name
        /// </summary>
        /// <param name="queueName">The name of the Queue that is unique within 
        /// a Workflow Runtime scope</param>
        protected WorkflowQueue GetQueue(ActivityExecutionContext context, IComparable queueName)
        {
            // Looks the queue up first and only creates it when missing, so repeated calls for the
            // same name reuse one queue; the true flag makes a newly created queue transactional.
            WorkflowQueuingService qService = context.GetService<WorkflowQueuingService>();

            if (qService.Exists(queueName))
            {
                return qService.GetWorkflowQueue(queueName);
            }

            return qService.CreateWorkflowQueue(queueName, true);
        }

        /// <summary>
        /// Removes a Queue Name from the Workflow Queue service.
        /// </summary>
        /// <param name="queueName">The name of the Queue that is unique within 
        /// a Workflow Runtime scope</param>
        protected void RemoveQueue(ActivityExecutionContext context, IComparable queueName)
        {
            WorkflowQueuingService qService = context.GetService<WorkflowQueuingService>();

            // Deleting only an existing queue lets handlers call this without knowing whether the
            // queue is still there.
            if (qService.Exists(queueName))
            {
                qService.DeleteWorkflowQueue(queueName);
            }
        }

        /// <summary>
        /// Waits for the completion of a Request.
        /// </summary>
        /// <param name="context">The Execution Context of this Aactivity</param>
        /// <param name="requestInfo">The Request whose Queue is watched</param>
        protected virtual ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context,
                                                                 IActivityRequestInfo requestInfo)
        {
            // Uses RequestConfirmed as the handler; callers needing other follow-up work pass
            // their own to the overload.
            return ConfirmRequest(context, requestInfo, RequestConfirmed);
        }
      
        protected ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context,
                                IActivityRequestInfo requestInfo, 
                                EventHandler<QueueEventArgs> handler)
        {
            WorkflowQueue q = GetQueue(context, requestInfo.QueueName);

            // If a result is already queued the wait is skipped: the item is consumed, the queue
            // deleted and the activity closes now. Otherwise the handler is attached and Executing
            // keeps the activity open until the handler calls CloseActivity.
            if (q.Count > 0)
            {                
                q.Dequeue();
                RemoveQueue(context, requestInfo.QueueName);

                return ActivityExecutionStatus.Closed;
            }
            q.QueueItemAvailable += handler;

            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// The client notification event handler that is triggered when a 
        /// Request has been resolved.
        /// </summary>
        protected virtual void RequestConfirmed(object sender, QueueEventArgs e)
        {
            // The workflow runtime raises queue events with the activity's execution context as
            // sender, which is what CloseActivity is called on.
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue q = GetQueue(context, e.QueueName);

            if (q == null) {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // Only the arrival of an item matters here; its content is discarded before the queue
            // is deleted and the confirmation is logged.
            q.Dequeue();

            RemoveQueue(context, e.QueueName);

            UserActionTrackData tData = new UserActionTrackData(
                                            WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                                            Title,
                                            "Request Confirmed.");
            TrackData(tData);

            context.CloseActivity();
        }

        /// <summary>
        /// Uses this activity's own User and UserId settings.
        /// </summary>
        protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context)
        {
            return RequestUserResolve(context, User, UserId);
        }

        /// <summary>
        /// Issues a Request and waits for its completion.
        /// </summary>
        /// <param name="context">The Execution Context of this Aactivity</param>
        /// <param name="userRole">The security role of the User to assign</param>
        /// <param name="userId">The identifier appended to the role</param>
        protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context,
                                                             string userRole, string userId)
        {
            // No role configured means nothing to resolve, so the step finishes without issuing a
            // request or tracking anything.
            if (string.IsNullOrEmpty(userRole))
            {
                return ActivityExecutionStatus.Closed;
            }

            // Without instance data there is no owner or source object to address the request to,
            // so the step also just closes.
            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (instanceData == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            UserActionTrackData tData = new UserActionTrackData(
                                            instanceData.InstanceOwner,
                                            Title,
                                            string.Format("Request for the assignment of a {0}{1} to the team.", userRole, userId));
            TrackData(tData);

            // Each request gets a fresh id from the generator; with role Reviewer, id 2, Title
            // Approve and source Spec the text reads Please assign 'Reviewer2' to the Approve Team
            // for Spec.
            IActivityRequestInfo requestInfo = new ResolveUserActivityRequestInfo(
                  UidGenerater.Instance.Next,
                  string.Format("Please assign '{0}{1}' to the {2} Team for {3}", userRole, userId, Title, instanceData.SourceObject.Name),
                  WorkflowInstanceId,
                  instanceData.SourceObject,
                  instanceData.InstanceOwner,
                  userRole,
                  userId);

            // If the request cannot be issued, the step closes rather than waiting on a queue
            // nobody will fill.
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, requestInfo))
            {
                return ActivityExecutionStatus.Closed;
            }

            // The queue is checked right after issuing, so a result already present is handled
            // inline without waiting for an event.
            WorkflowQueue q = GetQueue(context, requestInfo.QueueName);

            if (q.Count > 0)
            {
                requestInfo = q.Dequeue() as IActivityRequestInfo;
                // requestInfo now holds the dequeued item, so the queue name is taken from q
                // instead.
                RemoveQueue(context, q.QueueName);

                if (requestInfo == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                IUserInfo uInfo = requestInfo.Result as IUserInfo;

                if (uInfo == null)
                {
                    CMSLogger.Logger.Error("It was not possible to resolve a User.");

                    return ActivityExecutionStatus.Closed;
                }

                tData = new UserActionTrackData(
                            WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                            Title,
                            string.Format("{0} assigned to the team as {1}{2}.", uInfo.FriendlyName, userRole, userId));
                TrackData(tData);

                // Records the resolved user for this activity before any follow-up work in
                // ContinueAfterUserResolve runs.
                WorkflowInstanceDataManager.Instance.SetUser(this, uInfo);
            
                // Whatever the override returns becomes this step's status; with the base
                // implementation that is Executing, so the activity stays open after the user is
                // set.
                return ContinueAfterUserResolve(context);
            }

            // No result yet: HasActivityUser finishes the work when an item arrives, and Executing
            // tells the runtime to keep the activity open meanwhile.
            q.QueueItemAvailable += HasActivityUser;
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// The client notification event handler that is triggered when a 
        /// Request has been resolved.
        /// </summary>
        protected void HasActivityUser(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue q = GetQueue(context, e.QueueName);

            // Each check below logs the problem and closes the activity, so bad queue content ends
            // the step instead of leaving it waiting.
            if (q == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            IActivityRequestInfo requestInfo = q.Dequeue() as IActivityRequestInfo;

            RemoveQueue(context, e.QueueName);

            if (requestInfo == null)
            {
                CMSLogger.Logger.Error("The Queue contains invalid data " + e.QueueName);
                context.CloseActivity();
                return;
            }

            IUserInfo uInfo = requestInfo.Result as IUserInfo;

            if (uInfo == null)
            {
                CMSLogger.Logger.Error("The request result obtained from the Queue has an invalid result. " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // The role for the tracking text is read from the request's Data, which must be a
            // string; any other value is handled like the failures above.
            string userRole = requestInfo.Data as string;

            if (userRole == null)
            {
                CMSLogger.Logger.Error("The request data obtained from the Queue has an invalid value. " + e.QueueName);
                context.CloseActivity();
                return;
            }

            UserActionTrackData tData = new UserActionTrackData(
                                            WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                                            Title,
                                            string.Format("{0} assigned to the team as {1}.", uInfo.FriendlyName, userRole));
            TrackData(tData);

            WorkflowInstanceDataManager.Instance.SetUser(this, uInfo);

            // Only a status other than Executing closes the activity here; an override returning
            // Executing leaves the activity open, and closing it is then up to that override's
            // later work.
            if (ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
            {
                context.CloseActivity();
            }
        }

        /// <summary>
        /// Needs to be implemented on the derived classes, so if there is continuation
        /// of the user resolve, can be preformed. (Ex: send an email once the user is resolved)
        /// </summary>
        protected virtual ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context) {
            // Returning Closed lets RequestUserResolve and HasActivityUser finish the step; this
            // default of Executing leaves it open.
            return ActivityExecutionStatus.Executing;
        }

        #region -- ICustomTypeDescriptor Interface Members --
        /// <summary>
        /// Each TypeDescriptor call passes true for noCustomTypeDesc, so it reads the class's real
        /// metadata without calling back into these ICustomTypeDescriptor methods, which would
        /// otherwise recurse.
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
        /// Properties in the 'Activity' category and non-browsable ones are dropped, and each
        /// remaining one is wrapped with a generated label, e.g. UserId shows as User Id and
        /// ToolboxName as Toolbox Name; both overloads apply the same filter.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            PropertyDescriptorCollection activityProperties = TypeDescriptor.GetProperties(this, attributes, true);
            PropertyDescriptorCollection activityBindableProperties = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor d in activityProperties)
            {
                if (d.Category == "Activity")
                    continue;
                if (d.IsBrowsable == false)
                    continue;
                activityBindableProperties.Add(new ActivityPropertyDescriptor(d, GetPropertyDisplayName(d.DisplayName)));
            }

            return activityBindableProperties;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection activityProperties = TypeDescriptor.GetProperties(this, true);
            PropertyDescriptorCollection activityBindableProperties = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor d in activityProperties)
            {
                if (d.Category == "Activity")
                    continue;
                if (d.IsBrowsable == false)
                    continue;

                activityBindableProperties.Add(new ActivityPropertyDescriptor(d, GetPropertyDisplayName(d.DisplayName)));
            }

            return activityBindableProperties;
        }

        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;  // this is the real owner, since its derived from Activity
        }
        #endregion -- ICustomTypeDescriptor Interface Members --
        /// <summary>
        /// Explicit labels that take precedence over generated ones; keys are the descriptor's
        /// DisplayName, which is the property name unless a display-name attribute changes it.
        /// </summary>
        protected Dictionary<string, string> propertyDisplayNames = new Dictionary<string, string>();

        /// <summary>
        /// Same path\Name layout that Export builds inline, so imports look where exports wrote.
        /// </summary>
        protected string ImportPath(string path)
        {
            return string.Format("{0}\\{1}", path, Name);
        }
        #region -- Helpers --
        protected virtual string GetPropertyDisplayName(string propertyName)
        {
            if (propertyDisplayNames != null && propertyDisplayNames.ContainsKey(propertyName))
            {
                return propertyDisplayNames[propertyName];
            }

            // Inserts a space before every uppercase letter and trims the leading one:
            // 'ToolboxName' becomes 'Toolbox Name', while consecutive capitals split apart, so
            // 'URL' becomes 'U R L'.
            StringBuilder sb = new StringBuilder();

            foreach (Char c in propertyName)
            {
                if (Char.IsUpper(c))
                {
                    sb.Append(" ");
                }

                sb.Append(c);
            }
            return sb.ToString().Trim();
        }
        #endregion -- Helpers --
    }
}
