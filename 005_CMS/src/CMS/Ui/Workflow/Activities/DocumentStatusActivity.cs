/*
 * Sets a document's status to a configured value on behalf of the resolved user, checking the
 * document out first when that user does not own it. It also holds the validator and the designer
 * theme. Execute defers to RequestUserResolve until a user is known. ContinueAfterUserResolve then
 * loads the workflow instance and the document from the master session. When the document's Owner
 * differs from the user, a CheckoutActivity runs in a child execution context and this activity
 * stays Executing. Its Closed event calls ContinueDocumentCheckout, which completes the child
 * context, reads everything again and updates only if ownership now matches.
 * DoDocumentStatusUpdate writes the status and records tracking entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using System.Xml.Serialization;

using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Workflow.Activities;
using CMS.Business.User;
using CMS.Config;
using CMS.Data.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// A workflow used to update the status of a Document
    /// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
    [Designer(typeof(UpdateActivityDesigner), typeof(IDesigner))]
    [ActivityValidator(typeof(UpdateActivityValidator))]
    [Description("This Activity will change the status of a document to a particular value. Note, that in order for this Activity to run correctly the User must have the document checked out.")]
    public class DocumentStatusActivity : AActivity
    {
        #region DependencyProperty Definitions

        /// <summary>
        /// Registered without default metadata, so Status reads as null until it is set; execution
        /// and the validator both treat null or a StatusId of -1 as no status chosen.
        /// </summary>
        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(DocumentStatusActivity));

        #endregion

        #region Public properties

        /// <summary>
        /// This is the status to be associated with the Document.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.DocumentStatusTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the Document.")]
        public DocumentStatusAttribute Status
        {
            // Casting null succeeds, so an unset property returns null instead of throwing;
            // callers must check before reading StatusId or StatusName.
            get { return (DocumentStatusAttribute)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get { return "Documents"; }
        }

        #endregion

        #region AbstractActivity methods

        /// <summary>
        /// Here we ensure that the activity is valid for the sourceObject
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <returns></returns>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // Only document descriptors are accepted, and no explanation is added to messages when
            // a source object is rejected.
            return sourceObject is DocumentInfoDescriptor;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentStatusActivity()
		{
			// InitializeComponent sets both Title and toolboxName to "Document Status".
			InitializeComponent();
		}

        #endregion

        #region AbstractActivity methods

        /// <summary>
        /// The Activity is enabled if the configuration
        /// setting "cms.workflow.documentstatus.activity" is defined and equal to 'true'
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                bool result = true;
                // The initial true is overwritten at once; the configuration flag decides, with
                // true passed as its fallback.
                result = CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentstatus.activity", true);

                return result;
            }
        }
       
        /// <summary>
        /// Execute method override
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            // If no user is known yet, the status returned by RequestUserResolve is passed back;
            // otherwise the work continues immediately.
            return (userInfo == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context));
        }


        /// <summary>
        /// Execute after the required user has been resolved.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // The user is read again because this method can also be reached after a deferred user
            // resolution; Canceling, unlike Closed, reports the failure to the runtime.
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // With no status chosen, the activity ends quietly with no change and no tracking
            // entry, matching the rule in UpdateActivityValidator.
            if (this.Status == null ||
                this.Status.StatusId == -1)
            {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // The document is fetched fresh by the source object's ID, so Owner reflects the
            // current checkout state rather than data captured when the workflow started.
            IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(workflowInstance.SourceObject.ID);
            if (document == null)
            {
                TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("No such document found as '{0}'.", workflowInstance.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

                // Ensure that the User has the document checked out
                // Verify checkout register is still valid
            if (document.Owner != userInfo.ID)
            {
                // The ownership mismatch is tracked first; the status change is then postponed
                // until the checkout activity finishes.
                TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("The user '{0}' currently does not have '{1}' checked out, requesting Document Checkout.", userInfo.FriendlyName, workflowInstance.SourceObject.Name)));
                // The User didn't check the document out, so lets try and check it out now
                // Create the Checkout activity.
                CheckoutActivity checkoutActivity = new CheckoutActivity();

                // Create a context for it.
                ActivityExecutionContext checkoutContext = context.ExecutionContextManager.CreateExecutionContext(checkoutActivity);

                // The handler is attached before ExecuteActivity, so the completion callback
                // cannot be missed; ContinueDocumentCheckout expects the sender to be this
                // activity's execution context.
                checkoutContext.Activity.Closed += new EventHandler<ActivityExecutionStatusChangedEventArgs>(ContinueDocumentCheckout);

                //Finally, tell the run-time to execute our checkout activity.
                checkoutContext.ExecuteActivity(checkoutContext.Activity);

                // Executing keeps the activity open; from this point only ContinueDocumentCheckout
                // closes it, through CloseActivity on every path.
                return ActivityExecutionStatus.Executing;
            }

            // The user already owns the document, so the update happens synchronously and the
            // activity closes straight away.
            DoDocumentStatusUpdate(document, userInfo);

            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Runs when the spawned CheckoutActivity closes, whether or not the checkout succeeded.
        /// </summary>
        private void ContinueDocumentCheckout(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            if (context == null)
            {
                // A sender of the wrong type means the event was wired some other way, and this
                // throws rather than guessing at a context to close.
                throw new ArgumentException("OnDocumentCheckedOut parameter 'sender' is not ActivityExecutionContext.");
            }

            DocumentStatusActivity activity = context.Activity as DocumentStatusActivity;
            if (activity == null)
            {
                throw new ArgumentException("OnDocumentCheckedOut parameter 'sender' does not contain a 'DocumentStatus' activity.");
            }

            // Removing a fresh delegate instance works because delegates compare by target and
            // method, so the handler cannot fire twice.
            e.Activity.Closed -= new EventHandler<ActivityExecutionStatusChangedEventArgs>(ContinueDocumentCheckout);
            // The child context is looked up through the closed checkout activity and completed
            // before this activity closes.
            context.ExecutionContextManager.CompleteExecutionContext(context.ExecutionContextManager.GetExecutionContext(e.Activity));


            // The user, the instance and the document may all have changed while the checkout ran,
            // so each is read again instead of reusing earlier values.
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                CMSLogger.Logger.Error(string.Format("Registration information for '{0}' is no longer present.", WorkflowInstanceId));
                context.CloseActivity();
                return;
            }


            IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(workflowInstance.SourceObject.ID);
            if (document == null)
            {
                TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("No such document found as '{0}'.", workflowInstance.SourceObject.Name)));
                context.CloseActivity();
                return;
            }

            // Ensure that the User has the document checked out
            // Verify checkout register is still valid
            if (document.Owner == userInfo.ID)
            {
                // Owner equal to the user means the checkout succeeded, so the status can now be
                // written.
                DoDocumentStatusUpdate(document, userInfo);
            }
            else // Couldn't 'check out the document, or there is another reason why we can't proceed.
            {
                // On a failed checkout nothing is changed; a tracking entry explains why, and the
                // activity still closes normally.
                TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("The user '{0}' must have '{1}' checked out before the status can be updated.", userInfo.FriendlyName, workflowInstance.SourceObject.Name)));
            }

            context.CloseActivity();
        }

        private void DoDocumentStatusUpdate(IDocumentInfo documentInfo, IUserInfo userInfo)
        {
            // Status is already known to be non-null here, because ContinueAfterUserResolve closed
            // earlier when it was null. If the instance has gone, this returns without any
            // tracking entry.
            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                return;
            }

            TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("Updating status for '{0}' to '{1}' for '{2}'.", workflowInstance.SourceObject.Name, Status.StatusName, userInfo.FriendlyName)));

            // Only the in-memory document changes here; nothing is stored until Update succeeds.
            documentInfo.Status = this.Status.StatusId;

            // Update takes the document by ref, so documentInfo may be replaced by the session. A
            // false result is tracked rather than thrown, and callers close the activity either
            // way.
            if (!DocumentMgmtSessionSingleton.MasterSession.Update(ref documentInfo))
            {
                TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("It was not possible to update the status of '{0}' to '{1} at this time.", workflowInstance.SourceObject.Name, Status.StatusName)));
                return;
            }

            TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("'{0}' status set to '{1}'.", workflowInstance.SourceObject.Name, Status.StatusName)));
        }

        #endregion

        /// <summary>
        /// The master session.
        /// </summary>
        private IDocumentMgmtSession ArchiveSession
        {
            // Returns the same master session that the methods above reach directly through
            // DocumentMgmtSessionSingleton.
            get { return DocumentMgmtSessionSingleton.MasterSession; }
        }

		/// <summary>
		/// Initialise the component and any other parameters to initial values.
		/// </summary>
		private void InitializeComponent()
		{
            Title = toolboxName = "Document Status";
		}
    }

    /// <summary>
    /// Some basic validation to ensure that Workflow Activities will behave well.
    /// </summary>
    public class UpdateActivityValidator : ActivityValidator
    {
        /// <summary>
        /// Validation methods
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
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

            DocumentStatusActivity activity = obj as DocumentStatusActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the DocumentStatusActivity", "obj");
            }

            // Base validation runs first; this validator only appends its own error to that
            // collection.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // The status check applies only once the activity sits inside a parent, so an activity
            // that is not yet placed in a workflow is not flagged.
            if (activity.Parent != null)
            {
                if (activity.Status == null ||
                    activity.Status.StatusId == -1)
                {
                    // The error uses number 0 and is prefixed with the activity's Title so that it
                    // can be found in the designer.
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Document Status Activity must be associated with a Document Status.", activity.Title), 0));
                }
            }

            return validationErrors;
        }
    }

    /// <summary>
    /// UpdateActivity designer
    /// </summary>
    [ActivityDesignerTheme(typeof(UpdateActivityTheme))]
    public class UpdateActivityDesigner : AActivityDesigner
    {
    }

    /// <summary>
    /// UpdateActivity theme
    /// </summary>
    public class UpdateActivityTheme : ActivityDesignerTheme
    {
        /// <summary>
        /// Default colour theme
        /// </summary>
        public UpdateActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // The designer draws a diagonal gradient from WhiteSmoke to the grey given in HTML
            // hex, with a gray border.
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.Color.WhiteSmoke;
            this.BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
            this.BorderColor = System.Drawing.Color.Gray;
        }
    }
}
