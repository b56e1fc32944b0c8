/*
 * Names the ten criteria an invoice search can use, with date criteria in From/To pairs. Each
 * member carries its text in an EnumInfo attribute and has a fixed integer value.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	using LANBEREX.Infrastructure.Interface;

	public enum InvoiceSearchCriteriaNames
	{
		[EnumInfo("Invoice Number")]
		InvoiceNumber = 0,

		[EnumInfo("Invoice Date From")]
		InvoiceDateFrom = 1,

		[EnumInfo("Invoice Date To")]
		InvoiceDateTo = 2,

		[EnumInfo("Sent Date From")]
		SentDateFrom = 3,

		[EnumInfo("Sent Date To")]
		SentDateTo = 4,

		[EnumInfo("Approved Date From")]
		ApprovedDateFrom = 5,

		[EnumInfo("Approved Date To")]
		ApprovedDateTo = 6,

		[EnumInfo("Matter Number")]
		MatterNumber = 7,

		[EnumInfo("Client ID")]
		ClientID = 8,

		[EnumInfo("Status")]
		Status = 9,
	}
}
