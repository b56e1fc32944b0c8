/*
 * Names three statement search criteria, each carrying EnumInfo text and a fixed integer value.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	using LANBEREX.Infrastructure.Interface;

	public enum StatementSearchCriteriaNames
	{
		[EnumInfo("Outstanding Invoices Aged")]
		OutstandingInvoicesAged = 0,

		[EnumInfo("Client Name")]
		ClientName = 1,

		[EnumInfo("Last Statement Sent")]
		LastStatementSentMoreThan = 2
	}
}
