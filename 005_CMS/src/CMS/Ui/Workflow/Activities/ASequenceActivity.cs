/*
 * An abstract base for sequence workflow activities that keeps designer-editable information
 * (title, description, role name, user id) in dependency properties and provides the queue
 * handshake that lets an activity wait for an outside answer. A request is issued through
 * WorkflowInstanceDataManager, and the activity then looks at a named workflow queue: if the
 * answer is already there it is consumed at once and the activity closes; otherwise a handler is
 * subscribed and the activity stays Executing until the item arrives. ConfirmRequest pairs with
 * RequestConfirmed, and RequestUserResolve pairs with HasActivityUser. Both user-resolve paths
 * hand over to ContinueAfterUserResolve, which subclasses override to keep working once a user is
 * set. The ICustomTypeDescriptor members control which properties the property grid shows and
 * under what names.
 */
using Aspose.Words.Fonts;
using CMS.Business.Doc;
using CMS.Business.Util;

using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using CMS.Ui.Workflow.Editors;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using CMS.Business.DataDriven;
using CMS.Business.User;
using System.Linq;
namespace CMS.Ui.Workflow.Activities
{
    public abstract class ASequenceActivity :
        System.Workflow.Activities.SequenceActivity, IActivityInfo, ICustomTypeDescriptor
    {
        /// <summary>
        /// Sets User and Description to empty strings instead of leaving them null, so a new
        /// activity starts with no required role and RequestUserResolve closes it straight away.
        /// </summary>
        public ASequenceActivity()
        {
            Title = this.Name;
            Description = string.Empty;
            User = string.Empty;
        }

        /// <summary>
        /// Unlike the parameterless constructor, only Title is set here, and it is copied from the
        /// name passed to the base. Description and User keep their dependency-property defaults.
        /// </summary>
        public ASequenceActivity(String name)
            : base(name)
        {
            Title = this.Name;
        }

        #region CMS Properties

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("Information"),
        Browsable(true),
        Editor(typeof(Workflow.Editors.UserRoleTypeEditor), typeof(UITypeEditor)),
        Description("This is the security role of the User required to execute this Activity.")
        ]
        public virtual string User
        {
            get
            {
                return (string)this.GetValue(ASequenceActivity.UserProperty);
            }
            set
            {
                this.SetValue(ASequenceActivity.UserProperty, value);
            }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("Information"),
        Browsable(true),
        Editor(typeof(Workflow.Editors.TextTypeEditor), typeof(UITypeEditor)),
        Description("This is the security role of the User required to execute this Activity.")
        ]
        public virtual string UserId
        {
            get
            {
                // Null and empty are both turned into an empty string on read and on write, so
                // callers always get a non-null value. For example, setting null stores "".
                var userId = (string)this.GetValue(ASequenceActivity.UserIdProperty);

                return (string.IsNullOrEmpty(userId) ? string.Empty : userId);
            }
            set
            {
                this.SetValue(ASequenceActivity.UserIdProperty, string.IsNullOrEmpty(value) ? string.Empty : value);
            }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("Information"),
        Browsable(true),
        Editor(typeof(Workflow.Editors.TextTypeEditor), typeof(UITypeEditor))]
        public virtual string Title
        {
            get
            {
                return (string)this.GetValue(ASequenceActivity.TitleProperty);
            }
            set
            {
                this.SetValue(ASequenceActivity.TitleProperty, value);
            }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("Information"),
        Browsable(true),
        Editor(typeof(Workflow.Editors.MultiLineTextTypeEditor), typeof(UITypeEditor)),
        Description("This is where you have the opportunity to provide detailed instructions, to help complete this particular activity.")
        ]

        public virtual string Description
        {
            get
            {
                return (string)this.GetValue(ASequenceActivity.DescriptionProperty);
            }
            set
            {
                this.SetValue(ASequenceActivity.DescriptionProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// These static registrations act as the keys for GetValue and SetValue. Each activity
        /// instance keeps its own values under them.
        /// </summary>
        public static DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ASequenceActivity));

        public static DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(ASequenceActivity));

        public static DependencyProperty UserProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("User", typeof(string), typeof(ASequenceActivity));

        public static DependencyProperty UserIdProperty =
           System.Workflow.ComponentModel.DependencyProperty.Register("UserId", typeof(string), typeof(ASequenceActivity));

