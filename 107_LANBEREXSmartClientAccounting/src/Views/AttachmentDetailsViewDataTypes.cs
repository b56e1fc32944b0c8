/*
 * Holds the data for the attachment view: one row per attached document, and the context item that
 * the attachments belong to.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AttachmentViewDataRow
    {
        public string DocumentName { get; set; }
        public string StorageID { get; set; }           // note this is full storage ID
        public AttachmentStorageType StorageType { get; set; }
        /// <summary>
        /// Local copy of the document; rows created by the presenter from picked files, or by
        /// downloading, set it.
        /// </summary>
        public string FullFilePath { get; internal set; }
    }

    public class AttachmentViewContext
    {
        public AttachmentViewContext(AttachmentContextType context, long contextItemId)
        {
            this.Context = context;
            this.ContextItemId = contextItemId;
        }

        public AttachmentContextType Context { get; }
        public long ContextItemId { get; }
    }
}
