/*
 * Builds outgoing e-mail for clients, contacts and plain addresses, either as an Outlook mail
 * window or, when the cms.use.outlook setting is false, through the SendForm dialog. The client
 * and contact overloads collect addresses and pass them into CreateEmail(string[]). That method
 * and SubmitProblemReport are the two that read the setting. The overloads that take subject,
 * message or attachments go straight to Outlook. Each Outlook path starts an application object,
 * logs on to MAPI, creates a mail item, fills it and shows it non-modally so that the user sends
 * it. MailItemComparer orders mail items newest first.
 */
using System;
using Microsoft.Office.Interop.Outlook;

using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Util;


using System.Collections;
using System.Text;
using CMS.Config;
using CMS.Ui.Doc.Controller;

namespace CMS.Ui.OutlookAPI
{
	public class OutlookEmailCreator
	{
		#region CreateEmail(string to)
		/**********************************************************/
		public OutlookEmailCreator()
		{

		}
		/**********************************************************/
		public static void CreateEmail(IClientInfo client)
		{
			CreateEmail(new IClientInfo[]{client});
		}
		/**********************************************************/
		public static void CreateEmail(IClientInfo[] clients)
		{
			ArrayList al = new ArrayList();
			foreach (IClientInfo client in clients) {
				// Every address of every client is kept in order, so a client with three addresses
				// adds three entries and a client with none adds nothing.
				al.AddRange(client.Emails);
			}
			CreateEmail((string[])al.ToArray(typeof(string)));
		}
		/**********************************************************/
		public static void CreateEmail(IContactInfo contact)
		{
			CreateEmail(new IContactInfo[]{contact});
		}
		/**********************************************************/
		public static void CreateEmail(IContactInfo[] contacts)
		{
			// There is exactly one slot per contact, holding that contact's Email as given, so an
			// empty Email leaves an empty segment in the joined list.
			string[] emails = new string[contacts.Length];
			for (int i = 0; i < contacts.Length; i++) {
				emails[i] = contacts[i].Email;
			}
			CreateEmail(emails);
		}
		/**********************************************************/
		public static void CreateEmail(string recipent)
		{
			CreateEmail(new string[]{recipent});
		}
		/**********************************************************/
		public static void CreateEmail(string[] recipients)
		{
			// An empty list returns before any dialog or Outlook window opens.
			if (recipients.Length <= 0) {
				return;
			}
			
			StringBuilder sb = new StringBuilder();
			// Joins the addresses with semicolons and no spaces, e.g. {"a@x", "b@y"} gives
			// "a@x;b@y".
			sb.Append(recipients[0]);
			
			for (int i = 1; i < recipients.Length; i++) {
				sb.Append(";");
				sb.Append(recipients[i]);
			}


			// bool.Parse accepts only "true" or "false" in any case and throws on a missing or
			// other value, so the setting must be present. When it is false, the joined list fills
			// the To box of SendForm, which is shown modally.
			if (!bool.Parse(CMSConfigurationSettings.AppSettings["cms.use.outlook"])) {
				SendForm sendForm = new SendForm(sb.ToString());
				sendForm.ShowDialog();

				return;
			}

			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			mapi.Logon(null, null, true, true);
			
			MAPIFolder oFolder = mapi.GetDefaultFolder(OlDefaultFolders.olFolderInbox);

			_MailItem mail = (_MailItem)app.CreateItem(OlItemType.olMailItem);

			mail.To = sb.ToString();

			mail.Display(false);
		}
		#endregion CreateEmail(string to)
		
		#region CreateEmail(ClientInfo clientInfo, string subject, string message) 
		/**********************************************************/
		public static void CreateEmail(IClientInfo clientInfo, string subject, string message) 
		{
			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			mapi.Logon(null, null, true, true);
			
			MAPIFolder oFolder = mapi.GetDefaultFolder(OlDefaultFolders.olFolderInbox);

			_MailItem mail = (_MailItem)app.CreateItem(OlItemType.olMailItem);

			// Only the first of the client's addresses is used; if the client has none, To stays
			// empty.
			mail.To = clientInfo.Emails.Count > 0 ? clientInfo.Emails[0] : String.Empty;

			mail.Subject = subject;
			mail.Body = message;

			mail.Display(false);
		}
		#endregion CreateEmail(ClientInfo clientInfo, string subject, string message) 
		
