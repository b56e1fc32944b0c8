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
    [ToolboxItem(typeof(ActivityToolboxItem)), ActivityValidator(typeof(CheckinActivityValidator)), Designer(typeof(CheckinActivityDesigner))]
    public class CheckinActivity : ADocumentActivity
    {
        #region Create/Execute

        public CheckinActivity()
            : base()
        {
            InitializeComponent();
        }

        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.checkin.activity", true);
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
                List<IDocumentInfoDescriptor> checkinDocs = new List<IDocumentInfoDescriptor>();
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

                // Ensure only owned documents are conveyed to the activity request provider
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
                        if (doc.Owner == DocumentHelper.NO_OWNER_ID)
                        {
                            TrackData(new UserActionTrackData(data.InstanceOwner, Title, String.Format("    The document '{0}' is already checked in.", data.SourceObject.Name)));
                            continue;
                        }
                        else
                        {
                            if (doc.Owner != user.ID)
                            {
                                TrackData(new UserActionTrackData(data.InstanceOwner, Title, String.Format("    The user '{0}' is currently not the owner of '{1}'.", user.FriendlyName, data.SourceObject.Name)));
                                continue;
                            }
                            // It is fine to proceed with the Checkin of the document
                            else
                            {
                                TrackData(new UserActionTrackData(data.InstanceOwner, Title, String.Format("    Requesting checking in for '{0}' by '{1}'.", data.SourceObject.Name, user.FriendlyName)));
                                // Track the document owned by the current User
                                checkinDocs.Add(new DocumentInfoDescriptor(doc));
                            }
                        }
                    }
                }

                // Exit if there are no documents to process
                if (checkinDocs.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }
                // Request Session Manager to persist the object.  It will check if activity is already registered
                String requirements = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, this.Title);
                IActivityRequestInfo request = new CheckinActivityRequestInfo(UidGenerater.Instance.Next, requirements, WorkflowInstanceId, data.SourceObject, user, checkinDocs);
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    return ActivityExecutionStatus.Closed;
                }
                return ConfirmRequest(context, request);
            }
            else
            {
                // Request Session Manager to persist the object.  It will check if activity is already registered
                String requirements = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, this.Title);
                IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, requirements, WorkflowInstanceId, data.SourceObject, user);
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    return ActivityExecutionStatus.Closed;
                }
                return ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(CheckinDocumentsProvided));
            }
        }

        private void CheckinDocumentsProvided(object sender, QueueEventArgs e)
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
            List<IDocumentInfoDescriptor> checkinDocs = new List<IDocumentInfoDescriptor>();

            // Track each document that was selected
            foreach (IDocumentInfo doc in documents)
            {
                checkinDocs.Add(new DocumentInfoDescriptor(doc));
            }
            if (checkinDocs.Count == 0)
            {
                context.CloseActivity();
                return;
            }

            // Request Session Manager to persist the object.  It will check if activity is already registered
            String requirements = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, this.Title);
            request = new CheckinActivityRequestInfo(UidGenerater.Instance.Next, requirements, WorkflowInstanceId, data.SourceObject, user, checkinDocs);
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
            this.Title = this.toolboxName = "Check in Document";
        }
        #endregion
    }

    public class CheckinActivityValidator : ActivityValidator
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

            CheckinActivity activity = obj as CheckinActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the CheckinActivity", "obj"); ;
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            if (activity.Parent != null)
            {
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (String.IsNullOrEmpty(activity.User))
                    {
                        errors.Add(new ValidationError(String.Format("{0} - A Check in Activity must be associated with a user to perform the Check in.", activity.Title), 0));
                    }
                }
            }

            return errors;
        }
    }

    [ActivityDesignerTheme(typeof(CheckinActivityTheme))]
    public class CheckinActivityDesigner : AActivityDesigner
    {
        public CheckinActivityDesigner()
            : base()
        {
        }
    }

    public class CheckinActivityTheme : ActivityDesignerTheme
    {
        public CheckinActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            BackColorStart = System.Drawing.Color.WhiteSmoke;
            BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#FFC125");
            BorderColor = System.Drawing.Color.Gray;
        }
    }
}
