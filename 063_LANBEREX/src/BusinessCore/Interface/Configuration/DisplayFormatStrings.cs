using System.Runtime.Serialization;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface.Constants;

namespace LANBEREX.BusinessCore.Interface.Configuration
{
	/// <summary>
	/// Represents the format strings used for display.
	/// </summary>
	[DataContract]
	public class DisplayFormatStrings
	{
		#region Constructors
		/// <summary>
		/// Creates a new instance of the DisplayFormatStrings with
		/// default settings.
		/// </summary>
		public DisplayFormatStrings()
		{
			// This gives an empty dictionary when the object is built in code.
			Initialise();
		}
		#endregion

		#region Class Data
		/// <summary>
		/// Format strings.
		/// </summary>
		[DataMember]
		public IDictionary<string, string> FormatStrings { get; set; }
		#endregion

		#region Private Methods

		/// <summary>
		/// Called when the object is being deserialised, initializes lists and defaults.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing( StreamingContext sc )
		{
			// DataContractSerializer skips the constructor, so the dictionary is created before
			// the members are read.
			Initialise();
		}

		private void Initialise()
		{
			// An empty dictionary means no format strings are configured. Lookups must expect
			// missing keys.
			FormatStrings = new Dictionary<string, string>();
		}
		#endregion
	}
}
