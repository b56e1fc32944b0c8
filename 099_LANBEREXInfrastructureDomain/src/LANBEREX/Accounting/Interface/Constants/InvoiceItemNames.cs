/*
 * Holds the invoice item name constant for an office surcharge.
 */
namespace LANBEREX.Accounting.Interface.Constants
{
    // ReSharper disable once RedundantNameQualifier
    public static class InvoiceItemNames
    {
        public const string OfficeSurcharge = "OfficeSurcharge";
    }
}
