namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// Topic strings are the subscription keys. Publishers and subscribers match on the exact text,
	/// so changing a value silently disconnects them.
	/// </summary>
	public class AccountingEventTopicNames 
	{
		/// <summary>
		/// The notification is published whenever <see cref="AccountingWorkItem"/> entries 
		/// that relevant for Billing and Collection are changed. 
		/// The published notification contains a <see cref="System.Collections.Generic.ICollection{T}"/> that
		/// contains the identifiers of all the <see cref="AccountingWorkItem"/>s that were changed.
		/// </summary>
		public const string AccountingWorkItemEntriesUpdated = "event://LANBEREX/Accounting/AccountingBillableWorkItemEntriesUpdated";
		/// <summary>
		/// The notification is published whenever floating work item is to be created. 
		/// The published notification contains the WorkItemAttributes that were used to create the floating entry.
		/// </summary>
		public const string CreateNewFloatingWorkItem = "event://LANBEREX/Accounting/CreateNewFloatingWorkItem"; 

		/// <summary>
		///     This notification is published after a matter has been committed. The published notification contains the
		///     Matter's ID.
		/// </summary>
		public const string AccountingMatterCommitted =
			"event://LANBEREX.Accounting/AccountingMatterChanged";

		/// <summary>
		///     This notification is published after a disbursement has been committed. The published notification contains the
		///     Disbursement's ID.
		/// </summary>
		public const string AccountingDisbursementUpdated =
			"event://LANBEREX.Accounting/AccountingDisbursementUpdated";

		/// <summary>
		///     This notification is published after an anticipated disbursement has been committed.
		///     The published notification contains the AnticipatedDisbursement's ID.
		/// </summary>
		public const string AccountingAnticipatedDisbursementUpdated =
			"event://LANBEREX.Accounting/AccountingAnticipatedDisbursementUpdated";

		/// <summary>
		///     This notification is published after a transaction has been committed. The published notification contains the
		///     Transaction's ID.
		/// </summary>
		public const string AccountingTransactionCommitted =
			"event://LANBEREX.Accounting/AccountingTransactionCommitted";

		/// <summary>
		///     This notification is published after an invoice is finalised.
		/// </summary>
		public const string InvoiceFinalized =
			"InvoiceFinalized";

		/// <summary>
		///     This notification is published after an accounting event has been received with retry count. The published
		///     notification contains the accounting event.
		/// </summary>
		public const string AccountingEventReceived =
			"event://LANBEREX.Accounting/AccountingEventReceived";

		/// <summary>
		///     This notification is published after an accounting event has been processed. The published notification contains
		///     the accounting event.
		/// </summary>
		public const string AccountingEventProcessed =
			"event://LANBEREX.Accounting/AccountingEventProcessed";

		/// <summary>
		/// This notification is published after an invoice is sent for approval.
		/// </summary>
		public const string InvoiceSentForApproval =
			"InvoiceSentForApproval";		
	}
}
