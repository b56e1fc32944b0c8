/*
 * Data contracts for a configured list of external links, each with a name, URL and icon bytes.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;



namespace LANBEREX.BusinessCore.Interface.DataTypes
{
	/// <summary>
	/// Configuration element indicating links to external site
	/// </summary>
	[DataContract]
	public class UrlButtonsConfig
	{
		public UrlButtonsConfig()
		{
			// Starts Links empty for new instances; the data contract serializer does not run
			// constructors.
			Links = new List<LinkInfo>();
		}

		[DataMember]
		public IList<LinkInfo> Links { get; set; }
	}

	[DataContract]
	public class LinkInfo
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public byte[] Icon { get; set; }
	}
}
