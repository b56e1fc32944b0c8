/*
 * Keeps one maximized MDI document explorer window per container ID, hosting a tree-list control
 * that browses that container's folders and documents. The static GetInstance methods look the
 * window up in a shared hashtable keyed by ID. They build, parent and load a new window only when
 * the entry is missing or disposed; the ShowInstance overloads then show it and can locate a
 * document or folder. Setting InfoID resolves the container descriptor and sets the title, and
 * also sets the timesheet case when the container is a case. On closing, a modal progress window
 * runs while one thread animates it and another finds this user's documents checked out on this
 * machine, which are then handed to the check-in helper.
 */
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Forms;

namespace CMS.Ui.Archive.Beta
{
	public class DocumentExplorerForm : CMS.Ui.Forms.AutoTimesheetForm, CMS.Ui.Timesheet.ITimeTrackSource
	{
		#region statics
		/// <summary>
		/// Maps container ID to its form; GetInstance overwrites an entry only when the stored form
		/// is missing or disposed.
		/// </summary>
		static System.Collections.Hashtable FORMS = new System.Collections.Hashtable();
		#endregion

		#region ctors
		/// <summary>
		/// InitializeComponent must run before InfoID is set, because the InfoID setter reads and
		/// writes documentExplorerControl.
		/// </summary>
		protected DocumentExplorerForm(int infoId)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InfoID = infoId;
		}

