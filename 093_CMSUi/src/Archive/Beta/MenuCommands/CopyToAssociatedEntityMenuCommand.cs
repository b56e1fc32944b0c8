/*
 * Adds the context-menu command that opens the associated-entities form in copy mode for the
 * selected documents. The state setter enables it for the owner, no-owner and partial-owner states
 * only when the base class allows retrieval. The click handler builds the form from the document
 * infos and the first document's descriptor, then shows it as an MDI child of the desktop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Status;
using CMS.Ui.Util;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CopyToAssociatedEntityMenuCommand : ExplorerDocumentMenuCommand
    {
        public CopyToAssociatedEntityMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            Text = "Copy to Associated Entity";
            ImageIndex = CMSImageList.Instance.Move;
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Ownership does not change the rule here: all three owner states need only
                // retrieve permission, and any other state disables the command.
                switch (value)
                {
                    case ExplorerContextState.Owner:
                    case ExplorerContextState.NoOwner:
                    case ExplorerContextState.PartialOwner:
                        {
                            var parameters = new List<string>(0);
                            Enabled =
                                IsSupported(SecurityAction.RETRIEVE, parameters);
                            break;
                        }
                    default:
                        {
                            Enabled = false;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Event handler for the copy to associated entity event
        /// </summary>		
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                if (DocumentInfos.Count == 0)
                    return;

                AssociatedEntitiesForm f = new AssociatedEntitiesForm(DocumentInfos, this.documents[0].InfoDescriptor);
                // The drop action string puts the shared form into copy mode. The form is shown
                // modelessly, so this handler returns while it stays open.
                f.DropAction = "Copy";
                f.MdiParent = DesktopMdiParent.Instance.MdiParent;
                f.Show();
                f.BringToFront();

                Cursor.Current = Cursors.Default;
                CMSStatus.Instance.Text = "Ready.";
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Loading Associated Entities";
            }
            catch (Exception ex)
            {
                // Failures while building or showing the form are logged and reported in a dialog.
                // The cursor is reset to the default before the dialog appears.
                CMSLogger.Logger.Error(ex);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to get the associated entities.", DomainManager.Instance.Domain + " - Show Associated Entities", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
