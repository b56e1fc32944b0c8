/*
 * Declares one audit record: an action and comment by a user against a document, its version id
 * and version string, at a timestamp.
 */
using System;
using CMS.Business.Util;


namespace CMS.Business.Doc.Audit
{
    public interface IDocumentAuditInfo
    {
        string Action { get; set; }
        string Comment { get; set; }
        int DocumentId { get; set; }
        int VersionId { get; set; }
        DateTime Timestamp { get; set; }
        int UserId { get; set; }
        string Version { get; set; }
    }
}
