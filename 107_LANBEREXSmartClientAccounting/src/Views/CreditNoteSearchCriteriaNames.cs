/*
 * Fields a credit note search can filter on, each with an EnumInfo caption. The date filters come
 * in From and To pairs for invoice, sent and approved dates. The remaining fields cover invoice
 * number, matter number, client id and status.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public enum CreditNoteSearchCriteriaNames
    {
        [EnumInfo("Invoice Number")]
        InvoiceNumber,
        [EnumInfo("Invoice Date From")]
        InvoiceDateFrom,
        [EnumInfo("Invoice Date To")]
        InvoiceDateTo,
        [EnumInfo("Sent Date From")]
        SentDateFrom,
        [EnumInfo("Sent Date To")]
        SentDateTo,
        [EnumInfo("Approved Date From")]
        ApprovedDateFrom,
        [EnumInfo("Approved Date To")]
        ApprovedDateTo,
        [EnumInfo("Matter Number")]
        MatterNumber,
        [EnumInfo("Client ID")]
        ClientID,
        [EnumInfo("Status")]
        Status

    }
}
