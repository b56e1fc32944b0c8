using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts
{
	/// <summary>
	/// An email message.
	/// </summary>
	[DataContract]
	[Serializable]
	public class EMailMessage
	{
		[DataMember]
		public string[] To { get; set; }

		[DataMember]
		public string From { get; set; }

		[DataMember]
		public string[] CC { get; set; }

		[DataMember]
		public string[] BCC { get; set; }

		[DataMember]
		public string Subject { get; set; }

		[DataMember]
		public string Body { get; set; }

		/// <summary>
		/// FileToID is a plain int and serializes as 0 when not set.
		/// </summary>
		[DataMember]
		public int FileToID { get; set; }

		[DataMember]
		public string FileToObjectType { get; set; }

		[DataMember]
		public bool IsBodyHtml { get; set; }

		/// <summary>
		/// To, CC, BCC and Attachments come through as null if the sender leaves them out.
		/// </summary>
		[DataMember]
		public List<EMailMessageAttachment> Attachments { get; set; }

		/// <summary>
		/// Which BD system is sending this email (eg. BD.Legal)
		/// </summary>
		[DataMember]
		public string SourceSystem { get; set; }

		/// <summary>
		/// Which function is sending this mail. ie WorkListHandler.WorkStopped
		/// </summary>
		[DataMember]
		public string Function { get; set; }

		/// <summary>
		/// Which engine sent the mail. (eg. User-WIN2008A)
		/// </summary>
		[DataMember]
		public string Engine { get; set; }
	}

	[DataContract]
	[Serializable]
	public class EMailMessageAttachment
	{
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// DataContractSerializer writes byte arrays as base64, so a 3 MB file takes about 4 MB in
		/// the message.
		/// </summary>
		[DataMember]
		public byte[] Content { get; set; }
	}
}
