/*
 * Field names for email metadata in the search index; every value carries an email prefix and
 * covers the sender, recipients, dates, attachments, priority or subject.
 */
namespace CMS.Business.Search
{
    public static class EmailSearchFields
    {
        public static readonly string FROM_ADDRESS = "emailFrom";
        public static readonly string TO_ADDRESS = "emailTo";
        public static readonly string CC_ADDRESS = "emailCC";
        public static readonly string BCC_ADDRESS = "emailBCC";
        public static readonly string SENT_DATE = "emailSent";        
        public static readonly string RECEIEVED_DATE = "emailReceived";
        public static readonly string ATTACHMENTS = "emailAttachments";
        public static readonly string PRIORITY = "emailPriority";
        public static readonly string SUBJECT = "emailSubject";
    }
}
