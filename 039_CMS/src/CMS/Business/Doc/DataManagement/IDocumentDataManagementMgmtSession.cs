/*
 * Declares checks and lookups keyed by an external document id and version, and linking that id
 * and version to a document.
 */
using System;

namespace CMS.Business.Doc.DataManagement
{
    public interface IDocumentDataManagementMgmtSession
    {
        Boolean Contains(int externalDocumentId);

        Boolean UpToDate(int externalDocumentId, int externalVersionId);

        IDocumentInfo Get(int externalDocumentId);

        Boolean Link(int externalDocumentId, int externalVersionId, IDocumentInfo documentInfo);
    }
}
