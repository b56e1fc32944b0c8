/*
 * Sends the resolved user a request to print documents, built either from a known list or from the
 * user's own selection. When Collection is named, the document IDs come from
 * NewDocumentCollectionPersistence.Find for this instance, which is where the import activity's
 * handler saves them. When the source object is a descriptor, its own ID is used. In either case
 * each ID is looked up in the master document session and sent in one print request. Otherwise a
 * selection request carries Mandatory, and PrintDocumentsProvided turns the chosen documents into
 * the print request.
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

using Aspose.Words;
using Aspose.Words.Saving;

namespace CMS.Ui.Workflow.Activities {
	[ToolboxItem(typeof(ActivityToolboxItem))]
	[ActivityValidator(typeof(DocumentPrintActivityValidator))]
	[Designer(typeof(DocumentPrintActivityDesigner))]
	public class DocumentPrintActivity: ADocumentActivity {
		[Browsable(false)]
		public override string Category {
			get {
				return "Documents";
			}
		}

		/// <summary>
		/// <para>A <see cref="DependencyProperty"/> that represents the "Mandatory" property of the <see cref="DocumentPrintActivity"/>.</para> 
		/// </summary>
		public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(DocumentPrintActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		/// <summary>
		/// Only the selection request receives this flag; the direct print path does not use it.
		/// InitializeComponent sets it to true.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Description("This indicates whether or not it is mandatory for the User to print at least one document.")]
		[DefaultValue("")]
		public bool Mandatory {
			get {
				object t = GetValue(DocumentPrintActivity.MandatoryProperty);
				return t == null ? false : Convert.ToBoolean(t); }
			set { SetValue(DocumentPrintActivity.MandatoryProperty, value); }
		}

		public DocumentPrintActivity() {
			InitializeComponent();
		}

		/// <summary>
		/// Read from the "cms.workflow.documentprint.activity" setting on each access, with true
		/// passed as the default.
		/// </summary>
		public override bool IsEnabled {
			get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentprint.activity", true); }
		}

		/// <summary>
		/// Starts user resolution when no user is known yet; otherwise it continues directly.
		/// </summary>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext context) {
			IUserInfo user= WorkflowInstanceDataManager.Instance.GetUser(this);
			return user == null ? RequestUserResolve(context) 
                : ContinueAfterUserResolve(context);
		}

		/// <summary>
		/// Same checks as the import step: a user still missing after resolution cancels the
		/// activity, and missing instance data closes it.
		/// </summary>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context) {
			// Get the User.
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null) {
				CMSLogger.Logger.Error("The user is still not available");
				return ActivityExecutionStatus.Canceling;
			}

			// Get the Instance.
			WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null)
				return ActivityExecutionStatus.Closed;

			TrackData(new UserActionTrackData(instance.InstanceOwner, Title,
			    String.Format("Requesting print for '{0}' by '{1}'.", instance.SourceObject.Name, user.FriendlyName)));

			string title;

			// Decide whether or not we already have the collection populated
			if (!String.IsNullOrEmpty(Collection) || instance.SourceObject is IDocumentInfoDescriptor) {
				List<IDocumentInfoDescriptor> documents = new List<IDocumentInfoDescriptor>();
			
				// Find all the documents to open
				List<int> docIds;
				// Example: with no collection and a source object of ID 7, docIds is [7]; with
				// Collection "Contracts", docIds holds whatever the import step saved, say [12,
				// 15].
				if (String.IsNullOrEmpty(Collection))
				{
					docIds = new List<int>();
					docIds.Add(instance.SourceObject.ID);

				}
				else
				{
					docIds = NewDocumentCollectionPersistence.Instance.Find(instance.InstanceId, Collection);
				}
				// Each ID is looked up in the master session; a missing document is tracked and
				// skipped, so one deleted document does not stop the rest from printing.
				foreach (int docId in docIds) {
					IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId);
					if (document == null) {
						TrackData(new UserActionTrackData(instance.InstanceOwner, Title,
						    String.Format("    The document '{0}' no longer exists.", instance.SourceObject.Name)));
						continue;
					}
					documents.Add(new DocumentInfoDescriptor(document));
				}

				// The tracking note is written only when a collection was named; an empty list
				// closes the step in both cases.
				if (!String.IsNullOrEmpty(Collection) && documents.Count == 0) {
					TrackData(new UserActionTrackData(instance.InstanceOwner, Title, String.Format("There were no documents to Print within the Collection '{0}' at this time.", Collection)));
                }


				if (documents.Count == 0)
					return ActivityExecutionStatus.Closed;

				title = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title);
				// One print request covers every document found, for the single resolved user.
				IActivityRequestInfo request = new DocumentPrintActivityRequestInfo(UidGenerater.Instance.Next, Title, WorkflowInstanceId, instance.SourceObject, user, documents);
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request)) {
					return ActivityExecutionStatus.Closed;
				}

				// No handler is attached, and the confirmation's status becomes this method's
				// result.
				return ConfirmRequest(context, request);
			}
			
			// Allow the user to select the documents to Print
			title = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title);
			
			// With nothing preset, the user picks the documents; Mandatory goes with this request,
			// and the answer goes to PrintDocumentsProvided.
			IActivityRequestInfo request1 = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, user, Mandatory);
			if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request1)) {
				return ActivityExecutionStatus.Closed;
			}

			return ConfirmRequest(context, request1, PrintDocumentsProvided);
		}

        /// <summary>
        /// Mirrors the open activity's handler, but takes the user from GetUser rather than
        /// AssignedUser; a missing queue, instance, user or request, or an empty result, closes the
        /// activity.
        /// </summary>
        private void PrintDocumentsProvided(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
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
            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            List<IDocumentInfo> documentInfos = request.Result as List<IDocumentInfo>;
            if (documentInfos == null || documentInfos.Count == 0)
            {
                context.CloseActivity();
                return;
            }

            // Each selected IDocumentInfo is wrapped in a DocumentInfoDescriptor, the form the
            // print request expects.
            List<IDocumentInfoDescriptor> documents = new List<IDocumentInfoDescriptor>();
            foreach (IDocumentInfo documentInfo in documentInfos)
            {
                documents.Add(new DocumentInfoDescriptor(documentInfo));
            }

            if (documents.Count == 0)
            {
                context.CloseActivity();
                return;
            }


            string title = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title);

                // A second request asks the same user to print the selected documents; it is
                // confirmed without a handler.
                request = new DocumentPrintActivityRequestInfo(UidGenerater.Instance.Next, Title, WorkflowInstanceId, instance.SourceObject, user, documents);
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    context.CloseActivity();
                    return;
                }
                ConfirmRequest(context, request);
       }

		private void InitializeComponent() {
			Title = toolboxName = "Print Document";
			this.Mandatory = true;
		}
	}

	/// <summary>
	/// Only checks its arguments and the activity type before returning the base validation result.
	/// </summary>
	public class DocumentPrintActivityValidator : ActivityValidator {
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}

			DocumentPrintActivity activity = obj as DocumentPrintActivity;
			if (activity == null) {
				throw new ArgumentException("This validator can only be used by the DocumentPrintActivity", "obj");
			}

			ValidationErrorCollection result = base.Validate(manager, obj);

			
            return result;
		}
	}

	[ActivityDesignerThemeAttribute(typeof(DocumentPrintActivityTheme))]
	public class DocumentPrintActivityDesigner: AActivityDesigner {
	}

	public class DocumentPrintActivityTheme: ActivityDesignerTheme {
		public DocumentPrintActivityTheme(WorkflowTheme theme)
			: base(theme) {
			this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
			this.BackColorStart = Color.WhiteSmoke;
			this.BackColorEnd = ColorTranslator.FromHtml("#1E90FF");
			this.BorderColor = Color.Gray;
		}
	}
}
