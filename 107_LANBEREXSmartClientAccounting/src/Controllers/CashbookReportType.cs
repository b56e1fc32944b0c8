/*
 * Names three cashbook report variants, with the default underlying values 0, 1 and 2.
 */
namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public enum CashbookReportType
    {
        CashReceipt,
        CashPayment,
        Cashbook
    }
}
