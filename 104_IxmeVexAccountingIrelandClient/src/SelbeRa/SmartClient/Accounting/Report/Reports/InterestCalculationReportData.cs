using System.Collections.Generic;
using IxmeVex.Accounting.Ireland.Client.Views.Interest;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// The trust interest transfer list: the division it is for, and each matter's interest.
    /// </summary>
    public class InterestCalculationReportData
    {
        public long DivisionID { get; set; }

        public List<MatterInterest> Matters { get; set; }
    }
}
