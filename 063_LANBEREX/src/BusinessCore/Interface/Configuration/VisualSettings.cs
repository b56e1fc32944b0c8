using System.Runtime.Serialization;

namespace LANBEREX.BusinessCore.Interface.Configuration
{
	/// <summary>
	/// Contains various settings to brand this application /
	/// </summary>
	[DataContract]
	public class VisualSettings
	{
		/// <summary>
		/// Background colour for the main form.
		/// </summary>
		[DataMember]
		public string BackColour{ get ; set; }

		/// <summary>
		/// Main form caption for the application.
		/// </summary>
		[DataMember]
		public string ApplicationTitle { get; set; }
	}
}
