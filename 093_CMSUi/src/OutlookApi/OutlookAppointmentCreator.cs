/*
 * Opens a new Outlook appointment window filled in with text about documents, so the user can
 * finish and save it. Each single-document overload wraps its document in a one-element array and
 * forwards it to the array version. Each array version starts an Outlook application object, logs
 * on to the MAPI namespace, creates an appointment item, writes the text and shows the item
 * without blocking.
 */
using System.Text;

using Microsoft.Office.Interop.Outlook;

using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Ui.Util;

namespace CMS.Ui.OutlookAPI
{
	public class OutlookAppointmentCreator {
		
		public OutlookAppointmentCreator() {
		}

		#region CreateAppointment
		public static void CreateAppointment(CaseInfo caseInfo, IDocumentInfo documentInfo) {
			CreateAppointment(caseInfo, new IDocumentInfo[]{documentInfo});
		}

		public static void CreateAppointment(CaseInfo caseInfo, IDocumentInfo[] documents) {
			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			// Logs on with no profile name or password, which lets Outlook show its profile dialog
			// if needed and start a new session.
			mapi.Logon(null, null, true, true);
			
			_AppointmentItem appointment = (_AppointmentItem)app.CreateItem(OlItemType.olAppointmentItem);

			IClientInfoDescriptor clientInfo = BusinessAdapter.Instance.Client.GetClientDescriptor(caseInfo.ClientId);
			// If no client descriptor is found, the call ends here, and the appointment item
			// already created is never filled or shown.
			if (clientInfo == null) {
				return;
			}
			
			StringBuilder subject = new StringBuilder();
			subject.Append("Client: ");
			subject.Append(clientInfo.Name);
			// The case label comes from DomainManager, so with CaseSingular "Case" the subject
			// reads e.g. "Client: A Case: B".
			subject.Append(" " + DomainManager.Instance.CaseSingular + ": ");
			subject.Append(caseInfo.Name);

			appointment.Subject = subject.ToString();
			
			
			StringBuilder body = new StringBuilder();
			body.Append("\n\nClient: ");
			body.Append(clientInfo.Name);
			body.Append("\n" + DomainManager.Instance.CaseSingular + ":");
			body.Append(caseInfo.Name);
			body.Append("\nDocuments\n");
			foreach (IDocumentInfo documentInfo in documents) {
				body.Append(documentInfo.Name);
				body.Append("\n");
			}

			appointment.Body = body.ToString();
			
			// Display(false) opens the window non-modally, so this method returns while the user
			// is still editing.
			appointment.Display(false);
		}
		#endregion CreateAppointment

		#region CreateAppointment
		public static void CreateAppointment(IDocumentInfo documentInfo) {
			CreateAppointment(new IDocumentInfo[]{documentInfo});
		}

		public static void CreateAppointment(IDocumentInfo[] documents) {
			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			mapi.Logon(null, null, true, true);
			
			_AppointmentItem appointment = (_AppointmentItem)app.CreateItem(OlItemType.olAppointmentItem);

			StringBuilder body = new StringBuilder();
			// Without a case, the body holds only the document list, one name per line, and no
			// subject is set.
			body.Append("\n\nDocuments\n");
			foreach (IDocumentInfo documentInfo in documents) {
				body.Append(documentInfo.Name);
				body.Append("\n");
			}

			appointment.Body = body.ToString();
			
			appointment.Display(false);
		}
		#endregion CreateAppointment		
		
	}
}
