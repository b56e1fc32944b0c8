namespace CMS.Business.Doc
{
    /// <summary>
    /// Names under which the session resolver looks up the document session. SITE_NAME takes the
    /// site ID as {0}.
    /// </summary>
    public static class DocumentMgmtSessionName
    {
        public static string NAME = "DocumentMgmtSession";
        public static string SITE_NAME = "DocumentSite{0}MgmtSession";
    }
}
