/*
 * Offers a menu command that creates a new document library. The constructor asks the model cache
 * for a blank library instance and enables the command only when the security contexts allow the
 * logged-on user CREATE on it. Clicking opens an editable data-driven form on another blank
 * instance and creates the library through the library session. When the new library has a
 * non-null, empty workflow link list, the user is also asked for its tags. A created library is
 * put in the library cache and a CREATE notification is sent through the event sink.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Security;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using cms.ui.doc.forms;

namespace CMS.Ui.Archive.MenuCommands
{
    public class AddLibraryMenuCommand : CMSMenuCommand
    {

        public AddLibraryMenuCommand()
            : base()
        {
            Text = Local.Instance.GetText(3240004);
            // The blank instance here only gives the security check a descriptor and URI for the
            // library model; it is not stored in a field.
            IDocumentLibraryInfo libraryInfo = DDMdlCache.Instance.MakeInstance(
                "documentlibrary", true) as IDocumentLibraryInfo;
            IDocumentLibraryInfoDescriptor libraryInfoDes = new DocumentLibraryInfoDescriptor(libraryInfo);
            Enabled = SecurityContextManager.Instance.IsSupported(
                libraryInfoDes, new DocumentLibraryUri(libraryInfoDes), Authentication.Instance.LoggedOnUser,
                SecurityContextManager.SecurityAction.CREATE, "Library") == SecurityContext.Allow;
        }

        protected override void OnClick(EventArgs e)
        {
            // Each click asks the model cache for a blank library instance for the form to edit.
            IDocumentLibraryInfo libraryInfo = DDMdlCache.Instance.MakeInstance(
                "documentlibrary", true) as IDocumentLibraryInfo;
            DataDrivenForm form = new DataDrivenForm();
            form.FeatureName = "Library";
            form.DisplayOnly = false;
            form.DataDrivenInfo = libraryInfo;
            form.Text = Local.Instance.GetText(3240005);
            form.StartPosition = FormStartPosition.CenterParent;            
            form.SetDirty();
            // Cancelling the dialog returns before anything is created, cached or broadcast.
            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                // The edited library is read back from the form. Create takes it by ref, so the ID
                // used below comes from whatever instance Create leaves in the variable.
                libraryInfo = form.DataDrivenInfo as IDocumentLibraryInfo;
                // A failed create shows a message and stops; the steps below run only for a
                // created library.
                if (!DocumentLibraryUtil.Instance.Session.Create(ref libraryInfo,
                    Authentication.Instance.LoggedOnUser))
                {
                    MessageBox.Show("It was not possible to create a new library at this point",
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Only a non-null, empty link list leads to the tag dialog. A null list or any
                // existing link goes straight to caching and notifying.
                WorkflowLinkList workflowLinks = DocumentLibraryUtil.Instance.Session.WorkFlowSession
                                                                        .GetWorkflowLinksForSubject(libraryInfo.ID);
                if (workflowLinks != null && workflowLinks.Count == 0)
                {
                    UpdateLibraryTagsForm frm = new UpdateLibraryTagsForm();
                    frm.Library = new DocumentLibraryInfoDescriptor(libraryInfo);
                    frm.Type = LibraryTagDlgType.PERSONAL_FEATURE_LIBRARY;
                    frm.ShowDialog();
                    // If the tag dialog is not confirmed, the library just created is deleted.
                    // When that delete succeeds, the method returns without caching or notifying.
                    // When it fails, the library falls through and is cached and broadcast like a
                    // normal create.
                    if (!frm.IsResultOk)
                    {
                        if(DocumentLibraryUtil.Instance.Session.Delete(libraryInfo.ID, Authentication.Instance.LoggedOnUser))
                        {
                            Thread.Sleep(1000);
                            return;
                        }
                    }
                }
                DocumentLibraryUtil.Instance.LibraryCache[libraryInfo.ID] = libraryInfo;
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.LIBRARY,
                    NotificationType.CREATE, libraryInfo));
            }
            catch (Exception ex)
            {
                // An exception from any step above is shown to the user and logged, and the cache
                // update and notification after the failing step do not run.
                MessageBox.Show(ex.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMSLogger.Logger.Error(ex);
            }            
        }
    }
}
