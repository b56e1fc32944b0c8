/*
 * Runs as the only child of each sub-workflow that GetFeedbackActivity builds, one per feedback
 * user. Execute issues a feedback request to the sub-workflow's user and hands the reply to
 * UserFeedbackConfirmed. That handler finds the parent instance through ParentInstanceId, reads
 * the feedback id the parent stored under GetFeedbackActivity.FEEDBACKID, and saves the comment, a
 * UTC timestamp and the user against it before closing.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;
using CMS.Business.Workflow.Activities;
using CMS.Data.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Used internal by the GetFeedbackActivity.
	/// </summary>
	[ToolboxItem(false)]
	[Designer(typeof(GetFeedbackDesigner))]
	[ActivityValidator(typeof(_GetFeedbackActivityValidator))]
	class _GetFeedbackActivity : AActivity
	{
		/// <summary>
		/// Initialises an instance of this type
		/// </summary>
		public _GetFeedbackActivity()
			: base()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Initialises this instance.
		/// </summary>
		public void InitializeComponent()
		{
			this.Title = this.toolboxName = "Get Feedback";
		}

		/// <summary>
		/// Executes the request to obtain the user feedback.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
		{
			// With no user or instance the activity closes without asking, so nothing is saved and
			// the parent keeps listing this user's entry as incomplete.
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				return ActivityExecutionStatus.Closed;
			}

			WorkflowInstanceData currentInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
			if (currentInstanceData == null)
			{
				return ActivityExecutionStatus.Closed;
			}

			// Title already holds the parent's substituted FeedbackTitle, and substitution runs
			// again against this instance's source object.
			string title = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(currentInstanceData.SourceObject, this.Title);

			IActivityRequestInfo request = new GetFeedbackFromUserActivityRequestInfo(UidGenerater.Instance.Next, title, this.WorkflowInstanceId, currentInstanceData.SourceObject, user);
			if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
			{
				return ActivityExecutionStatus.Closed;
			}
			// The user's answer arrives later in UserFeedbackConfirmed, which reads it from the
			// request's Result.
			return ConfirmRequest(context, request, UserFeedbackConfirmed);
		}

		/// <summary>
		/// The user provided their feedback. We can now store the feedback and close the activity.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UserFeedbackConfirmed(object sender, QueueEventArgs e)
		{
			ActivityExecutionContext context = sender as ActivityExecutionContext;
			WorkflowQueue queue = this.GetQueue(context, e.QueueName);
			if (queue == null)
			{
				CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
				context.CloseActivity();
				return;
			}

			IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
			if (request == null)
			{
				context.CloseActivity();
				return;
			}

			WorkflowInstanceData currentInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
			if (currentInstanceData == null)
			{
				context.CloseActivity();
				return;
			}

			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				context.CloseActivity();
				return;
			}

			// Entries are keyed by the parent's instance id and feedback id, so the save must use
			// the parent's data, not this sub-workflow's.
			WorkflowInstanceData parentInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(currentInstanceData.ParentInstanceId);
			if (parentInstanceData == null)
			{
				context.CloseActivity();
				return;
			}

			Guid feedbackId = new Guid(parentInstanceData.Attributes[GetFeedbackActivity.FEEDBACKID].ToString());
			if (feedbackId == Guid.Empty)
			{
				context.CloseActivity();
				return;
			}

			// GetFeedbackCompleted counts an entry as received when it has a comment or a
			// timestamp other than the minimum value. If Result is not a string the comment is
			// null, but the timestamp still marks this user's feedback as received.
			GetFeedbackPersistence.Instance.Save(parentInstanceData.InstanceId, feedbackId, request.Result as string, DateTimeUtil.CurrentUtcTime, user);
			context.CloseActivity();
		}
	}
}
