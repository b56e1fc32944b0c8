/*
 * Adds a "Tools" action that files a shortcut to a document into a settlement sheets library.
 * IsSupported offers it only for a live document held in a library, and only to a logged-on user
 * with an administrator role. Invoke finds the library by its configured name, or creates it if it
 * is missing. It then finds or creates the configured root folder, and returns early if that
 * folder already holds a shortcut to the document. Otherwise it creates the shortcut. Each
 * library, folder or shortcut it creates is announced through EventSinkResponse as a create
 * notification.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Business.User;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Ui.User;

namespace CMS.Settlement.Client.SnapIn
{
    public class SettlementSheetSnapIn : CMS.Ui.SnapIn.ISnapIn
    {
        #region Constructors

        public SettlementSheetSnapIn(){}

        #endregion

        #region ISnapIn Members

        public string Product
        {
            get { return "Tools"; }
        }

        public string Title
        {
            get { return "Add to Settlement Sheets"; }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Any exception is logged and treated as unsupported rather than propagated.
        /// </summary>
        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            try
            {
                // Document
                IDocumentInfo doc = obj as IDocumentInfo;
                if (doc == null || doc.Deleted)
                    return false;
                // Document is in a library
                if (!DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(doc.FSID))
                    return false;
                // Logged in User
                IUserInfo loggedOnUser = Authentication.Instance.LoggedOnUser;
                // The userInfo argument is not consulted; the check uses the logged-on user, and
                // either role is enough.
                if (loggedOnUser == null || (!loggedOnUser.HasRole("Template Administrator") && !loggedOnUser.HasRole("Administrator")))
                    return false;
                return true;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Returns false when library or folder creation fails and a message has already been
        /// shown, or after a logged exception, in which case msg describes the failure; every
        /// other path returns true with msg empty.
        /// </summary>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            // doc is used below without a null check; IsSupported is what screens out objects that
            // are not live documents.
            try
            {
                // Reset result
                msg = string.Empty;
                // Work document
                IDocumentInfo doc = obj as IDocumentInfo;
                // Work dependencies
                Business.DataDriven.Archive.IDocumentLibraryInfo library = DocumentLibraryUtil.Instance.Session
                    .FindByName(Config.CMSConfigurationSettings.GetConfigString("cms.settlement.libraryname", "Settlement Sheets"))
                    .FirstOrDefault();
                // Check if library is null, create
                if (library == null)
                {
                    // Log
                    CMSLogger.Logger.WarnFormat("Settlement Sheet library could not be found, create one.");

                    try
                    {

                        // Template library
                        library = DocumentLibraryUtil.Instance.Session.MakeDocumentLibraryInstance();
                        // The same config key and default as the lookup are used, so a later
                        // FindByName locates the library made here.
                        library.Name = Config.CMSConfigurationSettings.GetConfigString("cms.settlement.libraryname", "Settlement Sheets");
                        library.HasTags = true;
                        library.IsFeature = false;
                        library.IsPublic = true;
                        // Every user role returned by the session becomes an owner of the new
                        // library.
                        library.Owners = new List<UserRoleInfo>(UserSessionProxy.Instance.GetAllUserRoles().GetAllAndRelease().ToArray(typeof(UserRoleInfo)) as UserRoleInfo[]);
                        // library is passed by ref, so the ID used for the folder and shortcut
                        // below is taken from whatever Create leaves in the variable.
                        if (!DocumentLibraryUtil.Instance.Session.Create(ref library, UserSessionProxy.Instance.GetUserByName("Admin")))
                        {
                            System.Windows.Forms.MessageBox.Show("It was not possible to obtain the Quick Templates library.", DomainManager.Instance.Domain,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return false;
                        }

                        // Announces the new library so listeners can react to the creation.
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.LIBRARY, NotificationType.CREATE, library));

                    }
                    catch (Exception exc1)
                    {
                        CMSLogger.Logger.Error(exc1);
                        System.Windows.Forms.MessageBox.Show("A problem occurred while attempting to obtain the Quick Templates library.", DomainManager.Instance.Domain,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return false;
                    }
                }

                // Get root folder and find Settlement Sheets folder
                List<IFolderInfo> rootFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(library.ID);
                IFolderInfo folder = null;
                string targetFolderName = Config.CMSConfigurationSettings.GetConfigString("cms.settlement.libraryfolder", "Settlement Sheets");
                foreach (IFolderInfo item in rootFolders)
                {
                    // Case-insensitive match, so "settlement sheets" finds a folder named
                    // "Settlement Sheets"; the first match wins.
                    if (string.Compare(targetFolderName, item.Name, true) == 0)
                    {
                        folder = item;
                        break;
                    }
                }
                // Create folder if it doesn't exist
                if (folder == null)
                {
                    try
                    {
                        folder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(library.ID, targetFolderName, false);
                        // Announced only after CreateRootFolder returns without throwing.
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.CREATE, folder));
                    }
                    catch (Exception exc1)
                    {
                        CMSLogger.Logger.Error(exc1);
                        System.Windows.Forms.MessageBox.Show("It was not possible to create a Quick Templates folder.", DomainManager.Instance.Domain,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return false;
                    }
                }

                // Avoid duplicate shortcuts
                List<IDocumentInfo> childen = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(folder.ID);
                // Only direct children of the folder are scanned, and only shortcuts count; a
                // plain copy of the document does not block a new shortcut.
                bool exists = false;
                foreach (IDocumentInfo item in childen)
                {
                    if (item is IDocumentShortcutInfo && (item as IDocumentShortcutInfo).TargetDocumentId == doc.ID)
                    {
                        exists = true;
                        break;
                    }
                }
                // A repeat invocation for the same document succeeds with msg empty and changes
                // nothing.
                if (exists)
                    return true;

                // Create the shortcut
                IDocumentShortcutInfo shortCut = CMS.Business.Doc.DocumentShortcutHelper.CreateNewShortcut(doc);
                shortCut.Name = doc.Name;
                // The shortcut is placed in the settlement library and folder, not in the library
                // that holds the target document.
                shortCut.InfoID = library.ID;
                shortCut.FolderID = folder.ID;
                shortCut.FSID = -1; // Force the file system to be created on save
                // The returned shortcut replaces the local one, so the notification carries the
                // object the session created.
                shortCut = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.CreateShortcut(shortCut, null);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, shortCut));

                return true;
            }
            catch (Exception exc)
            {
                // Control falls through to the failure message and false result below.
                CMSLogger.Logger.Error(exc);
            }
            // Reached only after an exception; the action reports failure.
            msg = "A problem occurred while adding the document to the settlement sheets.";
            return false;
        }

        #endregion
    }
}
