/*
 * Adds a "Paste" context-menu entry that pastes the contents of the application's document
 * clipboard onto the one selected document. Enabled starts from the user's UPDATE permission on
 * "oe.doc" and is replaced whenever the context state is set. An Invalid state disables it, and
 * any other state requires a single selected document and a supported UPDATE action.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Ui.Doc;
using CMS.Ui.Archive.Util;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Pastes the Document located in the clipboard 
    /// to the curren Document.
    /// </summary>
    public class DocumentPasteMenuCommand : ExplorerDocumentMenuCommand 
    {
        #region Constructors

        public DocumentPasteMenuCommand(List<InfoDocument> documents) : base(documents) 
        {
            Text = "Paste (Ctrl+V)";
            ImageIndex = CMSImageList.Instance.ImportExisting;
            // Seeds the starting state, which lasts only until ContextMenuCommandState is first
            // assigned.
            Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }
        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Sets the context menu command state.
        /// </summary>
        /// <value>The context menu command state.</value>
        public override ExplorerContextState ContextMenuCommandState {
            set {
                switch (value) {
                    case ExplorerContextState.Invalid:
                        Enabled = false;
                        return;

                    default:
                        List<string> unchecked_ = new List<string>(0);

                        //check if it is only one document is selected
                        Enabled = DocumentInfos != null && DocumentInfos.Count == 1 && IsSupported(SecurityContextManager.SecurityAction.UPDATE, unchecked_);
                        break;
                }
            }
        }
        #endregion Public methods

        #region Protected methods
        protected override void OnClick(EventArgs e) 
        {
            base.OnClick(e);

            // The target is the Document of the first entry in the list handed to the constructor,
            // and the state setter has made sure there is exactly one.
            DocumentCutAndPasteManager.Instance.Paste(documents[0].Document);
        }
        #endregion Protected methods
    }
}
