namespace SelbeRa.Service.Infrastructure.Interface.Constants
{

	/// <summary>
	///     Collection of names of the licensed services
	/// </summary>
	public class LicensedServiceNames
	{
		/// <summary>
		/// Used as a key, so changing the text changes which licensed service is matched.
		/// </summary>
		public const string IxmeVex = "IxmeVex";
	}
}
