namespace LANBEREX.Accounting.Interface.Constants {
    /// <summary>
    /// Inherits the infrastructure configuration names. The URIs here are lookup keys and must
    /// match the stored configuration exactly.
    /// </summary>
    public class ConfigurationNames : Infrastructure.Interface.Constants.ConfigurationNames {
		/// <summary>
		/// The URI name of the accounting settings configuration.
		/// </summary>
		public const string AccountingSettings = @"config://SelbeRa/Accounting/General";

        /// <summary>
        /// Key for the upgrade configuration. It shares the accounting prefix with the other keys.
        /// </summary>
        public const string UpgradeConfig = @"config://SelbeRa/Accounting/Upgrade";

		/// <summary>
		/// Config Name for Accounting division configuration
		/// </summary>
		public const string AccountingDivisionConfig = @"config://SelbeRa/Accounting/Division";

		/// <summary>
		/// Config Name for Accounting BankReconciliationState configuration
		/// </summary>
		public const string BankReconciliationStateConfig = @"config://SelbeRa/Accounting/BankReconciliationState";

		/// <summary>
		/// Config name for the public holiday calendar
		/// </summary>
	    public const string PublicHolidayConfig = @"config://SelbeRa/Accounting/PublicHolidayConfig";

		/// <summary>
		/// Config name for Bank Transaction Reader Config
		/// </summary>
	    public const string BankTransactionReaderConfig = @"config://SelbeRa/Accounting/BankTransactionReaderConfig";

		/// <summary>
		/// Config name for the Office Surcharge setup
		/// </summary>
        public const string OfficeSurchargeConfig = @"config://SelbeRa/Accounting/OfficeSurchargeConfig";

        /// <summary>
        /// Config name for the credit controllers' codes
        /// </summary>
        public const string CreditControllersConfig = @"config://SelbeRa/Accounting/CreditControllersConfig";

        /// <summary>
        /// Config name for the Security Templates Config
        /// </summary>
        public const string SecurityTemplatesConfig = @"config://SelbeRa/Accounting/SecurityTemplatesConfig";

    }
}
