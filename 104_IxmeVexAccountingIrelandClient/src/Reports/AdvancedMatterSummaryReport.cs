using DevExpress.XtraReports.UI;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The detailed matter listing's registered type in its plainest form: the listing is the workbook its
    /// controllers (with and without profitability) fill and open, so the report itself shows nothing.
    /// </summary>
    public class AdvancedMatterSummaryReport : XtraReport
    {
    }
}
