/*
 * Adds a workflow step that asks the resolved user to import documents and, when a collection name
 * is set, records each imported document's ID under that name for the running workflow instance.
 * Execute makes sure a user is known, and ContinueAfterUserResolve then issues a
 * DocumentImportActivityRequestInfo. DocumentsImportedConfirmed handles the answer and saves the
 * returned IDs through NewDocumentCollectionPersistence, keyed by instance ID and collection name.
 * The print activity's Find reads them back from there. The validator, designer and theme only add
 * design-time checks and looks.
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

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Reports;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Data.Doc;
using CMS.Data.Workflow.Activities;
using CMS.Ui;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities {
	[ToolboxItem(typeof(ActivityToolboxItem))]
	[ActivityValidator(typeof(DocumentImportActivityValidator))]
	[Designer(typeof(DocumentImportActivityDesigner))]
	public class DocumentImportActivity: AActivity {
		/// <summary>
		/// Backing store for Collection; its value is the key under which confirmed document IDs
		/// are saved, so a later step must use the same string to find them.
		/// </summary>
		public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(System.String), typeof(DocumentImportActivity));
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This can be used to define the collection into which the imported documents will be added.")]
		[DefaultValue("")]
		public string Collection {
			// A missing value reads as an empty string, and an empty collection means no
			// confirmation handler is attached and no IDs are saved.
			get {
				object t = GetValue(DocumentImportActivity.CollectionProperty);
				return t == null ? String.Empty : Convert.ToString(t); }
			set { SetValue(DocumentImportActivity.CollectionProperty, value); }
		}

		[Browsable(false)]
		override public string Category {
			get { return "Documents"; }
		}

		/// <summary>
		/// <para>A <see cref="DependencyProperty"/> that represents the "Clean" property of the <see cref="DocumentImportActivity"/>.</para> 
		/// </summary>
		public static readonly DependencyProperty CleanProperty = DependencyProperty.Register("Clean", typeof(bool), typeof(DocumentImportActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		/// <summary>
		/// Only read when the import request is built, where it is handed over unchanged; an unset
		/// value reads as false.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Description("This indicates whether or not the imported document should be deleted from it original location after it has been imported.")]
		[DefaultValue("")]
		public bool Clean {
			get {
				object t = GetValue(DocumentImportActivity.CleanProperty);
				return t == null ? false : Convert.ToBoolean(t); }
			set { SetValue(DocumentImportActivity.CleanProperty, value); }
		}

		/// <summary>
		/// <para>A <see cref="DependencyProperty"/> that represents the "Mandatory" property of the <see cref="DocumentImportActivity"/>.</para> 
		/// </summary>
		public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(DocumentImportActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		/// <summary>
		/// Also handed to the import request unchanged; InitializeComponent sets it to true, so a
		/// new activity starts out mandatory even though unset storage reads as false.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Description("This indicates whether or not it is mandatory for the User to import at least one document.")]
		[DefaultValue("")]
		public bool Mandatory {
			get {
				object t = GetValue(DocumentImportActivity.MandatoryProperty);
				return t == null ? false : Convert.ToBoolean(t); }
			set { SetValue(DocumentImportActivity.MandatoryProperty, value); }
		}

		public DocumentImportActivity() {
			InitializeComponent();
		}

		/// <summary>
		/// Read from the "cms.workflow.documentimport.activity" setting on each access, with true
		/// passed as the default.
		/// </summary>
		public override bool IsEnabled {
			get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentimport.activity", true); }
		}

		/// <summary>
		/// When the user is not yet known, the base class's user resolution is started and
		/// ContinueAfterUserResolve runs later; otherwise it runs at once.
		/// </summary>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext context) {
			IUserInfo user= WorkflowInstanceDataManager.Instance.GetUser(this);
			return user == null ? RequestUserResolve(context) 
                : ContinueAfterUserResolve(context);
		}

		/// <summary>
		/// A user still missing here is logged and the activity is cancelled rather than resolved
		/// again, since resolution has already been tried.
		/// </summary>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context) {
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null) {
				CMSLogger.Logger.Error("The user is still not available");
				return ActivityExecutionStatus.Canceling;
			}

			// Without instance data there is no source object to import for, so the step closes
			// without issuing a request.
			WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null)
				return ActivityExecutionStatus.Closed;

			TrackData(new UserActionTrackData(instance.InstanceOwner, Title,
			    String.Format("Requesting import for '{0}' by '{1}'.", instance.SourceObject.Name, user.FriendlyName)));

			IActivityRequestInfo request = new DocumentImportActivityRequestInfo(UidGenerater.Instance.Next, Title, WorkflowInstanceId, instance.SourceObject, user, Clean, Mandatory);
			// If the request cannot be issued, the activity closes instead of waiting on a queue
			// that nothing will fill.
			if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request)) {
				return ActivityExecutionStatus.Closed;
			}

			// Example: with Collection "Contracts" the handler below is attached and will persist
			// the imported IDs; with Collection empty the request is confirmed with no handler, so
			// nothing is recorded.
			return String.IsNullOrEmpty(this.Collection) ? ConfirmRequest(context, request) 
                : ConfirmRequest(context, request, DocumentsImportedConfirmed);
		}

		/// <summary>
		/// Runs when the import answer arrives on the request's queue; every exit path calls
		/// CloseActivity so the workflow can move on.
		/// </summary>
		private void DocumentsImportedConfirmed(object sender, QueueEventArgs e) {
			ActivityExecutionContext context = sender as ActivityExecutionContext;
			WorkflowQueue queue = GetQueue(context, e.QueueName);
			if (queue == null) {
				CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
				context.CloseActivity();
				return;
			}

			// Unsubscribing before dequeuing stops this handler from running again for the same
			// queue.
			queue.QueueItemAvailable -= DocumentsImportedConfirmed;

			IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
			RemoveQueue(context, e.QueueName);
			if (request == null) {
				context.CloseActivity();
				return;
			}

			TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Title,
			    String.Format("Request Confirmed.")));

			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null) {
				context.CloseActivity();
				return;
			}

			WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null) {
				context.CloseActivity();
				return;
			}

			// The result must be a List of IDocumentInfo; any other type, null or an empty list
			// saves nothing but still closes the activity.
			List<IDocumentInfo> documents = request.Result as List<IDocumentInfo>;
			if (documents != null && documents.Count > 0) {
				// Example: documents with IDs 12 and 15 and Collection "Contracts" produce two
				// saves, both keyed by this instance's ID and "Contracts".
				foreach (IDocumentInfo document in documents) {
					// now save the collection name in which to add this new document
					NewDocumentCollectionPersistence.Instance.Save(instance.InstanceId, this.Collection, document.ID);
				}
			}

			RemoveQueue(context, e.QueueName);

			context.CloseActivity();
		}

		private IDocumentMgmtSession ArchiveSession {
			get { return DocumentMgmtSessionSingleton.MasterSession; }
		}

		private void InitializeComponent() {
			Title = toolboxName = "Import Document";
			this.Mandatory = true;
		}
	}

	/// <summary>
	/// Adds no rules of its own beyond checking its arguments and the activity type, then returns
	/// the base validation result.
	/// </summary>
	public class DocumentImportActivityValidator : ActivityValidator {
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}

			DocumentImportActivity activity = obj as DocumentImportActivity;
			if (activity == null) {
				throw new ArgumentException("This validator can only be used by the DocumentImportActivity", "obj");
			}

			ValidationErrorCollection result = base.Validate(manager, obj);


            return result;
		}
	}

	[ActivityDesignerThemeAttribute(typeof(DocumentImportActivityTheme))]
	public class DocumentImportActivityDesigner: AActivityDesigner {
	}

	public class DocumentImportActivityTheme: ActivityDesignerTheme {
		public DocumentImportActivityTheme(WorkflowTheme theme)
			: base(theme) {
			this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
			this.BackColorStart = Color.WhiteSmoke;
			this.BackColorEnd = ColorTranslator.FromHtml("#F4A460");
			this.BorderColor = Color.Gray;
		}
	}
}
