/*
 * Adds the context-menu command that sends the selected documents to DocuSign for signing. On
 * click it enforces a combined size limit, recompiles each document's tags, loads the DocuSign
 * configuration and asks the email controller for signers and carbon-copy recipients. The send
 * runs on a thread-pool worker, SendToDocuSign, which gets its inputs as a positional object array
 * while the UI thread waits on a modal marquee progress window. The worker calls End on that
 * window in its finally block, and after a successful send it logs an update on each document and
 * raises update notifications.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Archive;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Relations;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Controller;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Status;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using DevExpress.XtraGrid.Views.Base;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class DocuSignMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// The limit applies to the summed Size of all selected documents, not to each one. For
        /// example, files of 20 MB and 6 MB total 26 MB and are refused, even though each would fit
        /// alone.
        /// </summary>
        private static int docuSignSizeLimit = 26214400;  //26,214,400 = 25 MB in bytes

        public DocuSignMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            Text = "Send to DocuSign";
            ImageIndex = CMSImageList.Instance.SendTodocuSign;
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    case ExplorerContextState.NoOwner:
                    case ExplorerContextState.PartialOwner:
                    case ExplorerContextState.Owner:
                        {
                            List<string> actionDetails = new List<string>(0);
                            Enabled = IsSupported(SecurityAction.RETRIEVE, actionDetails);
                            break;
                        }
                    default:
                        {
                            Enabled = false;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Event handler for the Send to DocuSign event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                if (documents.Count == 0)
                    return;

                //Check if the document are exceed the DocuSign envelop limit
                if (documents.Sum(d => d.Document.Size) > docuSignSizeLimit)
                {
                    MessageBox.Show("There is a limit of 25 MB per upload to an envelope",
                        DomainManager.Instance.Domain + " - DocuSign ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Prompt the tags for the documents
                LoadUpdatedTags();

                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Sending the Document to the client to be signed with DocuSign...";
                IDocuSignMgmtSession docuSignMgmtSession = SessionResolver.Resolve(typeof(IDocuSignMgmtSession), "DocuSignMgmtSession") as IDocuSignMgmtSession;

                IUserInfo uInfo = Authentication.Instance.LoggedOnUser;

                docuSignMgmtSession.LoadDocuSignConfiguration();

                List<EmailDetails> recsDetails = new List<EmailDetails>();
                // The return value holds the signers, and recsDetails is filled by reference with
                // the carbon-copy recipients. An empty signer list ends the click silently, before
                // any progress window is created.
                List<EmailDetails> recs = EmailController.Instance.GetRecipientsDocuSign(documents, ref recsDetails);
                if (!recs.Any())
                    return;

                ProgressWindow pw = new ProgressWindow
                {
                    ClientSize = new Size(400, 200),
                    Text = " DocuSign - Sending emails",
                    Style = ProgressBarStyle.Marquee
                };

                pw.SetText(string.Format("Sending email to {0}, asking to sign the document(s) \"{1}\".",
                    string.Join(" , ", recs.Select(r => r.Email).ToList()),
                    string.Join(" , ", documents.Select(d => d.Document.Name).ToList())));

                // The array order is the contract with SendToDocuSign, which reads the items back
                // by index 0 to 5. Any reordering or insertion here must be mirrored there.
                object[] threadState = new object[]
                {
                    pw,
                    docuSignMgmtSession,
                    documents.Select(d => d.Document.ID).ToArray(),
                    recs,
                    recsDetails,
                    uInfo.ID
                };

                ThreadPool.QueueUserWorkItem(new WaitCallback(SendToDocuSign), threadState);

                // ShowDialog keeps this handler waiting while the worker runs. The worker calls
                // End on this same window in its finally block, and the cursor and status reset
                // below run after the dialog returns.
                pw.ShowDialog();

                Cursor.Current = Cursors.Default;
                CMSStatus.Instance.Text = "Ready.";
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to send the Document to DocuSign." + ex.Message,
                    DomainManager.Instance.Domain + " - DocuSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Downloads each document, sets its file attributes to Normal, which clears a read-only
        /// flag, and compiles its tags into the downloaded file. A failed compilation only shows
        /// the compiler output as a warning, and the loop and the later send go on.
        /// </summary>
        private void LoadUpdatedTags()
        {
            foreach (var documentInfo in documents)
            {
                var documentInfoD = documentInfo.Document;
                List<ICompilerOutput> compilerOutput = new List<ICompilerOutput>();
                string downloadedLocation = AssembledDocumentFactory.DownloadDocument(documentInfoD);

                System.IO.File.SetAttributes(downloadedLocation,
                    System.IO.FileAttributes.Normal);

                if (!AssembledDocumentFactory.Instance.CompileDocument(documentInfoD,
                    ref compilerOutput, true, downloadedLocation))
                {
                    MessageBox.Show(ExplorerDocumentAction.FormatCompilerOutput(documentInfoD, compilerOutput),
                        DomainManager.Instance.Domain + " - Tag Compilation Failure",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. The signer list is split into parallel name, email and
        /// order lists, and the carbon-copy list into name and email lists, all kept in the same
        /// order. The user ID is read as a nullable int, so if that item is not an int,
        /// GetValueOrDefault passes 0.
        /// </summary>
        protected void SendToDocuSign(object threadState)
        {
            object[] ts = threadState as object[];
            IProgressCallback pw = ts[0] as IProgressCallback;
            IDocuSignMgmtSession docuSignMgmtSession = ts[1] as IDocuSignMgmtSession;
            int[] documentsId = ts[2] as int[];

            var signersEmailDetails = ts[3] as List<EmailDetails>;
            var signersName = signersEmailDetails.Select(r => r.Name).ToList();
            var SignersEmail = signersEmailDetails.Select(r => r.Email).ToList();
            var signersOrder = signersEmailDetails.Select(r => r.Order).ToList();

            var carbonCopiesEmailDetails = ts[4] as List<EmailDetails>;
            var carbonCopiesName = carbonCopiesEmailDetails.Select(r => r.Name).ToList();
            var carbonCopiesEmail = carbonCopiesEmailDetails.Select(r => r.Email).ToList();

            Int32? userId = ts[5] as Int32?;

            try
            {
                pw.Begin();
                docuSignMgmtSession.SendToDocuSign(documentsId, signersName, SignersEmail, signersOrder, userId.GetValueOrDefault(), carbonCopiesName, carbonCopiesEmail);

                // After the send, the documents are reloaded from the master session by ID. Each
                // one then gets a log entry and an update notification.
                List<IDocumentInfo> documents = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(documentsId.ToList(), null);

                foreach (IDocumentInfo info in documents)
                {
                    var tmpInfo = BusinessAdapter.Instance.Document.GetDocument(info.ID, null);
                    DocumentMgmtSessionSingleton.MasterSession.Log(info, "DocuSign Properties Updated", string.Empty);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(info.Model.ID, NotificationType.UPDATE, info));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred Sending the document with DocuSign. " + ex,
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);

                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // End is called on success and on failure, pairing the Begin above.
                pw.End();
            }
        }

    }
}
