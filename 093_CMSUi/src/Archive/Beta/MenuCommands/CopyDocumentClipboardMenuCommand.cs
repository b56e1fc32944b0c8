/*
 * Adds a context-menu entry that puts the selected documents onto the application's document
 * clipboard and writes a history entry for each one. The constructor sets a starting enabled state
 * from the user's CREATE permission on the "oe.doc" model. Each later assignment to
 * ContextMenuCommandState replaces that state: an Invalid state disables the entry, and any other
 * state asks the base class whether CREATE is supported. A click runs the base handler, then the
 * copy, then the logging.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Doc.Audit;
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
    /// Copies the Document to the clipboard.
    /// </summary>
    public class CopyDocumentClipboardMenuCommand : ExplorerDocumentMenuCommand 
    {
        #region Constructors

        public CopyDocumentClipboardMenuCommand(List<InfoDocument> documents) : base(documents) 
        {
            Text = "Copy to Clipboard";
            ImageIndex = CMSImageList.Instance.Copy;
            // This is only the starting state: true when the logged-on user holds CREATE on the
            // model's name, and overwritten once the context state is set.
            Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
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

                        Enabled = IsSupported(SecurityContextManager.SecurityAction.CREATE, unchecked_);
                        break;
                }
            }
        }
        #endregion Public methods

        #region Protected methods
        protected override void OnClick(EventArgs e) 
        {
            base.OnClick(e);

            // Place it to the clipboard.
            DocumentCutAndPasteManager.Instance.Copy(DocumentInfos, true);

            //Log the document
            foreach (IDocumentInfo documentInfo in DocumentInfos)
            {
                // Logging runs after the copy call, once per document, with an empty comment.
                DocumentMgmtSessionSingleton.MasterSession.Log(documentInfo, DocumentHistoryInfo.Operations.COPIED_TO_CLIPBOARD, string.Empty);
            }
        }
        #endregion Protected methods
    }
}
