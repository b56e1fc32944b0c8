using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Collections.Generic;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Util;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;
using CMS.Business.Doc.Impl;
using CMS.Business.Workflow;
using CMS.Business.Doc;
using CMS.Data.Workflow.Activities;
using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Business.Workflow.Activities;
using CMS.Business.DataDriven.Archive;
using System.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(ActivityToolboxItem)), ActivityValidator(typeof(CheckoutActivityValidator)), Designer(typeof(CheckoutActivityDesigner))]
    public class CheckoutActivity : ADocumentActivity
    {
        #region Create/Execute

        public CheckoutActivity()
            : base()
        {
            InitializeComponent();
        }

        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.checkout.activity", true);
            }
        }


        #region Invocation

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // Make sure user information is available
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            return (user == null ? this.RequestUserResolve(context) : this.ContinueAfterUserResolve(context));
        }

        #endregion

        #region Request/Select preselection

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Check that we have user information
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // Load instance data
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            if (!String.IsNullOrEmpty(this.Collection) || (data.SourceObject is IDocumentInfoDescriptor))
            {
                // Identify the documents in the Collection
                List<IDocumentInfoDescriptor> checkoutDocs = new List<IDocumentInfoDescriptor>();
                List<int> docIds = new List<int>();
                if (String.IsNullOrEmpty(this.Collection))
                {
                    docIds = new List<int>();
                    docIds.Add(data.SourceObject.ID);
                }
                else
                {
                    docIds = NewDocumentCollectionPersistence.Instance.Find(data.InstanceId, this.Collection);
                }

                // Ensure only checked in documents are conveyed to the activity request provider
                foreach (int docId in docIds)
                {
                    IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId);
                    if (doc == null)
                    {
                        TrackData(new UserActionTrackData(data.InstanceOwner, Title, String.Format("    The document '{0}' no longer exists.", data.SourceObject.Name)));
                        continue;
                    }
                    else
                    {
                        if (doc.Owner != DocumentHelper.NO_OWNER_ID)
                        {
                            TrackData(new UserActionTrackData(data.InstanceOwner, Title, String.Format("    The document '{0}' is already checked out.", data.SourceObject.Name)));
                            continue;
                        }
                        // This document qualifies.  Processing for potential owner
                        else
                        {
                            TrackData(new UserActionTrackData(data.InstanceOwner, Title, String.Format("    Requesting checking out for '{0}' by '{1}'.", data.SourceObject.Name, user.FriendlyName)));
                            // Track the document to be checked out by the current User
                            checkoutDocs.Add(new DocumentInfoDescriptor(doc));
                        }
                    }
                }

                // Exit if there are no documents to process
                if (checkoutDocs.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }
                // Request Session Manager to manage the object.  It will check if activity is already registered
                String requirements = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, this.Title);
                IActivityRequestInfo request = new CheckoutActivityRequestInfo(UidGenerater.Instance.Next, requirements, WorkflowInstanceId, data.SourceObject, user, checkoutDocs);
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    return ActivityExecutionStatus.Closed;
                }
                return ConfirmRequest(context, request);
            }
            else
            {
                // Request Session Manager to manage the object.  It will check if activity is already registered
                String requirements = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, this.Title);
                IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, requirements, WorkflowInstanceId, data.SourceObject, user);
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    return ActivityExecutionStatus.Closed;
                }
                return ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(CheckoutDocumentsProvided));
            }
        }

        private void CheckoutDocumentsProvided(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            System.Workflow.Runtime.WorkflowQueue wq = GetQueue(context, e.QueueName);
            if (wq == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // Load instance data
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                context.CloseActivity();
                return;
            }

            // Check that we have user information
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                context.CloseActivity();
                return;
            }

            // Grab the item from the Queue
            IActivityRequestInfo request = wq.Dequeue() as IActivityRequestInfo;
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            // Grab the IDocumentInfo object from the resolver
            List<IDocumentInfo> documents = request.Result as List<IDocumentInfo>;
            if (documents == null || documents.Count == 0)
            {
                context.CloseActivity();
                return;
            }

            // Identify the documents in the Collection
            List<IDocumentInfoDescriptor> checkoutDocs = new List<IDocumentInfoDescriptor>();

            // Track each document that was selected
            foreach (IDocumentInfo doc in documents)
            {
                checkoutDocs.Add(new DocumentInfoDescriptor(doc));
            }
            if (checkoutDocs.Count == 0)
            {
                context.CloseActivity();
                return;
            }

            // Request Session Manager to manage the object.  It will check if activity is already registered
            String requirements = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, this.Title);
            request = new CheckoutActivityRequestInfo(UidGenerater.Instance.Next, requirements, WorkflowInstanceId, data.SourceObject, user, checkoutDocs);
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
            {
                context.CloseActivity();
                return;
            }
            ConfirmRequest(context, request);
        }

        #endregion

        #endregion

        #region Initialize

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Checkout Document";
        }
        #endregion
    }

    public class CheckoutActivityValidator : ActivityValidator
    {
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

            CheckoutActivity activity = obj as CheckoutActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the CheckoutActivity", "obj"); ;
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            if (activity.Parent != null)
            {
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (String.IsNullOrEmpty(activity.User))
                    {
                        errors.Add(new ValidationError(String.Format("{0} - A Checkout Activity must be associated with a user to perform the Checkout.", activity.Title), 0));
                    }
                }
            }

            return errors;
        }
    }

    [ActivityDesignerTheme(typeof(CheckoutActivityTheme))]
    public class CheckoutActivityDesigner : AActivityDesigner
    {
        public CheckoutActivityDesigner()
            : base()
        {
        }
    }

    public class CheckoutActivityTheme : ActivityDesignerTheme
    {
        public CheckoutActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            BackColorStart = System.Drawing.Color.WhiteSmoke;
            BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#FFC125");
            BorderColor = System.Drawing.Color.Gray;
        }
    }
}
