/*
 * Opens the new-reminder wizard with the selected explorer documents attached as a task's
 * attachments. The command is enabled in every valid state when the user has RETRIEVE rights, and
 * the status bar shows progress while the wizard is open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.Reminder.Wizards;
using CMS.Ui.Status;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Doc.Impl;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Menu command that starts a task for the selected documents.
    /// </summary>
    public class CreateTaskMenuCommand : ExplorerDocumentMenuCommand
    {
        public CreateTaskMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = "Task...";
            this.ImageIndex = CMSImageList.Instance.Task;
        }

        /// <summary>
        /// Any state except Invalid allows the command, subject to RETRIEVE rights; an empty model
        /// list is passed to the support check.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        return;
                    default:
                        var modelTypes = new List<string>(0);
                        this.Enabled = this.IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, modelTypes);
                        break;
                }
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Adding Task...";

                // Each document info is wrapped in a DocumentInfoDescriptor, because the wizard
                // takes data-driven descriptors as attachments.
                List<IDDInfoDescriptor> documentInfos = new List<IDDInfoDescriptor>();
                foreach (IDocumentInfo documentInfo in base.DocumentInfos)
                    documentInfos.Add(new DocumentInfoDescriptor(documentInfo));

                ReminderWizard reminderWizard = new ReminderWizard(ReminderWizard.ReminderWizardType.New);
                reminderWizard.Attachments = documentInfos;
                // Starts with an empty recipient list.
                reminderWizard.ToUsers = new List<IUserInfo>();

                reminderWizard.StartPosition = FormStartPosition.CenterParent;
                reminderWizard.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user sees no message.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.WaitCursor;
                // The status text goes back to "Ready." however the wizard ended.
                CMSStatus.Instance.Text = "Ready.";
            }
        }
    }
}
