/*
 * Pairs the invoice report name constant with the ID of the invoice it targets.
 */
namespace LANBEREX.Accounting.Interface.DataTypes
{
  public class InvoiceReportSpec
  {
    public const string Name = "Invoice";
    public long InvoiceID { get; set; }
  }
}