        /// <summary>
        /// Subclasses assign this field. It is exposed read-only and shown in the "Information"
        /// category of the grid.
        /// </summary>
        protected string toolboxName = string.Empty;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Information")]
        public virtual string ToolboxName
        {
            get { return toolboxName; }
        }

        /// <summary>
        /// Stays null unless a subclass assigns it. It is hidden from the grid because it is not
        /// browsable.
        /// </summary>
        protected IDocumentInfo subWorkflow = null;
        [System.ComponentModel.Browsable(false)]
        public virtual IDocumentInfo SubWorkflow
        {
            get { return subWorkflow; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual Guid WorkflowInstance
        {
            // Gives the base WorkflowInstanceId under a browsable-false name, so the grid filter
            // in GetProperties leaves it out.
            get { return base.WorkflowInstanceId; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool IsEnabled
        {
            // Defaults that subclasses override. The base reports itself as disabled and in no
            // category.
            get { return false; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual string Category
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The base accepts every source object and adds nothing to messages.
        /// </summary>
        public virtual bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            return true;
        }

        public virtual bool Export
            (string path, IUserInfo userInfo)
        {
            // Builds the target by joining path and the activity Name with a backslash. For
            // example, path "out" and Name "review1" give "out\review1". Only the User role is
            // exported, and the method reports success in every case.
            string filename = string.Format(@"{0}\{1}", path, this.Name);
            DataManagement.ExportUserRole(filename, User);
            return true;
        }

        public virtual bool Import
            (string path, IUserInfo userInfo)
        {
            // Nothing is read back here. Subclasses that export more data override this to restore
            // it.
            return true;
        }

        /// <summary>
        /// Gets the Queue.
        /// </summary>
        /// <param name="context">The execution context.</param>
        protected WorkflowQueue GetQueue(
             ActivityExecutionContext context,
             IComparable queueName,
             bool createNew)
        {
            // Returns the existing queue when the name is known. Otherwise it creates a
            // transactional queue when createNew is true, or returns null when it is false.
            WorkflowQueuingService queuingService = context.GetService<WorkflowQueuingService>();
            if (queuingService.Exists(queueName))
            {
                return queuingService.GetWorkflowQueue(queueName);
            }
            else if (createNew)
            {
                return queuingService.CreateWorkflowQueue(queueName, true);
            }
            else
                return null;
        }

        /// <summary>
        /// Uses createNew = true, so callers of this overload get a queue even when none existed
        /// yet.
        /// </summary>
        protected WorkflowQueue GetQueue(
            ActivityExecutionContext context,
            IComparable queueName)
        {
            return GetQueue(context, queueName, true);
        }

        protected void RemoveQueue(
            ActivityExecutionContext context,
            IComparable queueName)
        {
            WorkflowQueuingService queuingService = context.GetService<WorkflowQueuingService>();
            // Checks that the queue exists before deleting it, so removing a queue that is already
            // gone does nothing.
            if (queuingService.Exists(queueName))
            {
                queuingService.DeleteWorkflowQueue(queueName);
            }
        }

        protected ActivityExecutionStatus ConfirmRequest(
            ActivityExecutionContext context,
            IActivityRequestInfo requestInfo)
        {
            // Uses RequestConfirmed as the handler for when the answer arrives later.
            return ConfirmRequest(context, requestInfo,
                new EventHandler<QueueEventArgs>(RequestConfirmed));
        }

        protected ActivityExecutionStatus ConfirmRequest(
            ActivityExecutionContext context,
            IActivityRequestInfo requestInfo,
            EventHandler<QueueEventArgs> handler)
        {
            WorkflowQueue queue;
            queue = GetQueue(context, requestInfo.QueueName);
            // An item already in the queue means the request was answered before the activity
            // subscribed. The item is dequeued without being inspected, the queue is removed, and
            // the activity closes at once.
            if (queue.Count > 0)
            {
                queue.Dequeue();

                RemoveQueue(context, requestInfo.QueueName);
                return ActivityExecutionStatus.Closed;
            }
            else
            {
                // No answer yet, so the activity subscribes and returns Executing. The runtime
                // keeps the activity open until the handler calls CloseActivity.
                queue.QueueItemAvailable
                    += handler;

                return ActivityExecutionStatus.Executing;
            }
        }

        protected void RequestConfirmed(object sender, QueueEventArgs e)
        {
            // The runtime passes the ActivityExecutionContext as the sender of queue events, which
            // is why the cast is used to reach the queuing service.
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue queue;
            queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error
                    ("It was not possible to get the Queue "
                                            + e.QueueName);
                context.CloseActivity();
            }
            else
            {
                // The confirmation item is consumed and its queue deleted before tracking.
                // CloseActivity is required because ConfirmRequest returned Executing, so nothing
                // else will close the step.
                queue.Dequeue();

                RemoveQueue(context, e.QueueName);

                TrackData(new UserActionTrackData(
                                WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                                    Title, string.Format("Request Confirmed.")));

                context.CloseActivity();
            }
        }

        protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context)
        {
            // No role required, so no request is issued and the step finishes at once.
            if (string.IsNullOrEmpty(User))
            {
                return ActivityExecutionStatus.Closed;
            }
            else
            {
                // We need to obtain the users for the group 
                // from the person performing the resolve.
                WorkflowInstanceData instance;
                instance =
                    WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

                // Without instance data there is no owner or source object to build the request
                // from, so the step closes instead.
                if (instance == null)
                    return ActivityExecutionStatus.Closed;

                // User and UserId are joined with no separator. For example, User "Editor" with an
                // empty UserId reads "Editor".
                TrackData(new UserActionTrackData(instance.InstanceOwner, Title,
                    string.Format("Request for the assignment of a {0}{1} to the team.", User,UserId)));

                IActivityRequestInfo requestInfo;
                // Each request gets a fresh id from UidGenerater.Instance.Next. Its prompt looks
                // like "Please assign 'Editor' to the Review Team for Doc1", built from
                // User+UserId, Title and the source object's name. The role and user id are also
                // passed separately.
                requestInfo = new ResolveUserActivityRequestInfo (
                                                UidGenerater.Instance.Next,
                                                string.Format
                                                ("Please assign '{0}{1}' to the {2} Team for {3}",
                                                User,UserId,Title, instance.SourceObject.Name),
                                                WorkflowInstanceId,
                                                instance.SourceObject,
                                                instance.InstanceOwner,
                                                User,
                                                UserId);
                if (!WorkflowInstanceDataManager.Instance.
                        IssueRequest(this, requestInfo))
                {
                    // The step closes when the request could not be issued, instead of waiting on
                    // a queue that nothing will fill.
                    return ActivityExecutionStatus.Closed;
                }
                else
                {
                    WorkflowQueue queue;
                    // The queue name comes from the request just issued. An item can already be
                    // present if the request was answered during IssueRequest, and in that case it
                    // is handled inline here.
                    queue = GetQueue(context, requestInfo.QueueName);
                    if (queue.Count > 0)
                    {
                        // The dequeued item replaces the original request object. Its Result must
                        // be an IUserInfo for the assignment to go ahead.
                        requestInfo = queue.Dequeue() as IActivityRequestInfo;

                        RemoveQueue(context, requestInfo.QueueName);
                        if (requestInfo == null)
                        {
                            return ActivityExecutionStatus.Closed;
                        }
                        else
                        {
                            IUserInfo user = requestInfo.Result as IUserInfo;
                            if (user == null)
                            {
                                CMSLogger.Logger.Error
                                    ("It was not possible to resolve a User.");
                                return ActivityExecutionStatus.Closed;
                            }
                            else
                            {
                                TrackData(new UserActionTrackData(
                                    WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                                        Title, string.Format("{0} assigned to the team as {1}{2}.",
                                            user.FriendlyName, User, UserId)));

                                // Records the resolved user against this activity. The
                                // continuation's status is returned as is, so an override that
                                // returns Executing keeps the step open.
                                WorkflowInstanceDataManager.Instance.SetUser(this, user);

                                return ContinueAfterUserResolve(context);
                            }
                        }
                    }
                    else
                    {
                        // The answer is not there yet, so HasActivityUser will finish the work
                        // when the item arrives. Until then the step reports Executing.
                        queue.QueueItemAvailable
                            += new EventHandler<QueueEventArgs>(HasActivityUser);

                        return ActivityExecutionStatus.Executing;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the queue item step by step: the queue must exist, the item must be an
        /// IActivityRequestInfo, its Result an IUserInfo, and its Data a role-name string. Any
        /// failure is logged and the activity is closed. The queue is removed right after the
        /// dequeue, so even an invalid item tears it down.
        /// </summary>
        protected void HasActivityUser(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue queue;
            queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error
                    ("It was not possible to get the Queue "
                                            + e.QueueName);
                context.CloseActivity();
            }
            else
            {
                IActivityRequestInfo requestInfo
                                    = queue.Dequeue() as IActivityRequestInfo;

                RemoveQueue(context, e.QueueName);
                if (requestInfo == null)
                {
                    CMSLogger.Logger.Error
                        ("The Queue contains invalid data "
                                                + e.QueueName);
                    context.CloseActivity();
                }
                else
                {
                    IUserInfo user = requestInfo.Result as IUserInfo;
                    if (user == null)
                    {
                        CMSLogger.Logger.Error
                            ("The request result obtained from the Queue has an invalid result. "
                                                    + e.QueueName);
                        context.CloseActivity();
                    }
                    else
                    {
                        string roleName = requestInfo.Data as string;
                        if (roleName == null)
                        {
                            CMSLogger.Logger.Error
                                ("The request data obtained from the Queue has an invalid value. "
                                                        + e.QueueName);
                            context.CloseActivity();
                        }
                        else
                        {
                            // This message takes the role from the request's Data, not from User
                            // and UserId as the inline path in RequestUserResolve does.
                            TrackData(new UserActionTrackData(
                                WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                                    Title, string.Format("{0} assigned to the team as {1}.",
                                        user.FriendlyName, roleName)));

                            WorkflowInstanceDataManager.Instance.SetUser(this, user);

                            // An event handler cannot return a status, so the activity is closed
                            // here unless the continuation reports Executing. In that case the
                            // subclass must close it later.
                            if (ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
                                context.CloseActivity();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The default continuation has nothing more to do. Subclasses override it to start further
        /// work after SetUser, returning Executing if they will close the activity themselves.
        /// </summary>
        protected virtual ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            return ActivityExecutionStatus.Closed;
        }


        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            // Each descriptor member passes true for noCustomTypeDesc. This makes TypeDescriptor
            // read reflected metadata instead of calling back into these same methods, which would
            // recurse.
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

        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            PropertyDescriptorCollection properties
                                    = TypeDescriptor.GetProperties(this, attributes, true);

            PropertyDescriptorCollection pdc
                                = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor pd in properties)
            {
                // Drops properties in the "Activity" category and all non-browsable ones, such as
                // SubWorkflow, WorkflowInstance, IsEnabled and Category. Every remaining property
                // is wrapped with a display name from GetPropertyDisplayName.
                if (pd.Category == "Activity" || !pd.IsBrowsable)
                    continue;

                pdc.Add(new ActivityPropertyDescriptor(pd, GetPropertyDisplayName(pd.DisplayName)));
            }

            return pdc;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Applies the same filter as the attribute-taking overload. The two must be kept in
            // step, or the grid will show different properties depending on which overload it
            // calls.
            PropertyDescriptorCollection properties
                                    = TypeDescriptor.GetProperties(this, true);

            PropertyDescriptorCollection pdc
                                = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor pd in properties)
            {
                if (pd.Category == "Activity" || !pd.IsBrowsable)
                    continue;

                pdc.Add(new ActivityPropertyDescriptor(pd, GetPropertyDisplayName(pd.DisplayName)));
            }

            return pdc;
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor is owned by this activity, so the grid reads and writes values on
            // this instance.
            return this;
        }

        /// <summary>
        /// Subclasses fill this map to override grid labels. The key is the property's DisplayName
        /// and the value is the label shown.
        /// </summary>
        protected Dictionary<string, string> propertyDisplayNames = new Dictionary<string, string>();
        protected virtual string GetPropertyDisplayName(string propertyName)
        {
            if (propertyDisplayNames != null)
            {
                if (propertyDisplayNames.ContainsKey(propertyName))
                {
                    return propertyDisplayNames[propertyName];
                }

            }

            // When no override exists, a space goes before every uppercase letter and the result
            // is trimmed. For example, "ToolboxName" becomes " Toolbox Name" and then "Toolbox
            // Name", and "UserId" becomes "User Id".
            StringBuilder s = new StringBuilder();

            foreach (Char c in propertyName)
            {
                if (Char.IsUpper(c))
                {
                    s.Append(' ');
                }
                s.Append(c);
            }

            return s.ToString().Trim();
        }

        #endregion
    }
}
