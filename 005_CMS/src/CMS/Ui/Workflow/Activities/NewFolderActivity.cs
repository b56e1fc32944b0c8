using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Doc.Folder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Config;
using CMS.Ui.Util;
using CMS.Business.Exceptions;

namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Security.Permissions;
    using CMS.Business.Workflow;
    using System.Workflow.ComponentModel.Compiler;
    using System.Collections.Generic;
    using System.IO;
    using CMS.Business.Util;
    using System.Workflow.ComponentModel.Serialization;
    using CMS.Business.Workflow.Activities;
    using CMS.Config;
    using System.Drawing.Design;
    using CMS.Ui.Workflow.Editors;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Security.Shared;
    using CMS.Ui.Util;

    // Make sure that this validator is used to verify this activity can be saved
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(NewFolderActivityValidator))]
    [Designer(typeof(EmailDesigner))]
    public class NewFolderActivity : AActivityV2
    {
        #region Properties

        /// <summary>
        /// This is the name of the folder (or ';' separated folders) to create
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Use this to specify the folder name. If left blank, or a folder with this name already exists then it will not be created.")]
        [DefaultValue("")]
        public string FolderName
        {
            get
            {
                object o = GetValue(FolderNameProperty);
                // A null stored value is read back as an empty string, so callers can Trim and
                // Split without null checks.
                return (o != null) ? Convert.ToString(o) : string.Empty;
            }
            set
            {
                SetValue(FolderNameProperty, value);
            }
        }
        public static DependencyProperty FolderNameProperty = DependencyProperty.Register("FolderName", typeof(string), typeof(NewFolderActivity));

        /// <summary>
        /// We should only made this avaliable if authenticated user has the proper permissions
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Toolbox availability depends on the logged-on user holding CREATE permission on
                // the "oe.doc" model.
                bool hasPermission = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
                return hasPermission;
            }
        }

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Documents";
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NewFolderActivity()
            : base()
        {
            this.InitializeComponent();
        }

        #endregion Constructor

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // If we don't have the notify users, then we should just close out the activity
            List<IUserInfo> users = Users;
            // With no resolved users there is nobody to attribute the request to, so the activity
            // closes without creating any folder.
            if ((users == null) || (users.Count < 1))
            {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instanceData == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            IInfo sourceDoc = ConvertUtil.ToInfo(instanceData.SourceObject);

            List<string> attributes = new List<string> { Title, Description };
            // Title and Description go through text substitution against the source document;
            // index 0 becomes the subject and index 1 the body.
            attributes = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, attributes, null, null);
            string subject = attributes[0];
            string body = attributes[1];

            // Let them know we are about to try and create the folder
            if (broadcastId == -1)
            {
                // When broadcastId is -1 the request is tracked against the first resolved user;
                // otherwise it is tracked against the instance owner as a broadcast.
                this.TrackData(new UserActionTrackData(users[0], Name, subject, "Requesting new folder creation for '" + users[0].FriendlyName + "'"));
            }
            else
            {
                this.TrackData(new UserActionTrackData(instanceData.InstanceOwner, Name, subject, "Broadcasting request for new folder creation for '" + subject + "' to '" + User + "' users."));
            }

            try
            {
                // In case user enters a list of folders breakup
                string fleName = FolderName.Trim(new char[] { ' ', '\\' }).Replace("/", "");
                // Leading and trailing spaces and backslashes are trimmed and every "/" is removed
                // before splitting on ';'. For example, " A;B\\ " gives "A" and "B".
                string[] arr = fleName.Split(';');
                foreach (string flName in arr)
                {
                    // Each name is resolved against the source document; the last argument is true
                    // so the folder can be created when it is missing.
                    IFolderPath folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(
                        instanceData.SourceObject.ID, -1, flName, true);

                    // can't create folder, send failed off, but don't stop the entire process, just log error
                    if (folder == null || folder.Path.Count == 0)
                    {
                        // A folder that cannot be created is tracked, and the remaining names are
                        // still processed.
                        this.TrackData(new UserActionTrackData(instanceData.InstanceOwner, Name, subject, "It was not possible to create a folder for '" + instanceData.SourceObject.Name + "'."));
                    }
                }
            }
            catch (CMSException ex)
            {
                this.TrackData(new UserActionTrackData(instanceData.InstanceOwner, Name, subject, "It was not possible to create a folder for '" + instanceData.SourceObject.Name + "'. " + ex.Message));
                // Throwing again after tracking makes the failure reach the caller as a failed
                // async action.
                throw new CMSException(); // sends the async action failed msg 
            }

            // To get here means we are good and processed with no errors, we can mark this activity as closed
            return ActivityExecutionStatus.Closed;
        }

        private void InitializeComponent()
        {
            Title = Description = toolboxName = "Create New Folder";
            FolderName = string.Empty;
        }
    }
}
