/*
 * Compiles the selected library documents and reports success in a message box. The constructor
 * enables the command from Library and document-model UPDATE permissions. Setting
 * ContextMenuCommandState replaces that value with a context check: only the Owner state can
 * enable it, and then only if the base IsSupported check for UPDATE passes.
 */
namespace CMS.Ui.Document.Library
{
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.Security.Shared;
    using CMS.Ui.Archive;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.Archive.Forms;
    using CMS.Ui.Doc;
    using CMS.Ui.Images;
    using CMS.Ui.Util;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class LibraryCompileDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        public LibraryCompileDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            base.Text = "Compile";
            base.ImageIndex = CMSImageList.Instance.Save;
            // Requires UPDATE on the permission named Library and on the document model for the
            // logged-on user.
            base.Enabled = RoleController.Instance.HasPermission("Library", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID) && RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Only enabled for documents checked out to the user, and then by the base support check for UPDATE
                // with no package permissions.
                if (value == ExplorerContextState.Owner)
                {
                    List<string> packagePermissions = new List<string>(0);
                    base.Enabled = base.IsSupported(SecurityContextManager.SecurityAction.UPDATE, packagePermissions);
                }
                else
                {
                    base.Enabled = false;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            List<IDocumentInfo> canvasDocuments = new List<IDocumentInfo>();
            foreach (InfoDocument info in base.documents)
            {
                canvasDocuments.Add(info.Document);
            }
            // The flag is false here, while the check-in command passes true. Only a true result
            // shows the success message; a false result shows nothing from this method.
            if (DocumentLibraryExplorerControl.CompileDocuments(canvasDocuments, false))
            {
                MessageBox.Show("Compilation Successful", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
