/*
 * Sets a chosen status on the documents a workflow step targets, synchronously and without sending
 * a request to any user. After user resolution it checks that a status is configured and that
 * documents can be found, either through the inherited Collection or because the source object is
 * a document descriptor. It then updates each document through the master document session and
 * tracks the outcome per document. The step ends Closed on every path, whether updates succeed,
 * fail or are skipped.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Workflow;
using System.ComponentModel;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.Ui.Workflow.Editors;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.Workflow.Activities {
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(UpdateActivityValidatorV2))]
    [Designer(typeof(UpdateActivityDesigner))]
    [Description("This Activity will change the status of a document to a particular value. Note, that in order for this Activity to run correctly the User must have the document checked out.")]
    public class DocumentStatusActivityV2 : ADocumentActivityV2 {

        /// <summary>
        /// Holds the selected DocumentStatusAttribute. The getter casts the stored value directly,
        /// so an unset status reads as null, which both the validator and the run-time check treat
        /// as not configured.
        /// </summary>
        public static DependencyProperty StatusProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(DocumentStatusActivityV2));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DocumentStatusTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the Document.")]
        public DocumentStatusAttribute Status {
            get {
                return (DocumentStatusAttribute)GetValue(StatusProperty);
            }
            set {
                SetValue(StatusProperty, value);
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
                List<Type> types = base.Ancestry;
                // Adds DocumentStatusActivity to the list obtained from base.Ancestry.
                types.Add(typeof(DocumentStatusActivity));
                return types;
            }
        }

        #region Constructors
		public DocumentStatusActivityV2() {
			InitializeComponent();
        }
        #endregion Constructors

        #region Methods
        public override bool IsEnabled {
            get {
                // Whether the activity is offered depends on the boolean setting under this key,
                // with true passed as the fallback argument.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentstatus.activity", true);
            }
        }

        /// <summary>
        /// Any exception from the update work is logged and the activity reports Closed instead of
        /// faulting the workflow.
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
            // Users is used here only for tracking: the first resolved user is named in the
            // per-document messages. An empty list therefore ends the step before any update.
            List<IUserInfo> users = Users;
			if (users == null || users.Count == 0) {
				return ActivityExecutionStatus.Closed;
			}

            // A missing status, or a StatusId of -1, means there is nothing to set. This matches
            // the rule UpdateActivityValidatorV2 enforces at design time.
            if (Status == null || Status.StatusId == -1) {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null) {
				return ActivityExecutionStatus.Closed;
			}

			List<string> message = new List<string> { Title, Description };

			message = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, message);		
			string title = message[0];
            string description = message[1];

            List<IDocumentInfo> docs = new List<IDocumentInfo>();
            // Documents can be found only through a named Collection or from a source object that
            // is itself a document descriptor. With neither, the step closes without reading
            // Documents.
            if (string.IsNullOrEmpty(Collection) && !(instance.SourceObject is IDocumentInfoDescriptor)) {
                return ActivityExecutionStatus.Closed;
            }
            // Documents supplies the target documents; a null or empty result closes the step.
            docs = Documents;
            if (docs == null || docs.Count == 0) {
                return ActivityExecutionStatus.Closed;
            }

            // Each document is updated independently. A failed Update is tracked and the loop
            // moves on, so one failure does not stop the rest. On success, the instance returned
            // through the ref argument replaces the list entry.
            for (int i = 0; i < docs.Count; i++) {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("Updating status for '{0}' to '{1}' for '{2}'.", instance.SourceObject.Name, Status.StatusName, users[0].FriendlyName)));
                IDocumentInfo doc = docs[i];
                doc.Status = Status.StatusId;
                if (!DocumentMgmtSessionSingleton.MasterSession.Update(ref doc)) {
                    TrackData(new UserActionTrackData(users[0], Name, title, string.Format("It was not possible to update the status of '{0}' to '{1} at this time.", doc.Name, Status.StatusName)));
                } else {
                    docs[i] = doc;
                    TrackData(new UserActionTrackData(users[0], Name, title, string.Format("'{0}' status set to '{1}'.", doc.Name, Status.StatusName)));
                }
            }
			return ActivityExecutionStatus.Closed;
        }
        #endregion Methods


        /// <summary>
        /// Collection starts empty, so by default only a source object that is a document
        /// descriptor leads to an update.
        /// </summary>
        void InitializeComponent() {
            Title = toolboxName = "Document Status";
            Collection = string.Empty;
        }
    }
}
