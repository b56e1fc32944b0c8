/*
 * Opens the documents selected in the explorer. The command is enabled when the selection supports
 * RETRIEVE with an empty role list. On click it starts ExplorerDocumentAction.OpenDocuments on an
 * STA worker thread, passing a progress window and the document infos. It then blocks on the
 * window until the window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.MenuCommands;

using CMS.Ui.Doc;
using CMS.Ui.Util;
using CMS.Ui.Images;

using CMS.Business.Security.Shared;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Domain;
using System.Threading;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class OpenMenuCommand : ExplorerDocumentMenuCommand
    {
        public OpenMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            this.Text = "Open...";
            this.ImageIndex = CMSImageList.Instance.Open;
        }
        /// <summary>
        /// How should we act in the current context.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Invalid disables the command; any other state recomputes Enabled from RETRIEVE
                // support with no required roles.
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        return;
                }
                List<string> requiredRoles = new List<string>(0);
                this.Enabled = this.IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, requiredRoles);
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progressWindow  = new ProgressWindow();
                progressWindow.Text = "Opening";

                // Case Mgmt opening requires the batch id.
                int uniqueBatchId = this.UniqueInfoId;
                // When UniqueInfoId is not INVALID_ID, the window gets the first document's
                // descriptor as a case; the as cast leaves it null if the descriptor is not a
                // case.
                if (uniqueBatchId != Business.Util.InfoBase.INVALID_ID)
                {
                    progressWindow.TimesheetCase = documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }

                // The worker receives the progress window first and the document infos second.
                object[] paramIn = new object[] { progressWindow, this.DocumentInfos};

                Thread thread = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.OpenDocuments));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(paramIn);

                // Blocks the click until the progress window closes.
                progressWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to open the document(s).", DomainManager.Instance.Domain + " - Open Document", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
