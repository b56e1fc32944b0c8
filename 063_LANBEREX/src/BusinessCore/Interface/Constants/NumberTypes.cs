using LANBEREX.Infrastructure.Interface.Constants;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants to define the names of Number Types supported by this component
	/// </summary>
	public class NumberTypes : SequenceNames
	{
		/// <summary>
		/// Constant that defines the natural key for the matter number sequence
		/// </summary>
		public const string MatterNumber = "sequence://SelbeRa/BusinessCore/MatterNumber";
		/// <summary>
		/// Constant that defines the document number sequence natural key
		/// </summary>
		public const string SafeCustodyNumber = "sequence://SelbeRa/BusinessCore/SafeCustodyNumber";
		/// <summary>
		/// Constant that defines the paper packet number sequence natural key
		/// </summary>
		public const string SafeCustodyPacketNumber = "sequence://SelbeRa/BusinessCore/SafeCustodyPacketNumber";
		/// <summary>
		/// Constant that defines the transit money number sequence natural key
		/// </summary>
		public const string TransitMoneyNumber = "sequence://SelbeRa/Accounting/TransitMoneyNumber";
	}
}
