/*
 * Registers any file from a watched directory as a new scan, acting as the lowest-priority
 * exclusive listener. Consume picks the owning user from the directory's name and uploads the file
 * through FileTransferClient. It passes the upload context to a ScanMgmtSession that is resolved
 * on first use and then reused. The default user is looked up once and cached for later calls.
 */
using System;
using System.IO;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Scanning;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Doc.DataManagement
{
    public class FileSystemNewScanListener : IFileSystemListener
    {
        #region Constants

        public const string CMS_LISTENER_NEWSCAN_SUPPORTED = "cms.listener.newscan.supported";
        public const string CMS_LISTENER_NEWSCAN_DEFAULT_USER = "cms.listener.newscan.default.user";
        public const bool CMS_LISTENER_NEWSCAN_SUPPORTED_DEFAULT = false;

        #endregion Constants

        #region Public

        /// <summary>
        /// Resolved lazily from the configured user name, falling back to "Admin" when that name is
        /// not found. The result is cached in adminUserInfo, so this instance does not see later
        /// configuration changes.
        /// </summary>
        public IUserInfo DefaultUser
        {
            get
            {
                if (this.adminUserInfo == null)
                {
                    this.adminUserInfo = UserMgmtSingleton.Session.GetUserByName(CMSConfigurationSettings.GetConfigString(FileSystemNewScanListener.CMS_LISTENER_NEWSCAN_DEFAULT_USER, @"Admin"));

                    if (this.adminUserInfo == null)
                    {
                        this.adminUserInfo = UserMgmtSingleton.Session.GetUserByName(@"Admin");
                    }
                }

                return this.adminUserInfo;
            }
        }

        #endregion Public

        #region Private

        private ScanMgmtSession session = null;
        private IUserInfo adminUserInfo = null;

        #endregion Private

        #region IFileSystemListener Members

        public FileSystemNewScanListener()
        {
            //Do Nothing
        }

        /// <summary>
        /// Gets the priority of this listener.
        /// </summary>
        public int Priority
        {
            get { return FileSystemListenerConstants.PRIORITY_LOWEST; }
        }

        public bool IsSupported
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean(FileSystemNewScanListener.CMS_LISTENER_NEWSCAN_SUPPORTED, FileSystemNewScanListener.CMS_LISTENER_NEWSCAN_SUPPORTED_DEFAULT);
            }
        }

        public bool Exclusive
        {
            get { return true; }
        }

        /// <summary>
        /// There is no try/catch here, so failures in upload or scan creation propagate to the
        /// caller; otherwise the method always returns true.
        /// </summary>
        public bool Consume(string filename, string listenDirectory)
        {
            ScanInfo scanInfo = new ScanInfo();
            IUserInfo user = this.GetUser(listenDirectory);
            scanInfo.User = user;
            scanInfo.Creator = user;
            scanInfo.Created = DateTime.Now;

            FileTransferClient client = new FileTransferClient();
            // The context returned by the upload is what CreateScan later receives alongside the
            // scan details.
            IFileTransferContext context = client.Upload(filename, null);

            scanInfo.Name = FileSystemLayer.GetFileName(filename);

            if(this.session == null)
            {
                this.session = SessionResolver.Resolve(typeof(ScanMgmtSession), @"ScanMgmtSession") as ScanMgmtSession;
            }

            // User and Creator are both the directory owner, while DefaultUser goes in as the
            // separate third argument.
            this.session.CreateScan(ref scanInfo, context, this.DefaultUser as UserInfo);

            CMSLogger.Logger.DebugFormat("Just consumed '{0}' as a standard scan.", filename);

            return true;
        }

        private IUserInfo GetUser(string listenDirectory)
        {
            // Uses the last path segment as a user name: "C:\scans\jsmith" gives "jsmith". A path
            // ending in a separator gives an empty string and falls back to DefaultUser.
            string userName = Path.GetFileName(listenDirectory);

            if (String.IsNullOrEmpty(userName))
            {
                return this.DefaultUser;
            }

            IUserInfo userInfo = UserMgmtSingleton.Session.GetUserByName(userName);

            // An ID of -1 counts as not found, the same as null, so the friendly-name lookup gets
            // a second chance before the fallback to DefaultUser.
            if (userInfo == null || userInfo.ID == -1)
            {
                userInfo = UserMgmtSingleton.Session.GetUserByFriendlyName(userName);
            }

            return (userInfo.ID == -1)? this.DefaultUser: userInfo;
        }

        #endregion IFileSystemListener Members
    }
}
