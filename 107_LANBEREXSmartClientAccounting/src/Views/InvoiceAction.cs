namespace LANBEREX.SmartClient.Accounting.Views
{
	/// <summary>
	/// The numeric values are explicit, so existing values should keep their numbers when members
	/// are added.
	/// </summary>
	public enum InvoiceAction
	{
		SingleIssue = 0,
		BatchIssue = 1,
		CompositeIssue = 2,
		Edit = 3,
		Distribute = 4,
		BlankSingleIssue = 5,
		IssueDisbursementOnlyInvoice = 6,
		/// <summary>
		/// No action chosen: the adjustment's commit saves the invoices (AdjustInvoiceViewPresenter), no counterpart.
		/// </summary>
		Unspecified = 7
	}
}
