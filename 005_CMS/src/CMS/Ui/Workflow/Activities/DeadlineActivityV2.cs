/*
 * Runs two child branches against a due time. Once the due time is known, the first child is
 * started as its own dynamic workflow and a timer is registered. If the timer fires, or an update
 * to the source object moves the due time into the past, while that workflow is still open, the
 * second child is started as another dynamic workflow. The due time comes from When, from an
 * attribute or condition of the source object, or from users asked through requests answered into
 * AfterIntervalDefined. Subscribe and Unsubscribe own the timer, the queue named by SubscriptionID
 * and the initialized flag, and OnEvent consumes that queue. When a branch finishes, the other may
 * be stopped according to Behaviour, and the activity closes once the other branch is absent or
 * closed.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using CMS.Business.Util;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.DataDriven.Case;
using CMS.Config;
using CMS.Ui.Workflow.Editors;
using Aspose.Words;
using System.Collections.Generic;
using System.Reflection;
using CMS.Data.Workflow;
using System.Xml;
using CMS.Business.Hooks;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Children are read by position: index 0 is the deadline sequence and index 1 the escalation
	/// sequence. Index 2 is a TerminateActivity only when Initialize added one.
	/// </summary>
	[ToolboxItem(typeof(DeadlineToolboxItemV2))]
	[Designer(typeof(DeadlineDesignerV2))]
	[ActivityValidator(typeof(DeadlineValidatorV2))]
	public class DeadlineActivityV2 : ACompositeActivityV2, IActivityEventListener<QueueEventArgs>
	{
		#region Fields
		
		/// <summary>
		/// One value keys the timer subscription, the workflow queue returned by QueueName and the
		/// persisted due-time record, so all three must be created and removed together.
		/// </summary>
		public static readonly DependencyProperty SubscriptionIDProperty = DependencyProperty.Register("SubscriptionID", typeof(Guid), typeof(DeadlineActivityV2));
		public static readonly DependencyProperty WhenProperty = DependencyProperty.Register("When", typeof(DiaryDueTime), typeof(DeadlineActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		/// <summary>
		/// Decides which branch's completion stops the other; read through the Behaviour getter,
		/// which supplies a default when unset.
		/// </summary>
		public static DependencyProperty BehaviourProperty = DependencyProperty.Register("Behaviour", typeof(DeadlineBehaviour), typeof(DeadlineActivityV2));
		public static DependencyProperty KeyDateProperty = DependencyProperty.Register("KeyDate", typeof(bool), typeof(DeadlineActivityV2));

		/// <summary>
		/// Key in the parent instance's Attributes holding the escalation sub-workflow's instance
		/// id, written by StartSequence and read by GetSequence.
		/// </summary>
		private const string ESCALATION_ATTRIBUTE = "Esclation.InstanceId";
		/// <summary>
		/// Key in the parent instance's Attributes holding the deadline sub-workflow's instance id.
		/// OnEvent checks it to decide whether escalation may still start.
		/// </summary>
		private const string DEADLINE_ATTRIBUTE   = "Deadline.InstanceId";
		/// <summary>
		/// Key written on each started sub-workflow, pointing back to this activity's workflow
		/// instance.
		/// </summary>
		private const string PARENT_ATTRIBUTE     = "Parent.InstanceId";

		/// <summary>
		/// Current due time. It is set in Execute and may be replaced by the user-resolve step, a
		/// user's answer or a source-object update in OnEvent before being passed to the timer.
		/// </summary>
		private DateTime dueTime                  = DateTime.MinValue;
		/// <summary>
		/// True between a successful Subscribe and the Unsubscribe that deletes the queue, so a
		/// second Subscribe call does not register a second timer or listener.
		/// </summary>
		private bool initialized                  = false;

		#endregion Fields

		#region Ctor

		public DeadlineActivityV2()
			: base()
		{
			// Sets the designer defaults: title, an "Ask" due time of zero, and no key date.
			InitializeComponent();
		}

		#endregion Ctor

		#region Properties

		[Browsable(false)]
		public Guid SubscriptionID
		{
			get
			{
				return (Guid)GetValue(SubscriptionIDProperty);

			}
			set
			{
				SetValue(SubscriptionIDProperty, value);
			}
		}

		[Description("This is the interval, in days for which this Activity will delay.")]
		[Category("Information")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(DiaryDueTimeTypeEditor), typeof(UITypeEditor))]
		[DefaultValue(null)]
		public DiaryDueTime When
		{
			get
			{
				return (DiaryDueTime)GetValue(WhenProperty);
			}
			set
			{
				SetValue(WhenProperty, value);
			}
		}

		[Description("This indicates whether or not, once started, the escalation sequence is to be stopped if the deadline sequence finished first.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Information")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("")]
		[Browsable(true)]
		public DeadlineBehaviour Behaviour
		{
			get
			{
				object result = GetValue(DeadlineActivityV2.BehaviourProperty);
				// Falls back to DeadlineReachedStopsEscalation when nothing was ever set.
				return (result == null ? DeadlineBehaviour.DeadlineReachedStopsEscalation : (DeadlineBehaviour)result);
			}
			set
			{
				SetValue(DeadlineActivityV2.BehaviourProperty, value);
			}
		}

		[Description("Enable this option to provide generate a Key Date with this Deadline")]
		[Category("Information")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public bool KeyDate
		{
			get
			{
				return (bool)GetValue(DeadlineActivityV2.KeyDateProperty);
			}
			set
			{
				SetValue(DeadlineActivityV2.KeyDateProperty, value);
			}
		}

		#endregion Properties

		#region Methods

		#region ActivityPatterns

		[Browsable(false)]
		public override string Category
		{
			get { return "Branching"; }
		}

		[Browsable(false)]
		public override List<Type> Ancestry
		{
			get
			{
				List<Type> ancestry = base.Ancestry;
				// Adds the non-V2 DeadlineActivity type, so anything matching on ancestry treats
				// this activity as that type as well.
				ancestry.Add(typeof(DeadlineActivity));
				return ancestry;
			}
		}

		[Browsable(false)]
		public IComparable QueueName
		{
			// Equals SubscriptionID, which AddTimerSubscription passes as the timer id. The
			// workflow timer service delivers an expired TimerEventSubscription to the queue named
			// by that id, so timer expiries arrive here and are handled by OnEvent.
			get { return SubscriptionID; }
		}

		#endregion ActivityPatterns

		#region ACompositeActivityV2

		public override bool IsEnabled
		{
			get
			{
				// Enabled unless the configuration setting turns it off; a missing setting counts
				// as enabled.
				return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.deadline.activity", true);
			}
		}

		protected override void Initialize(IServiceProvider provider)
		{
			try
			{
				base.Initialize(provider);

				// Looks for a StopActivityV2 anywhere beneath this activity, matched by exact
				// type. A null result means there is none and nothing is changed.
				List<Activity> list = GetActivity(typeof(StopActivityV2), this);
				if (list != null)
				{
					// Edits the running instance's definition rather than this object, because
					// structural changes to an executing workflow must go through WorkflowChanges
					// and ApplyWorkflowChanges.
					WorkflowInstance instance = WorkflowEngine.Instance.Runtime.GetWorkflow(WorkflowInstanceId);
					RootWorkflowActivity rootWorkflowActivity = instance.GetWorkflowDefinition() as RootWorkflowActivity;
					if (rootWorkflowActivity == null)
						return;

					WorkflowChanges changes = new WorkflowChanges(rootWorkflowActivity);
					CompositeActivity declutter = changes.TransientWorkflow.GetActivityByName(Name) as CompositeActivity;
					if (declutter == null)
						return;

					// Appends the TerminateActivity that SequenceCompleted later runs at index 2
					// when a finished branch carries the terminate attribute.
					declutter.Activities.Add(new TerminateActivity());

					try
					{
						// The change is rejected with InvalidOperationException if the instance
						// cannot accept it. That is only logged, leaving the activity with two
						// children.
						instance.ApplyWorkflowChanges(changes);
					}
					catch (InvalidOperationException e)
					{
						CMSLogger.Logger.Error(e);
						return;
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
		{
			try
			{
				// A fresh id per execution keeps this run's timer, queue and persisted record
				// separate from any earlier run of the same activity.
				SubscriptionID = Guid.NewGuid();
				// Preliminary due time from the When setting; ContinueAfterUserResolveSafe
				// replaces it for attribute, condition and "Ask" units.
				dueTime = When.CalculatedDueTime;
				return _Execute(context);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return ActivityExecutionStatus.Closed;
			}
		}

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

		protected override ActivityExecutionStatus ContinueStartAt(ActivityExecutionContext context)
		{
			try
			{
				// Records a "Started At" entry only when the instance was resumed at this activity
				// and the start-at manager confirms it.
				if (StartAt == StartAtResult.Yes)
				{
					if (WorkflowStartAtManager.Instance.StartedAt(WorkflowInstanceId, Name))
					{
						TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, Title, string.Format("Started At"))); // %TRANSLATE%
					}
				}

				return _ExecuteNoStartAt(context);

			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return ActivityExecutionStatus.Closed;
			}
		}

		private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
		{
			// With no resolved users there is nobody to ask and no time zone to use, so the
			// activity closes without starting either branch.
			if (Users == null || Users.Count == 0)
			{
				return ActivityExecutionStatus.Closed;
			}

			WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null)
			{
				return ActivityExecutionStatus.Closed;
			}

			List<string> strs = new List<string>()
			{
				Title,
				Description
			};
			// Title and Description are substituted in one call; index 0 returns the title and
			// index 1 the description, matching the list order.
			strs = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, strs, null, null);
			string item = strs[0];
			string str = strs[1];

			TrackData(new UserActionTrackData(instance.InstanceOwner, Name, item, string.Format("Evaluating Deadline Branch."))); // %TRANSLATE%

			string unit = When.Unit;
			// Attribute-based units read the date from a freshly loaded copy of the source object,
			// found by model id and primary key.
			if (DiaryDueTime.DueOnAttribute(unit))
			{
				IDataDrivenInfo SourceObject;
				SourceObject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(instance.SourceObject, null, false);
				IDataDrivenInfo dataDrivenInfo = EntityUtil.Instance.Session.FindByPrimaryKey(SourceObject.Model.ID, SourceObject.ID, null);
				DateTime modificationTime = DiaryDueTime.CalculateDueTime(dataDrivenInfo, unit, instance.InstanceId);
				// A date at or below DateTimeUtil.MIN_VALUE means the attribute is empty. The unit
				// is then switched to "Ask", so users are asked for the date instead.
				if (modificationTime > DateTimeUtil.MIN_VALUE)
				{
					dueTime = DiaryDueTime.CalculateDueTimeOnAttribute(When, instance, modificationTime, Users[0].Timezone);
					return IntervalDefined(context);
				}
				else
				{
					unit = "Ask";
				}
			}
			else if (DiaryDueTime.DueOnCondition(unit))
			{
				// Condition-based units compute the due time directly, using the first user's time
				// zone.
				dueTime = DiaryDueTime.CalculateDueTimeOnCondition(When, instance, Users[0].Timezone, instance.InstanceId);
				return IntervalDefined(context);
			}

			if (string.Compare(unit, "Ask", true) == 0)
			{
				// A broadcastId of -1 means a single recipient; otherwise the request goes out to
				// all users and the tracking text says so.
				if (broadcastId == -1)
				{
					TrackData(new UserActionTrackData(Users[0], this.Name, item, string.Format("Requesting due date for deadline '{0}' from '{1}'.", item, Users[0].FriendlyName))); // %TRANSLATE%
				}
				else
				{
					TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, item, string.Format("Broadcasting request for due date for deadline '{0}' to '{1}' users.", item, User))); // %TRANSLATE%
				}
				foreach (IUserInfo user in Users)
				{
					// Each user gets a separate request with a new id. Answers are routed to
					// AfterIntervalDefined through the handler given to ConfirmRequest.
					IActivityRequestInfo activityRequestInfo = new DelayActivityIntervalResolveRequest(UidGenerater.Instance.Next, item, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user);
					// If any request cannot be issued, the activity closes at once, even if
					// requests to earlier users were already confirmed.
					if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, activityRequestInfo, str))
					{
						return ActivityExecutionStatus.Closed;
					}
					ActivityExecutionStatus activityExecutionStatu = ConfirmRequest(context, activityRequestInfo, new EventHandler<QueueEventArgs>(AfterIntervalDefined));
					if (activityExecutionStatu != ActivityExecutionStatus.Executing)
					{
						return activityExecutionStatu;
					}
				}
				// Stays Executing with no branch started yet; the branches start only when an
				// answer reaches AfterIntervalDefined.
				return ActivityExecutionStatus.Executing;
			}
			// Plain interval units keep the due time computed in Execute.
			return IntervalDefined(context);
		}

		private void AfterIntervalDefined(object sender, QueueEventArgs e)
		{
			try
			{
				ActivityExecutionContext contextOfCurrentInstance = sender as ActivityExecutionContext;

				WorkflowQueue queue = GetQueue(contextOfCurrentInstance, e.QueueName);
				if (queue == null)
				{
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					contextOfCurrentInstance.CloseActivity();
					return;
				}

				// Removes the request's queue straight after reading it, so no second answer can
				// be read from the same queue.
				IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
				RemoveQueue(contextOfCurrentInstance, e.QueueName);
				if (request == null)
				{
					contextOfCurrentInstance.CloseActivity();
					return;
				}

				// The user's answer becomes the due time, after which both branches are set up. An
				// answer that is not a date is logged and closes the activity.
				try
				{
					// The answer is parsed with Convert.ToDateTime, so any string it accepts
					// becomes the due time, with no time-zone conversion here.
					dueTime = Convert.ToDateTime(request.Result);
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					contextOfCurrentInstance.CloseActivity();
					return;
				}
				// A Closed result from IntervalDefined, for example when the deadline sequence
				// finished at once, closes the activity from this callback, since there is no
				// Execute return value to report it.
				if (IntervalDefined(contextOfCurrentInstance) != ActivityExecutionStatus.Executing)
				{
					contextOfCurrentInstance.CloseActivity();
					return;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		protected ActivityExecutionStatus IntervalDefined(ActivityExecutionContext context)
		{
			try
			{
				WorkflowInstanceData wfi = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (wfi == null)
				{
					return ActivityExecutionStatus.Closed;
				}
				string name = DocumentLibraryUtil.Instance.TextSubstitution(wfi.SourceObject, Title);
				// Starts the deadline branch as its own workflow, named from the substituted
				// title. If it is already finished when checked, the whole activity reports Closed
				// without arming the timer.
				if (StartSequence(context, Activities[0], name, DEADLINE_ATTRIBUTE, new EventHandler<QueueEventArgs>(DeadlineCompleted)) == ActivityExecutionStatus.Closed)
				{
					return ActivityExecutionStatus.Closed;
				}
				// The key date is written only when the source object's model has a "Key Dates"
				// attribute. The object is obtained with its locking flag set before being
				// changed.
				if (KeyDate)
				{
					IDataDrivenModel keyDate = DDMdlCache.Instance.GetModel(wfi.SourceObject.ModelId);
					object attribute = EntityUtil.GetAttribute("Key Dates", keyDate, false);
					if (attribute != null)
					{
						IDataDrivenInfo lockedObject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(wfi.SourceObject, null, true);
						SetKeyDate(Title, Users[0], lockedObject);
					}
				}

				IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
				// Converts the due time only for the tracking message; the timer still receives
				// dueTime itself.
				DateTime dueDateTimeForUser = DateTimeUtil.ToUserTime(dueTime, user);

				// Subscribes after the deadline branch has started, so a timer expiry can only
				// find a sequence id to check against.
				Subscribe(context, this);

				TrackData(new UserActionTrackData(wfi.InstanceOwner, this.Name, name, "The Deadline must complete by " + DateTimeUtil.ToString(dueDateTimeForUser, true) + ", otherwise Escalation will begin.")); // %TRANSLATE%

				return System.Workflow.ComponentModel.ActivityExecutionStatus.Executing;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return ActivityExecutionStatus.Closed;
			}
		}

		private void SetKeyDate(string keyDateName, IUserInfo userInfo, IDataDrivenInfo info)
		{
			// Works on a copy of the existing key-date collection, which is then assigned back as
			// a whole. Missing attribute, value or collection returns without change.
			if (info == null)
				return;

			var keyDates = EntityUtil.GetAttribute("Key Dates", info);

			if (keyDates == null)
				return;

			var otmCollection = keyDates.Value as OneToManyCollection;

			if (otmCollection == null)
				return;

			var newCollection = new OneToManyCollection(otmCollection.FKId);
			newCollection.AddRange(otmCollection);

			IDataDrivenInfo keyDate = null;
			bool changed = false;
			foreach (IDataDrivenInfo keyDateEntity in otmCollection)
			{
				// Names are matched case-insensitively, and only the first match is used.
				if (string.Compare(keyDateEntity.Name, keyDateName, true) == 0)
				{
					keyDate = keyDateEntity;

					var currentDate = EntityUtil.GetAttributeValue<DateTime>("Date", keyDateEntity, DateTimeUtil.MIN_VALUE);
					// An entry that already holds this exact due time leaves the collection
					// untouched, and the method returns without saving.
					if (dueTime == currentDate)
						break;

					changed = true;
					newCollection.Remove(keyDateEntity as IDataDrivenOneToManyInfo);
					// Swaps the entry for a deep copy in the new collection instead of editing the
					// original entry in place.
					keyDate = EntityUtil.DeepCopy<IDataDrivenInfo>(keyDateEntity);
					newCollection.Add(keyDate);

					break;
				}
			}

			if (keyDate != null && changed == false)
				return;

			if (keyDate == null)
			{
				// A new entry is built from the model named in the collection model's "model"
				// SQL-class attribute.
				changed = true;

				keyDate = DDMdlCache.Instance.GetModel(keyDates.Model.SqlClass.Attributes["model"].ToString()).MakeInstance(true);
				newCollection.Add(keyDate);
				
			}

			EntityUtil.SetAttributeValue("Name", keyDate, keyDateName);
			EntityUtil.SetAttributeValue("Date", keyDate, dueTime);

			// Only case objects also get the user placed in "Attention Of".
			if (info is IDataDrivenCaseInfo)
				EntityUtil.SetAttributeValue("Attention Of", keyDate, userInfo);

			if (changed)
			{
				keyDates.Value = newCollection;
				// Saves as the user named "Admin" when one exists, otherwise as the user passed
				// in.
				IUserInfo user = WorkflowInstanceDataManager.Instance.UserSession.GetUserByName("Admin");
				if (user == null)
				{
					user = userInfo;
				}

				SourceObjectBroker.Broker.Update<IDataDrivenInfo>(info, user, false);
			}
		}

		private void SetKeyDateHandled(string keyDateName, IUserInfo userInfo, IDataDrivenInfo info)
		{
			if (info == null)
				return;

			var keyDates = EntityUtil.GetAttribute("Key Dates", info);

			if (keyDates == null)
				return;

			var otmCollection = keyDates.Value as OneToManyCollection;

			if (otmCollection == null)
				return;

			// Same lookup and copy as SetKeyDate, except that a matching entry is always replaced
			// by a deep copy and a missing one is created with the current due time.
			var newCollection = new OneToManyCollection(otmCollection.FKId);
			newCollection.AddRange(otmCollection);

			IDataDrivenInfo keyDate = null;
			foreach (IDataDrivenInfo keyDateEntity in otmCollection)
			{
				if (string.Compare(keyDateEntity.Name, keyDateName, true) == 0)
				{
					keyDate = keyDateEntity;
					newCollection.Remove(keyDateEntity as IDataDrivenOneToManyInfo);
					keyDate = EntityUtil.DeepCopy<IDataDrivenInfo>(keyDateEntity);
					newCollection.Add(keyDate);

					break;
				}
			}

			if (keyDate == null)
			{
				keyDate = DDMdlCache.Instance.GetModel(keyDates.Model.SqlClass.Attributes["model"].ToString()).MakeInstance(true);
				EntityUtil.SetAttributeValue("Name", keyDate, keyDateName);
				EntityUtil.SetAttributeValue("Date", keyDate, dueTime);
				newCollection.Add(keyDate);
			}

			// Check for handled attribute
			var date = EntityUtil.GetAttribute("Date", keyDate);
			if (date == null)
				return;

			// The Date attribute's model may list, separated by semicolons, attributes of the
			// entry that mark it handled. With none listed, nothing is saved.
			var handledAttribute = date.Model.Attributes.GetString(ScheduleTaskHook.SCHEDULE_TASK_HANDLED, string.Empty);
			if (string.IsNullOrWhiteSpace(handledAttribute))
				return;

			foreach (string handled in handledAttribute.Split(new char[] { ';' }))
			{
				// ignore
				if (string.IsNullOrWhiteSpace(handled))
					continue;

				// get attribute and then set it to true:
				var att = EntityUtil.GetAttribute(handled, keyDate);
				if (att == null)
					continue;

				// Boolean markers become true and date markers get the current UTC date. Any other
				// type logs a warning and returns before saving, discarding flags set in earlier
				// iterations.
				if (att.Value is bool)
				{
					att.Value = true;
				}
				else if (att.Value is DateTime)
				{
					att.Value = DateTimeUtil.CurrentDateAsUtc;
				}
				else
				{
					CMSLogger.Logger.Warn("Handled Attribute is not of the correct data type");
					return;
				}
			}

			// set the attribute on the main object
			keyDates.Value = newCollection;
			// Same save identity as SetKeyDate: "Admin" if found, else the user passed in.
			IUserInfo user = WorkflowInstanceDataManager.Instance.UserSession.GetUserByName("Admin");
			if (user == null)
			{
				user = userInfo;
			}
			SourceObjectBroker.Broker.Update<IDataDrivenInfo>(info, user, false);
		}

		public void OnEvent(object sender, QueueEventArgs e)
		{
			try
			{
				ActivityExecutionContext contextOfCurrentInstance = sender as ActivityExecutionContext;

				WorkflowQueue queue = GetQueue(contextOfCurrentInstance, e.QueueName);
				if (queue == null)
				{
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					contextOfCurrentInstance.CloseActivity();
					return;
				}

				WorkflowInstanceData data = CMS.Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

				// An IDataDrivenInfo item signals that the source object changed and the due time
				// may need recomputing. Any other item, such as a timer expiry, is treated as the
				// deadline being reached.
				object msg = queue.Dequeue();
				IDataDrivenInfo dataDrivenInfo = msg as IDataDrivenInfo;
				if (dataDrivenInfo != null)
				{
					// The persisted due time from Subscribe is the baseline. Recalculating from
					// the updated object and finding the same value means nothing moved, and the
					// timer stays armed.
					DateTime destinationTime = DelayActivityQueuePersistence.Instance.DueTime(this.SubscriptionID);
					DateTime calculatedDueTime = destinationTime;

					if (DiaryDueTime.DueOnCondition(When.Unit))
					{
						calculatedDueTime = DiaryDueTime.CalculateDueTimeOnCondition(When, data, destinationTime, data.InstanceOwner.Timezone, data.InstanceId);
					}
					else if (DiaryDueTime.DueOnAttribute(When.Unit))
					{
						IDataDrivenInfo SourceObject;
						SourceObject = dataDrivenInfo;
						IDataDrivenInfo dataDrivenInfo2 = EntityUtil.Instance.Session.FindByPrimaryKey(SourceObject.Model.ID, SourceObject.ID, null);
						DateTime modificationTime = DiaryDueTime.CalculateDueTime(dataDrivenInfo2, When.Unit, data.InstanceId);
						// An empty attribute leaves the calculated time equal to the baseline, so
						// the update is ignored.
						if (modificationTime > DateTimeUtil.MIN_VALUE)
						{
							calculatedDueTime = DiaryDueTime.CalculateDueTimeOnAttribute(When, data, modificationTime, data.InstanceOwner.Timezone);
						}
					}

					if (calculatedDueTime == destinationTime)
						return;

					dueTime = calculatedDueTime;

					if (KeyDate)
					{
						IDataDrivenModel keyDate = DDMdlCache.Instance.GetModel(data.SourceObject.ModelId);
						object attribute = EntityUtil.GetAttribute("Key Dates", keyDate, false);
						if (attribute != null)
						{
							IDataDrivenInfo lockedObject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(data.SourceObject, null, true);
							// Keeps the key date in step with the moved due time before deciding
							// whether to escalate or reschedule.
							SetKeyDate(Title, Users[0], lockedObject);
						}
					}

					// A recalculated time already in the past escalates at once instead of arming
					// a new timer.
					if (calculatedDueTime <= DateTime.Now)
					{
						Unsubscribe(contextOfCurrentInstance, this);

						WorkflowInstanceData sequenceInstance = GetSequence(DEADLINE_ATTRIBUTE);
						// Escalation starts only if the deadline sequence exists and is not
						// Closed. A finished deadline means there is nothing left to escalate.
						if (sequenceInstance == null || sequenceInstance.State == WorkflowInstanceState.Closed)
							return;

						string name = string.Format("Escalation for {0}", DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, Title));
						StartSequence(contextOfCurrentInstance, Activities[1], name, ESCALATION_ATTRIBUTE, new EventHandler<QueueEventArgs>(EscalationCompleted));
					}
					else
					{
						TrackData(new UserActionTrackData(data.InstanceOwner, Name, Title, string.Format("Rescheduling based on {0} update", DiaryDueTime.DueAttribute(When.Unit))));

						dueTime = calculatedDueTime;

						// Rescheduling must unsubscribe first. Unsubscribe clears initialized, and
						// without that Subscribe would return early and keep the old timer.
						Unsubscribe(contextOfCurrentInstance, this);
						Subscribe(contextOfCurrentInstance, this);
					}
				}
				else
				{
					// Timer expiry: the timer and queue are removed before the escalation branch
					// starts, so the expiry cannot fire twice.
					Unsubscribe(contextOfCurrentInstance, this);

					WorkflowInstanceData sequenceInstance = GetSequence(DEADLINE_ATTRIBUTE);
					if (sequenceInstance == null || sequenceInstance.State == WorkflowInstanceState.Closed)
						return;

					string name = string.Format("Escalation for {0}", DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, Title));
					StartSequence(contextOfCurrentInstance, Activities[1], name, ESCALATION_ATTRIBUTE, new EventHandler<QueueEventArgs>(EscalationCompleted));
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void Subscribe(ActivityExecutionContext context, IActivityEventListener<QueueEventArgs> parentEventHandler)
		{
			try
			{
				// Guards against a second registration while a queue and timer already exist.
				if (initialized)
				{
					// Have we already been subscribed?
					return;
				}

				CMS.Business.Workflow.WorkflowInstanceData data = CMS.Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (data == null)
				{
					context.CloseActivity();
					return;
				}

				// Set before the queue is fetched, so a null queue leaves the flag set even though
				// nothing was registered.
				initialized = true;

				WorkflowQueue queue = GetQueue(context, this.QueueName);
				if (queue == null)
				{
					context.CloseActivity();
					return;
				}

				// OnEvent is called for items on this queue, because the listener passed in is
				// this activity.
				queue.RegisterForQueueItemAvailable(parentEventHandler, this.QualifiedName);

				// The timer is registered at the root activity with the current dueTime. Any
				// change to dueTime afterwards needs an Unsubscribe and Subscribe to take effect.
				AddTimerSubscription(this.SubscriptionID, WorkflowInstanceId, dueTime);

				// A due date on the same day as DateTimeUtil.MaxValueUtc is shown as "Infinity".
				// For condition units the condition text is shown instead, falling back to
				// "Infinity" when blank.
				string dateTime = dueTime.Date == DateTimeUtil.MaxValueUtc.Date ? "Infinity" : DateTimeUtil.ToString(dueTime, true);
				if (DiaryDueTime.DueOnCondition(When.Unit) && dueTime.Date == DateTimeUtil.MaxValueUtc.Date)
				{
					dateTime = DiaryDueTime.DueCondition(When.Unit);
					if (string.IsNullOrWhiteSpace(dateTime))
						dateTime = "Infinity";
				}

				TrackData(new UserActionTrackData(data.InstanceOwner, this.Name, Title, string.Format("Waiting until '{0}' to resume.", dateTime)));

				if (DiaryDueTime.DueOnAttribute(When.Unit) || DiaryDueTime.DueOnCondition(When.Unit))
				{
					// Only attribute and condition units are persisted. That record is what
					// OnEvent reads back as the baseline when the source object changes.
					DelayActivityQueuePersistence.Instance.Save(data.SourceObject.ID, data.InstanceId, this.SubscriptionID, dueTime);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void Unsubscribe(ActivityExecutionContext parentContext, IActivityEventListener<QueueEventArgs> parentEventHandler)
		{
			try
			{
				// The persisted record is deleted first, even when the queue turns out not to
				// exist.
				DelayActivityQueuePersistence.Instance.Delete(this.SubscriptionID);

				WorkflowQueuingService qService = parentContext.GetService<WorkflowQueuingService>();
				WorkflowQueue queue = null;
				try
				{
					// GetWorkflowQueue throws InvalidOperationException when no queue of that name
					// exists. That case is treated as already unsubscribed.
					queue = qService.GetWorkflowQueue(QueueName);
				}
				catch (InvalidOperationException)
				{
					// ignore exception
				}

				if (queue != null)
				{
					// Pending items are drained before the queue is deleted, so no stale expiry or
					// update is handled later.
					while (queue.Count > 0)
						queue.Dequeue();

					RemoveTimerSubscription(SubscriptionID);

					queue.UnregisterForQueueItemAvailable(parentEventHandler);

					qService.DeleteWorkflowQueue(QueueName);

					// Reset only when a queue was found and removed; otherwise the flag keeps its
					// previous value.
					initialized = false;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void DeadlineCompleted(object sender, QueueEventArgs e)
		{
			try
			{
				// A finished deadline branch stops escalation under
				// DeadlineReachedStopsEscalation, and the stopping is looked up through the
				// escalation key.
				SequenceCompleted(sender, e, DeadlineBehaviour.DeadlineReachedStopsEscalation, DEADLINE_ATTRIBUTE, ESCALATION_ATTRIBUTE, this.Activities[0] as CompositeActivity);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void EscalationCompleted(object sender, QueueEventArgs e)
		{
			try
			{
				// A finished escalation branch stops the deadline under
				// EscalationReachedStopsDeadline, and the stopping is looked up through the
				// deadline key.
				SequenceCompleted(sender, e, DeadlineBehaviour.EscalationReachedStopsDeadline, ESCALATION_ATTRIBUTE, DEADLINE_ATTRIBUTE, this.Activities[1] as CompositeActivity);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void SequenceCompleted(object sender, QueueEventArgs e, DeadlineBehaviour behaviour, string identifier, string stopIdentifier, CompositeActivity sequence)
		{
			try
			{
				ActivityExecutionContext contextOfCurrentInstance = sender as ActivityExecutionContext;

				WorkflowQueue queue = GetQueue(contextOfCurrentInstance, e.QueueName);
				if (queue == null)
				{
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					contextOfCurrentInstance.CloseActivity();
					return;
				}

				// Consumes the completion item and removes that branch's queue, then tears down
				// the timer, so a finished deadline cannot start escalation later.
				queue.Dequeue();
				RemoveQueue(contextOfCurrentInstance, e.QueueName);

				Unsubscribe(contextOfCurrentInstance, this);

				bool terminate = false;
				CMS.Business.Workflow.WorkflowInstanceData data = CMS.Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (data != null && data.Attributes.ContainsKey(identifier))
				{
					Guid subProcessId = new Guid(data.Attributes[identifier]);
					CMS.Business.Workflow.WorkflowInstanceData subData = CMS.Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(subProcessId);
					// A finished branch that recorded the StopActivityV2 terminate attribute
					// forces FirstReachedStopsOther. It also requests termination of this workflow
					// after the other branch is handled.
					if (subData != null && subData.Attributes.ContainsKey(CMS.Ui.Workflow.Activities.StopActivityV2.TERMINATE_ATTRIBUTE))
					{
						behaviour = DeadlineBehaviour.FirstReachedStopsOther;
						terminate = true;
					}
				}

				// Key Dates
				if (KeyDate)
				{
					// Marks the key date as handled when either branch completes, using the same
					// "Key Dates" check as IntervalDefined.
					IDataDrivenModel keyDate = DDMdlCache.Instance.GetModel(data.SourceObject.ModelId);
					object attribute = EntityUtil.GetAttribute("Key Dates", keyDate, false);
					if (attribute != null)
					{
						IDataDrivenInfo lockedObject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(data.SourceObject, null, true);
						SetKeyDateHandled(Title, Users[0], lockedObject);
					}
				}

				// Applies the stop rule and may close this activity before any termination below
				// runs.
				SequenceCompleted(contextOfCurrentInstance, behaviour, stopIdentifier);
				// Termination needs the TerminateActivity added by Initialize at index 2. The
				// terminate flag is saved on this instance first, and faults from that child go to
				// OnChildFaulting.
				if (terminate == true && this.Activities.Count == 3 && this.Activities[2] is TerminateActivity)
				{
					WorkflowInstanceData instance = CMS.Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
					if (instance != null)
					{
						instance.Attributes[CMS.Ui.Workflow.Activities.StopActivityV2.TERMINATE_ATTRIBUTE] = "true";
						WorkflowInstanceDataManager.Instance.SaveInstance(instance);
					}

					this.Activities[2].Faulting += new EventHandler<ActivityExecutionStatusChangedEventArgs>(OnChildFaulting);
					contextOfCurrentInstance.ExecuteActivity(this.Activities[2]);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private ActivityExecutionStatus StartSequence(ActivityExecutionContext context, Activity sequenceActivity, string activityName, string identifier, EventHandler<QueueEventArgs> completeHandler)
		{
			// The clone gets the substituted title when it supports IActivityInfo, so the
			// sub-workflow shows a meaningful name.
			Activity clone = sequenceActivity.Clone();
			if (clone is IActivityInfo)
				(clone as IActivityInfo).Title = activityName;

			// The clone is written to and read back from a temp file to obtain an independent
			// copy. It is then wrapped in a new root with XClass cleared and written again as
			// markup that StartDynamic can load.
			string tempFileName = FileSystemLayer.GetTempFileName();
			try
			{
				XmlTextWriter writer = new XmlTextWriter(tempFileName, System.Text.Encoding.Default);
				System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer markupSerializer = new System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer();
				markupSerializer.Serialize(writer, clone);
				writer.Close();

				XmlReader reader = new XmlTextReader(tempFileName);
				Activity activity = markupSerializer.Deserialize(reader) as Activity;
				reader.Close();

				RootWorkflowActivity root = new RootWorkflowActivity();
				root.Name = activityName;
				root.SetValue(System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer.XClassProperty, null);
				root.Activities.Add(activity);

				writer = new XmlTextWriter(tempFileName, System.Text.Encoding.Default);
				markupSerializer.Serialize(writer, root);
				writer.Close();

				CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");

				WorkflowInstanceData instance = CMS.Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (instance == null)
				{
					return ActivityExecutionStatus.Closed;
				}

				// Starts the branch as a separate dynamic workflow sharing this instance's source
				// object, owner and users.
				WorkflowInstanceData sequenceInstance = CMS.Business.Workflow.WorkflowEngine.Instance.StartDynamic(instance.InstanceId, instance.SourceObject, instance.InstanceOwner, instance.Users, tempFileName);

				// The two-way link lets GetSequence find the branch by key and lets the branch
				// find its parent.
				instance.Attributes[identifier] = sequenceInstance.InstanceId.ToString();
				sequenceInstance.Attributes[PARENT_ATTRIBUTE] = instance.InstanceId.ToString();

				WorkflowQueue wfQueue = GetQueue(context, sequenceInstance.QueueName);
				// An item already in the branch's queue means the branch finished before the
				// handler could be attached. The item is consumed and Closed is returned instead
				// of waiting.
				if (wfQueue.Count > 0)
				{
					wfQueue.Dequeue();
					RemoveQueue(context, sequenceInstance.QueueName);
					return ActivityExecutionStatus.Closed;
				}

				wfQueue.QueueItemAvailable += completeHandler;

				return ActivityExecutionStatus.Executing;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return ActivityExecutionStatus.Closed;
			}
			finally
			{
				// The temp file is removed on every path, including failures and early returns.
				FileSystemLayer.TryDeleteIfExists(tempFileName);
			}
		}

		private WorkflowInstanceData GetSequence(string identifier)
		{
			WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if(instance == null)
			{
				return null;
			}

			// Returns null when the instance is missing or the key was never written, for example
			// when escalation has not started.
			Guid id = (instance.Attributes.ContainsKey(identifier) ? new Guid(instance.Attributes[identifier]) : Guid.Empty);
			if (id == Guid.Empty) return null;

			return WorkflowInstanceDataManager.Instance.GetInstance(id);
		}

		private void SequenceCompleted(ActivityExecutionContext context, DeadlineBehaviour stopBehaviour, string stopIdentifier)
		{
			// Stops the other branch when its stop behaviour matches, or when either side is
			// FirstReachedStopsOther. Example: with Behaviour set to
			// EscalationReachedStopsDeadline, a finished deadline does not stop a running
			// escalation.
			if (this.Behaviour == stopBehaviour || this.Behaviour == DeadlineBehaviour.FirstReachedStopsOther || stopBehaviour == DeadlineBehaviour.FirstReachedStopsOther)
			{
				WorkflowInstanceData stopProcess = GetSequence(stopIdentifier);
				if (stopProcess != null && stopProcess.State == WorkflowInstanceState.Running)
				{
					WorkflowEngine.Instance.Stop(stopProcess.InstanceId);
				}
			}

			// Closes only if the other branch never started or is Closed. Otherwise this activity
			// stays open until the other branch's completion handler runs.
			WorkflowInstanceData instance = GetSequence(stopIdentifier);
			if (instance == null || instance.State == WorkflowInstanceState.Closed)
			{
				context.CloseActivity();
			}
		}

		private void AddTimerSubscription(Guid subscriptionId, Guid workflowInstanceId, DateTime expiresAt)
		{
			// The timer collection is kept on the root activity of the workflow, so the walk
			// climbs parents until none is left.
			Activity topLevelActivity = this;
			while (topLevelActivity.Parent != null)
				topLevelActivity = topLevelActivity.Parent;

			TimerEventSubscriptionCollection timerSubscriptions = (TimerEventSubscriptionCollection)topLevelActivity.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty);
			// Stored in UTC because the timer compares against universal time, while dueTime may
			// be local.
			TimerEventSubscription timerSubscription = new TimerEventSubscription(subscriptionId, workflowInstanceId, expiresAt.ToUniversalTime());

			timerSubscriptions.Add(timerSubscription);
		}

		private void RemoveTimerSubscription(Guid subscriptionId)
		{
			Activity topLevelActivity = this;
			while (topLevelActivity.Parent != null)
				topLevelActivity = topLevelActivity.Parent;

			TimerEventSubscriptionCollection timerSubscriptions = (TimerEventSubscriptionCollection)topLevelActivity.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty);

			// Removes by id; this is the same SubscriptionID used in AddTimerSubscription.
			timerSubscriptions.Remove(subscriptionId);
		}

		/// <summary>
		/// Depth-first search for the first activity of exactly activityType, subclasses excluded.
		/// Returns a list starting with sequence and ending with the match, or null when there is
		/// none.
		/// </summary>
		private List<Activity> GetActivity(Type activityType, CompositeActivity sequence)
		{
			List<Activity> list = new List<Activity>();
			list.Add(sequence);
			foreach (Activity activity in sequence.Activities)
			{
				if (activity.GetType().Equals(activityType))
				{
					list.Add(activity);
					return list;
				}
				if (activity is CompositeActivity)
				{
					list.Add(activity);
					List<Activity> childList = GetActivity(activityType, activity as CompositeActivity);
					if (childList != null && childList.Count > 0)
					{
						foreach (Activity childActivity in childList)
							list.Add(childActivity);

						return list;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Depth-first search by Name that returns this activity itself or the first descendant
		/// with that name, or null.
		/// </summary>
		private Activity GetActivity(Activity activity, string name)
		{
			if (activity.Name == name)
			{
				return activity;
			}

			if (activity is CompositeActivity)
			{
				foreach (Activity child in (activity as CompositeActivity).Activities)
				{
					Activity childActivity = GetActivity(child, name);
					if (childActivity != null)
						return childActivity;
				}
			}

			return null;
		}
		#endregion ACompositeActivityV2

		/// <summary>
		/// "Ask" with zero makes new instances request the due date from users unless When is
		/// changed in the designer.
		/// </summary>
		private void InitializeComponent()
		{
			this.Title = base.toolboxName = "Branch Deadline"; // %TRANSLATE%
			this.When = new DiaryDueTime(0, "Ask");
			this.KeyDate = false;
		}
		#endregion Methods
	}
}
