using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;

using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Search;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Security;
using CMS.Ui.Forms;
using CMS.Ui.Navigator;
using CMS.Ui.Shared;
using CMS.Ui.Util;
using CMS.Ui.Search;
using CMS.Ui.Preference;
using CMS.Document.Ui;
using CMS.Ui.DataDriven.Render;
using DotNetLib.Windows.Forms;

namespace CMS.Ui.Archive.Beta
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class DocumentExplorerControl : UserControl, INotificationSink
    {
        #region Public Events

        [field: NonSerialized]
        public event DocumentEventHandler SelectedDocumentChanged;

        #endregion

        #region Constants

        public const string SEARCHWINDOWPREFERENCE = "ExplorerSearchResultsPanel";

        #endregion

        #region Private Fields

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The preview panel of the explorer.
        /// </summary>
        private DocumentPreviewDockControl _previewDockPanel = null;

        /// <summary>
        /// The list view of the explorer.
        /// </summary>
        protected DocumentExplorerTreeListView treeListView = null;

        /// <summary>
        /// The caption label of the explorer.
        /// </summary>
        protected Label caption = null;

        /// <summary>
        /// Flag to indicate if the preview window is enabled.
        /// </summary>
        protected bool allowPreview = true;

        /// <summary>
        /// Flag to indicate if paging is enabled
        /// </summary>
        protected bool pagingEnabled = false;

        /// <summary>
        /// The info describing the explorer.
        /// </summary>
        private IDDInfoDescriptor infoDes = null;

        /// <summary>
        /// The cookie used to manage registration with the notifications service.
        /// </summary>
        private int documentEventCookie = -1;

        /// <summary>
        /// The cookie used to manage registration with the notifications service.
        /// </summary>
        private int folderEventCookie = -1;

        /// <summary>
        /// The cookie used to manage registration with the notifications service.
        /// </summary>
        private int datadrivenDocumentEventCookie = -1;

        /// <summary>
        /// Flag to indicate if the search window is loaded.
        /// </summary>
        protected bool _loaded = false;

        /// <summary>
        /// Controller for the search.
        /// </summary>
        private ISearchViewController searchController = null;

        /// <summary>
        /// Panel for the search.
        /// </summary>
        private CMSPreferencePanel searchResultsPanel = null;

        /// <summary>
        /// Splitter for the search panel.
        /// </summary>
        private Splitter searchResultSplitter = null;

        private ISearchTextBox _searchTextBox = null;

        /// <summary>
        /// Maintains column data for a node, the only requirement is for the specific column data to be labeled with the column 
        /// tag value (must not be null or empty) and stored in the list as the value.
        /// </summary>
        private ConcurrentDictionary<string, List<IDocumentInfo>> columnData = new ConcurrentDictionary<string, List<IDocumentInfo>>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructor

        public DocumentExplorerControl()
		{
            InitializeComponent();

            CustomInitializationComponent();
		}

		#endregion
		
		#region Component Designer generated code

        private void InitializeComponent()
		{
            TreeListViewColumnHeader columnHeaderName = new TreeListViewColumnHeader();
            TreeListViewColumnHeader ColumnHeaderDateCreated = new TreeListViewColumnHeader();
            TreeListViewColumnHeader ColumnHeaderDateModified = new TreeListViewColumnHeader();
            TreeListViewColumnHeader ColumnHeaderOwner = new TreeListViewColumnHeader();
            TreeListViewColumnHeader ColumnHeaderStatus = new TreeListViewColumnHeader();
            TreeListViewColumnHeader ColumnHeaderVersionTag = new TreeListViewColumnHeader();
            TreeListViewColumnHeader ColumnHeaderSize = new TreeListViewColumnHeader();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentExplorerControl));

            this.treeListView = new CMS.Ui.Archive.Beta.DocumentExplorerTreeListView();
            this.treeListView.HeaderContextMenu = new System.Windows.Forms.ContextMenuStrip();

            this.SuspendLayout();
            //
            // treeListView
            //
            this.treeListView.BackColor = System.Drawing.SystemColors.Window;
            this.treeListView.CaptureFocusClick = true;

            columnHeaderName.Hovered = false;
            columnHeaderName.Image = null;
            columnHeaderName.Pressed = false;
            columnHeaderName.Text = "Name";
            columnHeaderName.Visible = true;
            columnHeaderName.Width = 420;
            columnHeaderName.MinimumWidth = 100;
            columnHeaderName.Tag = KnownDocumentAttributeRoles.NAME;

            ColumnHeaderDateCreated.Hovered = false;
            ColumnHeaderDateCreated.Image = null;
            ColumnHeaderDateCreated.Pressed = false;
            ColumnHeaderDateCreated.Text = "Date Created";
            ColumnHeaderDateCreated.Visible = true;
            ColumnHeaderDateCreated.Width = 115;
            ColumnHeaderDateCreated.Tag = KnownDocumentAttributeRoles.CREATED;

            ColumnHeaderDateModified.Hovered = false;
            ColumnHeaderDateModified.Image = null;
            ColumnHeaderDateModified.Pressed = false;
            ColumnHeaderDateModified.Text = "Date Modified";
            ColumnHeaderDateModified.Visible = true;
            ColumnHeaderDateModified.Width = 115;
            ColumnHeaderDateModified.Tag = KnownDocumentAttributeRoles.MODIFIED;

            ColumnHeaderOwner.Hovered = false;
            ColumnHeaderOwner.Image = null;
            ColumnHeaderOwner.Pressed = false;
            ColumnHeaderOwner.Text = "Owner";
            ColumnHeaderOwner.Visible = true;
            ColumnHeaderOwner.Width = 100;
            ColumnHeaderOwner.Tag = KnownDocumentAttributeRoles.OWNER;

            ColumnHeaderStatus.Hovered = false;
            ColumnHeaderStatus.Image = null;
            ColumnHeaderStatus.Pressed = false;
            ColumnHeaderStatus.Text = "Status";
            ColumnHeaderStatus.Visible = true;
            ColumnHeaderStatus.Width = 50;
            ColumnHeaderStatus.Tag = KnownDocumentAttributeRoles.STATUS;

            ColumnHeaderVersionTag.Hovered = false;
            ColumnHeaderVersionTag.Image = null;
            ColumnHeaderVersionTag.Pressed = false;
            ColumnHeaderVersionTag.Text = "Version Tag";
            ColumnHeaderVersionTag.Visible = true;
            ColumnHeaderVersionTag.Width = 70;
            ColumnHeaderVersionTag.Tag = KnownDocumentAttributeRoles.VERSIONTAG;

            ColumnHeaderSize.Hovered = false;
            ColumnHeaderSize.Image = null;
            ColumnHeaderSize.Pressed = false;
            ColumnHeaderSize.Text = "Size";
            ColumnHeaderSize.Visible = true;
            ColumnHeaderSize.Width = 70;
            ColumnHeaderSize.Tag = KnownDocumentAttributeRoles.SIZE;

            this.treeListView.Columns.AddRange(new DotNetLib.Windows.Forms.ContainerListViewColumnHeader[] {
            columnHeaderName,
            ColumnHeaderDateCreated,
            ColumnHeaderDateModified,
            ColumnHeaderOwner,
            ColumnHeaderStatus,
            ColumnHeaderVersionTag,
            ColumnHeaderSize});
            this.treeListView.ColumnSortColor = System.Drawing.Color.WhiteSmoke;
            this.treeListView.ColumnTracking = true;
            this.treeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListView.GridLineColor = System.Drawing.Color.WhiteSmoke;
            this.treeListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.treeListView.HideSelection = false;
            this.treeListView.HoverSelection = true;
            this.treeListView.Location = new System.Drawing.Point(0, 0);
            this.treeListView.Name = "treeListView";
            this.treeListView.Size = new System.Drawing.Size(816, 558);
            this.treeListView.TabIndex = 0;
            this.treeListView.AllowColumnReorder = false;
            //
            // DocumentExplorerControl
            //
            this.ClientSize = new System.Drawing.Size(800, 558);
            this.Name = "DocumentExplorerControl";
            this.Text = "DocumentExplorerControl";

            this.ResumeLayout(false);
		}


        #endregion

        #region Custom Initialise

        private void CustomInitializationComponent()
        {
            // Add the search tab to the docment explorer
            searchResultsPanel = new CMSPreferencePanel();
            searchResultsPanel.Dock = DockStyle.Top;
            searchResultsPanel.Size = new Size(this.Width, 24);

            Panel panelHeader = new Panel();
            panelHeader.Dock = DockStyle.Top;
            panelHeader.Size = searchResultsPanel.Size;
            Panel panelLists = new Panel();
            panelLists.Dock = DockStyle.Fill;
            searchResultsPanel.Controls.Add(panelLists);
            searchResultsPanel.Controls.Add(panelHeader);

            caption = new Label();
            caption.Location = new Point(4, 4);
            caption.TextAlign = ContentAlignment.MiddleLeft;
            caption.Dock = DockStyle.Fill;
            caption.Text = string.Empty;
            caption.Font = new Font(caption.Font.FontFamily, 10);
            caption.ForeColor = Color.DarkGreen;
            caption.AutoEllipsis = true;
            caption.Visible = Config.CMSConfigurationSettings.GetConfigBoolean("cms.use.explorer.caption", true);
            panelHeader.Controls.Add(caption);

            _searchTextBox = new SearchTextBox();
            _searchTextBox.Search += new EventHandler(OnSearch);
            (_searchTextBox as Control).Width = panelHeader.Width / 3 - 4;
            _searchTextBox.ClearSearch += new EventHandler(OnSearchClear);
            (_searchTextBox as Control).Location = new Point(2, 2);
            (_searchTextBox as Control).Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Panel panelSearchText = new Panel();
            panelSearchText.Width = panelHeader.Width / 3;
            panelSearchText.Dock = DockStyle.Right;
            panelSearchText.Controls.Add(_searchTextBox as Control);
            Splitter splitHeader = new Splitter();
            splitHeader.Dock = DockStyle.Right;
            panelHeader.Controls.Add(splitHeader);
            panelHeader.Controls.Add(panelSearchText);
            _searchTextBox.ShowDefaultSearchOn = false;

            searchController = new SearchViewController();
            searchController.SearchTypes.Add(new SearchType(DefaultInfoTypes.Instance.DocumentType));

            ListSearchPanel listPanel = new ListSearchPanel(searchController, true);
            listPanel.Dock = DockStyle.None;
            listPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listPanel.Location = new Point(2, 2);
            listPanel.Size = new Size(panelLists.Width - 2, 1);
            searchController.View = listPanel;

            searchController.SearchTextBox = _searchTextBox;

            panelLists.Controls.Add(listPanel);

            // Initialise the splitter
            searchResultSplitter = new Splitter();
            searchResultSplitter.Dock = DockStyle.Top;
            searchResultSplitter.Enabled = false;

            // Initialise the list view
            treeListView.Location = new Point(3, 3);
            Panel spaceholder = new Panel();
            spaceholder.Size = new Size(100, 3);
            spaceholder.Dock = DockStyle.Top;
            treeListView.Dock = DockStyle.Fill;

            Panel panelFill = new Panel();
            panelFill.Dock = DockStyle.Fill;
            panelFill.Controls.Add(treeListView);
            panelFill.Controls.Add(spaceholder);

            // Add the view controls to the main panel

            if (this.AllowPreview == true && CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.document.preview.enabled", false))
            {
                _previewDockPanel = new DocumentPreviewDockControl();
                _previewDockPanel.Dock = DockStyle.Fill;
                _previewDockPanel.LeftPanel.Controls.Add(panelFill);
                panelFill.Size = new Size(_previewDockPanel.LeftPanel.Width - 6, _previewDockPanel.LeftPanel.Height - 6);

                string sLocation = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.document.preview.default.location", "Bottom");
                DockStyle pos = DockStyle.Top;
                if (String.Compare(sLocation, "Top", true) == 0)
                {
                    pos = DockStyle.Bottom;
                }
                else if (String.Compare(sLocation, "Left", true) == 0)
                {
                    pos = DockStyle.Right;
                }
                else if (String.Compare(sLocation, "Right", true) == 0)
                {
                    pos = DockStyle.Left;
                }
                _previewDockPanel.LeftPanel.Dock = pos;

                this.Controls.Add(searchResultSplitter);
                this.Controls.Add(_previewDockPanel);
                this.Controls.Add(searchResultsPanel);
            }
            else
            {
                Panel panelHost = new Panel();
                panelHost.Dock = DockStyle.Fill;
                panelHost.Controls.Add(panelFill);
                panelFill.Size = new Size(panelHost.Width - 6, panelHost.Height - 6);

                this.Controls.Add(searchResultSplitter);
                this.Controls.Add(panelHost);
                this.Controls.Add(searchResultsPanel);
            }

            // Hook up events handling
            treeListView.OpenDocument += new EventHandler(OnOpenDocument);
            treeListView.SelectedItemsChanged += new EventHandler(OnSelectedNodeChanged);
            treeListView.SelectedDocumentChanged += new DocumentEventHandler(OnSelectedDocumentChanged);

            List<TreeListViewColumnHeader> columnsToAdd = new List<TreeListViewColumnHeader>();
            IDataDrivenModel docMdl = DDMdlCache.Instance.GetModel("oe.doc");
            List<string> forbiddenColumns = new List<string>() { KnownDocumentAttributeRoles.NAME, KnownDocumentAttributeRoles.CREATED, KnownDocumentAttributeRoles.MODIFIED,
                                                                  KnownDocumentAttributeRoles.STATUS, KnownDocumentAttributeRoles.OWNER, KnownDocumentAttributeRoles.VERSIONTAG, KnownDocumentAttributeRoles.SIZE };

            foreach (IDataDrivenAttributeModel attrMdl in docMdl.AttributeModels)
            {
                if (attrMdl.UiControl == null) continue;

                if ((!EntityUtil.IsAttribute(forbiddenColumns, attrMdl, false) && !String.IsNullOrEmpty(attrMdl.AttributeGroup) && attrMdl.UiControl != null) && !String.IsNullOrEmpty(attrMdl.UiControl.ClassName))
                {
                    TreeListViewColumnHeader columnHeader = new TreeListViewColumnHeader();
                    columnHeader.Hovered = false;
                    columnHeader.Image = null;
                    columnHeader.Pressed = false;
                    columnHeader.Tag = attrMdl.Name;
                    columnHeader.Text = attrMdl.Name;

                    // Overwrite with default text if provided
                    if (attrMdl.UiControl.Attributes.ContainsKey(ADefaultRenderer.LABEL_TITLE))
                    {
                        string cellName = (string)attrMdl.UiControl.Attributes[ADefaultRenderer.LABEL_TITLE];
                        if (!String.IsNullOrEmpty(cellName))
                        {
                            columnHeader.Text = cellName;
                        }
                    }

                    columnHeader.Visible = false;
                    columnHeader.Width = 80;
                    columnHeader.AutoSizeWidth(true);
                    this.treeListView.Columns.Add(columnHeader);
                    this.treeListView.HeaderContextMenu.AutoSize = true;
                }
            }

            // Create paging
            pagingEnabled = Config.CMSConfigurationSettings.GetConfigBoolean("cms.paged.document.explorer", true);
            if (pagingEnabled)
            {
                treeListView.ColumnClick += new ContainerListViewEventHandler(OnTreeListViewColumnClicked);
            }
        }

        public void CreateHeaderMenu()
        {
            IDataDrivenModel docMdl = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
            foreach (DotNetLib.Windows.Forms.ContainerListViewColumnHeader columnHeader in treeListView.Columns)
            {
                if (columnHeader is TreeListViewColumnHeader && columnHeader.Tag != null && !String.IsNullOrEmpty(columnHeader.Tag.ToString()))
                {
                    IDataDrivenAttributeModel attrMdl = EntityUtil.GetAttribute(columnHeader.Tag.ToString(), docMdl, false);
                    if (attrMdl != null && !String.IsNullOrEmpty(attrMdl.AttributeGroup) && !EntityUtil.IsAttribute(KnownDocumentAttributeRoles.NAME, attrMdl, false) 
                               && attrMdl.UiControl != null && !String.IsNullOrEmpty(attrMdl.UiControl.ClassName))
                    {
                        AddNewColumnToggleButton(columnHeader.Text, columnHeader as TreeListViewColumnHeader);
                    }
                }
            }
        }

         /// <summary>
         /// Adds the new kind of tag button.
         /// </summary>
         /// <returns>The added button.</returns>
         private ToolStripButton AddNewColumnToggleButton(string name, TreeListViewColumnHeader treeListViewColumnHeader)
         {
             ToolStripButton button = new ToolStripButton(name);
             button.Checked = treeListViewColumnHeader.Visible;
             button.CheckOnClick = true;
             button.CheckedChanged += new EventHandler(OnVisibleColumnChanged);
             this.treeListView.HeaderContextMenu.Items.Add(button);
             button.Tag = treeListViewColumnHeader;
             return button;
         }

         /// <summary>
         /// Called when the visibility of a data driven column in the document explorer has changed.
         /// </summary>
         /// <param name="sender">The menu option that was checked or unchecked.</param>
         /// <param name="e">The parameters for this event.</param>
         private void OnVisibleColumnChanged(Object sender, EventArgs e)
         {
             List<string> listOfColTexts = new List<string>();
             if (sender is ToolStripButton)
             {
                 ToolStripButton button = sender as ToolStripButton;
                 TreeListViewColumnHeader treeListViewColumnHeader = null;
                 if (button.Tag is TreeListViewColumnHeader)
                 {
                     treeListViewColumnHeader = button.Tag as TreeListViewColumnHeader;
                 }
                 else
                 {
                     if (CMSLogger.Logger.IsWarnEnabled)
                     {
                         CMSLogger.Logger.Warn("The menu option '" + button.Text + "' does not contain a reference to a column.");
                     }
                     return;
                 }

                 if (button.Checked)
                 {
                     ShowDataDrivenColumn(treeListViewColumnHeader);
                 }
                 else
                 {
                     HideDataDrivenColumn(treeListViewColumnHeader);
                 }

                 treeListView.SaveColumnVisibilityPreferences = true;
             }
         }

         /// <summary>
         /// Shows the specific column.
         /// </summary>
         /// <param name="column">The column to unhide.</param>
         private void ShowDataDrivenColumn(TreeListViewColumnHeader column)
         {
             column.Visible = true;

             if (column.Width < 10)
             {
                 column.Width = 50;
             }

             // retrieve column data for each node only for the current loaded nodes
             string sColumnTag = column.Tag as string;
             if (String.IsNullOrEmpty(sColumnTag)) return;

             // find all document nodes
             List<DotNetLib.Windows.Forms.ContainerListViewItem> nodes = new List<DotNetLib.Windows.Forms.ContainerListViewItem>();
             GetNodes<DocumentTreeListNode>(treeListView.Items, ref nodes, true);
             if (nodes.Count == 0) return;

             columnData[sColumnTag] = null;

             
             // show a progress indicator
             ProgressWindow progressWindow = new ProgressWindow();
             progressWindow.DialogResult = DialogResult.None;
             progressWindow.CanCancel = false;
             progressWindow.Text = String.Format("Retrieving {0}", column.Text);

             object[] args = new object[] { progressWindow,  sColumnTag, nodes };

             List<Thread> Threads = new List<Thread>() {
                 new Thread(new ParameterizedThreadStart(_ShowProgressGetColumnData)),
                 new Thread(new ParameterizedThreadStart(_GetColumnData)),
             };

             foreach (Thread T in Threads)
             {
                 T.IsBackground = true;
                 T.Start(args);
             }
             progressWindow.ShowDialog(this);

             // retrieve and populate the nodes with the column data
             BackgroundWorker backgroundWorker = new BackgroundWorker();
             backgroundWorker.DoWork += new DoWorkEventHandler(_ShowDataDrivenColumn);
             backgroundWorker.RunWorkerAsync(new object[] { sColumnTag, nodes });
         }

         /// <summary>
         /// Shows a progress bar while column data is being collected
         /// </summary>
         /// <param name="data">An object array containing the progress window as the 1st param and the column tag string as the 2nd param</param>
         private void _ShowProgressGetColumnData(object data)
         {
             ProgressWindow progressWindow = (data as object[])[0] as ProgressWindow;
             if (progressWindow == null || progressWindow.IsAborting || progressWindow.IsDisposed) return;
             string sColumnTag = (data as object[])[1] as string;
             progressWindow.SetText(progressWindow.Text);

             int current = 0;
             int count = ((data as object[])[2] as List<DotNetLib.Windows.Forms.ContainerListViewItem>).Count;
             progressWindow.Begin(current, count);

             while (true) // loop for ever until the data has been loaded or the user cancels the progress
             {
                 if(current == count - 1)
                 {
                     current = 0;
                 }
                 if (!((!columnData.ContainsKey(sColumnTag) || columnData[sColumnTag] == null) && (progressWindow.DialogResult != DialogResult.OK && !progressWindow.IsAborting)) || progressWindow.IsDisposed)
                 {
                     if (!progressWindow.IsDisposed)
                     {
                         progressWindow.End();
                     }
                     return;
                 }
                 
                 progressWindow.StepTo(current++);
                 System.Threading.Thread.Sleep(10); // because this loop is going to run next repeatedly lets sleep a short time between loops
             }
         }

         /// <summary>
         /// Populates all the columnData dictionary with the data for each column tag.
         /// </summary>
         /// <param name="state">An object array holding the column tag as the 2nd param and the nodes as the 3rd param.</param>
         private void _GetColumnData(object state)
         {
             object[] args = state as object[];
             List<DotNetLib.Windows.Forms.ContainerListViewItem> nodes = args[2] as List<DotNetLib.Windows.Forms.ContainerListViewItem>;
             string sColumnTag = args[1] as string;
             if (String.IsNullOrEmpty(sColumnTag) || nodes.Count == 0) return;

             List<int> docIds = new List<int>();

             foreach (DocumentTreeListNode node in nodes)
             {
                 docIds.Add(node.Document.ID);
             }

             try
             {
                 columnData[sColumnTag] = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(docIds, new List<string>() { sColumnTag });
             }
             catch (Exception ex)
             {
                 CMSLogger.Logger.Error(ex);
                 columnData[sColumnTag] = new List<IDocumentInfo>();
             }

         }

         /// <summary>
         /// Populate the nodes with the data
         /// </summary>
         /// <param name="sender">Unused</param>
         /// <param name="e">Arguments.</param>
         private void _ShowDataDrivenColumn(object sender, DoWorkEventArgs e)
         {
             if (!(e.Argument is object[])) return;
             if (treeListView.InvokeRequired)
             {
                 treeListView.Invoke(new DoWorkEventHandler(_ShowDataDrivenColumn), sender, e);
                 return;
             }
             string sColumnTag = (e.Argument as object[])[0] as string;
             List<DotNetLib.Windows.Forms.ContainerListViewItem> treeNodes = (e.Argument as object[])[1] as List<DotNetLib.Windows.Forms.ContainerListViewItem>;
             if (String.IsNullOrEmpty(sColumnTag) || !columnData.ContainsKey(sColumnTag) || columnData[sColumnTag] == null) return;
             List<IDocumentInfo> docColumnData = columnData[sColumnTag];
             columnData[sColumnTag] = null;
             if (docColumnData.Count == 0) return;

             // find all document nodes
             GetNodes<DocumentTreeListNode>(treeListView.Items, ref treeNodes, true);
             if (treeNodes.Count == 0) return;

             List<int> docIds = new List<int>();

             foreach (DocumentTreeListNode node in treeNodes)
             {
                 docIds.Add(node.Document.ID);
             }

             Dictionary<int, IDocumentInfo> temp = new Dictionary<int, IDocumentInfo>();
             foreach (IDocumentInfo docInfo in docColumnData)
             {
                 temp[docInfo.ID] = docInfo;
             }

             foreach (DocumentTreeListNode node in treeNodes)
             {
                 if (!temp.ContainsKey(node.Document.ID)) continue;

                 IDataDrivenAttribute dataDrivenAttribute = EntityUtil.GetAttribute(sColumnTag, node.Document);

                 if (dataDrivenAttribute == null) continue;

                 IDataDrivenAttribute foundAttribute = EntityUtil.GetAttribute(sColumnTag, temp[node.Document.ID]);

                 if (foundAttribute == null) continue;

                 dataDrivenAttribute.Value = foundAttribute.Value;

                 // hack to force refresh
                 node.Document = node.Document;
             }
         }

         private void OnTreeListViewColumnClicked(object sender, DotNetLib.Windows.Forms.ContainerListViewEventArgs e)
         {
             if (!pagingEnabled) return;

             string tag = e.ColumnHeader.Tag as string;
             if (String.IsNullOrEmpty(tag)) return;

             List<string> visibleColumns = new List<string>();
             foreach (DotNetLib.Windows.Forms.ContainerListViewColumnHeader columnHeader in treeListView.Columns)
             {
                 string columnTag = columnHeader.Tag as string;
                 if (columnHeader.Visible && !String.IsNullOrEmpty(columnTag))
                 {
                     visibleColumns.Add(columnTag);
                 }
             }

             lock (this)
             {
                 List<DotNetLib.Windows.Forms.ContainerListViewItem> nodes = new List<DotNetLib.Windows.Forms.ContainerListViewItem>();
                 GetNodes<FolderTreeListNode>(treeListView.Items, ref nodes, true);

                 Dictionary<FolderTreeListNode, LoadMoreTreeListNode> dictionary = new Dictionary<FolderTreeListNode, LoadMoreTreeListNode>();
                 foreach (FolderTreeListNode node in nodes)
                 {
                     if (!node.Loaded || node.Items.Count == 0) continue;

                     foreach (DotNetLib.Windows.Forms.ContainerListViewItem item in node.Items)
                     {
                         if (item is LoadMoreTreeListNode)
                         {
                             dictionary[node] = (item as LoadMoreTreeListNode);
                             break;
                         }
                     }
                 }

                 try
                 {
                     treeListView.BeginUpdate();
                     List<int> docIds = new List<int>();

                     foreach (FolderTreeListNode treeNode in dictionary.Keys)
                     {
                         LoadMoreTreeListNode loadMoreNode = dictionary[treeNode];

                         // shorten the page back up to the count from the load more node

                         DataDrivenPageDetail pageDetail = new DataDrivenPageDetail(0, treeNode.Items.Count - 1, loadMoreNode.PageDetail.TotalRows, tag, loadMoreNode.PageDetail.Ascending);

                         pageDetail.Ascending = String.Compare(loadMoreNode.PageDetail.OrderByAttribute, pageDetail.OrderByAttribute, true) == 0 && !loadMoreNode.PageDetail.Ascending;

                         DataDrivenPagedCollection<IDocumentInfo> docCollection = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(treeNode.Folder.ID, visibleColumns, pageDetail, false, false);
                         List<DocumentTreeListNode> removeNodes = new List<DocumentTreeListNode>();
                         foreach (DotNetLib.Windows.Forms.ContainerListViewItem n in treeNode.Items)
                         {
                             if (n is DocumentTreeListNode)
                             {
                                 removeNodes.Add(n as DocumentTreeListNode);
                             }
                         }

                         foreach (DocumentTreeListNode remove in removeNodes)
                         {
                             remove.ParentItem.Items.Remove(remove);
                         }

                         foreach (IDocumentInfo docInfo in docCollection.Values)
                         {
                             DocumentTreeListNode newNode = Activator.CreateInstance(GetDocumentNodeType(docInfo), new object[] { treeListView }) as DocumentTreeListNode;
                             newNode.OnExpanding += new EventHandler(NodeExpanded);
                             treeNode.Items.Add(newNode);
                             newNode.Document = docInfo;

                             docIds.Add(docInfo.ID);
                             treeListView.DocumentCache[docInfo.ID] = newNode;
                         }

                         loadMoreNode.PageDetail.TotalRows = docCollection.TotalRows;
                         loadMoreNode.PageDetail.Ascending = pageDetail.Ascending;
                         loadMoreNode.PageDetail.OrderByAttribute = pageDetail.OrderByAttribute;


                     }

                     if (docIds.Count != 0)
                     {
                         List<int> foundDocIds = DocumentMgmtSessionSingleton.MasterSession.GetDocumentWithChildren(docIds);
                         foreach (int foundDocId in foundDocIds)
                         {
                             if (treeListView.DocumentCache.Contains(foundDocId))
                             {
                                 treeListView.DocumentCache[foundDocId].Items.Add("Loading...");
                             }
                         }
                     }
                 }
                 finally
                 {
                     treeListView.EndUpdate();
                 }
             }
         }

         private void HideDataDrivenColumn(TreeListViewColumnHeader treeListViewColumnHeader)
         {
             treeListViewColumnHeader.Visible = false;
         }

        #endregion

        #region Public Methods

        public void Initialize()
        {
            // Hook event in
            documentEventCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.DOCUMENT.ToString(), NotificationType.ALL);
            folderEventCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.FOLDER.ToString(), NotificationType.ALL);
            datadrivenDocumentEventCookie = BusinessAdapter.Instance.Notification.Register(this, DDMdlCache.Instance.GetModel("oe.doc").ModelName, NotificationType.ALL);
        }

        public void Close()
        {
            // Hook event out
            if (documentEventCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(documentEventCookie);
            }
            if (folderEventCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(folderEventCookie);
            }
            if (datadrivenDocumentEventCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(datadrivenDocumentEventCookie);
            }
        }

        /// <summary>
        /// Collects the items of type <typeparamref name="T"/> from the given collection.
        /// </summary>
        /// <typeparam name="T">The type of item to collect.</typeparam>
        /// <param name="items">The items to search.</param>
        /// <param name="nodes">The list receiving the found items.</param>
        /// <param name="recursive">Whether to search child items as well.</param>
        private void GetNodes<T>(DotNetLib.Windows.Forms.ContainerListViewItemCollection items, ref List<DotNetLib.Windows.Forms.ContainerListViewItem> nodes, bool recursive = true)
        {
            if (items == null || items.Count == 0) return;

            if (nodes == null)
            {
                nodes = new List<DotNetLib.Windows.Forms.ContainerListViewItem>();
            }

            foreach (DotNetLib.Windows.Forms.ContainerListViewItem node in items)
            {
                if (node is T)
                {
                    nodes.Add(node as DotNetLib.Windows.Forms.ContainerListViewItem);
                }

                if (recursive)
                {
                    GetNodes<T>(node.Items, ref nodes, true);
                }

            }
        }

        public void LoadExplorer()
        {
            if (_loaded)
            {
                // ignore the request to reload
                return;
            }

            long timer = DateTime.Now.Ticks;
            treeListView.ClearCaches();
            treeListView.BeginUpdate();
            treeListView.Items.Clear();
            LoadExplorerFolders();
            treeListView.EndUpdate();
            _loaded = true;

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug("Loaded document explorer for info " + this.infoDes.ID + " in " + new TimeSpan(DateTime.Now.Ticks - timer));
            }
        }

        public void LoadExplorerFolders()
        {
            try
            {
                // Generate list of root document folders
                List<IFolderInfo> rootFolders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(this.infoDes.ID, DDMdlCache.Instance.GetModel(this.infoDes.ModelId));

                foreach (IFolderInfo rootFolder in rootFolders)
                {
                    FolderTreeListNode treeNode = Activator.CreateInstance(GetFolderNodeType(rootFolder), new object[] { treeListView }) as FolderTreeListNode;
                    treeNode.OnExpanding += new EventHandler(NodeExpanded);
                    treeNode.Folder = rootFolder;
                    treeListView.Items.Add(treeNode);
                    treeListView.AddToFolderCache(rootFolder.ID, treeNode);
                    if (!Config.CMSConfigurationSettings.GetConfigBoolean("cms.explorer.pop.folder", true))
                    {
                        treeNode.Items.Add("Loading...");
                    }
                }

                if (this.treeListView.InvokeRequired)
                {
                    this.treeListView.Invoke(new ThreadSafeUpdateFolderChildrenMethod(ThreadSafeUpdateFolderWithChildren), new object[] { rootFolders });
                }
                else
                {
                    ThreadSafeUpdateFolderWithChildren(rootFolders);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(String.Format("It was not possible to load folders for this {0}.", DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void NodeExpanded(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ExplorerTreeListNode explorerNode = sender as ExplorerTreeListNode;

                if (explorerNode == null || explorerNode.Loaded == true)
                {
                    return;
                }

                if (explorerNode.ListView.InvokeRequired)
                {
                    explorerNode.ListView.Invoke(new ThreadSafePopulateDelegate(ThreadSafePopulate), new object[] { explorerNode });
                }
                else
                {
                    ThreadSafePopulate(explorerNode);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void SavePreferences()
        {
            if (searchResultSplitter.Enabled)
            {
                searchResultSplitter.Enabled = false;
                searchResultsPanel.SavePreferences(SEARCHWINDOWPREFERENCE);
                searchResultsPanel.Size = new Size(this.Width, 24);
            }
        }

        /// <summary>
        /// Recursive search to find DocumentTreeListNode with given docId
        /// </summary>
        /// <param name="containerListViewItem">item to search in - can be folder, document or control item</param>
        /// <param name="docId">document Id to match</param>
        /// <returns>Return matching DocumentTreeListNode or null if not fount</returns>
        private DocumentTreeListNode FindDocumentTreeListNode(DotNetLib.Windows.Forms.ContainerListViewItem containerListViewItem, int docId)
        {
            if (containerListViewItem is DocumentTreeListNode)
            {
                if ((containerListViewItem as DocumentTreeListNode).Document.ID == docId)
                {
                    return containerListViewItem as DocumentTreeListNode;
                }
            }
            if (containerListViewItem != null && containerListViewItem.Items != null && containerListViewItem.Items.Count > 0)
            {
                foreach (DotNetLib.Windows.Forms.ContainerListViewItem childItem in containerListViewItem.Items)
                {
                    DocumentTreeListNode foundItem = FindDocumentTreeListNode(childItem, docId);
                    if (foundItem != null)
                    {
                        return foundItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Recursive search to find all DocumentTreeListNode shortcuts that point to the document Id
        /// </summary>
        /// <param name="containerListViewItem">container to search in - can be folder, document or control item</param>
        /// <param name="docId">target document Id</param>
        /// <param name="shortcutNodes">gathering collection for results</param>
        /// <returns>gathering collection of search results</returns>
        private List<DocumentTreeListNode> FindDocumentShortcutNodes(DotNetLib.Windows.Forms.ContainerListViewItem containerListViewItem, int docId, List<DocumentTreeListNode> shortcutNodes)
        {
            if (containerListViewItem is DocumentTreeListNode)
            {
                DocumentTreeListNode foundNode = containerListViewItem as DocumentTreeListNode;
                if (foundNode.Document is IDocumentShortcutInfo && (foundNode.Document as IDocumentShortcutInfo).TargetDocumentId == docId)
                {
                    shortcutNodes.Add(foundNode);
                }
            }
            if (containerListViewItem != null && containerListViewItem.Items != null && containerListViewItem.Items.Count > 0)
            {
                foreach (DotNetLib.Windows.Forms.ContainerListViewItem childItem in containerListViewItem.Items)
                {
                    FindDocumentShortcutNodes(childItem, docId, shortcutNodes);
                }
            }

            return shortcutNodes;
        }

        #endregion

        #region Thread Safe

        protected void ThreadSafePopulate(ExplorerTreeListNode explorerNode)
        {
            if (explorerNode == null)
            {
                return;
            }

            Dictionary<int, IDocumentInfo> processedDocs = new Dictionary<int, IDocumentInfo>();

            Dictionary<int, DocumentTreeListNode> processedDocNodes = new Dictionary<int, DocumentTreeListNode>();

            try
            {
                long timer = DateTime.Now.Ticks;

                explorerNode.Items.Clear();

                explorerNode.BeginUpdate();

                if (explorerNode is FolderTreeListNode)
                {
                    List<IFolderInfo> existingFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(explorerNode.Info.ID);

                    foreach (IFolderInfo childFolder in existingFolders)
                    {
                        AddNewFolder(explorerNode.Info as IFolderInfo, childFolder);
                    }

                    List<int> foundDocIds = new List<int>();

                    List<string> visibleColumns = new List<string>();
                    bool ascending = true;
                    string orderBy = KnownDocumentAttributeRoles.NAME;

                    foreach (DotNetLib.Windows.Forms.ContainerListViewColumnHeader columnHeader in treeListView.Columns)
                    {
                        string tag = columnHeader.Tag as string;
                        if (columnHeader.Visible && !String.IsNullOrEmpty(tag))
                        {
                            visibleColumns.Add(tag);
                        }
                    }

                    if (treeListView.SortColumns.Length != 0 && treeListView.SortColumns[0].CustomSortComparer != null && treeListView.SortColumns[0].Tag is string)
                    {
                        ExplorerTreeListNodeComparer comparer = treeListView.SortColumns[0].CustomSortComparer as ExplorerTreeListNodeComparer;
                        if (comparer != null)
                        {
                            orderBy = treeListView.SortColumns[0].Tag as string;
                            ascending = comparer.Sorting == System.Windows.Forms.SortOrder.Ascending;

                        }
                    }

                    DataDrivenPageDetail pageDetail = pagingEnabled ? new DataDrivenPageDetail(0, PageSize, -1, orderBy, ascending) : null;

                    DataDrivenPagedCollection<IDocumentInfo> childDocuments = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(explorerNode.Info.ID, visibleColumns, pageDetail, false, false);

                    foreach (IDocumentInfo childDocument in childDocuments.Values)
                    {
                        processedDocs[childDocument.ID] = childDocument;
                        DocumentTreeListNode newNode = Activator.CreateInstance(GetDocumentNodeType(childDocument), new object[] { treeListView }) as DocumentTreeListNode;
                        newNode.OnExpanding += new EventHandler(NodeExpanded);
                        explorerNode.Items.Add(newNode);
                        newNode.Document = childDocument;

                        foundDocIds.Add(childDocument.ID);
                        processedDocNodes[childDocument.ID] = newNode;
                        treeListView.DocumentCache[childDocument.ID] = newNode;
                    }



                    if(pageDetail != null)
                    {
                        pageDetail.TotalRows = childDocuments.TotalRows;
                        
                        // add the page back link i.e. next n < show next n >
                        if (childDocuments.StartRowIndex + 1 + childDocuments.Values.Count < pageDetail.TotalRows)
                        {
                            explorerNode.Items.Add(new LoadMoreTreeListNode(treeListView, this, pageDetail));
                        }
                    }

                    if (foundDocIds.Count != 0)
                    {
                        List<int> foundDocIdsChild = DocumentMgmtSessionSingleton.MasterSession.GetDocumentWithChildren(foundDocIds);
                        foreach (int foundDocId in foundDocIdsChild)
                        {
                            if (treeListView.DocumentCache.Contains(foundDocId))
                            {
                                treeListView.DocumentCache[foundDocId].Items.Add("Loading...");
                            }
                        }
                    }

                    if (existingFolders.Count != 0)
                    {
                        List<int> foundFolderIds = DocumentFolderMgmtSessionSingleton.Instance.GetFoldersWithChildren(existingFolders);
                        foreach (int foundFolderId in foundFolderIds)
                        {
                            if (treeListView.FolderCache.ContainsKey(foundFolderId))
                            {
                                treeListView.FolderCache[foundFolderId].Items.Add("Loading...");
                            }
                        }
                    }
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug("Expand doc explorer folder took " + TimeSpan.FromTicks(DateTime.Now.Ticks - timer));
                    }
                }
                else if (explorerNode is DocumentTreeListNode)
                {
                    // Populate the document with its child documents
                    List<IDocumentInfo> childDocuments = BusinessAdapter.Instance.Document.GetChildDocuments(explorerNode.Info.ID, false);
                    
                    List<int> foundDocIds = new List<int>();

                    foreach (IDocumentInfo childDocument in childDocuments)
                    {
                        AddNewDocument(explorerNode, childDocument);
                        foundDocIds.Add(childDocument.ID);
                    }
                    this.treeListView.Invoke(new ThreadSafeUpdateDocumentChildrenMethod(ThreadSafeUpdateDocumentsWithChildren), new object[] { foundDocIds });
                    
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug("Expand doc explorer doc took " + TimeSpan.FromTicks(DateTime.Now.Ticks - timer));
                    }
                }
                this.SortOnCurrentOrder();
                explorerNode.Loaded = true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                explorerNode.EndUpdate();
            }
        }

        protected void ThreadSafeUpdateFolderWithChildren(List<IFolderInfo> folders)
        {
            if (folders == null || folders.Count == 0)
            {
                return;
            }
            try
            {
                if (!Config.CMSConfigurationSettings.GetConfigBoolean("cms.explorer.pop.folder", true))
                {
                    return;
                }
                List<int> foundFolderIds = BusinessAdapter.Instance.DocumentFolder.GetFoldersWithChildren(folders);
                foreach (int foundFolderId in foundFolderIds)
                {
                    if (!treeListView.FolderCache.ContainsKey(foundFolderId))
                    {
                        continue;
                    }
                    FolderTreeListNode folderNode = treeListView.FolderCache[foundFolderId];
                    folderNode.Items.Add("Loading...");
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void ThreadSafeUpdateDocumentsWithChildren(List<int> docIdList)
        {
            if (docIdList == null || docIdList.Count == 0)
            {
                return;
            }
            try
            {
                List<int> foundDocIds = BusinessAdapter.Instance.Document.GetDocumentWithChildren(docIdList);
                foreach (int foundDocId in foundDocIds)
                {
                    if (!treeListView.DocumentCache.Contains(foundDocId))
                    {
                        continue;
                    }
                    DocumentTreeListNode docNode = treeListView.DocumentCache[foundDocId];
                    docNode.Items.Add("Loading...");
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void AddNewDocument(ExplorerTreeListNode parentNode, IDocumentInfo documentInfo)
        {
            if (parentNode == null || documentInfo == null)
            {
                return;
            }

            try
            {
                // Check if the document is a child of a link

                ExplorerTreeListNode parentActual = parentNode;
                IDocumentInfo parent = BusinessAdapter.Instance.Document.GetParentDocument(documentInfo.ID);
                if (parent != null)
                {
                    if (!treeListView.DocumentCache.Contains(parent.ID))
                    {
                        return;
                    }

                    parentActual = treeListView.DocumentCache[parent.ID];
                }

                DocumentTreeListNode documentNode = Activator.CreateInstance(GetDocumentNodeType(documentInfo), new object[] { treeListView }) as DocumentTreeListNode;
                documentNode.OnExpanding += new EventHandler(NodeExpanded);
                documentNode.Document = documentInfo;

                parentActual.Items.Add(documentNode);
                treeListView.DocumentCache[documentInfo.ID] = documentNode;

                if (documentNode.ParentItem is FolderTreeListNode)
                {
                    List<DotNetLib.Windows.Forms.ContainerListViewItem> pagerNodes = null;
                    GetNodes<LoadMoreTreeListNode>(documentNode.ParentItem.Items, ref pagerNodes, false);
                    if(pagerNodes != null && pagerNodes.Count == 1)
                    {
                        DataDrivenPageDetail pageDetails = (pagerNodes[0] as LoadMoreTreeListNode).PageDetail;
                        pageDetails.TotalRows += 1;
                        pageDetails.MaxRows += 1;
                        (pagerNodes[0] as LoadMoreTreeListNode).PageDetail = pageDetails;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void AddExistingDocument(ExplorerTreeListNode parentNode, DocumentTreeListNode documentNode)
        {
            if (parentNode == null || documentNode == null)
            {
                return;
            }

            try
            {
                int docId = documentNode.Document.ID;
                ExplorerTreeListNode parentActual = parentNode;

                //Check if the document is an existing link.
                IDocumentInfo parent = BusinessAdapter.Instance.Document.GetParentDocument(docId);

                if (parent != null)
                {
                    if (!treeListView.DocumentCache.Contains(parent.ID))
                    {
                        return;
                    }

                    parentActual = treeListView.DocumentCache[parent.ID];
                }

                parentActual.Items.Add(documentNode);
                treeListView.DocumentCache[docId] = documentNode;

                if (documentNode.ParentItem is FolderTreeListNode)
                {
                    List<DotNetLib.Windows.Forms.ContainerListViewItem> pagerNodes = null;
                    GetNodes<LoadMoreTreeListNode>(documentNode.ParentItem.Items, ref pagerNodes, false);
                    if (pagerNodes != null && pagerNodes.Count == 1)
                    {
                        DataDrivenPageDetail pageDetails = (pagerNodes[0] as LoadMoreTreeListNode).PageDetail;
                        pageDetails.TotalRows += 1;
                        pageDetails.MaxRows += 1;
                        (pagerNodes[0] as LoadMoreTreeListNode).PageDetail = pageDetails;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void UpdateExistingLinkedDocument(DocumentTreeListNode existingParentNode, DocumentTreeListNode docNode, FolderTreeListNode folderNode)
        {
            if (existingParentNode == null || docNode == null || folderNode == null)
            {
                return;
            }

            try
            {
                int docId = docNode.Document.ID;

                IDocumentInfo parentInfo = BusinessAdapter.Instance.Document.GetParentDocument(docId);

                if (parentInfo == null)
                {
                    existingParentNode.Items.Remove(docNode);
                    folderNode.Items.Add(docNode);
                    return;
                }

                if (parentInfo.ID == existingParentNode.Document.ID)
                {
                    //Nothing to do here, the link is unchanged
                    return;
                }

                DocumentTreeListNode parentTreeListNode = this.GetDocumentIfPresent(parentInfo.ID);

                if (parentTreeListNode == null)
                {
                    return;
                }

                existingParentNode.Items.Remove(docNode);
                parentTreeListNode.Items.Add(docNode);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void RemoveDocument(IDocumentInfo docInfo)
        {
            if (docInfo == null)
            {
                return;
            }

            try
            {
                if (!treeListView.DocumentCache.Contains(docInfo.ID))
                {
                    return;
                }

                DocumentTreeListNode documentNode = treeListView.DocumentCache[docInfo.ID];

                if (documentNode == null)
                {
                    return;
                }

                if (documentNode.ParentItem is FolderTreeListNode)
                {
                    List<DotNetLib.Windows.Forms.ContainerListViewItem> pagerNodes = null;
                    GetNodes<LoadMoreTreeListNode>(documentNode.ParentItem.Items, ref pagerNodes, false);
                    if (pagerNodes != null && pagerNodes.Count == 1)
                    {
                        DataDrivenPageDetail pageDetails = (pagerNodes[0] as LoadMoreTreeListNode).PageDetail;
                        pageDetails.TotalRows -= 1;
                        pageDetails.MaxRows -= 1;
                        (pagerNodes[0] as LoadMoreTreeListNode).PageDetail = pageDetails;
                    }
                }

                documentNode.ParentItem.Items.Remove(documentNode);
                treeListView.DocumentCache.Remove(docInfo.ID);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void UpdateDocument(IDocumentInfo docInfo)
        {
            if (docInfo == null)
            {
                return;
            }
            
            try
            {
                DocumentTreeListNode documentNode = treeListView.DocumentCache[docInfo.ID];

                if (documentNode == null)
                {
                    return;
                }

                documentNode.Document = docInfo;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void UpdateAllShortcuts(IDocumentInfo docInfo)
        {
            if (docInfo == null)
            {
                return;
            }

            try
            {
                List<DocumentTreeListNode> fullCollection = treeListView.DocumentCache.GetShortcutNodes(docInfo.ID);

                foreach (DocumentTreeListNode shortcutNode in fullCollection)
                {
                    shortcutNode.Document = docInfo;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected FolderTreeListNode AddNewFolder(IFolderInfo parentFolder, IFolderInfo newFolder)
        {
            if (newFolder == null)
            {
                return null;
            }

            try
            {
                FolderTreeListNode foundNode = null;

                if (parentFolder != null && treeListView.FolderCache.ContainsKey(parentFolder.ID))
                {
                    foundNode = treeListView.FolderCache[parentFolder.ID];
                }

                FolderTreeListNode folderNode = Activator.CreateInstance(GetFolderNodeType(newFolder), new object[] { treeListView }) as FolderTreeListNode;
                folderNode.OnExpanding += new EventHandler(NodeExpanded);
                folderNode.Folder = newFolder;

                if (foundNode != null)
                {
                    foundNode.Items.Add(folderNode);
                }
                else
                {
                    treeListView.Items.Add(folderNode);
                }

                if (!Config.CMSConfigurationSettings.GetConfigBoolean("cms.explorer.pop.folder", true))
                {
                    folderNode.Items.Add("Loading...");
                }

                treeListView.AddToFolderCache(newFolder.ID, folderNode);
                return folderNode;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return null;
        }

        protected void RemoveFolder(IFolderInfo folderInfo)
        {
            if (folderInfo == null)
            {
                return;
            }

            try
            {
                FolderTreeListNode foundNode = treeListView.FolderCache[folderInfo.ID];

                if (foundNode == null)
                {
                    return;
                }

                foundNode.ParentItem.Items.Remove(foundNode);
                treeListView.RemoveFromFolderCache(folderInfo.ID);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void UpdateFolder(IFolderInfo folderInfo)
        {
            if (folderInfo == null)
            {
                return;
            }
            
            try
            {
                FolderTreeListNode foundNode = treeListView.FolderCache[folderInfo.ID];

                if (foundNode == null)
                {
                    return;
                }

                IFolderInfo foundParentFolder = BusinessAdapter.Instance.DocumentFolder.GetParentFolder(folderInfo.ID);

                RemoveFolder(folderInfo);

                FolderTreeListNode newNode = AddNewFolder(foundParentFolder, folderInfo);

                if (newNode != null)
                {
                    newNode.Items.Add("Loading...");
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion

        #region Search Methods

        private void OnSearchClear(object sender, EventArgs e)
        {
            try
            {
                if (Config.CMSConfigurationSettings.GetConfigBoolean("cms.explorer.search", false))
                {
                    searchController.ClearSearch();
                }
                else
                {
                    ListSearchNavigatorPage.Instance.Controller.ClearSearch();
                }
                SavePreferences();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private string GetSearchText()
        {
                SearchTextParser parser = new SearchTextParser();
                parser.Add("INFOID", InfoDes.ID.ToString());
                parser.PadddedAnd();
                parser.OpenBracket();
                parser.Add(_searchTextBox.Text);
                parser.CloseBracket();
                return parser.Text;
        
        }
        
        private void LocalSearch()
        {
            SearchType searchType = new SearchType(DefaultInfoTypes.Instance.DocumentType);
            searchType.Archived = (infoDes is IClientInfoDescriptor && (infoDes as IClientInfoDescriptor).Closed || infoDes is ICaseInfoDescriptor && (infoDes as ICaseInfoDescriptor).Closed);
            searchController.PerformSearch(GetSearchText(), new List<SearchType>(new SearchType[] { searchType }), new List<string>(0), false);
            if (!searchResultSplitter.Enabled)
            {
                searchResultSplitter.Enabled = true;
                searchResultsPanel.Size = new Size(100, 224);
                searchResultsPanel.LoadPreferences(DocumentExplorerControl.SEARCHWINDOWPREFERENCE);
               
            }
        }
        private void OnSearch(object sender, EventArgs e)
        {
            if (Config.CMSConfigurationSettings.GetConfigBoolean("cms.explorer.search", false))
            {
                LocalSearch();
            }
            else
            {
                try
                {
                    ListSearchNavigatorPage.Instance.Controller.ClearSearch();

                    SearchType searchType = new SearchType(DefaultInfoTypes.Instance.DocumentType);
                    searchType.Archived = (infoDes is IClientInfoDescriptor && (infoDes as IClientInfoDescriptor).Closed || infoDes is ICaseInfoDescriptor && (infoDes as ICaseInfoDescriptor).Closed);

                    if (String.IsNullOrEmpty(_searchTextBox.Text))
                    {
                        return;
                    }

                    ListSearchNavigatorPage.Instance.Controller.PerformSearch(GetSearchText(), new List<SearchType>(new SearchType[] { searchType }), new List<string>(0), false);
                    DevExpress.XtraTab.XtraTabControl tabControl = ListSearchNavigatorPage.Instance.Parent as DevExpress.XtraTab.XtraTabControl;

                    if (tabControl != null)
                    {
                        foreach (DevExpress.XtraTab.XtraTabPage tabPage in tabControl.TabPages)
                        {
                            if (String.Compare(tabPage.Text, ListSearchNavigatorPage.Instance.Text, true) == 0)
                            {
                                tabControl.SelectedTabPage = tabPage;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        #endregion

        #region OnOpenDocument

        protected virtual void OnOpenDocument(object sender, EventArgs e)
        {
            List<IDocumentInfo> docs = null;

            if (sender is IDocumentInfo)
            {
                docs = new List<IDocumentInfo>();
                docs.Add(sender as IDocumentInfo);
            }
            else if (sender is List<IDocumentInfo>)
            {
                docs = sender as List<IDocumentInfo>;
            }
            else
            {
                return;
            }

            if (docs == null || docs.Count == 0) return;

            Dictionary<string, int> infos = new Dictionary<string, int>();
            infos.Add(this.TreeListView.InfoDescriptor.ModelId, this.TreeListView.InfoDescriptor.ID);
            infos.Add("oe.doc", docs[0].ID);

            IDDInfoDescriptor info = new DocumentInfoDescriptor(docs[0]);
            info.ModelId = "oe.doc";

            SecurityContext access = SecurityContextManager.Instance.IsSupported(info, new IDDUri(infos), Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.RETRIEVE, DDMdlCache.Instance.GetModel(info.ModelId).ModelName);

            if (access == SecurityContext.Abstain)
            {
                return;
            }

            if (docs.Count > 1 && Config.CMSConfigurationSettings.GetConfigBoolean(UiConstants.SHOW_MULTI_DOCS_OPEN_WARNING_KEY, true))
            {
                if (MessageBox.Show("Are you sure you want to open multiple documents?", "Confirm opening", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ProgressWindow progressWindow = new ProgressWindow();
                progressWindow.Text = "Opening";

                object[] dummy = new object[] { progressWindow, docs };

                Thread t = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.OpenDocuments));
                t.SetApartmentState(ApartmentState.STA);
                t.Start(dummy);
                progressWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to open the document(s).", DomainManager.Instance.Domain + " - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region OnSelectedNodeChanged

        private void OnSelectedNodeChanged(object sender, EventArgs e)
        {
            if (treeListView.SelectedItems.Count == 1 && treeListView.SelectedItems[0] is LoadMoreTreeListNode)
            {
                (treeListView.SelectedItems[0] as LoadMoreTreeListNode).LoadMore();
                return;
            }

            if (this.treeListView.SelectedItems.Count != 0)
            {
                ExplorerTreeListNode node = treeListView.SelectedItems[0] as ExplorerTreeListNode;
                while (!(node is FolderTreeListNode) && node != null)
                {
                    node = node.ParentItem as ExplorerTreeListNode;
                }
                // Build the folder path to the currently selected node
                StringBuilder path = new StringBuilder();
                while (node != null)
                {
                    if (path.Length != 0)
                    {
                        path.Insert(0, '\\');
                    }
                    path.Insert(0, node.Text);
                    node = node.ParentItem as ExplorerTreeListNode;
                }
                string temp = path.Length != 0 ? String.Format("{0}\\{1}", this.infoDes.Name, path) : this.infoDes.Name;
                if (String.Compare(temp, this.caption.Text, true) != 0)
                {
                    this.caption.Text = temp;
                }
            }

            // If the preview panel is enabled, load the preview of the selected document.
            if (_previewDockPanel != null)
            {
                if (treeListView.SelectedItems.Count == 1 && treeListView.SelectedItems[0] is DocumentTreeListNode)
                {
                    _previewDockPanel.PreviewControl.OpenPreview((treeListView.SelectedItems[0] as DocumentTreeListNode).Document);
                }
            }
        }

        protected virtual void OnSelectedDocumentChanged(IDocumentInfo documentInfo)
        {
            if (this.SelectedDocumentChanged != null)
            {
                this.SelectedDocumentChanged(documentInfo);
            }
        }
        #endregion

        #region OnEvent

        /// <summary>
        /// Called when the Notification Engine fires an event we have registered for.
        /// </summary>
        /// <param name="e">The event object containing details of the notification event raised.</param>
        public void OnEvent(ObjectEventArgs e)
        {            
            ThreadPool.QueueUserWorkItem(new WaitCallback(_OnEvent), e);
        }

        private void _OnEvent(Object eventObj)
        {
            ObjectEventArgs e = eventObj as ObjectEventArgs;
            if (e == null)
            {
                CMSLogger.Logger.Warn("A null event has been passed to the event preprocessor");
                return;
            }

            if (!this.IsHandleCreated)
            {
                CMSLogger.Logger.Warn("Cannot process document explorer event as the window handle for the form has not been created");
                return;
            }

            try
            {
                if (e.EventObject is IDocumentInfo || e.EventObject is IDocumentInfoDescriptor)
                {
                    IDocumentInfo docInfo = e.EventObject is IDDInfoDescriptor ? DocumentMgmtSessionSingleton.MasterSession.GetDocument((e.EventObject as IDDInfoDescriptor).ID, null) : e.EventObject as IDocumentInfo;
                                        
                    if (docInfo == null || docInfo.InfoID == -1)
                    {
                        return;
                    }

                    if (e.EventType == NotificationType.CREATE)
                    {
                        if (!this.infoDes.ID.Equals(docInfo.InfoID))
                        {
                            return;
                        }

                        this.treeListView.Invoke(new ThreadSafeMethod(this.ThreadSafeAddDocument), docInfo);
                    }
                    else if (e.EventType == NotificationType.DELETE)
                    {
                        this.treeListView.Invoke(new ThreadSafeMethod(this.ThreadSafeDeleteDocument), docInfo);
                    }
                    else if (e.EventType == NotificationType.UPDATE)
                    {
                        this.treeListView.Invoke(new ThreadSafeMethod(this.ThreadSafeUpdateDocument), docInfo);
                    }
                }
                else if (e.EventObject is IFolderInfo)
                {
                    IFolderInfo folderInfo = e.EventObject as IFolderInfo;
                    if (folderInfo == null)
                    {
                        return;
                    }

                    int infoId = -1;

                    if (folderInfo is IParentFolderInfo)
                    {
                        infoId = (folderInfo as IParentFolderInfo).ParentInfoId;
                    }
                    else
                    {
                        infoId = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder(folderInfo.ID);
                    }
                    
                    if (e.EventType == NotificationType.CREATE && this.infoDes.ID.Equals(infoId))
                    {
                        this.treeListView.Invoke(new ThreadSafeMethod(this.ThreadSafeAddFolder), folderInfo);
                    }
                    else if (e.EventType == NotificationType.DELETE)
                    {
                        this.treeListView.Invoke(new ThreadSafeMethod(this.ThreadSafeDeleteFolder), folderInfo);
                    }
                    else if (e.EventType == NotificationType.UPDATE)
                    {
                        this.treeListView.Invoke(new ThreadSafeMethod(this.ThreadSafeDeleteFolder), folderInfo);
                        if (this.infoDes.ID.Equals(infoId))
                        {
                            this.treeListView.Invoke(new ThreadSafeMethod(this.ThreadSafeAddFolder), folderInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Firing Internal Event [" + e.EventKey + "]", ex);
            }
        }

        protected void ThreadSafeAddDocument(Object obj)
        {
            IDocumentInfo docInfo = obj as IDocumentInfo;
            if (docInfo == null)
            {
                return;
            }

            try
            {
                // Determine if permission allows listing
                bool permission = CMS.Business.Security.Shared.RoleController.Instance.HasPermission(CMS.Business.DataDriven.DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "READ" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID) && CMS.Business.Security.Shared.AccessControlListController.HasPermission(Authentication.Instance.LoggedOnUser, docInfo.ModelId, docInfo.AccessControlList, new string[] { "READ" });

                if (!OeSite.IsAccessibleSite(docInfo))
                {
                    return;
                }

                if (!treeListView.FolderCache.ContainsKey(docInfo.FolderID))
                {
                    return;
                }

                if (treeListView.DocumentCache.Contains(docInfo.ID))
                {
                    if (!permission)
                    {
                        this.RemoveDocument(docInfo);
                        this.SortOnCurrentOrder();
                        return;
                    }

                    this.UpdateDocument(docInfo);
                    this.SortOnCurrentOrder();
                    return;
                }

                if (!permission)
                {
                    return;
                }

                FolderTreeListNode folderNode = treeListView.FolderCache[docInfo.FolderID];

                this.AddNewDocument(folderNode, docInfo);

                this.SortOnCurrentOrder();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void ThreadSafeDeleteDocument(Object obj)
        {
            IDocumentInfo docInfo = obj as IDocumentInfo;
            if (docInfo == null)
            {
                return;
            }

            try
            {
                this.RemoveDocument(docInfo);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private FolderTreeListNode GetFolderIfPresent(int folderId)
        {
            if (!treeListView.FolderCache.ContainsKey(folderId))
            {
                return null;
            }
            return treeListView.FolderCache[folderId];
        }

        private DocumentTreeListNode GetDocumentIfPresent(int docId)
        {
            if (!treeListView.DocumentCache.Contains(docId))
            {
                return null;
            }
            return treeListView.DocumentCache[docId];
        }

        protected void ThreadSafeUpdateDocument(Object obj)
        {
            IDocumentInfo docInfo = obj as IDocumentInfo;
            if (docInfo == null)
            {
                return;
            }

            try
            {
                // Determine if permission allows listing
                bool permission = CMS.Business.Security.Shared.RoleController.Instance.HasPermission(CMS.Business.DataDriven.DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "READ" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID) && CMS.Business.Security.Shared.AccessControlListController.HasPermission(Authentication.Instance.LoggedOnUser, docInfo.ModelId, docInfo.AccessControlList, new string[] { "READ" });

                DocumentTreeListNode docNode = GetDocumentIfPresent(docInfo.ID);
                FolderTreeListNode newParentNode = GetFolderIfPresent(docInfo.FolderID);

                if (docNode != null && newParentNode == null)
                {
                    this.RemoveDocument(docInfo);  // will remove from the doc cache and remove it from its old parent node
                    return;
                }

                if (docNode == null && newParentNode != null && permission)
                {
                    AddNewDocument(newParentNode, docInfo);
                    this.SortOnCurrentOrder();
                    return;
                }

                if (docNode == null || newParentNode == null)
                {
                    UpdateAllShortcuts(docInfo);
                    return;
                }
                
                if(docNode != null && newParentNode != null)
                {
                    // node has moved to a new folder
                    if (docNode.ParentItem is FolderTreeListNode && docNode.ParentItem != newParentNode)
                    {
                        List<DotNetLib.Windows.Forms.ContainerListViewItem> pagerNodes = null;
                        GetNodes<LoadMoreTreeListNode>(docNode.ParentItem.Items, ref pagerNodes, false);
                        if (pagerNodes != null && pagerNodes.Count == 1)
                        {
                            DataDrivenPageDetail pageDetails = (pagerNodes[0] as LoadMoreTreeListNode).PageDetail;
                            pageDetails.TotalRows -= 1;
                            pageDetails.MaxRows -= 1;
                            (pagerNodes[0] as LoadMoreTreeListNode).PageDetail = pageDetails;
                        }

                        docNode.ParentItem.Items.Remove(docNode);
                        AddExistingDocument(newParentNode, docNode);
                    }
                    else if (docNode.ParentItem is DocumentTreeListNode)
                    {
                        UpdateExistingLinkedDocument(docNode.ParentItem as DocumentTreeListNode, docNode, newParentNode);

                    }
                    else if (docNode.ParentItem == newParentNode)
                    {
                        IDocumentInfo parentInfo = BusinessAdapter.Instance.Document.GetParentDocument(docInfo.ID);

                        if (parentInfo != null)
                        {
                            DocumentTreeListNode parentTreeListNode = this.GetDocumentIfPresent(parentInfo.ID);

                            if (parentTreeListNode != null)
                            {
                                if (docNode.ParentItem is FolderTreeListNode)
                                {
                                    List<DotNetLib.Windows.Forms.ContainerListViewItem> pagerNodes = null;
                                    GetNodes<LoadMoreTreeListNode>(docNode.ParentItem.Items, ref pagerNodes, false);
                                    if (pagerNodes != null && pagerNodes.Count == 1)
                                    {
                                        DataDrivenPageDetail pageDetails = (pagerNodes[0] as LoadMoreTreeListNode).PageDetail;
                                        pageDetails.TotalRows -= 1;
                                        pageDetails.MaxRows -= 1;
                                        (pagerNodes[0] as LoadMoreTreeListNode).PageDetail = pageDetails;
                                    }
                                }
                                docNode.ParentItem.Items.Remove(docNode);
                                parentTreeListNode.Items.Add(docNode);
                            }
                        }
                    }
                }

                // All other conditions
                if (!permission)
                {
                    this.RemoveDocument(docInfo);
                    this.SortOnCurrentOrder();
                    return;
                }

                this.UpdateDocument(docInfo);
                UpdateAllShortcuts(docInfo);

                this.SortOnCurrentOrder();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        
        protected void ThreadSafeAddFolder(Object obj)
        {
            IFolderInfo folderInfo = obj as IFolderInfo;

            if (folderInfo == null)
            {
                return;
            }

            try
            {
                if (treeListView.FolderCache.ContainsKey(folderInfo.ID))
                {
                    return;
                }

                IFolderInfo parentFolder = BusinessAdapter.Instance.DocumentFolder.GetParentFolder(folderInfo.ID);
            
                if (parentFolder == null)
                {
                    this.AddNewFolder(null, folderInfo);
                    this.treeListView.Invoke(new ThreadSafeUpdateFolderChildrenMethod(this.ThreadSafeUpdateFolderWithChildren), new object[] { new List<IFolderInfo>() { folderInfo } });
                    this.SortOnCurrentOrder();
                    return;
                }

                // Is the parent folder loaded in the tree.
                if (!treeListView.FolderCache.ContainsKey(parentFolder.ID))
                {
                    return;
                }

                this.AddNewFolder(parentFolder, folderInfo);
                    
                List<IFolderInfo> rootFolders = new List<IFolderInfo>();
                rootFolders.Add(folderInfo);

                this.treeListView.Invoke(new ThreadSafeUpdateFolderChildrenMethod(this.ThreadSafeUpdateFolderWithChildren), new object[] { rootFolders });
                this.SortOnCurrentOrder();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void ThreadSafeDeleteFolder(Object obj)
        {
            IFolderInfo folderInfo = obj as IFolderInfo;
            if (folderInfo == null)
            {
                return;
            }

            try
            {
                if (!treeListView.FolderCache.ContainsKey(folderInfo.ID))
                {
                    return;
                }

                this.RemoveFolder(folderInfo);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void ThreadSafeUpdateFolder(Object obj)
        {
            IFolderInfo folderInfo = obj as IFolderInfo;
            if (folderInfo == null)
            {
                return;
            }

            try
            {
                if (!treeListView.FolderCache.ContainsKey(folderInfo.ID))
                {
                    return;
                }

                this.UpdateFolder(folderInfo);
                this.SortOnCurrentOrder();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Determines what control the document should have based on state and extension.
        /// </summary>
        public virtual Type GetDocumentNodeType(IDocumentInfo docInfo)
        {
            if (docInfo is CMS.Business.Doc.IDocumentShortcutInfo)
            {
                return typeof(DocumentShortcutTreeListNode);
            }
            return typeof(DocumentTreeListNode);
        }

        /// <summary>
        /// Determines what control the folder should have.
        /// </summary>
        protected virtual Type GetFolderNodeType(IFolderInfo folderInfo)
        {
            return typeof(FolderTreeListNode);
        }

        #endregion

        /// <summary>
        /// Focuses on the node corresponding to the supplied document in the explorer.
        /// </summary>
        /// <param name="documentInfo">The <see cref="IDocumentInfo"/> to show in the explorer.</param>
        public void LocateDocument(IDocumentInfo documentInfo)
        {
            try
            {
                this.treeListView.LocateDocument(documentInfo);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Focuses on the node corresponding to the supplied document folder in the explorer.
        /// </summary>
        /// <param name="folderInfo">The <see cref="IFolderInfoDescriptor"/> to show in the explorer.</param>
        public void LocateFolder(IFolderInfoDescriptor folderInfo)
        {
             try
            {
                this.treeListView.LocateFolder(folderInfo);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Maintains the sorting order after insert/update/delete of a node in the control.
        /// </summary>
        public void SortOnCurrentOrder()
        {
            try
            {
                if (this.treeListView.SortColumns.Length == 0)
                {
                    return;
                }

                ExplorerTreeListNodeComparer comparer = treeListView.SortColumns[0].CustomSortComparer as ExplorerTreeListNodeComparer;
                if (comparer == null)
                {
                    return;
                }
                
                this.treeListView.Sort(comparer.Column, comparer.Sorting, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #region Resources

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("CMS.Ui.Forms.DocumentExplorerControl", typeof(DocumentExplorerControl).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.CodeDom.MemberAttributes treeListView_DefaultModifiers
        {
            get
            {
                object obj = ResourceManager.GetObject("treeListView.DefaultModifiers", resourceCulture);
                return (System.CodeDom.MemberAttributes)obj;
            }
        }

        internal static bool treeListView_Locked
        {
            get
            {
                object obj = ResourceManager.GetObject("treeListView.Locked", resourceCulture);
                return (bool)obj;
            }
        }

        internal static System.CodeDom.MemberAttributes treeListView_Modifiers
        {
            get
            {
                object obj = ResourceManager.GetObject("treeListView.Modifiers", resourceCulture);
                return (System.CodeDom.MemberAttributes)obj;
            }
        }

        #endregion

        #region Thread Safe Delegates

        private delegate void ThreadSafeMethod(Object obj);
        private delegate void ThreadSafePopulateDelegate(ExplorerTreeListNode explorerNode);
        private delegate void ThreadSafeUpdateDocumentChildrenMethod(List<int> docIdList);
        private delegate void ThreadSafeUpdateFolderChildrenMethod(List<IFolderInfo> folders);
        #endregion

        #region PublicProperties

        /// <summary>
        /// Gets the number of documents loaded per page.
        /// </summary>
        protected int PageSize
        {
            get
            {
                return Config.CMSConfigurationSettings.GetConfigInt("cms.paged.document.explorer.size", 200);
            }
        }

        /// <summary>
        /// Gets/Sets a flag which determines if the preview is enabled on this explorer.
        /// </summary>
        public virtual bool AllowPreview
        {
            get
            {
                return this.allowPreview;
            }
            set
            {
                this.allowPreview = value;
            }
        }

        /// <summary>
        /// Gets a flag which indicates if the search window is loaded.
        /// </summary>
        public bool Loaded
        {
            get
            {
                return this._loaded;
            }
        }

        /// <summary>
        /// Gets the list view of the explorer.
        /// </summary>
        public DocumentExplorerTreeListView TreeListView
        {
            get
            {
                return this.treeListView;
            }
        }

        /// <summary>
        /// Gets/Sets the flag indicates if the search window is visible.
        /// </summary>
        public bool ShowSearch
        {
            get
            {
                return searchResultsPanel.Visible;
            }
            set
            {
                this.searchResultsPanel.Visible = value;
            }
        }

        /// <summary>
        /// The info which the explorer is currently displaying.
        /// </summary>
        public virtual IDDInfoDescriptor InfoDes
        {
            get
            {
                return this.infoDes;
            }
            set
            {
                if (value == null || (this.infoDes != null && value.ID.Equals(this.infoDes.ID)))
                {
                    return;
                }

                this.infoDes = treeListView.InfoDescriptor = value;
                this.caption.Text = this.infoDes.Name;
                _searchTextBox.SearchInfo = this.infoDes;
            }
        }
        #endregion
    }
}
