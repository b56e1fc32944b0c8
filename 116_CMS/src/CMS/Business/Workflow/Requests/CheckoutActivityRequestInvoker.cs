/*
 * Checks documents out for a workflow request. The documents come from the request's
 * DocumentListActivityRequestData or, failing that, from a source object that is a document
 * descriptor. Each one is reloaded, and it is kept only when its Owner equals -1. The checkout
 * runs on a separate STA thread while a modal progress window is shown, and Result becomes true
 * once that window closes.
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
    public class CheckoutActivityRequestInvoker : IActivityRequestInvoker
    {
        private IActivityRequestInfo  requestInfo = null;

        public CheckoutActivityRequestInvoker()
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
                // Without list data, only a document-descriptor source is looked up. Any other
                // source leaves the list empty and leads to a checkout of nothing.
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

            // This is reached only when the request data's List is null. A message is shown,
            // Result is set to false, and true is still returned.
            if (documents == null)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("The documents '{0}' no longer seem to be present within the system.", this.requestInfo.SourceObject.Name), string.Format("{0} - {1}", DomainManager.Instance.Domain, requestInfo.Name), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                this.requestInfo.Result = false;
                return true;
            }

            List<IDocumentInfo> docsToCheckout = new List<IDocumentInfo>();
            foreach (IDocumentInfoDescriptor doc in documents)
            {
                IDocumentInfo docToCheckout = DocumentMgmtSessionSingleton.MasterSession.GetDocument(doc.ID, null);
                if (docToCheckout == null)
                    continue;
                // Only documents whose Owner equals -1 are passed on. The others are dropped
                // without notice, as are those that failed to load.
                if (docToCheckout.Owner == -1)
                    docsToCheckout.Add(docToCheckout);
            }

            ProgressWindow progressWindow = new ProgressWindow();
            progressWindow.Text = "Checking Out";
            // CheckoutDocuments receives a two-element array: first the progress window, then the
            // documents.
            object[] parameters = { progressWindow, docsToCheckout };

            Thread thread = new Thread(new ParameterizedThreadStart(CMS.Ui.Archive.ExplorerDocumentAction.Instance.CheckoutDocuments));
            // Apartment state must be set before Start, because it cannot be changed once the
            // thread runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(parameters);
            // This blocks until the progress window closes. Result is set afterwards.
            progressWindow.ShowDialog();

            this.requestInfo.Result = true;
            return true;
        }

        #endregion
    }
}
