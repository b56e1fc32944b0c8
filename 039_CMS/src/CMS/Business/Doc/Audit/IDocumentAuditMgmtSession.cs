/*
 * Declares the audit-history contract: adding one record, reading records for a user between two
 * times or for one document, and counting per-user figures over a window, optionally for listed
 * users only.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Doc.Audit
{
    public interface IDocumentAuditMgmtSession
    {
        void AddDocumentHistory(IDocumentAuditInfo documentHistory);
        List<IDocumentAuditInfo> GetDocumentHistory(IUserInfo userInfo, DateTime from, DateTime to);
        List<IDocumentAuditInfo> GetDocumentHistory(int documentId);
        Dictionary<int, int> GetUserDocumentCounts(IDDInfoDescriptor infoDes, DateTime from, DateTime to, List<IUserInfo> theseUsersOnly);
    }
}
