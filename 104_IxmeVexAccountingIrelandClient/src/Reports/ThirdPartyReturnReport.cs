using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The third party return in its plainest form: the period and division, then a line for each payment
    /// to a third party with its name, address, tax number and amount.
    /// </summary>
    public class ThirdPartyReturnReport : AccountingListReport
    {
        public ThirdPartyReturnReport()
            : base("Third Party Return Report")
        {
        }

        public void SetData(ThirdPartyReturnReportData data)
        {
            Subtitle = Describe("From", data.Period.Min.ToShortDateString(), "To", data.Period.Max.ToShortDateString(), "Division", data.Division);
            SetRows(data, "Rows");
        }
    }
}
