/*
 * Files a scanned document straight into a case when its file name follows the pattern
 * user_caseReference_documentName. Consume splits the name on '_' in three helpers: GetUser maps
 * the first segment to a user or the cached Admin user, and GetCase looks up the case by the
 * second segment. GetFolder then finds or creates the case's scan root folder. The file is
 * uploaded and imported as a document under that case and folder, and the user may be sent an
 * internal mail. Failures are logged and reported as not consumed, so other listeners can try the
 * file.
 */
using System;
using System.Text;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Transfer;
using CMS.Business.InternalEmail;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data.User;

namespace CMS.Business.Doc.DataManagement
{
    public class FileSystemNewScanMatterListener: IFileSystemListener
    {
        #region Constants

        public const string CMS_SCAN_MATTER_IMPORT_ENABLED = "cms.scan.matter.import.enabled";

        #endregion Constants

        #region Private
        /// <summary>
        /// Resolved on the first mail and reused for later ones.
        /// </summary>
        private InternalEmailMgmtSession mailSession = null;
        /// <summary>
        /// Cache behind AdminUser; stays null until first needed.
        /// </summary>
        private IUserInfo adminUserInfo = null;
        #endregion Private

        #region IFileSystemListener Members

        public bool Consume(string filename, string listenDirectory)
        {
            string uniqueKey = String.Empty;

            try
            {

                //get User
                IUserInfo user = GetUser(filename);

                //get Matter
                ICaseInfoDescriptor caseDes = GetCase(filename);

                //get Folder
                IFolderInfo folder = GetFolder(caseDes);

                CMSLogger.Logger.ErrorFormat("Found file {0}", filename);

                // When the case reference does not resolve or no folder is found, the file is left
                // unconsumed. GetFolder returns null whenever the case is null, so no folder is
                // created for unmatched files.
                if (caseDes == null || folder == null)
                {
                    CMSLogger.Logger.Error(string.Format("Cannot match {0}", filename));
                    return false;
                }

                //upload
                FileTransferClient client = new FileTransferClient();
                IFileTransferContext context = client.Upload(filename, null);

                // The document takes its FSID and InfoID from the matched case and its folder from
                // GetFolder. Its created and modified times come from the file on disk, not from
                // the import time.
                IDocumentInfo documentInfo = new DocumentInfo(null, true);
                documentInfo.Name = DocumentHelper.GetValidDocumentName(GetDocumentName(filename));
                documentInfo.FSID = caseDes.ClientId;
                documentInfo.InfoID = caseDes.ID;
                documentInfo.FolderID = folder.ID;
                documentInfo.Created = FileSystemLayer.GetFileCreationTime(filename);
                documentInfo.Modified = FileSystemLayer.GetFileLastWriteTime(filename);
                DocumentMgmtSessionSingleton.MasterSession.Import(ref documentInfo, context, true);

                // Notification is off unless "cms.scan.auto.notify.user" is set true, and the
                // recipient is the user from the file name's first segment.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.scan.auto.notify.user", false))
                {
                    SendInternalMail(documentInfo, user, "New Scan.");
                }
                return true;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }
        }

        private IUserInfo GetUser(string filename)
        {
            string[] fileSegments = FileSystemLayer.GetFileName(filename).Split('_');

            // The first segment is the whole file name when it contains no '_', so a name like
            // "report" is looked up as a user name.
            IUserInfo userInfo = UserDataSession.Instance.FindByName(fileSegments[0].Trim());

            //if the user is null, use the admin user
            if (userInfo == null)
                userInfo = this.AdminUser;

            return userInfo;
        }

        private ICaseInfoDescriptor GetCase(string filename)
        {
            string[] fileSegments = FileSystemLayer.GetFileName(filename).Split('_');

            // A name with no '_' has one segment and therefore no case reference.
            if (fileSegments.Length < 2) return null;

            ICaseInfoDescriptor caseDes =
                DDCaseMgmtSession.Session.GetCaseByReference(fileSegments[1].Trim());
            return caseDes;
        }


        /// <summary>
        /// //the segments make up User_55_LeasingRights
        /// </summary>
        private string GetDocumentName(string filename)
        {
            // Joins the segments from index 2 onward with '_': a name split into User, 55,
            // Leasing, Rights gives "Leasing_Rights". With fewer than three segments the result is
            // an empty string, which is what reaches GetValidDocumentName.
            string[] fileSegments = FileSystemLayer.GetFileName(filename).Split('_');

            StringBuilder sb = new StringBuilder();
            for(int i = 2; i < fileSegments.Length; i++)
            {
                // The separator goes only between segments, restoring underscores that were part
                // of the document name itself.
                if (sb.Length != 0) sb.Append('_');
                sb.Append(fileSegments[i]);
            }

            return sb.ToString();
        }

        private IFolderInfo GetFolder(ICaseInfoDescriptor caseDes)
        {
            if (caseDes == null)
                return null;

            // The folder name is configurable and defaults to "Scans".
            string defaultFolderName = CMSConfigurationSettings.GetConfigString("cms.scan.import.folder", @"Scans");

            //get the root folders of the current case
            System.Collections.Generic.List<IFolderInfo> folderInfos = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(caseDes.ID);

            //check if there's an existing scan folder
            foreach (IFolderInfo folderInfo in folderInfos)
            {
                // The match ignores case, so an existing "scans" folder is reused instead of a
                // second "Scans" being created.
                if (string.Compare(folderInfo.Name, defaultFolderName, true) == 0)
                    return folderInfo;
            }

            //if none exists then create a new one
            return DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(caseDes.ID, defaultFolderName, false);
        }

        /// <summary>
        /// Looked up by the fixed name "Admin". A null result is not cached, so the lookup repeats
        /// on the next access.
        /// </summary>
        private IUserInfo AdminUser
        {
            get
            {
                if (adminUserInfo == null)
                {
                    adminUserInfo = UserDataSession.Instance.FindByName("Admin");
                }

                return adminUserInfo;
            }
        }

        private void SendInternalMail(IDocumentInfo documentInfo, IUserInfo userInfo, string subject)
        {
            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

            //create an internal email
            InternalEmailInfo info = new InternalEmailInfo(documentInfo, DateTime.Now, String.Empty, subject, userInfo.ID, logonContext.UserId);

            //send the internal mail
            if (mailSession == null)
            {
                mailSession = (InternalEmailMgmtSession)SessionResolver.Resolve(typeof(InternalEmailMgmtSession), @"InternalEmailMgmtSession");
            }
            // AdminUser, not the target user, is passed as the final argument.
            mailSession.AddDocumentToInternalEmail(ref info, AdminUser);
        }

        /// <summary>
        /// Determines whether this instance is supported.
        /// </summary>
        public bool IsSupported
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean(CMS_SCAN_MATTER_IMPORT_ENABLED, false);
            }
        }

        /// <summary>
        /// Gets the priority of this instance.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority
        {
            get
            {
                // A fixed priority of 1, while the other listeners here use named
                // FileSystemListenerConstants values.
                return 1;
            }
        }

        public bool Exclusive
        {
            get { return true; }
        }

        #endregion IFileSystemListener Members

    }
}
