/*
 * Menu command that opens a new email for a client. On click it finds the client's email folder,
 * whose name comes from configuration and defaults to "Correspondence", through the document
 * folder session. It then formats a subject from the client descriptor and passes the folder and
 * subject to the email controller, which starts an email with no attached documents.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.MenuCommands;

using CMS.Business;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Config;

using CMS.Ui.Images;
using CMS.Ui.Controller;
using CMS.Ui.Doc.Email;

namespace CMS.Ui.Client.MenuItems
{
    /// <summary>
    /// Starts a new email for a client.
    /// </summary>
    public class EmailClientMenuItem : BaseClientMenuCommand
    {
        /// <summary>
        /// Constructor for the given client.
        /// </summary>
        /// <param name="clientInfoDes"></param>
        public EmailClientMenuItem(IClientInfoDescriptor clientInfoDes)
            : base(clientInfoDes)
        {
            this.Text = "New Email...";
            this.ImageIndex = CMSImageList.Instance.Email;
        }

        /// <summary>
        /// Opens a new email filed in the client's email folder.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                string clientRootFolderName = CMSConfigurationSettings.GetConfigString("cms.client.email.folder", "Correspondence");
                // Looks up the folder path under the client's ID, passing -1 and true as they
                // stand; the new email is filed in the path's leaf folder.
                IFolderPath folderPath = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(((IInfo)clientInfoDes).ID, -1, clientRootFolderName, true);
                IFolderInfo leafFolder = folderPath.LeafFolder;

                // FormatSubject takes a ref string, but only its returned subject is used here.
                string dummy = string.Empty;
                string subject = EmailFormat.FormatSubject(clientInfoDes, ref dummy);

                bool okInfoDes = EmailController.Instance.EmailWithoutDocuments(clientInfoDes, leafFolder, subject);
            }
            finally
            {
                // Runs even when the folder lookup or the email call throws, so the cursor is
                // reset while the exception still reaches the caller.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
