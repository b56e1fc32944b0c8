/*
 * Holds the name DocumentAuditMgmtSession as a single public static string.
 */
namespace CMS.Business.Doc.Audit
{
    public static class DocumentAuditMgmtSessionName
    {
        public static string NAME = "DocumentAuditMgmtSession";
    }
}
