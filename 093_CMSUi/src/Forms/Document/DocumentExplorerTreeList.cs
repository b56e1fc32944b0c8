/*
 * Shows an archive's folders and documents in a tree list that fills itself lazily. LoadExplorer
 * adds the root folders. Expanding a node swaps its placeholder child for subfolders and a page of
 * documents fetched from the document session, and when paging is on a trailing node tagged with a
 * DataDrivenPageDetail fetches the next page when it is clicked or focused. Every node's Tag says
 * what it is: IFolderInfo, IDocumentInfo, an int or "Loading" placeholder, or a load-more page
 * detail; sorting, selection, menus, drag and drop and key handling all branch on that type. Event
 * sinks created at load call the Add/Update/Remove methods to keep nodes current, and the column
 * layout is saved to and restored from an XML preference file. The sort fields and
 * visibleAttributes are shared by sorting, paging and column changes, so each page that is fetched
 * follows the current sort and column set.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc.Folder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Archive;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Doc.Images;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using CMS.Ui.MenuCommands;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Archive.Beta.MenuCommands;
using DevExpress.XtraTreeList;
using static CMS.Ui.Forms.Document.DocumentExplorerTreeListControl;
using CMS.Ui.User;
using CMS.Ui.Notification;
using System.Threading;
using Aspose.Email.Windows.Forms;
using CMS.Business.Doc.Impl;
using CMS.Ui.Desktop;
using CMS.Ui.SnapIn;

namespace CMS.Ui.Forms.Document
{
    /// <summary>
    /// Tree list explorer of the folders and documents of an archive.
    /// </summary>
    public class DocumentExplorerTreeList : DevExpress.XtraTreeList.TreeList, Preference.IPreference, IDocumentEventControl, IReloadEventControl
    {
        // Updating this will ensure new configuration is loaded
        private static int PreferenceVersion;
        // Drag Drop for multiple files from Aspose library
        private FileDropTargetManager asposeFileDropMgr;

        /// <summary>
        /// Created in CustomInitializeComponent over a menu data source bound to this tree.
        /// InfoMenuCommands and ShowAllCommands both read from it, so it must be set before any
        /// context menu is built.
        /// </summary>
        private IDocumentMenuFactory documentMenuFactory = null;

        public IDocumentMenuFactory DocumentMenuFactory
        {
            get
            {
                return documentMenuFactory;
            }
            set
            {
                documentMenuFactory = value;
            }
        }

        /// <summary>
        /// Mirrors the flag that LoadExplorer checks. Setting it to false makes the next
        /// LoadExplorer call clear and rebuild the root nodes.
        /// </summary>
        public bool Loaded
        {
            get
            {
                return loaded;
            }
            set
            {
                loaded = value;
            }
        }

        /// <summary>
        /// The setter also rebuilds the profile list used to order root folders. It keeps the first
        /// backslash-separated segment of each case profile path and skips blanks and repeats. For
        /// example, "Correspondence\Inbound" and "Correspondence\Outbound" produce the single entry
        /// "Correspondence", and the list keeps the order in which paths first appear.
        /// </summary>
        public virtual IDDInfoDescriptor InfoDes
        {
            get
            {
                return infoDes;
            }
            set
            {
                infoDes = value;
                // The list is rebuilt from scratch on every assignment. HandleKeyDown relies on
                // this when F5 assigns InfoDes to itself to pick up a changed case profile.
                profile = new List<string>();

                foreach (string profilePath in CMS.Business.Case.CaseProfileHelper.GetCaseProfile(infoDes))
                {
                    string rootFolderName = profilePath.Split('\\')[0];

                    if (!string.IsNullOrWhiteSpace(rootFolderName) && !profile.Contains(rootFolderName))
                    {
                        profile.Add(rootFolderName);
                    }
                }
            }
        }

        /// <summary>
        /// Write-only hook that OnKeyDown calls after its own navigation handling. It defaults to
        /// HandleKeyDown, so replacing it also replaces the built-in document and folder shortcuts.
        /// Left and Right arrow presses never reach it.
        /// </summary>
        public Action<KeyEventArgs> KeyDownHandler
        {
            set
            {
                keyDownHandler = value;
            }
        }

        /// <summary>
        /// Each read takes the document tags of the current selection and passes them, with the
        /// shared downloadCache and the visible attribute names, to
        /// DocumentExplorerTreeListControl.DownloadDocuments, returning whatever that produces.
        /// Because the call repeats on every read, callers that need the list more than once should
        /// keep a copy.
        /// </summary>
        public List<IDocumentInfo> SelectedDocuments
        {
            get
            {
                return DocumentExplorerTreeListControl.DownloadDocuments(this.GetNodeData<IDocumentInfo>(this.Selection), ref downloadCache, visibleAttributes);
            }
        }

        /// <summary>
        /// Reads only the selection, not the whole tree. SelectionChanged drops nodes whose kind
        /// differs from the first selected node, so at most one of SelectedFolders and
        /// SelectedDocuments has entries once selection settles.
        /// </summary>
        public List<IFolderInfo> SelectedFolders
        {
            get
            {
                return this.GetNodeData<IFolderInfo>(this.Selection);
            }
        }

        /// <summary>
        /// Walks every node recursively, so this includes documents nested under parent documents
        /// and any loaded page. It does not include documents in pages or folders that have not
        /// been fetched yet.
        /// </summary>
        public List<IDocumentInfo> Documents
        {
            get
            {
                return this.GetNodeData<IDocumentInfo>(this.Nodes, true);
            }
        }

        /// <summary>
        /// Recursive list of every folder currently in the tree. The F2 rename uses it to look for
        /// a same-named sibling, so folders that are not loaded are not checked.
        /// </summary>
        public List<IFolderInfo> Folders
        {
            get
            {
                return this.GetNodeData<IFolderInfo>(this.Nodes, true);
            }
        }

        /// <summary>
        /// When any handler is attached, both DoOpenDocument overloads raise this event with the
        /// document list as sender instead of calling OpenDocuments themselves.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OpenDocument;

        /// <summary>
        /// Raised from OnFocusedNodeChanged each time focus lands on a document node, after the
        /// desktop options menu is updated.
        /// </summary>
        [field: NonSerialized]
        public event DocumentEventHandler SelectedDocumentChanged;
        [field: NonSerialized]
        public event FolderEventHandler SelectedFolderChanged;

        /// <summary>
        /// The archive whose folders are shown. It must be set before LoadExplorer, drag and drop,
        /// permission checks or menus, because they all read its ID and ModelId.
        /// </summary>
        private IDDInfoDescriptor infoDes = null;
        /// <summary>
        /// Holds the nodes whose children have already been fetched. OnBeforeExpand skips these,
        /// and LocateFolder marks nodes it fills itself so a later expand does not fetch them a
        /// second time. Nodes created anew, such as those rebuilt by OnSortingChanged, are absent
        /// and load again on expand.
        /// </summary>
        private ConcurrentDictionary<TreeListNode, bool> loadedObjects = new ConcurrentDictionary<TreeListNode, bool>();

        // Paging
        private bool pagingEnabled = Config.CMSConfigurationSettings.GetConfigBoolean("cms.paged.document.explorer", true);

        // Key down handling
        private StringBuilder keyDownBuilder = null;
        /// <summary>
        /// The time the current type-ahead buffer was started. It is set only when a new buffer
        /// begins, so the one-second window runs from the first key of a sequence. Keys at 0.0 s
        /// and 0.6 s share a buffer, and a key at 1.1 s starts a new one.
        /// </summary>
        private DateTime keyDownLastWrite = DateTimeUtil.MIN_VALUE;
        /// <summary>
        /// Set to HandleKeyDown during initialisation and replaceable through KeyDownHandler.
        /// OnKeyDown calls it for every key that does not return early.
        /// </summary>
        private Action<KeyEventArgs> keyDownHandler = null;

        /// <summary>
        /// Set at the start of LoadExplorer and cleared by ReloadForm. While it is false,
        /// OnSortingChanged ignores sort changes, because no folder has been loaded that could be
        /// re-fetched.
        /// </summary>
        private bool loaded = false;
        private bool allowPreview = true;

        /// <summary>
        /// Created in LoadExplorer and stopped in ReloadForm and Dispose. It feeds document and
        /// folder changes to the AddDocument, UpdateDocument and related methods below.
        /// </summary>
        private DocumentEventSink eventSink = null;
        /// <summary>
        /// Created alongside eventSink in LoadExplorer and stopped by ReloadForm before
        /// LoadExplorer creates a new one.
        /// </summary>
        private ReloadEventSinker reloadSink = null;

        //backing dictionary for the non-datadriven handled iterator cache
        private Dictionary<Guid, DataDrivenPagedCollection<IDocumentInfo>> iteratorDownload = new Dictionary<Guid, DataDrivenPagedCollection<IDocumentInfo>>();
        //default order by attribute
        protected string orderAttribute = KnownDocumentAttributeRoles.NAME;
        //default order by direction
        protected bool orderAscending = true;
        // Attributes which will be loaded into the grid
        protected List<string> visibleAttributes = new List<string>();

        // Load more
        private TreeListNode previouslyFocusedNode = null;
        /// <summary>
        /// True while OnAddMoreClicked is loading a page. It stops OnBeforeFocusNode from recording
        /// nodes focused during the reload as the node to restore afterwards.
        /// </summary>
        private bool loading = false;

        // Profile of folder structure
        private List<string> profile = null;

        // Column / Preview
        private bool columnsChanged = false;
        /// <summary>
        /// The column for the name attribute, found while columns are built.
        /// OnColumnPositionChanged moves it back to the first visible position whenever another
        /// column is dragged there.
        /// </summary>
        private TreeListColumn fixedFirstColumn = null;
        /// <summary>
        /// Maps a document ID to the tick count when its node was last created by AddDocumentNode.
        /// SelectedDocuments passes it by reference to DownloadDocuments.
        /// </summary>
        private ConcurrentDictionary<int, long> downloadCache = new ConcurrentDictionary<int, long>();
        /// <summary>
        /// Passed by reference to DataDrivenInfoGridRow.GetValue in ValueText, so values that call
        /// produces can be shared across every cell formatted by this tree.
        /// </summary>
        private Dictionary<string, object> nonDataDrivenFieldValues = new Dictionary<string, object>();

        // Folders with the same name
        private ConcurrentDictionary<int, List<IFolderInfo>> aliasedNodes = new ConcurrentDictionary<int, List<IFolderInfo>>();

        // Determines if the service being use is the NPEDocServices
        private bool nonPEDocStore = false;

        /// <summary>
        /// Any exception during setup or while querying integration mode is logged and swallowed.
        /// In that case the control may be only partly configured and nonPEDocStore stays false, so
        /// F5 will not rebuild the profile.
        /// </summary>
        public DocumentExplorerTreeList()
        {
            try
            {
                this.CustomInitializeComponent();

                //client should be logged on by this point
                nonPEDocStore = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.IntegrationModeEnabled();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Adds one column for each document attribute that has an attribute group and a UI control
        /// class resolving to a renderer that is not a visualisation renderer. A class name with no
        /// comma is qualified with ",CMSUiLibrary" before Type.GetType is called, so
        /// "X.TextRenderer" is loaded as "X.TextRenderer,CMSUiLibrary". Any load or construction
        /// failure is logged and the attribute skipped. The name column sorts ascending, cannot be
        /// moved and becomes fixedFirstColumn. All columns use custom sorting, so
        /// OnCompareNodeValues decides every order. ColumnPositionChanged gets two handlers, which
        /// both run.
        /// </summary>
        public void CustomInitializeComponent()
        {
            this.Dock = System.Windows.Forms.DockStyle.Fill;

            // behaviour
            this.OptionsBehavior.AutoChangeParent = false;
            this.OptionsBehavior.AutoNodeHeight = false;
            this.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.OptionsBehavior.DragNodes = true;
            // view
            this.OptionsView.AutoWidth = false;
            this.OptionsBehavior.Editable = false;
            this.OptionsBehavior.KeepSelectedOnClick = false;
            this.OptionsBehavior.ShowToolTips = false;
            this.OptionsBehavior.SmartMouseHover = true;
            this.OptionsSelection.MultiSelect = true;
            this.OptionsView.ShowVertLines = false;
            this.OptionsView.ShowHorzLines = false;
            this.OptionsView.ShowIndicator = false;
            this.OptionsMenu.EnableNodeMenu = false;
            this.CompareNodeValues += this.OnCompareNodeValues;

            this.SelectImageList = CMSImageList.Instance.Icons;
            this.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            foreach (IDataDrivenAttributeModel attributeModel in DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT).AttributeModels)
            {
                if (String.IsNullOrEmpty(attributeModel.AttributeGroup) || attributeModel.UiControl == null || (String.IsNullOrEmpty(attributeModel.UiControl.ClassName)))
                {
                    continue;
                }

                try
                {
                    string className = attributeModel.UiControl.ClassName;

                    if (className.IndexOf(',') == -1)
                    {
                        className = String.Format("{0},CMSUiLibrary", className);
                    }

                    Type type = Type.GetType(className);
                    IRenderer renderer = Activator.CreateInstance(type) as IRenderer;

                    if (renderer == null || renderer is IVisualisationRenderer)
                    {
                        continue;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    continue;
                }

                TreeListColumn column = this.Columns.Add();
                column.Name = column.FieldName = attributeModel.Name;
                column.Caption = EntityUtil.GetNameOrTitle(attributeModel);
                column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;

                if (EntityUtil.IsAttribute("name", attributeModel, false))
                {
                    column.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                    column.OptionsColumn.AllowMove = false;
                    fixedFirstColumn = column;
                }
            }

            this.SelectionChanged += this.DocumentExplorerTreeList_SelectionChanged;
            this.BeforeExpand += new BeforeExpandEventHandler(this.OnBeforeExpand);
            this.StartSorting += this.OnSortingChanged;
            this.CalcNodeDragImageIndex += new CalcNodeDragImageIndexEventHandler(this.OnCalcNodeDragImageIndex);
            this.DragEnter += new DragEventHandler(this.OnDragEnter);
            this.DragOver += new DragEventHandler(this.OnDragOver);
            this.BeforeDragNode += new BeforeDragNodeEventHandler(this.OnBeforeDragNode);
            this.ColumnPositionChanged += new EventHandler(this.OnColumnPositionChanged);
            this.DragDrop += new DragEventHandler(this.OnDragDrop);
            this.KeyDown += new KeyEventHandler(this.OnKeyDown);
            this.keyDownHandler = new Action<KeyEventArgs>(this.HandleKeyDown);
            this.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.OnFocusedNodeChanged);
            this.BeforeFocusNode += this.OnBeforeFocusNode;

            this.DoubleClick += new EventHandler(this.OnDoubleClick);
            this.Click += new EventHandler(this.OnClick);
            this.MouseUp += new MouseEventHandler(this.OnMouseUp);

            this.ColumnChanged += DocumentExplorerTreeList_ColumnChanged;
            this.ColumnPositionChanged += DocumentExplorerTreeList_ColumnPositionChanged;
            this.ColumnWidthChanged += DocumentExplorerTreeList_ColumnWidthChanged;

            // establish the popup menu
            this.documentMenuFactory = new DocumentMenuFactory(new DocumentExplorerTreeListMenuDataSource(this));
        }

        /// <summary>
        /// The kind of the first selected node decides which nodes are kept. Any later node on the
        /// other side of the document/non-document split is deselected; for example, folder,
        /// document, folder leaves both folders selected. Load-more and placeholder nodes count as
        /// non-documents, so they can stay alongside folders. Deselection waits until after the
        /// loop, because changing Selected would alter the Selection list being indexed.
        /// </summary>
        private void DocumentExplorerTreeList_SelectionChanged(object sender, EventArgs e)
        {
            bool nodeIsDocument = false;
            List<TreeListNode> toDeselect = new List<TreeListNode>();
            for (int i = 0; i < this.Selection.Count; i++)
            {
                if (i == 0)
                {
                    nodeIsDocument = this.Selection[i].Tag is IDocumentInfo;
                }
                else if ((nodeIsDocument && (!(this.Selection[i].Tag is IDocumentInfo))) || ((!nodeIsDocument) && (this.Selection[i].Tag is IDocumentInfo)))
                {
                    toDeselect.Add(this.Selection[i]);
                }
            }

            foreach (TreeListNode node in toDeselect)
            {
                node.Selected = false;
            }
        }

        /// <summary>
        /// Marks the layout as changed so SavePreferences rewrites the saved layout file instead of
        /// keeping the existing one.
        /// </summary>
        private void DocumentExplorerTreeList_ColumnWidthChanged(object sender, ColumnChangedEventArgs e)
        {
            columnsChanged = true;
        }

        /// <summary>
        /// Same flag as the width handler. This runs alongside OnColumnPositionChanged, which
        /// enforces the first-column rule.
        /// </summary>
        private void DocumentExplorerTreeList_ColumnPositionChanged(object sender, EventArgs e)
        {
            columnsChanged = true;
        }

        /// <summary>
        /// Keeps the last real node the user focused, for OnAddMoreClicked to restore. A load-more
        /// node refuses focus and loads its next page instead, so arrowing down onto it fetches
        /// more rows without leaving a focus on the marker row. Nodes focused while loading is true
        /// are not recorded.
        /// </summary>
        private void OnBeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }

            if (!loading && !(e.Node.Tag is DataDrivenPageDetail))
            {
                previouslyFocusedNode = e.Node;
            }
            else if (e.Node.Tag is DataDrivenPageDetail)
            {
                e.CanFocus = false;
                this.OnAddMoreClicked(e.Node);
            }
        }

        /// <summary>
        /// Keeps visibleAttributes in line with the visible columns. When a column is hidden, its
        /// name is removed. When a column is shown, its name is added and, if the attribute maps to
        /// a SQL column, its values are fetched for every document already in the tree and written
        /// into both the document objects and the cells. Documents in later pages get the attribute
        /// through their own fetch, since visibleAttributes is passed to GetDocuments.
        /// </summary>
        private void DocumentExplorerTreeList_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            if (e.Column == null)
            {
                return;
            }

            if (!e.Column.Visible && visibleAttributes.Contains(e.Column.FieldName, StringComparer.CurrentCultureIgnoreCase))
            {
                visibleAttributes.Remove(e.Column.FieldName);
            }
            else if (e.Column.Visible && !visibleAttributes.Contains(e.Column.FieldName, StringComparer.CurrentCultureIgnoreCase))
            {
                Cursor.Current = Cursors.WaitCursor;
                visibleAttributes.Add(e.Column.FieldName);

                // get value from another model
                IDataDrivenAttributeModel nonDataDrivenModel = EntityUtil.GetAttribute(e.Column.FieldName, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT), false);

                // Attributes with no SQL name are only recorded in the list; no query is made, and
                // their cells stay as they are.
                if (nonDataDrivenModel != null && !String.IsNullOrWhiteSpace(nonDataDrivenModel.SqlName))
                {
                    List<DDQueryParameter> parameters = new List<DDQueryParameter>();
                    Dictionary<int, IDocumentInfo> documents = new Dictionary<int, IDocumentInfo>();

                    // One OR-joined equality condition per loaded document ID. The dictionary
                    // keeps the document object for each ID, so a repeated ID keeps the last
                    // object seen, and the fetched value can be copied back onto it.
                    foreach (IDocumentInfo document in this.Documents)
                    {
                        parameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.ID, document.ID, " OR ", " = "));
                        documents[document.ID] = document;
                    }

                    List<IDataDrivenInfo> resultSet = new List<IDataDrivenInfo>();
                    // The conditions are sent in batches of at most
                    // DDQueryParameter.MAX_PARAMETERS. If that limit were 100, then 250 documents
                    // would take three queries of 100, 100 and 50, with each batch removed from
                    // the front of the list before the next one.
                    while (parameters.Count != 0)
                    {
                        List<DDQueryParameter> chunkOfParameters = new List<DDQueryParameter>();

                        for (int i = 0; i < DDQueryParameter.MAX_PARAMETERS && i < parameters.Count; i++)
                        {
                            chunkOfParameters.Add(parameters[i]);
                        }

                        parameters.RemoveRange(0, chunkOfParameters.Count);

                        resultSet.AddRange(EntityUtil.Instance.FindInfo(KnownDataDrivenEntities.DOCUMENT, chunkOfParameters, new List<string>() { e.Column.FieldName }));
                    }

                    foreach (IDataDrivenInfo infoFromFind in resultSet)
                    {
                        // Looks for the first document node with this ID anywhere in the tree.
                        // Results for documents whose nodes have since been removed are skipped.
                        TreeListNode node = this.GetNode<IDocumentInfo>(infoFromFind.ID, null);

                        if (node == null)
                        {
                            continue;
                        }

                        IDataDrivenAttribute attributeFromFind = EntityUtil.GetAttribute(e.Column.FieldName, infoFromFind);

                        if (attributeFromFind == null || (!documents.ContainsKey(infoFromFind.ID)))
                        {
                            continue;
                        }

                        IDataDrivenAttribute attributeFromfindModel = EntityUtil.GetAttribute(attributeFromFind.Model.Name, documents[infoFromFind.ID]);

                        if (attributeFromfindModel == null)
                        {
                            continue;
                        }

                        // The value is stored on the document object held by the node. Later
                        // ValueText, CompareDocuments and UpdateDocument calls therefore see it
                        // without another query.
                        attributeFromfindModel.Value = attributeFromFind.Value;

                        if (attributeFromFind != null && attributeFromFind.Value != null)
                        {
                            // The cell is updated only for non-null values, so a null result
                            // leaves whatever text the cell already had.
                            node.SetValue(e.Column.FieldName, ValueText(documents[infoFromFind.ID], attributeFromfindModel));
                        }
                    }

                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Returns early when nothing is loaded, paging is off, no column is sorted, or the first
        /// sorted column and direction already match the stored order. Without paging, the tree
        /// sorts the loaded nodes on the client through OnCompareNodeValues and nothing is fetched.
        /// With paging, the server order decides which rows fall on each page, so the shown rows
        /// are fetched again in the new order.
        /// </summary>
        private void OnSortingChanged(object sender, EventArgs e)
        {
            if (!loaded || !PagingEnabled || (this.SortedColumns.Count == 0) || ((orderAttribute != null) && (string.Compare(this.SortedColumns[0].FieldName, orderAttribute, true) == 0) && (((this.SortedColumns[0].SortOrder == System.Windows.Forms.SortOrder.Ascending))) == orderAscending))
            {
                return;
            }

            IDataDrivenAttributeModel sortAttributeModel = EntityUtil.GetAttribute(this.SortedColumns[0].FieldName, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT), false);

            // Only attributes with a SQL name can order a server query. Any other sort column sets
            // orderAttribute to null, which skips the refetch below and leaves ordering to the
            // client comparer.
            if (sortAttributeModel != null && !string.IsNullOrWhiteSpace(sortAttributeModel.SqlName))
            {
                orderAttribute = this.SortedColumns[0].FieldName;
            }
            else
            {
                orderAttribute = null;
            }

            orderAscending = this.SortedColumns[0].SortOrder == System.Windows.Forms.SortOrder.Ascending;

            if (visibleAttributes.Count == 0 || (orderAttribute == null))
            {
                return;
            }

            try
            {
                this.BeginUnboundLoad();

                // Each load-more node marks a folder that is showing only part of its documents.
                // These folders are the ones whose contents depend on server order.
                List<TreeListNode> nodes = this.GetNodes<DataDrivenPageDetail>(null, true);

                foreach (TreeListNode node in nodes)
                {
                    DataDrivenPageDetail pageDetail = node.Tag as DataDrivenPageDetail;

                    if (pageDetail == null)
                    {
                        continue;
                    }

                    TreeListNode parent = node.ParentNode;

                    if (!(parent.Tag is IFolderInfo))
                    {
                        continue;
                    }

                    IFolderInfo folderInfo = parent.Tag as IFolderInfo;
                    // Counts the real, non-shortcut documents already shown, so the refetch asks
                    // for the same number of rows from row 0. For example, with one page of 200
                    // shown out of 950, rows 0 to 199 are fetched in the new order and the new
                    // load-more node reads "<Load 201 to 400 of 950 remaining>".
                    pageDetail.MaxRows = 0;
                    foreach (TreeListNode child in parent.Nodes)
                    {
                        pageDetail.MaxRows += ((child.Tag is IDocumentShortcutInfo) || (!(child.Tag is IDocumentInfo))) ? 0 : 1;
                    }

                    pageDetail = new DataDrivenPageDetail(0, pageDetail.MaxRows, pageDetail.TotalRows, this.orderAttribute, this.orderAscending);

                    List<IFolderInfo> folders = new List<IFolderInfo>();
                    foreach (TreeListNode child in parent.Nodes)
                    {
                        if (child.Tag is IFolderInfo)
                        {
                            folders.Add(child.Tag as IFolderInfo);
                        }
                    }

                    // Child folders are re-added before documents so they keep their place, and
                    // AddNewFolders gives them fresh placeholders. The new folder nodes are new
                    // objects that are absent from loadedObjects, so any that were expanded before
                    // load again on their next expand.
                    parent.Nodes.Clear();
                    this.AddNewFolders(folders, parent);
                    this.LoadMoreFolder(parent, folderInfo, this.visibleAttributes, ref pageDetail);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Orders nodes according to what their tags are. A load-more node compares greater than
        /// any other kind, and the sign is flipped for descending sorts. Two load-more nodes
        /// compare equal. A null-tagged node compares greater than a non-load-more node, with the
        /// same flip. Folder pairs go through CompareFolders. Document pairs go through
        /// CompareDocuments on the sorted column without a flip here. A folder compares before a
        /// document when ascending and after when descending.
        /// </summary>
        private void OnCompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {

            object tag1 = e.Node1.Tag;
            object tag2 = e.Node2.Tag;

            if ((tag1 is DataDrivenPageDetail) && (!(tag2 is DataDrivenPageDetail)) || ((!(tag1 is DataDrivenPageDetail)) && (tag2 is DataDrivenPageDetail)))
            {
                e.Result = ((tag1 is DataDrivenPageDetail) && (!(tag2 is DataDrivenPageDetail))) ? 1 : -1;
                e.Result = (e.SortOrder == SortOrder.Descending) ? (e.Result * -1) : e.Result;
                return;
            }
            else if ((tag1 is DataDrivenPageDetail) && (tag2 is DataDrivenPageDetail))
            {
                e.Result = 0;
                return;
            }
            else if ((tag1 == null && !(tag2 is DataDrivenPageDetail)) || ((!(tag1 is DataDrivenPageDetail)) && tag2 == null))
            {
                e.Result = (tag1 == null && !(tag2 is DataDrivenPageDetail)) ? 1 : -1;
                e.Result = (e.SortOrder == SortOrder.Descending) ? (e.Result * -1) : e.Result;
                return;
            }
            else if ((tag1 is IFolderInfo) && tag2 is IFolderInfo)
            {
                // Root-level ordering is used whenever either node has no parent, because only
                // top-level folders follow the profile order in CompareFolders.
                e.Result = this.CompareFolders(tag1 as IFolderInfo, tag2 as IFolderInfo, e.SortOrder, e.Node1.ParentNode == null || e.Node2.ParentNode == null);
            }
            else if ((tag1 is IDocumentInfo) && tag2 is IDocumentInfo)
            {
                e.Result = this.CompareDocuments(tag1 as IDocumentInfo, tag2 as IDocumentInfo, e.Column.FieldName);
            }
            else if ((tag1 is IFolderInfo) && tag2 is IDocumentInfo)
            {
                e.Result = (e.SortOrder == SortOrder.Descending) ? 1 : -1;
            }
            else if ((tag1 is IDocumentInfo) && tag2 is IFolderInfo)
            {
                e.Result = (e.SortOrder == SortOrder.Descending) ? -1 : 1;
            }
        }

        /// <summary>
        /// A header hit marks the layout as changed, since a click there may have resized, moved or
        /// sorted columns. An unmodified non-right click on a row collapses the selection to that
        /// node, except on an expand or collapse button, where only focus moves. A right click on
        /// the column add/remove panel shows the empty-archive menu. A right click on a row, cell,
        /// header or indicator selects the node unless it is already part of the selection, so a
        /// multi-selection survives, and then opens the node menu 5 pixels below and right of the
        /// pointer.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            TreeListHitTest tlht = this.ViewInfo.GetHitTest(new Point(e.X, e.Y));

            if (tlht.HitInfoType == HitInfoType.Column)
            {
                columnsChanged = true;
            }

            if (((Control.ModifierKeys == Keys.None)) && (!(e.Button == MouseButtons.Right)))
            {
                TreeListHitInfo hitInfo = this.CalcHitInfo(new Point(e.X, e.Y));
                TreeListNode node = hitInfo.Node;

                if (node != null)
                {
                    if (!((hitInfo.HitInfoType == HitInfoType.Button) || (hitInfo.HitInfoType == HitInfoType.ColapseButton)))
                    {
                        this.Selection.Clear();
                        this.Selection.Add(node);
                    }

                    this.FocusedNode = node;
                }
            }

            if (e.Button == MouseButtons.Right)
            {
                // the click point
                Point p = new Point(e.X + 5, e.Y + 5);

                // popup grey area
                if (tlht.HitInfoType == HitInfoType.PanelAddRemoveButton)
                {
                    OnPopup(p, null);
                }
                else if ((tlht.HitInfoType == HitInfoType.Column) || (tlht.HitInfoType == HitInfoType.Row) || (tlht.HitInfoType == HitInfoType.Cell) || tlht.HitInfoType == HitInfoType.RowIndicator)
                {
                    // if you right click onto a node without selecting it first - then we will select it
                    if (tlht.Node != null && !tlht.Node.Selected)
                    {
                        this.Selection.Clear();
                        tlht.Node.Selected = true;
                    }

                    OnPopup(p, tlht.Node);
                }
            }
        }

        /// <summary>
        /// The desktop options menu is rebuilt only when the focused tag's full type name differs,
        /// ignoring case, from the menu's current type. Moving between nodes of the same kind
        /// therefore keeps the existing options. Load-more and placeholder tags also count as types
        /// here.
        /// </summary>
        private void OnFocusedNodeChanged(object sender, EventArgs e)
        {
            if (this.FocusedNode == null || this.FocusedNode.Tag == null)
            {
                return;
            }

            string focusedTypeName = this.FocusedNode.Tag.GetType().ToString();
            string menuTypeName = DesktopMdiParent.Instance.OptionsMenuType;

            if (string.Compare(focusedTypeName, menuTypeName, true) != 0)
            {
                DesktopMdiParent.Instance.SetOptions(focusedTypeName, new System.Collections.ArrayList(this.ContextMenuCommands));
            }

            if (this.FocusedNode.Tag is IDocumentInfo && SelectedDocumentChanged != null)
            {
                SelectedDocumentChanged(this.FocusedNode.Tag as IDocumentInfo);
            }
            else if (this.FocusedNode.Tag is IFolderInfo && SelectedFolderChanged != null)
            {
                SelectedFolderChanged(this.FocusedNode.Tag as IFolderInfo);
            }
        }

        /// <summary>
        /// The hit test uses the live cursor position, and only a double click on a document row
        /// counts. It then opens every selected document, not just the one under the pointer.
        /// </summary>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            TreeListNode node = this.ViewInfo.GetHitTest(this.PointToClient(Cursor.Position)).Node;

            if (node == null || !(node.Tag is IDocumentInfo))
            {
                return;
            }

            this.DoOpenDocument();
        }

        /// <summary>
        /// Loads the next page only when exactly one node is selected and the click landed on a
        /// load-more row. This keeps ctrl- or shift-clicks from triggering a fetch.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            TreeListNode treeListNode = this.ViewInfo.GetHitTest(this.PointToClient(Cursor.Position)).Node;

            if (!(this.Selection.Count == 1) || treeListNode == null || !(treeListNode.Tag is DataDrivenPageDetail))
            {
                return;
            }

            this.OnAddMoreClicked(treeListNode);
        }

        /// <summary>
        /// A page detail whose TotalRows is -1 is replaced by a new one starting at row 0 with
        /// PageSize rows. AddNewLoadMoreClicked does not advance the start row for -1 totals, so
        /// that first page is fetched rather than skipped. After loading, the node focused before
        /// the click is reselected and scrolled into view. If there is none, the row above the old
        /// load-more marker takes focus.
        /// </summary>
        private void OnAddMoreClicked(TreeListNode moreNode)
        {
            DataDrivenPageDetail pageDetail = moreNode.Tag as DataDrivenPageDetail;

            // Once total rows is double seen as a load is done for this node its then set to its usual unknown state of -1
            if (pageDetail.TotalRows == -1)
            {
                pageDetail = new DataDrivenPageDetail(0, this.PageSize, -1, this.orderAttribute, this.orderAscending);
            }

            loading = true;
            TreeListNode previouslyVisibleNode = moreNode.PrevVisibleNode;
            this.AddNewLoadMoreClicked(moreNode, ref pageDetail);

            if (previouslyFocusedNode != null)
            {
                this.Selection.Clear();
                previouslyFocusedNode.Selected = true;
                this.MakeNodeVisible(previouslyFocusedNode);
            }
            else if (previouslyVisibleNode != null)
            {
                previouslyVisibleNode.Selected = true;
                this.FocusedNode = previouslyVisibleNode;
                this.MakeNodeVisible(previouslyVisibleNode);
            }

            loading = false;
        }

        /// <summary>
        /// The sender is the moved column. If a column other than the name column has reached
        /// visible index 0, the name column is pushed back to position 0, which keeps names as the
        /// first visible column.
        /// </summary>
        private void OnColumnPositionChanged(object sender, EventArgs e)
        {
            var tree = sender as DevExpress.XtraTreeList.Columns.TreeListColumn;

            if (this.fixedFirstColumn != null && tree != null && tree.VisibleIndex == 0 && !object.ReferenceEquals(this.fixedFirstColumn, tree))
            {
                this.fixedFirstColumn.VisibleIndex = 0;
            }
        }

        /// <summary>
        /// Handles tree navigation and type-ahead, then passes the key to keyDownHandler. Left and
        /// Right return before that hand-off, so the handler never sees them. Letters need a single
        /// selection and no Ctrl or Shift, numpad digits need no Ctrl or Shift, and top-row digits
        /// are taken in any case. Home and End move within the current sibling list, and Escape
        /// clears the type-ahead buffer.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Keys that should be handled by different handler
            if ((e.KeyCode == Keys.ControlKey) || (e.KeyCode == Keys.ShiftKey) || e.KeyCode == Keys.Menu)
            {
                return;
            }

            if (e.KeyCode == Keys.Left && this.Selection.Count == 1)
            {
                TreeListNode theNode = this.Selection[0];

                if (theNode == null)
                {
                    return;
                }

                // Left first collapses an expanded node, then moves the selection to its parent if
                // there is one. A top-level node only collapses.
                if (theNode.Expanded && theNode.HasChildren)
                {
                    theNode.Expanded = false;
                }

                if (theNode.ParentNode != null)
                {
                    theNode.Selected = false;
                    theNode.ParentNode.Selected = true;
                }

                e.Handled = true;
                return;
            }
            else if (e.KeyCode == Keys.Right && this.Selection.Count == 1)
            {
                TreeListNode theNode = this.Selection[0];

                if (theNode == null)
                {
                    return;
                }

                // Right moves into an expanded node's first child. A collapsed node is expanded
                // instead, so a first press expands the node and a second press steps into it.
                if (theNode.Expanded && theNode.HasChildren)
                {
                    theNode.Selected = false;
                    theNode.Nodes[0].Selected = true;
                }

                if (!theNode.Expanded)
                {
                    theNode.Expanded = true;
                }

                return;
            }
            else if (!e.Control && !e.Shift && e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z && this.Selection.Count == 1
                || (!e.Control && !e.Shift && e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9))
            {
                // A new buffer starts when none exists or one second has passed since the current
                // one began.
                if (keyDownBuilder == null || keyDownLastWrite.AddSeconds(1) <= DateTime.Now)
                {
                    keyDownLastWrite = DateTime.Now;
                    keyDownBuilder = new StringBuilder();
                }

                // Numpad keys become their digit, so NumPad3 gives '3'. Letter and top-row digit
                // keys use the key value, which equals the upper-case character code; matching
                // ignores case.
                char keyChar = e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9 ? (char)('0' + (e.KeyCode - Keys.NumPad0)) : (char)e.KeyValue;
                // Pressing the same single character again does not grow the buffer. Because
                // KeyDownMatchNode skips the selected node, each repeat moves to the next match:
                // with "Bank" selected, pressing B again jumps to a later "Bills".
                if (keyDownBuilder.Length != 1 || keyDownBuilder[0] != keyChar)
                {
                    keyDownBuilder.Append(keyChar);
                }

                TreeListNode startingNode = this.Selection[0];
                this.KeyDownMatchNode(startingNode, keyDownBuilder.ToString());
            }
            else if (!e.Control && !e.Shift && e.KeyCode == Keys.Home)
            {
                TreeListNode node = this.Selection[0];
                TreeListNode firstNode = null;

                // A node with at least one sibling jumps to the first child of its parent, and a
                // top-level node jumps to the first root node. An only child has no target and
                // stays where it is.
                if (node.ParentNode != null && node.ParentNode.Nodes.Count > 1)
                {
                    firstNode = node.ParentNode.Nodes[0];
                }
                else if (node.ParentNode == null)
                {
                    firstNode = this.Nodes[0];
                }

                if (firstNode != null && firstNode != node)
                {
                    this.Selection.Clear();
                    firstNode.Selected = true;
                    this.FocusedNode = firstNode;
                }
            }
            else if (!e.Control && !e.Shift && e.KeyCode == Keys.End)
            {
                TreeListNode node = this.Selection[0];
                TreeListNode lastNode = null;

                // Mirrors the Home rule. The target is the last child of the parent, or the last
                // root node for a top-level node.
                if (node.ParentNode != null && node.ParentNode.Nodes.Count > 1)
                {
                    lastNode = node.ParentNode.Nodes[node.ParentNode.Nodes.Count - 1];
                }
                else if (node.ParentNode == null)
                {
                    lastNode = this.Nodes[this.Nodes.Count - 1];
                }

                if (lastNode != null && lastNode != node)
                {
                    this.Selection.Clear();
                    lastNode.Selected = true;
                    this.FocusedNode = lastNode;
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                keyDownBuilder = null;
                keyDownLastWrite = DateTimeUtil.MIN_VALUE;
            }

            if (this.keyDownHandler != null)
            {
                this.keyDownHandler(e);
            }
        }

        /// <summary>
        /// Removes only the placeholder children that mark unloaded content: int-tagged nodes from
        /// AddNewFolders and "Loading"-tagged nodes. Real folder, document and load-more children
        /// stay. The removals happen after the loop so the child collection is not changed while it
        /// is being enumerated.
        /// </summary>
        private void Clear(TreeListNode node)
        {
            List<TreeListNode> nodesToRemove = new List<TreeListNode>();

            foreach (TreeListNode child in node.Nodes)
            {
                if (child.Tag is int || ((child.Tag is string) && (child.Tag as string == "Loading")))
                {
                    nodesToRemove.Add(child);
                }
            }

            foreach (TreeListNode nodeToRemove in nodesToRemove)
            {
                nodeToRemove.ParentNode.Nodes.Remove(nodeToRemove);
            }
        }

        /// <summary>
        /// Runs the fetch only the first time a node expands. The node is marked loaded before the
        /// fetch so a re-entrant expand does not start a second one. Folders load through
        /// LoadFolderAsync, which returns before its data arrives, while document children load at
        /// once. columnsChanged is restored afterwards, so anything that sets it during the load
        /// does not make SavePreferences rewrite the layout. Errors are shown to the user in a
        /// message box.
        /// </summary>
        private void OnBeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            if (loadedObjects.ContainsKey(e.Node) && loadedObjects[e.Node])
            {
                return;
            }

            this.FocusedNode = e.Node;
            bool priorUnboundState = columnsChanged;

            try
            {
                this.BeginUnboundLoad();
                Cursor.Current = Cursors.WaitCursor;
                loadedObjects[e.Node] = true;
                this.Clear(e.Node);

                if (e.Node.Tag is IFolderInfo)
                {
                    this.LoadFolderAsync(e.Node, e.Node.Tag as IFolderInfo);
                }
                else if (e.Node.Tag is IDocumentInfo)
                {
                    this.LoadDocument(e.Node, e.Node.Tag as IDocumentInfo);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            finally
            {
                this.EndUnboundLoad();
                columnsChanged = priorUnboundState;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Folders always use drag image 0, as do documents under the same parent as the focused
        /// node. For a document under a different parent that still has image 0, a node Id greater
        /// than the focused node's Id gives image 2, and otherwise image 1.
        /// </summary>
        private void OnCalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            if (e.Node.Tag is IFolderInfo)
            {
                e.ImageIndex = 0;
            }

            if (e.Node.Tag is IDocumentInfo)
            {
                // No difference if the same parent
                if (e.Node.ParentNode == this.FocusedNode.ParentNode)
                {
                    e.ImageIndex = 0;
                }
                else if (e.ImageIndex == 0)
                {
                    // Shift if to a new parent
                    if (e.Node.Id > this.FocusedNode.Id)
                    {
                        e.ImageIndex = 2;
                    }
                    else
                    {
                        e.ImageIndex = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Drag enter and drag over share one check, so the allowed effect is recalculated as the
        /// pointer moves across rows.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            this.VerifyDrag(e);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            this.VerifyDrag(e);
        }

        /// <summary>
        /// Dragging out of the tree is off unless the explorer drag setting is enabled. Selected
        /// documents are dragged, or the dragged node when no document is selected. A single
        /// document may always go, but several need bulk export rights on the archive. Each
        /// document, or its target when it is a shortcut, is downloaded, and only files that exist
        /// afterwards are offered. The files go as a FileDrop copy from a throwaway button, so
        /// other applications receive plain file paths.
        /// </summary>
        private void OnBeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            if (!Config.CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_DRAG_KEY, false))
            {
                return;
            }

            List<IDocumentInfo> data = new List<IDocumentInfo>();
            foreach (TreeListNode node in this.Selection)
            {
                if (node.Tag is IDocumentInfo)
                {
                    data.Add(node.Tag as IDocumentInfo);
                }
            }

            if (data.Count == 0)
            {
                if (e.Node.Tag is IDocumentInfo)
                {
                    data.Add(e.Node.Tag as IDocumentInfo);
                }
            }

            // Single documents can always be dragged multiple requires the export permission
            if (data.Count == 0 || ((data.Count > 1) && (!DocumentLibraryUtil.CanBulkExport(this.InfoDes))))
            {
                return;
            }

            CMS.Ui.Status.CMSStatus.Instance.Text = string.Format("Dragging {0} document(s)", data.Count);
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Button _dragHelper = new Button();

                List<string> filePaths = new List<string>();

                foreach (IDocumentInfo document in data)
                {
                    IDocumentInfo documentInfoOrig = document;

                    if (document is IDocumentShortcutInfo)
                    {
                        // A shortcut is swapped for the document it points to, so the file dropped
                        // elsewhere is the real content. A target that cannot be found is skipped.
                        documentInfoOrig = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, (document as IDocumentShortcutInfo).TargetDocumentId, null) as IDocumentInfo;
                    }

                    if (documentInfoOrig == null)
                    {
                        continue;
                    }

                    string downloadedFilePath = CMS.Ui.Doc.Controller.DocumentController.DownloadDocument(documentInfoOrig, null);

                    if (FileSystemLayer.FileExists(downloadedFilePath))
                    {
                        filePaths.Add(downloadedFilePath);
                    }
                }

                _dragHelper.DoDragDrop(new DataObject(DataFormats.FileDrop, filePaths.ToArray()), DragDropEffects.Copy);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// A drop outside any node goes to the application-wide drop handler. A drop on a document
        /// targets its nearest folder ancestor, climbing past parent documents. The user needs
        /// CREATE permission on that folder within this archive, and the archive must not be locked
        /// down. By default the drop dialog then takes over. Otherwise the files are imported on a
        /// worker thread behind a modal progress window.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            CMS.Ui.Status.CMSStatus.Instance.Text = string.Empty;
            TreeListNode node = this.ViewInfo.GetHitTest(this.PointToClient(new Point(e.X, e.Y))).Node;

            if (node == null)
            {
                CMS.Ui.DragAndDrop.DragAndDropUiController.Instance.HandleApplicationDragDrop(e);
                return;
            }

            TreeListNode folderNode = null;
            IDocumentInfo documentInfo = null;

            if (node.Tag is IDocumentInfo)
            {
                documentInfo = node.Tag as IDocumentInfo;
                folderNode = node.ParentNode;

                // To handle when in flat sorting the parent node wont be the folder
                while (folderNode != null && !(folderNode.Tag is IFolderInfo))
                {
                    folderNode = folderNode.ParentNode;
                }
            }
            else if (node.Tag is IFolderInfo)
            {
                folderNode = node;
            }

            if (folderNode == null)
            {
                MessageBox.Show("It was not possible to idenfity the folder to drop the document into.", string.Format("{0} - Drop Document", Business.Domain.DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMSLogger.Logger.Error("Cannot Get the Drop Folder");
                return;
            }

            // The security URI names both the archive and the target folder, each under its model
            // id, so the CREATE check is scoped to that folder inside this archive.
            Dictionary<string, int> resources = new Dictionary<string, int>();
            FolderInfoDescriptor folder = new FolderInfoDescriptor(folderNode.Tag as IFolderInfo);
            folder.ModelId = KnownDataDrivenEntities.FOLDER;

            resources.Add(this.infoDes.ModelId, this.infoDes.ID);
            resources.Add(folder.ModelId, folder.ID);

            CMS.Security.IDDUri uri = new CMS.Security.IDDUri(resources);
            CMS.Security.SecurityContext securityContext = Business.Security.Shared.SecurityContextManager.Instance.IsSupported(folder, uri, Authentication.Instance.LoggedOnUser, Business.Security.Shared.SecurityContextManager.SecurityAction.CREATE, DDMdlCache.Instance.GetModel("oe.doc").ModelName);
            if (securityContext != CMS.Security.SecurityContext.Allow || InfoSecurityLockdown.Instance.IsLockedDown(this.infoDes.ModelId, this.infoDes.ID))
            {
                MessageBox.Show("You do not have permission to add a document here.", Business.Domain.DomainManager.Instance.Domain + " - Drop Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Holding Ctrl over a document offers to replace it with a new version. Only Yes does
            // so; No or Cancel fall through to the normal import into the folder.
            if (node.Tag is IDocumentInfo && Control.ModifierKeys == Keys.Control)
            {
                if (MessageBox.Show(this, "Do you wish to overwrite the current document?", "Overwrite Version", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    CMS.Ui.DragAndDrop.DragAndDropUiController.Instance.HandleDocumentExplorerDragDropVersionControl(e, infoDes, folderNode.Tag as IFolderInfo, documentInfo);
                    return;
                }
            }

            // With the drop dialog enabled, which is the default, the target folder is selected
            // and focused first so the dialog and the tree agree on where the files go.
            if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_DRAGDROP_DIALOG_KEY, true))
            {
                this.Selection.Clear();
                this.SelectNode(folderNode);
                this.FocusedNode = folderNode;

                CMS.Ui.DragAndDrop.DragAndDropUiController.Instance.HandleDocumentExplorerDragDrop(e, infoDes, folderNode.Tag as IFolderInfo, documentInfo);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ProgressWindow dialog = new ProgressWindow();
                dialog.Text = "Importing";
                List<DragAndDrop.DragAndDropDocument> importDocuments = CMS.Ui.DragAndDrop.DragAndDropUiController.Instance.GetDragDropDocuments(e, false);

                // The document under the pointer is passed to the import unless drag-as-link is
                // turned off, in which case the drop is a plain folder import.
                if (!CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_DRAG_AS_LINK_KEY, true))
                {
                    documentInfo = null;
                }

                object[] args = new object[] { folderNode.Tag as IFolderInfo, dialog, importDocuments, this.infoDes, documentInfo };
                // The argument order is folder, progress dialog, documents, archive, target
                // document, and the controller method reads them in that order. ShowDialog keeps
                // the UI modal while the worker runs.
                Thread workerThread = new Thread(new ParameterizedThreadStart(CMS.Ui.DragAndDrop.DragAndDropUiController.Instance.ImportDragAndDropDocuments));

                //Windows forms need a single threaded apartment for a single instance in memory
                workerThread.SetApartmentState(ApartmentState.STA);
                workerThread.Start(args);
                dialog.ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show("Failed to import documents.", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Stopping the sink first ends event delivery before the control is torn down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.eventSink != null)
            {
                this.eventSink.Stop();
                this.eventSink = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Exceptions thrown by the base mouse-move handling are logged as warnings and not allowed
        /// to escape the message loop.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Warn(exception);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Created here rather than in the constructor because a window handle only exists from
            // this point. It runs again whenever the handle is recreated.
            asposeFileDropMgr = new FileDropTargetManager(this);
            asposeFileDropMgr.EnsureRegistered(this);
        }

        #region Preview / Paging Properties

        /// <summary>
        /// Always false, and assignments are ignored. A subclass can override it.
        /// </summary>
        public virtual bool ShowSearch
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Stored only. Nothing in this class reads it, so any effect depends on callers or
        /// subclasses.
        /// </summary>
        public virtual bool AllowPreview
        {
            get { return this.allowPreview; }
            set { this.allowPreview = value; }
        }

        /// <summary>
        /// Read from configuration on every access, defaulting to 200. The page maths in
        /// AddNewLoadMore and AddNewLoadMoreClicked both use this value, so it must not change
        /// between loading a page and clicking its load-more node.
        /// </summary>
        public int PageSize
        {
            get { return Config.CMSConfigurationSettings.GetConfigInt("cms.paged.document.explorer.size", 200); }
        }

        /// <summary>
        /// The size of the first fetch when paging is off, defaulting to 250. If more rows remain
        /// after it, LoadMoreFolder downloads the rest in the background.
        /// </summary>
        public int MaxNonPageSize
        {
            get { return Config.CMSConfigurationSettings.GetConfigInt("cms.nonpaged.document.explorer.maxsize", 250); }
        }



        /// <summary>
        /// Starts from the "cms.paged.document.explorer" setting, which defaults to true. It
        /// decides whether folders load page by page with load-more nodes or all at once.
        /// </summary>
        public bool PagingEnabled
        {
            set { this.pagingEnabled = value; }
            get { return this.pagingEnabled; }
        }

        #endregion

        /// <summary>
        /// Returns true at once while already loaded. The loaded flag is set before anything else,
        /// so if the archive has no root folders this returns false but later calls return true
        /// without trying again. Root folders of the archive are added first. Then the first
        /// attribute of the archive's model whose UI control names the entity model is read, and if
        /// its value is an integer ID, that entity's root folders are added at root level as well.
        /// </summary>
        public bool LoadExplorer()
        {
            if (this.loaded)
            {
                return true;
            }

            this.loaded = true;

            // Both sinks capture the calling thread's SynchronizationContext, so this should be
            // called on the UI thread.
            this.eventSink = new DocumentEventSink(this, infoDes, SynchronizationContext.Current, true);
            this.reloadSink = new ReloadEventSinker(this, infoDes, SynchronizationContext.Current, true);

            // Folders
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.BeginUnboundLoad();
                this.Nodes.Clear();

                List<IFolderInfo> rootFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(infoDes.ID, infoDes.ModelId);

                // Returning inside the try still runs the finally block, so the unbound load is
                // ended and the cursor reset.
                if (rootFolders.Count == 0)
                    return false;

                AddNewFolders(rootFolders, null);

                foreach (IDataDrivenAttributeModel attributeModel in DDMdlCache.Instance.GetModel(infoDes.ModelId).AttributeModels)
                {
                    if (attributeModel.UiControl != null && attributeModel.UiControl.Attributes.ContainsKey("model") && string.Compare(attributeModel.UiControl.Attributes["model"].ToString(), KnownDataDrivenEntities.ENTITY, true) == 0)
                    {
                        IDataDrivenInfo getAttributeDrivenInfo = EntityUtil.Instance.FindByPrimaryKey(infoDes.ModelId, infoDes.ID, new List<string>() { attributeModel.Name });

                        if (getAttributeDrivenInfo != null)
                        {
                            IDataDrivenAttribute attribute = EntityUtil.GetAttribute(attributeModel.Name, getAttributeDrivenInfo);

                            if (attribute != null && attribute.Value is int)
                            {
                                IDataDrivenInfo folderInfo = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, (int)attribute.Value, null);

                                if (folderInfo != null)
                                {
                                    this.AddNewFolders(DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(folderInfo.ID), null);
                                }
                            }
                        }

                        // Only the first attribute that refers to the entity model is considered,
                        // whether or not it produced folders.
                        break;
                    }
                }
            }
            finally
            {
                this.EndUnboundLoad();
                // Loading adds nodes and sets column state, so the flag is cleared to keep the
                // initial load from counting as a layout change.
                columnsChanged = false;
                Cursor.Current = Cursors.Default;
            }

            return true;
        }

        /// <summary>
        /// Finds the document's folder and has LocateFolder open the path to it. The container is
        /// the parent document node when the document has one, looked up inside that folder. If the
        /// document is not among the container's direct children, a node is added for just this
        /// document rather than loading the folder. The document is then selected and scrolled into
        /// view. Returns false when the folder, its node or the parent document node cannot be
        /// found.
        /// </summary>
        public bool LocateDocument(IDocumentInfo documentInfo)
        {
            IFolderInfo folderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(documentInfo.FolderID);

            if (folderInfo == null)
            {
                return false;
            }

            if (!this.LocateFolder(new FolderInfoDescriptor(folderInfo)))
            {
                return false;
            }

            TreeListNode folderNode = this.GetNode<IFolderInfo>(folderInfo.ID, null);

            if (folderNode == null)
            {
                return false;
            }

            if (documentInfo.ParentDocumentId != InfoBase.INVALID_ID)
            {
                folderNode = this.GetNode<IDocumentInfo>(documentInfo.ParentDocumentId, folderNode);

                if (folderNode == null)
                {
                    return false;
                }
            }

            // A lone int-tagged child means a folder whose contents have never been fetched,
            // because only AddNewFolders adds such placeholders. The placeholder is replaced by a
            // load-more node sized from the server total. The fetched documents themselves are not
            // added.
            if (pagingEnabled && folderNode.Nodes.Count == 1 && folderNode.Nodes[0].Tag is int)
            {
                this.Clear(folderNode);
                DataDrivenPageDetail pageDetail = new DataDrivenPageDetail(0, this.PageSize, -1, this.orderAttribute, this.orderAscending);

                DataDrivenPagedCollection<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(folderInfo.ID, this.visibleAttributes, pageDetail, false, false);

                if (docs.TotalRows != 0)
                {
                    pageDetail.TotalRows = docs.TotalRows;
                    AddNewLoadMore(folderNode, pageDetail);
                }
            }

            folderNode.Expanded = true;
            TreeListNode documentNode = null;

            foreach (TreeListNode node in folderNode.Nodes)
            {
                if (node.Tag is IDocumentInfo && (node.Tag as IDocumentInfo).ID == documentInfo.ID)
                {
                    documentNode = node;
                    break;
                }
            }

            if (documentNode == null)
            {
                documentNode = AddNewDocument(documentInfo, folderNode);
            }

            if (documentNode != null)
            {
                if (pagingEnabled)
                {
                    TreeListNode loadMoreNode = GetLoadMore(folderNode);
                    DataDrivenPageDetail pageDetail = (loadMoreNode != null ? loadMoreNode.Tag as DataDrivenPageDetail : null);

                    // A total of one means the only document in the folder is the one just added,
                    // so the load-more node would offer nothing new and is removed.
                    if (pageDetail != null && pageDetail.TotalRows == 1)
                    {
                        folderNode.Nodes.Remove(loadMoreNode);
                    }
                }

                this.Selection.Clear();
                MakeNodeVisible(documentNode);
                documentNode.Selected = true;
            }

            return documentNode != null;
        }

        /// <summary>
        /// When the folder has no node yet, walks its path from the root. An existing but unloaded
        /// folder with paging on gets a load-more node instead of its placeholder and is marked
        /// loaded. A missing folder is added; with paging it gets the same load-more treatment, and
        /// without paging it is expanded so it loads normally. An existing folder with paging off
        /// is expanded. The target is then selected, its ancestors expanded, and it is scrolled
        /// into view. Errors are logged and return false.
        /// </summary>
        public bool LocateFolder(IFolderInfoDescriptor folderDes)
        {
            try
            {
                TreeListNode node = this.GetNode<IFolderInfo>(folderDes.ID, null);

                if (node == null)
                {
                    IFolderPath folderPath = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(folderDes.ID);
                    TreeListNode parent = null;
                    foreach (IFolderInfo folderInfo in folderPath.Path)
                    {
                        TreeListNode child = this.GetNode<IFolderInfo>(folderInfo.ID, parent);

                        if (child != null && pagingEnabled && child.Nodes.Count == 1 && child.Nodes[0].Tag is int)
                        {
                            this.Clear(child);
                            // Only the total row count is wanted, so one row is requested.
                            // AddNewLoadMore then decides from that total whether a load-more node
                            // is worth adding.
                            DataDrivenPageDetail pageDetail = new DataDrivenPageDetail(0, 1, -1, this.orderAttribute, this.orderAscending);

                            DataDrivenPagedCollection<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(folderInfo.ID, this.visibleAttributes, pageDetail, false, false);

                            if (docs.TotalRows != 0)
                            {
                                pageDetail.TotalRows = docs.TotalRows;
                                AddNewLoadMore(child, pageDetail);
                            }

                            this.loadedObjects[child] = true;
                        }
                        else if (child == null)
                        {
                            child = AddFolder(folderInfo, parent);

                            if (pagingEnabled)
                            {
                                this.loadedObjects[child] = true;

                                DataDrivenPageDetail pageDetail = new DataDrivenPageDetail(0, 1, -1, this.orderAttribute, this.orderAscending);

                                DataDrivenPagedCollection<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(folderInfo.ID, this.visibleAttributes, pageDetail, false, false);

                                if (docs.TotalRows != 0)
                                {
                                    pageDetail.TotalRows = docs.TotalRows;
                                    AddNewLoadMore(child, pageDetail);
                                }
                            }
                            else
                            {
                                child.Expanded = true;
                            }
                        }
                        else if (child != null && !this.PagingEnabled)
                        {
                            child.Expanded = true;
                        }

                        // The next level's search starts under this node. AddNewFolder only runs
                        // here if AddFolder above did not produce a node.
                        parent = (child == null) ? AddNewFolder(folderInfo, parent) : child;
                    }

                    node = parent;
                }

                if (node != null)
                {
                    this.Selection.Clear();
                    node.Selected = true;

                    for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
                    {
                        parent.Expanded = true;
                    }

                    this.MakeNodeVisible(node);
                }

                return node != null;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Sets the drop effect for the pointer position. Outside any node, or for a first file
        /// path with no backslash, the effect is Copy. With no draggable documents it is None. Only
        /// the first file path is examined. Identifiers are read from folder names in that path,
        /// and the drop is refused when it would put a document onto itself or when either of the
        /// two identifiers equals this archive's ID. Any other error logs and refuses the drop.
        /// </summary>
        private void VerifyDrag(DragEventArgs e)
        {
            try
            {
                TreeListNode node = this.ViewInfo.GetHitTest(this.PointToClient(new Point(e.X, e.Y))).Node;

                if (node == null)
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }

                List<DragAndDrop.DragAndDropDocument> dragDropDocuments = CMS.Ui.DragAndDrop.DragAndDropUiController.Instance.GetDragDropDocuments(e, true);

                if (dragDropDocuments.Count == 0)
                {
                    CMSLogger.Logger.Debug("There are no documents to drop");
                    e.Effect = DragDropEffects.None;
                    return;
                }

                // Only the first dragged file decides the effect for the whole drag.
                string path = dragDropDocuments[0].FilePath;

                if (path.IndexOf("\\") == -1)
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }

                string[] pathData = path.Split('\\');
                string[] resourceIdentification = null;

                try
                {
                    // The equality test matches only files whose sole attribute is read-only. A
                    // file that also carries another attribute, such as Archive, goes through the
                    // writable-path branch instead.
                    if ((File.GetAttributes(path) == FileAttributes.ReadOnly))
                    {

                        if (pathData.Length > 5)
                        {
                            int id = -1;
                            // Document Explorer Version Number
                            if (int.TryParse(pathData[pathData.Length - 2], out id))
                            {
                                // Document Explorer Version ID
                                if (int.TryParse(pathData[pathData.Length - 3], out id))
                                {
                                    // Document Explorer Properties Hints ID | Folder ID
                                    resourceIdentification = pathData[pathData.Length - 4].Split('-');
                                }
                            }
                        }
                    }
                    else
                    {
                        // Worked example: for "a\b\c\12-345\678\report.pdf", "678" parses as an
                        // integer, so "12-345" splits into ["12","345"]. Dropping onto document 12
                        // is refused, and so is any drop while this archive's ID is 12 or 345.
                        if (pathData.Length > 4)
                        {
                            int id = -1;
                            // Document or Shortcut ID
                            if (int.TryParse(pathData[pathData.Length - 2], out id))
                            {
                                // Document Explorer Properties Hints ID | Folder ID
                                resourceIdentification = pathData[pathData.Length - 3].Split('-');
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Convert.ToInt32 is outside the inner try, so a non-numeric segment throws, and
                // the outer catch sets the effect to None.
                if ((resourceIdentification != null) && (node.Tag is IDocumentInfo) && ((node.Tag as IDocumentInfo).ID == Convert.ToInt32(resourceIdentification[0])))
                {
                    CMSLogger.Logger.Debug(string.Format("Cannot drop {0} onto itself {1}", path, (node.Tag as IDocumentInfo).ID));
                    e.Effect = DragDropEffects.None;
                    return;
                }

                if ((resourceIdentification != null) && (resourceIdentification.Length == 2) && ((this.infoDes.ID == Convert.ToInt32(resourceIdentification[0]) || (this.infoDes.ID == Convert.ToInt32(resourceIdentification[1])))))
                {
                    CMSLogger.Logger.Debug(string.Format("Path '{0}' does not conform", path));
                    e.Effect = DragDropEffects.None;
                    return;
                }

                // Taking focus during the drag lets the drop handlers and any following key
                // presses act on this tree.
                this.Focus();
                e.Effect = DragDropEffects.Copy;
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Runs as async void from expand, F5 and alias handling, so callers do not wait for it.
        /// The subfolder query runs on the thread pool, and the await returns to the calling UI
        /// context before nodes are added. Documents then load on the UI thread. Each folder merged
        /// into this node by name is loaded into the same node, so the contents of same-named
        /// folders appear together.
        /// </summary>
        private async void LoadFolderAsync(TreeListNode node, IFolderInfo folderInfo)
        {
            ShowLoadingPanel();

            List<IFolderInfo> folders = await System.Threading.Tasks.Task.Run(() => DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID));
            AddNewFolders(folders, node);

            // A null page detail is how LoadMoreFolder recognises the non-paged path.
            DataDrivenPageDetail pageDetail = this.PagingEnabled ? new DataDrivenPageDetail(0, this.PageSize, -1, this.orderAttribute, this.orderAscending) : null;
            LoadMoreFolder(node, folderInfo, this.visibleAttributes, ref pageDetail);

            if (aliasedNodes.ContainsKey(folderInfo.ID))
            {
                foreach (IFolderInfo afolderInfo in aliasedNodes[folderInfo.ID])
                {
                    LoadFolderAsync(node, afolderInfo);
                }
            }

            HideLoadingPanel();
        }


        /// <summary>
        /// Loads documents of a folder under parent. IDs already present are skipped, so reloading
        /// only adds what is new. Paged calls first apply the current sort to the page detail.
        /// Non-paged calls fetch up to MaxNonPageSize rows and, if more remain, download the rest
        /// on a worker thread behind a modal progress dialog. The old load-more node is then
        /// replaced by a new one if rows remain. Finally every document known to have children gets
        /// a "Loading" placeholder so it can expand.
        /// </summary>
        private void LoadMoreFolder(TreeListNode parent, IFolderInfo folderInfo, List<string> attributes, ref DataDrivenPageDetail pageDetail)
        {
            List<int> docIds = new List<int>();

            foreach (TreeListNode node in parent.Nodes)
            {
                if (node.Tag is IDocumentInfo)
                {
                    docIds.Add((node.Tag as IDocumentInfo).ID);
                }
            }

            if (pageDetail != null)
            {
                pageDetail.OrderByAttribute = this.orderAttribute;
                pageDetail.Ascending = this.orderAscending;
            }

            bool nonPaged = pageDetail == null;

            if (nonPaged)
            {
                pageDetail = new DataDrivenPageDetail(0, this.MaxNonPageSize, -1, this.orderAttribute, this.orderAscending);
            }

            DataDrivenPagedCollection<IDocumentInfo> dataDrivenPagedCollection = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(folderInfo.ID, attributes, pageDetail, false, false);

            // The first batch is placed in iteratorDownload under a fresh Guid. The worker
            // replaces it with the merged result, and the UI thread reads and removes it once the
            // dialog closes.
            if (nonPaged && dataDrivenPagedCollection.HasMore)
            {
                ProgressWindow dialog = new ProgressWindow();
                dialog.Text = string.Format("{0} - Downloading", Business.Domain.DomainManager.Instance.Domain);
                Guid progressId = Guid.NewGuid();

                iteratorDownload[progressId] = dataDrivenPagedCollection;
                object[] paramsForThreadWorker = new object[] { dialog, progressId, folderInfo, attributes, pageDetail };
                Thread workerThread = new Thread(new ParameterizedThreadStart(this.AsyncLoadMoreFolder));

                //Windows forms need a single threaded apartment for a single instance in memory
                workerThread.SetApartmentState(ApartmentState.STA);
                workerThread.Start(paramsForThreadWorker);

                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ShowDialog(this);

                dataDrivenPagedCollection = iteratorDownload[progressId];
                iteratorDownload.Remove(progressId);
            }

            List<IDocumentInfo> newDocs = new List<IDocumentInfo>();

            // docIds grows as documents are accepted, so a repeated ID within one batch is added
            // only once as well.
            foreach (IDocumentInfo doc in dataDrivenPagedCollection.Values)
            {
                if (docIds.Contains(doc.ID))
                {
                    continue;
                }

                docIds.Add(doc.ID);

                newDocs.Add(doc);
            }

            AddNewDocuments(newDocs, parent);

            // A non-paged folder that is now complete needs no load-more node, so the detail is
            // cleared and the block below is skipped.
            if (nonPaged && !dataDrivenPagedCollection.HasMore)
            {
                pageDetail = null;
            }

            if (pageDetail != null)
            {
                RemoveCurrentLoadMore(parent);
                pageDetail.TotalRows = dataDrivenPagedCollection.TotalRows;

                if (dataDrivenPagedCollection.HasMore)
                {
                    bool auto = true;

                    // The new load-more node is selected and scrolled to only when none of the
                    // selected nodes is on screen, so a user looking at their selection is not
                    // moved away from it.
                    foreach (TreeListNode node in this.Selection)
                    {
                        if (this.IsNodeVisibleOnScreen(node))
                        {
                            auto = false;
                        }
                    }

                    AddNewLoadMore(parent, pageDetail, auto);
                }
            }

            if (docIds.Count != 0)
            {
                // The check covers every document under parent, including those loaded earlier,
                // and adds a placeholder to each one the server reports as having child documents.
                foreach (int docId in DocumentMgmtSessionSingleton.MasterSession.GetDocumentWithChildren(docIds))
                {
                    TreeListNode docNode = this.GetNode<IDocumentInfo>(docId, parent);

                    if (docNode != null)
                    {
                        TreeListNode subDocNode = docNode.Nodes.Add("Loading...");
                        subDocNode.Tag = "Loading";
                    }
                }
            }
        }

        /// <summary>
        /// Worker-thread half of a non-paged download. It expects five arguments: the progress
        /// callback, the iteratorDownload key, the folder, the attributes and the page detail.
        /// Pages are fetched one after another by advancing the start row by the page size until no
        /// more rows remain or the user aborts. Whatever has been gathered, including a partial
        /// list after an abort, is stored back as one collection starting at row 0. If an error
        /// occurs, the entry keeps the first batch.
        /// </summary>
        protected void AsyncLoadMoreFolder(object threadState)
        {
            object[] paramObjs = threadState as object[];

            if (paramObjs == null || paramObjs.Length != 5)
            {
                return;
            }

            IProgressCallback callback = paramObjs[0] as IProgressCallback;
            DataDrivenPagedCollection<IDocumentInfo> dataDrivenPagedCollection = iteratorDownload[(Guid)paramObjs[1]];
            IFolderInfo folderInfo = paramObjs[2] as IFolderInfo;
            List<string> attributes = paramObjs[3] as List<string>;
            DataDrivenPageDetail pageDetail = paramObjs[4] as DataDrivenPageDetail;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Example: 1000 total rows with 250 already fetched from row 0 at 250 per page
                // gives (1000 - 250 - 0) / 250 + 1 = 4 steps for the progress bar.
                int totalSteps = ((dataDrivenPagedCollection.TotalRows - dataDrivenPagedCollection.Values.Count - dataDrivenPagedCollection.StartRowIndex) / dataDrivenPagedCollection.MaxRows) + 1;
                callback.Begin(0, totalSteps);

                List<IDocumentInfo> concatDocs = new List<IDocumentInfo>(dataDrivenPagedCollection.Values);

                int currStep = 1;
                while (dataDrivenPagedCollection.HasMore)
                {
                    pageDetail.StartRowIndex += pageDetail.MaxRows;
                    callback.SetText(string.Format("Downloading Page {0} of {1}", currStep, totalSteps));
                    callback.StepTo(currStep++);
                    dataDrivenPagedCollection = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(folderInfo.ID, attributes, pageDetail, false, false);
                    // The abort check comes after the fetch but before the page is added, so a
                    // page fetched during an abort is dropped.
                    if (callback.IsAborting)
                    {
                        callback.End();
                        break;
                    }

                    concatDocs.AddRange(dataDrivenPagedCollection.Values);
                }

                iteratorDownload[(Guid)paramObjs[1]] = new DataDrivenPagedCollection<IDocumentInfo>(concatDocs, 0, concatDocs.Count, concatDocs.Count);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                callback.End();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Child documents of a document are loaded in one call with no paging. Those that have
        /// children of their own get a "Loading" placeholder, and focus returns to the expanded
        /// node.
        /// </summary>
        private void LoadDocument(TreeListNode node, IDocumentInfo documentInfo)
        {
            List<int> docIds = new List<int>();
            List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(documentInfo.ID, false);
            AddNewDocuments(docs, node);
            docIds.AddRange(docs.Select(doc => doc.ID));

            if (docIds.Count != 0)
            {
                foreach (int docId in DocumentMgmtSessionSingleton.MasterSession.GetDocumentWithChildren(docIds))
                {
                    TreeListNode docNode = this.GetNode<IDocumentInfo>(docId, node);

                    if (docNode != null)
                    {
                        TreeListNode subDocNode = docNode.Nodes.Add("Loading...");
                        subDocNode.Tag = "Loading";
                    }
                }
            }

            this.FocusedNode = node;
        }

        /// <summary>
        /// Adds a load-more node only if rows remain after the next page. Example with 950 rows and
        /// a page size of 200: from row 0 with 200 shown, 750 are left and the label reads
        /// "&lt;Load 201 to 400 of 950 remaining&gt;". From row 600, 150 are left and it reads
        /// "&lt;Load remaining 150&gt;". From row 800 nothing is added. MaxRows is then reset to
        /// the page size, and the same detail object is stored on the node and advanced on the next
        /// click.
        /// </summary>
        private TreeListNode AddNewLoadMore(TreeListNode parent, DataDrivenPageDetail pageDetail, bool select = false)
        {
            int left = pageDetail.TotalRows - (pageDetail.StartRowIndex + this.PageSize);

            if (left <= 0)
            {
                return null;
            }


            TreeListNode loadMoreNode = this.AppendNode(string.Empty, parent);
            int remainingRows = left < this.PageSize ? left : this.PageSize;

            if (pageDetail.StartRowIndex + pageDetail.MaxRows + remainingRows >= pageDetail.TotalRows)
            {
                loadMoreNode.SetValue("Name", String.Format("<Load remaining {0}>", (pageDetail.TotalRows - (pageDetail.StartRowIndex + pageDetail.MaxRows))));
            }
            else
            {
                loadMoreNode.SetValue("Name", String.Format("<Load {0} to {1} of {2} remaining>", (pageDetail.StartRowIndex + this.PageSize) + 1, (pageDetail.StartRowIndex + pageDetail.MaxRows) + remainingRows, pageDetail.TotalRows));
            }

            loadMoreNode.ImageIndex = loadMoreNode.SelectImageIndex = DocumentImageUtil.GetImageIndex(string.Empty);

            pageDetail.MaxRows = this.PageSize;

            loadMoreNode.Tag = pageDetail;

            if (select)
            {
                this.Selection.Clear();
                loadMoreNode.Selected = true;
                MakeNodeVisible(loadMoreNode);
                previouslyFocusedNode = null;
            }

            return loadMoreNode;
        }

        /// <summary>
        /// Removes only the first load-more child, which is the most a folder holds under this
        /// class's own logic.
        /// </summary>
        private void RemoveCurrentLoadMore(TreeListNode parent)
        {
            TreeListNode loadMoreNode = GetLoadMore(parent);

            if (loadMoreNode != null)
            {
                parent.Nodes.Remove(loadMoreNode);
            }
        }

        /// <summary>
        /// A node counts as on screen when its visible index falls within the rows currently
        /// scrolled into view, measured from the top visible index.
        /// </summary>
        private bool IsNodeVisibleOnScreen(TreeListNode node)
        {
            if (!node.Visible)
            {
                return false;
            }

            int index = this.GetVisibleIndexByNode(node);

            return (index >= this.TopVisibleNodeIndex
                && index < (this.TopVisibleNodeIndex + this.ViewInfo.VisibleRowCount));
        }

        /// <summary>
        /// Searches direct children only, so a load-more node under a nested document is not found
        /// from the folder node.
        /// </summary>
        private TreeListNode GetLoadMore(TreeListNode parent)
        {
            foreach (TreeListNode node in parent.Nodes)
            {
                if (node.Tag is DataDrivenPageDetail)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Advances the start row by one page unless the total is still -1, in which case the
        /// detail is fresh and must start at row 0. It requests the attributes of the currently
        /// visible columns and walks up from the load-more node to the nearest folder for the
        /// folder ID. New documents are added beside the load-more node. Without an enclosing
        /// folder nothing is loaded.
        /// </summary>
        private void AddNewLoadMoreClicked(TreeListNode loadMoreNode, ref DataDrivenPageDetail pageDetail)
        {
            try
            {
                this.BeginUnboundLoad();

                if (pageDetail.TotalRows != -1)
                {
                    pageDetail.StartRowIndex += this.PageSize;
                }

                List<string> visibleFieldNames = new List<string>();

                foreach (TreeListColumn tlColumn in this.VisibleColumns)
                {
                    visibleFieldNames.Add(tlColumn.FieldName);
                }

                TreeListNode parent = loadMoreNode;
                IFolderInfo folderInfo = null;

                for (; parent != null; parent = parent.ParentNode)
                {
                    folderInfo = parent.Tag as IFolderInfo;

                    if (folderInfo != null)
                    {
                        break;
                    }
                }

                if (folderInfo == null)
                {
                    return;
                }

                this.LoadMoreFolder(loadMoreNode.ParentNode, folderInfo, visibleFieldNames, ref pageDetail);
            }
            finally
            {
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Offers folder creation and root-folder import. Both are shown to administrators always,
        /// and to everyone else only while "cms.explorer.createroot" is true, its default.
        /// </summary>
        private List<CMSMenuCommand> EmptyDocumentExplorerMenuCommands
        {
            get
            {
                List<CMSMenuCommand> menuCommands = new List<CMSMenuCommand>();

                // adding a folder
                if (CMSConfigurationSettings.GetConfigBoolean("cms.explorer.createroot", true) || Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
                {
                    menuCommands.Add(new CreateFolderMenuCommand(new InfoFolder(infoDes, null)));
                    menuCommands.Add(new ImportRootFolderMenuCommand(new InfoFolder(infoDes, null)));
                }

                return menuCommands;
            }
        }

        /// <summary>
        /// With nothing selected, or a first node that is not an IInfo, the empty-archive commands
        /// are returned when ShowAllCommands is set. A selection that mixes documents with
        /// non-documents also gets the empty-archive commands. Otherwise the base commands come
        /// from the first selected node. Snap-ins may add more, for the single distinct info or for
        /// the list, unless the archive is locked down or ShowAllCommands is off.
        /// </summary>
        public List<CMSMenuCommand> ContextMenuCommands
        {
            get
            {
                // Empty Tree List
                if (this.Selection.Count == 0 || !(this.Selection[0].Tag is IInfo))
                {
                    if (ShowAllCommands)
                    {
                        return EmptyDocumentExplorerMenuCommands;
                    }
                }

                // Single or Multiple Selection
                IList infos = null;
                bool isDocument = this.Selection[0].Tag is IDocumentInfo;

                if (this.Selection[0].Tag is IDocumentInfo)
                {
                    infos = new List<IDocumentInfo>();
                }
                else
                {
                    infos = new List<IFolderInfo>();
                }

                foreach (TreeListNode node in this.Selection)
                {
                    // Ensures all objects are of same type
                    if (((node.Tag is IDocumentInfo) && (!isDocument)) || ((!(node.Tag is IDocumentInfo)) && isDocument))
                    {
                        return EmptyDocumentExplorerMenuCommands;
                    }

                    if	(!(node.Tag is IInfo)		||     infos.Contains(node.Tag))
					{
						continue;
					}
					infos.Add(node.Tag);
                }

                List<CMSMenuCommand> commands = InfoMenuCommands(this.Selection[0].Tag as IInfo);  // Document or Folder
                return (InfoSecurityLockdown.Instance.IsLockedDown(this.infoDes.ModelId, this.infoDes.ID) || !ShowAllCommands) ? commands : SnapInManager.Instance.GetSnapInMenuCommands((infos.Count == 1 ? infos[0] : infos), commands);
            }
        }

        /// <summary>
        /// Used for the menu key: the cursor position is made client-relative, a result of exactly
        /// (0,0) is treated as unknown, and the menu opens 5 pixels from the cursor in screen
        /// coordinates for the first selected node.
        /// </summary>
        private void OnPopup()
        {
            if (this.Selection.Count == 0)
            {
                return;
            }

            Point point = this.PointToClient(Cursor.Position);

            if (point == Point.Empty)
            {
                return;
            }

            Point trackPoint = this.PointToScreen(new Point(point.X + 5, point.Y + 5));

            this.OnPopup(trackPoint, this.Selection[0]);
        }

        /// <summary>
        /// A node opens the selection menu. No node opens the empty-archive menu only when
        /// ShowAllCommands is set, and nothing appears when the resulting list is empty.
        /// </summary>
        public void OnPopup(Point trackPoint, TreeListNode node)
        {
            PopupMenu popup = new PopupMenu();

            if (node != null)
            {
                popup.MenuCommands.AddRange(this.ContextMenuCommands);
            }
            else if (ShowAllCommands)
            {
                popup.MenuCommands.AddRange(this.EmptyDocumentExplorerMenuCommands);
            }

            if (popup.MenuCommands.Count != 0)
            {
                popup.TrackPopup(this, trackPoint);
            }
        }

        /// <summary>
        /// Searches forward from the given node through its siblings, descending depth-first into
        /// expanded nodes, and climbing one level to the parent's next sibling when a sibling list
        /// ends. The selected node is skipped, so a repeated key moves to the next match. Matching
        /// is a case-insensitive prefix test on the Name text, so "RE" finds "Report.pdf". The
        /// search does not wrap to the top.
        /// </summary>
        private bool KeyDownMatchNode(TreeListNode node, string text)
        {
            for (; node != null; node = ((node.NextNode == null && node.ParentNode != null) && (node.ParentNode.NextNode != null) ? node.ParentNode.NextNode : node.NextNode))
            {
                if (!node.Selected && node.GetDisplayText("Name").StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.Selection.Clear();
                    node.Selected = true;
                    this.FocusedNode = node;

                    return true;
                }

                if (node.Expanded && node.HasChildren)
                {
                    if (KeyDownMatchNode(node.Nodes[0], text))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// F5 refreshes notifications, rebuilds the profile in integration mode, and, when a custom
        /// document store is in use, reloads the selected folders or the folders of the selected
        /// documents. Then a single selected load-more node loads its next page on any key.
        /// Otherwise the key goes to the document handler when documents are selected, or to the
        /// folder handler when folders are.
        /// </summary>
        public void HandleKeyDown(KeyEventArgs e)
        {
            // Keys that should be handled by different handler
            if ((e.KeyCode == Keys.ControlKey) || (e.KeyCode == Keys.ShiftKey) || e.KeyCode == Keys.Menu)
            {
                return;
            }

            // Refresh == F5
            if (e.KeyCode == Keys.F5)
            {
                NotificationSessionProxy proxySink = global::CMS.Ui.Util.BusinessAdapter.Instance.Notification as NotificationSessionProxy;

                if (proxySink != null)
                {
                    proxySink.Refresh();
                }

                if (nonPEDocStore)
                {
                    // Assigning the property to itself runs the setter, which rebuilds the
                    // root-folder profile from the current case profile.
                    this.InfoDes = this.InfoDes;
                }

                if (Business.Util.SessionResolver.Resolve<Business.Doc.ICustomDMS>("DocumentMgmtSession").UseCustomDMS())
                {
                    if (this.SelectedFolders.Count != 0)
                    {
                        foreach (IFolderInfo folderInfo in this.SelectedFolders)
                        {
                            TreeListNode dataDrivenNode = this.GetNode<IFolderInfo>(folderInfo.ID, null);
                            this.LoadFolderAsync(dataDrivenNode, folderInfo);
                        }
                    }
                    else if (this.SelectedDocuments.Count != 0)
                    {
                        // A folder holding several selected documents is reloaded once per
                        // document. Reloading adds only what is new, because AddFolder refreshes
                        // existing folder nodes in place and LoadMoreFolder skips document IDs
                        // already present.
                        List<int> folderIds = SelectedDocuments.Select(d => d.FolderID).ToList();

                        foreach (int folId in folderIds)
                        {
                            TreeListNode dataDrivenNode = this.GetNode<IFolderInfo>(folId, null);
                            IFolderInfo folderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(folId);
                            this.LoadFolderAsync(dataDrivenNode, folderInfo);

                        }
                    }
                }
            }

            if (this.Selection.Count == 1 && this.Selection[0].Tag is DataDrivenPageDetail)
            {
                DataDrivenPageDetail pageDetail = this.Selection[0].Tag as DataDrivenPageDetail;
                this.AddNewLoadMoreClicked(this.Selection[0], ref pageDetail);
            }
            else if (this.SelectedDocuments.Count != 0)
            {
                this.HandleDocumentKeyDown(e);
            }
            else if (this.SelectedFolders.Count != 0)
            {
                this.HandleFolderKeyDown(e);
            }
        }

        /// <summary>
        /// Hands document shortcuts to DocumentKeyDownHandler, passing the selected documents and
        /// folders and three callbacks: the base key-up handling, the popup and the open action.
        /// </summary>
        private void HandleDocumentKeyDown(KeyEventArgs e)
        {
            base.OnKeyUp(e);        // This must stay.
            new DocumentKeyDownHandler().Handle(infoDes, SelectedDocuments, SelectedFolders, e, this, base.OnKeyUp, OnPopup, DoOpenDocument);
        }

        /// <summary>
        /// The Apps key opens the popup. Delete or the second delete code deletes only with Ctrl
        /// held and exactly one folder selected, and only if the command is enabled. F2 renames
        /// each selected folder in turn. Ctrl combinations then handle paste, copy, cut and the add
        /// or import commands on the first selected folder.
        /// </summary>
        private void HandleFolderKeyDown(KeyEventArgs e)
        {
            List<IFolderInfo> selectedFolders = SelectedFolders;
            List<IFolderInfo> folders = Folders;

            if (selectedFolders.Count == 0)
            {
                return;
            }

            switch (e.KeyValue)
            {
                case (int)Keys.Apps:
                    this.OnPopup();
                    break;
                case (int)Keys.Delete: // Same as CtrlD
                case 68:
                    if (!e.Control || !(selectedFolders.Count == 1))
                    {
                        return;
                    }

                    DeleteFolderMenuCommand operationCommand = new DeleteFolderMenuCommand(new InfoFolder(infoDes, selectedFolders[0]));

                    // Set the state of the command explicitly
                    operationCommand.ContextMenuCommandState = ExplorerFolderAction.Instance.GetContextState(operationCommand.FolderInfo);

                    if (!operationCommand.Enabled)
                    {
                        return;
                    }

                    operationCommand.OnForceClick();
                    break;
                case (int)Keys.F2:

                    foreach (IFolderInfo folderInfo in selectedFolders)
                    {

                        // A special folder is skipped silently for non-administrators before any
                        // dialog is shown. The inner check repeats this for the folder alone,
                        // together with UPDATE permission.
                        ExplorerContextState folderState = ExplorerFolderAction.Instance.GetContextState(new InfoFolder(this.infoDes, folderInfo));

                        if (folderState == ExplorerContextState.SpecialFolder && !Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
                        {
                            continue;
                        }

                        try
                        {
                            ExplorerContextState state = ExplorerFolderAction.Instance.GetContextState(folderInfo);
                            bool hasPermission = this.LoggedInUserHasPermissionTo(folderInfo, Business.Security.Shared.SecurityContextManager.SecurityAction.UPDATE);

                            if (state == ExplorerContextState.SpecialFolder && !Authentication.Instance.LoggedOnUser.HasRole("Administrator") || !hasPermission)
                            {
                                MessageBox.Show("You do not have permission to carry out the requested action.", Business.Domain.DomainManager.Instance.Domain + " - Rename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // A permission failure, a cancelled dialog or a name clash ends
                                // the whole F2 action, so folders later in the selection are not
                                // renamed.
                                return;
                            }

                            CMS.Ui.Util.FolderNameSelectorDialog selectorDialog = new CMS.Ui.Util.FolderNameSelectorDialog();
                            selectorDialog.Caption = String.Format("Rename Folder '{0}'", folderInfo.Name);
                            selectorDialog.FolderName = folderInfo.Name;
                            selectorDialog.StartPosition = FormStartPosition.CenterParent;

                            if (selectorDialog.ShowDialog() == DialogResult.Cancel)
                            {
                                return;
                            }

                            Cursor.Current = Cursors.WaitCursor;

                            // The clash test ignores case and covers only loaded folders with the
                            // same parent, so "Invoices" beside an existing "INVOICES" is refused.
                            foreach (IFolderInfo eachFolder in folders)
                            {
                                if (string.Compare(eachFolder.Name, selectorDialog.FolderName, true) == 0 && eachFolder.ParentFolderId == folderInfo.ParentFolderId)
                                {
                                    MessageBox.Show(string.Format("Cannot rename as '{0}' because the folder '{0}' already exists.", eachFolder.Name), string.Format("{0} - Rename Folder", Business.Domain.DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }

                            folderInfo.Name = selectorDialog.FolderName;

                            BusinessAdapter.Instance.DocumentFolder.UpdateFolder(folderInfo);

                            // After the server update, a local folder UPDATE notification carries
                            // the renamed folder; the node's text is not set directly here.
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.FOLDER, Business.Notification.NotificationType.UPDATE, folderInfo));
                        }
                        catch (Exception exception)
                        {
                            CMSLogger.Logger.Error(exception);
                            MessageBox.Show("Failed to rename the folder.", Business.Domain.DomainManager.Instance.Domain + " - Rename Folder.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                        }
                    }

                    break;
            }

            if (e.Control)
            {
                switch (e.KeyValue)
                {
                    // Paste a document or a folder
                    case 86: // V
                        // Document paste is checked before folder paste. Copying or cutting a
                        // folder below clears the document clipboard so that this branch does not
                        // take the paste.
                        if (CMS.Ui.Archive.Util.DocumentCutAndPasteManager.Instance.HasPaste)
                        {
                            // Paste a cut folder to the selected folder
                            if ((selectedFolders != null) && (selectedFolders.Count == 1))
                            {
                                // If not authorized to create a document
                                if (!CMS.Business.Security.Shared.RoleController.Instance.HasPermission(CMS.Business.DataDriven.DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "CREATE", "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                                {
                                    MessageBox.Show("You do not have permission to carry out the requested action.", Business.Domain.DomainManager.Instance.Domain + " - Paste", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }

                                CMS.Ui.Archive.Util.DocumentCutAndPasteManager.Instance.Paste(selectedFolders[0]);
                                base.OnKeyUp(new KeyEventArgs(Keys.ControlKey));
                            }
                            else
                            {
                                // Paste a cut folder to the selected files folder
                                List<IDocumentInfo> selectedDocs = this.SelectedDocuments;

                                if (selectedDocs == null || selectedDocs.Count == 0)
                                {
                                    break;
                                }

                                // When every selected document is itself in the clipboard, the
                                // paste goes into the first document's folder. Otherwise the first
                                // selected document is the paste target.
                                if ((CMS.Ui.Archive.Util.DocumentCutAndPasteManager.Instance.ContainsAll(selectedDocs)))
                                {
                                    IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(selectedDocs[0].FolderID);

                                    if (folder == null)
                                        break;

                                    CMS.Ui.Archive.Util.DocumentCutAndPasteManager.Instance.Paste(folder);
                                }
                                else
                                {
                                    CMS.Ui.Archive.Util.DocumentCutAndPasteManager.Instance.Paste(selectedDocs[0]);
                                }
                                base.OnKeyUp(new KeyEventArgs(Keys.ControlKey));
                            }
                        }
                        else if (CMS.Ui.Archive.Util.FolderCutAndPasteManager.Instance.HasPaste)
                        {
                            // put the folder onto the selected folder
                            CMS.Ui.Archive.Util.FolderCutAndPasteManager.Instance.Paste(new Ui.Doc.Folder.InfoFolder(this.infoDes, selectedFolders[0]));
                        }
                        break;
                    case 67: // C
                        // Can only cut or copy a single folder at a time - but can be off any folder
                        if (!Business.DataDriven.Archive.DocumentLibraryUtil.CanBulkExport(this.infoDes))
                        {
                            break;
                        }

                        CMS.Ui.Archive.Util.FolderCutAndPasteManager.Instance.Copy(selectedFolders[0]);
                        CMS.Ui.Archive.Util.DocumentCutAndPasteManager.Instance.Clear();
                        break;
                    case 88: // X
                        if (!Business.DataDriven.Archive.DocumentLibraryUtil.CanBulkExport(this.infoDes))
                        {
                            break;
                        }

                        CMS.Ui.Archive.Util.FolderCutAndPasteManager.Instance.Cut(selectedFolders[0]);
                        CMS.Ui.Archive.Util.DocumentCutAndPasteManager.Instance.Clear();
                        break;
                    case 76: // L
                        if ((selectedFolders == null) || (selectedFolders.Count == 0))
                        {
                            break;
                        }

                        // L, N and E force-run their menu commands against the first selected
                        // folder, skipping the commands' own enable checks.
                        AddFromLibraryMenuCommand cmd = new AddFromLibraryMenuCommand(new InfoFolder(infoDes, selectedFolders[0]));
                        cmd.OnForceClick();
                        break;
                    case 78: // N
                        if ((selectedFolders == null) || (selectedFolders.Count == 0))
                        {
                            break;
                        }

                        ImportNewMenuCommand importCmd = new ImportNewMenuCommand(new InfoFolder(infoDes, selectedFolders[0]));
                        importCmd.OnForceClick();
                        break;
                    case 69: // E
                        if ((selectedFolders == null) || (selectedFolders.Count == 0))
                        {
                            break;
                        }

                        ImportExistingMenuCommand existingCmd = new ImportExistingMenuCommand(new InfoFolder(infoDes, selectedFolders[0]));
                        existingCmd.OnForceClick();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the node for the folder, or null if none was produced. For a folder merged by
        /// name, this is the existing same-named node.
        /// </summary>
        protected virtual TreeListNode AddNewFolder(IFolderInfo folderInfo, TreeListNode parent)
        {
            List<TreeListNode> foldersAdded = this.AddNewFolders(new List<IFolderInfo>() { folderInfo }, parent);

            return (foldersAdded.Count != 0) ? foldersAdded[0] : null;
        }
        /// <summary>
        /// A folder whose ID already has a node among the siblings refreshes that node's name and
        /// tag. A folder whose name matches a sibling, ignoring case, creates no node: it is
        /// recorded under that sibling's folder ID in aliasedNodes, and LoadFolderAsync later loads
        /// its contents into the same node. For example, root folders "Invoices" (ID 5) and
        /// "INVOICES" (ID 9) share one node, and aliasedNodes[5] holds folder 9. Otherwise a new
        /// node with the folder icon is added.
        /// </summary>
        private TreeListNode AddFolder(IFolderInfo folderInfo, TreeListNode parent)
        {
            // Build node parent set
            TreeListNodes nodes = (parent == null) ? this.Nodes : parent.Nodes;

            // If folder already exists in this context just refresh it
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is IFolderInfo && (node.Tag as IFolderInfo).ID == folderInfo.ID)
                {
                    node.SetValue("Name", folderInfo.Name);
                    node.Tag = folderInfo;

                    return node;
                }
                else if (node.Tag is IFolderInfo && string.Compare((node.Tag as IFolderInfo).Name, folderInfo.Name, true) == 0)
                {
                    if (!aliasedNodes.ContainsKey((node.Tag as IFolderInfo).ID))
                    {
                        aliasedNodes[(node.Tag as IFolderInfo).ID] = new List<IFolderInfo>();
                    }

                    aliasedNodes[(node.Tag as IFolderInfo).ID].Add(folderInfo);

                    return node;
                }
            }


            // Add the node
            TreeListNode newNode = (parent == null) ? this.Nodes.Add(folderInfo) : AppendNode(folderInfo, parent);

            // Content

            newNode.SetValue("Name", folderInfo.Name);

            newNode.ImageIndex = newNode.SelectImageIndex = DocumentImageUtil.GetImageIndex("folder");

            // Folder Instance
            newNode.Tag = folderInfo;
            return newNode;
        }

        /// <summary>
        /// Adds or refreshes each folder, then gives expandable folders a placeholder child. When
        /// "cms.explorer.pop.folder" is false, every folder gets a "Loading" child, so even empty
        /// folders show an expander. By default, the server is asked which folders have children
        /// and only those get an int-tagged placeholder. A folder merged by name maps to the node
        /// it joined, so the returned list can hold that node twice.
        /// </summary>
        protected virtual List<TreeListNode> AddNewFolders(List<IFolderInfo> folders, TreeListNode parent)
        {
            try
            {
                this.BeginUnboundLoad();
                Dictionary<int, TreeListNode> folderNodes = new Dictionary<int, TreeListNode>();
                foreach (IFolderInfo folderInfo in folders)
                {
                    folderNodes[folderInfo.ID] = this.AddFolder(folderInfo, parent);
                }

                if (!Config.CMSConfigurationSettings.GetConfigBoolean("cms.explorer.pop.folder", true))
                {
                    foreach (TreeListNode newNode in folderNodes.Values)
                    {
                        TreeListNode dummyNode = newNode.Nodes.Add("Loading...");
                        dummyNode.Tag = "Loading";
                    }
                }
                else
                {
                    foreach (int folderId in DocumentFolderMgmtSessionSingleton.Instance.GetFoldersWithChildren(folders))
                    {
                        if (folderNodes.ContainsKey(folderId))
                        {
                            TreeListNode dummyNode = this.AppendNode(folderId, folderNodes[folderId]);
                            dummyNode.Tag = folderId;
                            dummyNode.SetValue("Name", "Loading...");
                        }
                    }
                }

                return new List<TreeListNode>(folderNodes.Values);
            }
            finally
            {
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Adds or refreshes one document node inside an unbound load so the tree redraws once.
        /// </summary>
        protected virtual TreeListNode AddNewDocument(IDocumentInfo documentInfo, TreeListNode parent)
        {
            try
            {
                this.BeginUnboundLoad();

                return this.AddDocumentNode(documentInfo, parent);
            }
            finally
            {
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// All documents go in under one unbound load, so a page of rows causes one update of the
        /// tree rather than one per row.
        /// </summary>
        protected virtual void AddNewDocuments(List<IDocumentInfo> documents, TreeListNode parent)
        {
            try
            {
                this.BeginUnboundLoad();


                foreach (IDocumentInfo documentInfo in documents)
                {
                    this.AddDocumentNode(documentInfo, parent);
                }
            }
            finally
            {
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Searches only the direct children of parent. An existing node with the same ID gets its
        /// cell texts recomputed for every column, set once all are computed, and its tag replaced.
        /// A new node takes its values as an array in column order, so value i fills column i, and
        /// its image comes from the file name or the shortcut variant. The download cache timestamp
        /// is recorded only for new nodes.
        /// </summary>
        private TreeListNode AddDocumentNode(IDocumentInfo documentInfo, TreeListNode parent)
        {

            TreeListNodes nodes = (parent == null) ? this.Nodes : parent.Nodes;

            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is IDocumentInfo && (node.Tag as IDocumentInfo).ID == documentInfo.ID)
                {
                    Dictionary<string, string> valueTexts = new Dictionary<string, string>();

                    foreach (TreeListColumn column in this.Columns)
                    {
                        valueTexts[column.FieldName] = this.ValueText(documentInfo, EntityUtil.GetAttribute(column.FieldName, documentInfo));
                    }

                    foreach (TreeListColumn column in this.Columns)
                    {
                        node.SetValue(column.FieldName, valueTexts[column.FieldName]);
                    }

                    node.Tag = documentInfo;

                    return node;
                }
            }

            // No document Node
            List<object> values = new List<object>();
            foreach (TreeListColumn column in this.Columns)
            {
                values.Add(this.ValueText(documentInfo, EntityUtil.GetAttribute(column.FieldName, documentInfo)));
            }

            TreeListNode documentNode = this.AppendNode(values.ToArray(), parent);

            documentNode.SelectImageIndex = documentNode.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Folder;
            documentNode.ImageIndex = documentNode.SelectImageIndex = (documentInfo is IDocumentShortcutInfo) ? DocumentImageUtil.GetShortcutImageIndex(documentInfo.Name) : DocumentImageUtil.GetImageIndex(documentInfo.Name);

            documentNode.Tag = documentInfo;
            downloadCache[documentInfo.ID] = DateTime.Now.Ticks;

            return documentNode;
        }

        /// <summary>
        /// Delegates to the menu factory, so documentMenuFactory must be set. Subclasses can
        /// override it to supply their own command sets.
        /// </summary>
        protected virtual List<CMSMenuCommand> InfoMenuCommands(IInfo info)
        {
            return documentMenuFactory.InfoMenuCommands(info);
        }

        /// <summary>
        /// The RETRIEVE check is made for the first document only, and only an explicit Deny stops
        /// the open. Opening several documents asks for confirmation unless that warning is turned
        /// off. The open itself runs on an STA worker behind a modal progress window. The window is
        /// linked to the archive when the archive is a case descriptor and gets null otherwise.
        /// </summary>
        protected virtual void OpenDocuments(List<IDocumentInfo> documents)
        {
            if ((documents == null) || (documents.Count == 0))
            {
                return;
            }

            Dictionary<string, int> resource = new Dictionary<string, int>();
            resource.Add(infoDes.ModelId, infoDes.ID);
            resource.Add("oe.doc", documents[0].ID);

            IDDInfoDescriptor desc = new Business.Doc.Impl.DocumentInfoDescriptor(documents[0]);
            desc.ModelId = "oe.doc";

            CMS.Security.IDDUri uri = new CMS.Security.IDDUri(resource);
            CMS.Security.SecurityContext securityContext = Business.Security.Shared.SecurityContextManager.Instance.IsSupported(desc, uri, Authentication.Instance.LoggedOnUser, Business.Security.Shared.SecurityContextManager.SecurityAction.RETRIEVE, DDMdlCache.Instance.GetModel(desc.ModelId).ModelName);

            if (securityContext == CMS.Security.SecurityContext.Deny)
            {
                return;
            }

            if ((documents.Count > 1) && (Config.CMSConfigurationSettings.GetConfigBoolean(UiConstants.SHOW_MULTI_DOCS_OPEN_WARNING_KEY, true)))
            {
                if (MessageBox.Show("Are you sure you want to open multiple documents?", "Confirm opening", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ProgressWindow dialog = new ProgressWindow();
                dialog.Text = "Opening";
                dialog.TimesheetCase = this.infoDes as ICaseInfoDescriptor;
                object[] args = new object[] { dialog, documents };
                Thread workerThread = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.OpenDocuments));

                //Windows forms need a single threaded apartment for a single instance in memory
                workerThread.SetApartmentState(ApartmentState.STA);
                workerThread.Start(args);

                dialog.ShowDialog();
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                MessageBox.Show("Failed to open the document(s).", Business.Domain.DomainManager.Instance.Domain + " - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Document libraries always sort by name, using the schema sort settings when neither
        /// alpha setting is set. For root folders without alphabetical sorting and with a profile,
        /// profile folders come first in profile order, and other folders follow by ascending ID.
        /// For example, profile [Pleadings, Correspondence] with roots Correspondence 3, Misc 7,
        /// Pleadings 9 and Notes 4 sorts as Pleadings, Correspondence, Notes, Misc. Otherwise root
        /// names compare upper-cased, ascending only when alphaAsc is set and reversed when it is
        /// not. Subfolders sort ascending when alphaAsc or schemaAsc is set. The result is negated
        /// for descending sorts.
        /// </summary>
        private int CompareFolders(IFolderInfo folderX, IFolderInfo folderY, SortOrder sortOrder, bool isRootFolder)
        {
            bool alphaAsc = Config.CMSConfigurationSettings.GetConfigBoolean("cms.doc.folders.sort.alpha.asc", false);
            bool alphaDesc = Config.CMSConfigurationSettings.GetConfigBoolean("cms.doc.folders.sort.alpha.desc", false);

            bool schemaAsc = Config.CMSConfigurationSettings.GetConfigBoolean("cms.doc.folders.sort.schema.sub.asc", true);
            bool schemaDesc = Config.CMSConfigurationSettings.GetConfigBoolean("cms.doc.folders.sort.schema.sub.desc", false);

            bool globalAlpha = alphaAsc || alphaDesc || (this.infoDes is IDocumentLibraryInfoDescriptor);

            if ((this.infoDes is IDocumentLibraryInfoDescriptor) && (!alphaAsc && !alphaDesc))
            {
                alphaAsc = schemaAsc;
                alphaDesc = schemaDesc;
            }

            int result = 1;

            if (isRootFolder)
            {
                if ((!globalAlpha) && (profile != null) && (profile.Count != 0))
                {
                    int indexX = profile.IndexOf(folderX.Name);
                    int indexY = profile.IndexOf(folderY.Name);

                    if (indexX == -1 && indexY == -1)
                    {
                        result = folderX.ID.CompareTo(folderY.ID);
                    }
                    else if (indexX == -1 && indexY != -1)
                    {
                        result = 1;
                    }
                    else if (indexX != -1 && indexY == -1)
                    {
                        result = -1;
                    }
                    else
                    {
                        result = indexX.CompareTo(indexY);
                    }
                }
                else
                {
                    result = alphaAsc ? DocumentSortingUtil.Compare(folderX.Name.ToUpper(), folderY.Name.ToUpper()) : DocumentSortingUtil.Compare(folderY.Name.ToUpper(), folderX.Name.ToUpper());
                }
            }
            else
            {
                result = (alphaAsc || schemaAsc) ? DocumentSortingUtil.Compare(folderX.Name.ToUpper(), folderY.Name.ToUpper()) : DocumentSortingUtil.Compare(folderY.Name.ToUpper(), folderX.Name.ToUpper());
            }

            return (sortOrder == SortOrder.Descending) ? result * -1 : result;
        }

        /// <summary>
        /// Compares the two documents' values for the sorted column, with a missing or null value
        /// counting as an empty string. Users compare by friendly name, and a blank name becomes
        /// "zzzz" so it sorts among the last. Owner IDs are resolved to friendly names in the same
        /// way, with the invalid ID becoming "zzzz". Dates, other integers and longs use their own
        /// comparers. Values of mismatched or other types compare as text.
        /// </summary>
        private int CompareDocuments(IDocumentInfo documentX, IDocumentInfo documentY, string column)
        {
            IDataDrivenAttribute attribute = EntityUtil.GetAttribute(column, documentX);
            object valueX = (attribute != null && attribute.Value != null) ? attribute.Value : string.Empty;

            attribute = EntityUtil.GetAttribute(column, documentY);
            object valueY = (attribute != null && attribute.Value != null) ? attribute.Value : string.Empty;

            // Objects
            // Users
            if ((valueX is IUserInfo) && (valueY is IUserInfo))
            {
                string userNameX = string.IsNullOrWhiteSpace((valueX as IUserInfo).FriendlyName) ? "zzzz" : (valueX as IUserInfo).FriendlyName;
                string userNameY = string.IsNullOrWhiteSpace((valueY as IUserInfo).FriendlyName) ? "zzzz" : (valueY as IUserInfo).FriendlyName;

                return DocumentSortingUtil.Compare(userNameX, userNameY);
            }
            // Dates
            else if (valueX is DateTime && valueY is DateTime)
            {
                return DocumentSortingUtil.CompareDocumentsByDate((DateTime)valueX, (DateTime)valueY);
            }
            // Ints
            else if (valueX is Int32 && valueY is Int32)
            {
                if (EntityUtil.IsAttribute("owner", attribute, true))
                {
                    string userNameX = (((int)valueX) == InfoBase.INVALID_ID) ? "zzzz" : CMS.Ui.User.UserSessionProxy.Instance.GetUserByID((int)valueX).FriendlyName;
                    string userNameY = (((int)valueY) == InfoBase.INVALID_ID) ? "zzzz" : CMS.Ui.User.UserSessionProxy.Instance.GetUserByID((int)valueY).FriendlyName;

                    return DocumentSortingUtil.Compare(userNameX, userNameY);
                }

                return DocumentSortingUtil.CompareDocumentsByInt32((int)valueX, (int)valueY);
            }
            // Longs
            else if (valueX is Int64 && valueY is Int64)
            {
                return DocumentSortingUtil.CompareDocumentsBySize((Int64)valueX, (Int64)valueY);
            }

            return DocumentSortingUtil.Compare(valueX.ToString(), valueY.ToString());
        }

        /// <summary>
        /// Opens one specific document, ignoring the selection. Handlers attached to OpenDocument
        /// take over from the built-in open.
        /// </summary>
        public void DoOpenDocument(IDocumentInfo documentInfo)
        {
            List<IDocumentInfo> documents = new List<IDocumentInfo>() { documentInfo };

            if (OpenDocument != null)
            {
                OpenDocument(documents, EventArgs.Empty);
            }
            else
            {
                this.OpenDocuments(documents);
            }
        }

        /// <summary>
        /// Opens the whole current selection, and does nothing when no documents are selected.
        /// </summary>
        public void DoOpenDocument()
        {
            List<IDocumentInfo> documents = SelectedDocuments;

            if (documents.Count == 0)
            {
                return;
            }

            if (OpenDocument != null)
            {
                OpenDocument(documents, EventArgs.Empty);
            }
            else
            {
                this.OpenDocuments(documents);
            }
        }

        /// <summary>
        /// Builds a folder descriptor and a URI naming both the archive and the folder, then
        /// returns true only for an explicit Allow for the given action.
        /// </summary>
        private bool LoggedInUserHasPermissionTo(IFolderInfo folderInfo, Business.Security.Shared.SecurityContextManager.SecurityAction action)
        {
            FolderInfoDescriptor desc = new FolderInfoDescriptor(folderInfo);
            desc.ModelId = KnownDataDrivenEntities.FOLDER;
            Dictionary<string, int> resources = new Dictionary<string, int>();
            resources.Add(this.infoDes.ModelId, this.infoDes.ID);
            resources.Add(KnownDataDrivenEntities.FOLDER, folderInfo.ID);

            CMS.Security.IDDUri uri = new CMS.Security.IDDUri(resources);
            return Business.Security.Shared.SecurityContextManager.Instance.IsSupported(desc, uri, Authentication.Instance.LoggedOnUser, action, Business.DataDriven.DDMdlCache.Instance.GetModel("oe.doc").ModelName) == CMS.Security.SecurityContext.Allow;
        }

        /// <summary>
        /// Depth-first search returning the first node whose tag is an IInfo of type T with the
        /// given ID, checking parent itself before its descendants. A null parent searches the
        /// whole tree. The type filter matters because a folder and a document can share an ID such
        /// as 12. Each call walks the tree again.
        /// </summary>
        public TreeListNode GetNode<T>(int id, TreeListNode parent = null)
        {
            if (parent != null && parent.Tag is IInfo && (parent.Tag as IInfo).ID == id && (parent.Tag as IInfo) is T)
            {
                return parent;
            }
            else
            {
                // Build node parent set
                TreeListNodes nodes = (parent == null) ? this.Nodes : parent.Nodes;

                foreach (TreeListNode subNode in nodes)
                {
                    TreeListNode found = this.GetNode<T>(id, subNode);

                    if (found != null)
                    {
                        return found;
                    }
                }

            
                return null;
            }
        }

        /// <summary>
        /// Collects nodes whose tag is T, with each node's matches listed before those of its
        /// descendants. A null collection means the whole tree.
        /// </summary>
        public List<TreeListNode> GetNodes<T>(TreeListNodes nodes, bool recursive = true)
        {
            // Build node parent set
            if (nodes == null)
            {
                nodes = this.Nodes;
            }

            List<TreeListNode> found = new List<TreeListNode>();

            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is T)
                {
                    found.Add(node);
                }

                if (recursive && node.Nodes.Count != 0)
                {
                    found.AddRange(this.GetNodes<T>(node.Nodes, recursive));
                }
            }

            return found;
        }

        /// <summary>
        /// Reads only the given selection without descending into children, and returns matching
        /// tags in selection order.
        /// </summary>
        public List<T> GetNodeData<T>(TreeListMultiSelection nodes)
        {
            List<T> found = new List<T>();

            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is T)
                {
                    found.Add((T)node.Tag);
                }
            }

            return found;
        }

        /// <summary>
        /// Collects tags of type T from the nodes and, when recursive, from all their descendants,
        /// with each node's tag listed before those below it.
        /// </summary>
        public List<T> GetNodeData<T>(TreeListNodes nodes, bool recursive)
        {
            List<T> found = new List<T>();

            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is T)
                {
                    found.Add((T)node.Tag);
                }

                if (recursive && node.Nodes.Count != 0)
                {
                    found.AddRange(this.GetNodeData<T>(node.Nodes, recursive));
                }
            }

            return found;
        }

        /// <summary>
        /// Finds every shortcut node anywhere in the tree whose target is the given document.
        /// UpdateDocument uses these to copy the document's values onto its shortcuts.
        /// </summary>
        public List<TreeListNode> ShortcutNodes(IDocumentInfo documentInfo)
        {
            List<TreeListNode> shortcutNodes = new List<TreeListNode>();

            foreach (TreeListNode node in this.GetNodes<IDocumentShortcutInfo>(this.Nodes, true))
            {
                if ((node.Tag as IDocumentShortcutInfo).TargetDocumentId == documentInfo.ID)
                {
                    shortcutNodes.Add(node);
                }
            }

            return shortcutNodes;
        }

        /// <summary>
        /// Turns one attribute value into cell text; missing or null values give an empty string.
        /// Owner, sender, size and status attributes have their own conversions, and a page count
        /// below 1 shows blank. Other values use the first format found on the UI control: date
        /// format, then "dataformat", then format. With a format, dates are shown in local time,
        /// booleans pick their label, and other values go through an edit mask. Without one, dates
        /// use default local text and other values use the grid row's value lookup.
        /// </summary>
        protected virtual string ValueText(IDocumentInfo documentInfo, IDataDrivenAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
            {
                return string.Empty;
            }

            string result = string.Empty;
            string format = string.Empty;

            if (EntityUtil.IsAttribute(KnownDocumentAttributeRoles.OWNER, attribute, false))
            {
                return OwnerURI(documentInfo.Owner, documentInfo.OwnerMachine);
            }
            else if (EntityUtil.IsAttribute(KnownDocumentAttributeRoles.DOCUSIGNSENDER, attribute, false))
            {
                // The sender attribute holds a user ID. It is shown as that user's friendly name,
                // or blank when the value does not parse or the user is unknown.
                int userid = -1;

                if (Int32.TryParse(attribute.Value.ToString(), out userid))
                {
                    IUserInfo userInfo = CMS.Ui.User.UserSessionProxy.Instance.GetUserByID(userid);

                    if (userInfo != null)
                    {
                        return userInfo.FriendlyName;
                    }
                }

                return string.Empty;
            }
            else if (EntityUtil.IsAttribute(KnownDocumentAttributeRoles.SIZE, attribute, false))
            {
                return DocumentHelper.GetFormattedFileSize((long)attribute.Value);
            }
            else if (EntityUtil.IsAttribute(KnownDocumentAttributeRoles.STATUS, attribute, false))
            {
                return Business.Doc.Impl.DocumentStatusUtil.StatusName(attribute.Value);
            }
            else if (EntityUtil.IsAttribute(KnownDocumentAttributeRoles.PAGECOUNT, attribute, false))
            {
                // Do not display the page count for the document
                if (attribute.Value is int && Convert.ToInt32(attribute.Value) < 1)
                {
                    return string.Empty;
                }
            }



            if ((attribute.Model != null) && (attribute.Model.UiControl != null))
            {
                if (attribute.Model.UiControl.Attributes.Contains(ADefaultRenderer.DATEFORMAT))
                {
                    format = (string)attribute.Model.UiControl.Attributes[ADefaultRenderer.DATEFORMAT];
                }
                else if (attribute.Model.UiControl.Attributes.Contains("dataformat"))
                {
                    format = (string)attribute.Model.UiControl.Attributes["dataformat"];
                }
                // Format and BoolFormat
                else if (attribute.Model.UiControl.Attributes.Contains(ADefaultRenderer.FORMAT))
                {
                    format = (string)attribute.Model.UiControl.Attributes[ADefaultRenderer.FORMAT];
                }
            }

            if (!string.IsNullOrEmpty(format))
            {
                if (attribute.Value is DateTime)
                {
                    // Dates with Unspecified kind are passed to AsLocalDt and other dates to
                    // ToLocalDt. Only values strictly between DateTimeUtil.MIN_VALUE and MAX_VALUE
                    // are shown; the bounds themselves show blank.
                    Func<DateTime, DateTime> asLocalTime = dateTime => (dateTime.Kind == DateTimeKind.Unspecified) ? DateTimeUtil.AsLocalDt(dateTime) : DateTimeUtil.ToLocalDt(dateTime);
                    result = ((DateTime)attribute.Value).Ticks > DateTimeUtil.MIN_VALUE.Ticks&& ((DateTime)attribute.Value).Ticks < DateTimeUtil.MAX_VALUE.Ticks ? asLocalTime((DateTime)attribute.Value).ToString(format) : string.Empty;
                }
                else if (attribute.Value is bool)
                {
                    // The format holds bracketed choices. With "[1:Yes][0:No]", true matches
                    // "[1:Yes]", the brackets are trimmed and "1:" removed, giving "Yes". The
                    // pattern runs with the configured regex timeout.
                    Regex regex = new Regex(string.Format("\\[{0}:.*?\\]", ((bool)attribute.Value) ? "1" : "0"), RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline, Config.CMSConfigurationSettings.RegexTimeout);
                    Match match = regex.Match(format);
                    result = match.Value.Trim(new char[] { '[', ']' }).Replace(string.Format("{0}:", ((bool)attribute.Value) ? "1" : "0"), string.Empty);
                }
                else
                {
                    // The editor is created only to produce masked display text and is never
                    // placed on a form. Integer and floating types get a numeric mask; any other
                    // type keeps the editor's default mask type.
                    TextEdit edit = new TextEdit();
                    edit.EditValue = attribute.Value;
                    edit.Properties.Mask.EditMask = format;

                    if ((attribute.Value is double) || (attribute.Value is decimal) || (attribute.Value is Int16) || (attribute.Value is Int32) || (attribute.Value is Int64) || (attribute.Value is Single) || (attribute.Value is UInt16) || (attribute.Value is UInt32) || (attribute.Value is UInt64))
                    {
                        edit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    }
                    else if (attribute.Value is DateTime)
                    {
                        edit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
                    }

                    edit.Properties.Mask.UseMaskAsDisplayFormat = true;
                    result = edit.Text;
                }
            }
            else
            {
                if (attribute.Value is DateTime)
                {
                    Func<DateTime, DateTime> asLocalTime = dateTime => (dateTime.Kind == DateTimeKind.Unspecified) ? DateTimeUtil.AsLocalDt(dateTime) : DateTimeUtil.ToLocalDt(dateTime);
                    result = ((DateTime)attribute.Value).Ticks > DateTimeUtil.MIN_VALUE.Ticks && ((DateTime)attribute.Value).Ticks < DateTimeUtil.MAX_VALUE.Ticks ? asLocalTime((DateTime)attribute.Value).ToString() : string.Empty;
                }
                else
                {
                    // Values that need no special formatting are read through
                    // DataDrivenInfoGridRow.GetValue using the attribute's model name. This lets
                    // the tree and the grid render attributes the same way.
                    object value = CMS.Ui.DataDriven.Forms.DataDrivenGridView.DataDrivenInfoGridRow.GetValue(attribute.Model.Name, documentInfo, ref nonDataDrivenFieldValues);
                    result = (value == null) ? string.Empty : value.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves the owner ID to a user first, which can show an error message when the ID
        /// cannot be matched to any user.
        /// </summary>
        protected string OwnerURI(int ownerID, string machineName)
        {
            return this.OwnerURI(this.GetDocumentOwner(ownerID), machineName);
        }

        /// <summary>
        /// Returns blank for no owner or an owner with ID -1. The friendly name alone is used when
        /// the machine name is empty or equals this computer's name, ignoring case. Otherwise the
        /// machine is appended in brackets, for example "FriendlyName[PC-07]".
        /// </summary>
        protected string OwnerURI(IUserInfo ownerInfo, string machineName)
        {
            if (ownerInfo == null)
            {
                return string.Empty;
            }

            if (ownerInfo.ID == -1)
            {
                return string.Empty;
            }

            if ((machineName.Equals(string.Empty)) || (machineName.ToLower().Equals(Environment.MachineName.ToLower())))
            {
                return ownerInfo.FriendlyName;
            }

            return string.Format("{0}[{1}]", ownerInfo.FriendlyName, machineName);
        }

        /// <summary>
        /// An ID of -1 gives the empty user without any lookup. A local miss is retried against the
        /// remote user session. If that also fails, the user sees a message and a warning is logged
        /// on every call, and the empty user is returned.
        /// </summary>
        protected IUserInfo GetDocumentOwner(int ownerid)
        {
            if (ownerid == -1)
            {
                return UserInfo.EmptyUser;
            }

            IUserInfo ownerInfo = CMS.Ui.User.UserSessionProxy.Instance.GetUserByID(ownerid);

            if (ownerInfo == null)
            {
                // Rediscover
                ownerInfo = CMS.Ui.User.UserSessionProxy.Instance.RemoteSession.GetUserByID(ownerid);

                if (ownerInfo == null)
                {
                    MessageBox.Show(string.Format("An unidentified User ({0}) is associated with a document within this archive.", ownerid), Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CMSLogger.Logger.WarnFormat("An unidentified User ({0}) is associated with a document within this archive.", ownerid);
                    return UserInfo.EmptyUser;
                }
            }


            return ownerInfo;
        }

        /// <summary>
        /// The file name joins the instance and PreferenceVersion, so instance "docs" with version
        /// 3 gives "docs.3.xml" under the client preference folder. The layout is written only when
        /// no file exists yet or the columns have changed since loading, so an unchanged layout
        /// keeps its file. It always returns true.
        /// </summary>
        public bool SavePreferences(string instance)
        {
            string path = string.Format(@"{0}\{1}", Preference.PreferenceController.ConfigRoot, Preference.PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(path);
            string file = string.Format(@"{0}\{1}.{2}.xml", path, instance, PreferenceVersion);

            // make sure the user has not already stored their preferences and that the columns have not be changed
            if (!FileSystemLayer.FileExists(file) || columnsChanged)
            {
                FileSystemLayer.TryDeleteIfExists(file);
                SaveLayoutToXml(file);
            }

            return true;
        }

        /// <summary>
        /// Restores the saved layout if present and takes the sort order from the first sorted
        /// column, falling back to name ascending. If no column ends up visible, the standard
        /// columns are shown. visibleAttributes is rebuilt from the visible columns, ignoring case,
        /// so later fetches request exactly those attributes. A layout file that fails to load is
        /// deleted, so the next start uses defaults. It always returns true.
        /// </summary>
        public bool LoadPreferences(string instance)
        {
            string file = string.Format(@"{0}\{1}\{2}.{3}.xml", Preference.PreferenceController.ConfigRoot, Preference.PreferenceController.ClientPath, instance, PreferenceVersion);

            try
            {
                if (FileSystemLayer.FileExists(file))
                {
                    RestoreLayoutFromXml(file);

                    // Order attribute and direction
                    this.orderAttribute = this.SortedColumns.Count != 0 ? this.SortedColumns[0].FieldName : KnownDocumentAttributeRoles.NAME;
                    this.orderAscending = this.SortedColumns.Count != 0 ? SortedColumns[0].SortOrder == System.Windows.Forms.SortOrder.Ascending : true;
                }

                // Show the standard columns if all columns are hidden
                int count = this.Columns.Where(c => c.Visible).Count();

                if (count == 0)
                {
                    ShowStandardColumns();

                }

                // Attributes which will be loaded into the grid
                visibleAttributes = new List<string>();
                foreach (TreeListColumn column in this.Columns)
                {
                    if (!column.Visible || visibleAttributes.Contains(column.FieldName, StringComparer.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }

                    visibleAttributes.Add(column.FieldName);
                }

                // To force new styled option
                this.OptionsView.ShowIndentAsRowStyle = true;
                this.OptionsBehavior.KeepSelectedOnClick = true;
                this.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
                this.OptionsSelection.EnableAppearanceFocusedCell = false;

                columnsChanged = false;
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                FileSystemLayer.TryDeleteIfExists(file);
            }

            return true;
        }

        /// <summary>
        /// Returns a new empty dictionary on every read, and assignments are ignored. The column
        /// layout is kept in the XML file instead.
        /// </summary>
        public Dictionary<string, object> Preferences
        {
            get { return new Dictionary<string, object>(); }
            set { }
        }

        /// <summary>
        /// Read straight from the menu factory. It decides whether empty-archive and snap-in
        /// commands appear in menus.
        /// </summary>
        public bool ShowAllCommands
        {
            get => documentMenuFactory.ShowAllCommands;
        }

        /// <summary>
        /// Makes the name, created, modified, size, owner and page-count columns visible and leaves
        /// every other column as it is. LoadPreferences calls it only when no column is visible.
        /// </summary>
        protected virtual void ShowStandardColumns()
        {
            List<string> standardAttributes = new List<string>() { KnownDocumentAttributeRoles.NAME, KnownDocumentAttributeRoles.CREATED, KnownDocumentAttributeRoles.MODIFIED, KnownDocumentAttributeRoles.SIZE, KnownDocumentAttributeRoles.OWNER, KnownDocumentAttributeRoles.PAGECOUNT };
            IDataDrivenModel documentModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);

            foreach (TreeListColumn column in this.Columns)
            {
                IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(column.FieldName, documentModel, false);

                if (attributeModel == null || !EntityUtil.IsAttribute(standardAttributes, attributeModel, false))
                {
                    continue;
                }

                column.Visible = true;
            }
        }



        #region Events

        /// <summary>
        /// Adds a document to the tree or new single folder to multiple.
        /// </summary>
        public bool AddDocument(IDocumentInfo documentInfo)
        {
            // Not in this context
            if (this.InfoDes == null)
            {
                return true;
            }

            try
            {

                // Visibility needs both the READ role on the document model and READ in the
                // document's own access list.
                bool hasPermission = Business.Security.Shared.RoleController.Instance.HasPermission(Business.DataDriven.DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID) && Business.Security.Shared.AccessControlListController.HasPermission(Authentication.Instance.LoggedOnUser, documentInfo.ModelId, documentInfo.AccessControlList, new string[] { "READ" });

                // Documents from a site that is not accessible are not added.
                if (!OeSite.IsAccessibleSite(documentInfo))
                {
                    return false;
                }

                // If already open in this session remove it
                TreeListNode documentNode = this.GetNode<IDocumentInfo>(documentInfo.ID, null);

                // An existing node is removed, so the document is added again at its current
                // location with fresh values.
                if (!hasPermission || documentNode != null)
                {
                    documentNode.ParentNode.Nodes.Remove(documentNode);

                    if (!hasPermission)
                    {
                        return false;
                    }
                }

                int parentID = InfoBase.INVALID_ID;
                if (documentInfo.ParentDocumentId != InfoBase.INVALID_ID)
                {
                    // The parent is fetched from the session rather than taken from
                    // ParentDocumentId, which is only used to decide whether to look.
                    parentID = DocumentMgmtSessionSingleton.MasterSession.GetParentDocumentId(documentInfo.ID);
                }


                TreeListNode nodeContainsDocument = (parentID != -1) ? this.GetNode<IDocumentInfo>(parentID, null) : this.GetNode<IFolderInfo>(documentInfo.FolderID, null);


                // When the folder or parent document has no node yet, nothing is added. The
                // document appears later, when that container loads.
                if (nodeContainsDocument == null)
                {
                    return false;
                }

                return this.AddNewDocument(documentInfo, nodeContainsDocument) != null;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Decides whether an incoming change removes, adds, moves or refreshes a node. A document
        /// now in another archive is removed, and a document of this archive with no node is added.
        /// Otherwise its values are copied onto shortcut nodes, and without READ permission the
        /// document and its shortcuts are removed. A change of parent document or folder moves the
        /// node, and otherwise every cell is refreshed and the tag replaced.
        /// </summary>
        public bool UpdateDocument(IDocumentInfo documentInfo)
        {
            Dictionary<int, IDocumentInfo> currentDocs = new Dictionary<int, IDocumentInfo>();

            foreach (IDataDrivenInfo ci in this.Documents)
            {
                if (ci is IDocumentInfo)
                {
                    currentDocs[ci.ID] = ci as IDocumentInfo;
                }
            }

            if (currentDocs.ContainsKey(documentInfo.ID) && documentInfo.InfoID != currentDocs[documentInfo.ID].InfoID)
            {
                return RemoveDocument(documentInfo);
            }
            else if (!currentDocs.ContainsKey(documentInfo.ID) && documentInfo.InfoID == this.InfoDes.ID)
            {
                return this.AddDocument(documentInfo);
            }

            try
            {
                this.BeginUnboundLoad();
                bool hasPermission = Business.Security.Shared.RoleController.Instance.HasPermission(Business.DataDriven.DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID) && Business.Security.Shared.AccessControlListController.HasPermission(Authentication.Instance.LoggedOnUser, documentInfo.ModelId, documentInfo.AccessControlList, new string[] { "READ" });

                // Get Document Values for Shortcut dragging
                Dictionary<string, string> valueTexts = new Dictionary<string, string>();

                foreach (TreeListColumn column in this.Columns)
                {
                    valueTexts[column.FieldName] = this.ValueText(documentInfo, EntityUtil.GetAttribute(column.FieldName, documentInfo));
                }

                // For Document Shortcuts - the document values need to be copied to the shortcut, not the name or ID (changes title to shortcut zzzzz.doc etc)
                if (!(documentInfo is IDocumentShortcutInfo))
                {
                    // The ID, and the name when "cms.doc.shortcut.docname.retain" is set, are
                    // never copied onto shortcuts, so a shortcut keeps its own identity and
                    // possibly its own label.
                    List<string> guardedAttributes = new List<string>() { KnownDocumentAttributeRoles.ID };

                    if (Config.CMSConfigurationSettings.GetConfigBoolean("cms.doc.shortcut.docname.retain", false))
                    {
                        guardedAttributes.Add(KnownDocumentAttributeRoles.NAME);
                    }

                    foreach (TreeListColumn column in this.Columns)
                    {
                        IDataDrivenAttribute origAttribute = EntityUtil.GetAttribute(column.FieldName, documentInfo);

                        if (EntityUtil.IsAttribute(guardedAttributes, origAttribute, false))
                        {
                            continue;
                        }

                        valueTexts[column.FieldName] = this.ValueText(documentInfo, EntityUtil.GetAttribute(column.FieldName, documentInfo));
                    }

                    List<TreeListNode> shortcutNodes = this.ShortcutNodes(documentInfo);

                    if (shortcutNodes.Count != 0)
                    {
                        if (!hasPermission)
                        {
                            foreach (TreeListNode node in shortcutNodes)
                            {
                                node.ParentNode.Nodes.Remove(node);
                            }
                        }
                        else
                        {
                            foreach (TreeListColumn column in this.Columns)
                            {
                                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(column.FieldName, documentInfo);

                                if (EntityUtil.IsAttribute(guardedAttributes, attribute, false))
                                {
                                    continue;
                                }

                                foreach (TreeListNode node in shortcutNodes)
                                {
                                    IDocumentShortcutInfo documentShortcutInfo = node.Tag as IDocumentShortcutInfo;
                                    IDataDrivenAttribute shortcutTargetAttribute = EntityUtil.GetAttribute(column.FieldName, documentShortcutInfo);

                                    if (shortcutTargetAttribute == null)
                                    {
                                        continue;
                                    }

                                    // The target's value is written into the shortcut's own
                                    // attribute, so sorting and later formatting of the shortcut
                                    // row see the new value as well.
                                    shortcutTargetAttribute.Value = attribute.Value;

                                    node.SetValue(column.FieldName, valueTexts[column.FieldName]);
                                }
                            }
                        }
                    }
                }

                // Find the workspace
                TreeListNode docNode = this.GetNode<IDocumentInfo>(documentInfo.ID, null);
                TreeListNode folderNode = this.GetNode<IFolderInfo>(documentInfo.FolderID, null);

                // Walks up from the document's parent to its enclosing folder, passing any parent
                // documents. The result is compared with the folder the document now reports.
                TreeListNode currFolderNode = (docNode != null) ? docNode.ParentNode : null;

                // To handle when in flat sorting the parent node wont be the folder
                while (currFolderNode != null && !(currFolderNode.Tag is IFolderInfo))
                {
                    currFolderNode = currFolderNode.ParentNode;
                }

                // Security - only see what you are allowed
                if (!hasPermission)
                {
                    this.RemoveDocument(documentInfo);
                    return true;
                }

                // If doc exists and the folder doesnt 
                if (docNode != null && folderNode == null)
                {
                    this.RemoveDocument(documentInfo);
                }
                // If doc doesnt exist but folder does
                else if (docNode == null && folderNode != null && hasPermission)
                {
                    this.AddNewDocument(documentInfo, folderNode);
                    return true;
                }
                // if neither exist
                else if (docNode == null || folderNode == null)
                {
                    return false;
                }

                // When the parent document changed, the node moves under its folder or new parent
                // document. If that new container has no node, the document is left out of the
                // tree.
                if (documentInfo.ParentDocumentId != ((docNode.Tag as IDocumentInfo)?.ParentDocumentId))
                {
                    if (documentInfo.ParentDocumentId == InfoBase.INVALID_ID)
                    {
                        if (docNode.ParentNode != null)
                        {
                            docNode.ParentNode.Nodes.Remove(docNode);
                        }

                        TreeListNode newFolderNode = this.GetNode<IFolderInfo>(documentInfo.FolderID, null);

                        if (newFolderNode != null)
                        {
                            this.AddNewDocument(documentInfo, newFolderNode);
                            return true;
                        }
                    }
                    else
                    {
                        if (docNode.ParentNode != null)
                        {
                            docNode.ParentNode.Nodes.Remove(docNode);
                        }

                        TreeListNode newDocNode = this.GetNode<IDocumentInfo>(documentInfo.ParentDocumentId, null);

                        if (newDocNode != null)
                        {
                            this.AddNewDocument(documentInfo, newDocNode);
                            return true;
                        }
                    }
                }
                else if (!(currFolderNode == folderNode))
                {
                    if (docNode.ParentNode != null)
                    {
                        docNode.ParentNode.Nodes.Remove(docNode);
                    }

                    this.AddNewDocument(documentInfo, folderNode);
                    return true;
                }

                foreach (TreeListColumn column in this.Columns)
                {
                    docNode.SetValue(column.FieldName, valueTexts[column.FieldName]);
                }

                // Always Fresh
                docNode.Tag = documentInfo;
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
            finally
            {
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Removes the first document node with this ID and returns whether one was found. Only
        /// nodes with a parent are removed.
        /// </summary>
        public bool RemoveDocument(IDocumentInfo documentInfo)
        {
            TreeListNode node = this.GetNode<IDocumentInfo>(documentInfo.ID, null);

            if (node != null && node.ParentNode != null)
            {
                node.ParentNode.Nodes.Remove(node);
            }

            return node != null;
        }

        /// <summary>
        /// Already-present folders count as success. A top-level folder, with parent ID -1, is
        /// added at root level. Other folders are added only when their parent folder has a node;
        /// otherwise false is returned and the folder appears when the parent loads.
        /// </summary>
        public bool AddFolder(IFolderInfo folderInfo)
        {
            TreeListNode nodeExists = this.GetNode<IFolderInfo>(folderInfo.ID, null);

            if (nodeExists != null)
            {
                return true;
            }

            if (folderInfo.ParentFolderId == -1)
            {
                // nothing loaded? else ignore this - since its not in the folderInfo DB
                this.AddNewFolder(folderInfo, null);
                return true;
            }
            else
            {
                TreeListNode nodeExistsLocation = this.GetNode<IFolderInfo>(folderInfo.ParentFolderId, null);

                if (nodeExistsLocation == null)
                {
                    return false;
                }

                return this.AddNewFolder(folderInfo, nodeExistsLocation) != null;
            }
        }

        /// <summary>
        /// A folder whose parent changed is removed and added again under its new parent. The
        /// re-added node starts unloaded, and this returns false when the new parent has no node.
        /// Otherwise only the name cell and tag are updated, so loaded children stay.
        /// </summary>
        public bool UpdateFolder(IFolderInfo folderInfo)
        {
            TreeListNode nodeExists = this.GetNode<IFolderInfo>(folderInfo.ID, null);

            if (nodeExists == null)
            {
                return false;
            }

            if ((nodeExists.Tag is IFolderInfo) && (!((nodeExists.Tag as IFolderInfo).ParentFolderId == folderInfo.ParentFolderId)))
            {
                this.RemoveFolder(nodeExists.Tag as IFolderInfo);
                return this.AddFolder(folderInfo);
            }

            nodeExists.SetValue("Name", folderInfo.Name);
            // Always Overwrite
            nodeExists.Tag = folderInfo;

            return true;
        }

        /// <summary>
        /// Removes the node from its parent or from the root collection. It returns true even when
        /// no node was found.
        /// </summary>
        public bool RemoveFolder(IFolderInfo folderInfo)
        {
            TreeListNode node = this.GetNode<IFolderInfo>(folderInfo.ID, null);

            if (node != null && node.ParentNode != null)
            {
                node.ParentNode.Nodes.Remove(node);
            }
            else if (node != null)
            {
                this.Nodes.Remove(node);
            }

            return true;
        }

        /// <summary>
        /// Stops both event sinks and clears the loaded flag, so LoadExplorer rebuilds the root
        /// folders and creates new sinks.
        /// </summary>
        public bool ReloadForm(IDocumentInfo documentInfo)
        {
            this.loaded = false;

            if (this.eventSink != null)
            {
                this.eventSink.Stop();
                this.eventSink = null;
            }

            if (this.reloadSink != null)
            {
                this.reloadSink.Stop();
                this.reloadSink = null;
            }

            return this.LoadExplorer();
        }

        #endregion

        #region IDocumentEventControl Members

        /// <summary>
        /// Lets the event sink ask whether a window handle exists before it delivers changes
        /// through the control.
        /// </summary>
        bool IDocumentEventControl.IsHandleCreated
        {
            get
            {
                return this.IsHandleCreated;
            }
        }

        #endregion

        /// <summary>
        /// Menu entry for a folder that either follows a tree node or shows fixed text. The
        /// node-based form reads the node's current name each time the menu opens, so a renamed
        /// folder shows its new name.
        /// </summary>
        public class FolderOptionsMenuCommand : ExplorerMenuCommand
        {
            private TreeListNode folderNode = null;
            private string text = null;

            /// <summary>
            /// Keeps the node itself rather than its name, so later popups can read the current
            /// name.
            /// </summary>
            public FolderOptionsMenuCommand(TreeListNode folderNode)
            {
                this.folderNode = folderNode;
                this.Text = folderNode.GetDisplayText("Name");
                this.ImageIndex = CMSImageList.Instance.Folder;
            }

            /// <summary>
            /// Fixed-text form. The text is kept separately so OnPopupStart can restore it each
            /// time.
            /// </summary>
            public FolderOptionsMenuCommand(string text)
            {
                this.text = this.Text = text;
                this.ImageIndex = CMSImageList.Instance.Folder;
            }

            /// <summary>
            /// The setter ignores assigned states.
            /// </summary>
            public override ExplorerContextState ContextMenuCommandState
            {
                set { }
            }

            public override void OnPopupStart()
            {
                base.OnPopupStart();

                // The node's current Name text is used first, then the fixed text, then an empty
                // string.
                this.Text = (this.folderNode != null) ? this.folderNode.GetDisplayText("Name") : (text != null) ? text : string.Empty;
            }
        }
    }
}
