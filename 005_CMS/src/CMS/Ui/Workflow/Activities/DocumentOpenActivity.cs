/*
 * Opens documents for each assigned user, either directly from a known set of descriptors or after
 * first asking the user to pick documents. The base class calls ContinueAfterUserResolve once
 * users are resolved. It takes the direct path when Collection is set or the source object is
 * itself a descriptor. Otherwise it issues a selection request per user, and OpenDocumentsProvided
 * turns each answer into a single-user, non-broadcast open request. IsEnabled is fixed at false.
 * The validator checks user and broadcast settings only once the activity sits inside a parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Reports;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Ui;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities {
    [ToolboxItem(typeof(ActivityToolboxItem))]
	[ActivityValidator(typeof(DocumentOpenActivityValidator))]
	[Designer(typeof(DocumentOpenActivityDesigner))]
	public class DocumentOpenActivity : ADocumentActivityV2 {
		public DocumentOpenActivity() {
			InitializeComponent();
		}

        /// <summary>
        /// Returns false without consulting any configuration setting.
        /// </summary>
        public override bool IsEnabled {
            get { return false; }
        }

		/// <summary>
		/// With no resolved users there is nobody to send a request to, so the step closes at once.
		/// </summary>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context) {
			if (Users == null || Users.Count == 0) {
				return ActivityExecutionStatus.Closed;
			}

			// Get the Instance.
			WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null)
				return ActivityExecutionStatus.Closed;

			// The converted info is only used as a gate here; if the source object cannot be
			// converted, no request is issued.
			IInfo info = ConvertUtil.ToInfo(instance.SourceObject);
			if (info == null)
				return ActivityExecutionStatus.Closed;

			// Title and Description pass through text substitution against the source object
			// before they are sent to users.
			string title = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title);
		    string message = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Description);

			if (!String.IsNullOrEmpty(Collection) || instance.SourceObject is IDocumentInfoDescriptor) {
				// DocumentDescriptors comes from the base class; an empty list closes the step
				// without sending any request.
				List<IDocumentInfoDescriptor> documents = DocumentDescriptors;
				if (documents.Count == 0)
					return ActivityExecutionStatus.Closed;

				// One request per user; if issuing fails or a confirmation returns anything but
				// Executing, that status is returned at once and later users get nothing. Example:
				// with three users and the second confirmation returning Closed, only two requests
				// are issued.
				foreach (IUserInfo user in Users) {
					IActivityRequestInfo request = new OpenDocumentActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user, documents);
					if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, message)) {
						return ActivityExecutionStatus.Closed;
					}

                    ActivityExecutionStatus result = ConfirmRequest(context, request);
                    if (result != ActivityExecutionStatus.Executing)
                        return result;
				}
			}
			else {
				// They have to choose
				title = String.Format("Select Documents for - {0}", title);
				// Same per-user loop, except that each selection request gets
				// OpenDocumentsProvided as its confirmation handler.
				foreach (IUserInfo user in Users) {
					IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user);
					if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, message)) {
						return ActivityExecutionStatus.Closed;
					}

                    ActivityExecutionStatus result = ConfirmRequest(context, request, OpenDocumentsProvided);
                    if (result != ActivityExecutionStatus.Executing)
                        return result;
				}
			}

			return ActivityExecutionStatus.Executing;
		}

		/// <summary>
		/// Handles one user's selection; a missing queue, instance, assigned user or request, or an
		/// empty result, closes the activity.
		/// </summary>
		private void OpenDocumentsProvided(object sender, QueueEventArgs e) {
			ActivityExecutionContext context = sender as ActivityExecutionContext;
			WorkflowQueue queue = GetQueue(context, e.QueueName);
			if (queue == null) {
				CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
				context.CloseActivity();
				return;
			}

			WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null) {
				context.CloseActivity();
				return;
			}

			IUserInfo user = AssignedUser;
			// An AssignedUser whose ID equals UserInfo.EmptyUser's ID is treated the same as no
			// user.
			if (user == null || user.ID == UserInfo.EmptyUser.ID) {
				context.CloseActivity();
				return;
			}

			IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
			if (request == null) {
				context.CloseActivity();
				return;
			}

			List<IDocumentInfo> documentInfos = request.Result as List<IDocumentInfo>;
			if (documentInfos == null || documentInfos.Count == 0) {
				context.CloseActivity();
				return;
			}

			// Each chosen IDocumentInfo is wrapped in a DocumentInfoDescriptor, the form the open
			// request takes.
			List<IDocumentInfoDescriptor> documents = new List<IDocumentInfoDescriptor>();
			foreach (IDocumentInfo documentInfo in documentInfos) {
				documents.Add(new DocumentInfoDescriptor(documentInfo));
			}

			if (documents.Count == 0) {
				context.CloseActivity();
				return;
			}

			IInfo info = ConvertUtil.ToInfo(instance.SourceObject);
			if (info == null) {
				context.CloseActivity();
				return;
			}

			string title = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title);
			string message = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Description);

			// And send them the Open with the no broadcast option and no broadcastId
			request = new OpenDocumentActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, NO_BROADCAST, NO_BROADCAST_ID, user, documents);
			if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, message)) {
				context.CloseActivity();
				return;
			}

			// No handler is attached to this confirmation, so the handler's work ends once the
			// open request is issued.
			ConfirmRequest(context, request);
		}

		private void InitializeComponent() {
			this.Title = toolboxName = "Open Document";
		}
	}

	public class DocumentOpenActivityValidator: ActivityValidator {
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}

			DocumentOpenActivity activity = obj as DocumentOpenActivity;
			if (activity == null) {
				throw new ArgumentException("This validator can only be used by the DocumentOpenActivity", "obj");
			}

			ValidationErrorCollection result = base.Validate(manager, obj);
            
            // These rules apply only when the activity has a parent, so a standalone activity gets
            // only the base checks.
            if (activity.Parent != null) {
                // A user is required only when the "cms.workflow.strict.user" setting is true,
                // with false passed as the default.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false)) {
                    if (String.IsNullOrEmpty(activity.User))
                        result.Add(new ValidationError(String.Format("{0} - A Document Open Activity must be associated with a user to perform the Open.", activity.Title), 0));
                }

                // Broadcast conflicts with Automatic, with a non-empty UserAttribute.Attribute and
                // with UserName; each conflict adds its own error, so several can be reported
                // together.
                if (activity.Broadcast && activity.Automatic)
                    result.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));

                if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
                    result.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with UserAttribute.", activity.Title), 0));

                if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
                    result.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with UserName.", activity.Title), 0));
            }

			return result;
		}
	}

	[ActivityDesignerThemeAttribute(typeof(DocumentOpenActivityTheme))]
	public class DocumentOpenActivityDesigner: AActivityDesigner {
	}

	public class DocumentOpenActivityTheme: ActivityDesignerTheme {
		public DocumentOpenActivityTheme(WorkflowTheme theme)
			: base(theme) {
			this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
			this.BackColorStart = Color.WhiteSmoke;
			this.BackColorEnd = ColorTranslator.FromHtml("#33EE33");
			this.BorderColor = Color.Gray;
		}
	}
}
