/*
 * Asks the resolved users to import documents, sending each user a
 * DocumentImportActivityRequestInfo that carries the Clean and Mandatory settings.
 * ContinueAfterUserResolve tracks the request, issues and confirms one request per user, and
 * leaves the activity Executing while it waits. When Collection is set, confirmation goes through
 * DocumentsImportedConfirmed. That method dequeues the confirmed request, saves the id of each
 * returned document under the workflow instance and collection name, and closes the activity.
 * DocumentForeachActivityV2 reads those saved ids back with NewDocumentCollectionPersistence.Find
 * to choose its templates.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Data.Workflow;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;


namespace CMS.Ui.Workflow.Activities
{
    #region Activity

    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(DocumentImportActivityValidatorV2))]
    [Designer(typeof(DocumentImportActivityDesigner))]
    public class DocumentImportActivityV2 : AActivityV2
    {
        /// <summary>
        /// When empty, requests are confirmed without the local handler and no document ids are
        /// recorded. When set, it names the per-instance collection that DocumentsImportedConfirmed
        /// fills.
        /// </summary>
        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(DocumentImportActivityV2));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This can be used to define the collection into which the imported documents will be added.")]
        [DefaultValue("")]
        public string Collection
        {
            get
            {
                object o = GetValue(CollectionProperty);
                return o != null ? Convert.ToString(o) : string.Empty;
            }

            set { SetValue(CollectionProperty, value); }
        }

        /// <summary>
        /// Registered as metadata and passed to each request. An unset value reads as false.
        /// </summary>
        public static readonly DependencyProperty CleanProperty = DependencyProperty.Register("Clean", typeof(bool), typeof(DocumentImportActivityV2), new System.Workflow.ComponentModel.PropertyMetadata(DependencyPropertyOptions.Metadata));
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not the imported document should be deleted from it original location after it has been imported.")]
        [DefaultValue("")]
        public bool Clean
        {
            get
            {
                object o = GetValue(CleanProperty);
                return o != null && Convert.ToBoolean(o);
            }

            set { SetValue(CleanProperty, value); }
        }

        /// <summary>
        /// Passed to each request alongside Clean. InitializeComponent sets it to true, so new
        /// activities start mandatory.
        /// </summary>
        public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(DocumentImportActivityV2), new System.Workflow.ComponentModel.PropertyMetadata(DependencyPropertyOptions.Metadata));
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not it is mandatory for the User to import at least one document.")]
        [DefaultValue("")]
        public bool Mandatory
        {
            get
            {
                object o = GetValue(MandatoryProperty);
                return o != null && Convert.ToBoolean(o);
            }

            set { SetValue(MandatoryProperty, value); }
        }

        /// <summary>
        /// This is a helper accessor. It assumes that the grouping of the activity is being used to reflect it's bet fit within a category.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get { return "Documents"; }
        }

        /// <summary>
        /// Adds DocumentImportActivity to the list returned by the base class, so this type is
        /// listed with that activity as an ancestor.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(DocumentImportActivity));
                return ancestry;
            }
        }

        public DocumentImportActivityV2()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Reads the configuration flag and treats a missing setting as enabled.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentimport.activity", true);
            }
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Any exception from the real work is logged and turned into Closed instead of escaping.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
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
        /// Returns Closed when there are no users, no instance data, or a request cannot be issued.
        /// Returns any status other than Executing that ConfirmRequest gives, and Executing once
        /// every user's request is awaiting confirmation.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<IUserInfo> users = Users;
            if ((users == null) || (users.Count == 0))
                return ActivityExecutionStatus.Closed;

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
                return ActivityExecutionStatus.Closed;

            List<string> textsubst = new List<string>() { Title, Description };
            textsubst = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, textsubst, null, null);
            string title = textsubst[0];
            string description = textsubst[1];

            // When broadcastId is -1, the tracking entry names the first user. Otherwise it is
            // recorded against the instance owner with a broadcast message.
            if (broadcastId == -1)
                TrackData(new UserActionTrackData(users[0], this.Name, title, string.Format("Requesting document import of '{0}' from  '{1}'.", title, users[0].FriendlyName)));
            else
                TrackData(new UserActionTrackData(data.InstanceOwner, this.Name, title, string.Format("Broadcasting request for document import of '{0}' to '{1}' users.", title, User)));

            // obtain the users to whom we will address our request
            foreach (IUserInfo user in users)
            {
                // Each user gets a separate request with a fresh id from
                // UidGenerater.Instance.Next, carrying the substituted title, the source object
                // and the Clean and Mandatory settings.
                IActivityRequestInfo request = new DocumentImportActivityRequestInfo(UidGenerater.Instance.Next,title, WorkflowInstanceId, data.SourceObject, Broadcast, broadcastId, user, Clean, Mandatory);
                // A failure stops the loop, but requests already issued to earlier users remain
                // issued.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                    return ActivityExecutionStatus.Closed;

                // The three-argument overload registers DocumentsImportedConfirmed for the request
                // queue, which is needed only when there is a collection to fill.
                ActivityExecutionStatus @event = string.IsNullOrEmpty(Collection) ? ConfirmRequest(context, request) : ConfirmRequest(context, request, DocumentsImportedConfirmed);
                // Any status other than Executing ends the loop early, so later users get no
                // request.
                if (@event != ActivityExecutionStatus.Executing)
                    return @event;
            }

            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// Runs when a confirmed request reaches this activity's queue. Every path closes the
        /// activity; an exception is logged first.
        /// </summary>
        private void DocumentsImportedConfirmed(object sender, QueueEventArgs e)
        {
            try
            {
                // get some objects that we will need
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                // A missing queue is logged and closes the activity, with nothing saved.
                WorkflowQueue q = GetQueue(context, e.QueueName);
                if (q == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                // unbind and grab the object in the queue
                q.QueueItemAvailable -= new EventHandler<QueueEventArgs>(DocumentsImportedConfirmed);
                // The handler is unbound before this dequeue, so the same queue does not trigger
                // it again. An item that is not an IActivityRequestInfo leads to closing without
                // saving.
                IActivityRequestInfo request = q.Dequeue() as IActivityRequestInfo;

                // memory clean
                RemoveQueue(context, e.QueueName);

                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }

                //ok... now the company has chosen whom to associate the completion of this request with
                int userid = ActivityRequestPersistence.Instance.GetRequestUserId(e.QueueName.ToString());
                // The tracking owner is the user recorded for the request. When no user is
                // recorded, or the recorded id no longer resolves to a user, the workflow instance
                // owner is used instead.
                IUserInfo owner = (userid == InfoBase.INVALID_ID) ? WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId) : UserMgmtSingleton.Session.GetUserByID(userid);
                if ((userid != InfoBase.INVALID_ID) && (owner == null))
                    owner = WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId);

                // track data
                TrackData(new UserActionTrackData(owner, this.Name, Title, "Request Confirmed."));

                // get the assigned user
                IUserInfo assignedUser = AssignedUser;
                // Without an assigned user, or with the empty user, the activity closes before any
                // document id is saved.
                if ((assignedUser == null) || (assignedUser.ID == UserInfo.EmptyUser.ID))
                {
                    context.CloseActivity();
                    return;
                }

                // get the identified workflow
                WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                if (data == null)
                {
                    context.CloseActivity();
                    return;
                }

                // get the responnse
                List<IDocumentInfo> documents = request.Result as List<IDocumentInfo>;
                // The result must be a List of IDocumentInfo. A null, other-typed or empty result
                // saves nothing. Each document id is saved with the instance id and Collection, so
                // imported documents 12 and 15 become two entries under the same collection.
                if (documents != null && documents.Count != 0)
                {
                    foreach (IDocumentInfo document in documents)
                    {
                        NewDocumentCollectionPersistence.Instance.Save(data.InstanceId, Collection, document.ID);
                    }
                }

                RemoveQueue(context, e.QueueName);
                context.CloseActivity();

            }
            catch (Exception eX)
            {
                CMSLogger.Logger.Error(eX);
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets the default title and toolbox name, and makes importing at least one document
        /// mandatory by default.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Import Document";
            Mandatory = true;
        }

        #endregion
    }

    #endregion

    #region Designer

    #endregion
}
