/*
 * Opens a new Outlook task window filled in with text naming documents, for the user to complete.
 * Single-document overloads wrap their document in a one-element array and forward it. The
 * case-based version writes one subject and one header for the whole list. The document-only
 * version looks up each document's case and client itself and writes one line per document. Each
 * array version logs on to MAPI, creates a task item and shows it non-modally.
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
	public class OutlookTaskCreator {
		
		public OutlookTaskCreator() {
		}

		#region CreateTask
		public static void CreateTask(CaseInfo caseInfo, IDocumentInfo documentInfo) {
			CreateTask(caseInfo, new IDocumentInfo[]{documentInfo});
		}

		public static void CreateTask(CaseInfo caseInfo, IDocumentInfo[] documents) {
			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			mapi.Logon(null, null, true, true);
			
			// The task item is created before the client lookup, so it exists even on the early
			// return below.
			_TaskItem task = (_TaskItem)app.CreateItem(OlItemType.olTaskItem);

			IClientInfoDescriptor clientInfo = BusinessAdapter.Instance.Client.GetClientDescriptor(caseInfo.ClientId);
			// If the client descriptor is missing, the method returns and the created task is
			// never shown.
			if (clientInfo == null) {
				return;
			}
			
			StringBuilder subject = new StringBuilder();
			subject.Append("Client: ");
			subject.Append(clientInfo.Name);
			subject.Append(" " + DomainManager.Instance.CaseSingular + ": ");
			subject.Append(caseInfo.Name);

			task.Subject = subject.ToString();
			
			
			StringBuilder body = new StringBuilder();
			body.Append("\n\nClient: ");
			body.Append(clientInfo.Name);
			// This is the same header as on appointments, with the case label taken from
			// DomainManager.CaseSingular.
			body.Append("\n" + DomainManager.Instance.CaseSingular + ":");
			body.Append(caseInfo.Name);
			body.Append("\nDocuments\n");
			foreach (IDocumentInfo documentInfo in documents) {
				body.Append(documentInfo.Name);
				body.Append("\n");
			}

			task.Body = body.ToString();
			
			task.Display(false);
		}
		#endregion CreateTask



		#region CreateTask
		public static void CreateTask(IDocumentInfo documentInfo) {
			CreateTask(new IDocumentInfo[]{documentInfo});
		}

		public static void CreateTask(IDocumentInfo[] documents) {
			Application app = new ApplicationClass();

			_NameSpace mapi = app.GetNamespace("mapi");

			mapi.Logon(null, null, true, true);
			
			_TaskItem task = (_TaskItem)app.CreateItem(OlItemType.olTaskItem);

			StringBuilder body = new StringBuilder();
			body.Append("\n\nDocuments\n");
			foreach (IDocumentInfo documentInfo in documents) {
				// The document's InfoID is used as a case ID; when no CaseInfo comes back, the
				// line holds only the document name.
				CaseInfo caseInfo = BusinessAdapter.Instance.Case.GetCaseByCaseID(documentInfo.InfoID) as CaseInfo;
				if (caseInfo != null) {
					IClientInfoDescriptor clientInfo = BusinessAdapter.Instance.Client.GetClientDescriptor(caseInfo.ClientId);
					if (clientInfo != null) {
						body.Append("Client: ");
						body.Append(clientInfo.Name);
						body.Append(", ");
					}
				
					// The label here is the fixed text "Case: " rather than one taken from
					// DomainManager, so a line reads e.g. "Client: A, Case: B, Document: C"; the
					// client part drops out when no descriptor is found.
					body.Append("Case: ");
					body.Append(caseInfo.Name);
					body.Append(", Document: ");
				}
				
				body.Append(documentInfo.Name);
				body.Append("\n");
			}

			task.Body = body.ToString();
			
			task.Display(false);
		}
		#endregion CreateTask
		
	}
}
