/*
 * Bundles a title, a formatted transaction, a formatted entity, a formatted employee and a flag
 * into one settable object, with no logic or checks.
 */
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class ChequeReportData
    {
        public string ReportTitle { get; set; }

        public FormattedTransaction Transaction { get; set; }

        public FormattedEntity IssuedTo { get; set; }

        public FormattedEmployee PrintedBy { get; set; }

        /// <summary>
        /// Stays false unless a caller sets it, since a bool property starts at false.
        /// </summary>
        public bool InternalUse { get; set; }
    }
}
