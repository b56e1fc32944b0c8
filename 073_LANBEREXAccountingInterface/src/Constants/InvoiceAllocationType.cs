namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represents the type of allocation for an invoice.
    /// </summary>
    public enum InvoiceAllocationType
    {
        /// <summary>
        /// The invoice was paid through receipted transaction(s).
        /// </summary>
        Collection,
        /// <summary>
        /// The invoice was written off.
        /// </summary>
        WriteOff,
        /// <summary>
        /// Client Payment.
        /// </summary>
        ClientPayment,
        /// <summary>
        /// Credit Note.
        /// </summary>
        CreditNote
    }
}
