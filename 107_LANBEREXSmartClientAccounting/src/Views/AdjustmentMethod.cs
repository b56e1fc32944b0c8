namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// How the invoice adjustment scales the fees: the order of the adjust method box's entries
    /// (AdjustInvoiceView compares its selected index with these).
    /// </summary>
    public enum AdjustmentMethod
    {
        InPercentage = 0,
        ToAmount = 1
    }
}
