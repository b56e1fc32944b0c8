/*
 * Describes a bank feed site and the login form it needs. LoginSpec lists the form's field specs,
 * and each spec gives a name, field type, display name, required flag and maximum length.
 * BankFeedSiteStatus pairs a site ID with an account ID.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class BankFeedSiteInfo
	{
		[DataMember]
		public string SiteId { get; set; }

		[DataMember]
		public LoginSpec LoginSpec { get; set; }

		[DataMember]
		public string SiteName { get; set; }
	}

	[DataContract]
	public class LoginSpec
	{
		[DataMember]
		public IList<LoginElementSpec> Elements { get; set; }
	}

	[DataContract]
	public class LoginElementSpec
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string FieldType { get; set; }

		[DataMember]
		public string DisplayName { get; set; }

		[DataMember]
		public bool Required { get; set; }

		/// <summary>
		/// MaxLength is a plain int, so it has no unset state separate from zero.
		/// </summary>
		[DataMember]
		public int MaxLength { get; set; }
	}

	[DataContract]
	public class BankFeedSiteStatus
	{
		[DataMember]
		public string SiteId { get; set; }

		[DataMember]
		public string AccountId { get; set; }
	}
}
