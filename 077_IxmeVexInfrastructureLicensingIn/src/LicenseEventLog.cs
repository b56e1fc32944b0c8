using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{


	/// <summary>
	/// Class represents the history log on licensing.
	/// </summary>
	[DataContract]
	public class LicenseEventLog
	{

		/// <summary>
		/// Gets or sets the SiteID associated with the log.
		/// </summary>
		[DataMember]
		public Guid SiteID { get; set; }

		/// <summary>
		/// Gets or sets the site's name.
		/// </summary>
		[DataMember]
		public String SiteName { get; set; }

		/// <summary>
		/// Gets or sets the name of the Service associated with the log.
		/// </summary>
		[DataMember]
		public String ServiceName { get; set; }

		/// <summary>
		/// Gets or sets the log entries.
		/// </summary>
		[DataMember]
		public IList<LicenseEventLogEntry> Entries { get; set; }
	}
}
