using System.Runtime.Serialization;

namespace LANBEREX.BusinessCore.Interface.BusinessEntities 
{
	/// <summary>
	/// Describes an Country
	/// </summary>
	[DataContract]
	public class LocationCountry
	{
		/// <summary>
		/// Name of the Country
		/// </summary>
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// States within this country
		/// </summary>
		[DataMember]
		public LocationState[] States { get; set; }

		/// <summary>
		/// Returns the name of this country.
		/// </summary>
		/// <returns>
		/// The name of the country.
		/// </returns>		
		public override string ToString ()
		{
			// The name shows as the display text, for example in lists. This returns null when
			// Name is unset.
			return Name;
		}
	}
}
