using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Returns a string natural key for a Association Category EnumInfo object
	/// </summary>
	public class AssociationCategoryInfo : EnumInfo
	{
		/// <summary>
		/// Returns the string natural key for the EnumInfo instance
		/// </summary>
		public virtual string Value
		{
			// This cast only works when the attribute value is a string. Any other type throws
			// InvalidCastException.
			get { return (string)InternalValue; }
		}
	}

	/// <summary>
	/// String natural keys for Association categories
	/// </summary>
	public class AssociationCategory
	{
		/// <summary>
		/// Person associated with another person (client or matter.)
		/// </summary>
		[EnumInfo("Individual")]
		public const string Individual = "II";

		/// <summary>
		/// Organisation associated with another organisation (client or matter.)
		/// </summary>
		[EnumInfo("Organisation")]
		public const string Organisation = "OO";

		/// <summary>
		/// Organisation and Individual associated
		/// </summary>
		[EnumInfo("Individual-Organisation")]
		public const string IndividualOrganisation = "IO";

		/// <summary>
		/// Employee associated with a matter.
		/// </summary>
		[EnumInfo("Matter-Employee")]
		public const string MatterEmployee = "ME";
		/// <summary>
		/// The two-letter constant is the key that gets stored. The EnumInfo text is only its
		/// display name.
		/// </summary>
		[EnumInfo("Matter-Associates")]
		public const string MatterAssociates = "MA";
		/// <summary>
		/// These codes must stay unique within this class, or two categories would share one key.
		/// </summary>
		[EnumInfo("Client-Associates")]
		public const string ClientAssociates = "CA";
	}
}
