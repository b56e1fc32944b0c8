using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.BusinessCore.Interface.Configuration
{
	/// <summary>
	/// Configuration element to hold maps of location templates
	/// </summary>
	[DataContract]
	public class EmailTemplateConfig
	{
		/// <summary>
		/// DataContractSerializer does not run this constructor. After deserialization, Templates
		/// is whatever the payload sets through the private setter.
		/// </summary>
		public EmailTemplateConfig()
		{
			Templates = new Dictionary<string, string>();
		}

		[DataMember]
		public IDictionary<string, string> Templates { get; private set; }
	}
}
