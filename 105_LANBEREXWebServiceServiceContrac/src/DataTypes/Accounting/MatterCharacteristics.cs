namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting
{
  using LANBEREX.Infrastructure.Interface;

  /// <summary>
  /// Values are implicit from 0 in declaration order, so reordering changes stored or transmitted
  /// values. DisplayNameKey names a resource entry in the form assembly::class.property, and each
  /// key must match an existing resource entry.
  /// </summary>
  public enum MatterCharacteristics
  {
		/// <summary>
		/// The matter has a credit office balance.
		/// </summary>
		[EnumInfo(
			"Has Credit Office Balance",
			DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.HasCreditOfficeBalance")]
		HasCreditOfficeBalance,

		/// <summary>
		/// The matter has a negative trust balance.
		/// </summary>
		[EnumInfo(
			"Has Debit Trust Balance",
			DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.HasDebitTrustBalance")]
		HasDebitTrustBalance,

		/// <summary>
		/// The matter has a balance.
		/// </summary>
		[EnumInfo(
			"Has Non-Zero Office Balance",
			DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.HasNonZeroOfficeBalance")]
		HasNonZeroOfficeBalance,

		/// <summary>
		/// The matter has a balance.
		/// </summary>
		[EnumInfo(
			"Has Non-Zero Trust Balance",
			DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.HasNonZeroTrustBalance")]
		HasNonZeroTrustBalance,

		/// <summary>
		/// The matter has a balance.
		/// </summary>
		[EnumInfo(
			"Has WIP or Disbursement Balance",
			DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.HasWipOrDisbursementBalance")]
		HasWipOrDisbursementBalance,

		/// <summary>
		/// The matter has a balance.
		/// </summary>
		[EnumInfo(
			"Has Any Balance",
			DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.HasAnyBalance")]
		HasAnyBalance,

		/// <summary>
		/// The matter has transactions for collecting money on account, including WIP write-off and fee transfers.
		/// </summary>
		[EnumInfo(
			"Has Collected",
			DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.HasCollected")]
		HasCollected,

		/// <summary>
		/// The matter has transactions for invoicing WIP and disbursements.
		/// </summary>
		[EnumInfo(
			"Has Invoiced",
			DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.HasInvoiced")]
		HasInvoiced,
		// another version's names that the accounting reports (029) use, with no counterpart here
		ProBono,
		MatterVirtualClosed,
  }
}
