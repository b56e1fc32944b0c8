/*
 * Adds a "Print..." entry that prints the selected documents through
 * ExplorerDocumentAction.PrintDocuments on a separate STA thread, behind a modal progress window
 * titled "Printing". The entry is disabled for an Invalid context state and otherwise enabled when
 * RETRIEVE is supported. It follows the same steps as the open command but passes only the
 * progress window and the document infos to the worker.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Prints the selected document(s).
    /// </summary>
    public class PrintMenuCommand : ExplorerDocumentMenuCommand
    {
        #region Constructors

        public PrintMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            Text = "Print...(Ctrl+P)";
            ImageIndex = CMSImageList.Instance.Print;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Sets the context menu command state.
        /// </summary>
        /// <value>The context menu command state.</value>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        Enabled = false;
                        return;

                    default:
                        List<string> unchecked_ = new List<string>(0);

                        Enabled = IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, unchecked_);
                        break;
                }
            }
        }

        #endregion Public methods

        #region Protected methods

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progress = new ProgressWindow();
                // TimesheetCase is set only when the selection has a single owner id and its
                // descriptor is an ICaseInfoDescriptor.
                if (UniqueInfoId != InfoBase.INVALID_ID)
                {
  progress.TimesheetCase = documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }

                progress.Text = "Printing";
                object[] input = { progress, DocumentInfos };
                Thread thread = new Thread(ExplorerDocumentAction.Instance.PrintDocuments);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(input);
                // The UI thread waits here in the modal loop while the worker prints, and the
                // finally block resets the wait cursor after the window closes.
                progress.ShowDialog();
            }
  catch (Exception exception)
  {
  // Only errors thrown on this thread are caught here; exceptions raised in the worker thread do
  // not reach this handler.
  CMSLogger.Logger.Error(exception);
  Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Print the document(s).", DomainManager.Instance.Domain + " - Print Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

  finally 
{
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion Protected methods
    }
}
