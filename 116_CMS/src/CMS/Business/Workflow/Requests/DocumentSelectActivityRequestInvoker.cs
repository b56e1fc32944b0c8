/*
 * Lets the user choose one or more documents for a workflow activity and stores the list as the
 * request's Result. Invoke reads whether a selection is mandatory, treating any request type other
 * than DocumentSelectActivityRequestInfo as mandatory, then delegates to GetDocuments, which
 * either fetches the single source document or shows a multi-select form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Reports;
using CMS.Ui.Reports.Forms;
using CMS.Ui.Archive;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Editors.Forms;

using Taldaren = CMS.Ui; // Work around for ambiguosity with the TALDAREN.Business namespace not being imported for this document.

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DocumentSelectActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Fields

        /// <summary>
        /// Kept so GetDocuments can set Result and read the source name without an extra parameter;
        /// overwritten on every Invoke.
        /// </summary>
        IActivityRequestInfo requestInfo = null;

        #endregion

        #region Constructors

        public DocumentSelectActivityRequestInvoker() { }

        #endregion

        #region Methods

        #region IActivityRequestInvoker implementation

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            this.requestInfo = requestInfo;
            bool mandatory = (requestInfo is DocumentSelectActivityRequestInfo) ?
                    (requestInfo as DocumentSelectActivityRequestInfo).Mandatory :
                    true;

            List<IDocumentInfo> selectedDocs = new List<IDocumentInfo>();
            // Fails when the helper reports failure or when a mandatory selection came back empty;
            // an optional selection may succeed with an empty list.
            if (!GetDocuments(this.requestInfo.SourceObject, ref selectedDocs, mandatory) ||
                (selectedDocs.Count == 0 && mandatory))
            {
                return false;
            }

            this.requestInfo.Result = selectedDocs;
            return true;
        }

        #endregion

        #region Helper private methods

        /// <summary>
        /// A document descriptor is resolved directly and appended. If the document has vanished,
        /// the user is told, Result is set to false and true is returned with the list still empty,
        /// so a mandatory Invoke then fails, while an optional one overwrites Result with the empty
        /// list. Other descriptors open the selection form, whose Documents list replaces the
        /// caller's list through ref.
        /// </summary>
        private bool GetDocuments(IDDInfoDescriptor infoDes,
            ref List<IDocumentInfo> documents,
            bool mandatory)
        {
            if (infoDes is IDocumentInfoDescriptor)
            {
                IDocumentInfo document = BusinessAdapter.Instance.Document.GetDocument(infoDes.ID);
                if (document == null)
                {
                    MessageBox.Show(string.Format("The document '{0}' no longer seems to be present within the system.", requestInfo.SourceObject.Name), string.Format("{0} - {1}", DomainManager.Instance.Domain, requestInfo.Name), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    requestInfo.Result = false;
                    return true;
                }

                documents.Add(document);
                return true;
            }

            DocumentSelectForm dsf = new DocumentSelectForm();
            dsf.InfoDes = infoDes;
            dsf.MultiSelect = true;
            dsf.StartPosition = FormStartPosition.CenterScreen;
            dsf.Mandatory = mandatory;
            if (dsf.ShowDialog() != DialogResult.OK)
            {
                requestInfo.Result = false;
                return false;
            }

            documents = dsf.Documents;
            return true;
        }

        #endregion

        #endregion
    }
}
