/*
 * Describes a file reader variable: a label, and a default value typed as object so that any value
 * fits.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.Services
{
	[DataContract]
	public class FileReaderVariable
	{
		[DataMember]
		public string LabelText { get; set; }

		[DataMember]
		public object DefaultValue { get; set; }
	}
}
