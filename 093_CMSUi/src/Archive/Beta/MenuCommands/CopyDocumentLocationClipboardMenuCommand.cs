/*
 * Adds a context-menu entry that downloads the single selected document to a local file and places
 * that file's path on the Windows clipboard as text. The constructor seeds Enabled from the user's
 * CREATE permission on "oe.doc". The context-state setter then replaces it, so the entry is
 * enabled only for a non-Invalid state with exactly one selected document and CREATE supported.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;
using CMS.Business.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc;
using ICSharpCode.SharpZipLib.Zip;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Business.Exceptions;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Copies the Document Location to the clipboard.
    /// </summary>
    public class CopyDocumentLocationClipboardMenuCommand : ExplorerDocumentMenuCommand 
    {
        #region Constructors

        public CopyDocumentLocationClipboardMenuCommand(List<InfoDocument> documents) : base(documents) 
        {
            Text = "Copy Location";
            ImageIndex = CMSImageList.Instance.Copy;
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

                        // A null list, an empty list or two or more documents all disable the
                        // entry, and OnClick relies on this when it reads index 0.
                        Enabled = DocumentInfos != null && DocumentInfos.Count == 1 && IsSupported(SecurityContextManager.SecurityAction.CREATE, unchecked_);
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
            string filename = DocumentController.DownloadDocument(DocumentInfos[0], null); 
            // The clipboard is left unchanged when the download returns a path that does not
            // exist. Passing true keeps the text on the clipboard after the application exits.
            if (FileSystemLayer.FileExists(filename))
            {
                Clipboard.SetDataObject(filename, true);
            }
        }
        #endregion Protected methods
    }
}
