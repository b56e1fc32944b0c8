/*
 * Provides the explorer's Paste command for a folder. It pastes folders or documents that were
 * previously cut into the target. Enabled is computed the same way in the constructor and on each
 * context change. A document paste needs CREATE and UPDATE on the document model. A folder paste
 * needs case update access when the target is a case folder. On click, a pending folder paste
 * takes precedence. Otherwise the documents are pasted with this command's own choice about
 * opening them, and the manager's shared OpenDocuments flag is restored afterwards.
 */
using System;
using System.Collections.Generic;

using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Archive.Util;
using CMS.Ui.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Ui.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Email;
using CMS.Ui.Forms.Doc;
using CMS.Business.Security.Shared;
using System.Windows.Forms;
using CMS.Config;
using CMS.Ui.Office.AddIns;
using CMS.Ui.Archive.Forms;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Domain;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Controls.Archive.Util;
using CMS.Ui.Desktop;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class ImportPasteMenuCommand : ExplorerFolderMenuCommand
    {
        /// <summary>
        /// Whether pasted documents are opened; fixed when the command is constructed.
        /// </summary>
        private bool openDocument = false;

        /// <summary>
        /// Enabled when either a document paste is possible and the user holds CREATE and UPDATE on
        /// the document model, or a folder paste is possible and, for a case folder,
        /// CheckCaseUpdateAccess passes.
        /// </summary>
        public ImportPasteMenuCommand(InfoFolder folderInfo, bool openDocument) : base(folderInfo)
        {
            this.Text = "Paste (Ctrl+V)";
            this.ImageIndex = CMSImageList.Instance.ImportNew;
            // This command relates to document create, filter based on document security
            this.Enabled = (RoleController.Instance.HasPermission(
                                                         DDMdlCache.Instance.GetModel("oe.doc").ModelName,
                                                         new List<string> { "CREATE", "UPDATE" },
                                                         CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID)
                                                  &&
                                                        DocumentCutAndPasteManager.Instance.CanPaste(folderInfo)
                                                  )
                                                  ||
                                                  (FolderCutAndPasteManager.Instance.CanPaste(folderInfo)
                                                  &&
                                                  (!(folderInfo.InfoDescriptor is ICaseInfoDescriptor)
                                                  || CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor)));
            // load the setting
            this.openDocument = openDocument;
        }

        /// <summary>
        /// Takes the open-after-paste choice from cms.document.action.open, with false as the
        /// default.
        /// </summary>
        public ImportPasteMenuCommand(InfoFolder folderInfo) : this(folderInfo, CMSConfigurationSettings.GetConfigBoolean("cms.document.action.open", false)) { }
        /// <summary>
        /// How should we act in the current context.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Invalid disables the command and returns. Any other state recomputes Enabled
                // from scratch, so unlike the other commands this one can be switched back on.
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        return;
                }
                // Like the constructor, this recheck includes the case access condition for
                // folder pastes.
                this.Enabled = (RoleController.Instance.HasPermission(
                                                         DDMdlCache.Instance.GetModel("oe.doc").ModelName,
                                                         new List<string> { "CREATE", "UPDATE" },
                                                         CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID)
                                                  &&
                                                  DocumentCutAndPasteManager.Instance.CanPaste(folderInfo)
                                                  )
                                                  ||
                                                  (FolderCutAndPasteManager.Instance.CanPaste(folderInfo)
                                                  &&
                                                  (!(folderInfo.InfoDescriptor is ICaseInfoDescriptor)
                                                  || CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor)));
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (folderInfo == null)
            {
                return;
            }

            // folders are to be cut only.
            if (FolderCutAndPasteManager.Instance.CanPaste(folderInfo))
            {
                // A folder paste is chosen whenever one is possible, even if documents are also
                // waiting.
                FolderCutAndPasteManager.Instance.Paste(folderInfo);
            }
            else
            {
                // OpenDocuments lives on the shared manager, so its current value is saved here
                // and put back after this paste.
                bool defaultOpenDoc = DocumentCutAndPasteManager.Instance.OpenDocuments;

                // Note. Documents can only be cut, and therefore pasted, not copied.
                DocumentCutAndPasteManager.Instance.OpenDocuments = openDocument;
                DocumentCutAndPasteManager.Instance.Paste(folderInfo.Folder);
                DocumentCutAndPasteManager.Instance.OpenDocuments = defaultOpenDoc;
            }

        }
    }
}
