/*
 * A parent "Check Out And ..." menu that groups the check-out-and-open and check-out-and-rename
 * commands for the same documents. It enables itself only in the NoOwner state with UPDATE rights
 * and passes every context state on to both child commands.
 */
using System.Collections.Generic;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Ui.Util;
using CMS.Business.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CheckoutOptionsMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Initial enablement needs UPDATE on the "oe.doc" model for the logged-on user; both
        /// children are built over the same document list.
        /// </summary>
        public CheckoutOptionsMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = "Check Out And ...";
            this.ImageIndex = CMSImageList.Instance.Modify;
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName
                                                                                              , new string[] { "UPDATE" }
                                                                                              , Authentication.Instance.LoggedOnUser.ID);

            MenuCommands.Add(new CheckoutAndOpenDocumentMenuCommand(documents));
            MenuCommands.Add(new CheckoutAndRenameMenuCommand(documents));
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    // Uses break rather than return in both branches, so the loop below runs for
                    // every state.
                    case ExplorerContextState.NoOwner:
                        var modelTypes = new List<string>(0);
                        this.Enabled = this.IsSupported(SecurityContextManager.SecurityAction.UPDATE, modelTypes);
                        break;
                    default:
                        this.Enabled = false;
                        break;
                }

                // Each child command applies its own rules to the same state.
                foreach (ExplorerMenuCommand item in MenuCommands)
                    item.ContextMenuCommandState = value;
            }
        }

        
    }
}
