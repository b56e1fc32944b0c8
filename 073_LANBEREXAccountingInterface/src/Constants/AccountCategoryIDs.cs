using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// These IDs must equal the actual IDs in AccountCategory table
    /// </summary>
    public enum AccountCategoryIDs
    {
		/// <summary>
		/// Top-level values 0 to 8; sub-categories are numbered under their parent, e.g. 10 to 13
		/// under Asset.
		/// </summary>
		[EnumInfo("Asset")]
        Asset = 0, // not defined
        /// <summary>
        /// Cash
        /// </summary>
        [EnumInfo("Cash Asset")]
        AssetCash = 1,
        /// <summary>
        /// Supplementary category
        /// </summary>
		[EnumInfo("Current Asset")]
		AssetCurrent = 10,
        /// <summary>
        /// Supplementary category
        /// </summary>
		[EnumInfo("Non-Current Asset")]
		AssetNonCurrent = 11,
		[EnumInfo("Asset Depreciation")]
		AssetDepreciation = 12,
		[EnumInfo("Controlled Monies")]
		ControlledMonies = 13,

		/// <summary>
		/// Liability sub-categories are 20 and 21.
		/// </summary>
		[EnumInfo("Liability")]
		Liability = 2,
		[EnumInfo("Current Liability")]
		LiabilityCurrent = 20,
		[EnumInfo("Non-Current Liability")]
		LiabilityNonCurrent = 21,
		[EnumInfo("Equity")]
		Equity = 3,
        /// <summary>
        /// SalesRevenue 41 is numbered under Revenue 4.
        /// </summary>
        [EnumInfo("Revenue")]
        Revenue = 4,
		[EnumInfo("Sales Revenue")]
		SalesRevenue = 41,

		/// <summary>
		/// 7 is out of order; keep the value, since it must match the table.
		/// </summary>
		[EnumInfo("Other Revenue")]
		OtherRevenue = 7,
		[EnumInfo("Expense")]
		Expense = 5,
		[EnumInfo("Cost of Sales")]
		CostOfSales = 6,
		[EnumInfo("Other Expenses")]
		OtherExpenses = 8

	}
}
