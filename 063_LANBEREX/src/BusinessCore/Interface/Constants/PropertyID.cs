namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Base class for standard property PK's
	/// </summary>
	public class PropertyID
	{
		/// <summary>
		/// Location Country property
		/// </summary>
		public const long LocationCountry = 2;
		/// <summary>
		/// Location State property
		/// </summary>
		public const long LocationState = 3;

		/// <summary>
		/// These keys sit below 100. Subclasses add their own keys in the thousands.
		/// </summary>
		public const long AddressTypes = 4;

		public const long ContactTypes = 5;

		public const long Salutations = 6;

		public const long DocumentType = 30;

		/// <summary>
		/// ClientPropertyID has a separate key, 3001, for the client's packet location.
		/// </summary>
		public const long SafeCustodyPacketLocation = 31;

		public const long EFTPurposeCode = 32;
	}
}
