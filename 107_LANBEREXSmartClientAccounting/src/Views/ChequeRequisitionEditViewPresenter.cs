/*
 * Builds, loads, validates and saves one cheque (payment) requisition for its edit view, then
 * prints the requisition form and asks for the form to be filed to the matter. A new requisition
 * comes from one of the two CreateNew overloads, and an existing one comes from LoadRequisition.
 * Each replaces the single UIChequeRequisition held in a field, and the commit, status, journal
 * and attachment methods all act on that object. Saving goes through
 * AccountingService.SaveChequeRequisition in one of two ways: CommitRequisition sends the whole
 * requisition, while CommitStatus sends only the ID and the new status. Both paths fire the global
 * ChequeRequisitionCommitted topic and close the view. Attachments are tracked as a storage ID on
 * the requisition and moved through the injected IStorageService.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views {
    using LANBEREX.Accounting.Library;
    using LANBEREX.Infrastructure.Library.Threading;
    using Common.Logging;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using Humanizer;

    public class ChequeRequisitionEditViewPresenter : BaseAccountingPresenter<IChequeRequisitionEditView> {
        /// <summary>
        /// Created once per process and shared by every instance of this presenter, so every matter
        /// summary request passes the same task ID to ExecuteAsync.
        /// </summary>
        private static readonly string getSummaryTaskId = Guid.NewGuid().ToString();

        /// <summary>
        /// The requisition being edited, set by CreateNew or LoadRequisition. CommitRequisition,
        /// CommitStatus, GetJournal and the attachment methods use it without a null check, so one
        /// of those loaders must have run first.
        /// </summary>
        private UIChequeRequisition chequeRequisition;
        /// <summary>
        /// Cache behind ContingentFundsPlugins; it stays null until that property is first read.
        /// </summary>
        private List<IContingentFundsPlugin> contingentFundsPlugins;

        /// <summary>
        /// Used as the message box caption, the print preview title and the
        /// DistributableItemTypeName of filed and previewed forms.
        /// </summary>
        private const string FormName = "Payment Requisitions Form";

        public override void OnViewReady() {
            base.OnViewReady();

            // The disbursement categories arrive already sorted by name (see
            // FindDisbursementCategories), and the requisition types come from the
            // ChequeRequisitionType enum.
            View.OnUpdateLookUps(BusinessCoreService.FindDivisions(null).ToList(), EnumUtils.ToBindingList<ChequeRequisitionType, ChequeRequisitionTypeInfo>(), AccountingClientServices.FindTaxCodeDefinitions(), FindDisbursementCategories());
        }

        public override void OnCloseView() {
            base.OnCloseView();
        }

        private IList<IContingentFundsPlugin> ContingentFundsPlugins {
            get {
                if (contingentFundsPlugins == null) {
                    // The search runs once, on the first read. Plugins added to the root work item
                    // after that are not picked up, because the cached list is returned from then
                    // on.
                    contingentFundsPlugins = WorkItem.RootWorkItem.Items.FindByType<IContingentFundsPlugin>().ToList();
                }

                return contingentFundsPlugins;
            }
        }

        protected override void OnViewSet() {
            base.OnViewSet();
        }

        /// <summary>
        /// When matter is null the requisition has no AccountingMatter. When type is null,
        /// GetValueOrDefault gives the enum's default, which is cast to short 0. The tax code falls
        /// back to 1 when no default taxable code is configured. The view gets the requisition
        /// before LoadDefaults runs and before the default approver is pushed.
        /// </summary>
        public void CreateNew(FormattedMatter matter, ChequeRequisitionType? type) {
            // The same definitions feed both the tax and the tax component expressions, so the two
            // calculations use one consistent set.
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();

            chequeRequisition = new UIChequeRequisition(new ChequeRequisition { Payment = new Payment() }, WorkItem) {
                AccountingMatter = matter != null ? GetAccountingMatter(matter.MatterID) : null,
                RequiredOn = DateTime.Today,
                TaxCode = AccountingConfig.DefaultTaxableCodeID ?? 1,
                RequisitionType = (short)type.GetValueOrDefault(),
                TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions),
                TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions)
            };

            View.OnUpdateData(chequeRequisition);
            
            View.LoadDefaults();
            
            LoadDefaultSecurityEntity();
        }

        /// <summary>
        /// Pre-fills a requisition from a payment request prompt. Address goes to both
        /// OtherEntityAddress and SupplierAddress, and Amount is set on both the inner entity and
        /// the wrapper. Unlike the other overload, it does not call View.LoadDefaults.
        /// </summary>
        public void CreateNew(PaymentRequestPromptTarget target) {
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();

            // The tax code is matched by CodeName against AccountingService's definitions. If
            // target.TaxCode is null or no name matches, it becomes 1; for example, a code "X"
            // with no definition named "X" gives 1. A null RequisitionType.InternalValue gives
            // type 0.
            chequeRequisition = new UIChequeRequisition(new ChequeRequisition { Payment = new Payment(), Amount = target.Amount }, WorkItem) {
                // MatterID is optional on the target; a null leaves the requisition without an
                // AccountingMatter.
                AccountingMatter = target.MatterID != null ? GetAccountingMatter(target.MatterID.Value) : null,
                PaymentID = (long)target.PaymentMethod,
                RequiredOn = target.RequiredOn,
                TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions),
                TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions),
                TaxCode = target.TaxCode != null ? AccountingService.FindTaxCodeDefinitions().Where(f => f.CodeName == target.TaxCode).FirstOrDefault()?.TaxCodeDefinitionID ?? 1 : 1,
                Amount = target.Amount,
                OtherEntityAddress = target.Address,
                OtherEntityName = target.PaymentTo,
                SupplierAddress = target.Address,
                IsTaxInclusive = target.TaxInclusive,
                PreApproval = target.HoldUntilReleased,
                Description = target.BeingFor,
                RequisitionType = target.RequisitionType.InternalValue != null ? (short)target.RequisitionType.InternalValue : (short)0
            };

            View.OnUpdateData(chequeRequisition);

            LoadDefaultSecurityEntity();
        }

        /// <summary>
        /// The approver is pushed only when DefaultChequeRequestApprover is configured, and its SID
        /// is passed along with it. With no approver configured, the view's approver is left
        /// untouched.
        /// </summary>
        private void LoadDefaultSecurityEntity() {
            AccountingConfig accountingConfig = AccountingConfig;
            if (accountingConfig.DefaultChequeRequestApprover == null) {
                return;
            }
            
            View.OnUpdateSecurityEntity(accountingConfig.DefaultChequeRequestApprover, accountingConfig.DefaultChequeRequestApproverSID);
        }

        /// <summary>
        /// Builds the quick-file request for a saved requisition. The caller must ensure the
        /// aggregate has a matter, because aggregateItem.Matter is read here without a check.
        /// </summary>
        private DocumentQuickFileRequestEventArgs CreateMatterDocumentQuickFileRequestEventArgs(ChequeRequisitionAggregate requisition) {
            // The payment method type is read from the aggregate before translation and written
            // back onto the translated copy, so the filed form shows the aggregate's type.
            var paymentmethodtype = requisition.Payment.PaymentMethod.PaymentMethodType;
            var aggregateItem = new UIChequeRequisition(EntityTranslatorService.Translate<ChequeRequisition>(requisition), WorkItem);

            aggregateItem.Payment.PaymentMethod.PaymentMethodType = paymentmethodtype;
            var report = ReportRegistryService.CreateReport<ChequeRequisitionFormReport>("report://Accounting/ChequeRequisitionForm");
            report.SetData(new ChequeRequisitionFormReportData {
                ChequeRequisition = aggregateItem
            });

            var item = new GenericDistributableItem { Distributable = report };
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DateTime"] = aggregateItem.LastUpdatedOn;

            // For example, matter display name "M100", type name "Office" and ID 42 give the title
            // "M100-Office Requisition-42".
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = aggregateItem.Matter.DisplayName + "-" + aggregateItem.RequisitionTypeName + " Requisition-" + aggregateItem.ChequeRequisitionID;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = aggregateItem.Matter.MatterID;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = aggregateItem.Matter.ClientID;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ChequeRequisition";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = FormName;
            // Unlike the print preview item, the filed item also carries the last-updated time and
            // the unique ID.
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.UniqueId"] = aggregateItem.UniqueID.ToString();

            return new DocumentQuickFileRequestEventArgs(item, config: null);
        }

        /// <summary>
        /// If validation fails, a message is shown and nothing else happens: nothing is saved and
        /// the view stays open. Otherwise the requisition is saved, then the committed event is
        /// fired, the view is closed, the form is printed, and the form is filed, in that order.
        /// </summary>
        public void CommitRequisition(string storageId) {
            if (ValidateRequest(chequeRequisition)) {
                // Purchase requisitions are saved with no payment, which ValidateRequest also
                // allows.
                var specialChequeRequisition = chequeRequisition.RequisitionType == (short)ChequeRequisitionType.MatterDisbursementPurchase || chequeRequisition.RequisitionType == (short)ChequeRequisitionType.OfficeExpensePurchase;

                // A blank storageId keeps whatever StorageID PrepareAttachment or UploadAttachment
                // already set.
                if (!string.IsNullOrWhiteSpace(storageId)) {
                    chequeRequisition.StorageID = storageId;
                }

                // The full requisition is sent with the StatusChange action, and no explicit
                // Status is given, unlike in CommitStatus.
                var aggregate = AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate {
                    Action = ChequeRequisitionAction.StatusChange,
                    ChequeRequisition = chequeRequisition.Inner,
                    Payment = specialChequeRequisition ? null : chequeRequisition.Payment.Inner
                });

                // SaveChequeRequisition's returned aggregate has its payment method overwritten
                // with the one held on the screen's requisition, so the printed form and the filed
                // document use the method the user chose. For requisition types 4 and 5 no payment
                // was sent, so the aggregate may come back with no payment to update.
                if (aggregate.Payment != null) {
                    aggregate.Payment.PaymentMethod = chequeRequisition.Payment.Inner.PaymentMethod;
                }

                // Published with global scope so that subscribers outside this work item see the
                // saved requisition. It fires before the view closes.
                WorkItem.EventTopics["event://LANBEREX.Accounting/ChequeRequisitionCommitted"].Fire(this, new EventArgs<ChequeRequisition>(aggregate.ChequeRequisition), null, PublicationScope.Global);
                View.SaveUpdatedRequisitionView();
                CloseView();

                if (aggregate.Payment != null) {
                    // Whether a preview actually appears depends on the configured print stage;
                    // see PrintChequeRequisition.
                    this.PrintChequeRequisition(aggregate);
                }
                // The form is filed to the matter only when the saved aggregate has a matter and a payment.
                // Requisitions with no matter are printed but never quick-filed.
                if (aggregate?.AccountingMatter?.Matter != null && aggregate.Payment != null) {
                    WorkItem.EventTopics["DocumentQuickFileRequested"].Fire(this, new EventArgs<DocumentQuickFileRequestEventArgs>(CreateMatterDocumentQuickFileRequestEventArgs(aggregate)), null, PublicationScope.Global);
                }
            }
        }

        /// <summary>
        /// Shows a print preview only when the configured DefaultChequeFormPrintStage is empty or
        /// "Request"; any other value makes this do nothing. The config is fetched on every call.
        /// aggregate.Payment must not be null.
        /// </summary>
        public void PrintChequeRequisition(ChequeRequisitionAggregate aggregate)
        {
            var config = AccountingService.GetAccountingConfig();

            if (string.IsNullOrEmpty(config.DefaultChequeFormPrintStage) || config.DefaultChequeFormPrintStage == "Request")
            {
                var paymentmethodtype = aggregate.Payment.PaymentMethod.PaymentMethodType;
                // Builds a lookup from property value Name to its string Value, so the payment's
                // stored code can be swapped for its matching value on the printed copy.
                ILookup<string, string> EFTPurposeCodes = BusinessCoreService.FindPropertyValues(32).Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).ToLookup(v => v.Name, v => v.Value.StringValue);
                string paymentEFTPurposeCode = aggregate.Payment.EFTPurposeCode;
                string eftPurposeCode = null;

                // If the payment's code matches no Name, eftPurposeCode stays null and the form
                // shows no purpose code. For example, code "A1" with a property named "A1" and
                // value "First" prints "First".
                if ((EFTPurposeCodes != null) && EFTPurposeCodes.Contains(paymentEFTPurposeCode))
                {
                    // A lookup can hold several values under one name; the first one wins.
                    eftPurposeCode = EFTPurposeCodes[paymentEFTPurposeCode].First().ToString();
                }

                var aggregateItem = new UIChequeRequisition(EntityTranslatorService.Translate<ChequeRequisition>(aggregate), WorkItem);

                aggregateItem.Payment.PaymentMethod.PaymentMethodType = paymentmethodtype;
                aggregateItem.Payment.EFTPurposeCode = eftPurposeCode;
                var report = ReportRegistryService.CreateReport<ChequeRequisitionFormReport>("report://Accounting/ChequeRequisitionForm");
                report.SetData(new ChequeRequisitionFormReportData
                {
                    ChequeRequisition = aggregateItem
                });

                // With a matter, the preview gets a distributable item that carries title, matter,
                // client and type arguments. Without one, the bare report is previewed.
                if (aggregateItem.Matter != null)
                {
                    var item = new GenericDistributableItem { Distributable = report };
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = aggregateItem.Matter.DisplayName + "-" + aggregateItem.RequisitionTypeName + " Requisition-" + aggregateItem.ChequeRequisitionID;
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = aggregateItem.Matter.MatterID;
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = aggregateItem.Matter.ClientID;
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ChequeRequisition";
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = FormName;

                    PrintingService.ShowPrintPreview(FormName, item);
                }
                else
                {
                    PrintingService.ShowPrintPreview(FormName, report);
                }
            }
        }

        /// <summary>
        /// AccountID is written onto the held requisition before validation, so it stays set even
        /// when validation fails. Only the requisition ID, the status and the transaction info are
        /// sent. The passed payment must not be null, because its fields are read while building
        /// the request.
        /// </summary>
        public void CommitStatus(ChequeRequisitionStatus status, string statusReason, long? accountId, DateTime? transactionDate, Payment payment) {

            chequeRequisition.AccountID = accountId;

            ////this method is an overloaded implementation of ValidateRequest because of the potential for addition of the target account to be null or re-edited change of Payment Method
            if (ValidateRequest(chequeRequisition, status)) {
                // The TransactionInfo carries the account, the date and the payment chosen in the
                // status dialog rather than the one on the held requisition.
                var aggregate = AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate {
                    Action = ChequeRequisitionAction.StatusChange,
                    ChequeRequisitionID = chequeRequisition.ChequeRequisitionID,
                    Status = status,
                    StatusReason = statusReason,
                    TransactionInfo = new ChequeRequisitionTransaction {
                        AccountID = accountId,
                        TransactionDate = transactionDate,
                        PaymentMethodID = payment.PaymentMethodID,
                        Payment = payment
                    }
                });

                // The returned aggregate is expected to carry a Payment. Its method and EFT
                // purpose code are overwritten with the dialog's, so the printed and filed forms
                // show the user's choice.
                aggregate.Payment.PaymentMethod = payment.PaymentMethod;
                aggregate.Payment.EFTPurposeCode = payment.EFTPurposeCode;

                // Only Issued prints here; any other status, CommitAndIssue included, goes
                // straight to closing the view.
                if (status == ChequeRequisitionStatus.Issued) {
                    PrintChequeRequisition(aggregate);
                }

                // The view closes before the event fires, which is the reverse of the order used
                // in CommitRequisition.
                CloseView();

                WorkItem.EventTopics["event://LANBEREX.Accounting/ChequeRequisitionCommitted"].Fire(this, new EventArgs<ChequeRequisition>(aggregate.ChequeRequisition), null, PublicationScope.Global);
                // Unlike CommitRequisition, filing here needs only a matter and does not check for
                // a payment.
                if (aggregate?.AccountingMatter?.Matter != null) {
                    WorkItem.EventTopics["DocumentQuickFileRequested"].Fire(this, new EventArgs<DocumentQuickFileRequestEventArgs>(CreateMatterDocumentQuickFileRequestEventArgs(aggregate)), null, PublicationScope.Global);
                }
            }

        }

        /// <summary>
        /// Replaces the held requisition with a fresh copy from the service and reattaches the tax
        /// expressions, which the translated entity does not carry. The journal lookup is pushed to
        /// the view before the requisition data.
        /// </summary>
        public void LoadRequisition(long chequeRequisitionId) {
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();

            // Single throws unless the service returns exactly one requisition for the ID.
            ChequeRequisitionAggregate chequeRequisitionAggregate = AccountingService.GetChequeRequisitions(new List<long> {chequeRequisitionId}).Single();

            chequeRequisition = new UIChequeRequisition(EntityTranslatorService.Translate<ChequeRequisition>(chequeRequisitionAggregate), WorkItem) {
                TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions),
                TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions)
            };

            this.LoadJournals();

            View.OnUpdateData(chequeRequisition);
        }

        /// <summary>
        /// Offers the status the requisition is being moved to as the status to choose.
        /// </summary>
        public void LoadNextStatus(ChequeRequisitionStatus status) {
            // The list holds only the entries whose Value equals the status, so the view can offer
            // nothing but the target status.
            View.OnUpdateLookUp(EnumUtils.ToBindingList<ChequeRequisitionStatus, ChequeRequisitionStatusInfo>().Where(s => s.Value == (short)status).ToList());
        }

        /// <summary>
        /// A requisition is saved when it draws on a matter or a division, for an amount, and
        /// (but for the purchase types 4 and 5, saved with no payment) by a payment method.
        /// </summary>
        private bool ValidateRequest(UIChequeRequisition requisition) {
            string error = null;
            if (requisition.AccountingMatter == null && requisition.TargetDivisionID == null) {
                error = "Choose the matter or the division the requisition draws on.";
            } else if (requisition.Amount <= 0) {
                error = "Enter the amount of the requisition.";
            } else if (requisition.RequisitionType != (short)ChequeRequisitionType.MatterDisbursementPurchase && requisition.RequisitionType != (short)ChequeRequisitionType.OfficeExpensePurchase && (requisition.Payment == null || requisition.Payment.PaymentMethodID == 0)) {
                error = "Choose the payment method.";
            }

            if (error != null) {
                MessageBoxService.Show(error, FormName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return error == null;
        }

        /// <summary>
        /// A status change that issues the requisition needs the bank account it is paid from and a
        /// payment method, which the issue dialog may have left empty or changed.
        /// </summary>
        private bool ValidateRequest(UIChequeRequisition requisition, ChequeRequisitionStatus status) {
            // Statuses other than Issued and CommitAndIssue always pass. For example, Issued with
            // AccountID null shows the message and returns false.
            if ((status == ChequeRequisitionStatus.Issued || status == ChequeRequisitionStatus.CommitAndIssue) &&
                (requisition.AccountID == null || requisition.Payment == null || requisition.Payment.PaymentMethodID == 0)) {
                MessageBoxService.Show("Choose the bank account and the payment method to issue the requisition from.", FormName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires the held requisition to have either a matter or a TargetDivisionID, since
        /// GetJournal reads one of them.
        /// </summary>
        public void LoadJournals() {
            //the following loads the current journal used by this requisition
            Journal currentJournal = this.GetJournal();
            View.OnUpdateLookUp(currentJournal);
        }

        public AccountingMatter GetAccountingMatter(long matterId) {
            return AccountingService.GetAccountingMatter(matterId);
        }

        /// <summary>
        /// GetMatterSummary runs as a background task. The result is shared through the captured
        /// local and posted to the synchronization context, so onComplete runs there rather than on
        /// the worker.
        /// </summary>
        public void GetMatterAccountSummary(FormattedMatter matter, Action<UIMatterAccountSummary> onComplete) {
            SummarisedFormattedMatter matterWithSummary = null;

            ExecuteAsync(getSummaryTaskId, executionState => { matterWithSummary = GetMatterSummary(matter); }, executionState => {
                SynchronizationContext.Post(state => onComplete(matterWithSummary.MatterAccountSummary), null);
            }, new ExecutionState());
        }

        public UIMatterBillingStage FindBillingStages(long? matterId, long? currentStageId) {
            // Only billing stages for the Disbursements activity are returned.
            return AccountingClientServices.FindBillingStages(matterId, currentStageId, BillingPlanActivityType.Disbursements);
        }

        /// <summary>
        /// Returns false when there is no requisition or no matter, or when MandatoryStages is
        /// null.
        /// </summary>
        public bool BillingPlanIsMandatory(UIChequeRequisition requisition) {
            if (requisition == null || requisition.Matter == null) {
                return false;
            }

            return requisition.Matter?.MandatoryStages ?? false;
        }

        public IList<FormattedDisbursementCategory> FindDisbursementCategories()
        {
            return AccountingClientServices.FindDisbursementCategories().OrderBy(tt => tt.DisbursementCategoryName).ToList<FormattedDisbursementCategory>();
        }

        /// <summary>
        /// The view is closed first, and the held requisition is then passed as a one-item batch to
        /// an action run on the parent work item. Purchase requisition types go to the
        /// purchase-specific issue action.
        /// </summary>
        public void AdvancedIssueCheque(long? divisionId, long? journalId, long? accountId, DateTime transactionDate) {

            CloseView();

            var specialChequeRequisition = chequeRequisition.RequisitionType == (short)ChequeRequisitionType.MatterDisbursementPurchase || chequeRequisition.RequisitionType == (short)ChequeRequisitionType.OfficeExpensePurchase;

            ActionCatalog.Execute(specialChequeRequisition ? "O:Accounting.IssueChequeRequisitionsForPurchases" : "O:Accounting.IssueChequeRequisitions",
                WorkItem.Parent, this, new IssueChequesRequisitionTarget {
                    DivisionID = divisionId,
                    JournalID = journalId,
                    AccountID = accountId,
                    TransactionDate = transactionDate,
                    Requisitions = new[] { chequeRequisition }
                });
        }

        /// <summary>
        /// The division comes from the matter's own record when there is a matter; otherwise it
        /// comes from TargetDivisionID, which then must have a value. At most one accounting
        /// division may match that division ID, because SingleOrDefault throws on more than one.
        /// </summary>
        private Journal GetJournal() {
            long divisionId;
            if (chequeRequisition.Matter != null) {
                //get the matter division id, so as to get the appropriate accounting division from which advance cheque was raised
                MatterAggregate matter = BusinessCoreService.GetMatterByID(chequeRequisition.AccountingMatter.MatterID);
                divisionId = matter.Division.DivisionID;
            } else//matter is null, get division from target division
            {
                divisionId = chequeRequisition.TargetDivisionID.Value;
            }
            //get the correct accounting division to get the journal id       
            AccountingDivision accountingDivision = AccountingService.FindAccountingDivisions().Where(dv => dv.Division.DivisionID == divisionId).Select(dv => EntityTranslatorService.Translate<AccountingDivision>(dv)).SingleOrDefault();

            long journalId;
            // Trust ledger and existing trust payment requisitions use the division's trust
            // journal; every other type uses the office journal.
            if (chequeRequisition.RequisitionType == (short)ChequeRequisitionType.TrustLedger || chequeRequisition.RequisitionType == (short)ChequeRequisitionType.ExistingADTrustPayment) {
                journalId = accountingDivision.TrustJournalID;
            } else {
                journalId = accountingDivision.OfficeJournalID;
            }
            return EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(journalId));
        }

        /// <summary>
        /// Returns true and sets supplier when the search finds one. Otherwise supplier is null and
        /// the method returns false.
        /// </summary>
        public bool TryGetSupplierByEntityID(long entityId, out FormattedSupplier supplier) {
            supplier = AccountingService.FindSuppliersByCriteria(new SupplierSearchCriteria { EntityID = entityId }, new PageInfo(0, 1)).Select(sa => new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(sa))).SingleOrDefault();

            return supplier != null;
        }

        /// <summary>
        /// Returns null when no supplier has the ID.
        /// </summary>
        public FormattedSupplier GetSupplierByID(long supplierId) {
            var supplier = AccountingService.FindSuppliersByCriteria(new SupplierSearchCriteria { SupplierID = supplierId }, new PageInfo(0, 1)).Select(sa => new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(sa))).SingleOrDefault();

            return supplier;
        }

        /// <summary>
        /// Injected by CompositeUI when the presenter is built within a work item, and used by
        /// every attachment method.
        /// </summary>
        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        /// <summary>
        /// The storage ID must be a URI string. Returns null when nothing is stored at it.
        /// </summary>
        public string GetAttachmentFileName(string storageID) {
            if (StorageService.Exists(new Uri(storageID))) {
                return StorageService.GetFileName(new Uri(storageID));
            }

            return null;
        }

        /// <summary>
        /// Only records the ID; nothing is uploaded. CommitRequisition saves it unless it is given
        /// a non-blank ID of its own.
        /// </summary>
        public void PrepareAttachment(string storageID) {
            chequeRequisition.StorageID = storageID;
        }

        /// <summary>
        /// The location returned by the upload becomes the StorageID, replacing any earlier ID
        /// without deleting that file. If the local file is missing, Data is sent as null.
        /// </summary>
        public void UploadAttachment(Uri container, string safeFileName, string fileName) {
            chequeRequisition.StorageID = this.StorageService.Upload(new RemoteFileInfo {
                FileName = safeFileName,
                Location = container,
                Data = File.Exists(fileName) ? File.ReadAllBytes(fileName) : null
            }).Location.ToString();
        }

        /// <summary>
        /// Returns silently when the file is no longer in storage. Otherwise the file is downloaded
        /// and opened with the program the shell associates with its extension.
        /// </summary>
        public void OpenAttachment(Uri filePath, string fileName) {
            // check if attachment still exists in the file cloud.
            if (!this.StorageService.Exists(filePath)) {
                return;
            }

            //Download the attachment
            RemoteFileInfo downloadResult = this.StorageService.Download(new TransferRequest {
                Location = filePath
            });

            // create a unique directory.
            string subFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Each open gets its own GUID-named temp folder, so two attachments with the same file
            // name do not overwrite each other.
            Directory.CreateDirectory(subFolder);
            string filePathToLaunch = Path.Combine(subFolder, fileName);

            //save attachment in the unique sub-folder
            File.WriteAllBytes(filePathToLaunch, downloadResult.Data);

            //check that the file has been saved.  otherwise don't launch.
            if (File.Exists(filePathToLaunch)) {
                //launch the attachment
                System.Diagnostics.Process.Start(filePathToLaunch);
            }
        }

        /// <summary>
        /// The confirmation defaults to No. Answering Yes only clears the StorageID on the
        /// requisition; the stored file is removed only through DeleteAttachment.
        /// </summary>
        public void MarkAttachmentForDeletion(Uri filePath)
        {
            if (DialogResult.Yes != this.MessageBoxService.Show("Are you sure you want to remove the attachment from the requisition?",
                "Payment Requisition", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)){
                return;
            }

            chequeRequisition.StorageID = null;
        }

        /// <summary>
        /// Deletes the stored file at once, with no confirmation, and leaves the requisition's
        /// StorageID unchanged.
        /// </summary>
        public void DeleteAttachment(Uri filePath) {
            StorageService.Delete(filePath);
        }

    }
}
