/*
 * Implements a workflow activity that deletes documents whose Owner is the workflow's acting user.
 * Once the user is resolved, the documents come from a named collection or from the instance's
 * source document; when neither applies, a selection request is issued and DeleteDocumentsProvided
 * handles the answer. Every candidate is read again from the master document session and deleted
 * only if it still exists and its Owner equals the user's ID. Progress lines and a
 * deleted-of-total summary are tracked for the instance owner. The validator, designer and theme
 * provide design-time checks and appearance.
 */
namespace CMS.Ui.Workflow.Activities
{
    #region Namespaces
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Collections;
    using System.Collections.Generic;
    using System.Workflow.Runtime;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel.Compiler;
    using CMS.Business.Doc.Impl;
    using CMS.Business.User;
    using CMS.Business.Workflow;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.Search;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Workflow.Requests;
    using CMS.Business.Doc;
    using CMS.Business.Util;
    using CMS.Config;
    using CMS.Data.Workflow.Activities;
    #endregion Namespaces

    [ToolboxItem(typeof(System.Workflow.ComponentModel.Design.ActivityToolboxItem))]
    [ActivityValidatorAttribute(typeof(DocumentDeleteActivityValidator))]
    [DesignerAttribute(typeof(DocumentDeleteActivityDesigner), typeof(IDesigner))]
    public class DocumentDeleteActivity : ADocumentActivity
    { 
        #region Constructor
        public DocumentDeleteActivity()
        {
            this.InitializeComponent();
        }
        #endregion Constructor

        public override bool IsEnabled
        {
            get
            {
                // This config setting will enable or disable this activity for ALL workflows. 
                // This will be used as a master switch to guard against incorrectly defined workflows.
                // The default value if there is not setting defined is to assume that this activity is enabled. 
                // This is equal to if the setting was "cms.workflow.deletedocument.activity=true"
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.deletedocument.activity", true);
            }
        }

        /// <summary>
        /// With no user yet, resolution is requested first; otherwise work continues straight into
        /// ContinueAfterUserResolve.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
           IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
                return RequestUserResolve(context);
            else
                return ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            // If resolution produced no user, the error is logged and Canceling is returned before
            // anything is deleted.
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            // Without instance data there is neither a source object nor a collection to work
            // from, so the activity closes.
            if (data == null)
                return ActivityExecutionStatus.Closed;

            // Takes the direct path when a collection name is set or the source object is itself a
            // document. Otherwise a selection request is issued below.
            if (!string.IsNullOrEmpty(Collection) || data.SourceObject is IDocumentInfoDescriptor)
            {
                List<IDocumentInfoDescriptor> docsToDelete = new List<IDocumentInfoDescriptor>();

                //Deletion will only occure for those documents where the user is the deleter.
                List<int> docIds = !string.IsNullOrEmpty(Collection) ? NewDocumentCollectionPersistence.Instance.Find(data.InstanceId, Collection) :
                                                                                                    new List<int> { data.SourceObject.ID };

                // The first pass only filters: missing documents, and documents whose Owner is not
                // the user, are tracked and skipped. For example, ids {5, 7, 9}, where 7 is gone
                // and 9 belongs to someone else, leave one candidate, 5.
                foreach (int docid in docIds)
                {
                    IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docid);
                    if (null == doc)
                    {
                        TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    The document '{0}' no longer exists.", data.SourceObject.Name)));
                        continue;
                    }

                    if (doc.Owner != user.ID)
                    {
                        TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    The document '{0}' is not checked out by '{1}'.", data.SourceObject.Name, user.FriendlyName)));
                        continue;
                    }
                    
                    TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    Deleting '{0}' by '{1}'.", data.SourceObject.Name, user.FriendlyName)));
                    docsToDelete.Add(new DocumentInfoDescriptor(doc));
                }

                // Nothing passed the filter, so the activity closes without deleting or tracking a
                // summary.
                if (0 == docsToDelete.Count)
                    return ActivityExecutionStatus.Closed;

                TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("Requesting delete for '{0}' documents.", docsToDelete.Count)));
                
                int failedCount = 0;
                // The second pass reads each candidate again and rechecks ownership right before
                // deleting. A document that vanished or changed owner since the first pass is
                // skipped without a message.
                foreach (IDocumentInfoDescriptor document in docsToDelete)
                {
                    IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(document.ID, null);

                    //If document delete is still valid
                    if (null != doc && doc.Owner == user.ID)
                    {
                        TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    Requesting document delete for '{0}' by '{1}'.", doc.Name, user.FriendlyName)));

                        // Delete reports failure by returning false. Failures are counted rather
                        // than thrown, and the loop continues with the next document.
                        if (!DocumentMgmtSessionSingleton.MasterSession.Delete(doc))
                        {
                            TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    It was not possible to delete the document '{0}' at this time.", doc.Name)));
                            failedCount++;
                        }
                        else
                        {
                            TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    The document '{0}' was deleted by {1}.", doc.Name, user.Name)));
                        }
                    }
                }

                // The deleted count is candidates minus failures. For example, 3 candidates with
                // one Delete returning false track "Deleted 2 of 3 documents.".
                TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("Deleted {0} of {1} documents.", docsToDelete.Count - failedCount, docsToDelete.Count)));

                return ActivityExecutionStatus.Closed;
            }
            
            // The task name is the activity Title after text substitution against the source
            // object.
            string taskName = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, Title);

            // The request carries the source object and the user; its Result later supplies the
            // documents to delete.
            IActivityRequestInfo iri = new DocumentSelectActivityRequestInfo(
                                            UidGenerater.Instance.Next,
                                                taskName,
                                                this.WorkflowInstanceId,
                                                    data.SourceObject,
                                                    user);

            // If the request cannot be issued, the activity closes. Otherwise the selection
            // arrives later in DeleteDocumentsProvided.
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, iri))
                return ActivityExecutionStatus.Closed;
            else
                return ConfirmRequest(context, iri, DeleteDocumentsProvided);
        }

        /// <summary>
        /// Handles the answer to the selection request. A missing queue, instance data, user,
        /// request item or document list closes the activity. Since an event handler cannot return
        /// a status, every exit here closes the context itself.
        /// </summary>
        void DeleteDocumentsProvided(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext aec = sender as ActivityExecutionContext;
            WorkflowQueue queue = GetQueue(aec, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                aec.CloseActivity();
                return;
            }

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                aec.CloseActivity(); 
                return;
            }
            
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                aec.CloseActivity();
                return;
            }

            IActivityRequestInfo iri = queue.Dequeue() as IActivityRequestInfo;
            if (iri == null)
            {
                aec.CloseActivity();
                return;
            }

            // Result must be a List<IDocumentInfo>. Any other type casts to null and ends the
            // activity just like an empty selection.
            List<IDocumentInfo> docsToDelete = iri.Result as List<IDocumentInfo>;
            if (docsToDelete == null || docsToDelete.Count == 0)
            {
                aec.CloseActivity();
                return;
            }

            TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("Requesting delete for '{0}' documents.", docsToDelete.Count)));

            int failedCount = 0;
            foreach (IDocumentInfo document in docsToDelete)
            {
                // As on the direct path, each selected document is read again and deleted only if
                // it exists and its Owner is the user, whatever the selection contained.
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(document.ID, null);

                //If document delete is still valid
                if (null != doc && doc.Owner == user.ID)
                {
                    TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    Requesting document delete for '{0}' by '{1}'.", doc.Name, user.FriendlyName)));

                    if (!DocumentMgmtSessionSingleton.MasterSession.Delete(doc))
                    {
                        TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    It was not possible to delete the document '{0}' at this time.", doc.Name)));
                        failedCount++;
                    }
                    else
                    {
                        TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("    The document '{0}' was deleted by {1}.", doc.Name, user.Name)));
                    }
                }
            }

            // Same summary as the direct path: selected documents minus failed deletes, over the
            // number selected.
            TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, String.Format("Deleted {0} of {1} documents.", docsToDelete.Count - failedCount, docsToDelete.Count)));

            aec.CloseActivity();
        }

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Delete Document";
        }
    }

    /// <summary>
    /// Design-time checks for DocumentDeleteActivity. Null arguments or an object of another type
    /// throw rather than producing validation errors.
    /// </summary>
    public class DocumentDeleteActivityValidator : ActivityValidator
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

            DocumentDeleteActivity delDoc = obj as DocumentDeleteActivity;
            if (delDoc == null)
            {
                throw new ArgumentException("This validator can only be used by the DocumentDeleteActivity", "obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // Only activities inside a parent are checked, and only for a missing user when
            // cms.workflow.strict.user is true (default false).
            if (delDoc.Parent != null)
            {
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (string.IsNullOrEmpty(delDoc.User))
                    {
                        validationErrors.Add(new ValidationError(String.Format("{0} - A Delete Document Activity must be associated with a user to perform the Delete.", delDoc.Title), 0));
                    }
                }
            }

            return validationErrors;
        }
    }

    [ActivityDesignerTheme(typeof(DocumentDeleteActivityTheme))]
    public class DocumentDeleteActivityDesigner : AActivityDesigner
    {
    }

    public class DocumentDeleteActivityTheme : ActivityDesignerTheme
    {
        public DocumentDeleteActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // Same diagonal gradient and gray border as the Delay theme.
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = ColorTranslator.FromHtml("#FFC125");    //Goldenrod #FFC125
            this.BorderColor = Color.Gray;
        }
    }
}
