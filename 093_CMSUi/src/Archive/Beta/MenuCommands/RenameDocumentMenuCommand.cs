/*
 * Offers a Rename entry for selected documents and hands the work to the shared document action.
 * The action receives a progress window, the selection and whether file extensions may change. The
 * item is enabled at construction by UPDATE permission on the "oe.doc" model. It then stays
 * enabled only in the Owner or NoOwner state when UPDATE is supported.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;
using CMS.Business.Doc;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Archive.Util;
using CMS.Business.DataDriven;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Doc;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class RenameDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Passed as the third element of the rename parameters; it starts true, and being
        /// protected it can be changed by derived commands.
        /// </summary>
        protected bool allowExtensionChange = true;

        public RenameDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            Text = "Rename...(F2)";
            ImageIndex = CMSImageList.Instance.RenameDocument;
            Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName,
                new string[] { "UPDATE" },
                Authentication.Instance.LoggedOnUser.ID);
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    // Rename is allowed both when the user owns the selection and when no one
                    // does; partial or other states disable it.
                    case ExplorerContextState.Owner:
                    case ExplorerContextState.NoOwner:
                        var parameters = new List<string>(0);
                        Enabled = IsSupported(SecurityAction.UPDATE, parameters);
                        break;

                    default:
                        Enabled = false;
                        break;
                }                                
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                CMS.Ui.Desktop.DesktopMdiParent.Instance.ClearOptions();

                var pw = new ProgressWindow();
                // The case descriptor is taken from the first selected document when UniqueInfoId
                // is valid; the as cast gives null for a non-case descriptor.
                if (UniqueInfoId != InfoBase.INVALID_ID)
                {
                    pw.TimesheetCase = this.documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }

                pw.Text = "Renaming";

                var pars = new object[] { pw, DocumentInfos, allowExtensionChange };
                // RenameDocuments is called directly on the UI thread; the progress window is only
                // handed over in the array, not shown here.
                ExplorerDocumentAction.Instance.RenameDocuments(pars);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Rename the document(s).", DomainManager.Instance.Domain + " - Rename Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }            
        }
    }
}
