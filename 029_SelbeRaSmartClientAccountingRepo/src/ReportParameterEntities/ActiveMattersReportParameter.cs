/*
 * Holds active matters report options: a flag for including all current matters and a list of
 * matter account summaries.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities
{
    public class ActiveMattersReportParameter
    {
        public bool IncludeAllCurrentMatters { get; set; }
        public List<UIMatterAccountSummary> MatterAccountSummaries { get; set; }
    }
}
