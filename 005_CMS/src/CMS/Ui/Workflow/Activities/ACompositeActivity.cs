using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using CMS.Business.User;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Represents a composite activity 
	/// </summary>
	public abstract class ACompositeActivity : CompositeActivity, IActivityInfo, ICustomTypeDescriptor
	{
		/// <summary>
		/// Identifies the DependencyProperty that represents the Title
		/// </summary>
		/// <value>Stores the title of the activity</value>
		public static DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ACompositeActivity));

		/// <summary>
		/// Identifies the DependencyProperty that represents the Description
		/// </summary>
		/// <value>Stores the description of the activity</value>
		public static DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(ACompositeActivity));

		/// <summary>
		/// Identifies the DependencyProperty that represents the User
		/// </summary>
		/// <value>Stores the User to which this activity will be assigned</value>
		public static DependencyProperty UserProperty =
            DependencyProperty.Register("User", typeof(string), typeof(ACompositeActivity));

		/// <summary>
		/// Identifies the DependencyProperty that represents the UserId
		/// </summary>
		/// <value>Stores the UserId to which this activity will be assigned</value>
		public static DependencyProperty UserIdProperty =
            DependencyProperty.Register("UserId", typeof(string), typeof(ACompositeActivity));
        
        /// <summary>
        /// Field tha holds the name used to identify this type in the toolbox
        /// </summary>
        protected string toolboxName = string.Empty;

        /// <summary>
        /// Stores the a reference to the Workflow template
        /// </summary>
        protected IDocumentInfo subWorkflow = null;

        /// <summary>
        /// Holds the Names of the properties to be displayed at runtime
        /// </summary>
        protected Dictionary<String, String> propertyDisplayNames = new Dictionary<String, String>();
        
		/// <summary>
		/// Initializes a new instance of the <see cref="ACompositeActivity" /> class.
		/// </summary>
		public ACompositeActivity() 
            : base()
		{
            // Name is still empty when the base constructor has just run, so Title usually starts
            // empty. Subclasses set their own Title afterwards, as AppointmentActivity does in
            // InitializeComponent.
            Title = this.Name;
			Description = String.Empty;
			// UserId gets no initial value here. Its getter turns an unset value into an empty
			// string.
			User = String.Empty;
		}

		/// <summary>
		/// This holds Security role of this Activity.
		/// </summary>
		/// <value> Security role of this Activity.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(CMS.Ui.Workflow.Editors.UserRoleTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This is the security role of the User required to execute this Activity.")]
		public virtual string User
		{
			get
			{
				return (string)base.GetValue(UserProperty);
			}
			set
			{
				base.SetValue(UserProperty, value);
			}
		}

		/// <summary>
		/// This holds Security identification for this user in the role of this Activity.
		/// </summary>
		/// <value> Security identification for this user in the  role of this Activity.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This is the security role of the User required to execute this Activity.")]
		public virtual string UserId
		{
			get
			{
				// A null in the dependency property is read back as String.Empty, so callers never
				// get null here.
				string userId = (string)base.GetValue(UserIdProperty);
				return String.IsNullOrEmpty(userId) ? String.Empty : userId;
			}
			set
			{
				// Null and empty are both stored as String.Empty, which keeps the value the same
				// after serialization.
				base.SetValue(UserIdProperty, String.IsNullOrEmpty(value) ? String.Empty : value);
			}
		}

		/// <summary>
		/// This holds Title of this Activity.
		/// </summary>
		/// <value> Title of this Activity.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string Title
		{
			get
			{
				return (string)base.GetValue(TitleProperty);
			}
			set
			{
				base.SetValue(TitleProperty, value);
			}
		}

		/// <summary>
		/// This holds Description of this Activity.
		/// </summary>
		/// <value> Description of this Activity.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(CMS.Ui.Workflow.Editors.MultiLineTextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This is where you have the opportunity to provide detailed instructions, to help complete this particular activity.")]
		public virtual string Description
		{
			get
			{
				return (string)base.GetValue(DescriptionProperty);
			}
			set
			{
				base.SetValue(DescriptionProperty, value);
			}
		}

        #region IActivityInfo Members

        /// <summary>
        /// Gets the Workflow Name used to identify workflow in the toolbox
        /// </summary>
        [Browsable(true)]
        [Category("Information")]
        public virtual string ToolboxName
        {
            get { return toolboxName; }
        }

        /// <summary>
        /// Gets the Workflow being used as a template to create this Activity
        /// </summary>
        [Browsable(false)]
        public virtual IDocumentInfo SubWorkflow
        {
            get { return subWorkflow; }
        }

        /// <summary>
        /// Gets the Workflow Instance id of the Workflow this Activity belongs to
        /// </summary>
        [Browsable(false)]
        public virtual Guid WorkflowInstance
        {
            get { return WorkflowInstanceId; }
        }

        /// <summary>
        /// Specifies whether or not this Activity is currently enabled
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabled
        {
            // Disabled by default. Subclasses override this to switch themselves on, for example
            // from configuration.
            get { return false; }
        }

        /// <summary>
        /// Gets the Workflow Activity toolbox category
        /// </summary>
        [Browsable(false)]
        public virtual string Category
        {
            // Subclasses override this to place themselves in a toolbox category; an empty string
            // means no category.
            get { return String.Empty; }
        }

        /// <summary>
        /// Determines whether the specific Workflow Activity can be executed by
        /// determining whether or not the supplied object is supported.
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <returns></returns>
        public virtual bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // The base accepts every source object and adds no messages. Overrides may add reasons
            // to the messages list and return false.
            return true;
        }

        /// <summary>
        /// Exports this activity to an Activity Design file
        /// </summary>
        /// <param name="path">the location of the Activity Design File</param>
        /// <param name="userInfo">User used to export</param>
        /// <returns>a boolean value indicated success or failure</returns>
        public virtual bool Export(string path, IUserInfo userInfo)
        {
            // reset path
            string myPath = String.Format(@"{0}\{1}", path, this.Name);

            // Export the User role data
            DataManagement.ExportUserRole(myPath, this.User);
            // Only the user role is exported; other property values are not written here. The
            // result is always true, even if the export did not take effect.
            return true;
        }

        /// <summary>
        /// Imports this Activity from an Activity Design File
        /// </summary>
        /// <param name="path">the location of the Activity Design File</param>
        /// <returns>a boolean value indicated success or failure</returns>
        public virtual bool Import(string path, IUserInfo userInfo)
        {
            // Nothing is read back; the base always reports success.
            return true;
        }

        #endregion

        #region Setup

        /// <summary>
        /// Gets the a communication queue used to receive a request response by
        /// specifying its name as the queue name.
        /// </summary>
        /// <param name="context">activity execution context</param>
        /// <param name="queueName">the unique name of the queue</param>
        /// <returns>the queue or nothing</returns>
        protected WorkflowQueue GetQueue(ActivityExecutionContext context, IComparable queueName)
        {
            // Queues are keyed by the request's queue name, so a reply to one request can only be
            // found under that same name.
            WorkflowQueuingService queuingService = context.GetService<WorkflowQueuingService>();
            // Reuse the existing queue if there is one, so a reply that was enqueued before this
            // call is not lost.
            if (queuingService.Exists(queueName))
            {
                return queuingService.GetWorkflowQueue(queueName);
            }

            // The queue is created as transactional, so items enqueued on it follow the workflow's
            // persistence transactions.
            return context.GetService<WorkflowQueuingService>().CreateWorkflowQueue(queueName, true);
        }

        /// <summary>
        /// Gets the a communication queue used to receive a request response by
        /// specifying its name as the queue name.
        /// </summary>
        /// <param name="context">activity execution context</param>
        /// <param name="queueName">the unique name of the queue</param>
        protected void RemoveQueue(ActivityExecutionContext context, IComparable queueName)
        {
            WorkflowQueuingService queuingService = context.GetService<WorkflowQueuingService>();
            // Deleting a queue that does not exist would fail, so the delete only runs when the
            // queue is present. This lets the method be called twice without error.
            if (queuingService.Exists(queueName))
            {
                queuingService.DeleteWorkflowQueue(queueName);
            }
        }

        /// <summary>
        /// Confirms that the request is completed and the activity can complete execution. This is done by
        /// checking the queue to see if a response has been received. If yes the queue is dequeued and the
        /// queue is disposed and the activity completes execution. If not, then a subscribes to an event 
        /// that is fired when a item is equeued. When the item is enqueued the activity is executed again.
        /// </summary>
        /// <param name="context">activity execution context</param>
        /// <param name="requestInfo">the unique name of the queue</param>
        /// <returns>executing if the request is not confirmed or completed if the request is confirmed</returns>
        protected ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context,
            IActivityRequestInfo requestInfo)
        {
            // Uses RequestConfirmed as the default handler: when a reply arrives later, it
            // dequeues the reply and closes the activity.
            return ConfirmRequest(context, requestInfo, new EventHandler<QueueEventArgs>(RequestConfirmed));
        }

        /// <summary>
        /// Confirms that the request is completed and the activity can complete execution. This is done by
        /// checking the queue to see if a response has been received. If yes the queue is dequeued and the
        /// queue is disposed and the activity completes execution. If not, then a subscribes to an event 
        /// that is fired when a item is equeued. When the item is enqueued the activity is executed again.
        /// </summary>
        /// <param name="context">activity execution context</param>
        /// <param name="requestInfo">the unique name of the queue</param>
        /// <returns>executing if the request is not confirmed or completed if the request is confirmed</returns>
        protected ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context,
            IActivityRequestInfo requestInfo, EventHandler<QueueEventArgs> handler)
        {
            // The queue must have the same name as the one the request was issued under, or the
            // reply can never be matched to it.
            WorkflowQueue queue = GetQueue(context, requestInfo.QueueName);
            // A reply that arrives before this check is already waiting in the queue, so the
            // activity can close at once without subscribing.
            if (queue.Count > 0) // A response was already received
            {
                // The reply's content is discarded. Its arrival alone counts as confirmation.
                queue.Dequeue();
                RemoveQueue(context, requestInfo.QueueName);
                return ActivityExecutionStatus.Closed;
            }

            // need to wait until a response is received
            queue.QueueItemAvailable += handler;
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// Confirms the request was answered and closes the activity 
        /// </summary>
        /// <param name="sender">the queue</param>
        /// <param name="e">the queue information</param>
        protected void RequestConfirmed(object sender, QueueEventArgs e)
        {
            // The workflow runtime raises QueueItemAvailable with the ActivityExecutionContext as
            // the sender.
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            // GetQueue creates the queue if it is missing, so this never returns null here and the
            // branch below is only a guard.
            WorkflowQueue queue = this.GetQueue(context, e.QueueName);
            if (queue == null) // Validate
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // The reply must be taken off before the queue is deleted.
            queue.Dequeue();
            RemoveQueue(context, e.QueueName);

            TrackData(new UserActionTrackData(
                 WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                 this.Title,
                 String.Format(@"Request Confirmed.")));

            // The activity returned Executing before, so it has to be closed explicitly from the
            // event handler.
            context.CloseActivity();
        }

        /// <summary>
        /// Requests that the User for this activity be resolved
        /// </summary>
        /// <param name="context">activity execution context</param>
        /// <returns>executing if current user is still not resolved or closed if User was already resolved</returns>
        protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context)
        {
            // An activity with no role set has nobody to assign and completes at once.
            if( String.IsNullOrEmpty(this.User) )
            {
                // No user defined, so nothing to resolve
                return ActivityExecutionStatus.Closed;
            }
               
            // Get the instance data
            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            // Without instance data there is no source object or owner for the request, so the
            // step ends without assigning anyone.
            if (instanceData == null)
            {
                // No worfklow data, so nobody to resolve
                return ActivityExecutionStatus.Closed;
            }

            // User and UserId are joined with no separator, for example "Reviewer" and "2" become
            // "Reviewer2".
            TrackData(new UserActionTrackData(instanceData.InstanceOwner, 
                    this.Title, 
                    String.Format(@"Request for the assignment of a {0}{1} to the team.", this.User, this.UserId)));
            
            // If the user is not set, then issue the request that will set the user
            IActivityRequestInfo requestInfo = new ResolveUserActivityRequestInfo(
                    UidGenerater.Instance.Next,
                    String.Format( @"Please assign '{0}{1}' to the {2} Team for {3}", this.User, this.UserId, this.Title, instanceData.SourceObject.Name),
                    WorkflowInstanceId,
                    instanceData.SourceObject,
                    instanceData.InstanceOwner, 
                    this.User, 
                    this.UserId);

            // If the request cannot be issued, the activity closes instead of waiting on a queue
            // that nothing will fill.
            if (!WorkflowInstanceDataManager.Instance.IssueRequest( this, requestInfo ))
            {
                return ActivityExecutionStatus.Closed;
            }

            // Wait until the request is complete
            WorkflowQueue queue = GetQueue(context, requestInfo.QueueName);
            // The request may be answered at once, in which case the reply is already in the queue
            // and no wait is needed.
            if (queue.Count > 0)
            {
                // Request was complete
                requestInfo = queue.Dequeue() as IActivityRequestInfo;

                // The queue is removed before the reply is checked, so a bad reply also leaves no
                // queue behind.
                RemoveQueue(context, queue.QueueName);

                // The queue item must be the answered request itself; anything else closes the
                // activity.
                if (requestInfo == null) // Validate
                {
                    return ActivityExecutionStatus.Closed;
                }

                // The resolved user is carried in the request's Result.
                IUserInfo user = requestInfo.Result as IUserInfo;
                if (user == null)
                {   // Validate
                    CMSLogger.Logger.Error("It was not possible to resolve a User.");
                    return ActivityExecutionStatus.Closed;
                }

                TrackData(new UserActionTrackData(
                    WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                    this.Title,
                    String.Format(@"{0} assigned to the team as {1}{2}.", user.FriendlyName, this.User, this.UserId)));
               
                // The user is stored before ContinueAfterUserResolve runs, because overrides read
                // it back through GetUser.
                WorkflowInstanceDataManager.Instance.SetUser(this, user);
            }
            else
            {
                // Request is not complete we must wait
                queue.QueueItemAvailable += new EventHandler<QueueEventArgs>(HasActivityUser);
                return ActivityExecutionStatus.Executing;
            }

            // Reached only when the reply was already present. The subclass's status is returned
            // as is.
            return ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// Handler that receives new responses as they are enqueued
        /// </summary>
        /// <param name="sender">the queue</param>
        /// <param name="e">the queue information</param>
        protected void HasActivityUser(object sender, QueueEventArgs e)
        {
            // As in RequestConfirmed, the runtime passes the execution context as the sender.
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue queue = this.GetQueue(context, e.QueueName);
            if( queue == null ) // Validate
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // Unlike the immediate path, this handler also needs Data as a string (the user type)
            // for the tracking message.
            IActivityRequestInfo requestInfo = queue.Dequeue() as IActivityRequestInfo;
            RemoveQueue(context, e.QueueName);

            // On every validation failure below, the error is logged and the activity is closed
            // instead of cancelled, so the workflow moves on without an assigned user.
            if( requestInfo == null ) // Validate
            {
                CMSLogger.Logger.Error("The Queue contains invalid data " + e.QueueName);
                context.CloseActivity();
                return;
            }


            IUserInfo user = requestInfo.Result as IUserInfo;
            if (user == null)
            {   // Validate
                CMSLogger.Logger.Error("The request result obtained from the Queue has an invalid result. " + e.QueueName);
                context.CloseActivity();
                return;
            }

            string userType = requestInfo.Data as string;
            if (userType == null)
            {   // Validate
                CMSLogger.Logger.Error("The request data obtained from the Queue has an invalid value. " + e.QueueName);
                context.CloseActivity();
                return;
            }

            TrackData(new UserActionTrackData(
                WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                this.Title,
                String.Format(@"{0} assigned to the team as {1}.", user.FriendlyName, userType)));

            // Must be stored before ContinueAfterUserResolve, which looks the user up again.
            WorkflowInstanceDataManager.Instance.SetUser(this, user);

            // If the continuation is still waiting (Executing), it is responsible for closing the
            // activity later. Any other status closes it here.
            if (ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
            {
                context.CloseActivity();
            }
        }

        /// <summary>
        /// Called after the User has been resolved. This provides a point of extension
        /// for custom activities to complete user type dependent tasks.
        /// </summary>
        /// <param name="context">activity execution context</param>
        /// <returns>the activity execution status</returns>
        protected virtual ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // The base has no follow-up work, so the activity completes as soon as the user is
            // resolved.
            return ActivityExecutionStatus.Closed;
        }

        #endregion

        #region ICustomTypeDescriptor Methods

        /// <summary>
        /// Returns the collection of attributes for this object.
        /// </summary>
        /// <returns></returns>
        public AttributeCollection GetAttributes()
        {
            // The final true skips this object's own ICustomTypeDescriptor implementation and
            // avoids endless recursion back into these methods.
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Returns the class name of this object.
        /// </summary>
        /// <returns></returns>
        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Returns the name of this object.
        /// </summary>
        /// <returns></returns>
        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Gets the type converter for this object.
        /// </summary>
        /// <returns></returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Returns the default event for this object.
        /// </summary>
        /// <returns></returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Returns the default property for this object.
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Returns an editor of the specified type for this object.
        /// </summary>
        /// <param name="editorBaseType"></param>
        /// <returns></returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Returns a collection of custom attributes for this instance of a component.
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Returns the events for this instance of a component.
        /// </summary>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Returns the properties for this instance of a component using the attribute array as a filter.
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            // Passing true avoids calling back into this method.
            PropertyDescriptorCollection propColl = TypeDescriptor.GetProperties( this, attributes, true );
            PropertyDescriptorCollection newColl = new PropertyDescriptorCollection( null );
            foreach (PropertyDescriptor prop in propColl )
            {
                // Properties in the "Activity" category and non-browsable ones are hidden from the
                // designer grid.
                if (prop.Category == "Activity" || !prop.IsBrowsable)
                {
                    continue;
                }

                // Each property is wrapped only to change its display name; value access goes
                // through the original descriptor.
                newColl.Add(new ActivityPropertyDescriptor(prop, this.GetPropertyDisplayName(prop.DisplayName)));
            }

            return newColl;
        }

        /// <summary>
        /// Returns the properties for this instance of a component.
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // Same filtering as the filtered overload, but without an attribute filter.
            PropertyDescriptorCollection propColl = TypeDescriptor.GetProperties(this, true);
            PropertyDescriptorCollection newColl = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor prop in propColl)
            {
                if (prop.Category == "Activity" || !prop.IsBrowsable)
                {
                    continue;
                }

                newColl.Add( new ActivityPropertyDescriptor(prop, this.GetPropertyDisplayName(prop.DisplayName)));
            }

            return newColl;
        }

        /// <summary>
        /// Returns aa object that contains the property described by the specified property descriptor.
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // All properties belong to this activity, including inherited ones.
            return this;
        }
        #endregion

        /// <summary>
        /// Gets the display name of the specified property. By default the properties
        /// are used at runtime - to split property names use a space, for example, 
        /// IterationComplete is split to Iteration Complete.  If specific names need 
        /// to be used you can add them into the propertyDisplayNames array.
        /// </summary>
        /// <param name="propertyName">the property name</param>
        /// <returns>the display name</returns>
        protected virtual string GetPropertyDisplayName(string propertyName)
        {
            // first check to see if we have a custom setting, otherwise
            // we split the capital letters of the property name.
            if (propertyDisplayNames != null && propertyDisplayNames.ContainsKey(propertyName))
            {
                // An explicit entry overrides the automatic split, for example to keep
                // abbreviations together.
                return propertyDisplayNames[propertyName];
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // A space goes before every capital letter: "IterationComplete" becomes "Iteration
                // Complete", and "UserId" becomes "User Id". A run of capitals is split into
                // single letters.
                foreach (char c in propertyName)
                {
                    if (Char.IsUpper(c)) sb.Append(' ');
                    sb.Append(c);
                }

                // Trim removes the leading space added for the first capital letter.
                return sb.ToString().Trim();
            }
        }
    }
}
