/*
 * Provides static helpers for the archive UI. They find and check in documents the current user
 * has checked out on this machine, move legacy work-area files, and turn emails and their
 * attachments into temp files. They also print or fax files by briefly swapping the default
 * printer in the registry, open documents on an STA worker thread behind a progress window, and
 * resolve descriptors. CheckinAllDocuments coordinates two worker threads through the two static
 * fields: one fills the document list, while the other animates the progress bar until the flag
 * shows the search is over.
 */
namespace CMS.Ui.Archive
{
	using System;
	using System.Windows.Forms;
	using CMS.Business.Util;
	using System.Threading;
	using System.IO;
	using CMS.Ui.Util;
	using CMS.Business.Doc;
	using CMS.Business.Domain;
	using Business.DataDriven;
	using System.Collections.Generic;
	using CMS.Business.DataDriven.Archive;
	using CMS.Config;
	using Aspose.Email;
	using CollectionOfPath = System.Collections.Generic.Dictionary<string, string>;
	using CollectionOfPaths = System.Collections.Generic.List<string>;
	using Aspose.Email.Tools.Conversions;
	using CMS.Ui.OutlookStorage;

	public class ArchiveHelper
	{
		/// <summary>
		/// Holds the documents found checked out to the current user on this machine. The search
		/// worker writes it, and CheckinAllDocuments reads it after the search dialog closes; if
		/// the search throws, it keeps its previous value.
		/// </summary>
		private static List<IDocumentInfo> checkinonclosedocuments;
		/// <summary>
		/// CheckinAllDocuments sets this false before starting the threads, and the search worker
		/// sets it true on both success and failure. _ShowProgress polls it to know when to stop.
		/// </summary>
		private static bool checkindocumentsfound;
		
		public ArchiveHelper()
		{
		}
		
		public static void InitSiteSession()
		{
			//this forces the reload of the site session so that any action relying on site access will
			// require an initialised site session to avoid null pointer exception
			try
			{
				// The value read is discarded; only the access of SiteSession matters, and any
				// exception from it is swallowed.
				int id = DocumentMgmtSessionSingleton.SiteSession.SiteId;
			}
			catch (Exception) { }
		}
		
		/// <summary>
		/// Runs as the search worker, receiving a one-element array that holds the progress window.
		/// Only when that element is an IProgressCallback does it query the user's documents and
		/// filter them to those checked out on this machine. It then sets the flag.
		/// </summary>
		private static void _GetDocumentsCheckedOut(object args)
		{
			IProgressCallback progress = (args as object[])[0] as IProgressCallback;

			//If called from code versions of this method will need IProgresscallback set to null
			if (progress == null)
			{
			}
			else
			{
				try
				{
					checkinonclosedocuments = Ui.Forms.Doc.DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(DocumentMgmtSessionSingleton.MasterSession.GetDocumentsByUser(Authentication.Instance.LoggedOnUser.ID));
					checkindocumentsfound = true;
				}
				catch(Exception exc)
				{
					//not fatal, will just checkin the docs later
					CMSLogger.Logger.Error(exc);
					checkindocumentsfound = true;
				}
			}
		}

		/// <summary>
		/// The search has no known length, so this thread drives the bar round in cycles. It stops
		/// when the flag is set, the dialog reports OK, or the window is aborting or disposed.
		/// </summary>
		private static void _ShowProgress(object data)
		{
			ProgressWindow progress = (data as object[])[0] as ProgressWindow;
			
			if (progress == null || progress.IsAborting || progress.IsDisposed)
			{
				return;
			}

			progress.SetText("Finding Checked out Documents");

			int progVal = 0;
			int maxVal = 100;

			progress.Begin(progVal, maxVal);

			while(true)
			{
				// Wraps before reaching maxVal: StepTo receives 0, 1, ... 98, and when progVal
				// reaches 99 it resets. One lap is therefore 99 steps of about 600 ms, roughly a
				// minute.
				if (progVal == (maxVal-1))
				{
					progVal = 0;
				}

				// The flag is checked before every step, so the loop stops within about 600 ms of
				// the search finishing.
				if (checkindocumentsfound == true || 
					progress.DialogResult== DialogResult.OK || 
					progress.IsAborting || 
					progress.IsDisposed)
				{
					break;
				}
				progress.StepTo(progVal++);				
				Thread.Sleep(600);

			}

			// End is called only on a window that is still live.
			if (!progress.IsDisposed)
			{
				progress.End();
			}
		}


