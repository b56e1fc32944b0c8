using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Business.Util;
using CMS.Business.Archive;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Request one or more documents to be scanned should only ever be run on case, or document result instance, the result returned from executing the activity is the list of archive ids, these can then be used passed onto something else
    /// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
    [Designer(typeof(DocumentScanActivityDesigner), typeof(IDesigner))]
    [ActivityValidator(typeof(DocumentScanActivityValidator))]
    public class DocumentScanActivity : AActivity
    {
        #region DependencyProperty Definitions

        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(DocumentScanActivity));

        public static DependencyProperty CountProperty = DependencyProperty.Register("Count", typeof(int), typeof(DocumentScanActivity));

        public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(DocumentScanActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        #endregion

        #region Public properties

        /// <summary>
        /// This can be used to define the collection into which the scanned documents will be added.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This can be used to define the collection into which the scanned documents will be added.")]
        [DefaultValue("")]
        public string Collection
        {
            get
            {
                object v = GetValue(CollectionProperty);

                // An unset collection reads as an empty string, never null, so the check in
                // ContinueAfterUserResolve only needs to test for empty.
                return (v != null) ? Convert.ToString(v) : string.Empty;
            }
            set
            {
                SetValue(CollectionProperty, value);
            }
        }

        /// <summary>
        /// This is the number of documents that must be scanned, entering a value of '0' indicates that the user will be prompted for the number of documents to be scanned.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the number of documents that must be scanned, entering a value of '0' indicates that the user will be prompted for the number of documents to be scanned.")]
        public int Count
        {
            get
            {
                object v = GetValue(CountProperty);
                // A value of 0 is kept as is and passed on with the scan request, where it stands
                // for prompting the user for the number of documents; the fallback of 1 applies
                // only when no value has been stored.
                return (v != null) ? Convert.ToInt32(v) : 1;
            }
            set
            {
                SetValue(CountProperty, value);
            }
        }

        /// <summary>
        /// This indicates whether or not it is mandatory for the User to scan at least one document.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not it is mandatory for the User to scan at least one document.")]
        [DefaultValue("")]
        public bool Mandatory
        {
            get
            {
                object v = GetValue(MandatoryProperty);
                // Unset reads as false, but the constructor always sets true, so a newly created
                // activity is mandatory unless the designer clears it.
                return (v != null) ? Convert.ToBoolean(v) : false;
            }
            set
            {
                SetValue(MandatoryProperty, value);
            }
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

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentScanActivity()
		{
			InitializeComponent();
		}

        #endregion

        #region AbstractActivity methods

        /// <summary>
        /// The Activity is enabled if the configuration
        /// setting "cms.workflow.documentscan.activity" is defined and equal to 'true'
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                bool result = true;
                // A missing setting counts as enabled; only an explicit false turns the activity
                // off.
                result = CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentscan.activity", true);

                return result;
            }
        }

        /// <summary>
        /// Execute method override
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            // When no user is known yet, the base class resolves one first and later calls
            // ContinueAfterUserResolve, which looks the user up again rather than trusting this
            // call.
            return (userInfo == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context));
        }

        /// <summary>
        /// Execute after the required user has been resolved.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                // The user was already requested once, so failing again here cancels instead of
                // asking again.
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                // A missing instance record closes the activity quietly; there is nothing to issue
                // the scan request against.
                return ActivityExecutionStatus.Closed;
            }

            TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("Requesting scan for '{0}' by '{1}'.", workflowInstance.SourceObject.Name, userInfo.FriendlyName)));

            // Count and Mandatory are read at this point, so later property changes do not affect
            // a request that has already been issued.
            IActivityRequestInfo scanRequest = new DocumentScanActivityRequestInfo(UidGenerater.Instance.Next, Title, WorkflowInstanceId, workflowInstance.SourceObject, userInfo, Count, Mandatory);
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, scanRequest))
            {
                // A request that could not be issued closes the activity rather than leaving it
                // waiting for a reply that will never arrive.
                return ActivityExecutionStatus.Closed;
            }

            // This activity will be responsible for moving the documents into the collection if a collection name has been provided.
            if (string.IsNullOrEmpty(Collection))
            {
                // With no collection, the activity only waits for confirmation; the scanned
                // documents are not filed anywhere by this activity.
                return ConfirmRequest(context, scanRequest);
            }

            // With a collection, the handler below receives the confirmed request and files each
            // scanned document into that collection.
            return ConfirmRequest(context, scanRequest, new EventHandler<QueueEventArgs>(DocumentsScannedConfirmed));
        }


        /// <summary>
        /// Runs when the confirmed scan request arrives on the queue; every path ends by closing
        /// the activity so the workflow never stays blocked here.
        /// </summary>
        void DocumentsScannedConfirmed(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext scanContext = sender as ActivityExecutionContext;

            WorkflowQueue queue = GetQueue(scanContext, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                scanContext.CloseActivity();
                return;
            }

            // The handler is detached before dequeuing so that it cannot run a second time for the
            // same queue.
            queue.QueueItemAvailable -= DocumentsScannedConfirmed;

            // This will get the queue item that we were waiting for.
            IActivityRequestInfo entryRequest = queue.Dequeue() as IActivityRequestInfo;

            // The queue is removed before the user and instance checks, so an early return below
            // does not leave it behind.
            RemoveQueue(scanContext, e.QueueName);

            if (entryRequest == null)
            {
                scanContext.CloseActivity();
                return;
            }


            TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Title, string.Format("Request Confirmed.")));

            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (userInfo == null)
            {
                scanContext.CloseActivity();
                return;
            }

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                scanContext.CloseActivity();
                return;
            }

            // Add the documents to the collection.
            List<IDocumentInfo> results = entryRequest.Result as List<IDocumentInfo>;
            // A null or non-list result, or an empty list, files nothing and the activity still
            // closes normally.
            if (results != null && results.Count > 0)
            {
                foreach (IDocumentInfo document in results)
                {
                    // Each document is saved against this workflow instance and the collection
                    // name, one record per document id.
                    NewDocumentCollectionPersistence.Instance.Save(workflowInstance.InstanceId, Collection, document.ID);
                }
            }

            // The queue was already removed above; this second removal happens on the success path
            // only.
            RemoveQueue(scanContext, e.QueueName);

            scanContext.CloseActivity();
        }

        #endregion

        /// <summary>
        /// The master session.
        /// </summary>
        private IDocumentMgmtSession ArchiveSession
        {
            get { return DocumentMgmtSessionSingleton.MasterSession; }
        }

		/// <summary>
		/// Initialise the component and any other parameters to initial values.
		/// </summary>
		private void InitializeComponent()
		{
            Title = toolboxName = "Scan Document";
            Mandatory = true;
		}
	}

    /// <summary>
    /// Some basic validation to ensure that Workflow Activities will behave well.
    /// </summary>
    public class DocumentScanActivityValidator : ActivityValidator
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

            DocumentScanActivity activity = obj as DocumentScanActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the DocumentScanActivity", "obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // Checks are made only once the activity sits in a workflow, not when it stands alone
            // on the toolbox.
            if (activity.Parent != null)
            {
                // Zero is allowed and means the user is prompted; only negative counts are
                // rejected.
                if (activity.Count < 0)
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - You must provide either a number of scans, or a value of 0 to indicate that they user should be prompted.", activity.Title), 0));
                }
            }

            return validationErrors;
        }
    }

    /// <summary>
    /// Document Scan designer
    /// </summary>
    [ActivityDesignerTheme(typeof(DocumentScanActivityTheme))]
    public class DocumentScanActivityDesigner : AActivityDesigner
    {
    }

    /// <summary>
    /// Document Scan theme
    /// </summary>
    public class DocumentScanActivityTheme : ActivityDesignerTheme
    {
        /// <summary>
        /// Default colour theme
        /// </summary>
        public DocumentScanActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.Color.WhiteSmoke;
            this.BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#DC143C");
            this.BorderColor = System.Drawing.Color.Gray;
        }
    }
}
