/*
 * Prints workflow documents from a request, either the single document named by the source object
 * or a list from DocumentListActivityRequestData. Invoke loads each document from the master
 * session and skips any that are missing. If none remain, it tells the user and finishes with a
 * false result. Otherwise it hands the documents and a progress window to a print worker on an STA
 * thread while the progress window is shown modally. The request info is also kept in a field, and
 * Invoke's return value is read back from the result it sets.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Archive;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Ui.Archive;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Editors.Forms;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// This Implementation of the <see cref="IActivityRequestInvoker"/> supports the ability to Print a Document using a Request.
    /// </summary>
    [Serializable]
    public class DocumentPrintActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Fields

        /// <summary>
        /// The Current Request Info.
        /// </summary>
        private IActivityRequestInfo requestInfo = null;

        #endregion

        #region Constructors

        /// <summary>
        /// The Default Constructor.
        /// </summary>
        public DocumentPrintActivityRequestInvoker()
        {
        }

        #endregion

        #region IActivityRequestInvoker Members

        /// <summary>
        /// This Method is used to Invoke the Invoke.
        /// </summary>
        /// <param name="requestInfo">ref Parameter as a <see cref="IActivityRequestInfo"/> for the Request to invoke.</param>
        /// <returns>
        /// Will return True if the Request Invoke was executed Successfully.
        /// </returns>
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            this.requestInfo = requestInfo;
            var list = requestInfo.Data as DocumentListActivityRequestData;
            var docs = new List<IDocumentInfo>();

            //
            // This is a single Document to Print.
            //

            if (list == null)
            {
                // Without list data, only a document source object is printed. Any other source
                // leaves the list empty.
                if (requestInfo.SourceObject is IDocumentInfoDescriptor)
                {
                    var document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(requestInfo.SourceObject.ID);

                    if (document != null)
                    {
                        docs = new List<IDocumentInfo>();
                        docs.Add(document);
                    }
                }
            }
            else
            {
                //
                // This is a list of Documents to Print.
                //

                docs = new List<IDocumentInfo>();

                // The foreach casts every entry to IDocumentInfoDescriptor, so a list entry of
                // another type throws InvalidCastException. Entries whose documents are gone are
                // skipped.
                foreach (IDocumentInfoDescriptor dDes in list.List)
                {
                    var document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(dDes.ID);

                    if (document != null)
                    {
                        docs.Add(document);
                    }
                }
            }

            // No printable document leads to a message, a false result and a true return: the
            // request is handled even though nothing was printed.
            if (docs == null || docs.Count == 0)
            {
                MessageBox.Show(string.Format("The documents '{0}' no longer seem to be present within the system.",
                                                          this.requestInfo.SourceObject.Name),
                                 string.Format("{0} - {1}", DomainManager.Instance.Domain, this.requestInfo.Name),
                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.requestInfo.Result = false;
                return true;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var progressBar = new ProgressWindow { Text = @"Printing" };

                // The worker gets the progress window and the document list as one object array.
                // STA must be set before Start, because it cannot be changed after the thread
                // begins.
                object[] args = { progressBar, docs };
                var thread = new Thread(ExplorerDocumentAction.Instance.PrintDocuments);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(args);

                // The modal progress window holds this thread until it closes. The result then
                // becomes true.
                progressBar.ShowDialog();
                this.requestInfo.Result = true;
            }
            catch (Exception ex)
            {
                // The catch covers exceptions on this thread, such as starting the worker or
                // showing the window. The cursor is reset before the error message is shown.
                this.requestInfo.Result = false;
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Print the document(s).", DomainManager.Instance.Domain + @" - Print Document",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // The return value matches the result set above: true once printing finished, false
            // after a caught exception.
            return (bool)this.requestInfo.Result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Given the Container find all the Documents.
        /// </summary>
        /// <param name="infoDes">Container.</param>
        /// <param name="documents">Return value for the Documents.</param>
        /// <returns>
        /// True if the Documents are retrievable.
        /// </returns>
        private bool GetDocuments(IDDInfoDescriptor infoDes, ref List<IDocumentInfo> documents)
        {
            if (infoDes is IDocumentInfoDescriptor)
            {
                var document = BusinessAdapter.Instance.Document.GetDocument(infoDes.ID);

                if (document == null)
                {
                    MessageBox.Show(string.Format("The document '{0}' no longer seems to be present within the system.",
                                                  requestInfo.SourceObject.Name),
                                    string.Format("{0} - {1}", DomainManager.Instance.Domain, requestInfo.Name),
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    requestInfo.Result = false;
                    return true;
                }

                documents.Add(document);

                return true;
            }

            var form = new DocumentSelectForm();
            form.InfoDes = infoDes;
            form.StartPosition = FormStartPosition.CenterScreen;
            if (form.ShowDialog() != DialogResult.OK)
            {
                requestInfo.Result = false;
                return false;
            }

            documents = form.Documents;

            return true;
        }

        #endregion
    }
}
