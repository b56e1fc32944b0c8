/*
 * Lists cheque payments for an account, prints them as cheque reports and records them as issued.
 * FindCheques stores the search criteria and ReloadData reruns the search, so FindCheques must be
 * called before printing or marking. ReloadData also sets the account id and the cheque number
 * sequence name that PrintCheques, MarkAsPrinted and the sequence methods then use. PrintCheques
 * gives a number to any cheque without one, saves numbers and statuses through the payment slip
 * call, and opens a merged print preview. MarkAsPrinted saves only the status and then reloads the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    class PrepareChequeActionViewConfig : BaseConfig
    {
        public PrepareChequeActionViewConfig()
        { 
        }

        /// <summary>
        /// The view layout is held as raw bytes so it is serialized along with the rest of the
        /// config.
        /// </summary>
        [DataMember]
        public byte[] ChequeViewLayout
        { get; set; }
    }

    public class PrepareChequeActionViewPresenter : PrepareChequeViewPresenterBase<PrepareChequeActionView>
    {
        #region Variables

        long _accountId;
        string _chequeNumberSequence;
        PaymentSearchCriteria _criteria;
        #endregion

        #region Override Methods
        /// <summary>
        /// Base setup runs first; the view then gets cheque report templates from the registry and
        /// a bindable list built from the ChequeStatusType values.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            IList<ChequeStatusTypeInfo> chequeStatuses = EnumUtils.ToBindingList<ChequeStatusType, ChequeStatusTypeInfo>();
            
            var reports = ReportRegistryService.FindReports("report://Accounting/ChequeReport");
            View.OnUpdateLookUp(reports, chequeStatuses);
        }
        #endregion

        #region Public Methods
        public void FindCheques(PaymentSearchCriteria criteria)
        {
            _criteria = criteria;

            ReloadData();
        }

        /// <summary>
        /// Builds one report per selected cheque and saves all their statuses in a single call
        /// before the preview is shown; unlike MarkAsPrinted it does not reload the list.
        /// </summary>
        public void PrintCheques(ReportInfo chequeTemplate, IList<FormattedPayment> cheques)
        {
            var chequeReports = new List<ChequeReport>();
            foreach (var cheque in cheques)
            {
                var chequeReport = ReportRegistryService.CreateReport<ChequeReport>(chequeTemplate.ReportName, chequeTemplate.Variation);
                // Full transaction details are fetched from the service, one call per cheque.
                var transaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(AccountingService.GetTransactionDetails(cheque.Transaction.TransactionID)));
                var printedBy = new FormattedEmployee(Identity.Employee);
                // IssuedTo stays null when the transaction has no other entity.
                FormattedEntity issuedTo = null;
                if (transaction.OtherEntity != null)
                {
                    issuedTo = new FormattedEntity(transaction.OtherEntity);
                }

                // Only cheques without a number take one from the sequence, so reprinting a
                // numbered cheque keeps its number.
                if (string.IsNullOrEmpty(cheque.ChequeNumber))
                {
                    cheque.ChequeNumber = GetNextChequeNumber();
                }
                cheque.ChequeStatus = (short)ChequeStatusType.Issued; // updating the status in the cheque report 
                
                transaction.Payment = cheque;

                var chequeReportData = new ChequeReportData
                                 {
                                     ReportTitle = "Cheque",
                                     Transaction = transaction,
                                     IssuedTo = issuedTo,
                                     PrintedBy = printedBy
                                 };
                chequeReport.SetData(chequeReportData);
                chequeReports.Add(chequeReport);
            }

            // The cheque numbers given out above are saved here along with the Issued status.
            AccountingService.SavePaymentSlip(_accountId, DateTime.Now, null,
                cheques.Select(c => new PaymentStatusUpdateAggregate { PaymentID = c.PaymentID, ChequeNumber = c.ChequeNumber, ChequeStatus = ChequeStatusType.Issued }).ToArray());

            // show the cheques
            var output = PrintingService.MergeReport("Cheques", chequeReports.ToArray());
            PrintingService.ShowPrintPreview("Cheques", output);
        }

        public void MarkAsPrinted(IList<FormattedPayment> cheques)
        {
            // Unlike PrintCheques, no cheque numbers are sent, only the Issued status.
            AccountingService.SavePaymentSlip(_accountId, DateTime.Now, null,
                cheques.Select(c => new PaymentStatusUpdateAggregate { PaymentID = c.PaymentID, ChequeStatus = ChequeStatusType.Issued }).ToArray());

            ReloadData();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reuses the stored criteria but always limits the search to cheque payments.
        /// </summary>
        void ReloadData()
        {
            var payments = AccountingService.FindPayments(new PaymentSearchCriteria
                                                         {
                                                             PaymentMethodType = PaymentMethodType.ChequePayment,
                                                             AccountID = _criteria.AccountID,
                                                             ChequeStatuses = _criteria.ChequeStatuses,
                                                             ChequeNumber = _criteria.ChequeNumber,
                                                             IssueDateFrom = _criteria.IssueDateFrom,
                                                             IssueDateTo = _criteria.IssueDateTo,
                                                             DivisionID = _criteria.DivisionID

                                                         }).Select(pm => new FormattedPayment(EntityTranslatorService.Translate<Payment>(pm))).ToList();

            _accountId = _criteria.AccountID;
            // The sequence name follows the searched account unless ChequeNumberSequence has been
            // set to a different sequence.
            if (string.IsNullOrEmpty(_chequeNumberSequence)
                || _chequeNumberSequence.StartsWith("sequence://SelbeRa/Accounting/ChequeNumber/", StringComparison.Ordinal))
            {
                _chequeNumberSequence = "sequence://SelbeRa/Accounting/ChequeNumber/" + _accountId;            
            }
           
                    
            View.OnUpdateData(payments);
            }

        public string ChequeNumberSequence
        {
            get { return _chequeNumberSequence; }
            set { _chequeNumberSequence = value; }
        }
        string GetNextChequeNumber()
        {

            // The sequence name comes from ReloadData or ChequeNumberSequence.
            return BusinessCoreService.GenerateNextNumber(_chequeNumberSequence);

        }

        /// <summary>
        /// Reads the next number without the Generate call used when printing.
        /// </summary>
        public string PeekNextChequeNumber()
        {
            return BusinessCoreService.PeekNextNumber(_chequeNumberSequence);
        }

        /// <summary>
        /// The sequence value is stored as one less than the number given, so 1001 is saved as
        /// 1000.
        /// </summary>
        public void SetNextChequeNumber(long nextChequeNumber)
        {
            var numberSequence = BusinessCoreService.GetNumberSequenceByName(_chequeNumberSequence);
            numberSequence.Value = nextChequeNumber - 1;
            BusinessCoreService.SaveNumberSequence(numberSequence);
        }

        #endregion
    }
}
