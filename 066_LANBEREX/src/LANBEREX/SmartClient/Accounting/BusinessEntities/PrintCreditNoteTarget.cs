using System.IO;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    /// <summary>
    /// Tells the invoice logic which credit note to refresh or print, and whether to hand back a
    /// stream instead.
    /// </summary>
    public class PrintCreditNoteTarget
    {
        public long? CreditNoteID { get; set; } // No need to print, just refresh specified CN. Not in new Invoice Engine.
        public CreditNote CreditNote { get; set; }     // Must print this specified Credit Note. In new Invoice Engine.
        public bool GetFileStream { get; set; }         // Flags to invoice BLL to return file stream, not printing.

        /// <summary>
        /// This is filled by the handler when GetFileStream is set.
        /// </summary>
        public Stream Report { get; set; } // Holding target for the returned document stream, not in new Invoice Engine. 
        public bool HidePreview { get; set; }       //Show preview or not in new document engine.
        public object ReportObject { get; set; }
    }
}
