using System.Linq;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The VAT report in its plainest form: the period, the taxable amount and VAT of each code on the
    /// sales (outputs) and purchases (inputs) side, then a line for each tax entry, the sales first.
    /// </summary>
    public class VATReport : AccountingListReport
    {
        public VATReport()
            : base("VAT Report")
        {
        }

        public void SetData(VATReportUIData data)
        {
            Subtitle = string.Join("; ", new[] { Describe("From", data.Criteria.PeriodStart.ToShortDateString(), "To", data.Criteria.PeriodEnd.ToShortDateString()) }
                .Concat(data.SummaryOutputs.Select(s => Describe("Outputs " + s.VATCode + " taxable", s.Taxable, "VAT", s.Amount)))
                .Concat(data.SummaryInputs.Select(s => Describe("Inputs " + s.VATCode + " taxable", s.Taxable, "VAT", s.Amount))));
            SetRows(data.OutputRows.Concat(data.InputRows).ToList());
        }
    }
}
