/*
 * Discards the check-out on the selected documents, throwing away the current owner's changes, as
 * an explorer context-menu action. The item is shown and enabled only for context states other
 * than Owner, NoOwner and Invalid, and only with the "Discard Check Out" role permission and
 * DELETE support. On click the user confirms with wording that depends on the selection size. The
 * undo action then runs on an STA worker thread while a modal progress window blocks the UI.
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
using CMS.Ui.Desktop;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class DiscardDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DiscardDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            // No Enabled value is set here, so the item keeps the base state until
            // ContextMenuCommandState is set.
            Text = "Discard Check Out";
            ImageIndex = CMSImageList.Instance.Delete;            
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                ExplorerContextState containerState = value;
                switch (containerState)
                {
                    // The Owner, NoOwner and Invalid states fall through together and disable the
                    // item; only the remaining states reach the permission check.
                    case ExplorerContextState.Owner:
                    case ExplorerContextState.NoOwner:
                    case ExplorerContextState.Invalid:
                        Enabled = false;
                        break;

                    default:
                        var parameters = new List<string>(0);
                        // Permission is checked against the role entry "Discard Check Out" rather
                        // than the document model, and DELETE support is also required.
                        Enabled = RoleController.Instance.HasPermission("Discard Check Out", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID) 
                            && IsSupported(SecurityAction.DELETE, parameters);
                        break;
                }
                // Visibility follows Enabled, so when this item is disabled it is hidden from the
                // menu instead of greyed out.
                Visible = Enabled;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                // An empty selection returns before any prompt or index into documents.
                if (documents.Count == 0)
                {
                    return;
                }

                StringBuilder bld = new StringBuilder();
                bld.Append("Are you sure you want to Discard the modifications made to ");

                // Example: one selected document gives "this document" and two or more give "these
                // documents" in the warning text.
                if (documents.Count == 1)
                {
                    bld.Append("this document");
                }
                else
                {
                    bld.Append("these documents");
                }

                bld.Append(", doing so will permanently delete the current owners changes?");

                if (MessageBox.Show(bld.ToString(), DomainManager.Instance.Domain + " - Discard Modification", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                // ClearOptions runs only after the user has confirmed, so a No answer leaves the
                // desktop untouched.
                DesktopMdiParent.Instance.ClearOptions();

                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow pw = new ProgressWindow();
                int uniqueInfoId = UniqueInfoId;

                // The case descriptor comes from the first selected document; the as cast gives
                // null if that descriptor is not a case.
                if (uniqueInfoId != InfoBase.INVALID_ID)
                {
                    pw.TimesheetCase = this.documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }
                pw.Text = "Discard Check Out";

                // The full DocumentInfos selection is passed without any ownership filtering; the
                // same undo action is used as in UndoDocumentMenuCommand.
                var pars = new object[] { pw, DocumentInfos };
                var thread = new Thread(ExplorerDocumentAction.Instance.UndoDocuments);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(pars);
                // ShowDialog keeps the UI blocked until the progress window closes while the STA
                // worker runs the undo.
                pw.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Discard the document(s).", DomainManager.Instance.Domain + " - Discard Modification", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
