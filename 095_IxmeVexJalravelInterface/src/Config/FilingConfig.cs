/*
 * Serializable filing configuration whose only own member is a string-to-string directory map,
 * which the constructor creates empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Jalravel.Interface.Config
{
	[DataContract]
	public class FilingConfig : LANBEREX.Infrastructure.Interface.Configuration.BaseConfig
	{
		public FilingConfig()
		{
			DirectoryMap = new Dictionary<string, string>();
		}

		[DataMember]
		public IDictionary<string, string> DirectoryMap { get; private set; }
	}
}
