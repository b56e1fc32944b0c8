/*
 * Performs the explorer's document and folder actions: open, print, import linked files, check
 * out, check in, rename, cut and copy paste, delete and undo. Most public actions take one
 * object[] so a caller can run them on a Thread through ParameterizedThreadStart, with an
 * IProgressCallback (usually a ProgressWindow) in slot 0 and the document list in slot 1. Several
 * actions write their result back into slot 1 for the caller to read after the dialog closes. The
 * per-document workers CheckoutDocument, CheckinDocument and DeleteDocument return EXECUTING to
 * skip or continue, or ABORTING once the progress has been aborted and ended, so their loops stop.
 * The cascading variants expand each parent into its child documents, children first, keep an id
 * list so a shared child is handled once, and announce each change through EventSinkResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Archive;
using CMS.Ui.Util;
using CMS.Business.Doc;
using CMS.Business.InternalEmail;
using CMS.Business.Doc.Audit;
using CMS.Ui.Controller;
using CMS.Business.Localisation;
using CMS.Ui.Archive.Util;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Archive;
using CMS.Config;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.Forms;
using CMS.Business.Util;
using CMS.Business.Doc.Folder.Impl;
using CMS.Business.Doc.Folder;
using CMS.Ui.Doc.Folder;
using CMS.Business.DataDriven;
using CMS.Ui.Desktop;
using CMS.Ui.Undertaking;
using System.IO;
using CMS.Ui.Controls.Archive.Util;
using CMS.Business.Doc.Exceptions;
using CMS.Business.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Ui.InternalEmail;
using System.Linq;
using RecentlyUsedManager = CMS.Ui.Forms.Doc.RecentlyUsedManager;
using DocumentVersionForm = CMS.Ui.Archive.Version.DocumentVersionForm;

namespace CMS.Ui.Archive
{
	/// <summary>
	/// Keeps no state of its own beyond the singleton; everything an action needs travels in its
	/// thread-state array or in locals.
	/// </summary>
	public class ExplorerDocumentAction
	{
		/// <summary>
		/// Created when the type is first used; the private constructor below means this is the
		/// only instance, reached through Instance.
		/// </summary>
		static ExplorerDocumentAction instance = new ExplorerDocumentAction();

		public static ExplorerDocumentAction Instance
		{
			get { return instance; }
		}

		private ExplorerDocumentAction()
		{
		}

		#region Public Methods

		/// <summary>
		/// Gets the state of the explorer context
		/// </summary>
		/// <param name="documents">Documents</param>
		/// <returns>The state.</returns>
		public ExplorerContextState GetContextState(List<InfoDocument> documents)
		{
			// Unwraps each InfoDocument to its document and defers to the list overload, so an
			// empty input list also yields Invalid.
			List<IDocumentInfo> documentInfos = new List<IDocumentInfo>();
			foreach (InfoDocument infoDocument in documents)
			{
				documentInfos.Add(infoDocument.Document);
			}
			return GetContextState(documentInfos);
		}

		public ExplorerContextState GetContextState(IDocumentInfo documentInfo)
		{
			// Wraps the single document in a one-item list so single and multiple selections share
			// the same owner rules.
			return GetContextState(new List<IDocumentInfo>() { documentInfo });
		}
		/// <summary>
		/// Gets the state of the explorer context
		/// </summary>
		/// <param name="documents">Documents</param>
		/// <returns>The state.</returns>
		public ExplorerContextState GetContextState(List<IDocumentInfo> documents)
		{
			// An empty selection is Invalid, so callers never treat "nothing selected" as owned or
			// unowned.
			if (documents.Count == 0)
			{
				return ExplorerContextState.Invalid;
			}
			int notOwnerCount = 0;
			int ownerCount = 0;
			foreach (IDocumentInfo documentInfo in documents)
			{
				// Shortcuts count as owned whatever their Owner value and skip the site check, so
				// a selection made only of shortcuts yields Owner.
				if (documentInfo is IDocumentShortcutInfo)
				{
					ownerCount++;
				}
				else if (!OeSite.IsAccessibleSite(documentInfo))
				{
					// One non-shortcut document on a site that is not accessible makes the whole
					// selection Invalid at once, without looking at the rest.
					return ExplorerContextState.Invalid;
				}
				else if ((documentInfo.Owner == Authentication.Instance.LoggedOnUser.ID) && FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(documentInfo.OwnerMachine))
				{
					ownerCount++;
				}
				else if (documentInfo.Owner != DocumentHelper.NO_OWNER_ID) //no owner id
				{
					notOwnerCount++;
				}
			}
			// Example with three documents: two owned and one free give ownerCount 2 and
			// notOwnerCount 0, so the first three tests fail and the ownerCount test returns
			// PartialOwner. Two owned and one held by someone else also gives PartialOwner.
			if (ownerCount == documents.Count)
			{
				return ExplorerContextState.Owner;
			}
			else if (notOwnerCount == documents.Count)
			{
				return ExplorerContextState.NotOwner;
			}
			else if ((ownerCount == 0) && (notOwnerCount == 0))
			{
				return ExplorerContextState.NoOwner;
			}
			else if (ownerCount > 0)
			{
				return ExplorerContextState.PartialOwner;
			}
			else
			{
				// Reached when nothing is owned but the selection mixes documents held by others
				// with free ones, for example one of each.
				return ExplorerContextState.Invalid;
			}
		}

		/// <summary>
		/// Maps explorer keyboard shortcuts to actions: Ctrl+C, Ctrl+X, Ctrl+O, Ctrl+I, F2 and
		/// Escape. Any other key does nothing apart from the permission lookup below.
		/// </summary>
		public void DoDocumentKeyDown(KeyEventArgs e, List<IDocumentInfo> documents, List<InternalEmailInfo> internalMails, DocumentMenuCommandsContext context)
		{
			// Worked out once for every key press, but only the plain Ctrl+O path reads it.
			bool hasUpdatePermission = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);

			if (e.Control && e.KeyCode == Keys.C)
			{
				//ctrl+c	- copy
				DocumentCutAndPasteManager.Instance.Copy(documents);
			}
			else if (e.Control && e.KeyCode == Keys.X)
			{
				//ctrl+x - cut
				DocumentCutAndPasteManager.Instance.Cut(documents);
			}
			else if (e.Control && e.KeyCode == Keys.O)
			{
				// Ctrl+ O - Check Out with cascading checkout yes/no option
				try
				{
					// The helper's answer has three states: null means the user cancelled, true
					// means cascade to child documents, false means check out only the selection.
					bool? performCascadingCheckOut = CascadingActionsRequestHelper.PerformCascadingCheckout(documents, context);
					if (performCascadingCheckOut == null)
					{
						// A cancelled prompt ends the key handling with no thread and no window.
						return;
					}
					// A plain checkout needs every selected document to be free (NoOwner) and the
					// user to hold UPDATE. A cascading checkout skips this test because
					// CheckoutDocument checks each document itself.
					if (performCascadingCheckOut == false && (Instance.GetContextState(documents) != ExplorerContextState.NoOwner || !hasUpdatePermission))
					{
						//if there are no CheckOut permission !!!, return.
						return;
					}
					ProgressWindow window = new ProgressWindow();
					// The case shown in the window comes from the first selected document's
					// InfoID, even when the selection spans several.
					window.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(documents[0].InfoID);
					window.Text = "Checking Out";
					// The two-slot layout matches CheckoutDocuments, which rejects any other
					// length, and AsynchCascadingCheckoutDocuments, which reads the same two
					// slots.
					object[] threadState = new object[] { window, documents };

					if (performCascadingCheckOut == true)
					{
						Thread asynchCheckoutDocuments = new Thread(new ParameterizedThreadStart(this.AsynchCascadingCheckoutDocuments));
						// The worker shows WinForms dialogs and message boxes, so it is started in
						// a single-threaded apartment.
						asynchCheckoutDocuments.SetApartmentState(ApartmentState.STA);
						asynchCheckoutDocuments.Start(threadState);
					}
					else
					{
						Thread asynchCheckoutDocuments = new Thread(new ParameterizedThreadStart(Instance.CheckoutDocuments));
						asynchCheckoutDocuments.SetApartmentState(ApartmentState.STA);
						asynchCheckoutDocuments.Start(threadState);
					}

					// Shown only after the worker has started. ShowDialog blocks the UI thread
					// until the worker calls End on the window.
					window.ShowDialog();
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
			else if (e.Control && e.KeyCode == Keys.I)
			{
				// Ctrl + I - CheckIn with cascade check in option
				try
				{
					// Same three-state answer as for checkout: null cancels, true cascades to
					// children, false checks in only the selection.
					bool? performCascadingCheckOut = CascadingActionsRequestHelper.PerformCascadingCheckin(documents, context);
					if (performCascadingCheckOut == null)
					{
						return;
					}
					// A plain check-in needs the whole selection to be Owner, that is, held by
					// this user on this machine or made of shortcuts.
					if (performCascadingCheckOut == false && Instance.GetContextState(documents) != ExplorerContextState.Owner)
					{
						//No checkin permission.
						return;
					}
					ProgressWindow window = new ProgressWindow();
					// The case descriptor is set only when every selected document shares one
					// InfoID; for mixed selections the window shows no case.
					if (!(Instance.UniqueInfoId(documents) == InfoBase.INVALID_ID))
					{
						window.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(Instance.UniqueInfoId(documents));
					}

					// When this setting is off, no version dialog is shown and the check-in runs
					// with an empty version, comment and name and a status of -1.
					bool checkinDialogConfig = CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog", false);
					string version = string.Empty;
					string comment = string.Empty;
					string newDocumentName = string.Empty;
					int newDocumentStatus = -1;

					if (checkinDialogConfig)
					{
						// The dialog is seeded from the first selected document only, and its
						// answers then apply to the whole selection.
						DocumentVersionForm documentVersionForm = new DocumentVersionForm(documents[0]);
						documentVersionForm.DocumentStatus = documents[0].Status;
						documentVersionForm.Version = documents[0].VersionTag;

						documentVersionForm.StartPosition = FormStartPosition.CenterScreen;

						DialogResult dialogResult = documentVersionForm.ShowDialog();
						if (dialogResult == DialogResult.Cancel)
						{
							//User cancels checkin operation. return;
							return;
						}
						version = documentVersionForm.Version;
						comment = documentVersionForm.Comment;
						newDocumentName = documentVersionForm.DocumentName;
						newDocumentStatus = documentVersionForm.DocumentStatus;
						// The chosen status is written onto every selected document before the
						// worker starts, so each check-in carries it.
						foreach (var documentInfo in documents)
						{
							documentInfo.Status = newDocumentStatus;
						}
					}
					window.Text = "Checking In";

					List<InternalEmailInfo> sendInternalMails = new List<InternalEmailInfo>();
					// Mails to forward are worked out only when auto-reply on check-in is on.
					// CheckinDocuments pairs them with documents by list position.
					if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.AUTO_REPLY_INTERNAL_MAIL_CHECKIN_KEY, false))
					{
						sendInternalMails = InternalEmailHelper.GetInternalMailsToForward(internalMails);
					}

					if (performCascadingCheckOut == true)
					{
						// The cascading layout has four slots and carries no mails or new name, so
						// cascaded check-ins never rename or forward mail.
						object[] threadState = new object[] { window, documents, version, comment };
						Thread asynchCheckinDocuments = new Thread(new ParameterizedThreadStart(this.AsynchCascadingCheckinDocuments));
						asynchCheckinDocuments.SetApartmentState(ApartmentState.STA);
						asynchCheckinDocuments.Start(threadState);
					}
					else
					{
						// Six slots in this exact order; CheckinDocuments rejects any other
						// length.
						object[] threadState = new object[] { window, documents, version, comment, sendInternalMails, newDocumentName };
						Thread asynchCheckinDocuments = new Thread(new ParameterizedThreadStart(Instance.CheckinDocuments));
						asynchCheckinDocuments.SetApartmentState(ApartmentState.STA);
						asynchCheckinDocuments.Start(threadState);
						window.ShowDialog();
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
			else if (e.KeyCode == Keys.F2)
			{
				//f2 - rename
				try
				{
					// Rename is allowed only when the whole selection is Owner.
					if (Instance.GetContextState(documents) != ExplorerContextState.Owner)
					{
						//No rename permission.
						return;
					}
					DesktopMdiParent.Instance.ClearOptions();
					ProgressWindow window = new ProgressWindow();
					if (!(Instance.UniqueInfoId(documents) == InfoBase.INVALID_ID))
					{
						window.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(Instance.UniqueInfoId(documents));
					}
					window.Text = "Renaming";
					object[] threadState = new object[] { window, documents };
					// Runs on the UI thread without showing the window; the window only supplies a
					// progress object for error dialogs.
					Instance.RenameDocuments(threadState);
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
			else if (e.KeyCode == Keys.Escape)
			{
				//esc - cancel cut/copy
				DocumentCutAndPasteManager.Instance.Clear();
			}
		}

		/// <summary>
		/// Unpacks the four-slot cascading check-in state; the mail list and new name are not part
		/// of this layout.
		/// </summary>
		private void AsynchCascadingCheckinDocuments(object threadState)
		{
			var parameters = (object[])threadState;
			var progress = parameters[0] as IProgressCallback;
			var documents = parameters[1] as List<IDocumentInfo>;
			var version = parameters[2] as string;
			var comment = parameters[3] as string;
			Instance.CascadingCheckinDocumentsAction(progress, documents, version, comment);
		}
		/// <summary>
		/// Unpacks the two-slot checkout state; the list of documents checked out is discarded
		/// here.
		/// </summary>
		private void AsynchCascadingCheckoutDocuments(object threadState)
		{
			var objects = threadState as object[];
			var progress = objects[0] as IProgressCallback;
			var documents = objects[1] as List<IDocumentInfo>;
			Instance.CascadingCheckoutDocuments(progress, documents);
		}

		/// <summary>
		/// Opens each document. When opening is set to auto-check out, or the user agrees at a
		/// prompt, free documents are checked out first. The state holds progress and documents,
		/// plus an optional bool in slot 2 for view-only opening.
		/// </summary>
		public void OpenDocuments(object threadState)
		{
			// Setting the cursor can throw when running on a worker thread, so the failure is
			// swallowed.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
			}
			catch (Exception)
			{
				//Just ignore. Sometimes exceptions are thrown when we are in another thread
				//Looks like the parent windows are locked to the current thread.
			}

			var objects = threadState as object[];
			if (objects == null)
			{
				return;
			}
			var progress = objects[0] as IProgressCallback;
			var documents = objects[1] as List<IDocumentInfo>;
			// View-only is false unless the array has exactly three slots and the third holds a
			// bool.
			bool? viewOnly = (objects.Length == 3 && objects[2] is bool) ?
				(bool)objects[2] : false;

			// Even when there is nothing to do, Begin and End are called so that a window waiting
			// in ShowDialog closes.
			if (progress == null || documents == null || documents.Count == 0)
			{
				if (progress != null)
				{
					progress.Begin();
					progress.End();
				}
				return;
			}

			bool doAutoCheckoutOnOpen = CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_AUTO_CHECKOUT_ON_OPEN, false);
			bool userWantsToCheckout = false;
			List<IDocumentInfo> checkoutableDocuments = new List<IDocumentInfo>();
			string[] separator = { "," };
			StringBuilder info = new StringBuilder();

			//check document permission 
			foreach (IDocumentInfo documentInfo in documents)
			{
				if (ExplorerDocumentMenuCommand.IsSupported(SecurityContextManager.SecurityAction.UPDATE, Authentication.Instance.LoggedOnUser, null,
					new List<InfoDocument>() { new InfoDocument(new DocumentLibraryInfoDescriptor("Document Library", documentInfo.InfoID, string.Empty, false), documentInfo) })
					&& documentInfo.Owner == DocumentHelper.NO_OWNER_ID && documentInfo.MasterSite == 0)
				{
					if (!FileSystemLayer.IsFileOpen(DocPathFormatter.MakeWorkareaLocation(documentInfo)))
					{
						checkoutableDocuments.Add(documentInfo);
						if (info.Length != 0)
						{
							info.Append(", ");
						}
						info.Append(documentInfo.Name);
					}
				}
			}

			// The prompt is used only when opening is not set to auto-check out. With
			// auto-checkout on, the extension list below decides instead.
			if (!doAutoCheckoutOnOpen && CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_PROMPT_FOR_CHECKOUT_ON_OPEN, false))
			{
				if (checkoutableDocuments.Count != 0)
				{
					string msgString = string.Empty;
					// The names are listed only when some of the documents cannot be checked out.
					// For example, one checkoutable out of three gives the singular "document"
					// followed by that one name.
					if (checkoutableDocuments.Count == documents.Count)
					{
						msgString = string.Format("Would you like to checkout the document{0} before opening?", (checkoutableDocuments.Count == 1) ? string.Empty : "s");
					}
					else
					{
						msgString = string.Format("Would you like to checkout the following document{0} before opening?\n{1}", (checkoutableDocuments.Count == 1) ? string.Empty : "s", info.ToString());
					}
					DialogResult diagRes = MessageBoxInvoker.Show(DesktopMdiParent.Instance.MdiParent,
					msgString, DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (diagRes == DialogResult.Cancel)
					{
						progress.Begin();
						progress.End();
						return;
					}
					// Yes sets both flags so every checkoutable document is checked out; No leaves
					// both false so the documents open without checkout.
					doAutoCheckoutOnOpen = userWantsToCheckout = diagRes == DialogResult.Yes;
				}
			}
			try
			{
				// The bar runs over every document, whether or not it is checked out.
				progress.Begin(0, documents.Count);
				IDocumentInfo documentInfo = null;
				for (int i = 0; i < documents.Count; i++)
				{
					documentInfo = documents[i];
					progress.SetText("Opening " + documentInfo.Name);
					progress.StepTo(i);

					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
					// A document on a site that is not accessible is skipped with a message, and
					// the loop goes on to the next one.
					if (!(documentInfo is IDocumentShortcutInfo)
					&& !OeSite.IsAccessibleSite(documentInfo))
					{
						ArchiveHelper.ShowCannotOpenDocNotAtMasterMsg(documentInfo.Name, progress);
						continue;
					}

					if (doAutoCheckoutOnOpen && documentInfo.Owner == DocumentHelper.NO_OWNER_ID)
					{
						if (progress.IsAborting)
						{
							progress.End();
							return;
						}

						// A shortcut is swapped for its target, so the checkout, the workarea
						// check and the open that follow all act on the target document.
						if (documentInfo is IDocumentShortcutInfo)
						{
							documentInfo = BusinessAdapter.Instance.Document.GetDocument(((documentInfo) as IDocumentShortcutInfo).TargetDocumentId, null);
						}

						string extension = FileSystemLayer.GetExtension(documentInfo.Name);
						// The setting is a comma list with empty entries dropped and every entry
						// upper-cased, so "docx" in the setting matches a file named "A.DOCX".
						List<string> doAutoCheckoutOnOpenExtensions = CMSConfigurationSettings.GetConfigString(
															  UiConstants.EXPLORER_AUTO_CHECKOUT_ON_OPEN_EXTENSIONS,
															  UiConstants.EXPLORER_AUTO_CHECKOUT_ON_OPEN_EXTENSIONS_DEFAULT)
															  .Split(separator, StringSplitOptions.RemoveEmptyEntries).ToList();
						doAutoCheckoutOnOpenExtensions = doAutoCheckoutOnOpenExtensions.ConvertAll(x => x.ToUpper());
						// && binds tighter than ||. A Yes at the prompt is enough by itself;
						// otherwise the extension must be listed and the document must be in the
						// checkoutable list.
						if (userWantsToCheckout || (doAutoCheckoutOnOpenExtensions.Contains(extension.ToUpper())) && checkoutableDocuments.Contains(documentInfo))
						{
							try
							{
								// Checkout replaces documentInfo through ref, so the owner test
								// below sees the new owner.
								DocumentController.Checkout(ref documentInfo, Authentication.Instance.LoggedOnUser.ID, progress);
								EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, documentInfo));
							}
							catch (NotAuthorizedException)
							{
								// An authorisation failure shows a localised warning and then the
								// document still opens without checkout.
								MessageBoxInvoker.Show(progress as ProgressWindow,
									Local.Instance.GetText(200220, documentInfo.Name),
									DomainManager.Instance.Domain + " - Open Document",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
					// When the user holds the document, its local workarea copy must exist before
					// opening; the user may agree to download it again.
					if (documentInfo.Owner == Authentication.Instance.LoggedOnUser.ID)
					{
						string download = DocPathFormatter.MakeCurrentWorkareaLocation(documentInfo, Authentication.Instance.LoggedOnUser.ID);
						if (!FileSystemLayer.FileExists(download))
						{
							DialogResult result = MessageBoxInvoker.Show(progress as Control,
								string.Format("The document '{0}' is not in the location '{1}'.\n\nThis may be due to the file being deleted outside of {2}.\n\nSelecting OK will force the current copy to be downloaded again from the server, but without any changes you may have made since checking out. Are you sure you wish to continue?",
								documentInfo.Name, download, DomainManager.Instance.Domain),
								string.Format("{0} - Open Document", DomainManager.Instance.Domain),
								MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
							// Cancel stops the whole batch, not just this document.
							if (result == DialogResult.Cancel)
							{
								progress.End();
								return;
							}
							DocumentController.DownloadDocumentForCheckout(documentInfo, null);
						}
					}

					// Opens the possibly checked-out document in the view mode taken from slot 2.
					DocumentOpenHelper.OpenDocument(documentInfo, progress, viewOnly.Value);
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
				}
			}
			catch (RetrieveException rex)
			{
				// A retrieve failure ends the batch after showing its message; the finally block
				// below also runs.
				DialogResult result = MessageBoxInvoker.Show(progress as Control, rex.Message,
						string.Format("{0} - Open Document", DomainManager.Instance.Domain),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				progress.End();
				return;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to open documents", ex);
			}
			finally
			{
				// Runs on every exit from the try block, including the early returns, so the
				// window waiting in ShowDialog is closed.
				progress.End();
			}
			try
			{
				Cursor.Current = Cursors.Default;
			}
			catch (Exception)
			{
				//Just ignore. Sometimes exceptions are thrown when we are in another thread
				//Looks like the parent windows are locked to the current thread.
			}
		}

		/// <summary>
		/// Prints each document in the state's list one at a time, with a progress window and an
		/// optional pause between print jobs.
		/// </summary>
		public void PrintDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;

			var objects = threadState as object[];
			if (objects == null)
			{
				return;
			}
			var progress = objects[0] as IProgressCallback;
			var documents = objects[1] as List<IDocumentInfo>;

			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}
			try
			{
				progress.Begin(0, documents.Count);

				// The pause in milliseconds between jobs; with the default 0, Sleep just yields
				// the thread.
				int documentPrintPause = CMSConfigurationSettings.GetConfigInt("cms.document.print.pause.milliseconds", 0);

				for (int i = 0; i < documents.Count; i++)
				{
					IDocumentInfo documentInfo = documents[i];
					if (documentInfo == null)
					{
						continue;
					}

					progress.SetText("Printing " + documentInfo.Name);
					progress.StepTo(i);

					if (progress.IsAborting)
					{
						progress.End();
						return;
					}

					CMSLogger.Logger.DebugFormat("Sending document {0} - {1} to the printer", documentInfo.ID, documentInfo.Name);

					// Downloads the current copy first and sends the local file to the printer.
					ArchiveHelper.PrintDocument(DocumentController.DownloadDocument(documentInfo, progress));

					// Adds a PRINTED entry to the document history once the print has been sent.
					BusinessAdapter.Instance.Document.Log(documentInfo, DocumentHistoryInfo.Operations.PRINTED, null, null);

					//Sleep between printing each document to ensure the spool queues are not hit really fast
					//We need to ensure each document has a chance to start before the next one is spooled.
					System.Threading.Thread.Sleep(documentPrintPause);

					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
				}
			}
			catch (UserCancelledException)
			{
				//user cancels the curren process. Do nothing.
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to print", ex);
			}
			finally
			{
				// The finally block ends the progress and restores the cursor on every exit,
				// including a user cancel and any logged failure.
				progress.End();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Same print loop with no progress or abort checks. Slot 0 holds the document list, and
		/// downloads get a null progress.
		/// </summary>
		public void PrintDocumentsInBackground(object threadState)
		{
			var objects = threadState as object[];
			if (objects == null)
			{
				return;
			}
			var documents = objects[0] as List<IDocumentInfo>;

			if (documents == null || documents.Count == 0)
			{
				return;
			}
			try
			{
				int documentPrintPause = CMSConfigurationSettings.GetConfigInt("cms.document.print.pause.milliseconds", 0);

				for (int i = 0; i < documents.Count; i++)
				{
					IDocumentInfo documentInfo = documents[i];
					if (documentInfo == null)
					{
						continue;
					}

					CMSLogger.Logger.DebugFormat("Sending document {0} - {1} to the printer", documentInfo.ID, documentInfo.Name);

					ArchiveHelper.PrintDocument(DocumentController.DownloadDocument(documentInfo, null));

					BusinessAdapter.Instance.Document.Log(documentInfo, DocumentHistoryInfo.Operations.PRINTED, null, null);

					//Sleep between printing each document to ensure the spool queues are not hit really fast
					//We need to ensure each document has a chance to start before the next one is spooled.
					System.Threading.Thread.Sleep(documentPrintPause);
				}
			}
			catch (UserCancelledException)
			{
				//user cancels the curren process. Do nothing.
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to print", ex);
			}
		}

		/// <summary>
		/// Imports external files as documents linked to an existing document. It needs exactly
		/// four slots: progress, file paths, the destination document and the destination folder.
		/// </summary>
		public void ImportLinkedDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;

			var objects = threadState as object[];
			if (objects == null || objects.Length != 4)
			{
				CMSLogger.Logger.Warn("Invalid arguements passed to ImportDocuments");
				// On a malformed array, any progress in slot 0 is still ended so its dialog can
				// close.
				if (objects != null && objects.Length != 0)
				{
					if (objects[0] is IProgressCallback)
					{
						((IProgressCallback)objects[0]).End();
					}
				}
				return;
			}

			var progress = objects[0] as IProgressCallback;
			var files = objects[1] as string[];
			var destinationFile = objects[2] as IDocumentInfo;
			var destinationFolder = objects[3] as IFolderInfo;

			// The destination folder must be present but is not passed on; each import is tied
			// only to destinationFile.
			if (progress == null || files == null || destinationFile == null || files.Length == 0 || destinationFolder == null)
			{
				progress.End();
				return;
			}

			try
			{
				progress.Begin(0, files.Length);

				string file = null;
				for (int i = 0; i < files.Length; i++)
				{
					file = files[i];
					progress.SetText("Importing " + file);
					progress.StepTo(i);

					if (progress.IsAborting)
					{
						progress.End();
						return;
					}

					try
					{
						// The new document takes the file-name part of the path, for example
						// "report.pdf" from "C:\in\report.pdf".
						IDocumentInfo documentInfo = DocumentController.ImportLinked(destinationFile, Path.GetFileName(file), file, progress);
						// A null result or an abort during this file skips the notification and
						// the properties dialog.
						if (documentInfo == null || progress.IsAborting)
						{
							continue;
						}
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
							NotificationType.CREATE, documentInfo));
						// When this setting is on, the properties dialog opens for each newly
						// imported document.
						bool showprogress = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
						if (showprogress)
						{
							CMS.Ui.Doc.DocumentPropertiesDialog.ShowDialog(documentInfo, progress as Control);
						}
					}
					catch (UserCancelledException)
					{
						//Should break out of the whole process when the user has been cancels
						return;
					}
					catch (RetrieveException ex)
					{
						CMSLogger.Logger.Error(ex);
						MessageBoxInvoker.Show(progress as ProgressWindow,
							"Failed to import document. " + ex.Message,
							DomainManager.Instance.Domain + " - Import Document - Error",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error(ex);
						string messageToDisplay = "Failed to import document. Please make sure document you are trying to import is not already open.";
						// The generic text is shown only when the exception carries exactly the
						// default message; any other message is shown as it is.
						if (ex.Message != "Failed to import document")
						{
							messageToDisplay = ex.Message;
						}

						MessageBoxInvoker.Show(progress as ProgressWindow, messageToDisplay,
							DomainManager.Instance.Domain + " - Import Document - Error",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				//remember the current location
				ImportExistingLocation.Location = Path.GetDirectoryName(files[0]);
			}
			catch (Exception ex)
			{
				// Failures outside the per-file handling, for example in the progress calls, are
				// only logged.
				CMSLogger.Logger.Error("Failed to import linked", ex);
			}
			finally
			{
				progress.End();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Result of the per-document workers: EXECUTING means the caller should go on to the next
		/// document, whether this one was done or skipped; ABORTING means the progress was aborted
		/// and has already been ended.
		/// </summary>
		enum ActionStatus
		{
			EXECUTING,
			ABORTING
		}

		/// <summary>
		/// Checks in one document from its non-versioned workarea file, optionally renaming it,
		/// forwarding an internal mail and showing its properties. Any failed check shows a message
		/// and returns EXECUTING so the batch continues.
		/// </summary>
		private ActionStatus CheckinDocument(IProgressCallback progress, IDocumentInfo documentInfo, string version, string newDocumentName, string comment, int stepIndex, InternalEmailInfo internalEmailInfo, int noOfDocumentsBeingCheckedIn)
		{
			#region conditions

			if (documentInfo is IDocumentShortcutInfo)
			{
				// The shortcut message appears only for a one-document batch; in a larger batch,
				// shortcuts are passed over silently.
				if (noOfDocumentsBeingCheckedIn == 1)
				{
					MessageBoxInvoker.Show(progress as ProgressWindow,
						"Check In is not currently supported on shortcut documents",
						DomainManager.Instance.Domain + " - Check In Document",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return ActionStatus.EXECUTING; //Just return if the user is dealing with a shortcut
			}

			// The document must be held by the logged-on user.
			if (documentInfo.Owner != Authentication.Instance.LoggedOnUser.ID)
			{
				// check owner is authorised to checkin
				MessageBoxInvoker.Show(progress as ProgressWindow,
					string.Format("'{0}' cannot be checked in as you do not have it checked out.", documentInfo.Name),
					DomainManager.Instance.Domain + " - Check in Document",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ActionStatus.EXECUTING;
			}

			// The document must also have been checked out on this machine.
			if (! FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(documentInfo.OwnerMachine))
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
								string.Format("'{0}' cannot be checked in as you have it checked out on machine {1}.", documentInfo.Name, documentInfo.OwnerMachine),
								  DomainManager.Instance.Domain + " - Check in Document",
								  MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ActionStatus.EXECUTING;
			}

			// The modified time is stamped in UTC before the file checks, so a document skipped
			// below still carries the new time in memory.
			documentInfo.Modified = DateTimeUtil.CurrentUtcTime;

			// The upload source is built from FSID, InfoID, ID and Name, so a file renamed outside
			// the application is not found.
			string uploadpath = DocPathFormatter.MakeNonVersionedWorkareaLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Name);
			if (!FileSystemLayer.FileExists(uploadpath))
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
					"The document '" + Path.GetFileName(uploadpath) + "' cannot be found.",
					DomainManager.Instance.Domain + " - Check in Document",
					MessageBoxButtons.OK, MessageBoxIcon.Information);

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug(string.Format("Cannot upload document {0} as the file location {1} does not exist", documentInfo.ID, uploadpath));
				}
				return ActionStatus.EXECUTING;
			}

			// An open file cannot be uploaded, so the document is skipped until it is closed.
			if (FileSystemLayer.IsFileOpen(uploadpath))
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
					"The document '" + Path.GetFileName(uploadpath) + "' is currently open, please close the document before attempting to Save.",
					DomainManager.Instance.Domain + " - Check in Document",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ActionStatus.EXECUTING;
			}

			#endregion

			// The version tag comes from the dialog, and the size is read from the local file so
			// that the server gets the size actually uploaded.
			documentInfo.VersionTag = version;
			documentInfo.Size = FileSystemLayer.GetFileSize(uploadpath);

			// A rename happens only on the first document of a batch, with a non-empty name that
			// differs. The comparison is case-sensitive, so "a.doc" to "A.doc" does rename.
			if (string.IsNullOrEmpty(newDocumentName) ||
				string.Compare(newDocumentName, documentInfo.Name, false) == 0 ||
				stepIndex > 0)
			{
				//Version of multiple checkins just click yes/no first up, no other prompts
				DocumentController.Checkin(ref documentInfo, comment, Authentication.Instance.LoggedOnUser.ID, progress);
			}
			else
			{
				// Checks in and renames in one call, passing the version and status already set on
				// the document.
				DocumentController.CheckinAndRename(ref documentInfo, newDocumentName, comment, Authentication.Instance.LoggedOnUser.ID, progress, documentInfo.VersionTag, documentInfo.Status);
			}
			
			// UPDATE tells open views the document is no longer checked out.
			EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
				NotificationType.UPDATE, documentInfo));

			// A mail is forwarded only when auto-reply is on and one was paired with this
			// document. If the optional dialog is not confirmed with OK, the original memo is
			// forwarded.
			if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.AUTO_REPLY_INTERNAL_MAIL_CHECKIN_KEY, false))
			{
				if (internalEmailInfo != null)
				{
					if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.AUTO_REPLY_INTERNAL_MAIL_DIALOG, false))
					{
						// The dialog's cancel button and recipient box are disabled, so only the
						// memo text can change.
						InternalEmailCreatorDialog internalEmailDialog = new InternalEmailCreatorDialog(null, null);
						internalEmailDialog.CancelDialogButton.Enabled = false;
						internalEmailDialog.UserComboBox.Enabled = false;
						IUserInfo toUser = BusinessAdapter.Instance.User.GetUserByID(internalEmailInfo.ToId);
						ArrayList toUsers = new ArrayList();
						toUsers.Add(toUser);
						internalEmailDialog.To = toUsers;
						internalEmailDialog.StartPosition = FormStartPosition.CenterScreen;
						internalEmailDialog.Memo = internalEmailInfo.Memo;
						if (internalEmailDialog.ShowDialog(progress as ProgressWindow) == DialogResult.OK)
						{
							internalEmailInfo.Memo = internalEmailDialog.Memo;
						}
					}
					InternalEmailHelper.ForwardInternalMail(internalEmailInfo);
				}
			}

			// The properties dialog after check-in is turned on by configuration.
			bool showprogress = CMSConfigurationSettings.GetConfigBoolean("cms.document.checkin.properties.show", false);
			if (showprogress)
			{
				DocumentPropertiesDialog.ShowDialog(documentInfo, progress as Control);
			}
			if (progress.IsAborting)
			{
				progress.End();
				return ActionStatus.ABORTING;
			}
			else
			{
				return ActionStatus.EXECUTING;
			}
		}

		/// <summary>
		/// Checks out one document into the local workarea, adding it to checkedOutDocList on
		/// success. It refuses shortcuts, documents held by others, documents not yet at the master
		/// site and documents whose workarea file is open.
		/// </summary>
		private ActionStatus CheckoutDocument(IProgressCallback progress, IDocumentInfo documentToCheckout, ref List<IDocumentInfo> checkedOutDocList, int noOfDocumentsBeingCheckedOut)
		{
			#region conditions
			// Every abort check in this method ends the progress itself, so callers return without
			// calling End again.
			if (progress.IsAborting)
			{
				progress.End();
				return ActionStatus.ABORTING;
			}

			if (documentToCheckout is IDocumentShortcutInfo)
			{
				// As with check-in, the shortcut message is shown only for a one-document batch.
				if (noOfDocumentsBeingCheckedOut == 1)
				{
					MessageBoxInvoker.Show(progress as ProgressWindow,
						"Check Out is not currently supported on shortcut documents",
						DomainManager.Instance.Domain + " - Check Out Document",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return ActionStatus.EXECUTING;//Just return if the user is dealing with a shortcut
			}

			// A document this user already holds returns EXECUTING without being added to the
			// list, so the returned list holds only fresh checkouts.
			if (documentToCheckout.Owner == Authentication.Instance.LoggedOnUser.ID)
			{
				// checkout by me already
				return ActionStatus.EXECUTING;
			}

			if (documentToCheckout.Owner != DocumentHelper.NO_OWNER_ID)  //no owner id
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
					string.Format("Unable to checkout document '{0}' as it is currently checked out by another user.", documentToCheckout.Name),
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return ActionStatus.EXECUTING;
			}

			// A non-zero MasterSite means the document has not reached the master archive, so the
			// user is asked to try again later.
			if (documentToCheckout.MasterSite != 0)
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
					string.Format("Unable to checkout document '{0}' as it has not yet been transferred to the master document archive. Please try again shortly.", documentToCheckout.Name),
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return ActionStatus.EXECUTING;
			}

			string downloadpath = DocPathFormatter.MakeWorkareaLocation(documentToCheckout);
			if (FileSystemLayer.IsFileOpen(downloadpath))
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
					"The Document '" + Path.GetFileName(downloadpath) + "' is currently open, please close the document before attempting to Check Out?",
					DomainManager.Instance.Domain + " - Check Out Document",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ActionStatus.EXECUTING;
			}

			#endregion

			if (progress.IsAborting)
			{
				progress.End();
				return ActionStatus.ABORTING;
			}

			string downloadLocation = null;
			try
			{
				// Returns the local path the document was downloaded to, which the workaround step
				// below can overwrite.
				downloadLocation = DocumentController.Checkout(ref documentToCheckout, Authentication.Instance.LoggedOnUser.ID, progress);
			}
			catch (Exception ex)
			{
				// Tell the UI that of status coming back from download failure - may have had major status correction
				IDocumentInfo resetDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentToCheckout.ID, null);
				if (resetDoc != null)
				{
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
						NotificationType.UPDATE, resetDoc));
				}

				throw ex;
			}

			if (progress.IsAborting)
			{
				progress.End();
				return ActionStatus.ABORTING;
			}

			// Check for workaround
			string workaroundLocation = DocPathFormatter.MakeWorkaroundFilename(documentToCheckout);
			// On by default. The workaround file must exist and have been created today, judged by
			// local date.
			if (CMSConfigurationSettings.GetConfigBoolean("cms.document.check.workaround", true) && File.Exists(workaroundLocation))
			{
				if (File.GetCreationTime(workaroundLocation).Date == DateTime.Now.Date)
				{
					if (MessageBoxInvoker.Show(progress as ProgressWindow, "A Workaround for this document exists in your 'My Documents', would you like to replace the current document contents with this workaround?",
						DomainManager.Instance.Domain, MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.Yes)
					{
						bool cancel = false;

						if (FileSystemLayer.IsFileOpen(workaroundLocation))
						{
							MessageBoxInvoker.Show(progress as ProgressWindow,
								"The Workaround Document '" + Path.GetFileName(workaroundLocation) + "' is currently open, please close the document before attempting to Check Out",
								DomainManager.Instance.Domain + " - Check Out Document",
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							cancel = true;
						}
						if (!cancel)
						{
							// The fresh download is cleared of its attributes and deleted so the
							// workaround can be moved into its place. The move also removes the
							// workaround from its old location.
							if (File.Exists(downloadLocation))
							{
								File.SetAttributes(downloadLocation, FileAttributes.Normal);
								File.Delete(downloadLocation);
							}
							File.Move(workaroundLocation, downloadLocation);
							// Attributes are reset after the move so the checked-out file can be
							// edited.
							File.SetAttributes(downloadLocation, FileAttributes.Normal);
						}
					}
				}
			}

			EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
				NotificationType.UPDATE, documentToCheckout));
			// The document is recorded only after the download and any workaround swap have
			// succeeded.
			checkedOutDocList.Add(documentToCheckout);
			if (progress.IsAborting)
			{
				progress.End();
				return ActionStatus.ABORTING;
			}
			else
			{
				return ActionStatus.EXECUTING;
			}
		}

		//a new list of checked out doc is returned so we don't need to update any doc sent as a parameter
		public List<IDocumentInfo> CascadingCheckoutDocuments(IProgressCallback progress, List<IDocumentInfo> parentDocuments)
		{
			Cursor.Current = Cursors.WaitCursor;
			List<IDocumentInfo> checkedOutDocList = new List<IDocumentInfo>();
			// Ids of documents already tried in this run, shared across all parents.
			var checkedDocIdsList = new List<int>();

			if (progress == null || parentDocuments == null || parentDocuments.Count == 0)
			{
				progress.Begin();
				progress.End();
				return checkedOutDocList;
			}
			progress.Begin(0, parentDocuments.Count);
			for (int index = 0; index < parentDocuments.Count; index++)
			{
				IDocumentInfo parentDoc = parentDocuments[index];
				progress.SetText("Checking Out " + parentDoc.Name);
				progress.StepTo(index);
				if (progress.IsAborting)
				{
					progress.End();
					return checkedOutDocList;
				}
				// Children are fetched with the cascading flag, reversed, and the parent is added
				// last, so children are handled before their parent. For example, a parent P whose
				// children come back as [A, B] is processed B, A, P.
				List<IDocumentInfo> childDocuments = BusinessAdapter.Instance.Document.GetChildDocuments(parentDoc.ID, true); // cascade checkout is cumulative
				childDocuments.Reverse();
				childDocuments.Add(parentDoc);

				for (int i = 0; i < childDocuments.Count; i++)
				{
					IDocumentInfo documentInfo = childDocuments[i];

					// A child shared by two parents is tried once. Its id is recorded before the
					// attempt, so a failed document is not retried under a later parent.
					if (checkedDocIdsList.Contains(documentInfo.ID))
					{
						continue;
					}

					checkedDocIdsList.Add(documentInfo.ID);
					if (progress.IsAborting)
					{
						progress.End();
						return checkedOutDocList;
					}
					try
					{
						// The count passed is the number of parents, so with one parent the
						// shortcut message can still appear while its children are being
						// processed.
						ActionStatus status = CheckoutDocument(progress, documentInfo, ref checkedOutDocList, parentDocuments.Count);
						if (status == ActionStatus.ABORTING)
						{
							return checkedOutDocList;
						}
					}
					catch (UserCancelledException)
					{
						// Cancelling stops only the current parent's children and parent; the
						// outer loop goes on with the next parent.
						break;
					}
					catch (NotAuthorizedException ex)
					{
						CMSLogger.Logger.Error(ex);
						MessageBoxInvoker.Show(progress as ProgressWindow,
							Local.Instance.GetText(200220, documentInfo.Name),
							DomainManager.Instance.Domain + " - Check Out Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (RetrieveException ex)
					{
						// The cursor is reset while the message is up and restored afterwards so
						// the batch keeps its wait cursor.
						Cursor.Current = Cursors.Default;
						CMSLogger.Logger.Error("Failed to checkout a document", ex);
						MessageBoxInvoker.Show(progress as ProgressWindow,
							"Failed to Check Out the document '" + documentInfo.Name + "'. " + ex.Message,
							DomainManager.Instance.Domain + " - Check Out Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						Cursor.Current = Cursors.WaitCursor;
					}
					catch (Exception ex)
					{
						Cursor.Current = Cursors.Default;
						CMSLogger.Logger.Error("Failed to checkout a document", ex);
						MessageBoxInvoker.Show(progress as ProgressWindow,
							"Failed to Check Out the document '" + documentInfo.Name + "'. Check to ensure that the document is not already in use.",
							DomainManager.Instance.Domain + " - Check Out Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						Cursor.Current = Cursors.WaitCursor;
					}
				}
			}
			progress.End();
			Cursor.Current = Cursors.Default;
			return checkedOutDocList;
		}

		/// <summary>
		/// Thread entry for the cascading delete. It expects exactly two slots, progress and parent
		/// documents, and deletes as the logged-on user.
		/// </summary>
		public void CascadingDeleteDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			object[] objects = threadState as object[];

			if (objects == null || objects.Length != 2)
			{
				CMSLogger.Logger.Warn("Invalid arguments passed to CascadingDeleteDocuments");
				return;
			}
			IProgressCallback progress = objects[0] as IProgressCallback;
			var documents = objects[1] as List<IDocumentInfo>;

			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}
			// The actual work is shared with other callers through CascadingDeleteDocumentsAction.
			CascadingDeleteDocumentsAction(progress, documents, Authentication.Instance.LoggedOnUser.ID);
		}

		/// <summary>
		/// Deletes the documents and its dependant child docs
		/// </summary>
		/// <param name="progress">Progress callback reference</param>
		/// <param name="documents">List of parent documents</param>
		/// <param name="userId">User who is performing the operation</param>
		private void CascadingDeleteDocumentsAction(IProgressCallback progress, List<IDocumentInfo> documents, int userId)
		{
			// Deletes each parent after its child documents, sharing one deleted-id list so that a
			// document reached through two parents is deleted once.
			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}
			List<int> deletedDocIdList = new List<int>();
			progress.Begin(0, documents.Count);
			for (int index = 0; index < documents.Count; index++)
			{
				IDocumentInfo currentDocument = null;
				try
				{
					currentDocument = documents[index];
					if (currentDocument == null)
					{
						continue;
					}

					progress.SetText("Deleting " + currentDocument.Name);
					progress.StepTo(index);

					// Same ordering as the cascading checkout: the fetched children are reversed
					// and the parent goes last, because DeleteDocument refuses a document that
					// still has children.
					List<IDocumentInfo> childDocuments = BusinessAdapter.Instance.Document.GetChildDocuments(currentDocument.ID, true);
					childDocuments.Reverse();
					childDocuments.Add(currentDocument);
					foreach (IDocumentInfo childDocument in childDocuments)
					{
						try
						{
							// The abort is checked before each child, so a cancel stops mid-parent
							// and leaves that parent's earlier children already deleted.
							if (progress.IsAborting)
							{
								progress.End();
								return;
							}
							ActionStatus status = DeleteDocument(progress, childDocument, userId, ref deletedDocIdList);
							if (status == ActionStatus.ABORTING)
							{
								// DeleteDocument has already ended the progress on abort, so this
								// only returns.
								return;
							}
						}
						catch (NotAuthorizedException notAutorisedExp)
						{
							string messageToShow = string.Format("You do not have permission to delete the document '{0}'", childDocument.Name);
							CMSLogger.Logger.Error(messageToShow, notAutorisedExp);
							MessageBoxInvoker.Show(progress as ProgressWindow,
								messageToShow,
								DomainManager.Instance.Domain + " - Delete Document",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						catch (Exception ex)
						{
							string messageToShow = string.Format("Failed to Delete the document '{0}'", childDocument.Name);
							CMSLogger.Logger.Error(messageToShow, ex);
							MessageBoxInvoker.Show(progress as ProgressWindow,
								messageToShow,
								DomainManager.Instance.Domain + " - Delete Document",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				catch (NotAuthorizedException notAutorisedExp)
				{
					string messageToShow = string.Format("You do not have permission to delete the document '{0}'", currentDocument.Name);
					CMSLogger.Logger.Error(messageToShow, notAutorisedExp);
					MessageBoxInvoker.Show(progress as ProgressWindow,
						messageToShow,
						DomainManager.Instance.Domain + " - Delete Document",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception ex)
				{
					string messageToShow = string.Format("Failed to Delete the document '{0}'", currentDocument.Name);
					CMSLogger.Logger.Error(messageToShow, ex);
					MessageBoxInvoker.Show(progress as ProgressWindow,
						messageToShow,
						DomainManager.Instance.Domain + " - Delete Document",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			progress.End();
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Checks in each parent and its children, children first, with one version and comment for
		/// all. Cascaded check-ins never rename and never forward mail.
		/// </summary>
		public void CascadingCheckinDocumentsAction(IProgressCallback progress, List<IDocumentInfo> documents, string version, string comment)
		{
			Cursor.Current = Cursors.WaitCursor;
			if (progress == null || documents == null || documents.Count == 0)
			{
				progress.Begin();
				progress.End();
				return;
			}

			// Ids already checked in during this run, so a shared child is checked in only once.
			List<int> checkedDocIdList = new List<int>();
			progress.Begin(0, documents.Count);
			for (int index = 0; index < documents.Count; index++)
			{
				IDocumentInfo document = documents[index];
				progress.SetText("Checking In " + document.Name);
				progress.StepTo(index);

				if (progress.IsAborting)
				{
					progress.End();
					return;
				}

				// Children are reversed and the parent is added last, matching the cascading
				// checkout order.
				List<IDocumentInfo> childDocuments = BusinessAdapter.Instance.Document.GetChildDocuments(document.ID, true);
				childDocuments.Reverse();
				childDocuments.Add(document);

				for (int i = 0; i < childDocuments.Count; i++)
				{
					IDocumentInfo documentInfo = childDocuments[i];

					if (checkedDocIdList.Contains(documentInfo.ID))
					{
						continue;
					}

					checkedDocIdList.Add(documentInfo.ID);
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
					try
					{
						// The parent's index is passed as the step index together with an empty
						// name, so CheckinDocument takes its plain check-in branch.
						ActionStatus status = CheckinDocument(progress, documentInfo, version, string.Empty, comment, index, null, documents.Count);
						if (status == ActionStatus.ABORTING)
						{
							progress.End();
							return;
						}
					}
					catch (UserCancelledException)
					{
						// Cancelling stops the current parent's children; the next parent is still
						// processed.
						break;
					}
					catch (RetrieveException ex)
					{
						Cursor.Current = Cursors.Default;
						CMSLogger.Logger.Error("Failed to checkout a document", ex);
						MessageBoxInvoker.Show(progress as ProgressWindow,
							"Failed to Check In the document '" + documentInfo.Name + "'. " + ex.Message,
							DomainManager.Instance.Domain + " - Check Out Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						Cursor.Current = Cursors.WaitCursor;
					}
					catch (Exception ex)
					{
						Cursor.Current = Cursors.Default;
						CMSLogger.Logger.Error("Failed to checkout a document", ex);
						MessageBoxInvoker.Show(progress as ProgressWindow,
							"Failed to Check In the document '" + documentInfo.Name + "'. Check to ensure that the document is not already in use.",
							DomainManager.Instance.Domain + " - Check Out Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						Cursor.Current = Cursors.WaitCursor;
					}
				}
			}
			progress.End();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Checks out each document in slot 1 without cascading. On normal completion it replaces
		/// slot 1 with the documents actually checked out.
		/// </summary>
		public void CheckoutDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objects = threadState as object[];

			if (objects == null || objects.Length != 2)
			{
				CMSLogger.Logger.Warn("Invalid arguments passed to CheckoutDocuments");
				// On a malformed array, a progress in slot 0 is still ended so its dialog closes.
				if ((objects != null) && (objects.Length != 0))
				{
					if (objects[0] is IProgressCallback)
					{
						((IProgressCallback)objects[0]).End();
					}
				}
				return;
			}

			IProgressCallback progress = objects[0] as IProgressCallback;
			var documents = objects[1] as List<IDocumentInfo>;

			// Begin and End are called even for an empty list so a waiting ProgressWindow is
			// dismissed.
			if (progress == null || documents == null || documents.Count == 0)
			{
				if (progress != null)
				{
					progress.Begin();
					progress.End();
				}
				return;
			}
			List<IDocumentInfo> checkedOutDocs = new List<IDocumentInfo>();
			progress.Begin(0, documents.Count);
			for (int index = 0; index < documents.Count; index++)
			{
				IDocumentInfo documentInfo = documents[index];

				progress.SetText("Checking Out " + documentInfo.Name);
				progress.StepTo(index);
				if (progress.IsAborting)
				{
					progress.End();
					return;
				}
				try
				{
					ActionStatus status = CheckoutDocument(progress, documentInfo, ref checkedOutDocs, documents.Count);
					if (status == ActionStatus.ABORTING)
					{
						// CheckoutDocument has already ended the progress, so only the return is
						// needed; slot 1 keeps the original list in this case.
						return;
					}
				}
				catch (UserCancelledException)
				{
					// A user cancel stops the remaining documents; the result is still written
					// back below.
					break;
				}
				catch (NotAuthorizedException auth)
				{
					CMSLogger.Logger.Error(auth);
					MessageBoxInvoker.Show(progress as ProgressWindow,
							Local.Instance.GetText(200220, documentInfo.Name),
							DomainManager.Instance.Domain + " - Check Out Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (RetrieveException ex)
				{
					Cursor.Current = Cursors.Default;
					CMSLogger.Logger.Error("Failed to checkout a document", ex);
					MessageBoxInvoker.Show(progress as ProgressWindow,
						"Failed to Check Out the document '" + documentInfo.Name + "'. " + ex.Message,
						DomainManager.Instance.Domain + " - Check Out Document",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					Cursor.Current = Cursors.WaitCursor;
				}
				catch (Exception ex)
				{
					Cursor.Current = Cursors.Default;
					CMSLogger.Logger.Error("Failed to checkout a document", ex);
					MessageBoxInvoker.Show(progress as ProgressWindow,
						"Failed to Check Out the document '" + documentInfo.Name + "'. Check to ensure that the document is not already in use.",
						DomainManager.Instance.Domain + " - Check Out Document",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					Cursor.Current = Cursors.WaitCursor;
				}
			}
			// Callers read this slot after the dialog closes to find which documents were checked
			// out, for example two of three when one was held by someone else.
			objects[1] = checkedOutDocs;
			progress.End();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Checks in each document in slot 1, pairing it with an internal mail by index and
		/// compiling tagged documents first. It needs exactly six slots: progress, documents,
		/// version, comment, mail list and new name.
		/// </summary>
		public void CheckinDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objects = threadState as object[];

			if (objects == null || objects.Length != 6)
			{
				CMSLogger.Logger.Warn("Invalid arguments passed to CheckinDocuments");
				return;
			}

			IProgressCallback progress = objects[0] as IProgressCallback;
			var documents = objects[1] as List<IDocumentInfo>;
			string version = objects[2] as string;
			string comment = objects[3] as string;
			var internalMailList = objects[4] as List<InternalEmailInfo>;
			string newDocumentName = objects[5] as string;

			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}

			progress.Begin(0, documents.Count);
			for (int index = 0; index < documents.Count; index++)
			{
				IDocumentInfo documentInfo = documents[index];

				if (documentInfo == null)
				{
					continue;
				}

				int documentOwner = documentInfo.Owner;

				try
				{
					progress.SetText("Checking In " + documentInfo.Name);
					progress.StepTo(index);
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
					//Version of multiple checkins just the name from the first document
					string currentName = index == 0 ? newDocumentName : string.Empty;
					InternalEmailInfo currentInternalEmail = null;
					// A mail list shorter than the document list leaves the later documents with
					// no mail.
					if (internalMailList != null && index < internalMailList.Count)
					{
						currentInternalEmail = internalMailList[index];
					}

					// Documents in a library marked as having tags must compile before check-in; a
					// failed or cancelled compile skips this document and the batch goes on.
					if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(documentInfo.InfoID) && DocumentLibraryUtil.Instance.LibraryCache[documentInfo.InfoID].HasTags)
					{
						if (!CompileDocuments(documentInfo, true))
						{
							continue;
						}
					}

					ActionStatus status = CheckinDocument(progress, documentInfo, version, currentName, comment, index, currentInternalEmail, documents.Count);
					if (status == ActionStatus.ABORTING)
					{
						progress.End();
						return;
					}
				}
				catch (UserCancelledException)
				{
					// A user cancel stops the rest of the batch, but the progress is still ended
					// below.
					break;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					Cursor.Current = Cursors.Default;
					MessageBoxInvoker.Show(progress as ProgressWindow,
						"Failed to Save the Modified Document.",
						DomainManager.Instance.Domain + " - Check in Document",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			progress.End();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Compiles a tagged document held by this user, showing errors or warnings. It returns
		/// true only when compilation succeeds and the user accepts any warnings.
		/// </summary>
		public static bool CompileDocuments(IDocumentInfo documentInfo, bool final)
		{
			#region conditions
			// Only documents in the Owner state are compiled; any other state returns false with
			// no message.
			if (Instance.GetContextState(documentInfo) != ExplorerContextState.Owner)
			{
				return false;
			}

			// Documents outside a tagged library also return false silently.
			if (!(DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(documentInfo.InfoID) && DocumentLibraryUtil.Instance.LibraryCache[documentInfo.InfoID].HasTags))
			{
				return false;
			}

			string workareaLocation = DocPathFormatter.MakeNonVersionedWorkareaLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Name);
			if (!FileSystemLayer.FileExists(workareaLocation))
			{
				// Uses MessageBox directly rather than MessageBoxInvoker, so these prompts are not
				// owned by a progress window.
				MessageBox.Show("The document '" + documentInfo.Name + "' cannot be found.",
					DomainManager.Instance.Domain + " - Compile Document",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (FileSystemLayer.IsFileOpen(workareaLocation))
			{
				MessageBox.Show("The document '" + documentInfo.Name + "' is currently open, please close the document before attempting to Compile.",
					DomainManager.Instance.Domain + " - Compile Document",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			#endregion

			List<ICompilerOutput> compileOutput = new List<ICompilerOutput>();
			// The compile output is collected through ref. A false result shows the formatted
			// errors and fails the compile.
			if (!AssembledDocumentFactory.Instance.CompileDocument(documentInfo, ref compileOutput, final))
			{
				MessageBox.Show(FormatCompilerOutput(documentInfo, compileOutput),
					DomainManager.Instance.Domain + " - Tag Compilation Failure",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (CompilerOutput.HasWarnings(compileOutput))
			{
				// A successful compile with warnings asks the user to confirm: OK accepts and
				// returns true, Cancel returns false.
				if (MessageBox.Show(FormatCompilerOutput(documentInfo, CompilerOutput.GetWarnings(compileOutput)),
					DomainManager.Instance.Domain + " - Tag Compilation Failure",
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Builds a message with a header line of counts, a blank line, then each error and each
		/// warning numbered from 1 within its own list, each followed by a blank line.
		/// </summary>
		public static string FormatCompilerOutput(IDocumentInfo documentInfo, List<ICompilerOutput> output)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Document: {0}", documentInfo.Name);

			List<ICompilerOutput> errors = CompilerOutput.GetErrors(output);
			List<ICompilerOutput> warnings = CompilerOutput.GetWarnings(output);
			// Counts appear only when non-zero. For example, 2 errors and no warnings give
			// "Document: X.doc, 2 Error(s)".
			if (errors.Count != 0)
			{
				sb.AppendFormat(", {0} Error(s)", errors.Count);
			}
			if (warnings.Count != 0)
			{
				sb.AppendFormat(", {0} Warnings(s)", warnings.Count);
			}

			sb.AppendLine();
			sb.AppendLine();

			for (int i = 0; i < errors.Count; i++)
			{
				// An entry with an empty message shows only its source in brackets, with no
				// trailing " - " text.
				if (string.IsNullOrEmpty(errors[i].Message))
				{
					sb.AppendFormat("Error\t{0} : [{1}]", i + 1, errors[i].Source);
				}
				else
				{
					sb.AppendFormat("Error\t{0} : [{1}] - {2}", i + 1, errors[i].Source, errors[i].Message);
				}
				sb.AppendLine();
				sb.AppendLine();
			}

			for (int i = 0; i < warnings.Count; i++)
			{
				if (string.IsNullOrEmpty(warnings[i].Message))
				{
					sb.AppendFormat("Error\t{0} : [{1}]", i + 1, warnings[i].Source);
				}
				else
				{
					sb.AppendFormat("Error\t{0} : [{1}] - {2}", i + 1, warnings[i].Source, warnings[i].Message);
				}
				sb.AppendLine();
				sb.AppendLine();
			}

			return sb.ToString();
		}

		/// <summary>
		/// Prompts for a new name for each document, renames it on the server, then moves the local
		/// workarea file to match. Slot 2 may hold a bool that turns off extension changes.
		/// </summary>
		public void RenameDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objects = threadState as object[];

			if (objects == null || objects.Length < 2)
			{
				CMSLogger.Logger.Warn("Invalid arguements passed to RenameDocuments");
				return;
			}

			// Extension changes are allowed unless slot 2 holds false.
			bool allowExtensionChange = (objects.Length > 2 && objects[2] is bool) ?
				(bool)objects[2] : true;

			IProgressCallback progress = objects[0] as IProgressCallback;
			var documents = objects[1] as List<IDocumentInfo>;

			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}

			// One dialog is reused for every document in the loop; ForceDifferentName makes it
			// require a name that differs.
			RenameDocumentNameSelectorDialog documentNameSelectorDialog = new RenameDocumentNameSelectorDialog();
			documentNameSelectorDialog.ForceDifferentName = true;
			documentNameSelectorDialog.AllowExtensionChange = allowExtensionChange;
			documentNameSelectorDialog.StartPosition = FormStartPosition.CenterScreen;
			for (int i = 0; i < documents.Count; i++)
			{
				// loop through documents passed
				IDocumentInfo documentInfo = documents[i];
				if (documentInfo == null)
				{
					continue;
				}

				try
				{
					//retrieve a new document in case something has changed
					documentInfo = BusinessAdapter.Instance.Document.GetDocument(documentInfo.ID);

					// The local path is built from the name before the rename, so it locates the
					// existing file that will be moved.
					string fullPathToDocument = DocPathFormatter.MakeCurrentWorkareaLocation(documentInfo, Authentication.Instance.LoggedOnUser.ID);
					if (!(documentInfo is IDocumentShortcutInfo) && FileSystemLayer.IsFileOpen(fullPathToDocument))
					{
						MessageBox.Show("The document '" + Path.GetFileName(fullPathToDocument) + "' is currently open, please close the document before attempting to Rename.",
							DomainManager.Instance.Domain + " - Rename Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						continue;
					}
					// The normal cursor is shown while the dialog waits for input, and the wait
					// cursor returns after it.
					Cursor.Current = Cursors.Default;

					documentNameSelectorDialog.DocumentName = documentInfo.Name;
					if (documentNameSelectorDialog.ShowDialog() == DialogResult.Cancel)
					{
						continue;
					}
					Cursor.Current = Cursors.WaitCursor;

					// The entered name is first turned into a valid document name, which is then
					// used for the comparison and the rename.
					string extractedName = DocumentHelper.GetValidDocumentName(documentNameSelectorDialog.DocumentName);

					// rename of document may just change case of document name
					bool sameDocumentName = false;
					// The comparison ignores case, so "Report.doc" to "REPORT.doc" counts as the
					// same name and the target file below is not deleted.
					if (String.Compare(extractedName, documentInfo.Name, true) == 0)
					{
						sameDocumentName = true;
					}
					// The server rename happens first; the local file is moved only after it
					// succeeds.
					documentInfo = BusinessAdapter.Instance.Document.Rename(documentInfo.ID, extractedName);
					if (!(documentInfo is IDocumentShortcutInfo) && FileSystemLayer.FileExists(fullPathToDocument))
					{
						FileInfo fileInfo = new FileInfo(fullPathToDocument);

						string newDocumentLocation = DocPathFormatter.MakeCurrentWorkareaLocation(documentInfo, Authentication.Instance.LoggedOnUser.ID);

						// A file already at the new location is deleted only when the name really
						// changed and the two paths differ ignoring case.
						if (!sameDocumentName && File.Exists(newDocumentLocation) && string.Compare(newDocumentLocation, fullPathToDocument, true) != 0)
						{
							try
							{
								// no need to worry about attributes of next doc - delete it because we are going to rename this one !!!
								File.SetAttributes(newDocumentLocation, FileAttributes.Normal);
								File.Delete(newDocumentLocation);
							}
							catch (Exception)
							{
								CMSLogger.Logger.ErrorFormat("Failed to delete new document location '{0}' when renaming document {1}", newDocumentLocation, documentInfo.ID);
							}
						}
						// Moves the local file into the location built from the renamed document.
						fileInfo.MoveTo(newDocumentLocation);
					}
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
								NotificationType.UPDATE, documentInfo));
				}
				catch (ValidationException vx)
				{
					// Validation failures, such as a rejected name, are reported through the
					// shared handler and the loop goes on.
					DocumentUiFormHelper.HandleValidationException(vx, progress as ProgressWindow);
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);

					Cursor.Current = Cursors.Default;
					MessageBox.Show("Failed to Rename the Document " + documentInfo.Name + ".",
						DomainManager.Instance.Domain + " - Rename Document",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					Cursor.Current = Cursors.WaitCursor;
				}
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Moves cut documents with their children to a destination folder. It needs five slots:
		/// progress, documents, destination folder, destination FSID as a boxed int, and an
		/// optional destination document.
		/// </summary>
		public void PasteCutDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objects = threadState as object[];
			IProgressCallback progress = null;
			List<IDocumentInfo> docs = null;

			if (objects == null || objects.Length != 5)
			{
				CMSLogger.Logger.Warn("Invalid arguements passed to PasteCutDocuments");
				return;
			}
			progress = objects[0] as IProgressCallback;
			docs = objects[1] as List<IDocumentInfo>;
			IFolderInfo destinationFolder = objects[2] as IFolderInfo;
			// Slot 3 must hold a boxed int; -1 is treated as no destination.
			int destinationFSID = (int)objects[3];
			IDocumentInfo destinationDocument = objects[4] as IDocumentInfo;
			if (progress == null || docs == null || docs.Count == 0 || destinationFolder == null || destinationFSID == -1)
			{
				return;
			}
			// Slot 1 is emptied before any work and filled with the moved documents in the finally
			// block, so callers always get a list back.
			objects[1] = new List<IDocumentInfo>();
			// With no destination document, -1 is passed to Move.
			int destinationDocId = (destinationDocument != null) ? destinationDocument.ID : -1;

			List<IDataDrivenInfo> documentsToShow = new List<IDataDrivenInfo>();
			try
			{
				// Groups the cut documents into parents, each with its child documents, so each
				// parent is moved with its children.
				Dictionary<IDocumentInfo, List<IDocumentInfo>> DocumentIdToChildDocuments = ClientDocumentHelper.GetParentDocuments(docs);

				int destinationInfoId = ClientDocumentHelper.GetFsId(destinationFSID);
				int currentuserid = Authentication.Instance.LoggedOnUser.ID;

				// A first pass checks everything before anything moves. An open parent, a
				// non-shortcut child not held by this user, or an open child cancels the whole
				// paste.
				foreach (IDocumentInfo parentDoc in DocumentIdToChildDocuments.Keys)
				{
					if (!(parentDoc is IDocumentShortcutInfo) && FileSystemLayer.IsFileOpen(DocPathFormatter.MakeCurrentWorkareaLocation(parentDoc, Authentication.Instance.LoggedOnUser.ID)))
					{
						MessageBoxInvoker.Show(progress as ProgressWindow,
							string.Format("Document '{0}' is open. Please close this before attempting to move.", parentDoc.Name),
							DomainManager.Instance.Domain + " - Paste Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						progress.End();
						return;
					}
					List<IDocumentInfo> childDocuments = DocumentIdToChildDocuments[parentDoc];
					foreach (IDocumentInfo childDoc in childDocuments)
					{
						if (!(childDoc is IDocumentShortcutInfo)
							&& currentuserid != childDoc.Owner)
						{
							MessageBoxInvoker.Show(progress as ProgressWindow,
								"You do not have all child documents checked out.",
								DomainManager.Instance.Domain + " - Paste Document",
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							progress.End();
							return;
						}
						if (!(parentDoc is IDocumentShortcutInfo) && FileSystemLayer.IsFileOpen(DocPathFormatter.MakeCurrentWorkareaLocation(childDoc, Authentication.Instance.LoggedOnUser.ID)))
						{
							MessageBoxInvoker.Show(progress as ProgressWindow,
								string.Format("Document '{0}' is open. Please close this before attempting to move.", childDoc.Name),
								DomainManager.Instance.Domain + " - Paste Document",
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							progress.End();
							return;
						}
					}
				}
				// The bar counts parents, not individual documents.
				progress.Begin(0, DocumentIdToChildDocuments.Count);
				int currentdocumentindex = 0;
				foreach (IDocumentInfo parentDoc in DocumentIdToChildDocuments.Keys)
				{
					progress.SetText(string.Format("Paste '{0}'", parentDoc.Name));
					progress.StepTo(currentdocumentindex++);
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
					try
					{
						// The server move returns the resulting documents, each of which is then
						// handled below.
						List<IDocumentInfo> resultantdocs = BusinessAdapter.Instance.Document.Move(parentDoc, destinationInfoId, destinationFSID, destinationFolder.ID, destinationDocId);
						foreach (IDocumentInfo resultantdoc in resultantdocs)
						{
							// The local file is moved when the InfoID changed, or when the parent
							// is not a shortcut and the FSID changed.
							if (!(parentDoc is IDocumentShortcutInfo || parentDoc.FSID == resultantdoc.FSID) || parentDoc.InfoID != resultantdoc.InfoID)
							{
								//Move local doc if fsid/infoid for doc has changed.
								string uploadpath = DocPathFormatter.MakeNonVersionedWorkareaLocation(parentDoc.FSID, parentDoc.InfoID, resultantdoc.ID, resultantdoc.Name);
								if (FileSystemLayer.FileExists(uploadpath))
								{
									string downloadlocation = DocPathFormatter.MakeNonVersionedWorkareaLocation(resultantdoc.FSID, resultantdoc.InfoID, resultantdoc.ID, resultantdoc.Name);
									// Anything already at the target path is deleted first so the
									// move does not clash with an existing file.
									FileSystemLayer.DeleteIfExists(downloadlocation);
									FileSystemLayer.MoveFile(uploadpath, downloadlocation);
								}
							}
							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
								NotificationType.UPDATE, resultantdoc));
							documentsToShow.Add(resultantdoc);
						}
					}
					catch (ValidationException vx)
					{
						DocumentUiFormHelper.HandleValidationException(vx, progress as ProgressWindow);
					}
					catch (Exception ex)
					{
						string errmsg = string.Format("Failed to move document '{0}'.",
							parentDoc.Name);
						CMSLogger.Logger.Error(errmsg, ex);
						MessageBoxInvoker.Show(progress as ProgressWindow,
							errmsg, DomainManager.Instance.Domain + " - Paste Document",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}

				// When this setting is on, properties open for all moved documents together once
				// the loop has finished.
				bool showprogress = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
				if (showprogress)
				{
					DocumentPropertiesDialog.ShowDialog(documentsToShow, progress as Control);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				objects[1] = documentsToShow;
				progress.End();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies documents, or shortcuts, into a destination. The new copies are checked out to
		/// the current user. The slot order differs from the cut paste: FSID comes in slot 2 and
		/// the folder in slot 3.
		/// </summary>
		public void PasteCopyDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objects = threadState as object[];
			IProgressCallback progress = null;
			List<IDocumentInfo> docs = null;

			if (objects == null || objects.Length != 5)
			{
				CMSLogger.Logger.Warn("Invalid arguements passed to PasteCopyDocuments");
				return;
			}
			progress = objects[0] as IProgressCallback;
			docs = objects[1] as List<IDocumentInfo>;
			int destinationFSID = (int)objects[2];
			IFolderInfo destinationFolder = objects[3] as IFolderInfo;
			IDocumentInfo destinationDocument = objects[4] as IDocumentInfo;
			if (progress == null || docs == null || docs.Count == 0 || destinationFolder == null || destinationFSID == -1)
			{
				return;
			}
			// As with the cut paste, slot 1 is emptied first and receives the created documents in
			// the finally block.
			objects[1] = new List<IDocumentInfo>();

			List<IDataDrivenInfo> documentsToShow = new List<IDataDrivenInfo>();

			try
			{
				Dictionary<IDocumentInfo, List<IDocumentInfo>> DocumentIdToChildDocuments = ClientDocumentHelper.GetParentDocuments(docs);

				int destinationInfoId = ClientDocumentHelper.GetFsId(destinationFSID);

                // One dialog is reused for every document; ForceDifferentName is off, so the copy
                // may keep the same name.
                RenameDocumentNameSelectorDialog documentNameSelectorDialog = new RenameDocumentNameSelectorDialog();
                documentNameSelectorDialog.ForceDifferentName = false;
                documentNameSelectorDialog.StartPosition = FormStartPosition.CenterScreen;
				// The bar range is the number of selected documents, while the step only advances
				// once per parent.
				progress.Begin(0, docs.Count);
				int currentdocumentindex = 0;
				foreach (IDocumentInfo parentDoc in DocumentIdToChildDocuments.Keys)
				{
					if (parentDoc == null)
					{
						continue;
					}

					progress.SetText(string.Format("Paste '{0}'", parentDoc.Name));
					progress.StepTo(currentdocumentindex++);
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}

					// A shortcut is copied as a new shortcut in the destination and is neither
					// checked out nor added to the result list.
					if (parentDoc is IDocumentShortcutInfo)
					{
						// copying a shortcut
						IDocumentShortcutInfo shortcut = DocumentShortcutHelper.CopyShortcut(parentDoc as IDocumentShortcutInfo);
						shortcut.FolderID = destinationFolder.ID;
						shortcut.FSID = destinationInfoId;
						shortcut.InfoID = destinationFSID;
						shortcut = BusinessAdapter.Instance.Document.CreateShortcut(shortcut, destinationDocument);
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
							NotificationType.CREATE, shortcut));
					}
					else
					{
						// Copying a document the user holds copies the server version, not the
						// local edits, so the user is asked to confirm first.
						if (parentDoc.Owner == Authentication.Instance.LoggedOnUser.ID)
						{
							//local parent document is checked out. Prompt user whether to proceed with paste operation
							if (MessageBoxInvoker.Show(progress as Control,
							"The document '" + parentDoc.Name + "' is currently checked out by you. " +
							"Please note that the document pasted will be the currently checked in document and not the locally modified version. " +
							"Are you sure you want to proceed?",
							DomainManager.Instance.Domain + " - Paste Document",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							{
								continue;
							}
						}
						else if (parentDoc.Owner != DocumentHelper.NO_OWNER_ID)
						{
							//parent document is checked out but the user has an older version in the archive.
							if (MessageBoxInvoker.Show(progress as Control,
							"The document '" + parentDoc.Name + "' is currently checked out for modification by another user. " +
							"Are you sure you want to proceed?",
							DomainManager.Instance.Domain + " - Paste Document",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							{
								continue;
							}
						}

						int destinationDocId = (destinationDocument != null) ? destinationDocument.ID : -1;
						string extractedName = parentDoc.Name;

						// When this setting is on, the user can rename each copy, and cancelling
						// that dialog skips the document.
						if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_RENAME_ON_COPY, false))
						{
							documentNameSelectorDialog.DocumentName = extractedName;
							if (documentNameSelectorDialog.ShowDialog(progress as ProgressWindow) == DialogResult.Cancel)
							{
								continue;
							}
							extractedName = DocumentHelper.GetValidDocumentName(documentNameSelectorDialog.DocumentName);
						}

						// On by default: child documents are copied together with their parent.
						bool includeChildDocuments = CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_COPYPASTE_LINKED_DOCUMENTS, true);

						List<IDocumentInfo> newdocs = BusinessAdapter.Instance.Document.Copy(parentDoc, destinationInfoId, destinationFSID,
							destinationFolder.ID, destinationDocId, extractedName, includeChildDocuments);
						foreach (IDocumentInfo newDocumentInfo in newdocs)
						{
							//check out the document 
							IDocumentInfo currentDoc = newDocumentInfo;
							// Each new document, including copied children, is checked out to the
							// current user as soon as it is created.
							DocumentController.Checkout(ref currentDoc, Authentication.Instance.LoggedOnUser.ID, progress);
							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
									NotificationType.CREATE, currentDoc));
							documentsToShow.Add(currentDoc);
						}

						if (progress.IsAborting)
						{
							progress.End();
							return;
						}
					}
				}

				bool showprogress = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
				if (showprogress)
				{
					DocumentPropertiesDialog.ShowDialog(documentsToShow, progress as Control);
				}
			}
			catch (UserCancelledException)
			{
				// Cancelling leaves at once, but the finally block still stores what was created
				// so far.
				return;
			}
			catch (ValidationException vx)
			{
				DocumentUiFormHelper.HandleValidationException(vx, progress as ProgressWindow);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to paste doc", ex);

				Cursor.Current = Cursors.Default;
				MessageBoxInvoker.Show(progress as ProgressWindow,
					"Failed to paste the document(s).",
					DomainManager.Instance.Domain + " - Paste Document",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				objects[1] = documentsToShow;
				progress.End();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies a folder into a destination. It needs three slots: progress, the source folder
		/// and the destination as an InfoFolder.
		/// </summary>
		public void PasteCopyFolder(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objects = threadState as object[];
			IProgressCallback progress = null;
			IFolderInfo folder = null;
			InfoFolder destinationInfoFolder = null;
			List<IDocumentInfo> destinationDocuments = new List<IDocumentInfo>();
			if (objects == null || objects.Length != 3)
			{
				CMSLogger.Logger.Warn("Invalid arguements passed to PasteCopyFolder");
				return;
			}
			progress = objects[0] as IProgressCallback;
			folder = objects[1] as IFolderInfo;
			destinationInfoFolder = objects[2] as InfoFolder;
			if (progress == null || folder == null || destinationInfoFolder == null)
			{
				return;
			}

			try
			{
				// A single step, since the server copies the folder in one call.
				progress.Begin(0, 1);
				progress.SetText("Pasting folder. Please wait...");

				int destinationInfoId = ClientDocumentHelper.GetFsId(destinationInfoFolder.InfoDescriptor);

				// The server copy returns the new folder, or null, in which case no notification
				// is sent.
				var resultantFolder = DocumentMgmtSessionSingleton.MasterSession.Copy(folder, destinationInfoFolder.Folder, destinationInfoId, destinationInfoFolder.InfoDescriptor.ID, null);
				if (resultantFolder != null)
				{
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER,
						NotificationType.CREATE, resultantFolder));
				}
				// The folder clipboard is cleared only after a successful copy; an exception skips
				// this.
				FolderCutAndPasteManager.Instance.Clear();
				if (progress.IsAborting)
				{
					progress.End();
					return;
				}
			}
			catch (UserCancelledException)
			{
				return;
			}
			catch (ValidationException vx)
			{
				DocumentUiFormHelper.HandleValidationException(vx, progress as ProgressWindow);
			}
			catch (DestinationFolderException)
			{
				Cursor.Current = Cursors.Default;
				MessageBoxInvoker.Show(progress as ProgressWindow, "The destination folder is a subfolder of the source folder.",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to paste doc", ex);

				Cursor.Current = Cursors.Default;
				MessageBoxInvoker.Show(progress as ProgressWindow,
					"Failed to paste the document(s).",
					DomainManager.Instance.Domain + " - Paste Document",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				objects[1] = destinationDocuments;
				progress.End();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Moves a cut folder to a destination. A move to a different archive is refused if another
		/// user holds any document in it, or if any of the user's own checked-out documents is
		/// open.
		/// </summary>
		public void PasteCutFolder(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objects = threadState as object[];
			IProgressCallback progress = null;
			IFolderInfo folder = null;
			InfoFolder destinationInfoFolder = null;
			List<IDocumentInfo> destinationDocuments = new List<IDocumentInfo>();
			// check to see if folder contains checked out document(s) - if so - no paste
			if (objects == null || objects.Length != 3)
			{
				CMSLogger.Logger.Warn("Invalid arguements passed to PasteCopyFolder");
				return;
			}
			progress = objects[0] as IProgressCallback;
			folder = objects[1] as IFolderInfo;
			destinationInfoFolder = objects[2] as InfoFolder;
			if (progress == null || folder == null || destinationInfoFolder == null)
			{
				return;
			}

			try
			{
				progress.Begin(0, 1);
				progress.SetText("Pasting folder. Please wait...");
				List<IDocumentInfo> checkedOutDocInfos = new List<IDocumentInfo>();

				// The source folder's archive is compared with the destination's; the checked-out
				// checks and the local file moves happen only when they differ.
				int currentInfoId = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folder.ID);
				int destinationInfoId = destinationInfoFolder.InfoDescriptor.ID;

				if (currentInfoId != destinationInfoId)
				{
					//Both source folder and destination folder are not in the same archive
					List<IDocumentInfo> checkedOutDocs = DocumentMgmtSessionSingleton.MasterSession.GetCheckedOutDocuments(folder, true);
					List<IDocumentInfo> notOwnedDocs = new List<IDocumentInfo>();

					// Add checked out documents infos to a list to refresh
					foreach (IDocumentInfo checkedOutDoc in checkedOutDocs)
					{
						if (checkedOutDoc.Owner == Authentication.Instance.LoggedOnUser.ID)
						{
							// document is checked out by user so can move safely
							checkedOutDocInfos.Add(checkedOutDoc);
						}
						else
						{
							// document is checked out by someone else - cannot move
							notOwnedDocs.Add(checkedOutDoc);
						}
					}
					// Tell user that they cannot move there is a checked out document in folder
					if (notOwnedDocs.Count > 0)
					{
						// The message lists every document held by others, one name per line, and
						// the paste ends before anything moves.
						StringBuilder sb = new StringBuilder("Cannot paste to a different archive as the following documents are checked out to other users...");
						foreach (IDocumentInfo notOwnedDoc in notOwnedDocs)
						{
							sb.AppendLine();
							sb.Append(notOwnedDoc.Name);
						}
						MessageBoxInvoker.Show(progress as ProgressWindow, sb.ToString(),
							DomainManager.Instance.Domain,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						progress.End();
						return;
					}

					if (checkedOutDocInfos.Count > 0)
					{
						StringBuilder sb = new StringBuilder();
						foreach (IDocumentInfo checkedOutDocInfo in checkedOutDocInfos)
						{
							string downloadpath = DocPathFormatter.MakeCurrentWorkareaLocation(checkedOutDocInfo,
								Authentication.Instance.LoggedOnUser.ID);
							// Only open non-shortcut files block the move; their names are
							// collected one per line.
							if (!(checkedOutDocInfo is IDocumentShortcutInfo) && FileSystemLayer.IsFileOpen(downloadpath))
							{
								sb.AppendLine();
								sb.Append(checkedOutDocInfo.Name);
							}
						}

						if (!string.IsNullOrEmpty(sb.ToString()))
						{
							StringBuilder str = new StringBuilder("Cannot paste to a different archive as the following checked out documents are currently open...");
							str.AppendLine(sb.ToString());

							MessageBoxInvoker.Show(progress as ProgressWindow, str.ToString(),
								DomainManager.Instance.Domain,
								MessageBoxButtons.OK,
								MessageBoxIcon.Information);
							progress.End();
							return;
						}
					}
				}
				// The FSID lookup for the destination descriptor, used for the move and for the
				// new local paths.
				int destinationInfoId2 = ClientDocumentHelper.GetFsId(destinationInfoFolder.InfoDescriptor);

				DocumentMgmtSessionSingleton.MasterSession.Move(folder, destinationInfoFolder.Folder, destinationInfoId2, destinationInfoFolder.InfoDescriptor.ID, null);

				// Move local docs if the archive has changed.
				if (currentInfoId != destinationInfoId)
				{
					foreach (IDocumentInfo checkedOutDocInfo in checkedOutDocInfos)
					{
						if (checkedOutDocInfo is IDocumentShortcutInfo)
						{
							continue;
						}
						string uploadpath = DocPathFormatter.MakeNonVersionedWorkareaLocation(checkedOutDocInfo.FSID, checkedOutDocInfo.InfoID,
							checkedOutDocInfo.ID, checkedOutDocInfo.Name);
						if (FileSystemLayer.FileExists(uploadpath))
						{
							string downloadlocation2 = DocPathFormatter.MakeNonVersionedWorkareaLocation(destinationInfoId2,
								destinationInfoId, checkedOutDocInfo.ID, checkedOutDocInfo.Name);
							FileSystemLayer.DeleteIfExists(downloadlocation2);
							FileSystemLayer.MoveFile(uploadpath, downloadlocation2);
						}
					}
				}
				//Respond with moved folder
				var resultantFolder = new FolderInfo(folder.ID, folder.Name, destinationInfoFolder.Folder.ID);
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER,
					NotificationType.UPDATE, resultantFolder));
				FolderCutAndPasteManager.Instance.Clear();
				if (progress.IsAborting)
				{
					progress.End();
					return;
				}
			}
			catch (UserCancelledException)
			{
				return;
			}
			catch (DestinationFolderException fx)
			{
				CMSLogger.Logger.Error("Failed to paste doc", fx);

				Cursor.Current = Cursors.Default;
				MessageBoxInvoker.Show(progress as ProgressWindow, "The destination folder is a subfolder of the source folder.",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (ValidationException vx)
			{
				DocumentUiFormHelper.HandleValidationException(vx, progress as ProgressWindow);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to paste doc", ex);

				Cursor.Current = Cursors.Default;
				MessageBoxInvoker.Show(progress as ProgressWindow,
					"Failed to paste the document(s).",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				objects[1] = destinationDocuments;
				progress.End();
				Cursor.Current = Cursors.Default;
			}
		}

		//=====================================================================================
		private ActionStatus DeleteDocument(IProgressCallback progress, IDocumentInfo documentInfo, int userId, ref List<int> deletedDocIdList)
		{
			#region conditions
			// A non-shortcut document must be held by the deleting user. The checks below run in
			// order, and each refusal returns EXECUTING so the batch goes on.
			if (!(documentInfo is IDocumentShortcutInfo) && documentInfo.Owner != userId)
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
					string.Format("You must be the owner of the document '{0}' in order to delete it", documentInfo.Name),
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ActionStatus.EXECUTING;
			}

			// check workflows are all complete
			if (CMS.Business.Util.SessionResolver.PingSession("WorkflowFeatureSession"))
			{
				List<WorkflowInstanceInfo> instances = BusinessAdapter.Instance.Workflow.GetInstances(documentInfo.ID);
				int runningWorkflows = 0;

				foreach (WorkflowInstanceInfo instance in instances)
				{
					if (string.Compare(instance.SourceObject.ModelId, documentInfo.ModelId, true) == 0)
					{
						if (instance.State == WorkflowInstanceState.Running)
						{
							runningWorkflows++;
						}
					}
				}
				if (runningWorkflows != 0)
				{
					MessageBoxInvoker.Show(progress as ProgressWindow,
						string.Format("Before this document can be deleted please ensure all Workflows have been completed. There {0} currently {1} running Workflow{2}.",
							runningWorkflows == 1 ? "is" : "are", runningWorkflows, runningWorkflows == 1 ? string.Empty : "s"),
						DomainManager.Instance.Domain,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return ActionStatus.EXECUTING;
				}
			}

			// A document that still has child documents is refused, which is why the cascading
			// callers delete children before their parent.
			List<IDocumentInfo> deletedChildDocList = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(documentInfo.ID, true);
			if (deletedChildDocList != null && deletedChildDocList.Count > 0)
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
					string.Format("In order to delete the document '{0}' you must firstly delete all linked child documents.", documentInfo.Name),
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ActionStatus.EXECUTING;
			}

			// A document already deleted earlier in this run is passed over without a message.
			if (deletedDocIdList.Contains(documentInfo.ID))
				return ActionStatus.EXECUTING;

			if (BusinessAdapter.Instance.Undertaking.ContainsUndertaking(documentInfo.ID))
			{
				// An undertaking that has not been complied with shows a warning, and closing it
				// with OK cancels this deletion.
				if (!BusinessAdapter.Instance.Undertaking.IsUndertakingCompliedWith(documentInfo.ID))
				{
					string warningMessage = string.Format(Local.Instance.GetText(200190), documentInfo.Name);
					if (MessageBoxInvoker.Show(progress as ProgressWindow, warningMessage, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
						return ActionStatus.EXECUTING;
				}

				string messageInvolvesUndertaking = string.Format(Local.Instance.GetText(200116), documentInfo.Name);
				// Any undertaking also needs an explicit Yes before the document is deleted.
				if (MessageBoxInvoker.Show(progress as ProgressWindow, messageInvolvesUndertaking, DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return ActionStatus.EXECUTING;
				}
			}
			// Built before deletion and used both for the open-file check and to remove the local
			// copy afterwards.
			string deleteLocation = DocPathFormatter.MakeCurrentWorkareaLocation(documentInfo, Authentication.Instance.LoggedOnUser.ID);

			if (!(documentInfo is IDocumentShortcutInfo) && FileSystemLayer.IsFileOpen(deleteLocation))
			{
				MessageBoxInvoker.Show(progress as ProgressWindow,
					string.Format("The document '{0}' is currently open, please close the document before attempting to Delete.", documentInfo.Name),
					string.Format("{0} - Delete Document", DomainManager.Instance.Domain),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ActionStatus.EXECUTING;
			}

			bool hasAllParentsConfirmation = true;

			foreach (IDocumentInfo document in deletedChildDocList)
			{
				if (document == null)
				{
					continue;
				}
				if (BusinessAdapter.Instance.Undertaking.ContainsUndertaking(document.ID))
				{
					string message = string.Format(Local.Instance.GetText(200116), document.Name);
					if (MessageBoxInvoker.Show(progress as ProgressWindow, message, DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						hasAllParentsConfirmation = false;
						continue;
					}
				}

				string deleteLocation2 = DocPathFormatter.MakeCurrentWorkareaLocation(document, Authentication.Instance.LoggedOnUser.ID);
				if (!(document is IDocumentShortcutInfo) && FileSystemLayer.IsFileOpen(deleteLocation2))
				{
					MessageBoxInvoker.Show(progress as ProgressWindow,
						"The document '" + document.Name + "' is currently open, please close the document before attempting to Delete.",
						DomainManager.Instance.Domain + " - Delete Document",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					hasAllParentsConfirmation = false;

				}
			}
			if (!hasAllParentsConfirmation)
				return ActionStatus.EXECUTING;
			#endregion

			// The last abort check before anything is deleted.
			if (progress.IsAborting)
			{
				progress.End();
				return ActionStatus.ABORTING;
			}

			// The undertaking record is handled before the document itself is deleted.
			UndertakingHelper.DeleteDocument(documentInfo);
			

			List<IDocumentShortcutInfo> shortcuts = new List<IDocumentShortcutInfo>();
			if (!(documentInfo is IDocumentShortcutInfo))
			{
				// Shortcuts pointing at the document are found before it is deleted, so their
				// removal can be broadcast afterwards.
				shortcuts = BusinessAdapter.Instance.Document.FindShortcuts(documentInfo.ID);
			}

			// A false result from the server skips this document with an error, and the batch goes
			// on.
			if (!BusinessAdapter.Instance.Document.Delete(documentInfo))
			{
				Cursor.Current = Cursors.Default;
				MessageBoxInvoker.Show(progress as ProgressWindow,
					"Failed to Delete the document '" + documentInfo.Name + "' from the Explorer.",
					DomainManager.Instance.Domain + " - Delete Document",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Cursor.Current = Cursors.WaitCursor;
				return ActionStatus.EXECUTING;
			}

			// The id is recorded so that later cascades and loops in the same run pass over this
			// document.
			deletedDocIdList.Add(documentInfo.ID);
			if (!(documentInfo is IDocumentShortcutInfo))
			{
				FileSystemLayer.DeleteIfExists(deleteLocation);
			}
			// The document is removed from the recently used list so no stale entry stays behind.
			RecentlyUsedManager.Instance.Remove(documentInfo);
			EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
				NotificationType.DELETE, documentInfo));

			foreach (IDocumentInfo document in deletedChildDocList)
			{
				if (document == null)
				{
					continue;
				}
				UndertakingHelper.DeleteDocument(document);
				deletedDocIdList.Add(document.ID);
				if (!(documentInfo is IDocumentShortcutInfo))
				{
					FileSystemLayer.DeleteIfExists(DocPathFormatter.MakeCurrentWorkareaLocation(document, Authentication.Instance.LoggedOnUser.ID));
				}
				RecentlyUsedManager.Instance.Remove(document);
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
					NotificationType.DELETE, document));
			}

			// Views are told that the shortcuts went with their target.
			foreach (IDocumentShortcutInfo shortcut in shortcuts)
			{
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
					NotificationType.DELETE, shortcut));
			}

			return ActionStatus.EXECUTING;
		}

		/// <summary>
		/// Deletes one folder on the server, clears the desktop options and announces the deletion.
		/// Any failure is logged and reported, and the progress is always ended.
		/// </summary>
		public void DeleteFolder(IProgressCallback progress, IFolderInfo folderInfo)
		{
			try
			{
				if (progress == null)
				{
					throw new ArgumentNullException("progress");
				}

				if (folderInfo == null)
				{
					throw new ArgumentNullException("folderInfo");
				}

				progress.Begin(0, 1);
				progress.SetText("Deleting..");
				// call server methods
				BusinessAdapter.Instance.DocumentFolder.DeleteFolder(folderInfo.ID);
				DesktopMdiParent.Instance.ClearOptions();
				//inform ui folder has been deleted
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER,
					NotificationType.DELETE, folderInfo));
				progress.StepTo(1);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBoxInvoker.Show(progress as ProgressWindow,
					string.Format("Failed to delete folder {0}", folderInfo.Name),
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				progress.End();
			}
		}

		/// <summary>
		/// Deletes each folder in the map after deleting its documents and their children. A folder
		/// is kept when any document survives or when it still has subfolders.
		/// </summary>
		public void CascadingDeleteFolder(IProgressCallback progress, Dictionary<int, List<IDocumentInfo>> folderIdToDocList)
		{
			if (progress == null)
			{
				throw new ArgumentNullException("progress");
			}
			if (folderIdToDocList == null)
			{
				throw new ArgumentNullException("folderIdToDocsDict");
			}
			try
			{
				// The range is the number of folders, but the bar advances once per folder and
				// once per document.
				progress.Begin(0, folderIdToDocList.Keys.Count);

				List<int> folderIds = new List<int>(folderIdToDocList.Keys);
				foreach (int folderid in folderIds)
				{
					progress.Increment(1);
					// Each folder is fetched again; one that no longer exists is skipped.
					IFolderInfo folderInfo = BusinessAdapter.Instance.DocumentFolder.GetFolder(folderid);
					if (folderInfo == null) continue;

					progress.SetText(string.Format("Deleting folder {0}", folderInfo.Name));
					bool hasDocumentsDeleted = true;

					List<IDocumentInfo> docsList = folderIdToDocList[folderid];
					for (int count = 0; count < docsList.Count; count++)
					{
						progress.Increment(1);
						IDocumentInfo docInfo = docsList[count];// cloned from the server
						List<IDocumentInfo> childDocuments = BusinessAdapter.Instance.Document.GetChildDocuments(docInfo.ID, true);
						childDocuments.Reverse();
						childDocuments.Add(docInfo);

						for (int i = 0; i < childDocuments.Count; i++)
						{
							IDocumentInfo document = childDocuments[i];

							progress.SetText(string.Format("Deleting document {0}", document.Name));
							// A fresh list for each document, so exactly one recorded id means
							// this document was deleted. A refusal leaves 0 and marks the folder
							// as not emptied.
							List<int> deletedDocIdList = new List<int>();
							ActionStatus status = DeleteDocument(progress, document, Authentication.Instance.LoggedOnUser.ID, ref deletedDocIdList);
							if (status == ActionStatus.ABORTING)
							{
								progress.End();
								return;
							}
							if (deletedDocIdList.Count != 1)
							{
								hasDocumentsDeleted = false;
							}
						}
					}
					if (hasDocumentsDeleted)
					{
						// Refresh folder info - could have new sub folders
						List<IFolderInfo> subFolders = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(folderInfo.ID);
						if (subFolders.Count > 0)
						{
							MessageBoxInvoker.Show(progress as ProgressWindow,
								string.Format("Cannot delete folder {0} as not all sub folders have been deleted", folderInfo.Name),
								DomainManager.Instance.Domain,
								MessageBoxButtons.OK,
								MessageBoxIcon.Information);
						}
						else
						{
							BusinessAdapter.Instance.DocumentFolder.DeleteFolder(folderInfo.ID);
							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.DELETE, folderInfo));
						}
					}
					else
					{
						MessageBoxInvoker.Show(progress as ProgressWindow,
								string.Format("It is not possible to delete the folder {0} as all documents/sub folders have not been deleted.", folderInfo.Name),
								DomainManager.Instance.Domain,
								MessageBoxButtons.OK,
								MessageBoxIcon.Information);
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBoxInvoker.Show(progress as ProgressWindow,
					"An error occurred while deleting the folder.",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			finally
			{
				progress.End();
			}
		}

		/// <summary>
		/// Deletes each selected document without cascading; a document that still has children is
		/// refused by DeleteDocument.
		/// </summary>
		public void DeleteDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objs = threadState as object[];
			if (objs == null || objs.Length != 2)
			{
				CMSLogger.Logger.Warn("Invalid arguments passed to DeleteDocuments");
				return;
			}

			IProgressCallback progress = objs[0] as IProgressCallback;
			var documents = objs[1] as List<IDocumentInfo>;
			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}

			// Shared across the whole loop, so a document deleted earlier in the batch is passed
			// over if it comes up again.
			List<int> deletedDocIdList = new List<int>();

			progress.Begin(0, documents.Count);

			for (int index = 0; index < documents.Count; index++)
			{
				IDocumentInfo documentInfo = null;
				try
				{
					documentInfo = documents[index];
					if (documentInfo == null)
					{
						continue;
					}
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
					progress.SetText("Deleting " + documentInfo.Name);
					progress.StepTo(index);

					ActionStatus status = DeleteDocument(progress, documentInfo, Authentication.Instance.LoggedOnUser.ID, ref deletedDocIdList);
					if (status == ActionStatus.ABORTING)
					{
						return;
					}
				}
				catch (DeclaredAsRecordException drex)
				{
					CMSLogger.Logger.Error(drex.Message, drex);
					MessageBoxInvoker.Show(progress as ProgressWindow,
						drex.Message,
						DomainManager.Instance.Domain + " - Delete Document",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (NotAuthorizedException auth)
				{
					string messageToShow = string.Format("You do not have permission to delete the document '{0}'", documentInfo.Name);
					CMSLogger.Logger.Error(messageToShow, auth);
					MessageBoxInvoker.Show(progress as ProgressWindow,
						messageToShow,
						DomainManager.Instance.Domain + " - Delete Document",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception ex)
				{
					string messageToShow = string.Format("Failed to Delete the document '{0}'", documentInfo.Name);
					CMSLogger.Logger.Error(messageToShow, ex);
					MessageBoxInvoker.Show(progress as ProgressWindow,
						messageToShow,
						DomainManager.Instance.Domain + " - Delete Document",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			progress.End();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Undoes the checkout of each document, discarding its local workarea copy.
		/// </summary>
		public void UndoDocuments(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			var objects = threadState as object[];

			if (objects == null || objects.Length != 2)
			{
				CMSLogger.Logger.Warn("Invalid arguments passed to UndoDocuments");
				return;
			}

			IProgressCallback progress = objects[0] as IProgressCallback;
			var documents = objects[1] as List<IDocumentInfo>;

			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}

			progress.Begin(0, documents.Count);
			for (int i = 0; i < documents.Count; i++)
			{
				IDocumentInfo documentInfo = documents[i];

				// An owner of INVALID_ID is treated as not checked out; the bar still advances
				// past it.
				if (documentInfo.Owner == InfoBase.INVALID_ID)
				{
					//not checked out
					progress.StepTo(i);
					continue;
				}

				progress.SetText("Undoing " + documentInfo.Name);
				progress.StepTo(i);

				if (progress.IsAborting)
				{
					progress.End();
					return;
				}
				try
				{
					// The server undoes the checkout and returns the updated document, whose
					// workarea path is then used to delete the local copy.
					IDocumentInfo document = BusinessAdapter.Instance.Document.UndoCheckout(documentInfo.ID);

					string workareaFile = DocPathFormatter.MakeCurrentWorkareaLocation(document, Authentication.Instance.LoggedOnUser.ID);
					FileSystemLayer.DeleteIfExists(workareaFile);
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
						NotificationType.UPDATE, document));
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					Cursor.Current = Cursors.Default;
					MessageBoxInvoker.Show(progress as ProgressWindow,
						"Failed to Undo the modification to the Document.",
						DomainManager.Instance.Domain + " - Undo Modification",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					// An abort ends the progress here, and the next pass through the loop returns
					// at its abort check.
					if (progress.IsAborting)
					{
						progress.End();
					}
				}
			}
			progress.End();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Returns the InfoID shared by all the documents, or INVALID_ID. For example, [5, 5, 5]
		/// gives 5, [5, 7] gives INVALID_ID, and an empty or null list gives INVALID_ID.
		/// </summary>
		public int UniqueInfoId(List<IDocumentInfo> documents)
		{
			if (documents == null || documents.Count == 0)
			{
				return InfoBase.INVALID_ID;
			}
			int infoId = documents[0].InfoID;
			for (int i = 1; i < documents.Count; i++)
			{
				if (documents[i].InfoID != infoId)
				{
					return InfoBase.INVALID_ID;
				}
			}
			return infoId;
		}
		#endregion
	}
}
