/*
 * Creates a task (a ReminderInfo) for the user this activity is assigned to inside a running
 * workflow, and validates the task subject at design time. Execute works out a first due time and
 * asks for the user to be resolved if no user is known yet. ContinueAfterUserResolve then chooses
 * how the due time is set: from a date attribute on the workflow's source object, from a request
 * that asks the user (answered later through a queue in AfterIntervalDefined), or from the value
 * already computed. IntervalDefined finishes in one of two ways. It either issues a wait request
 * that carries the task, or it creates the reminder straight away through a ReminderMgmtSession.
 * The dueTime field carries the chosen time between these steps and into the Task property, which
 * builds the reminder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Represents and activity within a workflow to send a Task
	/// </summary>
    [Designer(typeof(TaskActivityDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(TaskActivityValidator))]
    public class TaskActivity : AActivity
    {
		#region Members
		/// <summary>
		/// Identifies the Subject of the To Do
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Task")]
        [Browsable(true)]
        [Description("This is the subject for the task that will be created.")]
        [DefaultValue("")]
		public string Subject
		{
			get 
			{
				// Subject has no storage of its own: it reads and writes the activity Title, so
				// the designer title and the task subject are always the same value.
				return this.Title;
			}
			set
			{
				this.Title = value;
			}
		}

		/// <summary>
		/// Identifies the Message of the To Do
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [Category("Task")]
        [Browsable(true)]
        [Description("This is the message for the task that will be created.")]
        [DefaultValue("")]
		public string Message
		{
			get 
			{
				// Message is stored in the activity Description in the same way.
				return this.Description;
			}
			set
			{
				this.Description = value;
			}
		}

		/// <summary>
		/// Identifies the interval from when this Diary reminder needs to be issued.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(DiaryDueTimeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the interval from the current time with which the Due time of the Task will be set.")]
        [DefaultValue("")]
		public DiaryDueTime When
		{
			get
			{
				// The constructor sets this to a zero "Ask" interval through InitializeComponent,
				// so a new activity has a value here before the designer touches it.
				return (DiaryDueTime)this.GetValue(WhenProperty);
			}
			set
			{
				this.SetValue(WhenProperty, value);
			}
		}

		/// <summary>
		/// Identifies if this is a blocking activity or not
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This indicates whether or not the activity should wait until this task is handled.")]
        [DefaultValue("")]
		public bool Wait
		{
			get
			{
				// The constructor sets this to true after InitializeComponent, so tasks wait for
				// confirmation unless the designer turns that off.
				return (bool)this.GetValue(WaitProperty);
			}
			set
			{
				this.SetValue(WaitProperty, value);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the title of the activity that will be displayed on the workflow.
		/// </summary>
		[Browsable(false)]
		public override string Title
		{
			get
			{
				// The override only hides Title from the property grid, so it is edited through
				// Subject instead.
				return base.Title;
			}
			set
			{
				base.Title = value;
			}
		}

		/// <summary>
		/// Gets or sets the description of the activity.
		/// </summary>
		[Browsable(false)]
		public override string Description
		{
			get
			{
				// Hidden for the same reason as Title; it is edited through Message.
				return base.Description;
			}
			set 
			{
				base.Description = value;
			}
		}

		/// <summary>
		/// Gets or sets the category of the activity.
		/// </summary>
		[Browsable(false)]
		public override string Category
		{
			get
			{
				// Fixed value with no setter; every task activity reports the "Diary" category.
				return "Diary";
			}
		}

		/// <summary>
		/// Builds a new ReminderInfo on every read and returns null if the workflow instance or the
		/// assignee can't be found. It uses the dueTime field, so read it only after the due time
		/// has been chosen.
		/// </summary>
		private ReminderInfo Task
		{
			get
			{
				WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
				if (workflowInstance == null)
				{
					return null;
				}
				IUserInfo assignee = WorkflowInstanceDataManager.Instance.GetUser(this);
				if (assignee == null)
				{
					return null;
				}
				// Subject and Message go through placeholder substitution together; the results
				// are read back by position, so index 0 must stay the subject and index 1 the
				// message.
				List<string> subjects = new List<string>() { this.Subject, this.Message };
				subjects = DocumentLibraryUtil.Instance.TextSubstitution(workflowInstance.SourceObject, subjects, null, null);
				string subject = subjects[0];
				string message = subjects[1];
				// The reminder starts with INVALID_REMINDER_ID and Unhandled status, the workflow
				// instance owner as owner and the resolved user as assignee.
				ReminderInfo task = new ReminderInfo(ReminderInfo.INVALID_REMINDER_ID, subject, this.dueTime, message, workflowInstance.InstanceOwner, assignee, ReminderStatus.Unhandled, workflowInstance.SourceObject);
				return task;
			}
		}
		#endregion

		/// <summary>
		/// Holds the per-run due time; Execute, ContinueAfterUserResolve and AfterIntervalDefined
		/// overwrite it before Task reads it.
		/// </summary>
		private DateTime dueTime = DateTimeUtil.CurrentLocalTime;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="TaskActivity"/> class.
		/// </summary>
		public TaskActivity()
        {
            this.InitializeComponent();
            this.Wait = true;
        }

        /// <summary>
        /// Gets a value indicating if the activity should be available for use.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Whether the activity is offered depends on the "cms.workflow.task.activity"
                // configuration flag, with true given as the second argument.
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.task.activity", true);
            }
        }

        /// <summary>
        /// Initializes the specified values for the various fields.
        /// </summary>
        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Schedule a Task";
            this.When = new DiaryDueTime(0, "Ask");
        }
        
       
        ///<summary>
        /// Initialization of the activity implementation
        /// </summary>
        ///<param name="provider">Provides access to services that are provided by the hosting environment</param>
        protected override void Initialize(IServiceProvider provider)
        {
            base.Initialize(provider);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Executes the activity and all of its child activities.
        /// </summary>
        /// <param name="context">The outlying execution context the executes this activity.</param>
        /// <returns>Returns the status of all child activities.</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
			// Set first so that the plain interval path, which uses neither an attribute nor a
			// question to the user, already has its due time.
			this.dueTime = this.When.CalculatedDueTime;
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				// With no user assigned yet, resolution is requested instead; once a user is
				// known, the same path is taken through ContinueAfterUserResolve.
				return this.RequestUserResolve(context);
			}
			return this.ContinueAfterUserResolve(context);
        }

		protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
		{
			// Any base result other than Executing stops the task with Canceling.
			if (base.ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
			{
				return ActivityExecutionStatus.Canceling;
			}
			// The user is read again because resolution may just have assigned one; if it is still
			// missing, the activity cancels.
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				CMSLogger.Logger.Error("The user is still not available");
				return ActivityExecutionStatus.Canceling;
			}
			bool askUser = false;
			// Units that name a record attribute take the due date from the workflow's source
			// object instead of from the interval.
			if (DiaryDueTime.DueOnAttribute(this.When.Unit))
			{
				WorkflowInstanceData instance2 = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
				if (instance2 == null)
				{
					return ActivityExecutionStatus.Closed;
				}
				IInfo filteredObject = ConvertUtil.ToInfo(instance2.SourceObject);
				// The attribute name comes from DueAttribute for this unit; the lookup is given
				// null if the source object is not an IDataDrivenInfo.
				IDataDrivenAttribute attribute = EntityUtil.GetAttribute(DiaryDueTime.DueAttribute(this.When.Unit), filteredObject as IDataDrivenInfo);
				if ((attribute != null) && (attribute.Value is DateTime))
				{
					this.dueTime = this.When.CalculateDueTimeFrom((DateTime)attribute.Value);
					// An Unspecified DateTime goes through AsUtcDt and a Local or Utc one through
					// ToUtcDT. The result is then adjusted by DetermineBasedOnDateTime against the
					// assignee's timezone.
					dueTime = dueTime.Kind == DateTimeKind.Unspecified ? DateTimeUtil.AsUtcDt(dueTime)
							: DateTimeUtil.ToUtcDT(dueTime);
					dueTime = DateTimeUtil.DetermineBasedOnDateTime(dueTime, user.Timezone);
								
					
					// A usable attribute date skips asking the user entirely.
					return this.IntervalDefined(context);
				}
				// If the record has no usable date, this run falls back to asking; the shared When
				// value is left as it is.
				askUser = true;
			}
			// The comparison ignores case, so "ask" and "ASK" also lead to asking the user.
			if (askUser || string.Compare(this.When.Unit, "Ask", true) == 0)
			{
				// Substitution here uses the descriptor from GetSourceObject rather than
				// instance.SourceObject.
				IDDInfoDescriptor descriptor = WorkflowInstanceDataManager.Instance.GetSourceObject(this.WorkflowInstanceId);
				List<string> subjects = new List<string>() { this.Subject, this.Message };
				subjects = DocumentLibraryUtil.Instance.TextSubstitution(descriptor, subjects, null, null);
				string subject = subjects[0];
				string message = subjects[1];
				IActivityRequestInfo request = new DelayActivityIntervalResolveRequest(UidGenerater.Instance.Next, subject, this.WorkflowInstanceId, descriptor, user);
				// If the request can't be issued, the activity closes without creating a task.
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, message))
				{
					return ActivityExecutionStatus.Closed;
				}
				// The user's answer arrives on a workflow queue and is handled by
				// AfterIntervalDefined.
				return this.ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(this.AfterIntervalDefined));
			}
			return this.IntervalDefined(context);
		}

		/// <summary>
		/// Queue event handler; sender is expected to be the activity's execution context.
		/// </summary>
		private void AfterIntervalDefined(object sender, QueueEventArgs e)
		{
			ActivityExecutionContext context = sender as ActivityExecutionContext;
			WorkflowQueue queue = this.GetQueue(context, e.QueueName);
			if (queue == null)
			{
				// Without the queue there is no answer to read, so the error is logged and the
				// activity closed.
				CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
				context.CloseActivity();
				return;
			}
			IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
			// The queue is removed right after dequeuing, even when the item is not a request.
			this.RemoveQueue(context, e.QueueName);
			if (request == null)
			{
				context.CloseActivity();
				return;
			}
			// Convert.ToDateTime needs a DateTime or a parsable value here; a null Result gives
			// DateTime.MinValue.
			this.dueTime = Convert.ToDateTime(request.Result);
			// This runs from an event rather than from Execute, so a non-Executing status has to
			// be applied by closing the context explicitly; Canceling is handled here as a close
			// too.
			if (this.IntervalDefined(context) != ActivityExecutionStatus.Executing)
			{
				context.CloseActivity();
			}
		}

		/// <summary>
		/// Final step: dueTime must already hold the chosen time, because Task reads it.
		/// </summary>
		protected ActivityExecutionStatus IntervalDefined(ActivityExecutionContext context)
		{
			WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
			if (instance == null)
			{
				return ActivityExecutionStatus.Canceling;
			}
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				CMSLogger.Logger.Error("The user is still not available");
				return ActivityExecutionStatus.Canceling;
			}
			if (this.Wait)
			{
				this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Title, string.Format("Creating the task '{0}' and waiting on '{1}' for confirmation.", this.Subject, user.FriendlyName)));
				// The wait request is issued together with the built task and to the same user, so
				// the task is created as part of the request.
				IActivityRequestInfo request = new TaskActivityWaitRequestInfo(UidGenerater.Instance.Next, this.Subject, this.WorkflowInstanceId, instance.SourceObject, user);
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, this.Task))
				{
					return ActivityExecutionStatus.Closed;
				}
				// No handler is passed, so the activity stays executing until the request is
				// confirmed.
				return this.ConfirmRequest(context, request);
			}
			else
			{
				this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Title, string.Format("Creating the task '{0}', no confirmation required.", this.Subject)));
				// Without a wait, the reminder is created directly through a session resolved by
				// type and name; if there is no session, the activity closes with no task.
				ReminderMgmtSession session = SessionResolver.Resolve(typeof(ReminderMgmtSession), "ReminderMgmtSession") as ReminderMgmtSession;
				if (session == null)
				{
					CMSLogger.Logger.Error("It was not possible to get a reference to the Task Session.");
					return ActivityExecutionStatus.Closed;
				}
				ReminderInfo task = this.Task;
				// The task is passed by ref, so CreateReminder may replace it; the local variable
				// is not used afterwards.
				session.CreateReminder(ref task, instance.InstanceOwner);
				return ActivityExecutionStatus.Closed;
			}
		}
		#endregion

		#region Dependency Properties
		/// <summary>
		/// With the Metadata option these are design-time values of the workflow definition; at run
		/// time they are only read, and the per-run due time is kept in dueTime.
		/// </summary>
		public static readonly DependencyProperty WhenProperty = DependencyProperty.Register("When", typeof(DiaryDueTime), typeof(TaskActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		public static readonly DependencyProperty WaitProperty = DependencyProperty.Register("Wait", typeof(bool), typeof(TaskActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		#endregion
	}

	internal sealed class TaskActivityValidator : ActivityValidator
	{
		/// <summary>
		/// Argument checks come first; the Subject rules apply only when the activity sits inside a
		/// parent.
		/// </summary>
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}
			TaskActivity taskActivity = obj as TaskActivity;
			if (taskActivity == null)
			{
				throw new ArgumentException("This validator can only be used by a BatchPrecedentActivity, obj");
			}
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			if (taskActivity.Parent != null)
			{
				// An empty subject gives one error. Otherwise a subject of 101 characters fails
				// and one of 100 passes.
				if (string.IsNullOrEmpty(taskActivity.Subject))
				{
					validationErrors.Add(new ValidationError(string.Format("{0} - A Task must define a Subject.", taskActivity.Title), 0));
				}
				else if (taskActivity.Subject.Length > 100)
				{
					validationErrors.Add(new ValidationError(string.Format("{0} - A Task Activity must define a Subject of less than 100 characters.", taskActivity.Title), 0));
				}
			}
			// Base validation errors are returned together with any Subject errors.
			return validationErrors;
		}
	}
}
