/*
 * Wraps one Outlook message as sender, recipients, subject, body and received time, which are
 * fixed at construction. Callers assign the attachment list and the underlying interop object
 * afterwards. SaveToFile writes these fields as a letter-size Word document in the configured
 * work-area root and returns its path.
 */
using System;
using System.Collections;
using System.Text;

namespace CMS.Ui.OutlookAPI
{
	public class MailItem
	{
		private Microsoft.Office.Interop.Outlook.MailItem outlookMailItem = null;

		public Microsoft.Office.Interop.Outlook.MailItem OutlookMailItem 
		{
			get { return this.outlookMailItem; }
			set { this.outlookMailItem = value; }
		}

		/// <summary>
		/// Holds attachment strings. It must be assigned before SaveToFile, which reads its Count
		/// and passes each entry through Path.GetFileName, so entries may be bare names or full
		/// paths.
		/// </summary>
		private ArrayList attachments = null;

		public ArrayList Attachments 
		{
			get { return this.attachments; }
			set { this.attachments = value; }
		}
		
		private string from = String.Empty;

		public string From 
		{
			get { return this.from; }
		}

		
		private string to = String.Empty;

		public string To 
		{
			get { return this.to; }
		}


		private string subject = String.Empty;

		public string Subject 
		{
			get { return this.subject; }
		}


		private string messageBody = String.Empty;

		public string MessageBody 
		{
			get { return this.messageBody; }
		}


		private DateTime received = DateTime.Now;

		public DateTime Received 
		{
			get { return this.received; }
		}


		public MailItem(string from, string to, string subject, string messageBody, DateTime received)
		{
			this.from = from;
			this.to = to;
			this.subject = subject;
			this.messageBody = messageBody;
			this.received = received;
		}


		/// <summary>
		/// Builds the path as the cms.workarea.root setting, a backslash, then the sanitized name
		/// 'From - Subject.doc', such as 'Ann - Report.doc'. An existing file of that name is made
		/// writable and deleted; if that throws, null is returned and nothing is written.
		/// </summary>
		public string SaveToFile()
		{
			StringBuilder sb;
			string filename;
			sb = new StringBuilder();
			sb.Append(Config.CMSConfigurationSettings.AppSettings["cms.workarea.root"]);
			sb.Append(@"\");
			sb.Append(Business.Doc.DocumentHelper.GetValidDocumentName(this.From + " - " + this.Subject + ".doc"));
			filename = sb.ToString();
			if(System.IO.File.Exists(filename)) 
			{
				try 
				{
					System.IO.File.SetAttributes(filename, System.IO.FileAttributes.Normal);
					System.IO.File.Delete(filename);
				} 
				catch(Exception) 
				{
					return null;
				}
			}

			CMS.Business.RTF.Word.WordDocument wd = new CMS.Business.RTF.Word.WordDocument(CMS.Business.RTF.Word.WordDocumentFormat.Letter_8_5x11);

			wd.Write("From:          ");
			wd.Write(this.From);
			wd.Write("\nTo:            ");
			wd.Write(this.To);
			wd.Write("\nDate Received: ");
			wd.Write(this.Received.ToShortDateString());
			wd.Write(" ");
			wd.Write(this.Received.ToShortTimeString());
			wd.Write("\nSubject:       ");
			wd.Write(this.Subject);
			wd.Write("\n\n");
			// The attachment heading and its closing dashed rule appear only when at least one
			// attachment exists; otherwise the header block runs straight into the body.
			if(this.attachments.Count != 0)
			{
				wd.Write("Attachments\n--------------------\n");
			}
			foreach(string s in this.attachments)
			{
				wd.WriteLine(System.IO.Path.GetFileName(s));
			}
			if(this.attachments.Count != 0)
			{
				wd.Write("\n--------------------\n");
			}
			wd.Write("\n\n");
			wd.Write(this.MessageBody);

			wd.SaveToFile(filename);
			return filename;
		}
	}
}
