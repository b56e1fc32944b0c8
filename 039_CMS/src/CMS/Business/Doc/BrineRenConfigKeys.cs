namespace CMS.Business.Doc
{
    /// <summary>
    /// The e-mail document settings of the document options.
    /// </summary>
    public static class BrineRenConfigKeys
    {
        /// <summary>
        /// Whether e-mails filed from Outlook are printed as they are filed (read by 016's bridge).
        /// </summary>
        public const string CMS_DOCUMENT_AUTOMATICALLY_PRINT_EMAILS = "cms.document.automatically.print.emails";
        public static readonly string CMS_DOCUMENT_AUTOMATICALLY_PRINT_EMAILS_DESCRIPTION = "Automatically print emails";
    }
}
