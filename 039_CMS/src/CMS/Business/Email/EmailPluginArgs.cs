/*
 * Carries the data for one email send request to an email plugin. It also carries the plugin's
 * reply: a success flag and a message, such as the error text.
 */
using CMS.Business.Doc;
using System.Collections.Generic;

namespace CMS.Business.Email
{
	public class EmailPluginArgs
	{
		//Properties to hold subject, message & attatchments
		public string From { get; set; }

		public string To { get; set; }

		public string Subject { get; set; }

		public string Message { get; set; }

		public bool IsMessageHTML { get; set; }

		public List<IDocumentInfo> Attachments { get; set; }

		public int FileToID { get; set; }

		public string FileToObjectID { get; set; }
	}

	public class EmailSendResponse
	{
		public bool Result { get; set; }

		public string Message { get; set; }
	}
}
