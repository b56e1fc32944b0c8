/*
 * Gathers written feedback on a workflow's source object from a set of users and files the
 * collected comments as a Word document in a chosen folder. ContinueAfterUserResolve either picks
 * the feedback users directly (User or Team) or, for Ask, sends a select-users request whose reply
 * arrives in GetFeedbackUsersIdentified. ContinueGetFeedbackUsersIdentified then persists a new
 * feedback id, starts one dynamic child workflow per feedback user and listens on each child's
 * queue. GetFeedbackCompleted runs as each child finishes; once nobody is pending, it asks for a
 * document title and folder. GetFeedbackDocumentIdentified builds and imports the document. These
 * steps share the feedback id stored under FEEDBACKID in the instance attributes and the rows held
 * by GetFeedbackPersistence; the validator checks property combinations when the workflow is
 * compiled.
 */
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Security.Shared;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Security;
using CMS.Ui.Workflow.Editors;
using Aspose.Words;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Windows.Forms;
using System.Xml;
using System.Text;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Attaches the designer, the toolbox item and GetFeedbackActivityValidatorV2, so invalid
    /// property combinations are reported when the workflow is compiled.
    /// </summary>
    [Designer(typeof(GetFeedbackDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidatorAttribute(typeof(GetFeedbackActivityValidatorV2))]
    public class GetFeedbackActivityV2 : AActivityV2
    {
        /// <summary>
        /// Registered with the Metadata option, so in Windows Workflow Foundation the value is set
        /// in the designer and cannot be changed while an instance runs.
        /// </summary>
        public static readonly DependencyProperty FeedbackTitleProperty = DependencyProperty.Register("FeedbackTitle", typeof(System.String), typeof(GetFeedbackActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.MultiLineTextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This is the question that will be asked of the user in order to get their feedback.")]
        [DefaultValue("")]
        public string FeedbackTitle
        {
            get
            {
                return ((string)(this.GetValue(GetFeedbackActivityV2.FeedbackTitleProperty)));
            }
            set
            {
                this.SetValue(GetFeedbackActivityV2.FeedbackTitleProperty, value);
            }
        }

        /// <summary>
        /// Also a Metadata property; its value picks the branch taken in
        /// ContinueAfterUserResolveSafe.
        /// </summary>
        public static readonly DependencyProperty UsersProperty = DependencyProperty.Register("Users", typeof(CMS.Ui.Workflow.Activities.FeedbackUserSource), typeof(GetFeedbackActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This determines how to identify the users for the feedback. When set to Team it signifies that all current team members must give feedback. When set to Ask it signifies that the user associated with the activity will be prompted to choose the team members to provide feedback. When set to User it signifies that only the associated user is required to give feedback.")]
        [DefaultValue("")]
        public FeedbackUserSource Users
        {
            get
            {
                return ((FeedbackUserSource)(this.GetValue(GetFeedbackActivityV2.UsersProperty)));
            }
            set
            {
                this.SetValue(GetFeedbackActivityV2.UsersProperty, value);
            }
        }

        /// <summary>
        /// Method returns true if Activity is enabled for use and false if it is commented out in the config file. 
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Reads the configuration switch, passing true as the fallback value.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.getfeedback.activity", true);
            }
        }

        /// <summary>
        /// Used to determine the ancestry (in terms of base types) of this activity.
        /// </summary>
        /// <remarks>
        /// This will be used for serialization and deserialization.
        /// Please do alter this if you do change the inheritance hierarchy for this activity.
        /// </remarks>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Appends GetFeedbackActivity after the base types, so the returned list carries
                // this activity's lineage for serialization.
                List<Type> aList = base.Ancestry;
                aList.Add(typeof(GetFeedbackActivity));
                return (aList);
            }
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        public GetFeedbackActivityV2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Happens once users have been identified.
        /// Presents the user with a form to populate the relevant data.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any exception while continuing is logged and the activity reports Closed, so the
            // workflow moves on instead of faulting.
            try
            {
                return (ContinueAfterUserResolveSafe(context));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return (ActivityExecutionStatus.Closed);
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // base.Users is the list of resolved users, not the FeedbackUserSource value of this
            // class's Users property.
            var users = base.Users;
            // With no resolved user there is nobody to ask or to credit, so the activity ends at
            // once.
            if ((users == null) || (users.Count == 0))
            {
                return (ActivityExecutionStatus.Closed);
            }

            // Get the workflow instance data
            WorkflowInstanceData inst = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (inst == null)
            {
                return (ActivityExecutionStatus.Closed);
            }

            // Substitute text with attribute/field values
            var substitutions = new List<string>() { this.Title, this.Description };
            // Results come back in input order and are read by index: 0 is the title and 1 is the
            // description.
            substitutions = DocumentLibraryUtil.Instance.TextSubstitution(inst.SourceObject, substitutions, null, null);
            var title = substitutions[0];
            var description = substitutions[1];

            if (Users == FeedbackUserSource.Ask)
            {
                // With broadcastId at -1 the tracking entry is credited to the first resolved
                // user; otherwise it is credited to the instance owner with broadcast wording.
                if (broadcastId == -1)
                {
                    TrackData(new UserActionTrackData(users[0], Name, title, string.Format("Obtaining the users from which to receive the feedback for '{0}'", inst.SourceObject.Name)));
                }
                else
                {
                    TrackData(new UserActionTrackData(inst.InstanceOwner, Name, title, string.Format("Broadcasting request to obtaining the users from which to receive the feedback for '{0}'.", inst.SourceObject.Name)));
                }

                // Issues one select-users request per resolved user. The activity closes at the
                // first request that cannot be issued or whose confirmation does not report
                // Executing.
                foreach (var user in users)
                {
                    // Issue a request
                    var request = new GetFeedbackUsersActivityRequestInfo(UidGenerater.Instance.Next, string.Format("Select Users - {0}", title), this.WorkflowInstanceId, inst.SourceObject, this.Broadcast, broadcastId, user);
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                    {
                        return (ActivityExecutionStatus.Closed);
                    }

                    // ConfirmRequest registers GetFeedbackUsersIdentified as the handler for the
                    // reply to this request.
                    var status = this.ConfirmRequest(context, request, this.GetFeedbackUsersIdentified);
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        return (status);
                    }
                }

                // Executing keeps the activity open until a reply reaches
                // GetFeedbackUsersIdentified.
                return (ActivityExecutionStatus.Executing);
            }
            else
            {
                var feedbackUsers = new List<IUserInfo>();
                // The first resolved user is always the first feedback user, for both User and
                // Team.
                feedbackUsers.Add(users[0]);

                // Team adds each instance user that has a user object and is not already listed.
                // For example, resolved [A] with instance users [A, B, B] gives [A, B], with
                // matching decided by Contains.
                if (Users == FeedbackUserSource.Team)
                {
                    foreach (var instanceUser in inst.Users)
                    {
                        if ((instanceUser.User != null) && (!feedbackUsers.Contains(instanceUser.User)))
                        {
                            feedbackUsers.Add(instanceUser.User);
                        }
                    }
                }

                // users[0] is the user credited in the tracking entry for starting the feedback.
                return (this.ContinueGetFeedbackUsersIdentified(feedbackUsers, users[0], context));
            }
        }

        /// <summary>
        /// Handles the reply to a select-users request. An exception here is only logged, and the
        /// activity is not closed on that path.
        /// </summary>
        private void GetFeedbackUsersIdentified(object sender, QueueEventArgs e)
        {
            try
            {
                // Get the context and the queue
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                WorkflowQueue queue = GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + (e.QueueName == null ? string.Empty : e.QueueName.ToString()));
                    context.CloseActivity();
                    return;
                }

                // Get the user for which to check availability
                IUserInfo assignedUser = this.AssignedUser;
                // A reply is acted on only while the activity has a real assigned user, not the
                // empty placeholder user.
                if ((assignedUser == null) || (assignedUser.ID == UserInfo.EmptyUser.ID))
                {
                    CMSLogger.Logger.Error("The user is still not available");
                    context.CloseActivity();
                    return;
                }

                // Get the request info class from the queue
                IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }

                // Get the feedback users
                var feedbackUsers = request.Result as List<IUserInfo>;
                // The reply must carry a List<IUserInfo> with at least one entry; anything else
                // closes the activity without starting feedback.
                if ((feedbackUsers == null) || (feedbackUsers.Count == 0))
                {
                    context.CloseActivity();
                    return;
                }

                // The assigned user, not the replying user, is credited in the tracking entry.
                if (this.ContinueGetFeedbackUsersIdentified(feedbackUsers, assignedUser, context) == ActivityExecutionStatus.Closed)
                {
                    context.CloseActivity();
                    return;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Continues to get the feedback users identified.
        /// </summary>
        private ActivityExecutionStatus ContinueGetFeedbackUsersIdentified(List<IUserInfo> feedbackUsers, IUserInfo userInfo, ActivityExecutionContext context)
        {
            // Builds the names for the tracking message; for example, users Ann and Bob give "Ann,
            // Bob".
            var users = new StringBuilder();
            foreach (var user in feedbackUsers)
            {
                if (users.Length > 0)
                {
                    users.Append(", ");
                }

                users.Append(user.FriendlyName);
            }

            // Get the workflow instance data
            WorkflowInstanceData inst = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (inst == null)
            {
                return (ActivityExecutionStatus.Closed);
            }

            // Substitute text with attribute/field values
            var substitutions = new List<string>() { this.Title, this.Description, this.FeedbackTitle };
            // Index 2 holds the substituted FeedbackTitle, used below for each child's title.
            substitutions = DocumentLibraryUtil.Instance.TextSubstitution(inst.SourceObject, substitutions, null, null);
            var title = substitutions[0];
            var description = substitutions[1];

            TrackData(new UserActionTrackData(userInfo, Name, title, string.Format("Obtaining feedback from '{0}'.", users.ToString())));

            // A fresh id identifies this round's feedback rows in GetFeedbackPersistence and in
            // the instance attributes.
            var feedbackId = Guid.NewGuid();

            // Save the feedback info ids against the database for recovery
            GetFeedbackPersistence.Instance.Save(inst.InstanceId, feedbackId, feedbackUsers);

            // Remember the feedback id
            inst.Attributes[FEEDBACKID] = feedbackId.ToString();

            // Save the workflow instance
            WorkflowInstanceDataManager.Instance.SaveInstance(inst);

            // Add the feedback activity for the users
            string runtimeTitle = string.Format("{0} '{1}'", substitutions[2], title);
            foreach (var u in feedbackUsers)
            {
                // Save the workflow template to a file
                string fileName = FileSystemLayer.GetTempFileName(".xoml");
                try
                {
                    RootWorkflowActivity wf = new RootWorkflowActivity();
                    wf.Name = string.Format("Get Feedback from {0}", u.FriendlyName);
                    // Clears the x:Class property so the serialized markup names no code-beside
                    // class.
                    wf.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
                    _GetFeedbackActivity activity = new _GetFeedbackActivity();
                    activity.Title = runtimeTitle;
                    wf.Activities.Add(activity);

                    // Encoding.Default writes the markup in the system's default ANSI code page.
                    XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.Default);
                    WorkflowMarkupSerializer s = new WorkflowMarkupSerializer();
                    s.Serialize(writer, wf);
                    writer.Close();

                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileName + "'");
                }
                catch (Exception)
                {
                    // Failing to build or write the markup ends this method with Closed for the
                    // current user; it does not stop children started in earlier iterations.
                    return (ActivityExecutionStatus.Closed);
                }

                // Start the feedback workflow for the user
                var childInst = WorkflowEngine.Instance.StartDynamic(inst.InstanceId, inst.SourceObject, u, new List<WorkflowInstanceUser>(), fileName);
                WorkflowQueue childQueue = GetQueue(context, childInst.QueueName);
                // A child workflow can finish before this activity subscribes to its queue; its
                // completion item then waits there, and the runtime hands it to GetFeedbackCompleted
                // as it is hooked up, so the handler runs the pending check for it as well.
                childQueue.QueueItemAvailable += new EventHandler<QueueEventArgs>(GetFeedbackCompleted);
            }

            // Executing keeps the activity open while the children run; GetFeedbackCompleted is
            // called as each one finishes.
            return (ActivityExecutionStatus.Executing);
        }

        /// <summary>
        /// Happens once the feedback has been concluded.
        /// </summary>
        protected void GetFeedbackCompleted(object sender, QueueEventArgs e)
        {
            // Get the context and the queue
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + (e.QueueName == null ? string.Empty : e.QueueName.ToString()));
                context.CloseActivity();
                return;
            }

            // Dequeue and cleanup all the approvals
            queue.Dequeue();
            RemoveQueue(context, e.QueueName);

            // Get the workflow instance data
            WorkflowInstanceData inst = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (inst == null)
            {
                context.CloseActivity();
                return;
            }

            // Substitute text with attribute/field values
            var substitutions = new List<string>() { this.Title, this.Description, this.FeedbackTitle };
            // Index 2, the substituted FeedbackTitle, becomes the suggested document name in the
            // request below.
            substitutions = DocumentLibraryUtil.Instance.TextSubstitution(inst.SourceObject, substitutions, null, null);
            var title = substitutions[0];
            var description = substitutions[1];

            // Get the user for which to check availability
            IUserInfo assignedUser = this.AssignedUser;
            if ((assignedUser == null) || (assignedUser.ID == UserInfo.EmptyUser.ID))
            {
                CMSLogger.Logger.Error("The user is still not available");
                context.CloseActivity();
                return;
            }

            // Check the result of the feedback contribution for termination
            Guid feedbackId = new Guid(inst.Attributes[GetFeedbackActivityV2.FEEDBACKID].ToString());
            if (feedbackId == Guid.Empty)
            {
                context.CloseActivity();
                return;
            }

            bool quit = false;
            // If any child instance carries StopActivityV2's terminate attribute, the whole
            // feedback round is abandoned.
            var childInstances = WorkflowInstanceDataManager.Instance.GetChildInstances(inst.InstanceId);
            foreach (var childInstance in childInstances)
            {
                if ((childInstance != null) && (childInstance.Attributes.ContainsKey(StopActivityV2.TERMINATE_ATTRIBUTE)))
                {
                    quit = true;
                    break;
                }
            }

            // Terminate?
            if (quit)
            {
                // Set an attribute to keep track of the terminate state
                inst.Attributes[StopActivityV2.TERMINATE_ATTRIBUTE] = "true";

                // Save the workflow instance
                WorkflowInstanceDataManager.Instance.SaveInstance(inst);

                // Abort all children
                foreach (var childInstance in childInstances)
                {
                    // Only children still running are stopped; finished ones are left as they are.
                    if (childInstance.State == WorkflowInstanceState.Running)
                    {
                        WorkflowInstanceDataManager.Instance.StopInstance(childInstance.InstanceId);
                    }
                }

                // All done here
                context.CloseActivity();
                return;
            }

            // Get the feedback
            var feedback = GetFeedbackPersistence.Instance.Find(inst.InstanceId, feedbackId);

            // Determine any pending feedback
            List<IUserInfo> pending = new List<IUserInfo>();
            // A row counts as pending only when it has no comment and its timestamp is still
            // DateTimeUtil.MIN_VALUE. A row with a timestamp but an empty comment counts as given.
            foreach (var f in feedback)
            {
                if ((string.IsNullOrEmpty(f.Comment)) && (f.Timestamp == DateTimeUtil.MIN_VALUE))
                {
                    pending.Add(f.User);
                }
            }

            // Returns without closing; a later child's completion runs this check again.
            if (pending.Count > 0)
            {
                var users = new StringBuilder();
                foreach (var user in pending)
                {
                    if (users.Length > 0)
                    {
                        users.Append(", ");
                    }

                    users.Append(user.FriendlyName);
                }

                TrackData(new UserActionTrackData(assignedUser, Name, title, string.Format("Still waiting for feedback from '{0}'.", users.ToString())));
                return;
            }

            TrackData(new UserActionTrackData(assignedUser, Name, title, string.Format("All feedback has now been received for '{0}'.", inst.SourceObject.Name)));

            // Get the document title
            string docTitle = substitutions[2];

            // Get the document for which to view the feedback
            var request = new GetFeedbackDocumentActivityRequestInfo(UidGenerater.Instance.Next, string.Format("Select Document - {0}", title), this.WorkflowInstanceId, inst.SourceObject, assignedUser, docTitle);
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
            {
                context.CloseActivity();
                return;
            }

            this.ConfirmRequest(context, request, this.GetFeedbackDocumentIdentified);
        }

        /// <summary>
        /// Happens once a document has been selected and the feedback must be saved in the specified folder.
        /// </summary>
        private void GetFeedbackDocumentIdentified(object sender, QueueEventArgs e)
        {
            // Get the context and the queue
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + (e.QueueName == null ? string.Empty : e.QueueName.ToString()));
                context.CloseActivity();
                return;
            }

            // Get the user for which to check availability
            IUserInfo assignedUser = this.AssignedUser;
            if ((assignedUser == null) || (assignedUser.ID == UserInfo.EmptyUser.ID))
            {
                CMSLogger.Logger.Error("The user is still not available");
                context.CloseActivity();
                return;
            }

            // Get the request info class from the queue
            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            // Get the document title and folder
            var returned = request.Result as List<object>;
            // The reply must be a list of exactly two items: the document title as a string, then
            // the target IFolderInfo.
            if ((returned == null) || (returned.Count != 2) || !(returned[0] is string) || !(returned[1] is IFolderInfo))
            {
                context.CloseActivity();
                return;
            }

            // Get the workflow instance data
            WorkflowInstanceData inst = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (inst == null)
            {
                context.CloseActivity();
                return;
            }

            // Check the result of the feedback contribution for termination
            Guid feedbackId = new Guid(inst.Attributes[GetFeedbackActivityV2.FEEDBACKID].ToString());
            if (feedbackId == Guid.Empty)
            {
                context.CloseActivity();
                return;
            }

            // Get the feedback
            var feedback = GetFeedbackPersistence.Instance.Find(inst.InstanceId, feedbackId);
            // With no feedback rows no document is created, and the activity just closes.
            if ((feedback == null) || (feedback.Count == 0))
            {
                context.CloseActivity();
                return;
            }

            // Determine the document title
            var docTitle = returned[0] as string;
            var folder = returned[1] as IFolderInfo;
            // The extension check ignores case. "Notes" becomes "Notes.doc", "Notes.DOC" is kept,
            // and "Notes.docx" becomes "Notes.docx.doc".
            if (string.Compare(FileSystemLayer.GetExtension(docTitle), ".doc", true) != 0)
            {
                docTitle = string.Format("{0}{1}", docTitle, ".doc");
            }

            // Create the document
            Aspose.Words.Document doc = new Aspose.Words.Document();
            DocumentBuilder builder = new DocumentBuilder(doc);
            builder.MoveToDocumentStart();

            // Each row becomes a bold line with the user's name and timestamp, then the comment,
            // then a blank line, in the order Find returned them.
            foreach (var f in feedback)
            {
                builder.Font.Bold = true;
                builder.Writeln(string.Format("{0} {1}", f.User.FriendlyName, DateTimeUtil.ToString(f.Timestamp, true)));
                builder.Font.Bold = false;
                builder.Writeln(f.Comment);

                builder.Writeln();
            }

            // Save the document to some temporary file first (these might be large files).
            string fileName = FileSystemLayer.GetTempFileName(".doc");
            try
            {
                doc.Save(fileName);
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileName + "'");

                // Save the document to the repository
                int infoId;
                int fsId;
                // An infoId of -1 means the folder lookup gave no usable id, so nothing is
                // imported.
                this.GetDocumentAttributes(folder.ID, out infoId, out fsId);
                if (infoId == -1)
                {
                    CMSLogger.Logger.Error(string.Format("Failed to get Info and FS for folder '{0}:{1}'.", folder.ID, folder.Name));
                    context.CloseActivity();
                    return;
                }

                // Created and Modified share one UTC value, so the new document shows no
                // modification after creation.
                DateTime now = DateTimeUtil.CurrentUtcTime;
                IDocumentInfo newDocInfo = new DocumentInfo(null, true);
                newDocInfo.ID = DocumentMgmtSessionSingleton.MasterSession.GetUID;
                newDocInfo.InfoID = infoId;
                newDocInfo.FSID = fsId;
                newDocInfo.Created = now;
                newDocInfo.Modified = now;
                newDocInfo.Name = docTitle;
                newDocInfo.FolderID = folder.ID;
                newDocInfo.OwnerSite = 0;
                newDocInfo.MasterSite = 0;
                // The size is read from the temp file after doc.Save has written it.
                newDocInfo.Size = FileSystemLayer.GetFileSize(fileName);

                IFileTransferContext transferContext = new FileTransferContext();
                // The transfer context points the import at the temp file by name.
                transferContext.UniqueName = fileName;
                transferContext.FsId = newDocInfo.FSID;
                transferContext.InfoId = newDocInfo.InfoID;

                // newDocInfo is passed by ref, so Import may update the object it refers to.
                DocumentMgmtSessionSingleton.MasterSession.Import(ref newDocInfo, transferContext, "Feedback Document", true);

                // Remove the persisted feedback
                GetFeedbackPersistence.Instance.Delete(inst.InstanceId, feedbackId);

                // Done
                context.CloseActivity();
            }
            catch (Exception ex)
            {
                // An exception is logged but the activity is not closed on this path; the temp
                // file is still removed.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                FileSystemLayer.TryDeleteIfExists(fileName);
            }
        }

        /// <summary>
        /// Gets the Document Info and FS Id.
        /// </summary>
        private void GetDocumentAttributes(int folderId, out int infoId, out int fsId)
        {
            IDocumentFolderMgmtSession session = DocumentFolderMgmtSessionSingleton.Instance;

            infoId = fsId = session.GetInfoIdForFolder(folderId);
            ICaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(infoId);
            if (caseInfo != null)
            {
                fsId = caseInfo.ClientId;
            }
        }

        /// <summary>
        /// Sets the name shown on the designer shape and in the toolbox, and the property grid
        /// label for FeedbackTitle.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Get Feedback";

            this.propertyDisplayNames.Add("FeedbackTitle", "Feedback Title");
        }

        /// <summary>
        /// Instance attribute key for the current round's feedback id, shared by the completion and
        /// document handlers.
        /// </summary>
        public static readonly string FEEDBACKID = "Feedback.Id";
    }

    /// <summary>
    /// Validates <see cref="GetFeedbackActivityV2"/>.
    /// </summary>
    public class GetFeedbackActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Used to validate the properties of the <see cref="GetFeedbackActivityV2"/> for compilation.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Null arguments and non-matching activity types throw rather than adding validation
            // errors.
            if (manager == null)
                throw new ArgumentNullException("manager");
            if (obj == null)
                throw new ArgumentNullException("obj");

            GetFeedbackActivityV2 ce = obj as GetFeedbackActivityV2;
            if (ce == null)
                throw new ArgumentException("This validator can only be used by the GetFeedbackActivity", "obj");

            // Base validation errors come first, and the checks below add to the same collection.
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // The property checks run only once the activity is placed in a workflow, so a
            // standalone instance such as a toolbox item is not flagged.
            if (ce.Parent != null)
            {
                if (string.IsNullOrEmpty(ce.FeedbackTitle))
                {
                    errors.Add(new ValidationError(string.Format("{0} - A Feedback Title must be provided.", ce.Title), 0));
                }

                // You can only broadcast when asking for users
                if ((ce.Broadcast) && (ce.Users != FeedbackUserSource.Ask))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast is only appropriate when Users set to Ask.", ce.Title), 0));
                }

                // You cannot broadcast and be automatic
                if ((ce.Broadcast) && (ce.Automatic))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", ce.Title), 0));
                }

                // Broadcast is rejected only when a user attribute is actually named; an empty
                // Attribute is allowed.
                if ((ce.Broadcast) && (ce.UserAttribute != null) && (!string.IsNullOrEmpty(ce.UserAttribute.Attribute)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", ce.Title), 0));
                }

                if ((ce.Broadcast) && (!string.IsNullOrEmpty(ce.UserName)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", ce.Title), 0));
                }

                // UserName and a named user attribute exclude each other whether or not Broadcast
                // is set.
                if ((!string.IsNullOrEmpty(ce.UserName)) && (ce.UserAttribute != null) && (!string.IsNullOrEmpty(ce.UserAttribute.Attribute)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", ce.Title), 0));
                }
            }

            // An empty collection means the activity passes validation.
            return (errors);
        }
    }
}