		/// <summary>
		/// Works in two phases on the calling thread. First, a modal dialog is shown while the
		/// worker threads search. Then, depending on CHECKIN_DOCS_ON_APP_CLOSE_AUTOMATIC_KEY
		/// (default false), either every found document is checked in, or a selection form picks
		/// which ones to check in. Any exception is logged and swallowed.
		/// </summary>
		public static void CheckinAllDocuments()
		{
			try
			{
				ProgressWindow progress = new ProgressWindow();
				progress.StartPosition = FormStartPosition.CenterScreen;
				progress.DialogResult=DialogResult.None;
				progress.CanCancel=false;
				progress.Text = "Finding All Checked Out Documents";
				// Reset before the threads start, because a true left over from an earlier call
				// would stop the new animation at once.
				checkindocumentsfound = false;

				// Both threads get the same window. ShowDialog then blocks this thread until the
				// window closes, and only after that is the static list read.
				new Thread(new ParameterizedThreadStart(_ShowProgress)).Start(new object[] { progress });
				new Thread(new ParameterizedThreadStart(_GetDocumentsCheckedOut)).Start(new object[] { progress });
				progress.ShowDialog();

				// When nothing is found, or the list was never set, the method ends without a
				// prompt.
				if (checkinonclosedocuments == null || checkinonclosedocuments.Count == 0)
				{
					return;
				}

				if ( CMSConfigurationSettings.GetConfigBoolean(UiConstants.CHECKIN_DOCS_ON_APP_CLOSE_AUTOMATIC_KEY, false) )
				{
					progress = new ProgressWindow();
					progress.StartPosition = FormStartPosition.CenterScreen;
					progress.Text = "Checking In";
					// This is the argument layout CheckinDocuments receives: the window, the
					// document list, then empty strings and a null in fixed positions. The manual
					// branch uses the same layout.
					object[] list = { progress, checkinonclosedocuments, string.Empty, string.Empty, null, string.Empty };
					Thread checkInProcess = new Thread(ExplorerDocumentAction.Instance.CheckinDocuments);
					// SetApartmentState must be called before Start, so the worker runs in a
					// single-threaded apartment from its first line.
					checkInProcess.SetApartmentState(ApartmentState.STA);
					checkInProcess.Start(list);
					progress.ShowDialog();
				}
				else
				{
					CMS.Ui.Archive.Util.MultiCheckinDocumentForm catalog = new CMS.Ui.Archive.Util.MultiCheckinDocumentForm();
					catalog.StartPosition = FormStartPosition.CenterScreen;
					catalog.Text = DomainManager.Instance.Domain + " - Check in Documents";
					catalog.Message = "The following documents are currently checked-out by you, please indicate which of these documents you would like to Check in?";
					catalog.Documents = checkinonclosedocuments;

					// Cancelling, or confirming with nothing ticked, ends the method without
					// checking anything in.
					if (catalog.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}

					List<IDocumentInfo> checkedIn = catalog.CheckedDocuments;
					if (checkedIn.Count == 0)
					{
						return;
					}

					progress = new ProgressWindow();
					progress.Text = "Checking In";
					object[] list = { progress, checkedIn, string.Empty, string.Empty, null, string.Empty };
					Thread checkInProcess = new Thread(ExplorerDocumentAction.Instance.CheckinDocuments);
					checkInProcess.SetApartmentState(ApartmentState.STA);
					checkInProcess.Start(list);
					progress.ShowDialog();
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error("Failed to checkin all documents", e);
			}
		}

		/// <summary>
		/// Inform the user that the document cannot be accessed from this site because 
		/// it has not yet be copied to the master site.
		///</summary>
		/// <param name="documentName"></param>
		/// <param name="progress"></param>
		public static void ShowCannotOpenDocNotAtMasterMsg(string documentName, IProgressCallback progress)
		{
			// Any failure while showing the warning is swallowed.
			try
			{
				string msg = string.Format("Unable to open document '{0}' as it has not yet been transferred to the master document archive. Please try again shortly.", documentName);
				// When a progress callback is given, its window is passed as the owner, so the box
				// stays above it.
				if (progress != null)
				{
					MessageBox.Show(
						(progress as ProgressWindow), // provide the message box with the hosting window
						msg,
						DomainManager.Instance.Domain,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show(
						msg,
						DomainManager.Instance.Domain,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// For each of the logged-on user's documents, moves the work-area file from its legacy
		/// path to the non-versioned path. It returns at once when no user is logged on. A failure
		/// on one document is logged without stopping the rest.
		/// </summary>
		public static void PerformWorkAreaUpgrade()
		{
			// Get the currently logged on user.
			if (Authentication.Instance.LoggedOnUser == null)
			{
				return;
			}

			int userId = Authentication.Instance.LoggedOnUser.ID;
			List<IDocumentInfo> documents = BusinessAdapter.Instance.Document.GetDocumentsByUser(userId);

			string machineName = System.Environment.MachineName;
			foreach (IDocumentInfo document in documents)
			{
				try
				{
					// See if the work area directory exists
					// If it doesn't, skip it until the next time we want to check 
					// in the document.  When we check in the document, we'll call this code first to 
					// upgrade the document if needed.

					string oldWorkAreaLocation = Doc.DocPathFormatter.MakeLegacyWorkareaLocation(document);
					if (!FileSystemLayer.FileExists(oldWorkAreaLocation))
					{
						continue;
					}

					string newWorkAreaLocation = Ui.Doc.DocPathFormatter.MakeNonVersionedWorkareaLocation(document);

					try
					{
						// A move is tried first; if it throws, the file is copied instead, which
						// leaves the legacy file in place.
						FileSystemLayer.MoveFile(oldWorkAreaLocation, newWorkAreaLocation);
					}
					catch (Exception)
					{
						FileSystemLayer.FileCopy(oldWorkAreaLocation, newWorkAreaLocation);
					}
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Error("Failed to upgrade checked out doc-" + document, e);
				}
			}
		}

		/// <summary>
		/// Returns the format to load an email based on its extension type
		/// </summary>
		/// <param name="emailFilename"></param>
		/// <returns></returns>
		public static LoadOptions GetMessageFormat(string emailFilename)
		{
			string extension = Path.GetExtension(emailFilename);
			// MSG is the fallback: any extension other than .eml, .msg or .mht, or no extension,
			// returns these options. The switch lowercases first, so 'Note.EML' yields
			// EmlLoadOptions.
			LoadOptions format = new MsgLoadOptions();
			switch (extension.ToLower())
			{
				case ".eml":
					format = new EmlLoadOptions();
					break;
				case ".msg":
					format = new MsgLoadOptions();
					break;
				case ".mht":
					format = new MhtmlLoadOptions();
					break;
			}

			return format;
		}

		public static String EmailToWord(String emailFilename)
		{
			// Loads the email and saves it as MHTML into a new temp file whose name ends in
			// '.msg.doc', then returns that path. The file is not deleted here.
			string tempWordFile = FileSystemLayer.GetTempFileName(".msg.doc");
			using (MailMessage mailMessage = MailMessage.Load(emailFilename))
			{
				mailMessage.Save(tempWordFile, SaveOptions.DefaultMhtml);
			}
			CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempWordFile + "'");
			return tempWordFile;
		}
		// save attachments returns temporary filename to original attachment name
		public static CollectionOfPath SaveEmailAttachments(MailMessage msg)
		{
			// In the first pass, each attachment is written to its own temp file, and this map
			// records temp path to cleaned display name.
			CollectionOfPath fileTempName2RealName = new CollectionOfPath();
			foreach (Attachment attachment in msg.Attachments)
			{
				string tempPath = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(DocumentHelper.GetValidDocumentName(attachment.Name)));
				// An attached email (message/rfc822) is loaded back and saved as a Unicode Outlook
				// MSG file instead of being written raw.
				if (string.Compare(attachment.ContentType.MediaType, "message/rfc822", true) == 0)
				{
					using (MemoryStream ms = new MemoryStream())
					{
						attachment.Save(ms);
						// Save leaves the stream at its end, so it must be rewound for Load to
						// read the message back.
						ms.Position = 0;
						MailMessage mailmsg = MailMessage.Load(ms);
						mailmsg.Save(tempPath, new Aspose.Email.MsgSaveOptions(Aspose.Email.MailMessageSaveType.OutlookMessageFormatUnicode));
					}
				}
				else
				{
					attachment.Save(tempPath);
				}
				  
				CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempPath + "'");

				if (!fileTempName2RealName.ContainsKey(tempPath))
				{
					// Each DocumentHelper.DISSALLOW character in the name is replaced by a space.
					// An attached email whose valid name does not end in '.msg' gets '.msg'
					// appended.
					string clean = attachment.Name;
					foreach (char c in DocumentHelper.DISSALLOW)
					{
						clean = clean.Replace(c, ' ');
					}

					string saveAsExtension = FileSystemLayer.GetExtension(DocumentHelper.GetValidDocumentName(attachment.Name));
					if (string.Compare(attachment.ContentType.MediaType, "message/rfc822", true) == 0
						&& string.Compare(saveAsExtension, ".msg", true) != 0)
					{
						clean += ".msg";
					}

					fileTempName2RealName.Add(tempPath, clean);
				}
				// match the file creation time to the email date
				FileSystemLayer.SetFileCreationTime(tempPath, msg.Date);
				FileSystemLayer.SetFileLastWriteTime(tempPath, msg.Date);
			}
			// The message is disposed here, so the caller must not use msg after this call.
			msg.Dispose();

			// TrialRenameAttachments
			CollectionOfPath realPath2RealName = new CollectionOfPath();
			foreach (string path in fileTempName2RealName.Keys)
			{
				string realName = fileTempName2RealName[path];
				CollectionOfPaths pathsWithThisName = GetPathsForAttachment(realName, fileTempName2RealName);
				if (pathsWithThisName.Count == 1)
				{
					realPath2RealName.Add(pathsWithThisName[0], realName);
				}
				else if (pathsWithThisName.Count > 1)
				{
					foreach (string n in pathsWithThisName)
					{
						if (ReadSize(n) == 0)
						{
							continue;
						}

						// A path whose name is shared is visited once per member of its group, and
						// this check stops it from being added twice.
						if (!realPath2RealName.ContainsKey(n))
						{
							realPath2RealName.Add(n, realName);
						}
					}
				}
			}
			return realPath2RealName;
		}

		/// <summary>
		/// Follows the same two passes as SaveEmailAttachments, but reads the attachments through
		/// OutlookStorage.Message from the MSG file at tempMsgLocation. mailMessage supplies only
		/// the date for each temp file and is not disposed here. Embedded emails get no '.msg'
		/// suffix on this path.
		/// </summary>
		public static CollectionOfPath SaveEmailAttachmentsMAPI(string tempMsgLocation, MailMessage mailMessage)
		{
			CollectionOfPath tempPath2RealName = new CollectionOfPath();
			using (OutlookStorage.Message oMsg = new OutlookStorage.Message(tempMsgLocation))
			{
				foreach (OutlookStorage.Attachment attachment in oMsg.Attachments)
				{
					string tempPath = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(attachment.Filename));
					byte[] bytes = attachment.Data;
					// The attachment's bytes are written whole to a new temp file named with the
					// attachment's extension.
					using (System.IO.FileStream f = System.IO.File.Create(tempPath))
					{
						f.Write(bytes, 0, bytes.Length);
						f.Close();
					}
					CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempPath + "'");
					FileSystemLayer.SetFileCreationTime(tempPath, mailMessage.Date);
					FileSystemLayer.SetFileLastWriteTime(tempPath, mailMessage.Date);
					if (!tempPath2RealName.ContainsKey(tempPath))
					{
						string clean = attachment.Filename;
						foreach (char c in DocumentHelper.DISSALLOW)
						{
							clean = clean.Replace(c, ' ');
						}
						tempPath2RealName.Add(tempPath, clean);
					}
				}
			}

			// TrialRenameAttachments
			CollectionOfPath realPath2RealName = new CollectionOfPath();
			foreach (string path in tempPath2RealName.Keys)
			{
				string realName = tempPath2RealName[path];
				CollectionOfPaths pathsWithThisName = GetPathsForAttachment(realName, tempPath2RealName);
				if (pathsWithThisName.Count == 1)
				{
					realPath2RealName.Add(pathsWithThisName[0], realName);
				}
				else if (pathsWithThisName.Count > 1)
				{
					foreach (string n in pathsWithThisName)
					{
						if (ReadSize(n) == 0)
						{
							continue;
						}

						if (!realPath2RealName.ContainsKey(n))
						{
							realPath2RealName.Add(n, realName);
						}
					}
				}
			}
			return realPath2RealName;
		}

		/// <summary>
		/// Returns the number of characters the file decodes to, not its byte count. A read error
		/// is logged and counts as 0, so the caller treats the file as empty.
		/// </summary>
		private static int ReadSize(string path)
		{
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(path);
				string content = sr.ReadToEnd();
				return content.Length;
			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
				return 0;
			}
			finally
			{
				// This inner catch also covers the case where the reader was never created and sr
				// is still null.
				try
				{
					sr.Close();
				}
				catch (Exception) { }
			}
		}

