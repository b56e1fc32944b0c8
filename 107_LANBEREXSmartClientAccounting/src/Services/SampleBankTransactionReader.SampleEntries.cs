namespace LANBEREX.SmartClient.Accounting.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using LANBEREX.Accounting.Interface.Constants;
	using LANBEREX.Accounting.Interface.DataTypes;
	using LANBEREX.Infrastructure.Domain;

	public partial class SampleBankTransactionReader
	{
		/// <summary>
		/// The unreconciled entries of the first journal of the type that has an account, each
		/// as the bank would list it: a debit to the bank account is money in, a credit money out.
		/// </summary>
		private IEnumerable<BankFeedTransactionData> GetSampleEntries(JournalType journalType)
		{
			var found = AccountingService.FindJournals(journalType).FirstOrDefault(jn => jn.JournalAccounts.Count > 0);
			if (found == null)
				return Enumerable.Empty<BankFeedTransactionData>();
			var journal = TranslatorService.Translate<Journal>(found);
			long accountId = journal.JournalAccounts.First().AccountID;
			var reconciliation = AccountingService.FindUnreconciledJournalEntries(journal.JournalID, accountId, DateTime.Today);
			return (reconciliation.UnreconciledEntries ?? new WebService.ServiceContracts.DataTypes.JournalEntrySimpleAggregate[0])
				.Where(e => e.JournalEntry != null && e.Transaction != null)
				.Select(e => new BankFeedTransactionData
				{
					BankTransactionID = Guid.NewGuid(),
					AccountID = accountId,
					Date = e.Transaction.TransactionDate,
					Amount = e.JournalEntry.Amount,
					Type = e.JournalEntry.IsDebit ? TransactionType.Receipt : TransactionType.Payment,
					PaymentMethodType = PaymentMethodType.EFTPayment,
					Reference = e.Transaction.ReferenceNumber,
					OtherEntityName = e.Transaction.OtherEntityName,
					Description = e.Transaction.Description
				})
				.ToList();
		}
	}
}
