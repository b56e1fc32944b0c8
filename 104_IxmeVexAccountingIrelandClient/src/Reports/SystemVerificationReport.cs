using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The system verification report in its plainest form: the title the controller gives, then each
    /// figure of the ledgers beside its aged counterpart.
    /// </summary>
    public class SystemVerificationReport : AccountingListReport
    {
        public SystemVerificationReport()
            : base("System Verification Report")
        {
        }

        public void SetData(string title, SystemVerificationReportData data)
        {
            Title = title;
            SetRows(new[] { new UISystemVerificationReportData(data) });
        }
    }
}
