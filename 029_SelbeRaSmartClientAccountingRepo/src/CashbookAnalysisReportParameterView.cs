using System;
using System.Linq;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report
{
    /// <summary>The cashbook analysis's parameters: the journal, its bank account, the period, and whether receipts, payments or both are analysed.</summary>
    [SmartPart]
    public class CashbookAnalysisReportParameterView : PlainReportParameterView
    {
        private readonly LookUpEdit journalLookUpEdit;
        private readonly LookUpEdit accountLookUpEdit;
        private readonly DateEdit startDateEdit;
        private readonly DateEdit endDateEdit;
        private readonly CheckEdit receiptsCheckEdit;
        private readonly CheckEdit paymentsCheckEdit;

        public CashbookAnalysisReportParameterView()
        {
            journalLookUpEdit = AddLookUp("Journal:");
            accountLookUpEdit = AddLookUp("Bank account:");
            startDateEdit = AddDate("From:", MonthStart);
            endDateEdit = AddDate("To:", DateTime.Today);
            receiptsCheckEdit = AddCheck("Analyse receipts");
            paymentsCheckEdit = AddCheck("Analyse payments");
            receiptsCheckEdit.Checked = paymentsCheckEdit.Checked = true;
            journalLookUpEdit.EditValueChanged += (sender, e) => BindAccounts();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BindJournals(journalLookUpEdit);
        }

        /// <summary>The chosen journal's bank accounts, the first chosen.</summary>
        private void BindAccounts()
        {
            var accounts = journalLookUpEdit.EditValue == null ? new LANBEREX.Infrastructure.Domain.Account[0]
                : AccountingService.FindAccounts(new AccountSearchCriteria { JournalID = (long)journalLookUpEdit.EditValue, AccountTypes = new[] { AccountType.Cash } });
            accountLookUpEdit.Properties.DisplayMember = "AccountName";
            accountLookUpEdit.Properties.ValueMember = "AccountID";
            accountLookUpEdit.Properties.DataSource = accounts;
            accountLookUpEdit.EditValue = accounts.Length > 0 ? accounts[0].AccountID : null;
        }

        protected override bool ValidateParameters()
        {
            return ValidateChoice(journalLookUpEdit, "journal") & ValidateChoice(accountLookUpEdit, "bank account")
                & ValidatePeriod(startDateEdit, endDateEdit);
        }

        public CashbookAnalysisCriteria GetCriteria()
        {
            return new CashbookAnalysisCriteria
            {
                JournalID = (long)journalLookUpEdit.EditValue,
                AccountID = (long)accountLookUpEdit.EditValue,
                Period = new Range<DateTime>(startDateEdit.DateTime, endDateEdit.DateTime),
                AnalyseReceipts = receiptsCheckEdit.Checked,
                AnalysePayments = paymentsCheckEdit.Checked
            };
        }
    }
}
