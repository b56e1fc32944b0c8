/*
 * Checks documents back in for a workflow request. The documents come from the request's
 * DocumentListActivityRequestData or, failing that, from a source object that is a document
 * descriptor. Each one is reloaded, and it is kept only when the logged-on user owns it and its
 * owner machine passes the current-machine check. The check-in runs on a separate STA thread while
 * a modal progress window is shown. Result is set to true once that window closes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CheckinActivityRequestInvoker : IActivityRequestInvoker
    {
        /// <summary>
        /// Holds the request so that the message and Result steps below use the same object.
        /// </summary>
        private IActivityRequestInfo  requestInfo = null;

        public CheckinActivityRequestInvoker()
        {
        }
                
        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            this.requestInfo = requestInfo;

            DocumentListActivityRequestData requestData = requestInfo.Data as DocumentListActivityRequestData;
            List<IDocumentInfoDescriptor> documents = new List<IDocumentInfoDescriptor>();

            if (requestData == null)
            {
                // Without list data, a source object that is a document descriptor is looked up
                // afresh. Any other source leaves the list empty.
                if (requestInfo.SourceObject is IDocumentInfoDescriptor)
                {
                    IDocumentInfoDescriptor descriptor = Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(requestInfo.SourceObject.ID);

                    if (descriptor != null)
                    {
                        documents = new List<IDocumentInfoDescriptor>();
                        documents.Add(descriptor);
                    }
                }
            }
            else
                documents = requestData.List;

            // This is null only when the request data carries a null List. An empty list goes on
            // to a check-in of nothing. This case shows a message and sets Result to false, but
            // still returns true.
            if (documents == null)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("The documents '{0}' no longer seem to be present within the system.", this.requestInfo.SourceObject.Name), string.Format("{0} - {1}", DomainManager.Instance.Domain, requestInfo.Name), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                this.requestInfo.Result = false;
                return true;
            }

            List<IDocumentInfo> docsToCheckin = new List<IDocumentInfo>();
            foreach (IDocumentInfoDescriptor doc in documents)
            {
                // Documents that no longer load are skipped instead of failing the whole request.
                IDocumentInfo docToCheckin = DocumentMgmtSessionSingleton.MasterSession.GetDocument(doc.ID, null);
                if (docToCheckin == null)
                    continue;
                if (docToCheckin.Owner == Authentication.Instance.LoggedOnUser.ID &&
                    Business.Doc.FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(docToCheckin.OwnerMachine))
                    docsToCheckin.Add(docToCheckin);
            }

            ProgressWindow progressWindow = new ProgressWindow();
            progressWindow.Text = "Checking In";
            // CheckinDocuments receives one object array in this order: progress window,
            // documents, empty string, request name, null, empty string.
            object[] parameters = { progressWindow, docsToCheckin, string.Empty, requestInfo.Name, null, string.Empty };

            Thread thread = new Thread(new ParameterizedThreadStart(CMS.Ui.Archive.ExplorerDocumentAction.Instance.CheckinDocuments));
            // Apartment state must be set before Start, because it cannot be changed on a running
            // thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(parameters);
            // ShowDialog blocks this thread until the progress window closes, so Result below is
            // set only after that.
            progressWindow.ShowDialog();

            this.requestInfo.Result = true;
            return true;
        }

        #endregion
    }
}
