/*
 * Undoes the current user's check-out on the selected documents, discarding their changes, as an
 * explorer context-menu action. The item starts enabled by UPDATE permission on the "oe.doc"
 * model. It stays enabled only when the context state is Owner and UPDATE is supported. On click
 * the user confirms with wording that depends on the selection size. The undo action then runs on
 * an STA worker thread while a modal progress window blocks the UI.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Archive.Util;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Doc;
using System.Collections.Generic;
using CMS.Business.Doc;
using CMS.Ui.Desktop;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class UndoDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UndoDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            Text = "Undo Check Out";
            ImageIndex = CMSImageList.Instance.Undo;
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
                    // Only the Owner state keeps the item enabled, which separates it from Discard
                    // Check Out, which is used for the other non-owner states.
                    case ExplorerContextState.Owner:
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
                // Guard so an empty selection never shows a dialog or reads documents[0].
                if (documents.Count == 0)
                {
                    return;
                }

                StringBuilder bld = new StringBuilder();
                bld.Append("Are you sure you want to Undo the modifications made to ");

                // Example: a single document gives "this document", while two or more give "these
                // documents" in the warning.
                if (documents.Count == 1)
                {
                    bld.Append("this document");
                }
                else
                {
                    bld.Append("these documents");
                }

                bld.Append(", doing so will permanently delete your changes?");

                if (MessageBox.Show(bld.ToString(), DomainManager.Instance.Domain + " - Undo Modification", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                // Nothing is cleared or started unless the user answers Yes.
                DesktopMdiParent.Instance.ClearOptions();

                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow pw = new ProgressWindow();
                int uniqueInfoId = UniqueInfoId;

                // With a valid UniqueInfoId the first document's descriptor is used; the as cast
                // gives null if it is not a case descriptor.
                if (uniqueInfoId != InfoBase.INVALID_ID)
                {
                    pw.TimesheetCase = this.documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }
                pw.Text = "Undo Check Out";

                // The whole DocumentInfos selection goes to the same undo action that Discard
                // Check Out uses.
                var pars = new object[] { pw, DocumentInfos };
                var thread = new Thread(ExplorerDocumentAction.Instance.UndoDocuments);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(pars);
                // ShowDialog blocks the UI until the progress window closes, while the STA worker
                // performs the undo.
                pw.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Undo the document(s).", DomainManager.Instance.Domain + " - Undo Modification", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
