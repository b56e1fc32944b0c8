using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using CMS.Ui.Workflow;
using CMS.Ui.Workflow.Editors;
using System.Text;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using System.Reflection;

using CMS.Business.Workflow.Requests;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.Workflow.Activities
{
	// This attribute is used to tell the workflow designer which toolbox item to use when adding the
	// activity to the designer surface.
	[ToolboxItem(typeof(LoopToolboxItemV2))]
	// The validator attribute allows us to validate properties on the activity during design time.
	[ActivityValidator(typeof(LoopValidatorV2))]
	// The designer to use during design time to setup the activity before it executes.
	[Designer(typeof(LoopDesigner), typeof(IDesigner))]
	public sealed class LoopActivityV2 : ACompositeActivityV2
	{
		#region Fields

		/// <summary>
		/// Identifies the "Question" dependency property.
		/// </summary>
		public static readonly DependencyProperty QuestionProperty = DependencyProperty.Register("Question",
																			typeof(System.String),
																			typeof(LoopActivityV2),
																			new PropertyMetadata(DependencyPropertyOptions.Metadata));

		public static DependencyProperty EvaluateFirstProperty = System.Workflow.ComponentModel.DependencyProperty.Register("EvaluateFirst", typeof(System.Boolean), typeof(LoopActivityV2));
		public static DependencyProperty LoopIfYesAnswerProperty = System.Workflow.ComponentModel.DependencyProperty.Register("LoopIfYesAnswer", typeof(System.Boolean), typeof(LoopActivityV2));

		#endregion

		/// <summary>
		/// Using the RefreshProperties of RefreshProperties.Repaint tells the Workflow designer to refresh the designer and update
		/// the actions and description accordingly. The RefreshProperties belongs to the System.ComponentModel namespace.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		/// <summary>
		/// Specifies if the Question is a direct question. 
		/// If so the whole question will appear in the WorkFlow. 
		/// </summary>
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(MultiLineTextTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("This is the question that will be asked of the user to determine which branch to execute. A positive response to this question will result in the content of the loop being executed."), DefaultValueAttribute("")]
		public string Question
		{
			get
			{
				return (System.String)base.GetValue(LoopActivityV2.QuestionProperty);
			}
			set
			{
				base.SetValue(LoopActivityV2.QuestionProperty, value);
			}
		}

		/// <summary>
		/// Using the RefreshProperties of RefreshProperties.Repaint tells the Workflow designer to refresh the designer and update
		/// the actions and description accordingly. The RefreshProperties belongs to the System.ComponentModel namespace.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		/// <summary>
		/// Specifies if the Question should be evaluated before executing the Loop activity.
		/// </summary>
		[Category("Information")]
		[Browsable(true),
		Description("If set to true then the Question will be asked before running the loop. Otherwise the loop will be run, after which the question will be asked to determine whether or not to run again."), DefaultValue("")]
		public bool EvaluateFirst
		{
			get
			{
				return ((bool)(base.GetValue(LoopActivityV2.EvaluateFirstProperty)));
			}
			set
			{
				base.SetValue(LoopActivityV2.EvaluateFirstProperty, value);
			}
		}

		/// <summary>
		/// Using the RefreshProperties of RefreshProperties.Repaint tells the Workflow designer to refresh the designer and update
		/// the actions and description accordingly. The RefreshProperties belongs to the System.ComponentModel namespace.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		/// <summary>
		/// Specifies which answer to the Question causes the Loop activity to be executed.
		/// </summary>
		[Category("Information")]
		[Browsable(true),
		Description("The value of this property determines the action taken based on the response to the Question. If true then a Yes response will execute the loop, if false then a No response will execute the loop."), DefaultValue("")]
		public bool LoopIfYesAnswer
		{
			get
			{
				return ((bool)(base.GetValue(LoopActivityV2.LoopIfYesAnswerProperty)));
			}
			set
			{
				base.SetValue(LoopActivityV2.LoopIfYesAnswerProperty, value);
			}
		}

		private static readonly string RUN_ALREADY_ATTRIBUTE_KEY = "HasRunAlready";
		
		private static readonly string LOG_AS_PARENT = "LogAsParent";

		/// <summary>
		/// Get the Category for this item, used for grouping activities on the design surface
		/// </summary>
		[Browsable(false)]
		public override string Category
		{
			get { return "Looping"; }
		}

		[Browsable(false)]
		public override List<Type> Ancestry
		{
			get
			{
				List<Type> l = base.Ancestry;
				// The predecessor LoopActivity type is added to the ancestry list.
				l.Add(typeof(LoopActivity));
				return l;
			}
		}

		#region constructor

		/// <summary>
		/// Default constructor, the initialize component method sets the default values.
		/// </summary>
		public LoopActivityV2()
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Implementors should return true only if the activity can be executed within the workflow.
		/// Derived classes can override this property to implement more advanced behavior, such as for example
		/// checking other member variables to determine if the activity can be run.
		/// </summary>
		public override bool IsEnabled
		{	
			get
			{
				// Config key "cms.workflow.loopyesno.activity"; when absent it defaults to
				// enabled.
				return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.loopyesno.activity", true);
			}
		}

		#region ICompositeActivity members

		/// <summary>
		/// This method is used to execute any initialization necessary for
		/// the activity.
		/// </summary>
		/// <param name="serviceProvider">IServiceProvider defined in 
		/// the System namespace</param>
		protected override void Initialize(IServiceProvider serviceProvider)
		{
			try
			{
				base.Initialize(serviceProvider);
				
				// If a StopActivityV2 lies anywhere inside the loop, a TerminateActivity is
				// appended to this loop in the running instance. LoopCompleted runs it when a pass
				// raises a stop request. Any failure is logged and the loop goes on without the
				// terminate step.
				if (GetActivity(typeof(StopActivityV2), this) != null)
				{
					System.Workflow.Runtime.WorkflowInstance instance = Business.Workflow.WorkflowEngine.Instance.Runtime.GetWorkflow(this.WorkflowInstanceId);
					RootWorkflowActivity a = instance.GetWorkflowDefinition() as RootWorkflowActivity;

					if (a == null) return;
					WorkflowChanges workflowChanges = new WorkflowChanges(a);//Get all activities from the workflow
					CompositeActivity sa = workflowChanges.TransientWorkflow.GetActivityByName(this.Name) as CompositeActivity;
					if (sa == null) return;
					// After this change the loop holds exactly two activities: the body and the
					// terminate step. LoopCompleted relies on that count and order.
					sa.Activities.Add(new TerminateActivity());
					try
					{
						instance.ApplyWorkflowChanges(workflowChanges);
					}
					catch (InvalidOperationException e)
					{
						CMSLogger.Logger.Error(e);
						return;
					}					

				}

			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}
		/// <summary>
		/// This method should return Closed when
		/// the activity no longer needs to execute.
		/// </summary>
		/// <param name="context">ActivityExecutionContext of the running activity.</param>
		/// <returns>Implemented by subclasses, method should return
		/// a System.Workflow.ComponentModel.ActivityExecutionStatus.</returns>
		protected override System.Workflow.ComponentModel.ActivityExecutionStatus Execute(ActivityExecutionContext context)
		{			
			return _Execute(context);
		}

		/// <summary>
		/// Errors are logged and the activity closes, so a failing question never leaves the
		/// workflow stuck.
		/// </summary>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
		{
			try
			{
				return ContinueAfterUserResolveSafe(context);
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return ActivityExecutionStatus.Closed;
			}
		}

		private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
		{
			List<Business.User.IUserInfo> users = Users;
			// With no resolved users there is nobody to ask, so the loop ends without running.
			if (users == null || users.Count == 0)
			{
				return ActivityExecutionStatus.Closed;

			}
			Business.Workflow.WorkflowInstanceData workflowInstance = Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
			if (workflowInstance == null)
			{
				return ActivityExecutionStatus.Closed;

			}
			List<string> strings = new List<string> { this.Title, this.Description, this.Question };
			strings = DocumentLibraryUtil.Instance.TextSubstitution(workflowInstance.SourceObject, strings);
			string title = strings[0];
			string description = strings[1];
			// A post-test loop runs its first pass without asking. On that first pass the
			// HasRunAlready key has not yet been written by RunLoop.
			if (!this.EvaluateFirst && !workflowInstance.Attributes.ContainsKey(this.Name + RUN_ALREADY_ATTRIBUTE_KEY))
			{
				TrackData(new Business.Workflow.UserActionTrackData(workflowInstance.InstanceOwner, this.Name, title, string.Format("Executing loop '{0}'.", title)));

				return RunLoop(context);
			}
			else
			{
				// An empty question falls back to the title, and a question mark is added when it
				// is missing. For example, the title "Approve draft" becomes "Approve draft?".
				string question = (!string.IsNullOrEmpty(strings[2]) ? strings[2] : strings[0]).Trim();
				if (!question.EndsWith("?")) question = string.Format("{0}?", question);
				// A broadcastId of -1 is taken to mean a single recipient, so the tracking names
				// users[0]. Otherwise it reports a broadcast to the configured user group.
				if (this.broadcastId == -1)
				{
					TrackData(new Business.Workflow.UserActionTrackData(users[0], this.Name, title, string.Format("Requesting confirmation of '{0}' from '{1}'.", question, users[0].FriendlyName)));
				}
				else
				{
					TrackData(new Business.Workflow.UserActionTrackData(workflowInstance.InstanceOwner, this.Name, title, string.Format("Broadcasting request for confirmation of '{0}' to '{1}' users.", question, this.User)));
				}
				// One request is issued per user, all pointing to HasYesNoConfirmed. If issuing or
				// confirming any request fails, the method returns at once, and requests already
				// sent to earlier users stay open.
				foreach (Business.User.IUserInfo user in users)
				{
					Business.Workflow.Requests.IActivityRequestInfo request = new Business.Workflow.Requests.YesNoActivityRequestInfo(
						Business.Util.UidGenerater.Instance.Next,
						title,
						WorkflowInstanceId,
						workflowInstance.SourceObject,
						this.Broadcast,
						this.broadcastId,
						user,
						question);
					if (!Business.Workflow.WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
					{
						return ActivityExecutionStatus.Closed;
					}
					ActivityExecutionStatus status = base.ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(this.HasYesNoConfirmed));
					if (status != ActivityExecutionStatus.Executing)
					{
						return status;
					}
				}
				return ActivityExecutionStatus.Executing;
			}
		}

		protected override ActivityExecutionStatus ContinueStartAt(ActivityExecutionContext context)
		{
			try
			{
				// With Children the question is skipped and a pass runs at once. With
				// Yes, or any other value, execution continues normally after
				// tracking.
				switch (this.StartAt)
				{
					case Business.Workflow.StartAtResult.Yes:
						if (Business.Workflow.WorkflowStartAtManager.Instance.StartedAt(this.WorkflowInstanceId, this.Name))
						{
							TrackData(new Business.Workflow.UserActionTrackData(Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, this.Title, "Started At"));
						}
						break;
					case Business.Workflow.StartAtResult.Children:
						// This assumes the loop has at least one enabled child.
						if (Business.Workflow.WorkflowStartAtManager.Instance.StartedAt(this.WorkflowInstanceId, this.EnabledActivities[0].Name))
						{
							TrackData(new Business.Workflow.UserActionTrackData(Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, this.Title, "Started At"));
						}
						return RunLoop(context);
				}

				return _ExecuteNoStartAt(context);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return ActivityExecutionStatus.Closed;
			}
		}

		private void HasYesNoConfirmed(object sender, QueueEventArgs e)
		{

			try
			{
				ActivityExecutionContext context = sender as ActivityExecutionContext;
				System.Workflow.Runtime.WorkflowQueue queue = GetQueue(context, e.QueueName);
				if (queue == null)
				{
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					context.CloseActivity();
					return;
				}
				Business.Workflow.Requests.IActivityRequestInfo confirmation = queue.Dequeue() as Business.Workflow.Requests.IActivityRequestInfo;
				if (confirmation == null)
				{
					context.CloseActivity();
					return;
				}
				Business.Workflow.WorkflowInstanceData workflowInstance = Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
				if (workflowInstance == null)
				{
					context.CloseActivity();
					return;
				}

				// When the instance is closed or terminating, the answer is dropped without
				// closing the activity or removing the queue.
				if ((Business.Workflow.WorkflowInstanceState.Closed == workflowInstance.State) ||
					(workflowInstance.Attributes.ContainsKey("Terminating") && string.Compare(workflowInstance.Attributes["Terminating"], bool.TrueString, true) == 0))
				{
					return;
				}

				RemoveQueue(context, e.QueueName);
				// The loop runs again only when the answer equals LoopIfYesAnswer. With
				// LoopIfYesAnswer false, a "No" answer continues the loop.
				if (Convert.ToBoolean(confirmation.Result) == LoopIfYesAnswer)
				{
					Business.Workflow.WorkflowInstanceDataManager.Instance.SaveInstance(workflowInstance);
					TrackData(new Business.Workflow.UserActionTrackData(workflowInstance.InstanceOwner, this.Name, this.Title, string.Format("Confirmation Received, executing loop '{0}'.", this.Title)));

					// If RunLoop returns Executing, the activity is left open so that
					// LoopCompleted can handle the end of the pass.
					if (RunLoop(context) == ActivityExecutionStatus.Closed)
					{
						context.CloseActivity();
					}
				}
				else
				{
					TrackData(new Business.Workflow.UserActionTrackData(workflowInstance.InstanceOwner, this.Name, this.Title, string.Format("Confirmation Received, not executing loop '{0}'.", this.Title)));

					context.CloseActivity();
				}
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				CloseAfterError(sender);
			}

		}

		/// <summary>
		/// Closes the activity after a queue handler failed, so the workflow does not wait forever.
		/// </summary>
		private void CloseAfterError(object sender)
		{
			try
			{
				ActivityExecutionContext context = sender as ActivityExecutionContext;
				if (context != null)
				{
					context.CloseActivity();
				}
			}
			catch (Exception closeExc)
			{
				CMSLogger.Logger.Error(closeExc);
			}
		}

		/// <summary>
		/// Runs a copy of the loop content as a dynamic child workflow and waits for it to complete.
		/// </summary>
		/// <returns></returns>
		private ActivityExecutionStatus RunLoop(ActivityExecutionContext context)
		{
			try
			{
				// Only the first enabled child is run. The toolbox item always creates the loop
				// with one sequence, and Initialize may append a TerminateActivity after it. That
				// terminate step must not run as part of a pass.
				Activity activity = this.EnabledActivities[0].Clone();
				string rootName = activity.Name;
				if (activity is Business.Workflow.Activities.IActivityInfo)
				{
					rootName = (activity as Business.Workflow.Activities.IActivityInfo).Title;
				}

				// The clone is serialized to markup, read back, wrapped in a new root and
				// serialized again. The result is a standalone workflow file that StartDynamic can
				// load from a path.
				string tmp = FileSystemLayer.GetTempFileName();
				try
				{
					XmlTextWriter writer = new XmlTextWriter(tmp, Encoding.Default);
					WorkflowMarkupSerializer ser = new WorkflowMarkupSerializer();
					
					ser.Serialize(writer, activity);
					writer.Close();

					XmlReader reader = new XmlTextReader(tmp) { DtdProcessing = DtdProcessing.Prohibit };
					activity = ser.Deserialize(reader) as Activity;
					reader.Close();

					RootWorkflowActivity root = new RootWorkflowActivity();
					root.Name = rootName;
					// The x:Class value is cleared so that the markup loads without a compiled
					// workflow type.
					root.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
					root.Activities.Add(activity);

					writer = new XmlTextWriter(tmp, Encoding.Default);
					ser.Serialize(writer, root);
					writer.Close();

					CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tmp + "'");

					Business.Workflow.WorkflowInstanceData parent = Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
					if (parent == null)
					{
						return ActivityExecutionStatus.Closed;
					}
					// Start the copied loop body as a dynamic child of this instance, sharing its
					// source object, owner and users, so each pass runs as its own workflow.
					Business.Workflow.WorkflowInstanceData workflowInstance = Business.Workflow.WorkflowEngine.Instance.StartDynamic(parent.InstanceId, parent.SourceObject, parent.InstanceOwner, parent.Users, tmp);
					// The LogAsParent attribute marks the child so that its tracking can be logged
					// under the parent instance rather than as a separate workflow.
					workflowInstance.Attributes[LOG_AS_PARENT] = "true";
					Business.Workflow.WorkflowInstanceDataManager.Instance.SaveInstance(workflowInstance);
					// The name-plus-"HasRunAlready" key is the flag that
					// ContinueAfterUserResolveSafe checks when EvaluateFirst is false. Once set,
					// every later pass asks the question before running again. It is saved only
					// when first set, to avoid a save on every pass.
					string key = string.Format("{0}{1}", this.Name, RUN_ALREADY_ATTRIBUTE_KEY);
					if (!parent.Attributes.ContainsKey(key))
					{
						parent.Attributes[key] = "true";
						Business.Workflow.WorkflowInstanceDataManager.Instance.SaveInstance(parent);
					}

					// The child signals completion through a queue named after it. If an item is
					// already waiting, the child finished before the handler could be attached, so
					// the loop closes instead of waiting for an event that will not come.
					System.Workflow.Runtime.WorkflowQueue q = GetQueue(context, workflowInstance.QueueName);
					if (q.Count > 0)
					{
						// Continue to empty the queue, this is just a precaution should the instance manager
						// not remove instances after completion, it should not normally occur.
						q.Dequeue();
						RemoveQueue(context, workflowInstance.QueueName);
						return ActivityExecutionStatus.Closed;
					}

					// LoopCompleted runs when the child finishes and decides whether to run
					// another pass.
					q.QueueItemAvailable += new EventHandler<QueueEventArgs>(this.LoopCompleted);
					return ActivityExecutionStatus.Executing;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					return ActivityExecutionStatus.Closed;
				}
				finally
				{
					// The temp file is deleted on every exit path. That includes the early Closed
					// return when the parent instance is missing.
					FileSystemLayer.TryDeleteIfExists(tmp);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return ActivityExecutionStatus.Closed;
			}
		}

		private void LoopCompleted(object sender, QueueEventArgs e)
		{
			try
			{
				ActivityExecutionContext context = sender as ActivityExecutionContext;

				System.Workflow.Runtime.WorkflowQueue q = GetQueue(context, e.QueueName);
				if (q == null)
				{
					// Conversion from WorkflowQueueInfo to WorkflowQueue was not possible? This should not occur...
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					context.CloseActivity();
					return;
				}

				q.Dequeue();

				RemoveQueue(context, e.QueueName);

				// A child instance with the stop attribute set to true means a stop was requested
				// during a pass. The parent's own flag is reset so that it is not acted on twice.
				List<Business.Workflow.WorkflowInstanceData> instances = Business.Workflow.WorkflowInstanceDataManager.Instance.GetChildInstances(this.WorkflowInstanceId);
				foreach (Business.Workflow.WorkflowInstanceData instance in instances)
				{
					if (instance.Attributes.ContainsKey(StopActivityV2.TERMINATE_ATTRIBUTE) && string.Compare(instance.Attributes[StopActivityV2.TERMINATE_ATTRIBUTE], bool.TrueString, true) == 0)
					{
						// We need to kill the workflow, the user has triggered a terminate request from within a loop iteration.
						Business.Workflow.WorkflowInstanceData i = Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
						if (i != null)
						{
							i.Attributes[StopActivityV2.TERMINATE_ATTRIBUTE] = "false";
							Business.Workflow.WorkflowInstanceDataManager.Instance.SaveInstance(i);
						}

						// The terminate step is run only when Initialize added it as the second
						// activity. Otherwise the loop just closes.
						if (this.Activities.Count == 2 && this.Activities[1] is TerminateActivity)
						{
							this.Activities[1].Faulting += new EventHandler<ActivityExecutionStatusChangedEventArgs>(this.OnChildFaulting);
							context.ExecuteActivity(this.Activities[1]);
						}
						else
						{
							context.CloseActivity();
						}
						return;
					}

				}

				// When no stop was found, the loop re-enters Execute to ask or run again. The
				// activity is closed only when nothing is left pending.
				if (Execute(context) != ActivityExecutionStatus.Executing) 
				{
					context.CloseActivity();
				}
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				CloseAfterError(sender);
			}
		}

		/// <summary>
		/// Depth-first search for the first activity of exactly the given type; subclasses do not
		/// match. It returns the path of composites leading to the match, starting with the given
		/// sequence, or null when there is none. Callers only test for null.
		/// </summary>
		private List<Activity> GetActivity(Type activityType, CompositeActivity sequence)
		{
			List<Activity> l = new List<Activity>();
			l.Add(sequence);
			foreach (Activity a in sequence.Activities)
			{
				if (a.GetType().Equals(activityType))
				{
					l.Add(a);
					return l;
				}
				if (a is CompositeActivity)
				{
					l.Add(a);
					List<Activity> l2 = GetActivity(activityType, a as CompositeActivity);
					if (l2 != null && l2.Count > 0)
					{
						foreach (Activity a2 in l2)
						{
							l.Add(a2);
						}
						return l;
					}
				}
			}
			return null;
		}
		#endregion

		private void InitializeComponent()
		{
			this.Title = this.toolboxName = "Loop (Yes/No)";
			this.EvaluateFirst = true;
			this.LoopIfYesAnswer = true;
		}
	}

	internal sealed class LoopValidatorV2 : CompositeActivityValidator
	{
		#region Constructor

		public LoopValidatorV2()
		{
		}

		#endregion

		#region Overriden methods

		/// <summary>
		/// Validates the properties on the specified object that are marked with special
		/// validator attributes.
		/// </summary>
		/// <param name="manager">The validation manager.</param>
		/// <param name="obj">The object to validate.</param>
		/// <returns>A validation error collection that represents all the validation errors discovered in this activity</returns>
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			if (manager == null)
				throw new ArgumentNullException("manager");

			if (obj == null)
				throw new ArgumentNullException("obj");

			LoopActivityV2 loop = obj as LoopActivityV2;
			if (loop == null)
				throw new ArgumentException("This validator can only be used by a LoopActivity, obj");
			
			ValidationErrorCollection errors = base.Validate(manager, obj);
			
			// Rules are checked only once the loop sits inside a workflow, not when it stands
			// alone.
			if (loop.Parent != null)
			{
				// The title is also acceptable, since it stands in for an empty question at run
				// time.
				if (string.IsNullOrEmpty(loop.Question) && string.IsNullOrEmpty(loop.Title))
				{
					errors.Add(new ValidationError(
						string.Format("{0} - A Loop must contain a question to allow the user to determine the action to be taken.", loop.Title), 0));
				}
				if (loop.Broadcast && loop.Automatic)
				{
					errors.Add(new ValidationError(
						string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", loop.Title), 0));
				}
				if (loop.Broadcast && loop.UserAttribute != null && !string.IsNullOrEmpty(loop.UserAttribute.Attribute))
				{
					errors.Add(new ValidationError(
						string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", loop.Title), 0));
				}
				if (loop.Broadcast && !string.IsNullOrEmpty(loop.UserName))
				{
					errors.Add(new ValidationError(
						string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", loop.Title), 0));
				}
				if (!string.IsNullOrEmpty(loop.UserName) && loop.UserAttribute != null && !string.IsNullOrEmpty(loop.UserAttribute.Attribute))
				{
					errors.Add(new ValidationError(
						string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", loop.Title), 0));
				}
			}

			// Return our collection of validation errors
			return errors;
		}

		#endregion
	}

	[Serializable]
	internal sealed class LoopToolboxItemV2 : ActivityToolboxItem
	{
		public LoopToolboxItemV2(Type type)
			: base(type)
		{
		}
		private LoopToolboxItemV2(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
		{			 
			LoopActivityV2 la = new LoopActivityV2();
			// A new loop starts with one sequence, which becomes the body that RunLoop copies for
			// each pass.
			la.Activities.Add(new SequenceActivityV2());

			return new IComponent[] { la };
		}
	}

}
