/*
 * Provides the Cut entry, which hands the selected documents to the shared cut-and-paste manager
 * for a later paste. The constructor enables it only for a non-empty selection with UPDATE
 * permission on the "oe.doc" model. If the first document belongs to a case, the user must also
 * have update access to that case. The context state then decides, per ownership mix, whether it
 * stays enabled.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Ui.Doc;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.Archive.Util;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class MoveMenuCommand : ExplorerDocumentMenuCommand
    {
        public MoveMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            Text = "Cut (Ctrl+X)";
            ImageIndex = CMSImageList.Instance.Move;
            // An empty selection disables the item without any permission call; only documents[0]
            // is checked for a case descriptor.
            Enabled = documents.Count > 0 ?
                RoleController.Instance.HasPermission(
                    DDMdlCache.Instance.GetModel("oe.doc").ModelName,
                    new string[] { "UPDATE" },
                    Authentication.Instance.LoggedOnUser.ID)
                && (!(documents[0].InfoDescriptor is ICaseInfoDescriptor)
                || CheckCaseUpdateAccess(documents[0].InfoDescriptor as ICaseInfoDescriptor))
                : false;
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                var parameters = new List<string>(0);
                switch (value)
                {
                    case ExplorerContextState.Owner:
                        // When the user owns the selection, cutting needs CREATE and RETRIEVE
                        // support.
                        Enabled = IsSupported(SecurityAction.CREATE, parameters) && IsSupported(SecurityAction.RETRIEVE, parameters);
                        break;

                    case ExplorerContextState.NoOwner:
                        // In the NoOwner state the item is enabled only when every selected item
                        // is a shortcut. Example: one shortcut plus one normal document makes
                        // containsNonShortcut true, so the item is disabled. An empty list gives
                        // false, leaving only the UPDATE check.
                        bool containsNonShortcut = documents.Exists(x => !(x.Document is IDocumentShortcutInfo));
                        Enabled = (!containsNonShortcut && IsSupported(SecurityAction.UPDATE, parameters));
                        break;

                    case ExplorerContextState.PartialOwner:
                        // With partial ownership each document must be owned by the logged-on user
                        // or be a shortcut; the first one that is neither ends the loop and
                        // disables the item.
                        bool allOwners = true;
                        foreach (var doc in documents)
                        {
                            if (doc.Document.Owner != Authentication.Instance.LoggedOnUser.ID 
                                && !(doc.Document is IDocumentShortcutInfo))
                            {
                                allOwners = false;
                                break;
                            }
                        }
                        Enabled = allOwners && IsSupported(SecurityAction.UPDATE, parameters);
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
            // Cut only records DocumentInfos in the manager; the documents are not changed until a
            // paste.
            DocumentCutAndPasteManager.Instance.Cut(DocumentInfos);
        }
    }
}
