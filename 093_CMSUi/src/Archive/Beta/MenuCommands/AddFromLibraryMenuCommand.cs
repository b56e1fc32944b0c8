/*
 * Provides the folder context-menu item that opens the document library import form for the folder
 * the command was built for. Each constructor sets Enabled once, from the logged-on user's CREATE
 * permission on the "oe.doc" model and, for case folders, case update access.
 * ContextMenuCommandState can later only turn the item off. On click, NewForm picks either a form
 * for the chosen library or the general one. A configuration flag then decides whether the form
 * opens as a modal dialog or as a maximised MDI child of the desktop.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Security;
using CMS.Business.Util;

using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Archive.Forms;
using CMS.Ui.Controls;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Folder;

using CMS.Ui.Desktop;
using CMS.Business.Localisation;
using CMS.Ui.Controls.Archive.Util;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using Actions = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class AddFromLibraryMenuCommand : ExplorerFolderMenuCommand
    {
        #region Private Variables

        /// <summary>
        /// Stays empty when the single-argument constructor is used, which makes NewForm open the
        /// import form without a preselected library.
        /// </summary>
        private string selectedLibraryName = string.Empty;

        #endregion

        #region Constructor

        public AddFromLibraryMenuCommand(InfoFolder folderInfo)
            : base(folderInfo)
        {
            this.Text = Local.Instance.GetText(200147); //Import Library...
            this.ImageIndex = CMSImageList.Instance.ImportNew;

            // Non-case folders need only the CREATE permission; the case update check runs only
            // when the descriptor is an ICaseInfoDescriptor, because && and || short-circuit.
            this.Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID) &&
                ((!(folderInfo.InfoDescriptor is ICaseInfoDescriptor)) || base.CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor));
            Visible = CMSConfigurationSettings.GetConfigBoolean("cms.import.library.display", true);
        }

        public AddFromLibraryMenuCommand(InfoFolder folderInfo, string selectedLibraryName, string menuText)
            : base(folderInfo)
        {
            this.selectedLibraryName = selectedLibraryName;

            this.Text = menuText; //Based on MenuText from DOC_LIBRARY_TYPE
            this.ImageIndex = CMSImageList.Instance.ImportNew;
            this.Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID) &&
                ((!(folderInfo.InfoDescriptor is ICaseInfoDescriptor)) || base.CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor));
            // The general import item is shown unless "cms.import.library.display" is set false,
            // while this library-specific item is hidden unless "cms.addprecedent.display" is set
            // true.
            Visible = CMSConfigurationSettings.GetConfigBoolean("cms.addprecedent.display", false);
        }

        #endregion

        #region Public Properties

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // The non-short-circuit & with the current value means this setter can only
                // disable: an item disabled for lack of permission stays disabled even when the
                // state is valid.
                this.Enabled = (value != ExplorerContextState.Invalid) & this.Enabled;
            }
        }

        #endregion

        #region Protected Overridden Methods

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // The wait cursor is already set, so returning here still goes through the finally
                // block that restores it.
                if (this.folderInfo == null) return;

                // With "cms.explorer.import.modal" true the form blocks until it is closed; by
                // default it opens as a non-blocking MDI child.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.explorer.import.modal", false))
                {
                    Form newForm = this.NewForm();
                    (newForm as IDocumentLibraryImportForm).Folder = folderInfo;
                    newForm.StartPosition = FormStartPosition.CenterParent;
                    newForm.ShowDialog(DesktopMdiParent.Instance.MdiParent);
                }
                else
                {
                    FormWindowState originalState = FormWindowState.Minimized;

                    FormWindowState friendsState = FormWindowState.Maximized;
                    if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                    {
                        originalState = friendsState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                    }

                    Form newForm = this.NewForm();
                    (newForm as IDocumentLibraryImportForm).Folder = folderInfo; // can't set InfoDescriptor because no list is loaded
                    newForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
                    newForm.WindowState = FormWindowState.Maximized;

                    newForm.Show();
                    newForm.BringToFront();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ":" + ex.StackTrace);
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Restores the normal cursor whether the click returns early, succeeds or fails.
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion

        #region Private Methods

        private Form NewForm()
        {
            if (!string.IsNullOrEmpty(selectedLibraryName))
                return new DocumentLibraryImportForm(selectedLibraryName);
            else
                return new DocumentLibraryImportForm();
        }

        #endregion
    }
}
