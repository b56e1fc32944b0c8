/*
 * A WinForms user control that browses the documents of the descriptor set in InfoDes through
 * three tabs: a folder tree, a paged grid, and a search results tab that stays hidden until a
 * search is shown. A docked preview panel is added only when AllowPreview and a configuration flag
 * are both true. Selection events from the tree, the grid and the search results update the path
 * in the caption and, when the preview exists, open the document in it. Dock position, size and
 * the chosen tab are saved and restored as preferences. After the dock manager loads, a background
 * delay triggers a reload of those preferences. The static DownloadDocuments refreshes document
 * data against a per-ID timestamp cache, asks the server which versions are stale, and raises
 * create or update notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Doc.Folder;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Config;
using CMS.Document.Ui;
using CMS.Search;
using CMS.Ui;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms.Document;
using CMS.Ui.Forms.Entity;
using CMS.Ui.Notification;
using CMS.Ui.Search;
using CMS.Ui.Shared;
using CMS.Ui.Util;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using Color = System.Drawing.Color;
using Panel = System.Windows.Forms.Panel;
using SearchView = CMS.Ui.SearchViewController;

namespace CMS.Ui.Forms.Document
{
	#pragma warning disable DX0015
	public class DocumentExplorerTreeListControl : UserControl, CMS.Ui.Preference.IPreference
	{
		/// <summary>
		/// The minimum age in ticks a cache entry must reach before DownloadDocuments asks the
		/// server about that document again; the default of 15 seconds is 150,000,000 ticks.
		/// </summary>
		private static long DOWNLOAD_TOLERANCE = new TimeSpan(0, 0, CMSConfigurationSettings.GetConfigInt("cms.document.download.tolerance.seconds", 15)).Ticks;
		/// <summary>
		/// When more documents than this need downloading (default 10), DownloadDocuments shows the
		/// wait cursor.
		/// </summary>
		private static long DOWNLOAD_FEEDBACK  = CMSConfigurationSettings.GetConfigInt("cms.document.download.feedback.count", 10);

		/// <summary>
		/// The constructor reads this while it builds the layout, so setting it after construction
		/// does not add or remove the preview dock.
		/// </summary>
		public bool AllowPreview
		{
			get { return allowPreview; }
			set { allowPreview = value; }
		}

		public virtual IDDInfoDescriptor InfoDes
		{
			get { return treeView.InfoDes; }
			// The value must not be null, because its Name is read for the caption.
			set
			{
				searchTextBox.SearchInfo = treeView.InfoDes = gridView.InfoDes = value;
				caption.Text = value.Name;
				// InfoDes is read back through the tree view here, so this step depends on the
				// chained assignment above it; the search view's View must be a ListSearchPanel
				// for the cast on the next line to work.
				menuFactory = gridView.MenuFactory = new DocumentMenuFactory(new DocumentExplorerDataGridMenuDataSource(gridView, InfoDes));
				searchView.View.DocumentMenuFactory = new DocumentMenuFactory(new DocumentExplorerDataGridMenuDataSource((searchView.View as ListSearchPanel).GridView, InfoDes));
			}
		}

		public bool Loaded
		{
			get { return treeView.Loaded; }
		}

		public Action<KeyEventArgs> KeyDownHandler
		{
			set { treeView.KeyDownHandler = value; }
		}

		/// <summary>
		/// Used to marshal a preview caption change onto the thread that owns dockPanel.
		/// </summary>
		public delegate void ThreadSafePreviewCaptionChanged(string caption);

		private System.ComponentModel.IContainer components = null;
		protected TabControlEx tabControl = null;
		protected XtraTabPage treePage = null;
		protected XtraTabPage gridPage = null;
		protected XtraTabPage searchPage = null;
		protected XtraTabPage beforeSearchPage = null;
		protected DocumentExplorerTreeList treeView = null;
		protected DocumentDataDrivenGridView gridView = null;
		protected PagingControl pagingControl = null;
		protected ISearchViewController searchView = null;
		protected DocumentPreviewControl preview = null;
		protected Panel searchPanel = null;
		protected Label caption = null;
		protected SearchTextBox searchTextBox = null;
		protected Preference.CMSPreferencePanel topRight = new Preference.CMSPreferencePanel();
		protected DockManager dockManager = null;
		protected DockPanel dockPanel = null;
		protected ControlContainer dockPanelContainer = null;
		/// <summary>
		/// The prefix for preference keys; the instance name and a property suffix such as ".Dock"
		/// follow it.
		/// </summary>
		protected const string TREELIST = "docexplorer.treelist.";
		protected bool allowPreview = true;

		/// <summary>
		/// The cached preferences. LoadPreferences reads from the store only when this is empty,
		/// and SavePreferences replaces it.
		/// </summary>
		protected Dictionary<string, object> preferences = new Dictionary<string, object>();
		/// <summary>
		/// Set on the first switch to the List tab, so the grid loads page 0 only once in that
		/// handler.
		/// </summary>
		protected bool gridLoaded = false;
		protected bool treeLoaded = false;
		/// <summary>
		/// The number of rows per grid page; the default is 200.
		/// </summary>
		protected int pageSize = CMSConfigurationSettings.GetConfigInt("cms.paged.document.explorer.size", 200);
		protected IDocumentMenuFactory menuFactory = null;

		public DocumentExplorerTreeListControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Builds the runtime layout. A panel filling the control holds a top bar, with the caption
		/// on the left and the search box on the right, and a work area whose tab control shows its
		/// headers on the left. The Folder, List and Search tabs are created in that order, and
		/// Search starts hidden. The preview, which is null when disabled, is shared by the grid
		/// and the search panel. The grid's MenuFactory is still null here; the InfoDes setter
		/// supplies it later.
		/// </summary>
		private void CustomInitializeComponent()
		{
			SuspendLayout();
			Padding = new Padding(4);

			var serverPanel = new Panel();
			serverPanel.Dock    = DockStyle.Fill;
			Controls.Add(serverPanel);

			//Check if the Preview shuld be enabled for this instance of the explorer
			if (AllowPreview && CMSConfigurationSettings.GetConfigBoolean("cms.document.preview.enabled", false))
			{
				dockManager      = new DockManager();
				dockPanel        = new DockPanel();
				dockPanelContainer = new ControlContainer();
				((ISupportInitialize) (dockManager)).BeginInit();
				dockPanel.SuspendLayout();

				dockManager.Form = this;
				dockManager.RootPanels.AddRange(new[] { dockPanel });
				dockManager.TopZIndexControls.AddRange(new[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.StatusBar", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl" });
				dockManager.Controller = new BarAndDockingController();
				dockManager.Controller.LookAndFeel.SkinName = LookAndFeel.SkinName;
				dockManager.Controller.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
				dockManager.Controller.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

				dockPanel.Controls.Add(dockPanelContainer);
				dockPanel.Dock                                                   = DockingStyle.Bottom;
				dockPanel.ID                                                     = Guid.NewGuid();
				dockPanel.Location                                               = new Point(0, 0);
				dockPanel.Name                                                   = "dockPanel";
				dockPanel.Options.FloatOnDblClick                                = false;
				dockPanel.Options.AllowFloating                                  = false;
				dockPanel.Options.ShowCloseButton                                = false;
				dockPanel.Options.ShowAutoHideButton                             = false;
				dockPanel.Text                                                   = "Preview";
				dockPanel.OriginalSize                                           = Size.Empty;
				dockPanel.DockChanged                                           += OnPreviewDockChanged;
				dockPanelContainer.Location                                      = new Point(3, 29);
				dockPanelContainer.Name                                          = "dockPanelContainer";
				dockPanelContainer.Size                                          = new Size(116, 242);
				dockPanelContainer.TabIndex        = 0;
				Controls.Add(dockPanel);

				preview = new DocumentPreviewControl();
				preview.CaptionChangedEvent += OnPreviewCaptionChanged;
				preview.Dock                = DockStyle.Fill;
				preview.Disposed           += Preview_Disposed;
				preview.SizeMode            = GetSizeMode();
				preview.ZoomPercent         = GetZoomPercent(preview.ZoomPercent);
				dockPanelContainer.Controls.Add(preview);
				((ISupportInitialize) (dockManager)).EndInit();
				dockPanel.ResumeLayout(false);
				dockManager.Load += OnDockManagerLoad;
			}

			var topPanel = new Panel();
			topPanel.Margin      = new Padding(3);
			topPanel.Size        = new Size(100,    31);
			topPanel.Visible     = CMSConfigurationSettings.GetConfigBoolean("cms.use.explorer.caption", true);
			topPanel.Dock        = DockStyle.Top;
			topRight             = new Preference.CMSPreferencePanel();
			topRight.Size = new Size(200,   23);
			topRight.Dock = DockStyle.Right;

			var topLeft = new Panel();
			topLeft.Dock = DockStyle.Fill;

			var workPanel = new Panel();
			workPanel.Dock   = DockStyle.Fill;
			workPanel.Margin = new Padding(3);

			var splitter = new Splitter();
			splitter.Dock      = DockStyle.Right;
			splitter.BackColor = this.BackColor;

			topPanel.Controls.Add(topLeft);
			topPanel.Controls.Add(splitter);
			topPanel.Controls.Add(topRight);

			serverPanel.Controls.Add(workPanel);
			serverPanel.Controls.Add(topPanel);

			caption           = new Label();
			caption.Dock      = DockStyle.Fill;
			caption.TextAlign = ContentAlignment.MiddleLeft;
			caption.Text      = string.Empty;
			caption.Font      = new Font(caption.Font.FontFamily, 10);
			caption.ForeColor = Color.DarkGreen;
			caption.AutoEllipsis = true;
			topLeft.Controls.Add(caption);

			searchTextBox            = new SearchTextBox();
			searchTextBox.BackColor = this.BackColor;
			searchTextBox.Search    += OnSearchClicked;
			searchTextBox.ClearSearch += OnSearchCleared;
			searchTextBox.Location   = new Point(4, 4);
			searchTextBox.Size       = new Size(topRight.Width - 8, topRight.Height - 8);
			searchTextBox.Anchor     = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			topRight.Controls.Add(searchTextBox);

			var containerPanel = new Panel();
			containerPanel.Dock = DockStyle.Fill;

			workPanel.Controls.Add(containerPanel);

			tabControl                   = new TabControlEx();
			tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
			tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
			tabControl.Dock              = DockStyle.Fill;
			tabControl.HeaderLocation    = TabHeaderLocation.Left;
			tabControl.HeaderOrientation = TabOrientation.Horizontal;
			tabControl.Location          = new Point(0, 0);
			tabControl.Name              = "tabControl";
			tabControl.Size              = new Size(850, 561);
			tabControl.TabIndex          = 1;
			containerPanel.Controls.Add(tabControl);

			treePage         = tabControl.TabPages.Add("Folder");
			treeView         = new DocumentExplorerTreeList();
			treeView.SelectedDocumentChanged += OnSelectedDocumentChanged;
			treeView.SelectedFolderChanged += OnSelectedFolderChanged;
			treeView.Dock    = DockStyle.Fill;
			treePage.Controls.Add(treeView);

			gridPage = tabControl.TabPages.Add("List");
			pagingControl = new PagingControl();
			pagingControl.Style      = PagingControlStyle.Button;
			pagingControl.PageChange += OnPageChange;
			pagingControl.FirstEnabled = pagingControl.LastEnabled = pagingControl.PrevEnabled = false;
			pagingControl.Dock       = DockStyle.Bottom;
			gridPage.Controls.Add(pagingControl);
			gridView         = new DocumentDataDrivenGridView();
			gridView.MenuFactory = menuFactory;
			gridView.PagingControl = pagingControl;
			gridView.PageSize = pageSize;
			gridView.Preview = preview;
			gridView.Dock    = DockStyle.Fill;
			gridView.PathColumn = true;
			gridView.RowSingleClicked += OnGridDocumentSelected;

			gridPage.Controls.Add(gridView);
			gridView.BringToFront();

			searchPage = tabControl.TabPages.Add("Search");
			searchPage.PageVisible = false;

			searchPanel = new Panel();
			searchPanel.Dock = DockStyle.Fill;
			searchPage.Controls.Add(searchPanel);

			searchView = new SearchView();
			searchView.SearchTypes.Add(new CMS.Business.Search.SearchType(DefaultInfoTypes.Instance.DocumentType));
			var searchResultsView = new ListSearchPanel(searchView);
			searchResultsView.ActionType = SearchResultOpenActionType.OPEN_DOCUMENT;
			searchResultsView.Preview = preview;
			searchResultsView.SearchResultSelected += OnSelectedSearchResultChanged;
			searchResultsView.Dock = DockStyle.Fill;
			searchView.View = searchResultsView;

			searchView.SearchTextBox = searchTextBox;
			searchPanel.Controls.Add(searchResultsView);

			tabControl.SelectedPageChanged += OnSelectedTabChanged;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode       = AutoScaleMode.Font;

			ResumeLayout(false);
			PerformLayout();
		}
		/// <summary>
		/// Writes the preview's size mode and zoom to the app settings so that GetSizeMode and
		/// GetZoomPercent restore them later, then disposes this whole control.
		/// </summary>
		private void Preview_Disposed(object sender, EventArgs e)
		{
			CMSConfigurationSettings.AppSettings["cms.preview.size.mode"]    = preview.SizeMode.ToString();
			CMSConfigurationSettings.AppSettings["cms.preview.zoom.percent"] = preview.ZoomPercent.ToString();
			CMSConfigurationSettings.AppSettings.SaveDirty();
			Dispose();
		}

		/// <summary>
		/// Loads preferences under the fixed instance name "documentExplorerList" once the delay
		/// has passed.
		/// </summary>
		private void OnDockManagerWorkerCompeleted(object sender, RunWorkerCompletedEventArgs e)
		{
			LoadPreferences("documentExplorerList");
		}

		/// <summary>
		/// The wait runs on the worker thread, so the UI stays responsive during the 300 ms.
		/// </summary>
		private void OnDockManagerWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			// Every dockable Control that had been saved now need to reload. 
			// it is more stable to load the documentExplorerList since it load after the Document Preview
			// when I load the control from the RootPanel it is not functional it taks from the grid and show the tree....
			System.Threading.Thread.Sleep(300);
		}

		private void OnDockManagerLoad(object sender, EventArgs e)
		{
			// Every dockable Control that had been saved now need to reload. 
			// it is more stable to load the documentExplorerList since it load after the Document Preview
			// when I load the control from the RootPanel it is not functional it taks from the grid and show the tree....
			// Will reload the DockPanel after 300ms in a diffrent Thread.
			var worker = new System.ComponentModel.BackgroundWorker();
			worker.DoWork             += OnDockManagerWorkerDoWork;
			worker.RunWorkerCompleted += OnDockManagerWorkerCompeleted;
			// In WinForms, RunWorkerCompleted is raised on the thread that started the worker, so
			// LoadPreferences touches controls from the UI thread.
			worker.RunWorkerAsync();
		}

		/// <summary>
		/// Does nothing until InfoDes is set. The grid loads page 0 only on its first selection,
		/// while the tree reloads every time its tab is selected. Selecting the Search tab triggers
		/// no loading.
		/// </summary>
		void OnSelectedTabChanged(object sender, TabPageChangedEventArgs e)
		{
			if (InfoDes == null)
			{
				return;
			}
			if (e.Page == gridPage)
			{
				caption.Text = InfoDes.Name;
				if (!gridLoaded)
				{
					gridLoaded = true;
					gridView.LoadDocuments(0);
				}
			}
			else if (e.Page == treePage)
			{
				treeLoaded = true;
				treeView.LoadExplorer();
			}
		}

		/// <summary>
		/// A failed page load is logged at debug level and reported to the user. The cursor is
		/// reset to the default in every case.
		/// </summary>
		void OnPageChange(object sender, int page)
		{
			try
			{
				gridView.LoadDocuments(page);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Debug(ex);
				MessageBox.Show("It was not possible to retrieve the results, please run the search again.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Re-applies the stored size mode and zoom after the panel is docked somewhere else.
		/// </summary>
		void OnPreviewDockChanged(object sender, EventArgs e)
		{
			if (preview != null)
			{
				preview.SizeMode    = GetSizeMode();
				preview.ZoomPercent = GetZoomPercent(preview.ZoomPercent);
			}
		}

		/// <summary>
		/// The stored name is parsed case-insensitively, and an empty setting gives Squeeze. A name
		/// that is not a PictureSizeMode member makes Enum.Parse throw.
		/// </summary>
		private PictureSizeMode GetSizeMode()
		{
			var sizeMode = CMSConfigurationSettings.GetConfigString("cms.preview.size.mode", string.Empty);
			if (!string.IsNullOrEmpty(sizeMode))
			{
				return (PictureSizeMode)(Enum.Parse(typeof(PictureSizeMode), sizeMode, true));
			}
			return PictureSizeMode.Squeeze;
		}

		/// <summary>
		/// An empty setting keeps oldValue. Text that does not parse leaves TryParse's output at 0,
		/// so "abc" returns 0 rather than oldValue.
		/// </summary>
		private double GetZoomPercent(double oldValue)
		{
			var sizeMode = CMSConfigurationSettings.GetConfigString("cms.preview.zoom.percent", string.Empty);
			if (!string.IsNullOrEmpty(sizeMode))
			{
				double.TryParse(sizeMode, out var value);
				return value;
			}
			return oldValue;
		}

		/// <summary>
		/// The preview can raise this off the UI thread, so the update is invoked on dockPanel's
		/// thread when needed. Any exception is logged and not rethrown.
		/// </summary>
		private void OnPreviewCaptionChanged(string caption)
		{
			try
			{
				if (dockPanel.InvokeRequired)
				{
					dockPanel.Invoke(new ThreadSafePreviewCaptionChanged(InvokeOnPreviewCaptionChanged), new object[] { caption });
				}
				else
				{
					InvokeOnPreviewCaptionChanged(caption);
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}
		private void InvokeOnPreviewCaptionChanged(string caption)
		{
			// A blank or whitespace caption falls back to the title "Preview".
			dockPanel.Text = string.IsNullOrWhiteSpace(caption) ? "Preview" : caption;
		}

		/// <summary>
		/// Searches only document-type results inside this descriptor (see GetSearchText),
		/// including shortcuts. For a client or case descriptor, the archived flag follows whether
		/// that client or case is closed. After the await the handler resumes on the UI thread,
		/// which lets it change the tabs directly.
		/// </summary>
		private async void OnSearchClicked(object sender, EventArgs e)
		{
			SearchType searchType = new SearchType(DefaultInfoTypes.Instance.DocumentType);
			searchType.Archived       = false;
			searchType.IncludeShortcuts = true;
			if (InfoDes is IClientInfoDescriptor)
			{
				searchType.Archived = BusinessAdapter.Instance.Client.GetClientDescriptor(InfoDes.ID).Closed;
			}
			else if (InfoDes is ICaseInfoDescriptor)
			{
				searchType.Archived = BusinessAdapter.Instance.Case.GetCaseDescriptorById(InfoDes.ID).Closed;
			}
			searchTextBox.StartWaitStatus();
			searchView.View.ShowLoadingPanel();
			var results = await searchView.PerformSearch(GetSearchText(), new List<SearchType>() {searchType}, new List<string>(0));
			searchView.View.HideLoadingPanel();
			searchTextBox.EndWaitStatus();
			
			// The first search that finds nothing changes no tab. Once an earlier search has been
			// shown, beforeSearchPage is set, so a zero-result search still selects the tab and
			// keeps the earlier title.
			if (beforeSearchPage == null && results.Results.Count == 0)
			{
				return;
			}

			searchPage.PageVisible = true;
			if (results.Results.Count != 0)
			{
				searchPage.Text = string.Format("Search Results - '{0}'", searchTextBox.Text);
			}
			// The tab to return to is recorded only when leaving another tab, so repeated searches
			// keep the tab that was open before the first one.
			if (tabControl.SelectedTabPage != searchPage)
			{
				beforeSearchPage = tabControl.SelectedTabPage;
			}
			tabControl.SelectedTabPage = searchPage;
			caption.Text = InfoDes.Name;
		}

		/// <summary>
		/// Hides the search tab and returns to the tab remembered before the search, then forgets
		/// it so the next search records a fresh one.
		/// </summary>
		private void OnSearchCleared(object sender, EventArgs e)
		{
			searchView.ClearSearch();
			searchPage.PageVisible = false;

			if (beforeSearchPage != null)
			{
				tabControl.SelectedTabPage = beforeSearchPage;
				beforeSearchPage           = null;
			}
			caption.Text = InfoDes.Name;
		}

		private void OnSelectedSearchResultChanged(ISearchResult result)
		{
			// The caption shows the result's display path followed by its name, separated by a
			// backslash.
			caption.Text = string.Format("{0}\\{1}", result.Path.DisplayPath, result.InfoDes.Name);

			//Show preview when dockManager is not NULL 
			if (dockManager != null)
			{
				// When the document is already loaded in the tree, the node's Tag is used;
				// otherwise the document is fetched from the master session.
				var node    = treeView.GetNode<IDocumentInfo>(result.InfoDes.ID);
				var docinfo = node == null ? DocumentMgmtSessionSingleton.MasterSession.GetDocument(result.InfoDes.ID) : node.Tag as IDocumentInfo; 
				preview.OpenPreview(docinfo);
			}
			return;
		}

		/// <summary>
		/// Builds the caption by walking from the folder's node up to the root and prepending each
		/// name. For example, folder "B" under "A" in descriptor "Client" gives "Client\A\B", and
		/// an unknown node gives just "Client". The caption changes only when it differs ignoring
		/// case and a preview exists; the preview is then reset to a folder placeholder.
		/// </summary>
		private void OnSelectedFolderChanged(IFolderInfo folderInfo)
		{
			// determine what node the folder is
			TreeListNode node = treeView.GetNode<IFolderInfo>(folderInfo.ID);
			StringBuilder location = new StringBuilder();

			// build the folder location
			while (node != null)
			{
				if (location.Length > 0)
				{
					location.Insert(0, '\\');
				}
				location.Insert(0, node.GetDisplayText("Name"));
				node = node.ParentNode;
			}

			string newLocation = (location.Length == 0) ? InfoDes.Name : string.Format("{0}\\{1}", InfoDes.Name, location);
			if ((string.Compare(newLocation, caption.Text, StringComparison.OrdinalIgnoreCase) != 0) && (preview != null))
			{
				preview.SetFolderPreviewBack("Preview", "No Preview");
				caption.Text = newLocation;
			}
		}

		/// <summary>
		/// Builds the same path as for folders, but starting from the document's own node, so its
		/// name ends the path. The caption updates whether or not a preview exists.
		/// </summary>
		private void OnSelectedDocumentChanged(IDocumentInfo documentInfo)
		{
			// determine what node the document is
			TreeListNode node = treeView.GetNode<IDocumentInfo>(documentInfo.ID);
			StringBuilder location = new StringBuilder();

			// build the folder location
			while (node != null)
			{
				if (location.Length > 0)
				{
					location.Insert(0, '\\');
				}

				location.Insert(0, node.GetDisplayText("Name"));
				node = node.ParentNode;
			}

			string newLocation = (location.Length == 0) ?
				InfoDes.Name : string.Format("{0}\\{1}", InfoDes.Name, location);
			if (string.Compare(newLocation, caption.Text, true) != 0)
			{
				caption.Text = newLocation;
			}

			//Show preview when dockManager is not NULL
			if (dockManager != null)
			{
				preview.OpenPreview(documentInfo);
			}
		}

		void OnGridDocumentSelected(List<IDataDrivenInfo> infos)
		{
			// Only a single-row selection updates the caption, and it shows the descriptor name
			// plus the row name without a folder path.
			if (infos == null || infos.Count != 1) return;
			caption.Text = string.Format("{0}\\{1}", InfoDes.Name, infos[0].Name);
		}

		protected virtual void HandleKeyDown(KeyEventArgs e) 
		{
			treeView.HandleKeyDown(e);
		}

		/// <summary>
		/// Loads whichever view is showing: the grid from page 0, or otherwise the tree. The tree's
		/// result is stored in treeLoaded, but this method returns true in both cases.
		/// </summary>
		public bool LoadExplorer()
		{
			if (tabControl.SelectedTabPage == gridPage)
			{
				caption.Text = InfoDes.Name;
				gridView.LoadDocuments(0);
				gridLoaded = true;
			}
			else
			{
				treeLoaded = treeView.LoadExplorer();
			}
			return true;
		}

		/// <summary>
		/// Switches to the Folder tab only when the tree found the folder.
		/// </summary>
		public bool LocateFolder(IFolderInfoDescriptor folderDes)
		{
			bool loaded = treeView.LocateFolder(folderDes);
			if (loaded)
			{
				tabControl.SelectedTabPage = treePage;
			}
			return loaded;
		}

		/// <summary>
		/// When found, the document is shown in the tree and any active search is cleared, which
		/// hides the search tab.
		/// </summary>
		public bool LocateDocument(IDocumentInfo documentInfo)
		{
			bool loaded = treeView.LocateDocument(documentInfo);
			if (loaded)
			{
				tabControl.SelectedTabPage = treePage;
				OnSearchCleared(this, EventArgs.Empty);
			}
			return loaded;
		}

		/// <summary>
		/// Stops the grid's event sink before the base disposal. Setting gridView to null makes a
		/// repeated Dispose call skip this block.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (gridView != null)
			{
				if (gridView.EventSink != null)
				{
					gridView.EventSink.Stop();
					gridView.EventSink = null;
				}
				gridView = null;
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Dock settings are saved only when the preview dock exists, into a new case-insensitive
		/// dictionary that replaces the cache. For instance "documentExplorerList", the keys look
		/// like "docexplorer.treelist.documentExplorerList.Dock". Any tab other than Folder,
		/// including Search, is saved as "grid". Store failures are only logged as warnings. The
		/// search box and tree preferences are always saved, and the method returns true.
		/// </summary>
		public bool SavePreferences(string instance)
		{
			if (dockManager != null)
			{
				Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				try
				{
					Preferences.Add(string.Format("{0}{1}.Dock", TREELIST, instance), dockPanel.Dock.ToString());
					Preferences.Add(string.Format("{0}{1}.Height", TREELIST, instance), dockPanel.Height);
					Preferences.Add(string.Format("{0}{1}.Width", TREELIST, instance), dockPanel.Width);
					Preferences.Add(string.Format("{0}{1}.View", TREELIST, instance), tabControl.SelectedTabPage == treePage ? "tree" : "grid");
					Preference.PreferenceController.Instance.SavePreferences(Preferences);
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Warn("Failed to save DocumentExplorerTreeList preferences", ex);
				}
			}
			topRight.SavePreferences(string.Format("{0}.search", instance));
			treeView.SavePreferences(string.Format("{0}.treelist", instance));
			return true;
		}

		/// <summary>
		/// Names the grid after the instance, then applies each cached or stored key according to
		/// its suffix. A Dock value other than the four sides, or a non-integer height or width,
		/// leaves that setting unchanged. A View of "grid" (any case) selects the List tab and any
		/// other value selects Folder. Any exception is logged and the method returns false.
		/// </summary>
		public bool LoadPreferences(string instance)
		{
			gridView.Name = instance;
			try
			{
				//Dock manager not NULL, will update the dockpanel (Document Priview) 
				if (dockManager != null)
				{
					var now     = DateTime.Now.Ticks;
					var colType = string.Empty;
					var colName = string.Format("{0}{1}", TREELIST, instance);
					if (Preferences.Count == 0)
					{
						Preferences = Preference.PreferenceController.Instance.ReadPreferences(colName);
					}

					foreach (string s in Preferences.Keys)
					{
						var propValue = Preferences[s].ToString();
						if (s.EndsWith(".Dock"))
						{
							if (string.Compare(propValue, "Top", true) == 0)
							{
								dockPanel.Dock = DockingStyle.Top;
							}
							if (string.Compare(propValue, "Bottom", true) == 0)
							{
								dockPanel.Dock = DockingStyle.Bottom;
							}
							if (string.Compare(propValue, "Left", true) == 0)
							{
								dockPanel.Dock = DockingStyle.Left;
							}
							if (string.Compare(propValue, "Right", true) == 0)
							{
								dockPanel.Dock = DockingStyle.Right;
							}
						}
						else if (s.EndsWith(".Height"))
						{
							int height = dockPanel.Height;
							if (int.TryParse(propValue, out height))
							{
								dockPanel.Height = height;
							}
						}
						else if (s.EndsWith(".Width"))
						{
							int width = dockPanel.Width;
							if (int.TryParse(propValue, out width))
							{
								dockPanel.Width = width;
							}
						}
						else if (s.EndsWith(".View"))
						{
							var view = propValue.ToString();
							if (string.Compare(view, "grid", true) == 0)
							{
								tabControl.SelectedTabPage = gridPage;
							}
							else
							{
								tabControl.SelectedTabPage = treePage;
							}
						}
					}

					// After a restore, floating is allowed, unlike the construction-time setting,
					// while the close and auto-hide buttons stay off.
					dockPanel.Options.ShowAutoHideButton = dockPanel.Options.ShowCloseButton = false;
					dockPanel.Options.AllowFloating = true;
				}
				topRight.LoadPreferences(string.Format("{0}.search", instance));
				treeView.LoadPreferences(string.Format("{0}.treelist", instance));

				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}

		/// <summary>
		/// Returns current data for the requested documents and stamps each download time in
		/// downloadCache. If the same ID is requested twice, the later entry is used. When
		/// refreshing is turned off, the deduplicated request is returned unchanged. On any error,
		/// a message is shown and an empty list is returned.
		/// </summary>
		public static List<IDocumentInfo> DownloadDocuments(List<IDocumentInfo> requested, ref System.Collections.Concurrent.ConcurrentDictionary<int, long> downloadCache, List<string> attributes)
		{
			try
			{
				Dictionary<int, IDocumentInfo> requestedInfo = new Dictionary<int, IDocumentInfo>();
				foreach (IDocumentInfo document in requested)
				{
					requestedInfo[document.ID] = document;
				}

				if (!CMSConfigurationSettings.GetConfigBoolean("cms.document.refresh", true))
				{
					return new List<IDocumentInfo>(requestedInfo.Values);
				}

				List<int> toRefresh = new List<int>();
				long now            = DateTime.Now.Ticks;
				List<IDocumentInfo> downloaded = new List<IDocumentInfo>();
				Dictionary<int, int> versions = new Dictionary<int, int>();
				// For example, with the 15 s tolerance, an ID stamped at time t is kept as-is when
				// requested at t+10 s and is sent for a version check at t+20 s.
				foreach (int docID in requestedInfo.Keys)
				{
					if (downloadCache.ContainsKey(docID))
					{
						if (downloadCache[docID] + DOWNLOAD_TOLERANCE <= now)
						{
							// It is time to update the document
							toRefresh.Add(docID);
							versions[docID] = requestedInfo[docID].Version;
						}
						else
						{
							// It is too soon since last update of this document.
							downloaded.Add(requestedInfo[docID]);
						}
					}
					else
					{
						// An ID seen for the first time is stamped now, before its version has
						// been checked.
						downloadCache[docID] = now;
						toRefresh.Add(docID);
						versions[docID] = requestedInfo[docID].Version;
					}
				}

				// task a list of the stale documents
				toRefresh = DocumentMgmtSessionSingleton.MasterSession.GetStaleDocuments(versions);
				// Queued IDs that the server did not report as stale keep the caller's copy.
				foreach (int docID in versions.Keys)
				{
					if (!toRefresh.Contains(docID))
					{
						downloaded.Add(requestedInfo[docID]);
					}
				}
				// When nothing is stale, every requested document is returned as given.
				if (toRefresh.Count == 0)
				{
					return new List<IDocumentInfo>(requestedInfo.Values);
				}

				if (toRefresh.Count > DOWNLOAD_FEEDBACK)
				{
					Cursor.Current = Cursors.WaitCursor;
				}

				// Only stale IDs are fetched, with the requested attributes.
				foreach (IDocumentInfo docInfo in DocumentMgmtSessionSingleton.MasterSession.GetDocuments(toRefresh, attributes))
				{
					// A returned document that was not requested raises a CREATE notification and
					// is left out of the result.
					if (!requestedInfo.ContainsKey(docInfo.ID))
					{
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, docInfo));
					}
					else
					{
						// An UPDATE notification is raised only when the version or the owner
						// differs from the caller's copy. The document is still returned and
						// re-stamped either way.
						if (requestedInfo[docInfo.ID].Version != docInfo.Version || requestedInfo[docInfo.ID].Owner != docInfo.Owner)
						{
							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, docInfo));
						}
						downloaded.Add(docInfo);
						downloadCache[docInfo.ID] = DateTime.Now.Ticks;
					}
				}

				return downloaded;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				MessageBox.Show("Problem downloading latest document definition from server", 
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return new List<IDocumentInfo>();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Combines an INFOID term for this descriptor with the user's text, joined by AND and with
		/// the text in brackets, so results stay within the current client, case or other
		/// descriptor.
		/// </summary>
		private string GetSearchText()
		{
			SearchTextParser queryStrParser = new SearchTextParser();
			queryStrParser.Add("INFOID", InfoDes.ID.ToString());
			queryStrParser.PadddedAnd();
			queryStrParser.OpenBracket();
			queryStrParser.Add(searchTextBox.Text);
			queryStrParser.CloseBracket();
			return queryStrParser.Text;
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components        = new System.ComponentModel.Container();
			this.AutoScaleMode     = System.Windows.Forms.AutoScaleMode.Font;
			this.Size              = new System.Drawing.Size(1620, 850);
		}
		#endregion
	}
	#pragma warning restore DX0015
}
