/*
 * Adds a New Email entry to a case menu that starts an email with no documents for the case.
 * Execute resolves the case's mail folder, formats a subject from the case and hands both to the
 * email controller. Errors are logged and the status text is reset.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Images;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;
using CMS.Config;
using CMS.Ui.Doc.Email;
using CMS.Business.Doc;
using CMS.Ui.Controller;
using CMS.Business.Util;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class EmailCaseClientAndContactsMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// </summary>
        /// <param name="caseDes"></param>
        public EmailCaseClientAndContactsMenuCommand(ICaseInfoDescriptor caseDes)
        {
            Text = "New Email...";
            ImageIndex = CMSImageList.Instance.Email;
            CaseDescriptor = caseDes;
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The folder name comes from configuration and falls back to Correspondence when
                // it is not set.
                string folderPath = CMSConfigurationSettings.GetConfigString("cms.case.email.folder", "Correspondence");
                IFolderPath path = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(caseDescriptor.ID, -1, folderPath, true);
                // The email is tied to the deepest folder of the resolved path.
                IFolderInfo folder = path.LeafFolder;

                string suggestedNewPath = string.Empty;
                // The subject text is derived from the case descriptor by the email formatter.
                string emailSubject = EmailFormat.FormatSubject(caseDescriptor, ref suggestedNewPath);

                EmailController.Instance.EmailWithoutDocuments(caseDescriptor, folder, emailSubject);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                CMS.Ui.Status.CMSStatus.Instance.Text = "Ready.";
            }
        }
    }
}
