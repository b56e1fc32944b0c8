/*
 * Checks out documents for every resolved user, with one request per user and the activity's
 * Broadcast setting applied. When a Collection is named or the source object is a document
 * descriptor, it issues checkout requests for the known documents directly. Otherwise it issues a
 * document-select request for each user and registers CheckoutDocumentsProvided to turn the
 * selection into a non-broadcast checkout request for the assigned user. Each loop stops at the
 * first request that fails to issue or that does not report Executing. The validator forbids
 * combining Broadcast with Automatic, User Attribute or User Name.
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
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;

#endregion

namespace CMS.Ui.Workflow.Activities {
	/// <summary>
	/// This Activity wraps the Checkout of a Document.
	/// </summary>
	[ToolboxItem(typeof (System.Workflow.ComponentModel.Design.ActivityToolboxItem))]
	[ActivityValidator(typeof (CheckoutActivityValidatorV2))]
	[Designer(typeof (CheckoutActivityDesigner))]
	public class CheckoutActivityV2 : ADocumentActivityV2 {
		/// <summary>
		/// Appends CheckoutActivity to the base lineage, so this type also reports the earlier
		/// checkout activity type.
		/// </summary>
		[Browsable(false)]
		public override List<Type> Ancestry {
			get {
				var t = base.Ancestry;
				t.Add(typeof (CheckoutActivity));
				return t;
			}
		}

		public CheckoutActivityV2() {
			// This call is required by the Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Read from configuration on every access and defaults to true when the key is absent.
		/// </summary>
		public override bool IsEnabled {
			get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.checkout.activity", true); }
		}

		/// <summary>
		/// Any exception is logged and turned into Closed, so the workflow runtime never sees it.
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
			var users = Users;
			// Unlike check-in, any positive number of users is accepted; only a null or empty list
			// closes the activity.
			if ((users == null) || (users.Count == 0)) {
				return ActivityExecutionStatus.Closed;
			}
			var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null) {
				return ActivityExecutionStatus.Closed;
			}
			// Index 0 of the substituted list is the title and index 1 is the description.
			var args = new List<string> {Title, Description};
			args = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, args, null, null);
			var title = args[0];
			var descrip = args[1];
			if (!string.IsNullOrEmpty(Collection) || (instance.SourceObject is IDocumentInfoDescriptor)) {
				var documentDescriptors = DocumentDescriptors;
				if (documentDescriptors.Count == 0) {
					return ActivityExecutionStatus.Closed;
				}
				// Each user gets a separate request with its own uid, carrying the Broadcast flag
				// and broadcastId. With three users, if the second ConfirmRequest returns Closed,
				// that status is returned at once, the third user gets no request, and the first
				// user's request is not withdrawn.
				foreach (IUserInfo user in users) {
					IActivityRequestInfo request =
						new CheckoutActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user, documentDescriptors);
					if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, descrip)) {
						return ActivityExecutionStatus.Closed;
					}
					var status = ConfirmRequest(context, request);
					if (status != ActivityExecutionStatus.Executing) {
						return status;
					}
				}
				// Reached only when every user's request was issued and confirmed as Executing.
				return ActivityExecutionStatus.Executing;
			}
			else {
				// The prefix is applied after substitution, so a title of "Checkout Document"
				// becomes "Select Checkout Documents for - Checkout Document".
				title = string.Format("Select Checkout Documents for - {0}", title);
				foreach (IUserInfo user in users) {
					IActivityRequestInfo request =
						new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user);
					if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, descrip)) {
						return ActivityExecutionStatus.Closed;
					}
					// Every user's select request shares CheckoutDocumentsProvided as its handler.
					var status = ConfirmRequest(context, request, CheckoutDocumentsProvided);
					if (status != ActivityExecutionStatus.Executing) {
						return status;
					}
				}
				return ActivityExecutionStatus.Executing;
			}
		}

		/// <summary>
		/// Runs when a document selection arrives; each rejected step closes the activity.
		/// </summary>
		private void CheckoutDocumentsProvided(object sender, QueueEventArgs e) {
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
				// Uses AssignedUser rather than the resolved Users list, and treats a user whose
				// ID equals UserInfo.EmptyUser's ID the same as no user.
				var user = AssignedUser;
				if ((user == null) || (user.ID == UserInfo.EmptyUser.ID)) {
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
				// The title is substituted again without the "Select Checkout Documents" prefix,
				// so the checkout request carries the plain title.
				var args = new List<string> {Title, Description};
				args = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, args, null, null);
				var title = args[0];
				var descrip = args[1];
				// The follow-up request is always non-broadcast, even when the select request was
				// broadcast, because it targets the one user who made the selection.
				request = new CheckoutActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, NO_BROADCAST, NO_BROADCAST_ID, user, descriptors);
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, descrip)) {
					context.CloseActivity();
					return;
				}
				// The status is discarded because queue handlers return void.
				ConfirmRequest(context, request);
			}
			catch (Exception ex) {
				CMSLogger.Logger.Error(ex);
				var context = sender as ActivityExecutionContext;
				if (context != null) {
					context.CloseActivity();
				}
			}
		}

		/// <summary>
		/// Only the titles are set here; Broadcast and TeamMember keep whatever the base class
		/// gives them.
		/// </summary>
		private void InitializeComponent() {
			Title = toolboxName = "Checkout Document";
		}
	}

	public class CheckoutActivityValidatorV2 : ActivityValidator {
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			var activity = obj as CheckoutActivityV2;
			if (activity == null) {
				throw new ArgumentException("This validator can only be used by the CheckoutActivity", "obj");
			}
			var errors = base.Validate(manager, obj);
			// The checks below run only when the activity has a Parent.
			if (activity.Parent != null) {
				if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false)) {
					if (string.IsNullOrEmpty(activity.User)) {
						errors.Add(new ValidationError(String.Format("{0} - A Checkout Activity must be associated with a user to perform the Checkout.", activity.Title), 0));
					}
				}
				// Each conflicting pair adds its own error, so a Broadcast activity that also sets
				// a User Name and a User Attribute gets three errors.
				if (activity.Broadcast && activity.Automatic) {
					errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
				}
				if (activity.Broadcast && (activity.UserAttribute != null) && !string.IsNullOrEmpty(activity.UserAttribute.Attribute)) {
					errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
				}
				if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName)) {
					errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
				}
				if (!string.IsNullOrEmpty(activity.UserName) && (activity.UserAttribute != null) && !string.IsNullOrEmpty(activity.UserAttribute.Attribute)) {
					errors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
				}
			}
			return errors;
		}
	}
}