		#region CreateEmail(string from, string to, string subject, string message, List<IDocumentInfo> attachments)
		/**********************************************************/
		public static void CreateEmail(string from, string to, string subject, string message, System.Collections.Generic.List<IDocumentInfo> attachments) 
		{
			
			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			mapi.Logon(null, null, true, true);
			
			MAPIFolder oFolder = mapi.GetDefaultFolder(OlDefaultFolders.olFolderInbox);

			_MailItem mail = (_MailItem)app.CreateItem(OlItemType.olMailItem);

			mail.To = to;
			
			// SentOnBehalfOfName puts the given from name on the message in place of the logged-on
			// user.
			mail.SentOnBehalfOfName = from;

			mail.Subject = subject;
			mail.Body = message;
			
			// Each document is downloaded to a local file first; a document whose file is not
			// found afterwards is left out without notice.
			foreach (IDocumentInfo documentInfo in attachments) {
				string documentFileName = DocumentController.DownloadDocument(documentInfo, null);

				if (FileSystemLayer.FileExists(documentFileName)) {
					object missing = System.Type.Missing;
					// System.Type.Missing fills the optional type and position arguments of
					// Attachments.Add, and the document's Name becomes the attachment's shown
					// name.
					mail.Attachments.Add(documentFileName, missing, missing, documentInfo.Name);
				}
			}
			
			mail.Display(false);
		}
		#endregion CreateEmail(string from, string to, string subject, string message, List<IDocumentInfo> attachments)

		#region CreateEmail(string from, string to, string subject, string message, RecipientField recipientField)
		/**********************************************************/
		public enum RecipientField { To = 0, Cc = 1, Bcc = 2 };
		
		public static void CreateEmail(string from, string to, string subject, string message, RecipientField recipientField) 
		{
			
			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			mapi.Logon(null, null, true, true);
			
			MAPIFolder oFolder = mapi.GetDefaultFolder(OlDefaultFolders.olFolderInbox);

			_MailItem mail = (_MailItem)app.CreateItem(OlItemType.olMailItem);

			// The single to string goes into exactly one of To, Bcc or Cc, chosen by
			// recipientField.
			if (recipientField == RecipientField.To) {
				mail.To = to;
			}
			else if (recipientField == RecipientField.Bcc) {
				mail.BCC = to;
			}
			else if (recipientField == RecipientField.Cc) {
				mail.CC = to;
			}

			mail.SentOnBehalfOfName = from;

			mail.Subject = subject;
			mail.Body = message;
			
			mail.Display(false);
		}
		#endregion CreateEmail(string from, string to, string subject, string message, RecipientField recipientField)

		/**********************************************************/
		public static void SubmitProblemReport(string to, string subject) 
		{
			// The wait cursor covers the Outlook start-up and is set back to default just before
			// the mail window appears.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// This is the same switch as in CreateEmail(string[]): with Outlook turned off,
			// SendForm opens with to and subject filled in.
			if (!bool.Parse(CMSConfigurationSettings.AppSettings["cms.use.outlook"])) {
				SendForm sendForm = new SendForm(to, subject);
				sendForm.ShowDialog();

				return;
			}

			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			mapi.Logon(null, null, true, true);
			
			MAPIFolder oFolder = mapi.GetDefaultFolder(OlDefaultFolders.olFolderInbox);

			_MailItem mail = (_MailItem)app.CreateItem(OlItemType.olMailItem);

			mail.To = to;
			mail.Subject = subject;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			mail.Display(false);
		}
	}

	public class MailItemComparer : System.Collections.IComparer 
	{
		/// <summary>
		/// Compares y's received time with x's, reversing the usual order so that a sort puts the
		/// newest mail first; both arguments must be MailItem objects.
		/// </summary>
		public int Compare(object x, object y)
		{
			MailItem e1 = x as MailItem;
			MailItem e2 = y as MailItem;
			return e2.Received.Ticks.CompareTo(e1.Received.Ticks);
		}
	}
}