		/// <summary>
		/// Scans the whole map and returns every path whose name equals name exactly, using a
		/// case-sensitive ordinal comparison.
		/// </summary>
		private static CollectionOfPaths GetPathsForAttachment(string name, CollectionOfPath pathToNameDict)
		{
			CollectionOfPaths results = new CollectionOfPaths();
			foreach (string path in pathToNameDict.Keys)
			{
				if (pathToNameDict[path] == name)
				{
					results.Add(path);
				}
			}
			return results;
		}

		/// <summary>
		/// Returns name unchanged unless currentNames holds it, compared case-insensitively. On a
		/// match, it tries counters 1, 2, ... with localised text 200112 until the result is not in
		/// currentNames. That final Contains check is case-sensitive.
		/// </summary>
		public static string GetNextAttachmentName(List<string> currentNames, string name)
		{
			foreach (string n in currentNames)
			{
				if (string.Compare(n, name, true) != 0) continue;
				// name_wo_ext holds the result of Path.GetExtension, such as '.pdf' for
				// 'report.pdf'. On the first try, text 200112 receives 'report', '1' and '.pdf'.
				string name_wo_ext = Path.GetExtension(n);
				string newName = string.Empty;
				bool foundNewName = false;
				int i = 1;
				while (!foundNewName)
				{
					int maxSize = i.ToString().Length + 2 + name_wo_ext.Length;//2 for () at the end
					if (maxSize + n.Length > DocumentHelper.MAX_NAME_LENGTH)
					{
						newName = n.Substring(0, DocumentHelper.MAX_NAME_LENGTH - maxSize);
					}
					newName = Business.Localisation.Local.Instance.GetText(200112
						, Path.GetFileNameWithoutExtension(name), i.ToString(), name_wo_ext);

					if (!currentNames.Contains(newName))
					{
						foundNewName = true;
					}
					else
					{
						i++;
					}
				}
				// foundNewName is always true once the while loop ends, so the first matching
				// entry returns.
				if (foundNewName)
				{
					return newName;
				}
			}
			return name;
		}

