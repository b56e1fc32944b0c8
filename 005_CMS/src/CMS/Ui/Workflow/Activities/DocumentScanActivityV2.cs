/*
 * Defines a workflow step that asks users to scan documents for the workflow's source object and,
 * when a collection name is set, records the scanned documents under that collection. After the
 * inherited user resolution, ContinueAfterUserResolve substitutes text into the title and
 * description, tracks the request, then issues and confirms one DocumentScanActivityRequestInfo
 * per resolved user, carrying Count and Mandatory. With a non-empty Collection the confirmation is
 * wired to DocumentsScannedConfirmed, which dequeues the completed request, tracks the confirming
 * user and saves each resulting document ID against the instance and collection before closing the
 * activity. Exceptions in either path are logged and end the activity rather than propagating.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;
using CMS.Data.Workflow;
using System.ComponentModel;
using System.Drawing.Design;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.DataDriven.Archive;
using CMS.Data.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities {
    /// <summary>
    /// The validator attribute ties this activity to DocumentScanActivityValidatorV2, which
    /// enforces the count rule and the broadcast and user-selection rules at design time.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(DocumentScanActivityValidatorV2))]
    [Designer(typeof(DocumentScanActivityDesigner))]
    public class DocumentScanActivityV2 : AActivityV2 {
        #region dependencies 
        /// <summary>
        /// These three properties back the designer-editable settings. Their getters convert
        /// whatever is stored, so an unset Collection reads as an empty string, an unset Count as 1
        /// and an unset Mandatory as false.
        /// </summary>
        public static DependencyProperty CollectionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Collection", typeof(string), typeof(DocumentScanActivityV2));
		public static DependencyProperty CountProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Count", typeof(int), typeof(DocumentScanActivityV2));
        public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(DocumentScanActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        #endregion dependencies 
        #region properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This can be used to define the collection into which the scanned documents will be added.")]
        [DefaultValue("")]
        public string Collection {
            get {
                object value = GetValue(CollectionProperty);
                return value == null ? string.Empty : Convert.ToString(value);
            }
            set {
                SetValue(CollectionProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the number of documents that must be scanned, entering a value of '0' indicates that the user will be prompted for the number of documents to be scanned.")]
        public int Count {
            get {
                object value = GetValue(CountProperty);
                return value == null ? 1 : Convert.ToInt32(value);
            }
            set {
                SetValue(CountProperty, value);
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not it is mandatory for the User to scan at least one document.")]
        [DefaultValue("")]
        public bool Mandatory {
            get {
                object value = GetValue(MandatoryProperty);
                return value == null ? false : Convert.ToBoolean(value);
            }
            set {
                SetValue(MandatoryProperty, value);
            }
        }

        [Browsable(false)]
        public override string Category {
            get {
                return "Documents";
            }
        }

        /// <summary>
        /// Gets a hierarchical list of types to which this Activity inherits. This provides a mechanism for profiles to map activities back to their originating Activity.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry {
            get {
                // Adds DocumentScanActivity to the list obtained from base.Ancestry, after every
                // entry the base class supplies.
                List<Type> types = base.Ancestry;
                types.Add(typeof(DocumentScanActivity));
                return types;
            }
        }
        #endregion properties
        #region Constructors
		public DocumentScanActivityV2() {
			InitializeComponent();
        }
        #endregion Constructors
        #region Methods
        public override bool IsEnabled {
            get {
                // Whether the activity is offered depends on the boolean setting under this key,
                // with true passed as the fallback argument.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentscan.activity", true);
            }
        }

        /// <summary>
        /// Wraps the real work so that any exception is logged and the activity reports Closed
        /// instead of faulting the workflow.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context) {
            try {
                return ContinueAfterUserResolveSafe(context);
            } catch (Exception e) {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context) {
            // Users comes from the inherited user resolution. With nobody to ask, the step
            // finishes at once without issuing any request.
            List<IUserInfo> users = Users;
			if (users == null || users.Count == 0) {
				return ActivityExecutionStatus.Closed;
			}

            // The instance record supplies the source object for text substitution and for the
            // requests, and the owner for broadcast tracking. If it is missing, the step closes.
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null) {
				return ActivityExecutionStatus.Closed;
            }

			// Title and Description are substituted together as a two-item list, so index 0 is
			// read back as the title and index 1 as the description. Reordering the list would
			// swap them.
			List<string> message = new List<string> { Title, Description };

			message = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, message);		
			string title = message[0];
			string description = message[1];

            // A broadcastId of -1 is logged as a request to the first resolved user; any other
            // value is logged against the instance owner as a broadcast.
            if (broadcastId == -1) {
                TrackData(new UserActionTrackData(users[0], Name, title, string.Format("Requesting document scan of '{0}' from  '{1}'.", title, users[0].FriendlyName)));
            } else {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, string.Format("Broadcasting request for document scan of '{0}' to '{1}' users.", title, User)));
            }

            // One request is issued per resolved user. If issuing fails, the activity closes. If
            // confirming returns anything but Executing, that status is returned at once, so later
            // users in the list receive no request.
            foreach (IUserInfo user in users) {
                // Each request gets a fresh id from UidGenerater and carries the required Count
                // and the Mandatory flag, along with the broadcast settings and the target user.
                IActivityRequestInfo request = new DocumentScanActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId,user, Count, Mandatory);
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description)) {
                    return ActivityExecutionStatus.Closed;
                }
                // DocumentsScannedConfirmed is attached only when Collection is set, because its
                // work beyond tracking is saving the scanned documents into that collection.
                // Without a collection, the plain ConfirmRequest overload is used.
                ActivityExecutionStatus status = string.IsNullOrEmpty(Collection) ? ConfirmRequest(context, request)   
                                                                                  : ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(DocumentsScannedConfirmed));
                if (status != ActivityExecutionStatus.Executing) {
                    return status;
                }
            }
            // Returning Executing keeps the activity open while the issued requests are
            // outstanding.
            return ActivityExecutionStatus.Executing;
		}

		/// <summary>
		/// This is the queue callback for a completed scan request. It expects the sender to be the
		/// ActivityExecutionContext, and every exit path closes the activity, whether or not
		/// documents were saved.
		/// </summary>
		private void DocumentsScannedConfirmed(object sender, QueueEventArgs e) {
			try {
				ActivityExecutionContext context = sender as ActivityExecutionContext;

                WorkflowQueue queue = GetQueue(context, e.QueueName);
				if (queue == null) {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					context.CloseActivity();
					return;
				}
				// Detaching the handler before dequeuing stops a later item on the same queue from
				// running this save logic a second time.
				queue.QueueItemAvailable -= new EventHandler<QueueEventArgs>(DocumentsScannedConfirmed);

				// The queue item is expected to be the completed request itself. If it is anything
				// else, the activity closes without tracking or saving.
				IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
                RemoveQueue(context, e.QueueName);
				if (request == null) {
					context.CloseActivity();
					return;
				}                
                // The user who handled the request is looked up by queue name. An INVALID_ID
                // result, or an ID that no longer resolves to a user, falls back to the workflow
                // instance owner for tracking.
                int userId = ActivityRequestPersistence.Instance.GetRequestUserId(e.QueueName.ToString());
				IUserInfo user = userId == InfoBase.INVALID_ID ? WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId) : UserMgmtSingleton.Session.GetUserByID(userId);
				if (userId != InfoBase.INVALID_ID && user == null) {
					user = WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId);					
				}				
                TrackData(new UserActionTrackData(user, Name, Title, string.Format("Request Confirmed.")));

                // When there is no assigned user, or it is the empty placeholder user, saving is
                // skipped and the activity simply closes.
                IUserInfo assignedUser = AssignedUser;
                if(assignedUser == null || assignedUser.ID == UserInfo.EmptyUser.ID) {
					context.CloseActivity();
					return;
				}

				WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (instance == null) {
					context.CloseActivity();
					return;
				}

                // The request's Result holds the scanned documents as a list of IDocumentInfo, and
                // a null or empty list saves nothing. Each document ID is saved under this
                // instance ID and the Collection name; for example, three scanned documents
                // produce three saves with the same instance and collection.
                List<IDocumentInfo> newDocuments = request.Result as List<IDocumentInfo>;
				if (newDocuments != null && newDocuments.Count > 0 ) {
					foreach (IDocumentInfo doc in newDocuments) {
                        NewDocumentCollectionPersistence.Instance.Save(instance.InstanceId, Collection, doc.ID);
					}
				}
				RemoveQueue(context, e.QueueName);
				context.CloseActivity();
			} catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
				ActivityExecutionContext context = sender as ActivityExecutionContext;
				if (context != null) {
					context.CloseActivity();
				}
			}
		}
		#endregion Methods


        /// <summary>
        /// Sets the toolbox name and default title to 'Scan Document' and makes scanning mandatory
        /// by default, replacing the false that an unset Mandatory would read as.
        /// </summary>
        void InitializeComponent() {
            Title = toolboxName = "Scan Document";
            Mandatory = true;
        }

    }
}
