/*
 * Describes a stored bank feed site: its numeric ID, string site ID, name and refresh status text.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class BankFeedSiteData
	{
		[DataMember]
		public long BankFeedSiteID { get; set; }

		[DataMember]
		public string SiteID { get; set; }

		[DataMember]
		public string SiteName { get; set; }

		[DataMember]
		public string RefreshStatus { get; set; }
	}
}
