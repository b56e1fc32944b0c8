/*
 * Invoice report groupings; NoGrouping is declared first, so it is the zero and default value.
 */
namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports {
  using LANBEREX.Infrastructure.Interface;

  public enum InvoiceReportGrouping {
    [EnumInfo("No Grouping")]
    NoGrouping,

    [EnumInfo("Billing Contact")]
    BillingContact,

    [EnumInfo("Client")]
    Client,
  }
}
