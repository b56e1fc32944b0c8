/*
 * Adds an optional client ID to the aged-debtors report parameter.
 */
using SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities;

namespace SelbeRa.SmartClient.Accounting.Report
{
    public class AgedDebtorsReportParameterEx : AgedDebtorsReportParameter
    {
        public long? ClientID { get; set; }
    }
}
