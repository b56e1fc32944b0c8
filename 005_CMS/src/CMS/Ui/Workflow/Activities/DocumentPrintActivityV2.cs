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
using System.Globalization;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// A <see cref="DocumentPrintActivity"/> object.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Stores the details about a document that should be printed to a user
    /// </para>
    /// </remarks>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(DocumentPrintActivityValidatorV2))]
    [Designer(typeof(DocumentPrintActivityDesigner))]
    public class DocumentPrintActivityV2 : ADocumentActivityV2
    {
        #region Constructors


        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        [Browsable(false)]
        public override string Category
        {
            // This fixed value sets the print step's group in the toolbox.
            get { return "Documents"; }
        }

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
            // The print type is appended after the base types, so the list order comes from the
            // base Ancestry.
            get
            {
                // Get the base Ancestry from the object
                List<Type> ancestry = base.Ancestry;
                // Add the type of our object
                ancestry.Add(typeof(DocumentPrintActivity));
                // Return the New Ancestry
                return ancestry;
            }
        }

        #region Properties

        /// <summary>
        /// Specifies if a mandatory print exists.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Category("Information"),
                 Browsable(true),
                 Description("This indicates whether or not it is mandatory for the User to print at least one document."),
                 DefaultValue("")]
        public bool Mandatory
        {
            // A value that is unset or null reads as false; anything else goes through
            // Convert.ToBoolean.
            get
            {
                // Get the current value
                object currentValue = GetValue(MandatoryProperty);
                // Return the result
                return currentValue != null && Convert.ToBoolean(currentValue);
            }
            // Stored through the dependency property, so designer serialization and binding see
            // the same value.
            set
            {
                // The default the constructor sets is true, even though the attribute declares an
                // empty string.
                SetValue(MandatoryProperty, value);
            }
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPrintActivityV2"/> class.
        /// </summary>
        public DocumentPrintActivityV2()
        {
            // Sets Title, toolbox name and Mandatory = true before any designer values are
            // applied.
            InitializeComponent();
        }
        #endregion

        #region Override Properties from Activity
        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public override bool IsEnabled
        {
            // Defaults to enabled when the setting is absent.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentprint.activity", true); }
        }
        #endregion

        #region Override Methods from Activity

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
			// The list order matters: the title is read from index 0 and the instructions from
			// index 1.
			textSubstitutionParamArrayList = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, textSubstitutionParamArrayList, null, null);
			// The substituted title is used both for the tracking entry and for every request
			// issued below.
			string title = textSubstitutionParamArrayList[0];
			// The substituted description is passed as the instructions when each request is
			// issued.
			string instructions = textSubstitutionParamArrayList[1];

            // Track the Start of the Workflow
            if(this.broadcastId==-1)
            {
                // Single Targeted Activity
                TrackData(new UserActionTrackData(users[0], Name, title, string.Format(CultureInfo.CurrentCulture, "Requesting document print of '{0}' from  '{1}'.", title, users[0].FriendlyName)));
            }else
            {
                // Broadcast Activity
                TrackData(new UserActionTrackData(instanceData.InstanceOwner, Name, title, string.Format(CultureInfo.CurrentCulture, "Broadcasting request for document print of '{0}' to '{1}' users.", title, this.User)));
            }

            // Check to see if a Collection Name has been specified as well as if the SourcObject of the Workflow 
            // is a IDocumentInfoDescriptor
            if (string.IsNullOrEmpty(this.Collection) == false || instanceData.SourceObject is IDocumentInfoDescriptor)
            {
                // Get the List of Documents
                List<IDocumentInfoDescriptor> documentInfos = this.DocumentDescriptors;

                // Check to see if the Document Descriptors list has not been populated
                if (documentInfos == null || documentInfos.Count == 0)
                {
                    // Return a Closed status
                    return ActivityExecutionStatus.Closed;
                }

                // For each user in the User list create a new Document Print Activity Request and issue it
                foreach (IUserInfo user in users)
                {
                    // Create the Print Request
                    IActivityRequestInfo request = new DocumentPrintActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instanceData.SourceObject, this.Broadcast, this.broadcastId, user, documentInfos);
                    // Check to see if the Request was not issued
                    if (WorkflowInstanceDataManager.Instance.IssueRequest(this, request, instructions) == false)
                    {
                        // Return a Closed status
                        return ActivityExecutionStatus.Closed;
                    }
                    // Confirm the request and check to ensure that we are continuing to Execute
                    ActivityExecutionStatus status = ConfirmRequest(context, request);
                    // Stop at the first user whose confirmation does not leave the activity
                    // executing; users later in the list get no print request.
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        // Requests already issued to earlier users remain in place when this
                        // returns.
                        return status;
                    }
                }

                // return the executing status
                return ActivityExecutionStatus.Executing;
            }
            else
            {
                // Iterate through the users and create a document select request for each
                foreach (IUserInfo user in users)
                {
                    // Create an Activity Request
                    IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, title, 
                                                                                         WorkflowInstanceId, instanceData.SourceObject, this.Broadcast, this.broadcastId, user, this.Mandatory);
                    // Issue the request and check to see if it has issued
                    if (WorkflowInstanceDataManager.Instance.IssueRequest(this, request, instructions) == false)
                    {
                        // Return a Closed status
                        return ActivityExecutionStatus.Closed;
                    }
                    // Confirm the request and check to ensure that we are continueing to execute
                    ActivityExecutionStatus status = ConfirmRequest(context, request, PrintDocumentsProvided);
                    // The select request carries Mandatory, and its result reaches
                    // PrintDocumentsProvided; stop at the first user whose confirmation does not
                    // stay executing.
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        // Users later in the list get no select request after this early return.
                        return status;
                    }
                }

                // Return that we are executing
                return ActivityExecutionStatus.Executing;
            }
        }


        /// <summary>
        /// Prints the documents provided.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Workflow.ComponentModel.QueueEventArgs"/> instance containing the event data.</param>
        private void PrintDocumentsProvided(object sender, QueueEventArgs e)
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
                    // The activity is closed because no queue means no selection result to act on.
                    return;
                }
                // Get the Workflow Instance Data
                WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                // Check to see if the Instance Data has not been populated
                if (instanceData == null)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // Without instance data, substitution and the request's source object are
                    // unavailable, so the activity is closed.
                    return;
                }
                // Get the User we will be assigning the Document Print Activity to
                IUserInfo assignedUser = AssignedUser;
                // Check to see if the Assigned User is invalid
                if (assignedUser == null || assignedUser.ID == UserInfo.EmptyUser.ID)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // The empty user counts as unassigned, so a print request is never issued to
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
                    // A dequeued item that is not an activity request closes the activity instead
                    // of throwing.
                    return;
                }
                // Get the list of documents that should be printed
                List<IDocumentInfo> documentInfos = request.Result as List<IDocumentInfo>;
                // Check to see if the documents list is invalid
                if (documentInfos == null || documentInfos.Count == 0)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // An empty selection closes the activity instead of issuing a print request
                    // with no documents.
                    return;
                }
                // Create a list of Documents Info Descriptors
                List<IDocumentInfoDescriptor> documetInfoDescriptors = new List<IDocumentInfoDescriptor>();
                // Iterate through the Documents and add a new Descriptor to the list
                foreach (IDocumentInfo documentInfo in documentInfos)
                {
                    // Each selected document becomes a descriptor, because the print request takes
                    // descriptors.
                    documetInfoDescriptors.Add(new DocumentInfoDescriptor(documentInfo));
                }
                // Check to see if the descriptors list has not be populated
                if (documetInfoDescriptors.Count == 0)
                {
                    // Close the Workflow
                    context.CloseActivity();
                    // After the non-empty check above this cannot be true, but it keeps the print
                    // request from ever being issued with no documents.
                    return;
                }

                // Make sure to perform Text Subsitution for the Title and Description before creatuing the print job list
                List<string> textSubstitutionParamArrayListV2 = new List<string> { this.Title, this.Description };
                // Substitution runs again because this handler runs later, from the queue event,
                // and does not share the earlier locals.
                textSubstitutionParamArrayListV2 = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, textSubstitutionParamArrayListV2, null, null);
                string titleV2 = textSubstitutionParamArrayListV2[0];
                string instructionsV2 = textSubstitutionParamArrayListV2[1];
                
                // Create a new Document Print Request passing the descriptors to the request
                request = new DocumentPrintActivityRequestInfo(UidGenerater.Instance.Next, titleV2, WorkflowInstanceId, instanceData.SourceObject, NO_BROADCAST, NO_BROADCAST_ID, assignedUser, documetInfoDescriptors);
                // Issue the Print Request and check to see if it was not issued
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
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }
        #endregion

        #region Designer generated code

        #region Private Members

        /// <summary>
        /// Denotes if the print is mandatory.
        /// </summary>
        public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(DocumentPrintActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Print Document";
            // Set the Mandatory Bit
            Mandatory = true;

        }

        #endregion

    }
}
