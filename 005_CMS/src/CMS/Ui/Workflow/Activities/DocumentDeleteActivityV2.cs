/*
 * Deletes documents tied to a workflow instance's source object on behalf of one resolved user,
 * who must own each document deleted. When a collection is configured or the source object is
 * itself a document descriptor, ContinueAfterUserResolve deletes the documents from
 * DocumentDescriptors straight away and closes the step. Otherwise it sends the user a
 * document-selection request and leaves the step waiting. DeleteDocumentsProvided later takes the
 * chosen documents off the workflow queue and deletes them by the same ownership rule. Each
 * attempt and a final tally are recorded through TrackData, and the activity can be switched off
 * through configuration.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;

    using CMS.Config;
    using CMS.Security;
    using CMS.Business.Doc;
    using CMS.Business.Email;
    using CMS.Business.Util;
    using CMS.Business.Workflow;
    using CMS.Business.User;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Workflow.Requests;

    /// <summary>
    /// This activity represents an action of deleting a document
    /// The activity may issue a document request in cases in which the
    /// source object is not a document
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(DocumentDeleteActivityValidatorV2))]
    [Designer(typeof(DocumentDeleteActivityDesigner))]    
    public class DocumentDeleteActivityV2 : ADocumentActivityV2
    {
        /// <summary>
        /// Constructor Initializes Properties with Initial Values
        /// </summary>
        public DocumentDeleteActivityV2() 
        {
            // InitializeComponent sets the title and toolbox name and turns off Broadcast and
            // TeamMember, so a new instance starts as a single-user, non-broadcast step.
            InitializeComponent(); 
        }

        /// <summary>
        /// Hide broadcast for this activity
        /// </summary>
        [Browsable(false)]
        public override bool Broadcast { get => base.Broadcast; set => base.Broadcast = value; }

        /// <summary>
        /// Hide the ancestry for this activity
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry 
        { 
            get 
            {
                // Takes the list built by the base class and appends the older
                // DocumentDeleteActivity type, so that type is reported as part of this activity's
                // ancestry.
                var result = base.Ancestry;
                result.Add(typeof(DocumentDeleteActivity));
                return result;
            }
        }

        /// <summary>
        /// Returns whether the activity is enabled by configuration.
        /// </summary>
        public override bool IsEnabled => CMSConfigurationSettings.GetConfigBoolean("cms.workflow.deletedocument.activity", true);

        /// <summary>
        /// Executes business logic of the activity afer user has been resolved
        /// this user will be the owner of this document - see ExecuteActivity
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any exception from the real work is logged and the activity reports Closed, so a
            // failure ends this step instead of propagating to the workflow runtime.
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Executes business logic of the activity afer user has been resolved
        /// this user will be the owner of this document - see ExecuteActivity
        /// This method is called by ContinueAfterUserResolve which provides 
        /// error handling for unexpected errors.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // Without the instance record there is no source object to act on, so the step closes
            // with nothing done or tracked.
            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            List<IUserInfo> users = Users;
            // Zero users and two or more users both close the step, because the ownership check
            // below compares each document against a single user ID.
            if (users == null || users.Count != 1) // Operates on ONE AND ONLY ONE user
            {
                return ActivityExecutionStatus.Closed;
            }

            IUserInfo user = users[0];

            // Title and Description are substituted against the source object in one call; the
            // code reads index 0 as the title and index 1 as the description, relying on the
            // returned list keeping the input order.
            List<string> substitutedText = new List<string>() { Title, Description };
            substitutedText = DocumentLibraryUtil.Instance.TextSubstitution(
                workflowInstance.SourceObject,
                substitutedText, null, null);
            string title = substitutedText[0];
            string description = substitutedText[1];

            // Either condition selects the direct path, where the documents are already known and
            // no request to the user is needed.
            if (!string.IsNullOrEmpty(Collection) // A collection is supplied to search for documents associated with the SourceObject
                || workflowInstance.SourceObject is IDocumentInfoDescriptor) // The SourceObject is a document
            {
                /************************************
                    Delete Document/s Document Logic 
                ************************************/

                List<IDocumentInfoDescriptor> documents = DocumentDescriptors;
                // An empty descriptor list closes the step at once, before any tracking entry is
                // written.
                if (documents.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // Every tracking entry is recorded under the workflow instance owner, while the
                // message text names the acting user.
                TrackData(new UserActionTrackData(
                    workflowInstance.InstanceOwner,
                    Name,
                    Title,
                    string.Format("Requesting delete for '{0}' documents.", documents.Count)));

                int deletedCount = 0;
                foreach (IDocumentInfoDescriptor descriptor in documents)
                {
                    // Each descriptor is resolved to a full document through the broker; a
                    // descriptor that resolves to null is skipped silently but still counts toward
                    // the total in the final summary.
                    IDocumentInfo document = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(descriptor, null, false);

                    // Documents owned by anyone other than the resolved user are passed over
                    // without a tracking entry.
                    if (document != null && document.Owner == user.ID) // User that is performing the delete must be the document owner
                    {
                        TrackData(new UserActionTrackData(
                            workflowInstance.InstanceOwner,
                            Name,
                            title,
                            string.Format("    Requesting document delete for '{0}' by '{1}'.", document.Name, user.FriendlyName)));

                        // A false return from the master session is recorded as a failure but does
                        // not stop the loop, so the remaining documents are still attempted.
                        if (!DocumentMgmtSessionSingleton.MasterSession.Delete(document))
                        {
                            TrackData(new UserActionTrackData(
                                workflowInstance.InstanceOwner,
                                Name,
                                title,
                                string.Format("    It was not possible to delete the document '{0}' at this time.", document.Name)));
                        }
                        else
                        {
                            TrackData(new UserActionTrackData(
                                workflowInstance.InstanceOwner,
                                Name,
                                title,
                                string.Format("    The document '{0}' was deleted by {1}.", document.Name, user.Name)));
                            // Only successful deletes are counted.
                            deletedCount++;
                        }
                    }
                }
                // Example: 5 descriptors, of which 3 resolve and are owned by the user and 2
                // delete successfully, gives "Deleted 2 of 5 documents."
                TrackData(new UserActionTrackData(
                    workflowInstance.InstanceOwner,
                    Name,
                    title,
                    string.Format("Deleted {0} of {1} documents.", deletedCount, documents.Count)));

                // The direct path finishes synchronously and never waits on a queue.
                return ActivityExecutionStatus.Closed;
            }

            /************************************
                Delete Document Request Logic 
            ************************************/

            IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(
                UidGenerater.Instance.Next, 
                title, 
                WorkflowInstanceId,
                workflowInstance.SourceObject,
                AActivityV2.NO_BROADCAST, 
                AActivityV2.NO_BROADCAST_ID, 
                user);

            // The request asks the single user to pick documents for the source object, with
            // broadcast explicitly off; if issuing it fails the step closes instead of waiting for
            // a reply that will not come.
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
            {
                return ActivityExecutionStatus.Closed;
            }

            // DeleteDocumentsProvided is passed as the callback for the reply, and the status from
            // ConfirmRequest becomes this step's status.
            return ConfirmRequest(context, request, DeleteDocumentsProvided);
        }

        /// <summary>
        /// This method is called to handle to post document
        /// </summary>
        private void DeleteDocumentsProvided(object sender, QueueEventArgs e)
        {
            // The handler treats the sender as the activity's execution context and uses it to
            // find the queue and to close the step on every exit path.
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            System.Workflow.Runtime.WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                // Without the queue the reply cannot be read, so the failure is logged and the
                // step closed.
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                context.CloseActivity();
                return;
            }

            // The acting user is looked up again from the instance manager; a null user closes the
            // step before anything is dequeued.
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                context.CloseActivity();
                return;
            }

            // Dequeue takes the reply off the queue; an item that is not a request closes the
            // step.
            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            // The result must be a list of documents; null, another type or an empty list all
            // close the step with no tracking.
            List<IDocumentInfo> documents = request.Result as List<IDocumentInfo>;
            if (documents == null || documents.Count == 0)
            {
                context.CloseActivity();
                return;
            }

            TrackData(new UserActionTrackData(
                    workflowInstance.InstanceOwner,
                    Name,
                    Title,
                    string.Format("Requesting delete for '{0}' documents.", documents.Count)));

            int deletedCount = 0;
            foreach (IDocumentInfo document in documents)
            {
                // Same ownership rule as the direct path, but the documents arrive as full
                // objects, so no broker lookup is needed.
                if (document != null && document.Owner == user.ID) // User that is performing the delete must be the document owner
                {
                    TrackData(new UserActionTrackData(
                        workflowInstance.InstanceOwner,
                        Name,
                        Title,
                        string.Format("    Requesting document delete for '{0}' by '{1}'.", document.Name, user.FriendlyName)));

                    if (!DocumentMgmtSessionSingleton.MasterSession.Delete(document))
                    {
                        TrackData(new UserActionTrackData(
                            workflowInstance.InstanceOwner,
                            Name,
                            Title,
                            string.Format("    It was not possible to delete the document '{0}' at this time.", document.Name)));
                    }
                    else
                    {
                        TrackData(new UserActionTrackData(
                            workflowInstance.InstanceOwner,
                            Name,
                            Title,
                            string.Format("    The document '{0}' was deleted by {1}.", document.Name, user.Name)));
                        deletedCount++;
                    }
                }
            }
            // The summary counts against every selected document, including those skipped as null
            // or owned by someone else.
            TrackData(new UserActionTrackData(
                    workflowInstance.InstanceOwner,
                    Name,
                    Title,
                    string.Format("Deleted {0} of {1} documents.", deletedCount, documents.Count)));

            // Closing here ends the step that was left waiting after the request was confirmed.
            context.CloseActivity();
        }

        /// <summary>
        /// Initializes Properties/Sets Initial Values
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Delete Document";
            this.Broadcast = this.TeamMember = false;
        }
    }
}
