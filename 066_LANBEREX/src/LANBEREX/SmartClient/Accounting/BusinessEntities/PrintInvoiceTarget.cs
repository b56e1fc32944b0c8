using System.IO;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    /// <summary>
    /// Tells the invoice logic which invoice to refresh or print, and whether to hand back a stream
    /// instead.
    /// </summary>
    public class PrintInvoiceTarget
    {
        public long? InvoiceID { get; set; } // No need to print, just refresh specified Invoice. Not in new Invoice Engine.
        public FormattedInvoice Invoice { get; set; }     // Must print this specified Invoice. In new Invoice Engine.
        public bool GetFileStream { get; set; }         // Flags to invoice BLL to return file stream, not printing.

        /// <summary>
        /// This is filled by the handler when GetFileStream is set.
        /// </summary>
        public Stream Report { get; set; } // Holding target for the returned document stream, not in new Invoice Engine. 
        public bool HidePreview { get; set; }       //Show preview or not in new document engine.
        public object ReportObject { get; set; }
    }
}
