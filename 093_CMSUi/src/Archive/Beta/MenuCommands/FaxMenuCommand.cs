/*
 * Adds a "Fax..." entry that downloads each selected document and sends it to the fax printer
 * named by the "cms.fax.printer" setting. The entry is shown only when that setting is non-empty,
 * and it is enabled for any context state other than Invalid, with no permission check. On click
 * the UI thread shows a modal progress window while a separate STA thread runs FaxDocuments over
 * the document list. For each document, FaxDocuments steps the progress, checks for an abort,
 * faxes the document and logs it. The infoId given to the constructor picks the case shown in the
 * progress window.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Downloads the Document from the database
    /// and faxes it.
    /// </summary>
    public class FaxMenuCommand : ExplorerDocumentMenuCommand
    {
        #region Constructors

        /// <summary>
        /// This constructor does not pass documents to the base class, so OnClick sends
        /// the documents field to the worker. The fields set here keep their own copies.
        /// </summary>
        public FaxMenuCommand(int infoId, List<CMS.Business.Doc.IDocumentInfo> documents)
        {
            this.infoId = infoId;
            this.documents = documents;

            Text = "Fax...";
            ImageIndex = CMSImageList.Instance.Fax;
            string faxPrinter = CMSConfigurationSettings.AppSettings["cms.fax.printer"];
            // Visibility is fixed here from configuration, and the state setter changes only
            // Enabled.
            Visible = faxPrinter != null && faxPrinter.Length > 0; 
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
                        Enabled = true;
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
                string faxPrinter = CMSConfigurationSettings.AppSettings["cms.fax.printer"];
                // The setting is read again at click time, so an entry that is still visible
                // reports a missing printer and returns before any thread starts.
                if (faxPrinter == null || faxPrinter.Length == 0)
                {
                    MessageBox.Show("A Fax modem/printer has not been configured within " + DomainManager.Instance.Domain + ". Contact technical support " +
                    	            "if Fax support is required.",
                                    DomainManager.Instance.Domain + " - Fax - Configuration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progress = new ProgressWindow();
                progress.Text = "Faxing";
                progress.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(infoId);
                // The worker gets the progress window and the list in an object array, because a
                // ParameterizedThreadStart takes a single object.
                object[] input = new object[] { progress, documents };
                Thread thread = new Thread(new ParameterizedThreadStart(FaxDocuments));
                // SetApartmentState must be called before Start; calling it afterwards throws.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(input);
                // ShowDialog blocks here until the progress window closes, so the finally block
                // runs only after that.
                progress.ShowDialog();
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Fax the document(s).", DomainManager.Instance.Domain + " - Fax Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        protected void FaxDocuments(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;

            // A wrong argument type, a null progress, or a null or empty list ends the worker at
            // once, before Begin is called.
            object[] input = threadState as object[];
            if (input == null) { return; }

            IProgressCallback progress = input[0] as IProgressCallback;
            List<IDocumentInfo> documents = input[1] as List<IDocumentInfo>;

            if (progress == null || documents == null || documents.Count == 0) { return; }

            try
            {
                // For example, with three documents the range is 0 to 3, and StepTo reports 0, 1
                // and 2 before each fax.
                progress.Begin(0, documents.Count);

                for (int index = 0; index < documents.Count; index++)
                {
                    IDocumentInfo document = documents[index];

                    if (document == null)
                        continue;

                    progress.SetText("Faxing " + document.Name);
                    progress.StepTo(index);

                    // Abort is checked both before and after each fax, so a cancel stops before
                    // the next download rather than after the whole list.
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }

                    ArchiveHelper.FaxDocument(CMS.Ui.Doc.Controller.DocumentController.DownloadDocument(document, progress));
                    // The FAXED history entry is written only after FaxDocument returns without
                    // throwing.
                    BusinessAdapter.Instance.Document.Log(document, DocumentHistoryInfo.Operations.FAXED, string.Empty);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }
            }
            catch (UserCancelledException) {}
            catch (Exception exception)
            {
                // A user cancel is ignored silently. Any other error is logged and ends the loop,
                // so later documents are not faxed.
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                progress.End();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion Protected methods

        #region Private fields

        /// <summary>
        /// Stays INVALID_ID unless the constructor sets it.
        /// </summary>
        private int infoId = CMS.Business.Util.InfoBase.INVALID_ID;
        private List<CMS.Business.Doc.IDocumentInfo> documents = null;

        #endregion Private fields
    }
}
