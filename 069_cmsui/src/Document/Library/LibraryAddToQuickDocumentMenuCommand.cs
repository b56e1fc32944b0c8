/*
 * Adds shortcuts to the selected documents into the current user's folder of a shared
 * quick-templates library. Enablement needs CREATE permission on both the document and
 * document-shortcut models; when the context state is set, the quick templates configuration
 * switch must also be on. On click the command finds the library by its configured name, first in
 * the library cache and then through the session, and creates it if neither has it. It then finds
 * or creates a root folder named after the user's friendly name and adds one shortcut per selected
 * document not already linked there. Each created library, folder and shortcut is published as a
 * create notification through EventSinkResponse.
 */
namespace CMS.Ui.Document.Library
{
    using CMS.Business;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Folder;
    using CMS.Business.Domain;
    using CMS.Business.Notification;
    using CMS.Business.Security;
    using CMS.Business.Security.Shared;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Config;
    using CMS.Ui;
    using CMS.Ui.Archive;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.Archive.Forms;
    using CMS.Ui.Doc;
    using CMS.Business.Localisation;
    using CMS.Ui.Notification;
    using CMS.Ui.User;
    using CMS.Ui.Util;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class LibraryAddToQuickDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        public LibraryAddToQuickDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            base.Text = Local.Instance.GetText(0x317048);
            // The initial enablement ignores the quick templates configuration switch; that switch
            // is applied only when ContextMenuCommandState is set.
            base.Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID) && RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.docshortcut").ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Any exception from the model lookups or permission checks is logged and disables
                // the command, and the configuration switch is then not read.
                try
                {
                    base.Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID) && RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.docshortcut").ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
                }
                catch (Exception)
                {
                    CMSLogger.Logger.Error("The logged on user does not have permission to create shortcuts, and therefore can't use Quick Templates");
                    base.Enabled = false;
                    return;
                }
                // The configuration switch can only turn the command off. It defaults to true when
                // the setting is absent.
                base.Enabled = base.Enabled && CMSConfigurationSettings.GetConfigBoolean("cms.quick.templates.enabled", true);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            IDocumentLibraryInfo quickLibrary = null;
            // The configured name is compared case-insensitively, first against the in-memory
            // library cache and then, if no match is found, through the session's FindByName.
            string libName = CMSConfigurationSettings.GetConfigString("cms.quick.template.library.name", "Quick Templates");
            foreach (IDocumentLibraryInfo info in DocumentLibraryUtil.Instance.LibraryCache.Values)
            {
                if (string.Compare(info.Name, libName, true) == 0)
                {
                    quickLibrary = info;
                    break;
                }
            }
            if (quickLibrary == null)
            {
                // When the session returns several libraries with this name, the first one is
                // used.
                List<IDocumentLibraryInfo> libraries = DocumentLibraryUtil.Instance.Session.FindByName(libName);
                if (libraries.Count != 0)
                {
                    quickLibrary = libraries[0];
                }
                else
                {
                    try
                    {
                        // The new library is public and has tags. It is owned by every user role
                        // the user session returns, and it is created through the user looked up
                        // by the name Admin.
                        quickLibrary = DocumentLibraryUtil.Instance.Session.MakeDocumentLibraryInstance();
                        quickLibrary.Name = CMSConfigurationSettings.GetConfigString("cms.quick.template.library.name", "Quick Templates");
                        quickLibrary.HasTags = true;
                        quickLibrary.IsFeature = false;
                        quickLibrary.IsPublic = true;
                        quickLibrary.Owners = new List<UserRoleInfo>((UserRoleInfo[])IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllUserRoles()).ToArray(typeof(UserRoleInfo)));
                        // A false result from Create leaves no library to use, so the user is told
                        // and the click ends before any folder or shortcut is made.
                        if (!DocumentLibraryUtil.Instance.Session.Create(ref quickLibrary, UserSessionProxy.Instance.GetUserByName("Admin")))
                        {
                            MessageBox.Show("It was not possible to obtain the Quick Templates library.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.LIBRARY, NotificationType.CREATE, quickLibrary));
                    }
                    catch (Exception exception)
                    {
                        CMSLogger.Logger.Error(exception);
                        MessageBox.Show("A problem occurred while attempting to obtain the Quick Templates library.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }
            // Guards against a library reference that is still null after lookup and creation.
            if (quickLibrary == null)
            {
                MessageBox.Show("The Quick Templates feature is not currently supported.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // Each user's folder is the root folder whose name matches the logged-on user's
                // friendly name, compared case-insensitively.
                List<IFolderInfo> rootFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(quickLibrary.ID);
                IFolderInfo quickRootFolder = null;
                foreach (IFolderInfo rootFolder in rootFolders)
                {
                    if (string.Compare(Authentication.Instance.LoggedOnUser.FriendlyName, rootFolder.Name, true) == 0)
                    {
                        quickRootFolder = rootFolder;
                        break;
                    }
                }
                if (quickRootFolder == null)
                {
                    try
                    {
                        // The folder is created on first use. A failure here is logged and ends
                        // the click before any shortcut is created.
                        quickRootFolder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(quickLibrary.ID, Authentication.Instance.LoggedOnUser.FriendlyName, false);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.CREATE, quickRootFolder));
                    }
                    catch (Exception exception)
                    {
                        CMSLogger.Logger.Error(exception);
                        MessageBox.Show("It was not possible to create your Quick Templates folder.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // The folder's documents are fetched once, before the loop. A selected document is
                // skipped when any shortcut in the folder already has its ID as TargetDocumentId.
                List<IDocumentInfo> docsInFolder = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(quickRootFolder.ID);
                foreach (InfoDocument doc in base.documents)
                {
                    bool shortcutExists = false;
                    foreach (IDocumentInfo folderDocument in docsInFolder)
                    {
                        if ((folderDocument is IDocumentShortcutInfo) && ((folderDocument as IDocumentShortcutInfo).TargetDocumentId == doc.Document.ID))
                        {
                            shortcutExists = true;
                            break;
                        }
                    }
                    if (!shortcutExists)
                    {
                        IDocumentInfo targetDoc = doc.Document;
                        // The shortcut takes the document's name and is placed in the quick
                        // library and the user's folder, with FSID set to -1 before creation.
                        IDocumentShortcutInfo shortcut = DocumentShortcutHelper.CreateNewShortcut(doc.Document);
                        shortcut.Name = doc.Document.Name;
                        shortcut.InfoID = quickLibrary.ID;
                        shortcut.FolderID = quickRootFolder.ID;
                        shortcut.FSID = -1;
                        // The object returned by CreateShortcut replaces the local instance, and
                        // that returned object is sent in the DOCUMENT create notification.
                        shortcut = DocumentMgmtSessionSingleton.MasterSession.CreateShortcut(shortcut, null);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, shortcut));
                    }
                }
            }
        }
    }
}
