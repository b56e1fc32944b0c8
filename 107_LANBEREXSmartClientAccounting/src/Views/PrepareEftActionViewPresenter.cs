/*
 * Drives the EFT payment screen: it fills the view's status lookup, searches EFT payments and
 * pushes them to the view, and writes selected payments to a bank file. FindPayments stores the
 * search criteria, and ReloadData reads them and records the searched account in _accountId, which
 * ExportFile later loads as the cash account. So a search must run before a reload or an export;
 * until then _criteria is null and _accountId is zero. After a file is saved, the payments are set
 * to Processed and the list is reloaded. Disposal sets a flag that turns later reloads into
 * no-ops.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
    using SelbeRa.SmartClient.Accounting.Interface;

    public class PrepareEftActionViewPresenter : BaseAccountingPresenter<PrepareEftActionView>
    {
        /// <summary>
        /// Set on the first Dispose call so a second call skips base disposal, and so ReloadData
        /// stops pushing data to the view.
        /// </summary>
        private bool _disposed = false;
        private long _accountId;
        private PaymentSearchCriteria _criteria;
        private FormattedAccountSummary _cashAccount;

        public override void OnViewReady()
        {
            base.OnViewReady();

            // Builds the status choices from the EftProcessStatus enum so the view can filter by
            // them.
            var lookup = EnumUtils.ToBindingList<EftProcessStatus, EftProcessStatusInfo>();
            this.View.OnUpdateLookUp(lookup);
        }

        protected override void Dispose(bool disposing)
        {
            if (this._disposed)
                return;

            this._disposed = true;
            base.Dispose(disposing);
        }

        public void FindPayments(PaymentSearchCriteria criteria)
        {
            _criteria = criteria;
            this.ReloadData();
        }

        public void ExportFile(DateTime processDate, string batchDescription, IList<FormattedPayment> selected, IBankTransactionFileExporter exporter)
        {
            // The account is fetched again on each export, using the account id from the last
            // reload.
            _cashAccount = new FormattedAccountSummary(AccountingService.GetAccount(_accountId));

            var exportData = exporter.GetExportData(new BankExportArgs
            {
                BatchDescription = batchDescription
                , AccountSummary = _cashAccount
                , ProcessDate = processDate
                , SelectedPayments = selected
            });

            // An empty export produces no dialog, and no payment is marked.
            if (string.IsNullOrEmpty(exportData)) return;

            string fileName = exporter.Template;
            // Characters that are not allowed in file names split the name and are joined back
            // with underscores, so a name with a slash becomes two parts joined by "_"; a null
            // name becomes empty.
            string sanitizedAccountName = string.Join("_", (_cashAccount.AccountName ?? "").Split(Path.GetInvalidFileNameChars()));
            // The exporter's template receives the process date as {0} and the cleaned account
            // name as {1}.
            var suggestedFileName = string.Format(fileName, processDate, sanitizedAccountName);

            var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.FileName = suggestedFileName;
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.DefaultExt = exporter.DefaultExtension;
            saveFileDialog.AddExtension = true;
            saveFileDialog.AutoUpgradeEnabled = true;
            saveFileDialog.Filter = @"Text File (*" + exporter.DefaultExtension + @")|*" + exporter.DefaultExtension;
            saveFileDialog.Title = @"Save File";

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (var sw = new StreamWriter(saveFileDialog.FileName, false))
                {
                    sw.Write(exportData);
                }
                // Payments are marked only after the user confirms the dialog and the file has
                // been written; cancelling leaves their status unchanged.
                MarkAsProcessed(selected);
            }
        }

        public void MarkAsProcessed(IList<FormattedPayment> payments)
        {
            AccountingService.UpdatePaymentStatus(payments
                .Select(cq => new PaymentStatusUpdateAggregate { PaymentID = cq.PaymentID, EftProcessStatus = EftProcessStatus.Processed })
                .ToArray());
            ReloadData();
        }

        /// <summary>
        /// Sets payments back to Requested but, unlike MarkAsProcessed, does not reload the list.
        /// </summary>
        public void MarkForReprocess(IList<FormattedPayment> payments)
        {
            AccountingService.UpdatePaymentStatus(payments
                .Select(cq => new PaymentStatusUpdateAggregate { PaymentID = cq.PaymentID, EftProcessStatus = EftProcessStatus.Requested })
                .ToArray());
        }

        private List<string> ValidatePayment(FormattedPayment payment)
        {
            var msgs = ValidateAccount(payment.AccountName, payment.AccountNumber, payment.BankBranch);

            // The check uses the absolute value, so amounts of 20000000 and -20000000 are both
            // reported.
            if (Math.Abs(payment.Amount) >= 20000000)
            {
                msgs.Add(string.Format("Payment to {0} of {1} exceeds the maximum allowed for EFT"
                    , payment.AccountName ?? payment.AccountNumber ?? "recipient"
                    , payment.Amount));
            }

            return msgs;
        }

        private List<string> ValidateAccount(string Name, string AccountNumber, string BankBranch)
        {
            List<string> msgs = new List<string>();

            int n;
            // The account number must be exactly eight characters that int.TryParse accepts, so
            // "1234567" adds a message.
            if (string.IsNullOrEmpty(AccountNumber) || AccountNumber.Length != 8 || !int.TryParse(AccountNumber, out n))
            {
                msgs.Add("Account " + Name + ": Account Number " + AccountNumber + " is not in expected format");
            }

            // The branch follows the same rule with six characters.
            if (string.IsNullOrEmpty(BankBranch) || BankBranch.Length != 6 || !int.TryParse(BankBranch, out n))
            {
                msgs.Add("Account " + Name + ": Bank Branch " + BankBranch + " is not in expected format");
            }

            return msgs;
        }

        private void ReloadData()
        {
            if (this._disposed)
                return;

            // The payment method is always forced to EFT, and only the account, statuses and issue
            // dates are copied from the stored criteria.
            IList<FormattedPayment> payments = AccountingService.FindPayments(new PaymentSearchCriteria
            {
                PaymentMethodType = PaymentMethodType.EFTPayment
                , AccountID = _criteria.AccountID
                , EftProcessStatuses = _criteria.EftProcessStatuses
                , IssueDateFrom = _criteria.IssueDateFrom
                , IssueDateTo = _criteria.IssueDateTo
            })
            .Select(pm => new FormattedPayment(base.EntityTranslatorService.Translate<Payment>(pm)))
            .ToList();

            _accountId = _criteria.AccountID;
            this.View.OnUpdateData(payments);
        }
    }
}
