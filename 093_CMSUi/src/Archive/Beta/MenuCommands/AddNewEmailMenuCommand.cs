/*
 * Adds a folder context-menu command that starts a new email linked to the folder and its
 * descriptor. On click it collects to, cc and bcc recipients from EmailController and builds a
 * subject with EmailFormat. When the GroupwiseEmailManager setting is on, the recipients go to
 * that manager and nothing else happens. Otherwise a new conversation Guid is registered with the
 * folder's mail properties through MailItemUtil, SendMail runs on a separate STA thread, and a
 * modal ProgressWindow is shown. SendMail unpacks a fixed-order object array built by OnClick,
 * calls OutlookCOMManager, and ends the progress window in its finally block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.MenuCommands;
using CMS.Ui.Images;

using CMS.Ui.Controller;

using CMS.Ui.Doc.Folder;
using CMS.Ui.Doc.Email;
using CMS.Ui.Forms;
using CMS.Ui.Util;

using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Security.Shared;
using CMS.Business.Domain;
using CMS.Config;
using System.Threading;
using CMS.Ui.Office.AddIns;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Bound to one InfoFolder through the inherited folderInfo field; the enabled state is set
    /// here from case access and can later be narrowed by the explorer context.
    /// </summary>
    public class AddNewEmailMenuCommand : ExplorerFolderMenuCommand
    {
        public AddNewEmailMenuCommand(InfoFolder folderInfo) : base(folderInfo)
        {
            this.Text = Business.Localisation.Local.Instance.GetText(200217);
            this.ImageIndex = CMSImageList.Instance.ImportNew;
            // true is passed as the default value of cms.addnewemail.display.
            this.Visible = CMSConfigurationSettings.GetConfigBoolean("cms.addnewemail.display", true);
            // Folders whose descriptor is not a case are enabled outright; case folders are
            // enabled only if CheckCaseUpdateAccess passes.
            this.Enabled = (folderInfo.InfoDescriptor is ICaseInfoDescriptor) ? CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor) : true;
        }
        /// <summary>
        /// How should we act in the current context.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Invalid always disables the command. Any other state leaves Enabled as it is, so
                // this setter can turn the command off but never back on.
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        break;
                    default:
                        this.Enabled = (value != ExplorerContextState.Invalid) && this.Enabled;
                        break;
                }
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // Without a folder there is nothing to address the mail to, so the click does
                // nothing.
                if (folderInfo == null)
                {
                    return;
                }
                // Default - use Outlook
                // Work out who to send the email to
                List<string> toRecipients = new List<string>();
                List<string> ccRecipients = new List<string>();
                List<string> bccRecipients = new List<string>();
                // With a descriptor, EmailController fills the three lists, and a false result
                // cancels the action before any window or thread is created. Without a descriptor
                // the mail goes ahead with empty lists.
                if (folderInfo.InfoDescriptor != null)
                {
                    if (!EmailController.Instance.GetReceipients(folderInfo.InfoDescriptor,
                        ref toRecipients,
                        ref ccRecipients,
                        ref bccRecipients))
                    {
                        return;
                    }
                }
                // FormatSubject also writes a reference back through sourceReference, and that
                // value is stored below as MailInfoRef.
                string sourceReference = string.Empty;
                string emailSubject = EmailFormat.FormatSubject(folderInfo.InfoDescriptor, ref sourceReference);

                // Groupwise path: the to, bcc and cc lists are merged in that order and passed to
                // GroupwiseEmailManager. The subject, the conversation registration and the
                // progress window are all skipped.
                if (CMSConfigurationSettings.GetConfigBoolean(GroupwiseEmailManager.GROUPWISE_EMAIL_ENABLED, false))
                {
                    //Groupwise implementation
                    List<string> recipients = new List<string>();
                    recipients.AddRange(toRecipients); recipients.AddRange(bccRecipients); recipients.AddRange(ccRecipients);
                    GroupwiseEmailManager groupWise = new GroupwiseEmailManager();
                    groupWise.SendMail(recipients.ToArray());

                    return;
                }

                ProgressWindow window = new ProgressWindow();
                // The as cast leaves TimesheetCase null when the descriptor is not a
                // CaseInfoDescriptor.
                window.TimesheetCase = (folderInfo.InfoDescriptor as CaseInfoDescriptor);
                window.Text = "Add New Email";

                // Each click gets a new Guid, which ties the mail item to the properties
                // registered below.
                System.Guid convId = System.Guid.NewGuid();

                // AutoSaveMail is stored as the inverse of this setting: when the setting is true,
                // AutoSaveMail is "False".
                bool addAsFile = CMSConfigurationSettings.GetConfigBoolean("cms.outlook.always.prompt.for.file", false);
                // Property keys are matched case-insensitively.
                Dictionary<string, string> mailProperties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                mailProperties["MailInfoId"] = Convert.ToString(folderInfo.Folder.ID);
                mailProperties["MailInfoType"] = "Folder";
                mailProperties["MailInfoRef"] = sourceReference;
                // MailInfoSourceID is empty when the folder has no descriptor.
                mailProperties["MailInfoSourceID"] = folderInfo.InfoDescriptor != null ? folderInfo.InfoDescriptor.ID.ToString() : string.Empty;
                mailProperties["AutoSaveMail"] = addAsFile ? Boolean.FalseString : Boolean.TrueString;
                mailProperties["Print"] = Boolean.TrueString;
                // Register the correlation Guid and its properties.
                MailItemUtil.RegisterConversation(convId, mailProperties);

                // Positions 0 to 6 must match the casts at the top of SendMail; changing the order
                // on one side breaks the unpacking on the other.
                object[] paramIn = new object[] {   window,
                                                    toRecipients, ccRecipients, bccRecipients,
                                                    emailSubject,
                                                    convId,
                                                    folderInfo.Folder
                                                };
                Thread thread = new Thread(new ParameterizedThreadStart(SendMail));
                // The apartment state only takes effect if it is set before Start.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(paramIn);

                // This blocks the click handler until the window closes; SendMail calls End on it
                // when the send finishes or fails.
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                // Failures that happen before the worker starts are logged and reported here;
                // errors inside SendMail are handled on the worker thread.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// Runs on the worker thread. threaddata must be the seven-element array built in OnClick.
        /// </summary>
        public void SendMail(object threaddata)
        {
            IProgressCallback _progress = (threaddata as object[])[0] as IProgressCallback;
            List<string> toRecipients = (threaddata as object[])[1] as List<string>;
            List<string> ccRecipients = (threaddata as object[])[2] as List<string>;
            List<string> bccRecipients = (threaddata as object[])[3] as List<string>;
            string subject = (threaddata as object[])[4] as string;
            Guid convId = (Guid)(threaddata as object[])[5];
            IFolderInfo folder = (threaddata as object[])[6] as IFolderInfo;
            try
            {
                // An empty property dictionary and an empty body are passed. The conversation Guid
                // links the mail to the properties OnClick has already registered.
                OutlookCOMManager.Instance.SendMail(
                    new Dictionary<string, string>(),  toRecipients, ccRecipients, bccRecipients, 
                    subject,
                    string.Empty, convId);
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                // Upper-casing the message makes the open-dialog check independent of case and
                // produces a specific hint; any other error gets the generic message.
                string message = exc.Message.ToUpper().Contains("A DIALOG BOX IS OPEN. CLOSE IT AND TRY AGAIN.")
                    ? "A dialog box is open in Outlook. Please close it and try sending the email again."
                    : "An unexpected error occurred while attempting to send the email.\nPlease try again and if the problem persists contact a member of technical support.";
                MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // End runs on success and on failure, which releases the modal window that OnClick
                // is blocked on.
                _progress.End();
            }
        }
    }
}
