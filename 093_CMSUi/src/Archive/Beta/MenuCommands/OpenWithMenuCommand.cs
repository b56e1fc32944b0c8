/*
 * Adds an "Open with..." entry that opens the selected documents through
 * ExplorerDocumentAction.OpenDocuments on a separate STA thread, while a modal progress window
 * titled "Opening" is shown. It is disabled for an Invalid context state and otherwise enabled
 * when RETRIEVE is supported. Any exception raised while setting up the window or the thread is
 * logged and reported in a message box. The cursor is restored to the default on every path.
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
    /// Opens the selected document(s).
    /// </summary>
    public class OpenWithMenuCommand : ExplorerDocumentMenuCommand
    {
        #region Constructors

        public OpenWithMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            Text = "Open with...";
            ImageIndex = CMSImageList.Instance.Open;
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
                progress.Text = "Opening";
                // The owning case is attached only when all selected documents share one owner. A
                // descriptor that is not an ICaseInfoDescriptor leaves TimesheetCase null.
                if (UniqueInfoId != InfoBase.INVALID_ID)
                {
  progress.TimesheetCase = documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }

                // The worker receives a single object: the progress window, the document infos and
                // a true flag, packed in that order.
                object[] input = { progress, DocumentInfos, true };
                Thread thread = new Thread(ExplorerDocumentAction.Instance.OpenDocuments);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(input);
                // This call is modal, so OnClick does not return until the progress window is
                // closed.
                progress.ShowDialog();
            }
  catch (Exception exception)
  {
  CMSLogger.Logger.Error(exception);
  Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to open the document(s).", DomainManager.Instance.Domain + " - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

  finally 
{
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion Protected methods
    }
}
