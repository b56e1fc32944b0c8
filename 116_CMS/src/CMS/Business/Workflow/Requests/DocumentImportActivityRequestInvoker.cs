using System;
using System.Windows.Forms;

using CMS.Business.Archive;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Workflow;
using CMS.Ui.Archive;
using CMS.Ui.Workflow.Editors.Forms;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// This Implementation of the <see cref="IActivityRequestInvoker"/> supports the ability to import a Document into the Archive.
    /// </summary>
    [Serializable]
    public class DocumentImportActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Fields

        /// <summary>
        /// The Current <see cref="DocumentImportActivityRequestInfo"/> instance.
        /// </summary>
        private DocumentImportActivityRequestInfo requestInfo = null;

        #endregion

        #region Constructors

        /// <summary>
        /// The Default Constructor.
        /// </summary>
        public DocumentImportActivityRequestInvoker()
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
            // Only DocumentImportActivityRequestInfo is accepted, since the form needs its
            // Mandatory flag and the request itself.
            this.requestInfo = requestInfo as DocumentImportActivityRequestInfo;

            if (this.requestInfo == null)
            {
                return false;
            }

            IDDInfoDescriptor infoDes = this.requestInfo.SourceObject;

            // A document source is replaced by the container that owns it, so the import goes to
            // that record rather than beside a document.
            if (infoDes is IDocumentInfoDescriptor)
            {
                var document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoDes.ID);

                if (document == null)
                {
                    return false;
                }

                infoDes = ArchiveHelper.GetDocumentContainerDescriptor(document.InfoID);
            }

            if (infoDes == null)
            {
                return false;
            }

            var form = new DocumentImportForm();
            form.StartPosition = FormStartPosition.CenterParent;
            form.InfoDes = infoDes;
            form.Request = this.requestInfo;
            form.Mandatory = this.requestInfo.Mandatory;
            // Only OK counts as success, unlike the precedent invokers that accept anything but
            // Cancel.
            var result = form.ShowDialog() == DialogResult.OK;

            // The form's documents are stored even when the dialog was not confirmed.
            requestInfo.Result = form.Documents;

            return result;
        }

        #endregion
    }
}
