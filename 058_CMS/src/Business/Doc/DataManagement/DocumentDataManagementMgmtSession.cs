/*
 * Maps an external document id and version to an internal document record and answers whether such
 * a mapping exists or is current. Every call goes straight to the DocumentDataManagementDataTier
 * singleton, so the session keeps no state of its own. Link builds on Contains to choose between
 * updating an existing mapping and creating a new one.
 */
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Security;
using CMS.Business.Doc.DataManagement;
using CMS.Data.Doc.DataManagement;

namespace CMS.Business.Doc.DataManagement
{
    /// <summary>
    /// Defines the interface for a session to manage documents that are owned by the
    /// Document Management Server.
    /// </summary>
    public class DocumentDataManagementMgmtSession : AMgmtSession, IDocumentDataManagementMgmtSession
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DocumentDataManagementMgmtSession()
        {
        }

        /// <summary>
        /// Gets the name of this manager session.
        /// </summary>
        public override string Name
        {
            get { return DocumentDataManagementConstants.SESSIONNAME; }
        }

        /// <summary>
        /// See interface.
        /// </summary>
        public bool Contains(int externalDocumentId)
        {
            IDocumentInfo info = DocumentDataManagementDataTier.Instance.FindForExternal(externalDocumentId);
            // A mapping exists exactly when the lookup returns a record, so a null result means
            // the external id is unknown.
            return (info != null);
        }

        /// <summary>
        /// See interface.
        /// </summary>
        public bool UpToDate(int externalDocumentId, int externalDocumentVersion)
        {
            return DocumentDataManagementDataTier.Instance.UpToDate(externalDocumentId, externalDocumentVersion);
        }

        /// <summary>
        /// See interface.
        /// </summary>
        public IDocumentInfo Get(int externalDocumentId)
        {
            // Uses the same lookup as Contains, so a null result here corresponds to Contains
            // returning false.
            return DocumentDataManagementDataTier.Instance.FindForExternal(externalDocumentId);
        }

        /// <summary>
        /// See interface.
        /// </summary>
        public bool Link(int externalDocumentId, int externalDocumentVersion, IDocumentInfo internalInfo)
        {
            // A known external id has its version and internal info replaced through Update, and
            // only an unknown one reaches Create. The boolean is whatever the chosen data-tier
            // call returns.
            if (Contains(externalDocumentId))
            {
                return DocumentDataManagementDataTier.Instance.Update(externalDocumentId, externalDocumentVersion, internalInfo);
            }

            return DocumentDataManagementDataTier.Instance.Create(externalDocumentId, externalDocumentVersion, internalInfo);
        }
    }
}
