using System.Runtime.Serialization;

namespace LANBEREX.BusinessCore.Interface.BusinessEntities 
{
	/// <summary>
	/// Describes a State within a <see cref="LocationCountry"/>
	/// </summary>
	[DataContract]
	public class LocationState
	{
		/// <summary>
		/// Name of the State
		/// </summary>
		[DataMember]
		public string Name { get; set; }
		/// <summary>
		/// Returns the State name as a string
		/// </summary>
		/// <returns>The State name as a string</returns>
		public override string ToString ()
		{
			// This returns null when Name is unset, which some display controls show as blank.
			return Name;
		}
	}
}
