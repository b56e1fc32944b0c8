/*
 * Supplies demo bank feed rows drawn from existing Office journal entries for testing the bank
 * feed. It needs no configuration: RunConfigUI accepts at once and GetTransactions ignores its
 * argument. The sample journal and account IDs come from the first Office journal that has at
 * least one account. Each ID is stored in a field after its first lookup.
 */
namespace LANBEREX.SmartClient.Accounting.Services
{
	#region

	using LANBEREX.Accounting.Interface.Constants;
	using LANBEREX.Accounting.Interface.DataTypes;
	using LANBEREX.Accounting.Interface.Services;
	using LANBEREX.Infrastructure.Interface.Services;
	using Microsoft.Practices.CompositeUI;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using LANBEREX.Infrastructure.Domain;
	using WebService.ServiceContracts;

	#endregion

	public partial class SampleBankTransactionReader : IBankTransactionReader
	{
		[ServiceDependency]
		public IEntityTranslatorService TranslatorService { get; set; }

		[ServiceDependency]
		public IBusinessCoreService BusinessService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		/// <summary>
		/// -1 marks a value not yet loaded. Once a lookup stores a real ID, later calls return the
		/// stored value.
		/// </summary>
		private long _sampleJournalId = -1;
		private long _sampleAccountId = -1;

		/// <summary>
		/// This fixed ID is the key BankTransactionReaderService uses when a caller picks this
		/// reader.
		/// </summary>
		public Guid ID => new Guid("30e0a4a0-1ded-44aa-bc17-d22de8657627");

		public string Name => "Sample Data";

		public string Description =>
			"Generate sample bank transactions from existing transactions for testing purposes";

		/// <summary>
		/// Always succeeds with a null config, because the sample reader has nothing to set up.
		/// </summary>
		public bool RunConfigUI(string lastConfig, out string config)
		{
			config = null;
			return true;
		}

		/// <summary>
		/// Builds demo feed rows from existing Office journal entries (receipts and payments) after
		/// warning the user. It needs no settings, so config is ignored.
		/// </summary>
		public IEnumerable<BankFeedTransactionData> GetTransactions(string config)
		{
			// The warning blocks until the user presses OK, before any rows are built.
			MessageBox.Show("This is sample data generated for Demo purposes only. Do not Import into the system.", "Sample Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			var jeData = GetSampleEntries(JournalType.Office);
			return jeData;
		}

		// cache to avoid multiple load
		long IBankTransactionReader.GetSampleJournalID()
		{
			if (_sampleJournalId < 0)
			{
				var journal = TranslatorService.Translate<Journal>(AccountingService.FindJournals(JournalType.Office).FirstOrDefault(jn => jn.JournalAccounts.Count > 0));
				_sampleJournalId = journal.JournalID;
			}

			return _sampleJournalId;
		}

		// cache to avoid multiple load
		long IBankTransactionReader.GetSampleAccountID()
		{
			// Repeats the journal query instead of reusing the journal ID lookup, then takes the
			// first JournalAccount of that journal.
			if (_sampleAccountId < 0)
			{
				var journal = TranslatorService.Translate<Journal>(AccountingService.FindJournals(JournalType.Office).FirstOrDefault(jn => jn.JournalAccounts.Count > 0));
				_sampleAccountId = journal.JournalAccounts.FirstOrDefault().AccountID;
			}

			return _sampleAccountId;
		}
	}
}
