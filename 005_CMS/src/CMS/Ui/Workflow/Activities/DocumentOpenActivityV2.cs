using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using System.Timers;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// A <see cref="DocumentOpenActivity"/> object.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Stores the details about a document that should be opened by a user
    /// </para>
    /// </remarks>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(DocumentOpenActivityValidatorV2))]
    [Designer(typeof(DocumentOpenActivityDesigner))]
    public class DocumentOpenActivityV2 : ADocumentActivityV2
    {
        /// <summary>
        /// Gets the inheritance hierarchy for this instance of the object ordered
        /// from most derived to least derived.
        /// </summary>
        /// <value>
        /// The inheritance hierarchy for this instance of the object ordered
        /// from most derived to least derived.
        /// </value>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            // The base list is extended in place, so the open type ends up last, after the base
            // types; callers reading it as most-derived-first depend on the base keeping that
            // order.
            get
            {
                // Get the base Ancestry from the object
                List<Type> ancestry = base.Ancestry;
                // Add the type of our object
                ancestry.Add(typeof(DocumentOpenActivity));
                // Return the New Ancestry
                return ancestry;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentOpenActivityV2"/> class.
        /// </summary>
        public DocumentOpenActivityV2()
        {
            // Title and toolbox name are set here, so a new activity has them before the designer
            // applies any saved values.
            InitializeComponent();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public override bool IsEnabled
        {
            // Defaults to enabled when the setting is absent, so the open step stays available
            // unless it is switched off explicitly.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.open.activity", true); }
        }

        /// <summary>
        /// Continues the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>
        /// The status of the continuation
        /// </returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Make sure to catch and suppress any exception that may occur before returning from the method
            // So that CMS Workflow can correctly handle the sitation
            try
            {
                // Return the Result from calling the safe version of the method
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                // Log the error
                CMSLogger.Logger.Error(e);
                // Return the Result
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Continues the execution of the activity
        /// </summary>
        /// <param name="context">The Activity Context to use</param>
        /// <returns>A status</returns>
        ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // Get the list of users
            List<IUserInfo> users = Users;
            // Check to see if the users list has not been popupated
            if (users == null || users.Count == 0)
            {
                // Return a Closed status
                return ActivityExecutionStatus.Closed;
            }

            // Get the Workflow instance data
            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            // Check to see if the Instance Data has not been populated
            if (instanceData == null)
            {
                // Return a Closed status
                return ActivityExecutionStatus.Closed;
            }


            // based on the title and instructions use the appropiate description text

			// Get Title and Description with Text Substituion
			List<string> textSubstitutionParamArrayList = new List<string>{ this.Title, this.Description };
			// Title and Description go through substitution together and come back by position, so
			// index 0 must stay the title and index 1 the instructions.
			textSubstitutionParamArrayList = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, textSubstitutionParamArrayList, null, null);
			string title = textSubstitutionParamArrayList[0];
			string instructions = textSubstitutionParamArrayList[1];

            // Check to see if a Collection Name has been specified as well as if the SourcObject of the Workflow 
            // is a IDocumentInfoDescriptor
            if (string.IsNullOrEmpty(this.Collection) == false || instanceData.SourceObject is IDocumentInfoDescriptor)
            {
                // Get the List of Documents
                List<IDocumentInfoDescriptor> documentInfos = this.DocumentDescriptors;

                // Check to see if the Document Descriptors list has not been populated
                if (documentInfos.Count == 0)
                {
                    // Return a Closed status
                    return ActivityExecutionStatus.Closed;
                }

                // For each user in the User list create a new Document Open Activity Request and issue it
                foreach (IUserInfo user in users)
                {
                    // Create a new request
                    IActivityRequestInfo request = new OpenDocumentActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instanceData.SourceObject, this.Broadcast, this.broadcastId, user, documentInfos);
                    // Check to see if the Request was not issued
                    if (WorkflowInstanceDataManager.Instance.IssueRequest(this, request, instructions) == false)
                    {
                        // Return a Closed status
                        return ActivityExecutionStatus.Closed;
                    }
                    // Confirm the request and check to ensure that we are continuing to Execute
                    ActivityExecutionStatus status = ConfirmRequest(context, request);
                    // Stop at the first user whose request does not keep the activity executing;
                    // users later in the list then get no request.
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        // Requests already issued to earlier users are left in place when this
                        // early return happens.
                        return status;
                    }
                }

                // return the executing status
                return ActivityExecutionStatus.Executing;
            }
            else
            {
                // use a descriptive title
                title = string.Format("Select Documents for - {0}", title);

                // Iterate through the users and create a document select request for each
                foreach (IUserInfo user in users)
                {
                    // Create an Activity Request
                    IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, title, 
                                                                                         WorkflowInstanceId, instanceData.SourceObject, this.Broadcast, this.broadcastId, user);
                    // Issue the request and check to see if it has issued
                    if (WorkflowInstanceDataManager.Instance.IssueRequest(this, request, instructions) == false)
                    {
                        // Return a Closed status
                        return ActivityExecutionStatus.Closed;
                    }
                    // Confirm the request and check to ensure that we are continueing to execute
                    ActivityExecutionStatus status = ConfirmRequest(context, request, OpenDocumentsProvided);
                    // The select request hands its result to OpenDocumentsProvided, which issues
                    // the actual open request once the user has picked documents.
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        // As with the open path, users after this one get no select request.
                        return status;
                    }
                }

                // Return that we are executing
                return ActivityExecutionStatus.Executing;
            }
        }


        /// <summary>
        /// Opens the documents provided.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Workflow.ComponentModel.QueueEventArgs"/> instance containing the event data.</param>
        private void OpenDocumentsProvided(object sender, QueueEventArgs e)
        {
            // Make sure to start with a Try/Catch block
            try
            {
                // Get the Activity Execution Context from the Sender
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                // Get the Workflow Queue
                WorkflowQueue queue = GetQueue(context, e.QueueName);
                // Check to see if the Queue was not found
                if (queue == null)
                {
                    // Log an Error
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    // Close the Workflow
                    context.CloseActivity();
                    // The activity is closed rather than left waiting, because the handler has no
                    // queue to read a result from.
                    return;
                }
                // Get the Workflow Instance Data
                WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                // Check to see if the Instance Data has not been populated
                if (instanceData == null)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // Without instance data there is no source object to substitute text against,
                    // so the activity is closed.
                    return;
                }
                // Get the User we will be assigning the Document Open Activity to
                IUserInfo assignedUser = AssignedUser;
                // Check to see if the Assigned User is invalid
                if (assignedUser == null || assignedUser.ID == UserInfo.EmptyUser.ID)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // The empty user counts as unassigned, so an open request is never issued to
                    // it.
                    return;
                }
                // Get the Workflow Request to Process
                IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
                // Check to see if the request is invalid
                if (request == null)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // The dequeued item must be an activity request; anything else closes the
                    // activity instead of throwing.
                    return;
                }
                // Get the list of documents that should be opened
                List<IDocumentInfo> documentInfos = request.Result as List<IDocumentInfo>;
                // Check to see if the documents list is invalid
                if (documentInfos == null || documentInfos.Count == 0)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // If the user selected nothing, the activity closes instead of issuing an
                    // empty open request.
                    return;
                }
                // Create a list of Documents Info Descriptors
                List<IDocumentInfoDescriptor> documetInfoDescriptors = new List<IDocumentInfoDescriptor>();
                // Iterate through the Documents and add a new Descriptor to the list
                foreach (IDocumentInfo documentInfo in documentInfos)
                {
                    // Each selected document is wrapped in a descriptor, because the open request
                    // takes descriptors rather than documents.
                    documetInfoDescriptors.Add(new DocumentInfoDescriptor(documentInfo));
                }
                // Check to see if the descriptors list has not be populated
                if (documetInfoDescriptors.Count == 0)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // After the non-empty check above this cannot be true, but it keeps the rule
                    // that an open request always carries at least one document.
                    return;
                }

                // Make sure to perform Text Subsitution for the Title and Description before creating the open request
                List<string> textSubstitutionParamArrayListV2 = new List<string> { this.Title, this.Description };
                // Substitution runs again here because this handler runs later, from the queue
                // event, and does not share the locals of ContinueAfterUserResolveSafe.
                textSubstitutionParamArrayListV2 = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, textSubstitutionParamArrayListV2, null, null);
                string titleV2 = textSubstitutionParamArrayListV2[0];
                string instructionsV2 = textSubstitutionParamArrayListV2[1];

                // Create a new Document Open Request passing the descriptors to the request
                request = new OpenDocumentActivityRequestInfo(UidGenerater.Instance.Next, titleV2, WorkflowInstanceId, instanceData.SourceObject, NO_BROADCAST, NO_BROADCAST_ID, assignedUser, documetInfoDescriptors);
                // Issue the Open Request and check to see if it was not issued
                if (WorkflowInstanceDataManager.Instance.IssueRequest(this, request, instructionsV2) == false)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    return;
                }
                // Confirm the Request
                ConfirmRequest(context, request);
            }
            catch (Exception ex)
            {
                // Log the Error
                CMSLogger.Logger.Error(ex);
                // Close the Workflow so it does not keep waiting on this activity
                ActivityExecutionContext failedContext = sender as ActivityExecutionContext;
                if (failedContext != null)
                {
                    try
                    {
                        failedContext.CloseActivity();
                    }
                    catch (Exception closeEx)
                    {
                        // Log the Error
                        CMSLogger.Logger.Error(closeEx);
                    }
                }
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Open Document";
        }
        #endregion

    }
}
