/*
 * Gathers what a reconciliation screen binds to. It holds a formatted reconciliation and account
 * built from the inner aggregate and reads the last reconciliation date straight through. It also
 * holds binding lists of reconciled, unreconciled, in-doubt and adjustment entries, which callers
 * create and fill.
 */
using System;
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	public class FormattedReconciliationAggregate : Decorator<ReconciliationAggregate>
	{
		FormattedReconciliation formattedReconciliation;

		public FormattedReconciliationAggregate(ReconciliationAggregate inner) : base(inner)
		{
			// The aggregate is marked read-only once the base decoration has been done.
			Editable = false;
		}

		protected override void OnDecorate(ReconciliationAggregate inner)
		{
			// Without a reconciliation, both Reconciliation and Account stay null. Otherwise the
			// formatted reconciliation gets the raw inner account, while Account gets a new
			// formatted wrapper around that same account.
			if (inner.Reconciliation != null)
			{
				formattedReconciliation = new FormattedReconciliation(inner.Reconciliation);
                
				formattedReconciliation.Account = inner.Account;
				Account = new FormattedAccount(inner.Account);
			}
		}

		public int? StartPage { get;  set; }
		
		public virtual FormattedAccount Account { get; set; }

		public virtual DateTime LastReconciliationDate
		{
			get { return Inner.LastReconciliationDate; }
		}

		public virtual FormattedReconciliation Reconciliation
		{
			get { return formattedReconciliation; }
			set { formattedReconciliation = value; }
		}

		/// <summary>
		/// The entry lists are plain properties that nothing here creates, so they are null until a
		/// caller assigns them.
		/// </summary>
		public virtual BindingList<FormattedJournalEntry> ReconciledEntries { get; set; }

		public virtual BindingList<FormattedJournalEntry> UnreconciledEntries { get; set; }

		public virtual BindingList<UIAdjustmentEntry> AdjustmentEntries { get; set; }

		public BindingList<FormattedJournalEntry> ReceiptsInDoubt { get; set; }

        public BindingList<FormattedJournalEntry> PaymentsInDoubt { get; set; }

        public BindingList<UIAdjustmentEntry> DebitAdjustments { get; set; }

        public BindingList<UIAdjustmentEntry> CreditAdjustments { get; set; }
	}
}
