namespace SelbeRa.SmartClient.Accounting.Interface.Events
{
    /// <summary>
    /// Indicates the type of invoice extension.
    /// </summary>
    public enum InvoiceEditExtensionType
    {
        /// <summary>
        /// Extension designed to adjust a finalised invoice.
        /// </summary>
        AdjustInvoice
    }
}
