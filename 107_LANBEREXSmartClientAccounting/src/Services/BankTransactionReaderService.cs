/*
 * Lists the bank transaction readers registered in the WorkItem and fetches transactions from one
 * of them for the bank feed view. GetTransactions looks the reader up by ID and loads the current
 * user's last saved settings for it. A normal reader then edits and saves those settings, runs the
 * read on a background task and has its rows wrapped in a BankFeedTxDataViewDTO. The sample reader
 * skips configuration and supplies its own journal and account IDs.
 */
namespace LANBEREX.SmartClient.Accounting.Services
{
	#region

	using LANBEREX.Accounting.Interface.DataTypes;
	using LANBEREX.Accounting.Interface.Services;
	using LANBEREX.Accounting.Library.Services;
	using LANBEREX.Infrastructure.Interface;
	using LANBEREX.Infrastructure.Interface.Exceptions;
	using LANBEREX.Infrastructure.Library;
	using LANBEREX.Infrastructure.Security;
	using LANBEREX.SmartClient.Accounting.Views;
	using Microsoft.Practices.CompositeUI;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using WebService.ServiceContracts;

	#endregion

	public class BankTransactionReaderService : BankTransactionReaderServiceBase
	{
		[ServiceDependency]
		public IConfigurationService ConfigService { get; set; }


		[ServiceDependency]
		public WorkItem WorkItem { get; set; }

		public override IList<IBankTransactionReader> GetReaders()
		{
			// Each call queries the WorkItem again, so readers added later are included.
			return WorkItem.Items.FindByType<IBankTransactionReader>().ToList();
		}

		public async Task<BankFeedTxDataViewDTO> GetTransactions(Guid readerId)
		{
			// ToDictionary throws if two readers share an ID.
			var readers = GetReaders().ToDictionary(r => r.ID);
			if (!readers.ContainsKey(readerId))
				throw FaultUtils.CreateFaultException(new ApplicationFault("The specified transaction reader is not supported!"));

			var reader = readers[readerId];

			// retrieve last config for current user
			string config = null;
			// Settings are stored per user and keyed by the reader ID text, so each reader keeps
			// its own last configuration.
			var configSetting = ConfigService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.User,
				"config://SelbeRa/Accounting/BankTransactionReaderConfig", readerId.ToString(), BDIdentity.GetCurrent().UserID);
			if (configSetting != null)
			{
				config = configSetting.ConfigData;
			}

			// call reader UI to run configuration session
			if (!(reader is SampleBankTransactionReader))
			{
				string newConfig;
				// config is null when the user has no saved setting. A false result leaves
				// newConfig unsaved, and the method returns null.
				var rs = reader.RunConfigUI(config, out newConfig);

				if (rs)
				{
					// save the new config
					ConfigService.SaveConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.User,
						"config://SelbeRa/Accounting/BankTransactionReaderConfig", readerId.ToString(), newConfig, BDIdentity.GetCurrent().UserID);

					var transactions = await Task.Run(() => reader.GetTransactions(newConfig));

					// The saved settings text is read back as FileBasedBankTransactionConfig to
					// get the reconciliation flag and the journal and account IDs. HasAccountCodes
					// falls back to false for readers that are not file readers.
					var parms = SerializationUtils.GetObject<FileBasedBankTransactionConfig>(newConfig);

					// data conversion
					return new BankFeedTxDataViewDTO(transactions, parms.SideBySideReconciliation.Value, parms.JournalID, parms.AccountID,
						(reader as IBankTransactionFileReader)?.HasAccountCodes ?? false);
				}
			}
			else
			{
				var transactions = await Task.Run(() => reader.GetTransactions(null));
				return new BankFeedTxDataViewDTO(transactions, false, reader.GetSampleJournalID(), reader.GetSampleAccountID(),
					(reader as IBankTransactionFileReader)?.HasAccountCodes ?? false);
			}

			return null;
		}
	}
}
