using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Serialization;
using System.Drawing;
using CMS.Ui.Workflow.Editors;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Workflow.Activities;
using System.Xml;
using Aspose.Words;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using System.Collections.Generic;
using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// This activity is used to derive feedback from the current team, a selection of users, or only the current user.
	/// </summary>
	[Designer(typeof(GetFeedbackDesigner))]
	[ToolboxItem(typeof(ActivityToolboxItem))]
	[ActivityValidator(typeof(GetFeedbackActivityValidator))]
    public class GetFeedbackActivity : AActivity
    {
		/// <summary>
		/// Initialises an instance of this type
		/// </summary>
        public GetFeedbackActivity()
            : base()
        {
            // Sets the designer title and registers the display name for FeedbackTitle, so it has
            // to run before the designer reads those values.
            this.InitializeComponent();
        }

		#region Activity Properties

		/// <summary>
		/// Registered as metadata, so the value is fixed when the workflow is designed and cannot
		/// be bound at run time.
		/// </summary>
		public static readonly DependencyProperty FeedbackTitleProperty = DependencyProperty.Register("FeedbackTitle", typeof(string), typeof(GetFeedbackActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		/// <summary>
		/// Gets and sets the feedback title.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(MultiLineTextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This is the question that will be asked of the user in order to get their feedback.")]
		[DefaultValue("")]
		public string FeedbackTitle
		{
			get
			{
				return (string)base.GetValue(FeedbackTitleProperty);
			}
			set
			{
				base.SetValue(FeedbackTitleProperty, value);
			}
		}

		/// <summary>
		/// Defaults to the enum's zero value when it is not set. Only Ask and Team are tested, so
		/// any other value means that only the associated user is asked.
		/// </summary>
		public static readonly DependencyProperty UsersProperty = DependencyProperty.Register("Users", typeof(FeedbackUserSource), typeof(GetFeedbackActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		/// <summary>
		/// Gets and sets who should provide feedback.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Description("This determines how to identify the users for the feedback. When set to Team it signifies that all current team members must give feedback. When set to Ask it signifies that the user associated with the activity will be prompted to choose the team members to provide feedback. When set to User it signifies that only the associated user is required to give feedback.")]
		[DefaultValue("")]
		public FeedbackUserSource Users
		{
			get
			{
				return (FeedbackUserSource)base.GetValue(UsersProperty);
			}
			set
			{
				base.SetValue(UsersProperty, value);
			}
		}

		/// <summary>
		/// By setting this to false, this activity will never execute.
		/// </summary>
		public override bool IsEnabled
		{
			get
			{
				// The config switch "cms.workflow.getfeedback.activity" turns the activity
				// off, and it is enabled when the key is absent.
				return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.getfeedback.activity", true);
			}
		}
		#endregion
		#region Execute

		/// <summary>
		/// Executes the activity.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
		{
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			// Without a resolved user it first asks for one. The base class is expected to call
			// ContinueAfterUserResolve again once the user is known.
			return (user == null) ?
				RequestUserResolve(context) :
				ContinueAfterUserResolve(context);
		}

		/// <summary>
		/// Continue after the user is resolve.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
		{
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			// This is checked a second time because the resolve step can finish without producing
			// a user.
			if (user == null)
			{
				CMSLogger.Logger.Error("The user is still not available");
				return ActivityExecutionStatus.Canceling;
			}

			WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (data == null)
			{
				return ActivityExecutionStatus.Canceling;
			}

			// Ask hands the choice of users to the associated user through a request. The reply
			// comes back through GetFeedbackUsersIdentified rather than on this path.
			if (this.Users == FeedbackUserSource.Ask)
			{
				TrackData(new UserActionTrackData(user, this.Title, string.Format("Obtaining the users from which to receive the feedback for '{0}'.", data.SourceObject.Name)));

				string title = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, this.Title);
				IActivityRequestInfo request = new GetFeedbackUsersActivityRequestInfo(UidGenerater.Instance.Next, string.Format("Select Users - {0}", title), this.WorkflowInstanceId, data.SourceObject, user);
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
				{
					return ActivityExecutionStatus.Closed;
				}
				return ConfirmRequest(context, request, GetFeedbackUsersIdentified);
			}

			List<IUserInfo> feedbackUsers = new List<IUserInfo>();
			// The associated user is always first in the list, for Team as well as for User.
			feedbackUsers.Add(user);
			if (this.Users == FeedbackUserSource.Team)
			{
				foreach (WorkflowInstanceUser workflowUser in data.Users)
				{
					// Skips members that have no user and users already listed. This relies on the
					// equality that IUserInfo defines, so the requester is not asked twice.
					if (workflowUser.User != null && !feedbackUsers.Contains(workflowUser.User))
					{
						feedbackUsers.Add(workflowUser.User);
					}
				}
			}
			return ContinueGetFeedbackUsersIdentified(feedbackUsers, user, context);
		}

		/// <summary>
		/// The users we provided to be identified.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GetFeedbackUsersIdentified(object sender, QueueEventArgs e)
		{
			ActivityExecutionContext context = sender as ActivityExecutionContext;
			WorkflowQueue queue = base.GetQueue(context, e.QueueName);
			if (queue == null)
			{
				CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
				context.CloseActivity();
				return;
			}

			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				CMSLogger.Logger.Error("The user is still not available");
				context.CloseActivity();
				return;
			}

			IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
			if (request == null)
			{
				context.CloseActivity();
				return;
			}

			// Make sure we have some users
			List<IUserInfo> feedbackUsers = request.Result as List<IUserInfo>;
			// An empty selection closes the activity without asking anyone, and the workflow
			// carries on with no document.
			if (feedbackUsers == null || feedbackUsers.Count == 0)
			{
				context.CloseActivity();
				return;
			}
			// A Closed result here means setup failed, so this handler closes the activity itself.
			// Executing means it waits for the sub-workflows.
			if (this.ContinueGetFeedbackUsersIdentified(feedbackUsers, user, context) == ActivityExecutionStatus.Closed)
			{
				context.CloseActivity();
				return;
			}
			return;
		}

		/// <summary>
		/// Continue after we have identified the users that we want to get responses from.
		/// </summary>
		/// <param name="feedbackUsers"></param>
		/// <param name="userInfo"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		private ActivityExecutionStatus ContinueGetFeedbackUsersIdentified(List<IUserInfo> feedbackUsers, IUserInfo userInfo, ActivityExecutionContext context)
		{
			// Log what is happening
			StringBuilder sb = new StringBuilder();
			foreach (IUserInfo u in feedbackUsers)
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}
				sb.Append(u.FriendlyName);
			}
			this.TrackData(new UserActionTrackData(userInfo, this.Title, string.Format("Obtaining feedback from '{0}'.", sb.ToString())));

			WorkflowInstanceData currentInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
			if (currentInstanceData == null)
			{
				return ActivityExecutionStatus.Closed;
			}

			// Generates a guid to identify this particular feedback in the activity. As the parent can have multiple instances
			// of this activity, we need a way to uniquely identify this feedback action. The reason for this is we serialize
			// the feedback using the id in the persistence. This is because we stop and go a number of times and hence need to
			// re-load the previously entered information.
			Guid feedbackId = Guid.NewGuid();
			// Saves one empty entry per user under this id. GetFeedbackCompleted treats an empty
			// comment together with a minimum timestamp as still pending.
			GetFeedbackPersistence.Instance.Save(currentInstanceData.InstanceId, feedbackId, feedbackUsers);

			// Add the feedback back to the parent instance data 
			currentInstanceData.Attributes[FEEDBACKID] = feedbackId.ToString();
			WorkflowInstanceDataManager.Instance.SaveInstance(currentInstanceData);

			string feedbackTitle = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(currentInstanceData.SourceObject, this.FeedbackTitle);

			// We can now generate the dynamic workflow package that will be used for each feedback.
			foreach (IUserInfo feedbackUser in feedbackUsers)
			{
				// The temp .xoml file is handed to StartDynamic and is not deleted in this method.
				string xamlFileName = FileSystemLayer.GetTempFileName(".xoml");
				try
				{
					RootWorkflowActivity root = new RootWorkflowActivity();
					root.Name = string.Format("Get Feedback from {0}", feedbackUser.FriendlyName);
					// Clears x:Class so the markup is loaded as a plain workflow and not a
					// compiled type.
					root.SetValue(WorkflowMarkupSerializer.XClassProperty, null);

					// Each sub-workflow holds a single _GetFeedbackActivity whose Title is the
					// already-substituted question.
					_GetFeedbackActivity activity = new _GetFeedbackActivity();
					activity.Title = feedbackTitle;
					root.Activities.Add(activity);

					XmlTextWriter xmlTextWriter = new XmlTextWriter(xamlFileName, Encoding.Default);
					WorkflowMarkupSerializer xomlSerializer = new WorkflowMarkupSerializer();
					xomlSerializer.Serialize(xmlTextWriter, root);
					xmlTextWriter.Close();
					CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + xamlFileName + "'");
				}
				catch (Exception)
				{
					// If serialization fails, the users already started keep running, but this
					// activity reports Closed and stops waiting for them.
					return ActivityExecutionStatus.Closed;
				}

				// Starts the thread that will cover the dynamic workflow.
				// Remember, this creates a new instance so does not relate to the current one.
				WorkflowInstanceData dynamicInstanceData = WorkflowEngine.Instance.StartDynamic(currentInstanceData.InstanceId, currentInstanceData.SourceObject, feedbackUser, new List<WorkflowInstanceUser>(), xamlFileName);

				// We need to rejoin the queue. So we just have our current component subscribe to the
				// completed request queue and handle it locally.
				WorkflowQueue queue = base.GetQueue(context, dynamicInstanceData.QueueName);
				// There is one handler per sub-workflow. Each completion re-checks every
				// stored entry, so the order in which they finish does not matter. A sub-workflow
				// can finish before we subscribe: its item then waits in the queue, and the runtime
				// hands it to the handler as it subscribes, so that completion is checked as well.
				queue.QueueItemAvailable += new EventHandler<QueueEventArgs>(GetFeedbackCompleted);
			}
			// Stays Executing until the document has been filed in GetFeedbackDocumentIdentified.
			return ActivityExecutionStatus.Executing;
		}

		/// <summary>
		/// The feedback has completed for the users.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void GetFeedbackCompleted(object sender, QueueEventArgs e)
		{
			ActivityExecutionContext context = sender as ActivityExecutionContext;

			WorkflowQueue queue = base.GetQueue(context, e.QueueName);
			if (queue == null)
			{
				CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
				context.CloseActivity();
				return;
			}

			// The queue is removed first so this sub-workflow is counted once, even when the
			// activity closes early below.
			queue.Dequeue();
			this.RemoveQueue(context, e.QueueName);


			WorkflowInstanceData currentInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
			if (currentInstanceData == null)
			{
				context.CloseActivity();
				return;
			}
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				CMSLogger.Logger.Error("The user is still not available");
				context.CloseActivity();
				return;
			}

			// new Guid throws on a missing or malformed attribute. The check for Guid.Empty only
			// catches an explicit empty id.
			Guid feedbackId = new Guid(currentInstanceData.Attributes[FEEDBACKID].ToString());
			if (feedbackId == Guid.Empty)
			{
				context.CloseActivity();
				return;
			}

			List<GetFeedbackPersistence.Feedback> feedbacks = GetFeedbackPersistence.Instance.Find(currentInstanceData.InstanceId, feedbackId);
			List<IUserInfo> incompleteFeedback = new List<IUserInfo>();
			// Where the match the date are min we know they have not been completed.
			foreach (GetFeedbackPersistence.Feedback f in feedbacks)
			{
				// An entry counts as answered when it has a comment or a real timestamp, so an
				// empty answer that carries a timestamp still counts as done.
				if (string.IsNullOrEmpty(f.Comment) && f.Timestamp == DateTimeUtil.MIN_VALUE)
				{
					incompleteFeedback.Add(f.User);
				}
			}

			if (incompleteFeedback.Count > 0)
			{
				StringBuilder sb = new StringBuilder();
				foreach (IUserInfo u in incompleteFeedback)
				{
					if (sb.Length > 0)
					{
						sb.Append(", ");
					}
					sb.Append(u.FriendlyName);
				}
				this.TrackData(new UserActionTrackData(user, this.Title, string.Format("Still waiting for feedback from '{0}'.", sb.ToString())));
			}
			else
			{
				this.TrackData(new UserActionTrackData(user, this.Title, string.Format("All feedback has now been received for '{0}'.", currentInstanceData.SourceObject.Name)));

				string title = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(currentInstanceData.SourceObject, this.Title);
				// The substituted feedback question is passed as the request's destination hint.
				string destIDLoc = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(currentInstanceData.SourceObject, this.FeedbackTitle);
				IActivityRequestInfo request = new GetFeedbackDocumentActivityRequestInfo(UidGenerater.Instance.Next, string.Format("Select Document - {0}", title), this.WorkflowInstanceId, currentInstanceData.SourceObject, user, destIDLoc);
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
				{
					context.CloseActivity();
					return;
				}
				// Only the last completion reaches this branch, so the document request is issued
				// once.
				ConfirmRequest(context, request, GetFeedbackDocumentIdentified);
			}
		}

		/// <summary>
		/// The document has been identified and we can now place it in the document library.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GetFeedbackDocumentIdentified(object sender, QueueEventArgs e)
		{
			ActivityExecutionContext context = sender as ActivityExecutionContext;
			WorkflowQueue queue = this.GetQueue(context, e.QueueName);
			if (queue == null)
			{
				CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
				context.CloseActivity();
				return;
			}

			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				CMSLogger.Logger.Error("The user is still not available");
				context.CloseActivity();
				return;
			}

			IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
			if (request == null)
			{
				context.CloseActivity();
				return;
			}

			// Make sure we have the filename and folder
			List<object> targetLocation = request.Result as List<object>;
			// The reply must be exactly [file name (string), target folder (IFolderInfo)].
			// Anything else closes the activity without filing.
			if (targetLocation == null || targetLocation.Count != 2 || !(targetLocation[0] is string) || !(targetLocation[1] is IFolderInfo))
			{
				context.CloseActivity();
				return;
			}
			WorkflowInstanceData currentInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
			if (currentInstanceData == null)
			{
				context.CloseActivity();
				return;
			}

			Guid feedbackId = new Guid(currentInstanceData.Attributes[FEEDBACKID].ToString());
			if (feedbackId == Guid.Empty)
			{
				context.CloseActivity();
				return;
			}

			List<GetFeedbackPersistence.Feedback> feedbacks = GetFeedbackPersistence.Instance.Find(currentInstanceData.InstanceId, feedbackId);
			if (feedbacks == null || feedbacks.Count == 0)
			{
				context.CloseActivity();
				return;
			}

			// From the feedback we generate a document.
			string title = targetLocation[0] as string;
			IFolderInfo folder = targetLocation[1] as IFolderInfo;
			// The extension compare ignores case, so "Notes" becomes "Notes.doc" while "Notes.DOC"
			// stays as it is.
			if (string.Compare(FileSystemLayer.GetExtension(title), ".doc", true) != 0)
			{
				title = string.Format("{0}{1}", title, ".doc");
			}
			Aspose.Words.Document document = new Aspose.Words.Document();
			DocumentBuilder builder = new DocumentBuilder(document);
			builder.MoveToDocumentStart();
			// Entries come out in the order Find returns them, each as a bold name and time line,
			// then the comment, then a blank line.
			foreach (GetFeedbackPersistence.Feedback feedback in feedbacks)
			{
				builder.Font.Bold = true;
				builder.Writeln(string.Format("{0} {1}", feedback.User.FriendlyName, DateTimeUtil.ToString(feedback.Timestamp, true)));
				builder.Font.Bold = false;
				builder.Writeln(feedback.Comment);
				builder.Writeln();
			}

			// We now import this document
			string filename = FileSystemLayer.GetTempFileName(".doc");
			try
			{
				document.Save(filename);
				CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");

				int infoId = -1;
				int fsId = -1;
				GetDocumentAttributes(folder.ID, ref infoId, ref fsId);
				// Only infoId is checked. fsId gets the same value, or a client id when one is
				// found.
				if (infoId == -1)
				{
					CMSLogger.Logger.Error(string.Format("Failed to get Info and FS for folder '{0}:{1}'.", folder.ID, folder.Name));
					context.CloseActivity();
					return;
				}

				DateTime utcNow = DateTimeUtil.CurrentUtcTime;
				IDocumentInfo di = new CMS.Business.Doc.Impl.DocumentInfo(null, true);
				di.ID = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetUID;
				di.InfoID = infoId;
				di.FSID = fsId;
				di.Created = utcNow;
				di.Modified = utcNow;
				di.Name = title;
				di.FolderID = folder.ID;
				di.OwnerSite = 0;
				di.MasterSite = 0;
				di.Size = FileSystemLayer.GetFileSize(filename);
				CMS.Business.Doc.Transfer.IFileTransferContext fi = new CMS.Business.Doc.Transfer.FileTransferContext();
				fi.UniqueName = filename;
				fi.FsId = di.FSID;
				fi.InfoId = di.InfoID;
				// The persisted feedback is deleted only after the import succeeds, so a failed
				// import keeps the answers.
				CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.Import(ref di, fi, "Feedback Document", true);

				// Delete the feedback
				GetFeedbackPersistence.Instance.Delete(currentInstanceData.InstanceId, feedbackId);

				// Closing happens only on success. After an exception is logged the activity stays
				// Executing.
				context.CloseActivity();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				// Runs on every path after the name is created, including the early return, so the
				// temp .doc is always removed.
				FileSystemLayer.TryDeleteIfExists(filename);
			}
		}

		/// <summary>
		/// Given the folder, gets the info id and the file system id for documents placed in it.
		/// </summary>
		/// <param name="folderId"></param>
		/// <param name="infoId"></param>
		/// <param name="fsId"></param>
		private void GetDocumentAttributes(int folderId, ref int infoId, ref int fsId)
		{
			// The folder's info id is also the default file system id. When that id names a case,
			// the case's client id replaces the file system id.
			infoId = fsId = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folderId);

			CMS.Business.Case.ICaseInfo ci = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(infoId);
			if (ci != null)
			{
				fsId = ci.ClientId;
			}
		}
		#endregion

		#region Component Methods
		/// <summary>
		/// Initialises this instance.
		/// </summary>
		private void InitializeComponent()
		{
			this.Title = this.toolboxName = "Get Feedback";
			this.propertyDisplayNames.Add("FeedbackTitle", "Feedback Title");
		}
		#endregion

		/// <summary>
		/// Id attribute for workflow instance
		/// </summary>
		public static readonly string FEEDBACKID = "Feedback.Id";
    }
}
