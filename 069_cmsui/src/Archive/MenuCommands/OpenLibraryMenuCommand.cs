/*
 * Offers a menu command that opens one document library for viewing or editing. It is enabled when
 * the user may RETRIEVE or UPDATE the library, except for the user's own personal library while
 * personal libraries are on. Clicking pings the library service, reloads the library by ID, caches
 * it, and shows a data-driven form that is read-only when RETRIEVE is denied. After the dialog is
 * accepted, the edited library is passed to the session's Update, stored in the cache and
 * broadcast as an UPDATE notification.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Security;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.MenuCommands
{
    public class OpenLibraryMenuCommand : CMSMenuCommand
    {
        IDocumentLibraryInfoDescriptor libraryDes = null;

        public OpenLibraryMenuCommand(IDocumentLibraryInfoDescriptor libraryDes)
        {
            this.libraryDes = libraryDes;            
            Text = Local.Instance.GetText(3240002); 
           
            // Either permission is enough, so a user with UPDATE but not RETRIEVE still gets the
            // command.
            Enabled = SecurityContextManager.Instance.IsSupported(
                this.libraryDes, new DocumentLibraryUri(this.libraryDes), Authentication.Instance.LoggedOnUser,
                SecurityContextManager.SecurityAction.RETRIEVE, "Library") == SecurityContext.Allow
                || SecurityContextManager.Instance.IsSupported(
                this.libraryDes, new DocumentLibraryUri(this.libraryDes), Authentication.Instance.LoggedOnUser,
                SecurityContextManager.SecurityAction.UPDATE, "Library") == SecurityContext.Allow;

            // The same personal-library test as the delete command: a feature library named after
            // the logged-on user's ID disables the command.
            if (Enabled && CMSConfigurationSettings.GetConfigBoolean("cms.enable.personal.library", false)
                && this.libraryDes.IsFeature
                && string.Compare(this.libraryDes.Name, Convert.ToString(Authentication.Instance.LoggedOnUser.ID)) == 0)
            {
                Enabled = false;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // A failed ping ends the click without a message from this method.
            if (!DocumentLibraryUtil.Instance.Ping())
            {
                return;
            }

            // The library is fetched again by ID rather than taken from the descriptor, and a
            // missing record ends the click silently.
            IDocumentLibraryInfo libraryInfo = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(this.libraryDes.ID);
            if (libraryInfo == null)
            {
                return;
            }

            // The fresh copy goes into the cache before the form opens.
            // DocumentLibrarySecurityContext reads owners and the public flag from this cache when
            // deciding update, delete and retrieve, so the read-only check below sees the current
            // record.
            DocumentLibraryUtil.Instance.LibraryCache[libraryInfo.ID] = libraryInfo;

            DataDrivenForm form = new DataDrivenForm();
            form.FeatureName = "Library";
            // The form is read-only only on an explicit Deny for RETRIEVE; an Abstain or Allow
            // leaves it editable.
            form.DisplayOnly = SecurityContextManager.Instance.IsSupported(this.libraryDes,
                new DocumentLibraryUri(this.libraryDes), Authentication.Instance.LoggedOnUser,
                SecurityContextManager.SecurityAction.RETRIEVE, "Library") == SecurityContext.Deny;
            form.DataDrivenInfo = libraryInfo;
            form.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);
            form.Text = Local.Instance.GetText(3240003, new string[] { libraryInfo.Name }); 
            form.StartPosition = FormStartPosition.CenterScreen;
            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            libraryInfo = form.DataDrivenInfo as IDocumentLibraryInfo;

            if (!DocumentLibraryUtil.Instance.Session.Update(libraryInfo,
                Authentication.Instance.LoggedOnUser))
            {
                MessageBox.Show(string.Format("It was not possible to update the library '{0}' at this point", 
                    libraryInfo.Name),
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            DocumentLibraryUtil.Instance.LibraryCache[libraryInfo.ID] = libraryInfo;
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.LIBRARY,
                NotificationType.UPDATE, libraryInfo));
        }
    }
}
