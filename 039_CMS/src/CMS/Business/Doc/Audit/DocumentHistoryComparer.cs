/*
 * Orders document audit entries by document id and then by timestamp, so a sorted list keeps each
 * document's history together and in time order.
 */
namespace CMS.Business.Doc.Audit
{
    using System;
    using System.Collections.Generic;

    public class DocumentHistoryComparer : IComparer<IDocumentAuditInfo>
    {
        public int Compare(IDocumentAuditInfo documentHistoryA, IDocumentAuditInfo documentHistoryB)
        {
            if (documentHistoryA.DocumentId == documentHistoryB.DocumentId)
            {
                return documentHistoryA.Timestamp.CompareTo(documentHistoryB.Timestamp);
            }
            return documentHistoryA.DocumentId.CompareTo(documentHistoryB.DocumentId);
        }
    }
}