		private void Form1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F2)
			{
			}
		}
		/// <summary>
		/// The descriptor is assigned first, so the InfoID setter sees a matching ID and only sets
		/// titles instead of fetching the descriptor again.
		/// </summary>
		protected DocumentExplorerForm(CMS.Business.DataDriven.IDDInfoDescriptor info)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			documentExplorerControl.InfoDes = info;
			InfoID = info.ID;
		}

		#endregion

		#region dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Saved under the same key OnLoad reads, so list preferences survive between
				// windows.
				documentExplorerControl.SavePreferences("documentExplorerList");
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Forms Navigation Methods

		/// <summary>
		/// Returns the cached form for infoId, or builds one when none is cached or the cached one
		/// was disposed. A new form is attached to the desktop MDI parent, maximized and loaded
		/// before it is stored; it is not shown here.
		/// </summary>
		public static DocumentExplorerForm GetInstance(int infoId)
		{
			DocumentExplorerForm frm = FORMS[infoId] as DocumentExplorerForm;
			if (frm == null || frm.IsDisposed)
			{
				frm = new DocumentExplorerForm(infoId);
				frm.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
				frm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				frm.documentExplorerControl.LoadExplorer();
				// Runs the setter again; the ID already matches, so only the title and timesheet
				// case are applied again.
				frm.InfoID = infoId;
				FORMS[infoId] = frm;
			}
			return frm;
		}
		public static DocumentExplorerForm GetInstance(CMS.Business.DataDriven.IDDInfoDescriptor infoDes)
		{
			// A null descriptor creates nothing and caches nothing.
			if (infoDes == null)
			{
				return null;
			}
			DocumentExplorerForm frm = FORMS[infoDes.ID] as DocumentExplorerForm;
			if (frm == null || frm.IsDisposed)
			{
				frm = new DocumentExplorerForm(infoDes);
				frm.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
				frm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				frm.documentExplorerControl.LoadExplorer();
				FORMS[infoDes.ID] = frm;
			}
			return frm;
		}
		public static DocumentExplorerForm ShowInstance(int infoID, CMS.Business.Doc.IDocumentInfo documentInfo)
		{
			// ShowInstance runs first, so the form is visible before the document is located;
			// locate failures are logged, not thrown.
			DocumentExplorerForm frm = ShowInstance(infoID);
			if (frm != null)
			{
				frm.LocateDocument(documentInfo);
			}
			return frm;
		}
		public static DocumentExplorerForm ShowInstance(int infoID, CMS.Business.DataDriven.IFolderInfoDescriptor folderInfo)
		{
			DocumentExplorerForm frm = ShowInstance(infoID);
			if (frm != null)
			{
				frm.LocateFolder(folderInfo);
			}
			return frm;
		}
		public static DocumentExplorerForm ShowInstance(CMS.Business.DataDriven.IDDInfoDescriptor infoDes)
		{
			DocumentExplorerForm frm = GetInstance(infoDes);
			// An already active window is returned as is, without Show or BringToFront.
			if(CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == frm)
			{
				return frm;
			}
			System.Windows.Forms.FormWindowState state = System.Windows.Forms.FormWindowState.Minimized;
			System.Windows.Forms.FormWindowState defaultState = System.Windows.Forms.FormWindowState.Maximized;
			if (CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
			{
				state = defaultState = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
			}
			// Show followed by BringToFront makes the form visible and places it above the other
			// MDI children.
			frm.Show();
			frm.BringToFront();
			return frm;
		}
		public static DocumentExplorerForm ShowInstance(int infoId)
		{
			DocumentExplorerForm frm = GetInstance(infoId);
			if(CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == frm)
			{
				return frm;
			}
			System.Windows.Forms.FormWindowState state = System.Windows.Forms.FormWindowState.Minimized;
			System.Windows.Forms.FormWindowState defaultState = System.Windows.Forms.FormWindowState.Maximized;
			if (CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
			{
				state = defaultState = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
			}
			frm.Show();
			frm.BringToFront();
			return frm;
		}
		/// <summary>
		/// No-op when no live form exists for the ID; Close raises OnClosing, which uses the form's
		/// current PromptForCheckin.
		/// </summary>
		public static void CloseInstance(int infoId)
		{
			CMS.Ui.Archive.Beta.DocumentExplorerForm frm = FORMS[infoId] as CMS.Ui.Archive.Beta.DocumentExplorerForm;
			if (frm == null || frm.IsDisposed)
			{
				return;
			}
			frm.Close();
		}

		public static void CloseInstance(int infoId, bool promptForCheckin)
		{
			CMS.Ui.Archive.Beta.DocumentExplorerForm frm = FORMS[infoId] as CMS.Ui.Archive.Beta.DocumentExplorerForm;
			if (frm == null || frm.IsDisposed)
			{
				return;
			}
			// Set before Close so OnClosing reads it; the value stays on the form for any later
			// close.
			frm.PromptForCheckin = promptForCheckin;
			frm.Close();
		}

		#endregion

		#region Locate stuff
		public void LocateDocument(CMS.Business.Doc.IDocumentInfo documentInfo)
		{
			
			// Exceptions are logged and swallowed, so a failed locate leaves the window open and
			// usable.
			try
			{
				documentExplorerControl.LocateDocument(documentInfo);
			}
			catch (System.Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}
		public void LocateFolder(CMS.Business.DataDriven.IFolderInfoDescriptor folderInfo)
		{
			try
			{
				documentExplorerControl.LocateFolder(folderInfo);
			}
			catch (System.Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}
		#endregion
		private CMS.Ui.Forms.Document.DocumentExplorerTreeListControl documentExplorerControl = null;
		private bool promptForCheckin = true;
		/// <summary>
		/// Written by the lookup thread and polled by the animation thread to end the progress
		/// loop.
		/// </summary>
		private bool checkindocumentsfound = false;

		/// <summary>
		/// Prompt the user to check in all documents he/she has checked out.
		/// </summary>
		public bool PromptForCheckin
		{
			get { return promptForCheckin; }
			set { promptForCheckin = value; }
		}


		public int InfoID
		{
			get
			{
				// Reads through the control's descriptor, so a descriptor must be set before the
				// getter is used.
				return documentExplorerControl.InfoDes.ID;
			}
			set
			{
				// The descriptor is fetched only when none is set or its ID differs; an unknown ID
				// leaves it null and the title unchanged.
				if (documentExplorerControl.InfoDes == null || documentExplorerControl.InfoDes.ID != value)
					documentExplorerControl.InfoDes = ArchiveHelper.GetDocumentContainerDescriptor(value);

				if (documentExplorerControl.InfoDes == null)
					return;
				if (documentExplorerControl.InfoDes is CMS.Business.DataDriven.ICaseInfoDescriptor)
				{
					CMS.Business.DataDriven.ICaseInfoDescriptor caseDes = documentExplorerControl.InfoDes as CMS.Business.DataDriven.ICaseInfoDescriptor;
					this.TimesheetCase = caseDes;
					// A ClientId of -1 means not yet resolved; the looked-up ID is stored on the
					// descriptor, so later sets skip the lookup. Example title: "Document Explorer
					// - Case A (Client B)".
					if (caseDes.ClientId == -1)
						caseDes.ClientId = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientIdForCase(caseDes.ID);
					CMS.Business.DataDriven.IClientInfoDescriptor clientDes = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientDescriptor(caseDes.ClientId);
					this.Text = this.TimesheetText = string.Format("Document Explorer - {0} ({1})", caseDes.Name, clientDes.Name);
				}
				else
				{
					this.Text = string.Format("Document Explorer - {0}", documentExplorerControl.InfoDes.Name);
				}
			}
		}

		#region designer generated

		private System.ComponentModel.Container components = null;
		private void InitializeComponent()
		{
			this.documentExplorerControl = new CMS.Ui.Forms.Document.DocumentExplorerTreeListControl();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentExplorerForm));

			this.SuspendLayout();
			// 
			// documentExplorerControl
			// 
			this.documentExplorerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(this.documentExplorerControl);

			// 
			// DocumentExplorerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(800, 558);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "DocumentExplorerForm";
			this.Text = "DocumentExplorerForm";
			this.ResumeLayout(false);
		}
		#endregion

		protected override void OnDeactivate(System.EventArgs e)
		{
			base.OnDeactivate(e);
			// Saved under the form's Name, which InitializeComponent sets to
			// "DocumentExplorerForm".
			documentExplorerControl.SavePreferences(this.Name);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			try
			{
				CMS.Ui.Desktop.DesktopMdiParent.Instance.ClearOptions();
				// With PromptForCheckin off, no lookup or dialog happens at all.
				if (!promptForCheckin)
				{
					return;
				}

				// The config switch defaults to true, so the check-in step runs unless it is
				// explicitly disabled.
				if (!CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog.show", true))
					return;

				CMS.Ui.Util.ProgressWindow progress = new CMS.Ui.Util.ProgressWindow();
				progress.DialogResult = System.Windows.Forms.DialogResult.None;
				progress.CanCancel = false;
				progress.Text = "Finding Checked Out Documents";
				// Reset before the threads start, so a flag left over from an earlier close does
				// not end the animation at once.
				checkindocumentsfound = false;
				// The animation and the lookup run on separate threads, while the UI thread blocks
				// in ShowDialog below.
				new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(_ShowProgress)).Start(new object[] { progress });

				new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(_GetDocumentsCheckedOut)).Start(new object[] { progress });

				progress.ShowDialog();

				// Read only after the dialog returns; null when the lookup failed or has not
				// assigned it.
				System.Collections.Generic.List<CMS.Business.Doc.IDocumentInfo> checkinDocuments = checkinonclosedocuments;
				if (checkinDocuments == null || checkinDocuments.Count == 0)
					return;

				CMS.Ui.Forms.Doc.DocumentCheckinHelper.CheckinDocuments(this.documentExplorerControl.InfoDes, checkinDocuments, this.documentExplorerControl.InfoDes.Name);
			}
			catch (System.Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}
		/// <summary>
		/// Steps the progress bar every 600 ms until the lookup sets checkindocumentsfound, or the
		/// window reports OK, aborting or disposed, then ends it if it still exists.
		/// </summary>
		private void _ShowProgress(object data)
		{
			CMS.Ui.Util.ProgressWindow window = (data as object[])[0] as CMS.Ui.Util.ProgressWindow;
			if (window == null || window.IsAborting || window.IsDisposed)
				return;
			window.SetText("Finding Checked out Documents");
			int count = 0;
			int countDelay = 100;
			window.Begin(count, countDelay);
			while (true)
			{
				// With countDelay 100, count runs 0..98 and is reset once it reaches 99, so the
				// bar cycles without passing the range given to Begin.
				if (count == countDelay - 1) count = 0;
				if ((!this.checkindocumentsfound) &&
					window.DialogResult != System.Windows.Forms.DialogResult.OK &&
					!window.IsAborting &&
					!window.IsDisposed)
				{
					window.StepTo(count++);
					System.Threading.Thread.Sleep(600);
					continue;
				}
				break;
			}
			if (!window.IsDisposed)
			{
				window.End();
			}
		}

		private System.Collections.Generic.List<CMS.Business.Doc.IDocumentInfo> checkinonclosedocuments = null;

		private void _GetDocumentsCheckedOut(object args)
		{
			try
			{
				// Queries the documents held by the logged-on user in this container; the helper
				// then keeps only those checked out on this machine.
				System.Collections.Generic.List<CMS.Business.Doc.IDocumentInfo> docList
							= CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocumentsByUser
							(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID, documentExplorerControl.InfoDes.ID);

				// Remove the documents that are NOT on this machine
				checkinonclosedocuments = CMS.Ui.Forms.Doc.DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(docList);
			}
			catch (System.Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				// Set on failure too, so the progress animation ends; OnClosing resets it before each
				// lookup.
				checkindocumentsfound = true;
			}
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				documentExplorerControl.LoadPreferences("documentExplorerList");
			}
			catch (System.Exception ex)
			{
				// Preference load errors are logged so the form still opens.
				CMSLogger.Logger.Error("Failed to load document explorer", ex);
			}
		}
		/// <summary>
		/// Packs the progress window, documents, version and comment into an object array, runs the
		/// check-in action on an STA worker thread, and blocks on the modal progress window. The
		/// finally block restores the default cursor even if this throws.
		/// </summary>
		private void CheckinDocumentsWithProgress(System.Collections.Generic.List<CMS.Business.Doc.IDocumentInfo> checkinDocuments, string version, string comment)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				CMS.Ui.Util.ProgressWindow progress = new CMS.Ui.Util.ProgressWindow();
				progress.Text = "Checking In";

				object[] args = new object[] {
					progress,
					checkinDocuments,
					version,
					comment,
					null,
					string.Empty
				};

				System.Threading.Thread checkinDocumentsThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExplorerDocumentAction.Instance.CheckinDocuments));
				// CMS Client SDK are run in STA mode. 
				// Hence the thread should be declared in STA mode.
				checkinDocumentsThread.SetApartmentState(System.Threading.ApartmentState.STA);
				checkinDocumentsThread.Start(args);
				progress.ShowDialog();
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}
	}
}
