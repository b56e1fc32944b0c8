using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Config;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Util;
using CMS.Ui.Archive.Version;
using CMS.Ui.Doc;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Doc
{
	/// <summary>
	/// This class groups methods for allowing the user to check-in a number of Documents that
	/// are currently check-out to the user on the current machine.
	/// </summary>
	public static class DocumentCheckinHelper
	{
		/// <summary>
		/// Returns a list of Documents checked-out to the current user and on the current machine.
		/// </summary>
		/// <param name="documents"></param>
		/// <returns></returns>
		public static List<IDocumentInfo> GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(List<IDocumentInfo> documents)
		{
			// A document qualifies only when it is owned by the logged-on user, its recorded owner
			// machine is this one, and its work-area copy still exists on disk.
			List<IDocumentInfo> checkedoutOwnerDocs = new List<IDocumentInfo>();

			// Determine which documents were checked out to this client
			foreach (IDocumentInfo doc in documents)
			{
				if (doc.Owner == Authentication.Instance.LoggedOnUser.ID)
				{
					if (FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(doc.OwnerMachine))
					{
						String checkedoutPath = DocPathFormatter.MakeCurrentWorkareaLocation(doc,
							Authentication.Instance.LoggedOnUser.ID);

						if (FileSystemLayer.FileExists(checkedoutPath))
						{
							checkedoutOwnerDocs.Add(doc);
						}
					}
				}
			}

			return checkedoutOwnerDocs;
		}

		/// <summary>
		/// Asks the user to choose the documents to be checked-in, performs the check-in and updates the
		/// list of documents that the user should check-in.
		/// </summary>
		/// <param name="infoDes">The info descriptor associated with the documents, can be Client or Case</param>
		/// <param name="ownerDocuments">The list of documents that are checked-out to the user,
		/// will be updated to reflect any changes made by the check-in.</param>
		/// <param name="infoDescription">The description of the current Client or Case.</param>
		public static void CheckinDocuments(IDDInfoDescriptor infoDes, List<IDocumentInfo> ownerDocuments, string infoDescription)
		{
			// With nothing to check in, no dialog is shown.
			if (ownerDocuments.Count == 0)
				return;

			// Display documents checked out to this machine
			MultiCheckinDocumentForm checkinForm = new MultiCheckinDocumentForm();
			checkinForm.StartPosition = FormStartPosition.CenterScreen;
			checkinForm.Text = string.Format("{0} - Check in Documents: {1}", DomainManager.Instance.Domain, infoDescription);
			checkinForm.Message = "The following documents are currently checked-out by you, please indicate which of these documents you would like to Check in?";
			checkinForm.Documents = ownerDocuments;
			if (checkinForm.ShowDialog() == DialogResult.Cancel)
				return;

			List<IDocumentInfo> checkinDocuments = checkinForm.CheckedDocuments;
			if (checkinDocuments.Count == 0)
				return;

			// When cms.checkin.dialog is enabled, a single version dialog applies to every
			// selected document.
			bool isDialogRequired = CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog", false);
			string version = string.Empty;
			string comment = string.Empty;
			if (isDialogRequired)
			{
				DocumentVersionForm checkInForm =
					new DocumentVersionForm(checkinDocuments[0]);
				checkInForm.DocumentStatus = checkinDocuments[0].Status;
				checkInForm.Version = checkinDocuments[0].VersionTag;
				checkInForm.StartPosition = FormStartPosition.CenterParent;
				//Issue dialog
				DialogResult result = checkInForm.ShowDialog();
				if (result == DialogResult.Cancel)
				{
					return;
				}

				version = checkInForm.Version;
				comment = checkInForm.Comment;

				// Ensures the name in the selected document(s) to be checked-in is the
				// same as entered in the checkin dialog
				checkinDocuments[0].Name = checkInForm.DocumentName;

				int docStatus = checkInForm.DocumentStatus;
				foreach (IDocumentInfo d in checkinDocuments)
				{
					d.Status = docStatus;
				}
			}

			ProgressWindow w = new ProgressWindow();
			w.Text = "Checking In";
			// The array is positional and must match the layout that
			// ExplorerDocumentAction.CheckinDocuments unpacks.
			object[] threadState = { w, checkinDocuments, version, comment, null, string.Empty };
			Thread t = new Thread(ExplorerDocumentAction.Instance.CheckinDocuments);
			// The check-in worker needs an STA apartment.
			t.SetApartmentState(ApartmentState.STA);
			t.Start(threadState);
			// The modal progress window blocks here until the worker ends it.
			w.ShowDialog();
		}

		/// <summary>
		/// This duplicates the thread launch in CheckinDocuments, but also shows a wait cursor that
		/// is reset even if launching throws.
		/// </summary>
		private static void CheckinDocumentsWithProgress(List<IDocumentInfo> checkinDocuments,
			string version, string comment)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ProgressWindow w = new ProgressWindow();
				w.Text = "Checking In";
				object[] threadState = { w, checkinDocuments, version, comment, null, string.Empty };
				Thread t = new Thread(ExplorerDocumentAction.Instance.CheckinDocuments);
				t.SetApartmentState(ApartmentState.STA);
				t.Start(threadState);
				w.ShowDialog();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
