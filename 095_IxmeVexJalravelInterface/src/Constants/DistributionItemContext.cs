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
		Supplier
	}
}
