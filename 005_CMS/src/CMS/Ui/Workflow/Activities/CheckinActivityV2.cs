/*
 * Checks in documents on behalf of exactly one resolved user and ends in one of two ways. When a
 * Collection is named or the workflow's source object is itself a document descriptor, it issues a
 * check-in request for the known documents at once. Otherwise it first issues a document-select
 * request and registers CheckinDocumentsProvided as its handler. That handler reads the selection
 * from the queue, wraps each document in a descriptor and then issues the check-in request. Every
 * failure path logs or closes the activity, and the validator rejects Broadcast and rejects User
 * Name combined with User Attribute.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;

#endregion

namespace CMS.Ui.Workflow.Activities {
	/// <summary>
	/// This Activity wraps the Check-in of a Checked out Document.
	/// </summary>
	[ToolboxItem(typeof (System.Workflow.ComponentModel.Design.ActivityToolboxItem))]
	[ActivityValidator(typeof (CheckinActivityValidatorV2))]
	[Designer(typeof (CheckinActivityDesigner))]
	public class CheckinActivityV2 : ADocumentActivityV2 {
		/// <summary>
		/// Appends CheckinActivity to the base lineage, so this type also reports the earlier
		/// check-in activity type.
		/// </summary>
		[Browsable(false)]
		public override List<Type> Ancestry {
			get {
				var t = base.Ancestry;
				t.Add(typeof (CheckinActivity));
				return t;
			}
		}

		public CheckinActivityV2() {
			// This call is required by the Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Hidden from the property grid; InitializeComponent sets it false and the validator
		/// reports an error if it is true.
		/// </summary>
		[Browsable(false)]
		public override bool Broadcast {
			get { return base.Broadcast; }
			set { base.Broadcast = value; }
		}

		/// <summary>
		/// Read from configuration on every access and defaults to true when the key is absent.
		/// </summary>
		public override bool IsEnabled {
			get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.checkin.activity", true); }
		}

		/// <summary>
		/// Any exception from the real work is logged and turned into Closed, so it does not
		/// propagate into the workflow runtime.
		/// </summary>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context) {
			try {
				return ContinueAfterUserResolveSafe(context);
			}
			catch (Exception e) {
				CMSLogger.Logger.Error(e);
				return ActivityExecutionStatus.Closed;
			}
		}

		private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context) {
			var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null) {
				return ActivityExecutionStatus.Closed;
			}
			var users = Users;
			// Check-in accepts exactly one user: an empty list, or a list of two or more, closes
			// the activity without issuing any request.
			if ((users == null) || (users.Count != 1)) {
				return ActivityExecutionStatus.Closed;
			}
			var user = users[0];
			// Title and Description are substituted together against the source object, so index 0
			// must stay the title and index 1 the description.
			var args = new List<string> {Title, Description};
			args = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, args, null, null);
			var title = args[0];
			var descrip = args[1];
			// Documents are already known here; the else branch makes the user pick them first.
			if (!string.IsNullOrEmpty(Collection) || (instance.SourceObject is IDocumentInfoDescriptor)) {
				var documentDescriptors = DocumentDescriptors;
				if (documentDescriptors.Count == 0) {
					return ActivityExecutionStatus.Closed;
				}
				IActivityRequestInfo request =
					new CheckinActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, user, documentDescriptors);
				// A false result from IssueRequest closes the activity rather than waiting for a
				// response.
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, descrip)) {
					return ActivityExecutionStatus.Closed;
				}
				return ConfirmRequest(context, request);
			}
			else {
				IActivityRequestInfo request =
					new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, NO_BROADCAST, NO_BROADCAST_ID, user);
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, descrip)) {
					return ActivityExecutionStatus.Closed;
				}
				// CheckinDocumentsProvided is passed as the handler, and it continues the check-in
				// once the selection arrives.
				return ConfirmRequest(context, request, CheckinDocumentsProvided);
			}
		}

		/// <summary>
		/// The sender is expected to be the ActivityExecutionContext, and every rejected step below
		/// closes the activity instead of leaving it waiting.
		/// </summary>
		private void CheckinDocumentsProvided(object sender, QueueEventArgs e) {
			try {
				var context = sender as ActivityExecutionContext;
				var queue = GetQueue(context, e.QueueName);
				if (queue == null) {
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					context.CloseActivity();
					return;
				}
				var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				//Instance has been aborted.
				if (instance == null) {
					context.CloseActivity();
					return;
				}
				// The user is fetched from the data manager for this activity, not from the Users
				// list checked earlier.
				var user = WorkflowInstanceDataManager.Instance.GetUser(this);
				if (user == null) {
					context.CloseActivity();
					return;
				}
				var request = queue.Dequeue() as IActivityRequestInfo;
				if (request == null) {
					context.CloseActivity();
					return;
				}
				// Only a non-empty List<IDocumentInfo> result continues; any other result type or
				// an empty selection closes the activity.
				var result = request.Result as List<IDocumentInfo>;
				if ((result == null) || (result.Count == 0)) {
					context.CloseActivity();
					return;
				}
				var descriptors = new List<IDocumentInfoDescriptor>();
				foreach (IDocumentInfo document in result) {
					descriptors.Add(new DocumentInfoDescriptor(document));
				}
				if (descriptors.Count == 0) {
					context.CloseActivity();
					return;
				}
				// Substitution is repeated here because this handler runs in a later callback,
				// after the first request has completed.
				var args = new List<string> {Title, Description};
				args = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, args, null, null);
				var title = args[0];
				var descrip = args[1];
				// The select request variable is reused for the follow-up check-in request, which
				// gets a fresh uid.
				request = new CheckinActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, user, descriptors);
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, descrip)) {
					context.CloseActivity();
					return;
				}
				// The status from ConfirmRequest is discarded because a queue handler returns
				// nothing.
				ConfirmRequest(context, request);
			}
			catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				var failedContext = sender as ActivityExecutionContext;
				if (failedContext != null) failedContext.CloseActivity();
			}
		}

		/// <summary>
		/// Designer defaults: both Title and toolboxName get the same display text, and Broadcast
		/// and TeamMember start off.
		/// </summary>
		private void InitializeComponent() {
			Title = toolboxName = "Check in Document";
			Broadcast = TeamMember = false;
		}
	}

	public class CheckinActivityValidatorV2 : ActivityValidator {
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			var activity = obj as CheckinActivityV2;
			if (activity == null) {
				throw new ArgumentException("This validator can only be used by the CheckinActivity", "obj");
			}
			// The extra checks below run only when the activity has a Parent.
			var errors = base.Validate(manager, obj);
			if (activity.Parent != null) {
				// The missing-user check applies only when the strict-user configuration flag is
				// on; it defaults to off.
				if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false)) {
					if (string.IsNullOrEmpty(activity.User)) {
						errors.Add(new ValidationError(String.Format("{0} - A Check in Activity must be associated with a user to perform the Check in.", activity.Title), 0));
					}
				}
				if (activity.Broadcast) {
					errors.Add(new ValidationError(String.Format("{0} - Broadcast is not supported by this Activity.", activity.Title), 0));
				}
				// User Name and a non-empty User Attribute are mutually exclusive ways of choosing
				// the user.
				if (!string.IsNullOrEmpty(activity.UserName) && (activity.UserAttribute != null) && !string.IsNullOrEmpty(activity.UserAttribute.Attribute)) {
					errors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
				}
			}
			return errors;
		}
	}
}
