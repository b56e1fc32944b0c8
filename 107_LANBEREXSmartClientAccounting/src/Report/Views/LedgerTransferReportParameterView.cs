/*
 * Asks for a journal of any type and a period, then narrows the transaction report to ledger
 * transfers alone.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
    /// <summary>The ledger transfer report's parameters: the journal and the period of its ledger transfers.</summary>
    [SmartPart]
    public class LedgerTransferReportParameterView : ReportParametersPanel
    {
        public LedgerTransferReportParameterView() : base(true, null, false, true)
        {
        }

        /// <summary>
        /// The type list holds only LedgerTransfer, so other transactions in the period aren't
        /// requested. The dates lose their time of day, so a From value of 3:15 pm becomes midnight
        /// of that day.
        /// </summary>
        public TransactionReportCriteria GetCriteria()
        {
            return new TransactionReportCriteria
            {
                JournalID = JournalID,
                TransactionTypes = new[] { TransactionType.LedgerTransfer },
                MinDate = FromDateEdit.DateTime.Date,
                MaxDate = ToDateEdit.DateTime.Date
            };
        }
    }
}
