/*
 * Pairs a report title with a FormattedMatter in two settable properties.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
    public class PrintCombinedLedgerTarget
    {
        public string ReportTitle { get; set; }
        public FormattedMatter Matter { get; set; }
    }
}
