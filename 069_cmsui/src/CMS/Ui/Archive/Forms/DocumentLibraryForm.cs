/*
 * Shows every document library the logged-on user may see as one tab of an MDI child form, with a
 * DocumentLibraryExplorerControl inside each tab. Only one form exists at a time, and a new one is
 * built once the old one is disposed. The ShowInstance overloads show the form maximized, then
 * select a tab by matching its Tag descriptor's ID, and can also pass a folder or document to that
 * tab's explorer. OnLoad registers a library notification sink, picks and orders the libraries,
 * and builds the tabs, but each explorer loads its content only when its tab is first selected.
 * Dispose saves the selected explorer's state and the tab order, unregisters the sink and closes
 * explorer controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Security;
using CMS.Ui.Archive.MenuCommands;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;
using CMS.Ui.Util;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.Archive.Forms
{
	public class DocumentLibraryForm : CMSForm
	{
		/// <summary>
		/// Used both as the preference group passed to ReadPreferences and as the prefix of each
		/// tab-order key, which takes the form "document.library.&lt;libraryId&gt;".
		/// </summary>
		private static readonly String PREFERENCE_KEY = "document.library";
		private static DocumentLibraryForm _instance = null;
		/// <summary>
		/// Builds a new form when none exists yet or when the last one was disposed, so a caller
		/// never gets a disposed form back.
		/// </summary>
		public static DocumentLibraryForm Instance
		{
			get
			{
				if ( _instance == null || _instance.IsDisposed )
				{
					_instance = new DocumentLibraryForm();
				}
				return( _instance );
			}
		}
		/// <summary>
		/// A value of -1 means no notification registration has been made. OnLoad sets the real
		/// cookie, and Dispose unregisters only when it is not -1.
		/// </summary>
		private int _eventCookie = -1;
		private TabControlEx tabControl;
		private System.Drawing.Point dragp = System.Drawing.Point.Empty;
		private DevExpress.XtraTab.XtraTabPage dragpage = null;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The designer code must run first, because CustomInitializeComponent uses the tabControl
		/// that it creates.
		/// </summary>
		public DocumentLibraryForm()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}
		/// <summary>
		/// Returns at once when this form is already the active child of the desktop MDI parent.
		/// Otherwise it re-parents the form to the given parent, maximizes it and brings it to the
		/// front.
		/// </summary>
		public static DocumentLibraryForm ShowInstance( Form mdiParent )
		{
			DocumentLibraryForm form = DocumentLibraryForm.Instance;
			if ( DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == form )
				return( form );

			FormWindowState currentWinState = FormWindowState.Minimized;
			FormWindowState currentMdiParentState = FormWindowState.Maximized;
			if ( DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null )
			{
				currentMdiParentState = currentWinState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
			}
			form.MdiParent = mdiParent;
			form.WindowState = FormWindowState.Maximized;
			form.Show();
			form.BringToFront();
			return( form );
		}
		/// <summary>
		/// These overloads first show the form, then move to a target inside it. The navigation
		/// methods log their errors rather than throw, so the form stays shown even if the target
		/// is not found.
		/// </summary>
		public static DocumentLibraryForm ShowInstance( Form mdiParent, IDocumentInfo docInfo )
		{
			DocumentLibraryForm form = ShowInstance( mdiParent );
			if ( form != null )
			{
				form.LocateDocument( docInfo );
			}
			return( form );
		}
		public static DocumentLibraryForm ShowInstance( Form mdiParent, int infoId, IFolderInfoDescriptor folderDes )
		{
			DocumentLibraryForm form = ShowInstance( mdiParent );
			if ( form != null )
			{
				form.LocateFolder( infoId, folderDes );
			}
			return( form );
		}
		public static DocumentLibraryForm ShowInstance( Form mdiParent, int libraryId )
		{
			DocumentLibraryForm form = ShowInstance( mdiParent );
			if ( form != null )
			{
				form.SelectLibrary( libraryId );
			}
			return( form );
		}
		/// <summary>
		/// Uses docInfo.InfoID as the library ID when looking for the tab. If no tab matches,
		/// nothing happens. Otherwise the tab is selected and its first control, the explorer, is
		/// asked to find the document.
		/// </summary>
		public void LocateDocument( IDocumentInfo docInfo )
		{
			try
			{
				DevExpress.XtraTab.XtraTabPage tabPage = this.FindLibraryTab( docInfo.InfoID );
				if ( tabPage == null )
				{
					return;
				}
				tabControl.SelectedTabPage = tabPage;
				( tabPage.Controls[ 0 ] as DocumentLibraryExplorerControl ).LocateDocument( docInfo );
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
			}
		}
		/// <summary>
		/// Works the same way as LocateDocument, but hands the folder descriptor to the explorer of
		/// the matching tab.
		/// </summary>
		public void LocateFolder( int infoId, IFolderInfoDescriptor folderDes )
		{
			try
			{
				DevExpress.XtraTab.XtraTabPage tabPage = this.FindLibraryTab( infoId );
				if ( tabPage == null )
				{
					return;
				}
				tabControl.SelectedTabPage = tabPage;
				( tabPage.Controls[ 0 ] as DocumentLibraryExplorerControl ).LocateFolder( folderDes );
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
			}
		}
		public void SelectLibrary( int libraryId )
		{
			try
			{
				DevExpress.XtraTab.XtraTabPage tabPage = this.FindLibraryTab( libraryId );
				if ( tabPage == null )
				{
					return;
				}
				tabControl.SelectedTabPage = tabPage;
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
			}
		}
		/// <summary>
		/// Scans the tabs in order and returns the first whose Tag descriptor has the given ID, or
		/// null when none does. If a tab's Tag is not an IDocumentLibraryInfoDescriptor, the search
		/// ends there: the exception is logged and null is returned.
		/// </summary>
		private DevExpress.XtraTab.XtraTabPage FindLibraryTab( int libraryId )
		{
			try
			{
				foreach ( DevExpress.XtraTab.XtraTabPage page in tabControl.TabPages )
				{
					IDocumentLibraryInfoDescriptor des =
						( page.Tag as IDocumentLibraryInfoDescriptor );
					if ( des.ID == libraryId )
					{
						return( page );
					}
				}
				return( null );
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
				return( null );
			}
		}
		/// <summary>
		/// The form's Text is used as a format string with the domain as argument. The tabs copy
		/// the form's skin settings. The header position is read from configuration and compared
		/// without regard to case, with "top" as the default. For example, "LEFT" gives Left, while
		/// an unknown value such as "middle" falls through to Bottom.
		/// </summary>
		private void CustomInitializeComponent()
		{
			Text = String.Format( Text, DomainManager.Instance.Domain );
			tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
			tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
			tabControl.MouseUp += new MouseEventHandler( this.OnTabControlMouseUp );
			tabControl.SelectedPageChanged +=
				new DevExpress.XtraTab.TabPageChangedEventHandler(
					this.OnSelectedTagPageChanged );
			tabControl.AllowDrop = true;
			tabControl.DropDown = true;

			String position = CMSConfigurationSettings.GetConfigString(
				"cms.document.library.tab.location", "top" );
			if ( String.Compare( position, "top", true ) == 0 )
			{
				tabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
			}
			else if ( String.Compare( position, "left", true ) == 0 )
			{
				tabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Left;
			}
			else if ( String.Compare( position, "right", true ) == 0 )
			{
				tabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Right;
			}
			else // default to bottom
			{
				tabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
			}
		}
		/// <summary>
		/// Loads each explorer lazily. On the first selection of a tab, Loaded is false, so the
		/// explorer loads and restores its "documentExplorerList" preferences. Later selections
		/// skip both steps. Any error is logged and reported to the user with the tab's caption.
		/// </summary>
		private void OnSelectedTagPageChanged( object sender, DevExpress.XtraTab.TabPageChangedEventArgs e )
		{
			try
			{
				DocumentLibraryExplorerControl explorer = ( e.Page.Controls[ 0 ] as DocumentLibraryExplorerControl );
				if ( explorer == null )
				{
					return;
				}
				if ( explorer.Loaded == false )
				{
					explorer.LoadExplorer();
					explorer.LoadPreferences( "documentExplorerList" );
				}
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
				MessageBox.Show(
					"An unexpected error occurred while loading the library " + e.Page.Text,
					DomainManager.Instance.Domain, MessageBoxButtons.OK );
			}
		}
		/// <summary>
		/// Builds the context menu on a right-click. Add is always the first item, so the menu is
		/// never empty.
		/// </summary>
		private void OnTabControlMouseUp( object sender, MouseEventArgs e )
		{
			if ( e.Button != MouseButtons.Right )
				return;

			try
			{
				IUserInfo user = Authentication.Instance.LoggedOnUser;
				bool allowAdmin = user.HasRole("Administrator");

				PopupMenu popupMenu = new PopupMenu();
				popupMenu.MenuCommands.Add( new AddLibraryMenuCommand() );

				IDocumentLibraryInfoDescriptor libraryDes = null;
				// The open, delete and recycle-bin commands appear only when the selected tab
				// carries a library descriptor. Each group is preceded by a separator.
				if ( tabControl.SelectedTabPage != null )
				{
					libraryDes = (tabControl.SelectedTabPage.Tag as IDocumentLibraryInfoDescriptor);
					if ( libraryDes != null )
					{
						popupMenu.MenuCommands.Add( new SeparatorMenuCommand() );
						popupMenu.MenuCommands.Add( new OpenLibraryMenuCommand( libraryDes ) );
						popupMenu.MenuCommands.Add( new DeleteLibraryMenuCommand( libraryDes ) );

						popupMenu.MenuCommands.Add( new SeparatorMenuCommand() );
						popupMenu.MenuCommands.Add( new RecycleBinLibraryMenuCommand( libraryDes ) );
					}
				}

				// Administrators also get the update-tags command. A separator is added first only
				// when the last item is not already one, so two separators never stand next to
				// each other. For example, with no tab selected an admin sees Add, separator,
				// Update Tags. With a library selected the menu ends with Recycle Bin, separator,
				// Update Tags. The update-tags command receives null when no library descriptor
				// was found.
				if ( allowAdmin == true )
				{
					if ( popupMenu.MenuCommands.Count != 0 &&
						( popupMenu.MenuCommands[ popupMenu.MenuCommands.Count - 1 ]
							as SeparatorMenuCommand ) == null )
					{
						popupMenu.MenuCommands.Add( new SeparatorMenuCommand() );
					}
					popupMenu.MenuCommands.Add(
						new UpdateLibraryTagsMenuCommand( libraryDes ) );
				}

				popupMenu.TrackPopup( this, PointToScreen( new System.Drawing.Point( e.X, e.Y ) ) );
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
			}
		}
		/// <summary>
		/// On closing, the user is offered check-in of documents that are checked out to them on
		/// this machine, limited to the selected tab's library. It is skipped when no tab is
		/// selected or when taldaren.checkin.dialog.show is false.
		/// </summary>
		protected override void OnClosing( CancelEventArgs e )
		{
			// The base handlers run first. The check-in step below still runs even if one of them
			// set e.Cancel.
			base.OnClosing( e );

			try
			{
				if ( tabControl.SelectedTabPage == null )
				{
					return;
				}
				// The setting defaults to true, so the check-in prompt is offered unless
				// configuration turns it off.
				if ( CMSConfigurationSettings.GetConfigBoolean(
					"cms.checkin.dialog.show", true ) == false )
				{
					return;
				}

				IDDInfoDescriptor libraryDes =
					tabControl.SelectedTabPage.Tag as IDocumentLibraryInfoDescriptor;
				// Fetches the user's documents in the selected library, then narrows them to those
				// checked out on this machine. The helper receives the label "<name> library". The
				// finally block restores the cursor that the check-in may have changed.
				List<IDocumentInfo> docs =
					BusinessAdapter.Instance.Document.GetDocumentsByUser(
						Authentication.Instance.LoggedOnUser.ID, libraryDes.ID );
				docs = DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine( docs );

				DocumentCheckinHelper.CheckinDocuments( libraryDes, docs,
					String.Format( "{0} library", libraryDes.Name ) );
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void CheckinDocumentsWithProgress( List<IDocumentInfo> checkinDocuments,
			String version, String comment )
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ProgressWindow win = new ProgressWindow();
				win.Text = "Checking In";
				Object[] inputParams = new Object[ 6 ] {
					win, checkinDocuments, version, comment, null, String.Empty
				};
				Thread worker = new Thread(
					new ParameterizedThreadStart( ExplorerDocumentAction.Instance.CheckinDocuments ) );
				worker.SetApartmentState( ApartmentState.STA );
				worker.Start( inputParams );
				win.ShowDialog();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// The start ticks are used only for the debug timing message. The sink receives the UI
		/// thread's SynchronizationContext and is registered for LIBRARY notifications with
		/// NOTIFY_SELF. Its cookie is kept so that Dispose can unregister it.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			try
			{
				long ts = DateTime.Now.Ticks;

				DocumentLibraryEventSink sink =
					new DocumentLibraryEventSink(
						tabControl, System.Threading.SynchronizationContext.Current );
				_eventCookie = BusinessAdapter.Instance.Notification.Register( sink,
					NotificationClass.LIBRARY.ToString(),
					CMS.Business.Notification.NotificationType.NOTIFY_SELF );

				List<IDocumentLibraryInfoDescriptor> rawDocLibInfos =
					new List<IDocumentLibraryInfoDescriptor>();

				List<IDocumentLibraryInfo> personalLibraries =
					new List<IDocumentLibraryInfo>();
				// Sorts each cached library into one of three cases. When personal libraries are
				// enabled, a library whose name equals the user's ID string (for example "42" for
				// user 42) is kept as personal, with no security check, even though it is a
				// feature library. Any other feature library is dropped. The rest are kept only
				// when the RETRIEVE check returns Allow.
				foreach ( IDocumentLibraryInfo libInfo in DocumentLibraryUtil.Instance.LibraryCache.Values )
				{
					IDocumentLibraryInfoDescriptor des =
						new DocumentLibraryInfoDescriptor( libInfo );
					bool personalLibrary =
						CMSConfigurationSettings.GetConfigBoolean( "cms.enable.personal.library", false );
					if ( personalLibrary == true &&
						( String.Compare( libInfo.Name,
							(Authentication.Instance.LoggedOnUser.ID).ToString() ) == 0 ) )
					{
						personalLibraries.Add( libInfo );
						rawDocLibInfos.Add( des );
						continue;
					}
					if ( libInfo.IsFeature == true )
					{
						continue;
					}
					SecurityContext ctx = SecurityContextManager.Instance.IsSupported(
						des,
						new DocumentLibraryUri( des ),
						Authentication.Instance.LoggedOnUser,
						SecurityContextManager.SecurityAction.RETRIEVE,
						"Library" );
					if (ctx == SecurityContext.Allow)
					{
						rawDocLibInfos.Add(des);
					}
				}

				#region personal library
				//create the personal library and add it in 'rawDocLibInfos' if possible
				if ( ( CMSConfigurationSettings.GetConfigBoolean( "cms.enable.personal.library", false ) == true ) &&
					( personalLibraries.Count == 0 ) )
				{
					IDocumentLibraryInfo personalLibrary =
						DDMdlCache.Instance.MakeInstance(
							"documentlibrary", true )
							as IDocumentLibraryInfo;
					personalLibrary.Name = ( Authentication.Instance.LoggedOnUser.ID ).ToString();
					personalLibrary.HasTags = true;
					personalLibrary.IsFeature = true;
					personalLibrary.IsPublic = false;
					personalLibrary.Owners = new List<UserRoleInfo>(
						( UserRoleInfo[] )( CMS.Business.Util.IteratorUtil.GetAllAndRelease(
							CMS.Ui.User.UserSessionProxy.Instance.GetAllUserRoles() ) ).ToArray(
							typeof( UserRoleInfo ) ) );
					bool bCreated = DocumentLibraryUtil.Instance.Session.Create(
						ref personalLibrary,
						CMS.Ui.User.UserSessionProxy.Instance.GetUserByName( "Admin" ) );
					if ( bCreated == false )
					{
						MessageBox.Show(
							"It was not possible to create your personal library.",
							DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
					else
					{
						personalLibraries.Add( personalLibrary );
						rawDocLibInfos.Add(
							new DocumentLibraryInfoDescriptor(
								personalLibrary ) );
					}
				}
				#endregion personal library

				// Saved values give each library's tab position. Each pass of the count loop picks
				// the keys whose value string equals the count. The key's prefix is stripped to
				// get the library ID, which is matched against the visible libraries. For example,
				// {"document.library.7":"0", "document.library.3":"1"} places 7 before 3. Saved
				// IDs that are no longer visible are skipped.
				Dictionary<String, Object> tabOrder =
					PreferenceController.Instance.ReadPreferences( PREFERENCE_KEY );
				List<IDocumentLibraryInfoDescriptor> orderedLibraryInfos =
					new List<IDocumentLibraryInfoDescriptor>();
				for ( int count = 0; count < tabOrder.Count; count++ )
				{
					foreach ( String key in tabOrder.Keys )
					{
						if ( tabOrder[ key ].Equals( count.ToString() ) == false )
							continue;

						int libraryId = Convert.ToInt32(
							key.Replace( String.Format( "{0}.", PREFERENCE_KEY ), String.Empty ) );
						foreach ( IDocumentLibraryInfoDescriptor des in rawDocLibInfos )
						{
							if ( libraryId == ( des.ID ) )
							{
								orderedLibraryInfos.Add( des );
								break;
							}
						}
					}
				}
				// Libraries with no saved position are appended after the ordered ones, in cache
				// order. The ID check keeps any library from appearing twice.
				foreach ( IDocumentLibraryInfoDescriptor des in rawDocLibInfos )
				{
					// Only an unordered library named SoftDocs, in any case, is dropped when
					// taldaren.enable.softdocs is off. If it already has a saved position it
					// stays.
					if ( ( String.Compare( des.Name, "SoftDocs", true ) == 0 ) &&
						( CMSConfigurationSettings.GetConfigBoolean( "cms.enable.softdocs", false ) == false ) )
					{
						continue;
					}

					bool exist = false;
					foreach ( IDocumentLibraryInfoDescriptor orderedDes in orderedLibraryInfos )
					{
						if ( orderedDes.ID == des.ID )
						{
							exist = true;
							break;
						}
					}
					if ( exist == false )
					{
						orderedLibraryInfos.Add( des );
					}
				}

				// The personal library's caption shows as "<FriendlyName>'s Library". Other
				// captions show the library name with its mnemonic removed. The Tag keeps the
				// original descriptor for ID lookups and for saving. The explorer instead gets a
				// deep copy renamed to the caption, so changing the caption leaves the Tag
				// unchanged.
				foreach ( IDocumentLibraryInfoDescriptor des in orderedLibraryInfos )
				{
					DevExpress.XtraTab.XtraTabPage tabPage = new DevExpress.XtraTab.XtraTabPage();
					String displayName = ( CMSConfigurationSettings.GetConfigBoolean( "cms.enable.personal.library", false ) == true ) &&
						( des.IsFeature == true ) &&
						( String.Compare( des.Name, Authentication.Instance.LoggedOnUser.ID.ToString() ) == 0 )
						? String.Format( "{0}'s Library", Authentication.Instance.LoggedOnUser.FriendlyName ) : des.Name;
					tabPage.Text = ADefaultRenderer.RemoveMnemonic( displayName );
					tabPage.Tag = des;

					IDDInfoDescriptor copyDescriptor = EntityUtil.DeepCopy<IDDInfoDescriptor>( des );
					copyDescriptor.Name = tabPage.Text;

					DocumentLibraryExplorerControl libExplorer = new DocumentLibraryExplorerControl();
					tabPage.Controls.Add( libExplorer );
					libExplorer.Dock = DockStyle.Fill;
					libExplorer.InfoDes = copyDescriptor;
					tabControl.TabPages.Add( tabPage );
					// Logged once per tab, so each message shows the time elapsed since the start
					// of OnLoad.
					if ( CMSLogger.Logger.IsDebugEnabled == true )
					{
						CMSLogger.Logger.Debug( "Loaded DocumentLibraryForm in " + new TimeSpan( DateTime.Now.Ticks - ts ).ToString() );
					}
				}
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
			}
		}
		/// <summary>
		/// First saves the selected explorer's state, then writes each tab's position in its
		/// current display order. Tabs without a descriptor are skipped and take no position. For
		/// example, tabs for libraries 7 and 3 give document.library.7=0 and document.library.3=1.
		/// </summary>
		private void SavePreferences()
		{
			try
			{
				if ( tabControl.SelectedTabPage != null )
				{
					//save the selected folder in the document explorer of selected tab
					DocumentLibraryExplorerControl explorer =
						( tabControl.SelectedTabPage.Controls[ 0 ] as DocumentLibraryExplorerControl );
					explorer.SavePreferences( "documentExplorerList" );
				}

				// save the tab order
				Dictionary<String, Object> tabOrder = new Dictionary<String, Object>();
				int count = 0;
				foreach ( DevExpress.XtraTab.XtraTabPage page in tabControl.TabPages )
				{
					IDocumentLibraryInfoDescriptor des =
						( page.Tag as IDocumentLibraryInfoDescriptor );
					if ( des == null )
					{
						continue;
					}
					tabOrder[ String.Format( "{0}.{1}", PREFERENCE_KEY, des.ID ) ] = count++;
				}
				PreferenceController.Instance.SavePreferences( tabOrder );
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
			}
		}
		/// <summary>
		/// Runs its steps on every call, whatever the disposing flag. Preferences are saved while
		/// the tabs still exist. The notification sink is then unregistered, and explorer controls
		/// are closed before base.Dispose tears down the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			SavePreferences();

			if ( _eventCookie != -1 )
			{
				BusinessAdapter.Instance.Notification.Unregister( _eventCookie );
			}

			// Only the controls that are CMS.Ui.Archive.Beta.DocumentExplorerControl instances get
			// an explicit Close call.
			foreach ( DevExpress.XtraTab.XtraTabPage page in tabControl.TabPages )
			{
				foreach ( Control c in page.Controls )
				{
					if ( c is CMS.Ui.Archive.Beta.DocumentExplorerControl )
					{
						( c as CMS.Ui.Archive.Beta.DocumentExplorerControl ).Close();
					}
				}
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentLibraryForm));
			this.tabControl = new TabControlEx();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
			this.tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			this.tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
			this.tabControl.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new System.Drawing.Size(850, 561);
			this.tabControl.TabIndex = 1;
			// 
			// DocumentLibraryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(850, 561);
			this.Controls.Add(this.tabControl);
			this.Name = "DocumentLibraryForm";
			this.Text = "Document Library";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
