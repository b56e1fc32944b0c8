/*
 * Adds the context-menu command that opens the associated-entities form in move mode for the
 * selected documents. Unlike the copy command, the enabling rule depends on ownership. Owners need
 * create and retrieve permission. A no-owner selection must consist only of shortcuts and needs
 * update permission. A partial-owner selection needs every non-shortcut document to belong to the
 * logged-on user, plus update permission. Clicking shows the shared form as an MDI child.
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
    public class MoveToAssociatedEntityMenuCommand : ExplorerDocumentMenuCommand
    {
        public MoveToAssociatedEntityMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            Text = "Move to Associated Entity";
            ImageIndex = CMSImageList.Instance.Move;
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                var parameters = new List<string>(0);
                switch (value)
                {
                    case ExplorerContextState.Owner:

                        Enabled = (IsSupported(SecurityAction.CREATE, parameters) 
                            && IsSupported(SecurityAction.RETRIEVE, parameters));

                        break;

                    case ExplorerContextState.NoOwner:

                        // containsShared is true when any item is not a shortcut. For example, a
                        // selection of two shortcuts can be enabled, but adding one ordinary
                        // document disables the command.
                        var containsShared = documents.Exists(x => !(x.Document is IDocumentShortcutInfo));
                        Enabled = !containsShared &&
                            IsSupported(SecurityAction.UPDATE, parameters);

                        break;

                    case ExplorerContextState.PartialOwner:

                        var allOwner = true;
                        // Shortcuts pass whoever owns them. The first non-shortcut owned by
                        // another user stops the scan and disables the command.
                        foreach (var infoDoc in documents)
                        {
                            if (infoDoc.Document.Owner != Authentication.Instance.LoggedOnUser.ID
                                && !(infoDoc.Document is IDocumentShortcutInfo))
                            {
                                allOwner = false;
                                break;
                            }
                        }
                        Enabled = (allOwner &&
                                    IsSupported(SecurityAction.UPDATE, parameters));

                        break;

                    default:

                        Enabled = false;

                        break;
                }
            }
        }

        /// <summary>
        /// Event handler for the move to associated entity event
        /// </summary>		
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                if (DocumentInfos.Count == 0)
                    return;

                AssociatedEntitiesForm f = new AssociatedEntitiesForm(DocumentInfos, this.documents[0].InfoDescriptor);
                // The drop action string puts the shared form into move mode. The rest of the
                // handler matches the copy command.
                f.DropAction = "Move";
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
                // Failures while building or showing the form are logged, the cursor is reset, and
                // an error dialog is shown.
                CMSLogger.Logger.Error(ex);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to get the associated entities.", DomainManager.Instance.Domain + " - Show Associated Entities", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
