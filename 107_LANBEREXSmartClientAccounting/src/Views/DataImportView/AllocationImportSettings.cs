namespace LANBEREX.SmartClient.Accounting.Views.DataImportView
{
	/// <summary>
	/// What an allocation import of a mode takes: account rows for a general journal, invoice and
	/// account rows for an office receipt, invoice and disbursement rows for a trust to office transfer.
	/// </summary>
	public class AllocationImportSettings
	{
		public AllocationImportSettings(AllocationImportMode importMode)
		{
			ImportMode = importMode;
			ImportAccounts = importMode != AllocationImportMode.TrustToOffice;
			ImportReceipt = importMode != AllocationImportMode.GeneralJournal;
			ImportTrustToOffice = importMode == AllocationImportMode.TrustToOffice;
		}

		public AllocationImportMode ImportMode { get; private set; }

		/// <summary>Invoice rows are taken.</summary>
		public bool ImportReceipt { get; private set; }

		/// <summary>Account rows are taken.</summary>
		public bool ImportAccounts { get; private set; }

		/// <summary>Disbursement rows are taken.</summary>
		public bool ImportTrustToOffice { get; private set; }
	}
}
