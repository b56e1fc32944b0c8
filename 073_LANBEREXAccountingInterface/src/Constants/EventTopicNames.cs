namespace LANBEREX.Accounting.Interface.Constants {
    /// <summary>
    /// Topic keys compared as exact strings. Note that separators vary between "/" and ".", and
    /// some values differ from their member names.
    /// </summary>
    public class EventTopicNames {

		/// <summary>
		/// The notification is published whenever accounting configuration is changed,
		/// </summary>
		public const string AccountingConfigChanged =
			"event://LANBEREX.Accounting/AccountingConfigChanged";

        /// <summary>
        /// The notification is published whenever supplier entries are changed.
        /// </summary>
        public const string SupplierCommitting = 
           "event://LANBEREX.Accounting/SupplierCommitting";

        /// <summary>
        /// The notification is published after supplier is committed,
        /// </summary>
        public const string SupplierCommitted =
           "event://LANBEREX.Accounting/SupplierCommitted";

        /// <summary>
        /// The notification is published whenever <see cref="WorkItemTaskType"/> entries are changed.
        /// </summary>
        public const string WorkItemTaskTypesChanged = 
            "event://LANBEREX.Accounting/WorkItemTaskTypesChanged";

		/// <summary>
		/// The notification is published after the  
		/// <see cref="WorkItemTaskType"/> entries are committed.
		/// </summary>
		public const string WorkItemTaskTypesCommitted = 
			"event://LANBEREX.Accounting/WorkItemTaskTypesCommitted";

        /// <summary>
        /// This notification is published after work item is committed.
        /// The published notification contains Work Item ID
        /// </summary>
        public const string WorkItemEntryCommitted =
            "event://LANBEREX.Accounting/WorkItemEntryCommitted";

        /// <summary>
        /// The notification is published whenever <see cref="TaxCodeDefinition"/> entries are changed.
        /// </summary>
        public const string TaxCodeDefinitionsChanged = 
			"event://LANBEREX.Accounting/TaxCodeDefinitionsChanged";

		/// <summary>
		/// The notification is published whenever BillingCentre entries are changed.
		/// </summary>
		public const string CostCentresChanged = 
			"event://LANBEREX.Accounting/CostCentresChanged";

		/// <summary>
		/// The notification is published whenever Debtor plans are changed.
		/// </summary>
		public const string DebtorPlansChanged =
			"event://LANBEREX.Accounting/DebtorPlansChanged";

		/// <summary>
		/// The notification is published whenever <see cref="Label"/> are changed.
		/// </summary>
		public const string LabelsChanged =
			"event://LANBEREX.Accounting/:LabelsChanged";

		/// <summary>
		/// The notification is published whenever <see cref="AutoText"/> are changed.
		/// </summary>
		public const string AutoTextChanged =
			"event://LANBEREX.Accounting/:AutoTextChanged";

		/// <summary>
		/// The notification is published whenever the payment method entries are being changed.
		/// </summary>
		public const string PaymentMethodsChanged = 
			"event://LANBEREX.Accounting/PaymentMethodsChanged";

        /// <summary>
        /// The notification is published after an invoice is changed in the store. 
        /// </summary>
        public const string InvoiceChanged =
			"event://LANBEREX.Accounting/InvoiceUpdated";

        /// <summary>
        /// The notification is published after an invoice is retrieved from the store.
        /// </summary>
        public const string InvoiceRetrieved =
            "event://LANBEREX.Accounting/InvoiceRetrieved";

		/// <summary>
		/// The notification is published whenever a client account is being changed.
		/// </summary>
		public const string ControlledMoneyTransactionChanged =
			"event://LANBEREX.Accounting/ControlledMoneyTransactionChanged";

		/// <summary>
		/// The notification is published after a client account is stored.
		/// </summary>
		public const string ControlledMoneyLedgerChanged =
			"event://LANBEREX.Accounting/ControlledMoneyLedgerChanged";

		/// <summary>
		/// Published with no documented payload, so subscribers must not assume any content.
		/// </summary>
		public const string DisbursementSetChanged =
			"event://LANBEREX.Accounting/DisbursementSetChanged";

		/// <summary>
		/// The notification is published after a ChequeRequisition is committed.
		/// </summary>
		public const string ChequeRequisitionCommitted =
			"event://LANBEREX.Accounting/ChequeRequisitionCommitted";

		/// <summary>
		/// The notification is published prior to a ChequeRequisition is committed.
		/// </summary>
		public const string PreChequeRequisitionCommit =
			"event://LANBEREX.Accounting/PreChequeRequisitionCommit";

		/// <summary>
		/// The notification is published prior to Work Item is committed
		/// </summary>
		public const string PreWorkItemEntryCommit =
			"event://LANBEREX.Accounting/PreWorkItemEntryCommit";

		/// <summary>
		/// This notification is published after account entries are changed.
		/// </summary>
		public const string AccountCategoriesChanged =
			"event://LANBEREX.Accounting/AccountCategoriesChanged";

		/// <summary>
		/// This notification is published after ledger entry is committed.
		/// The published notification contains the ledger entry's ID.
		/// </summary>
		public const string LedgerEntryCommitted =
			"event://LANBEREX.Accounting/LedgerEntryCommitted";

		/// <summary>
		/// This notification is published after rate definition entries are changed.
		/// </summary>
		public const string RateDefinitionsChanged =
			"event://LANBEREX.Accounting/RateDefinitionsChanged";

		/// <summary>
		/// This notification is published after rate set entries are changed.
		/// </summary>
		public const string RateSetsChanged =
			"event://LANBEREX.Accounting/RateSetsChanged";

		/// <summary>
		/// This notification is published after journal entries are committed.
		/// The published notification contains the journal's ID.
		/// </summary>
		public const string JournalChanged =
			"event://LANBEREX.Accounting/JournalChanged";

		/// <summary>
		/// This notification is published whenever a transaction is being posted.
		/// </summary>
		public const string TransactionPosting =
			"event://LANBEREX.Accounting/TransactionPosting";

		/// <summary>
		/// This notification is published after a transaction has been reversed.
		/// The post information is contained in the notification.
		/// </summary>
		public const string TransactionReversalPosting =
			"event://LANBEREX.Accounting/TransactionReversalPosting";

		/// <summary>
		/// This notification is published after an accounting event is posted.
		/// The post information is contained in the notification.
		/// </summary>
		public const string AccountingEventPosted =
			"event://LANBEREX.Accounting/AccountingEventPosted";

		/// <summary>
		/// This notification is published after a disbursement has been committed.
		/// The published notification contains the Disbursement's ID.
		/// </summary>
		public const string DisbursementChanged =
			"event://LANBEREX.Accounting/DisbursementChanged";

		/// <summary>
		/// This notification is published whenever <see cref="DisbursementCategory"/>s are changed.
		/// </summary>
		public const string DisbursementCategoriesChanged =
			"event://LANBEREX.Accounting/DisbursementCategoriesChanged";

		/// <summary>
		/// This notification is published after a <see cref="BillingGrade"/> has been committed.
		/// </summary>
		public const string BillingGradesChanged = 
			"event://LANBEREX.Accounting/BillingGradesChanged";

		/// <summary>
		/// This notification is published after an <see cref="BillingGrade"/> has been committed.
		/// </summary>
		public const string EmployeeBillingGradesChanged = 
			"event://LANBEREX.Accounting/EmployeeBillingGradesChanged";

        /// <summary>
        /// This notification is published after a bank lodgement is committed.
        /// The published notification contains the Lodgement.
        /// </summary>
        public const string LodgementCommitted = 
            "event://LANBEREX.Accounting.LodgementCommitted"; 

        /// <summary>
        /// This notification is published after a bank reconciliation is committed.
        /// </summary>
        public const string ReconciliationCommitted = 
            "event://LANBEREX.Accounting.ReconciliationCommitted";	

        /// <summary>
        /// This notification is published after a bank reconciliation is undone.
        /// </summary>
        public const string ReconciliationUndone = 
            "event://LANBEREX.Accounting.ReconciliationUndone";
		
        /// <summary>
		/// This notification is published whenever <see cref="BillingPlan"/> are changed.
		/// </summary>
		public const string BillingPlansChanged =
			"event://LANBEREX.Accounting.BillingPlansChanged";

		/// <summary>
		/// This notification is published whenever <see cref="MatterBillingPlan"/> are changed.
		/// </summary>
		public const string MatterBillingPlanChanged =
			"event://LANBEREX.Accounting.MatterBillingPlanChanged";
	
		/// <summary>
		/// This notification is published whenever Office Surcharge configuration is changed.
		/// </summary>
		public const string OfficeSurchargeConfigChanged =
			"event://LANBEREX.Accounting/OfficeSurchargeConfigChanged";

		/// <summary>
		/// This notification is published whenever a Matter is intended to be selected for time-entries creation.
		/// </summary>
		public const string TimeEntryCreationMatterRestrictionCheck =
			"event://LANBEREX.Accounting/TimeEntryCreationMatterRestrictionCheck";

		/// <summary>
		/// This notification is published whenever a Matter is intended to be selected for transaction-entries creation.
		/// </summary>
		public const string TransactionPostingMatterRestrictionCheck =
			"event://LANBEREX.Accounting/PreTransactionCommitMatterSelected";
	}
}
