/*
 * Offers a menu command that deletes one document library, given as a descriptor. The constructor
 * enables it only when the security contexts allow the logged-on user DELETE. It keeps the command
 * disabled for the user's own personal library while personal libraries are switched on in
 * configuration. Clicking refuses while the library still holds documents, then asks for
 * confirmation and deletes through the library session. Finally it removes the library from the
 * cache and broadcasts a DELETE notification.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Security;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Config;
namespace CMS.Ui.Archive.MenuCommands
{
    public class DeleteLibraryMenuCommand : CMSMenuCommand
    {
        IDocumentLibraryInfoDescriptor libraryDes=null;
        public DeleteLibraryMenuCommand(IDocumentLibraryInfoDescriptor libraryDes)
        {
            this.libraryDes = libraryDes;
            Text = Local.Instance.GetText(3240006);
            Enabled = SecurityContextManager.Instance.IsSupported(
                this.libraryDes, new DocumentLibraryUri(this.libraryDes), Authentication.Instance.LoggedOnUser,
                SecurityContextManager.SecurityAction.DELETE, "Library") == SecurityContext.Allow;

            // A personal library is a feature library whose name equals the logged-on user's ID as
            // a string; for example, user 42 owns feature library "42". It stays disabled here
            // even when DELETE is allowed.
            if (Enabled && CMSConfigurationSettings.GetConfigBoolean("cms.enable.personal.library", false) &&   
               this.libraryDes.IsFeature
                && string.Compare(this.libraryDes.Name, Convert.ToString(Authentication.Instance.LoggedOnUser.ID)) == 0)
            {
                Enabled = false;
            }

        }

        protected override void OnClick(EventArgs e)
        {
            // The document count is read again on every click, so a library emptied after the menu
            // was built can be deleted.
            if (BusinessAdapter.Instance.Document.GetDocuments(libraryDes).Count != 0)
            {
                MessageBox.Show(Local.Instance.GetText(3240007, new string[]{libraryDes.Name}),
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            // Only an explicit No stops here; a Yes goes on to the delete.
            if (MessageBox.Show(string.Format("Are you sure you want to remove the document library '{0}'", 
                        libraryDes.Name), DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                            == DialogResult.No)
            {
                return;
            }

            // A failed delete warns and stops; the library stays in the cache and no delete
            // is broadcast.
            if (!DocumentLibraryUtil.Instance.Session.Delete(libraryDes.ID, Authentication.Instance.LoggedOnUser))
            {
                MessageBox.Show(string.Format("It was not possible to delete the library '{0}' at this point", 
                    libraryDes.Name),
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The cache entry is removed before the notification is sent, so anything acting on
            // that notification finds the library already gone from the cache.
            DocumentLibraryUtil.Instance.LibraryCache.Remove(libraryDes.ID);
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.LIBRARY, 
                                    NotificationType.DELETE, libraryDes));
        }
    }
}
