using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// The deposit slip in its plainest form: the deposit's number and total, then a line for each
    /// payment banked (its kind, drawer, cheque number, matters, client and amount).
    /// </summary>
    public class DepositSlipReport : BusinessCoreListReport
    {
        public DepositSlipReport()
            : base("Deposit Slip", "PaymentTypeDisplayName", "Drawer", "ChequeNumber", "MatterNumbers", "ClientName", "Amount")
        {
        }

        public void SetData(FormattedDepositSlip depositSlip)
        {
            Subtitle = string.Format("{0}  {1:c2}", depositSlip.DepositNumber, depositSlip.Amount);
            SetRows(depositSlip, "Payments");
        }
    }
}
