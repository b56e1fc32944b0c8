/*
 * Orders audit entries newest first by comparing Y's timestamp to X's; a null entry on either side
 * compares as equal.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Doc.Audit;

namespace CMS.Ui.Archive
{
    public class DocumentHistoryComparer : IComparer<IDocumentAuditInfo>
    {
        public int Compare(IDocumentAuditInfo historyX, IDocumentAuditInfo historyY)
        {
            if (historyX == null || historyY == null) return 0;

            return historyY.Timestamp.CompareTo(historyX.Timestamp);
        }
    }
}
