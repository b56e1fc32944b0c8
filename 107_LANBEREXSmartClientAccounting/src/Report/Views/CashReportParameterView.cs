using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
    /// <summary>The cashbook, cash receipts and cash payments reports' parameters: the journal, its bank account, the period.</summary>
    [SmartPart]
    public class CashReportParameterView : ReportParametersPanel
    {
        public CashReportParameterView() : base(true, null, true, true)
        {
        }

        /// <summary>The report (its controller's name) these parameters are for.</summary>
        public string Context { get; private set; }

        public void SetContext(string context)
        {
            Context = context;
        }

        public CashbookReportCriteria GetCriteria()
        {
            return new CashbookReportCriteria
            {
                JournalID = JournalID,
                AccountID = BankAccount == null ? 0 : BankAccount.AccountID,
                MinDate = FromDateEdit.DateTime.Date,
                MaxDate = ToDateEdit.DateTime.Date
            };
        }
    }
}
