namespace IxmeVex.Jalravel.Interface.Constants
{
	public enum DistributionItemContext
	{
		/// <summary>
		/// EnumInfo gives the display text; the member names themselves are what get stored.
		/// </summary>
		[LANBEREX.Infrastructure.Interface.EnumInfo("Client")]
		Client,
		[LANBEREX.Infrastructure.Interface.EnumInfo("Matter")]
		Matter,
		[LANBEREX.Infrastructure.Interface.EnumInfo("Supplier")]
		Supplier,
		// items distributed as a Word document; 104's module controller registers its invoices, statements and notes so
		[LANBEREX.Infrastructure.Interface.EnumInfo("Word Document")]
		WordDocument
	}
}
