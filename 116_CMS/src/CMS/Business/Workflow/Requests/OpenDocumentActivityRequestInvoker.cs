/*
 * Opens one or more documents for a workflow activity. Invoke takes its document descriptors from
 * a DocumentListActivityRequestData in Data or, when there is none, from the source object if that
 * is a document. Each descriptor is resolved to a document, skipping any that no longer exist. The
 * list is then opened on a separate STA thread while a modal progress window blocks Invoke.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Ui.Archive;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Util;

using Taldaren = CMS.Ui; // Work around for ambiguosity with the TALDAREN.Business namespace not being imported for this document.
using CMS.Business.Util;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class OpenDocumentActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Fields

        /// <summary>
        /// Stored for the duration of the call so the message and Result refer to the same request.
        /// </summary>
        IActivityRequestInfo requestInfo = null;

        #endregion

        #region Constructors

        public OpenDocumentActivityRequestInvoker() { }

        #endregion

        #region Methods

        #region IActivityRequestInvoker implementation

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            this.requestInfo = requestInfo;

            DocumentListActivityRequestData dlard = requestInfo.Data as DocumentListActivityRequestData;
            List<IDocumentInfoDescriptor> documents = new List<IDocumentInfoDescriptor>();

            // Without list data, only a document source object is used; any other source object
            // leaves the list empty.
            if (dlard == null)
            {
                if (requestInfo.SourceObject is IDocumentInfoDescriptor)
                {
                    IDocumentInfoDescriptor doc = DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(requestInfo.SourceObject.ID);
                    if (doc != null)
                    {
                        documents = new List<IDocumentInfoDescriptor>();
                        documents.Add(doc);
                    }
                }
            }
            else
            {
                documents = dlard.List;
            }

            // Only a null List in the request data reaches this branch: the user is told, Result
            // is set to false, and the method still returns true.
            if(documents == null)
            {
                MessageBox.Show(string.Format("The documents '{0}' no longer seem to be present within the system.", this.requestInfo.SourceObject.Name), string.Format("{0} - {1}", DomainManager.Instance.Domain, this.requestInfo.Name), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.requestInfo.Result = false;
                return true;
            }

            List<IDocumentInfo> realDocList = new List<IDocumentInfo>();
            foreach (IDocumentInfoDescriptor id in documents)
            {
                // Descriptors whose documents cannot be fetched are dropped without notice.
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(id.ID);
                if (doc != null)
                {
                    realDocList.Add(doc);
                }
            }
           
            ProgressWindow progress = new ProgressWindow();
            progress.Text = "Opening";
            // OpenDocuments receives the progress window first and the document list second,
            // packed into one object array.
            object[] parameters = new object[2] { progress, realDocList };

            Thread openThread = new Thread(ExplorerDocumentAction.Instance.OpenDocuments);
            openThread.SetApartmentState(ApartmentState.STA);
            openThread.Start(parameters);
            progress.ShowDialog();
            // Result is set to true once the progress window closes.
            this.requestInfo.Result = true;
            return true;
        }

        #endregion

        #endregion
    }
}
