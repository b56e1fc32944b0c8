/*
 * Offers a menu command that opens the library tags form as a maximised child of the desktop MDI
 * window, preset to one library when a descriptor was given. The form is shown modelessly, so the
 * click returns at once, and an exception while opening it is logged without a message to the
 * user.
 */
using System;
using cms.ui.doc.forms;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Localisation;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Archive.MenuCommands
{
    public class UpdateLibraryTagsMenuCommand : CMSMenuCommand
    {
        IDocumentLibraryInfoDescriptor libraryDes = null;
        public UpdateLibraryTagsMenuCommand(IDocumentLibraryInfoDescriptor libraryDes)
        {
            this.libraryDes = libraryDes;
            Text = Local.Instance.GetText(3240009);
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                UpdateLibraryTagsForm loginDlg = new UpdateLibraryTagsForm();
                // A null descriptor leaves the form's Library unset, so the form opens without a
                // preset library.
                if (libraryDes != null)
                {
                    loginDlg.Library = libraryDes;
                }
                loginDlg.MdiParent = DesktopMdiParent.Instance.MdiParent;
                loginDlg.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                loginDlg.Show();
                loginDlg.BringToFront();
            }
            catch (Exception ex1)
            {
                CMSLogger.Logger.Error(ex1);
            }
        }
    }
}
