/*
 * Turns a journal of any type and the From/To dates into transaction criteria, keeping only the
 * dates' day parts.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Report.Views
{
    /// <summary>The transaction journal report's parameters: the journal and the entry dates.</summary>
    [SmartPart]
    public class JournalReportParameterView : ReportParametersPanel
    {
        /// <summary>
        /// Asks for a journal row with every journal type, no bank account, and the period dates.
        /// </summary>
        public JournalReportParameterView() : base(true, null, false, true)
        {
        }

        /// <summary>
        /// JournalID is 0 when no journal is selected, for example when none were found.
        /// </summary>
        public TransactionCriteria GetCriteria()
        {
            return new TransactionCriteria
            {
                JournalID = JournalID,
                EntryDateBound1 = FromDateEdit.DateTime.Date,
                EntryDateBound2 = ToDateEdit.DateTime.Date
            };
        }
    }
}