		/// <summary>
		/// Prints documentName through the shell print verb, with the cms.fax.printer setting as
		/// the default printer for the duration.
		/// </summary>
		public static void FaxDocument(string documentName)
		{
			string faxPrinter = CMSConfigurationSettings.AppSettings["cms.fax.printer"];
			// An empty or missing setting is rejected here.
			if (string.IsNullOrEmpty(faxPrinter))
			{
				MessageBox.Show("A default Fax Printer has not been defined.", DomainManager.Instance.Domain + " - Archive - Incorrect Configuration", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// The previous default is kept so that the finally block restores it even when
			// printing throws.
			string currentPrinter = SetAsDefaultPrinter(faxPrinter);

			try

			{
				System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
				info.UseShellExecute = true;
				info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
				info.CreateNoWindow= true;
				info.Verb = "print";
				info.FileName = documentName;

				// The shell "print" verb sends the file to the current default printer, which is
				// why the default is switched first. The printing process is awaited, for a minute
				// at most as some viewers stay open, before the default is switched back.
				using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
				{
					if (process != null)
					{
						process.WaitForExit(60000);
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to Fax the document " + documentName, DomainManager.Instance.Domain + " - Archive - Fax Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				SetAsDefaultPrinter(currentPrinter);
			}
		}

		/// <summary>
		/// Works like FaxDocument but uses cms.default.printer and shows no message when that
		/// setting is empty. With an empty setting, SetAsDefaultPrinter returns it unchanged, the
		/// file goes to the current default, nothing waits for the process, and the restore in
		/// finally does nothing.
		/// </summary>
		public static void PrintDocument(string documentName)
		{
			string defaultPrinter = CMSConfigurationSettings.AppSettings["cms.default.printer"];
			string currentPrinter = SetAsDefaultPrinter(defaultPrinter);
				
			try
			{
				System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
				info.CreateNoWindow= true;
				info.WindowStyle= System.Diagnostics.ProcessWindowStyle.Hidden;
				info.UseShellExecute = true;
				info.Verb = "print";
				info.FileName = documentName;
				// A switched default printer is restored only once the printing process is done,
				// or after a minute at most as some viewers stay open.
				using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
				{
					if (process != null && !string.IsNullOrEmpty(defaultPrinter))
					{
						process.WaitForExit(60000);
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to Print the document " + documentName, DomainManager.Instance.Domain + " - Archive - Print Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				//reset default printer
				SetAsDefaultPrinter(currentPrinter);
			}
		}

	
		/// <summary>
		/// Wraps the single document in a list, so it goes through the List overload and its
		/// accessible-site check.
		/// </summary>
		public static void OpenDocument(IDocumentInfo documentInfo)
		{
			List<IDocumentInfo> list = new List<IDocumentInfo>();
			list.Add(documentInfo);
			OpenDocuments(list);
		}

		/// <summary>
		/// This overload runs _OpenDocuments, which has no site check. The calling thread waits in
		/// ShowDialog while the STA worker opens the documents.
		/// </summary>
		public static void OpenDocuments(System.Collections.ArrayList documents)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				ProgressWindow progWin = new Ui.Util.ProgressWindow();
				progWin.Text = "Opening";
				object[] openForStreamingParams = { progWin, documents };
				Thread openProcess = new Thread(_OpenDocuments);
				openProcess.SetApartmentState(ApartmentState.STA);
				openProcess.Start(openForStreamingParams);
				progWin.ShowDialog();
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to Print the document(s).", DomainManager.Instance.Domain + " - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Runs __OpenDocuments, which skips and warns about documents not accessible from this
		/// site.
		/// </summary>
		public static void OpenDocuments(List<IDocumentInfo> documents)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				ProgressWindow progWin = new Ui.Util.ProgressWindow();
				progWin.Text = "Opening";
				object[] openForStreamingParams = { progWin, documents };
				Thread openProcess = new Thread(__OpenDocuments);
				openProcess.SetApartmentState(ApartmentState.STA);
				openProcess.Start(openForStreamingParams);
				progWin.ShowDialog();
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to Print the document(s).", DomainManager.Instance.Domain + " - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Items are cast with as, so an item that is not an IDocumentInfo becomes null. Reading
		/// its Name then throws; the general catch logs that and the loop ends.
		/// </summary>
		private static void _OpenDocuments(object threadState)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			object[] array = threadState as object[];
			if (array == null)
			{
				return;
			}

			IProgressCallback progress = array[0] as IProgressCallback;
			System.Collections.ArrayList documents = array[1] as System.Collections.ArrayList;
			// A missing array, callback or list, or an empty list, ends the worker before Begin.
			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}

			try
			{
				progress.Begin(0, documents.Count);
				IDocumentInfo documentInfo = null;
				for (int i = 0; i < documents.Count; i++)
				{
					documentInfo = documents[i] as IDocumentInfo;
					progress.SetText("Opening " + documentInfo.Name);
					// Stepping to i before opening makes the bar show how many documents are
					// already done.
					progress.StepTo(i);

					// Abort is checked both before and after each open, so a cancel during one
					// open stops the loop before the next one starts.
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}

					Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(documentInfo, progress, false);

					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
				}
			}
			catch (Business.Exceptions.UserCancelledException) { }
			catch (Exception x)
			{
				// Reached only for errors other than UserCancelledException, which ends the loop
				// without logging.
				CMSLogger.Logger.Error(x);
			}
			finally
			{
				progress.End();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Follows the same flow as _OpenDocuments, with typed items and a site check per document.
		/// </summary>
		private static void __OpenDocuments(object threadState)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			object[] array = threadState as object[];
			if (array == null)
			{
				return;
			}

			IProgressCallback progress = array[0] as IProgressCallback;
			List<IDocumentInfo> documents = array[1] as List<IDocumentInfo>;
			if (progress == null || documents == null || documents.Count == 0)
			{
				return;
			}

			try
			{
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

					// A document not accessible from this site gets a warning owned by the
					// progress window and is skipped, and the loop continues with the rest.
					if (OeSite.IsAccessibleSite(documentInfo) == false)
					{
						ShowCannotOpenDocNotAtMasterMsg(documentInfo.Name, progress);
						continue;
					}

					Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(documentInfo, progress, false);
					
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
				}
			}
			catch (Business.Exceptions.UserCancelledException) { }
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
			finally
			{
				progress.End();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		//Check if case descriptor ,if not try client descriptor
		public static IDDInfoDescriptor GetDocumentContainerDescriptor(int infoId)
		{
			// The lookup order is case, then client, then document library. The first non-null
			// result wins, and null is returned when infoId matches none of them.
			IDDInfoDescriptor descriptor = null;

			//Case By Case Document
			descriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(infoId);

			if (descriptor == null)
			{
				//ClientDescriptor
				descriptor = BusinessAdapter.Instance.Client.GetClientDescriptor(infoId);
				if (descriptor == null)
				{
					//DocumentLibraryDescriptor

					IDocumentLibraryInfo documentLibraryInfo = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(infoId);

					if (documentLibraryInfo != null)
					{
						descriptor = new DocumentLibraryInfoDescriptor(documentLibraryInfo);
					}
				}
			}
			return descriptor;
		}

		public static IDDInfoDescriptor ResolveCaseOrClientDescriptor(int infoId)
		{
			// Works like GetDocumentContainerDescriptor without the document-library fallback,
			// returning null when neither a case nor a client matches.
			IDDInfoDescriptor descriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(infoId);
			if (descriptor != null)
			{
				return descriptor;
			}
			return BusinessAdapter.Instance.Client.GetClientDescriptor(infoId);
		}

        /// <summary>
        /// Sets a printer as default
        /// </summary>
        /// <param name="defaultPrinter"></param>
        public static string SetAsDefaultPrinter(string defaultPrinter)
        {
            // An empty or null name returns at once with no registry change. A caller restoring this value
            // therefore also does nothing.
            if (string.IsNullOrEmpty(defaultPrinter))
            {
                return defaultPrinter;
            }

            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            // The HKCU subkey path comes from cms.default.printer.key and is opened writable. Its
            // 'Device' value is read as the current default and is overwritten only when it
            // differs under an ordinal, case-sensitive comparison.
            key = key.OpenSubKey(CMSConfigurationSettings.AppSettings["cms.default.printer.key"], true);

            string currentPrinter = (string)key.GetValue("Device");
            if (currentPrinter.Equals(defaultPrinter) == false)
            {
                key.SetValue("Device", defaultPrinter);
            }

            key.Close();

            // Returning the old value lets callers pass it back later to restore the previous
            // default, as FaxDocument and PrintDocument do in finally.
            return currentPrinter;
        }

        /// <summary>
        /// Obtains files dropped into control from windows explorer
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static string[] GetExplorerDragFilenames(DragEventArgs e)
        {
            // Data that is not a file drop gives null from the as cast, and an empty array is
            // returned.
            System.Array array = e.Data.GetData(DataFormats.FileDrop) as System.Array;
            if (array == null)
            {
                return new string[] { };
            }

            // The dropped items are copied through an ArrayList to produce a typed string array.
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList(array);
            return (string[])arrayList.ToArray(typeof(string));
        }
	}
}
