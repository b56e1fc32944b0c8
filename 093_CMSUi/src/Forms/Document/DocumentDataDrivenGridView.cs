/*
 * Shows a pageable, sortable grid of document records for one client, case or library entity,
 * taken from InfoDes, and keeps it in step with document change events. LoadDocuments fetches
 * pages from the document session and merges them into the grid by record ID. Add, update and
 * remove events arriving while another grid with a different entity ID is the active one are
 * queued with increasing timestamps. RunBacklog replays them in order once this grid becomes
 * active through focus, a key press, mouse entry or a paint. Selection, key presses and double
 * clicks build context menus, support type-ahead row search, open documents, and turn raw owner,
 * size, status and page-count values into display text.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Document.Ui;
using CMS.Ui;
using CMS.Ui.Archive;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.SnapIn;
using CMS.Ui.User;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Document
{
    /// <summary>
    /// Grid control for documents that also acts as the document event target and as its own field
    /// formatter. The constructor assigns FieldValue to this instance, so the grid calls
    /// GetFieldValue for cell text.
    /// </summary>
    public class DocumentDataDrivenGridView : DataDrivenGridView, IDocumentEventControl, DataDrivenGridView.IDataDrivenFieldValue
    {
        /// <summary>
        /// Setting the descriptor also updates the event sink and the drag-and-drop handler, and
        /// rebuilds the right-click menu that is shown before any row is selected.
        /// </summary>
        public IDDInfoDescriptor InfoDes {
            get { return eventSink.InfoDes; }
            set
            {
                // The event sink holds the descriptor, so the getter and setter go through it
                // rather than through a field of this class.
                eventSink.InfoDes = value;

                // Only the document-specific handler carries a descriptor; any other handler is
                // left unchanged.
                if (DragAndDropHandler is DocumentDataDrivenGridViewDragAndDropHandler) {
                    (DragAndDropHandler as DocumentDataDrivenGridViewDragAndDropHandler).InfoDes = value;
                }

                // The add-from-library command is always offered. The add-existing and add-email
                // commands need root folders, so they are only added for a valid ID that has at
                // least one root folder.
                ContextMenu menu = new ContextMenu();
                menu.MenuItems.Add(new CMS.Ui.DataDriven.MenuCommands.WrapperMenuCommand(new CMS.Ui.Forms.Document.GridView.AddFromLibraryMenuCommand(InfoDes)));

                if (value.ID != InfoBase.INVALID_ID)
                {
                    // Root folders are looked up by both entity ID and model ID, and the same list
                    // is passed to both folder-based commands.
                    List<IFolderInfo> folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(InfoDes.ID, InfoDes.ModelId);
                    if (folders.Count != 0)
                    {
                        menu.MenuItems.Add(new CMS.Ui.DataDriven.MenuCommands.WrapperMenuCommand(new CMS.Ui.Forms.Document.GridView.AddExistingMenuCommand(InfoDes, folders)));
                        menu.MenuItems.Add(new CMS.Ui.DataDriven.MenuCommands.WrapperMenuCommand(new CMS.Ui.Forms.Document.GridView.AddEmailMenuCommand(InfoDes, folders)));
                    }
                }

                RightClickOptions = menu;
            }
        }
        /// <summary>
        /// Builds the per-document menu commands in OnSelectedGridViewDocumentChanged. That method
        /// dereferences it without a null check, so it must be assigned before the selection
        /// changes.
        /// </summary>
        private IDocumentMenuFactory menuFactory = null;
        public IDocumentMenuFactory MenuFactory { get => menuFactory; set => menuFactory = value; }
        /// <summary>
        /// Optional preview pane. When it is set, it is given the document whenever exactly one
        /// document is selected.
        /// </summary>
        private DocumentPreviewControl preview = null;
        public DocumentPreviewControl Preview { get => preview; set => preview = value; }
        /// <summary>
        /// Holds the descriptor that InfoDes exposes. Dispose stops it and sets it to null.
        /// </summary>
        protected DocumentEventSink eventSink = null;
        /// <summary>
        /// Page numbers already fetched since the last page-0 load. LoadDocuments uses this list so
        /// a page is not requested twice.
        /// </summary>
        protected List<int> loadedPages = new List<int>();
        private CMS.Ui.Forms.Entity.PagingControl pagingControl = null;
        public CMS.Ui.Forms.Entity.PagingControl PagingControl { get => pagingControl; set => pagingControl = value; }
        /// <summary>
        /// Number of rows requested per page. With 50, page 2 starts at row offset 100.
        /// </summary>
        protected int pageSize = 50;
        public int PageSize { get => pageSize; set => pageSize = value; }
        /// <summary>
        /// Receives every non-modifier key press on a row. It defaults to HandleKeyDown, and the
        /// write-only property lets a host replace it.
        /// </summary>
        private Action<KeyEventArgs> keyDownHandler = null;
        public Action<KeyEventArgs> KeyDownHandler { set { keyDownHandler = value; } }
        /// <summary>
        /// Static, so it is shared by all instances: the entity ID of the grid that most recently
        /// became active. A grid whose InfoDes ID differs from it queues incoming events instead of
        /// applying them. Dispose resets it, so the next grid to be focused or painted replays its
        /// backlog.
        /// </summary>
        private static int CurrentlyActive = InfoBase.INVALID_ID;
        public DocumentEventSink EventSink { get => eventSink; set => eventSink = value; }
        /// <summary>
        /// Every read rebuilds the list from the current selection, keeps only document records,
        /// and passes them with the visible column names to DownloadDocuments. The list returned by
        /// that call is what this property yields.
        /// </summary>
        public List<IDocumentInfo> SelectedDocuments
        {
            get
            {
                List<IDocumentInfo> documents = new List<IDocumentInfo>();

                foreach (IDataDrivenInfo info in SelectedDataDrivenInfos)
                {
                    if (info is IDocumentInfo) { documents.Add(info as IDocumentInfo); }
                }

                List<string> attributes = new List<string>();
                foreach (IDataDrivenAttributeModel model in VisibleAttributeModels)
                {
                    attributes.Add(model.Name);
                }

                // downloadCache is passed by reference so entries are kept across successive reads
                // of this property.
                return DocumentExplorerTreeListControl.DownloadDocuments(documents, ref downloadCache, attributes);
            }
        }
        /// <summary>
        /// Cache owned by this grid and handed to DownloadDocuments on every SelectedDocuments
        /// read.
        /// </summary>
        private ConcurrentDictionary<int, long> downloadCache = new ConcurrentDictionary<int, long>();
        /// <summary>
        /// Type-ahead buffer for HandleKeyDown. Null means no search is in progress.
        /// </summary>
        private StringBuilder keyDownBuilder = null;
        /// <summary>
        /// Time the current type-ahead buffer was started. HandleKeyDown starts a new buffer once a
        /// second has passed since then.
        /// </summary>
        private DateTime keyDownLastWrite = DateTimeUtil.MIN_VALUE;
        /// <summary>
        /// Names of the attributes currently shown as columns. OnColumnChanged compares against it
        /// to decide whether a newly shown column still needs its values fetched.
        /// </summary>
        private List<string> visibleAttributes = new List<string>();
        /// <summary>
        /// Re-entrancy guard, so a sort started by DoSortByColumn does not trigger another
        /// server-side sort.
        /// </summary>
        private bool sorting = false;
        /// <summary>
        /// Assigning records also fills the location column when it exists, working out a client,
        /// case or library name for every row from its FSID and INFOID attributes.
        /// </summary>
        public override List<IDataDrivenInfo> DataDrivenInfos
        {
            get => base.DataDrivenInfos;
            set
            {
                // The wait cursor is restored in finally, even when the name lookups throw. Errors
                // are shown to the user, not rethrown.
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    // set the DataDriven info
                    base.DataDrivenInfos = value;

                    // First pass over the records: collect the distinct IDs whose names are
                    // needed, so each kind of descriptor is fetched in one batched call.
                    if (LocationColumn)
                    {
                        Dictionary<int, string> clientNames = new Dictionary<int, string>();
                        Dictionary<int, string> caseNames = new Dictionary<int, string>();
                        Dictionary<int, string> libraryNames = new Dictionary<int, string>();

                        foreach (IDataDrivenInfo info in value)
                        {
                            IDataDrivenAttribute fsid = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.FSID, info);
                            IDataDrivenAttribute infoId = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.INFOID, info);

                            // Records without both ID attributes get no location text.
                            if (fsid == null || fsid.Value == null || infoId == null || infoId.Value == null) { continue; }

                            int fsidValue = (int)fsid.Value;
                            int infoIdValue = (int)infoId.Value;

                            // When FSID equals INFOID, the record sits directly under the entity:
                            // a library if the library cache knows the ID, otherwise a client.
                            // When they differ, FSID names the client and INFOID names the case.
                            // Names are stored as null first and filled in from the descriptor
                            // calls.
                            if (fsidValue == infoIdValue && DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(fsidValue)) { libraryNames[fsidValue] = DocumentLibraryUtil.Instance.LibraryCache[fsidValue].Name; }
                            else if (fsidValue == infoIdValue) { clientNames[fsidValue] = null; }
                            else
                            {
                                clientNames[fsidValue] = null;
                                caseNames[infoIdValue] = null;
                            }
                        }

                        // The descriptor service is not called when there is nothing to look up,
                        // and IDs with no returned descriptor keep a null name.
                        List<IClientInfoDescriptor> clientDescriptors = clientNames.Count == 0 ? new List<IClientInfoDescriptor>() : ClientMgmtSessionSingleton.Session.GetClientDescriptors(new List<int>(clientNames.Keys));
                        foreach (IClientInfoDescriptor descriptor in clientDescriptors)
                        {
                            clientNames[descriptor.ID] = descriptor.Name;
                        }

                        List<ICaseInfoDescriptor> caseDescriptors = clientNames.Count == 0 ? new List<ICaseInfoDescriptor>() : DDCaseMgmtSession.Session.GetCaseDescriptors(new List<int>(caseNames.Keys));
                        foreach (ICaseInfoDescriptor descriptor in caseDescriptors)
                        {
                            caseNames[descriptor.ID] = descriptor.Name;
                        }

                        // Second pass over the grid rows that the base setter just built, writing
                        // each row's location text into the unbound column.
                        List<DataDrivenInfoGridRow> rows = new List<DataDrivenInfoGridRow>(dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>);
                        foreach (DataDrivenInfoGridRow row in rows)
                        {
                            IDataDrivenInfo info = row.GetInfo();
                            IDataDrivenAttribute fsid = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.FSID, info);
                            IDataDrivenAttribute infoId = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.INFOID, info);

                            if (fsid == null || fsid.Value == null || infoId == null || infoId.Value == null) { continue; }

                            int fsidValue = (int)fsid.Value;
                            int infoIdValue = (int)infoId.Value;

                            string location = string.Empty;

                            // Example: FSID 10 with client "ClientX" and INFOID 20 with case
                            // "CaseY" gives "ClientX\CaseY". If the client name is unknown, the
                            // result is just "CaseY", with no leading backslash.
                            if (fsidValue == infoIdValue && DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(fsidValue)) { location = libraryNames[fsidValue]; }
                            else if (fsidValue == infoIdValue && clientNames.ContainsKey(fsidValue) && clientNames[fsidValue] != null) { location = clientNames[fsidValue]; }
                            else
                            {
                                StringBuilder builder = new StringBuilder();

                                if (clientNames.ContainsKey(fsidValue) && clientNames[fsidValue] != null) { builder.Append(clientNames[fsidValue]); }
                                if (caseNames.ContainsKey(infoIdValue) && caseNames[infoIdValue] != null)
                                {
                                    if (builder.Length != 0) { builder.Append("\\"); }
                                    builder.Append(caseNames[infoIdValue]);
                                }

                                location = builder.ToString();
                            }

                            // column stores the reference to the new location string
                            row.SetFieldValue(locationColumnFieldName, location);
                        }
                    }
                }
                catch (Exception e) { MessageBox.Show(e.Message); }
                finally { Cursor.Current = Cursors.Default; }
            }
        }
        /// <summary>
        /// Field name that the unbound location column is bound to. Rows store their location text
        /// under this key.
        /// </summary>
        public static readonly string locationColumnFieldName = "_LocationColumn_";
        /// <summary>
        /// True once the unbound location column exists. Any assignment creates it on first use and
        /// leaves it hidden and read-only; the assigned value itself is not read.
        /// </summary>
        public bool LocationColumn { 
            get { return locationColumn != null; }
            set
            {
                if (locationColumn == null)
                {
                    locationColumn = dataDrivenGridView.Columns.AddField(locationColumnFieldName);
                    locationColumn.Caption = "Location";
                    locationColumn.UnboundType = UnboundColumnType.String;
                }

                locationColumn.Visible = false;
                locationColumn.OptionsColumn.AllowEdit = false;
            }
        }
        /// <summary>
        /// Field name that the unbound folder-path column is bound to.
        /// </summary>
        public static readonly string pathColumnFieldName = "_PathColumn_";
        /// <summary>
        /// True once the unbound path column exists. Any assignment creates it on first use and
        /// leaves it hidden and read-only. When it exists, AddDataDrivenInfos refreshes its values.
        /// </summary>
        public bool PathColumn
        {
            get { return pathColumn != null; }
            set
            {
                if (pathColumn == null)
                {
                    pathColumn = dataDrivenGridView.Columns.AddField(pathColumnFieldName);
                    pathColumn.Caption = "Path";
                    pathColumn.UnboundType = UnboundColumnType.String;
                }

                pathColumn.Visible = false;
                pathColumn.OptionsColumn.AllowEdit = false;
            }
        }
        /// <summary>
        /// Created lazily by the LocationColumn setter; null means the location column is not in
        /// use.
        /// </summary>
        private GridColumn locationColumn = null;
        private GridColumn pathColumn = null;
        private bool nonPEDocStore = false;
        /// <summary>
        /// Counter that increases by one for every queued add, update or remove. It serves as the
        /// key in the three backlog dictionaries, so replay can follow arrival order.
        /// </summary>
        private int timestamp = 0;
        /// <summary>
        /// Backlog of events queued while this grid is inactive, keyed by timestamp. RunBacklog
        /// swaps all three dictionaries out under a lock on the current adds instance.
        /// </summary>
        private Dictionary<int, IDocumentInfo> adds = new Dictionary<int, IDocumentInfo>();
        private Dictionary<int, IDocumentInfo> updates = new Dictionary<int, IDocumentInfo>();
        private Dictionary<int, IDocumentInfo> removes = new Dictionary<int, IDocumentInfo>();
        /// <summary>
        /// Setup failures are logged rather than thrown, so the control can still be created.
        /// </summary>
        public DocumentDataDrivenGridView()
            : base()
        {
            try
            {
                CustomInitializeComponent();
                // Records whether the master document session reports integration mode as enabled.
                nonPEDocStore = Business.Doc.DocumentMgmtSessionSingleton.MasterSession.IntegrationModeEnabled();

            }
            catch (Exception ex) { CMSLogger.Logger.Error(ex); }
        }

        /// <summary>
        /// Sets the initial columns: the name attribute first, then every document attribute that
        /// either belongs to an attribute group and has a UI control class name, or matches one of
        /// the six listed roles. It also hooks the grid, selection, key and column events. The
        /// event sink is created with the SynchronizationContext of the thread constructing the
        /// control.
        /// </summary>
        private void CustomInitializeComponent()
        {
            ImageFactory = new DocumentDataDrivenGridViewImageFactory();
            DragAndDropHandler = new DocumentDataDrivenGridViewDragAndDropHandler();

            List<IDataDrivenAttributeModel> initialAttributes = new List<IDataDrivenAttributeModel>();
            List<string> attributeGroupRoles = new List<string>
            { 
                KnownDocumentAttributeRoles.NAME, 
                KnownDocumentAttributeRoles.CREATED, 
                KnownDocumentAttributeRoles.MODIFIED,
                KnownDocumentAttributeRoles.SIZE,
                KnownDocumentAttributeRoles.OWNER,
                KnownDocumentAttributeRoles.PAGECOUNT
            };

            IDataDrivenAttributeModel nameModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT), false);
            if (nameModel != null) { initialAttributes.Add(nameModel); }

            foreach (IDataDrivenAttributeModel attributeModel in DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT).AttributeModels)
            {
                if (attributeModel == nameModel) { continue; }
                if (!(!string.IsNullOrEmpty(attributeModel.AttributeGroup) && attributeModel.UiControl != null && !string.IsNullOrEmpty(attributeModel.UiControl.ClassName)) && !EntityUtil.IsAttribute(attributeGroupRoles, attributeModel, false)) { continue; }

                initialAttributes.Add(attributeModel);
            }
            AttributeModels = initialAttributes;

            dataDrivenGridView.StartSorting += DataDrivenGridView_StartSorting;
            SelectionChanged += OnSelectedGridViewDocumentChanged;
            RowDoubleClicked += OnSelectedGridViewDocumentDoubleClicked;
            dataDrivenGridControl.MouseEnter += DataDrivenGridControl_MouseEnter;
            dataDrivenGridControl.KeyDown += DataDrivenGridControl_KeyDown;
            dataDrivenGridControl.GotFocus += DataDrivenGridControl_GotFocus;
            RowKeyDown += OnSelectedGridViewDocumentKeyDown;
            ColumnVisibleChanged += OnColumnChanged;

            keyDownHandler = HandleKeyDown;

            eventSink = new DocumentEventSink(this, null, SynchronizationContext.Current, false);
            FieldValue = this;
        }

        /// <summary>
        /// Runs the base load, then drops any grouping when preferences are in use, and captures
        /// the visible column names as the starting point for OnColumnChanged.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                // Ungrouping goes column by column, because only columns found in GroupedColumns
                // are ungrouped.
                if (usePreferences && dataDrivenGridView.GroupedColumns.Count != 0)
                {
                    for (int i = 0; i < dataDrivenGridView.Columns.Count; ++i)
                    {
                        if (dataDrivenGridView.GroupedColumns.Contains(dataDrivenGridView.Columns[i])) { dataDrivenGridView.Columns[i].UnGroup(); }
                    }
                }

                // A fresh list is built here, so columns shown by restored preferences count as
                // already fetched.
                visibleAttributes = new List<string>();
                foreach (IDataDrivenAttributeModel model in VisibleAttributeModels)
                {
                    visibleAttributes.Add(model.Name);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Reloads from page 0 with the current sort attribute and direction. F5 uses it as a
        /// refresh.
        /// </summary>
        public void LoadDocuments(int page) { LoadDocuments(page, SortAttribute.Name, SortAscending); }

        /// <summary>
        /// Grid sort hook. It works out which header was clicked and, except for the three excluded
        /// columns, may reload the data sorted on the server.
        /// </summary>
        private void DataDrivenGridView_StartSorting(object sender, EventArgs e)
        {
            // The flag is cleared in finally, so an exception or early return cannot leave sorting
            // blocked.
            if (sorting) { return; }

            try
            {
                sorting = true;
                // The cursor position is turned into a point on this control and hit-tested
                // against the grid view. A point of (0,0) is treated as no usable position.
                Point pt = this.PointToClient(Cursor.Position);
                if (pt == Point.Empty)
                    return;

                GridHitInfo info = dataDrivenGridView.CalcHitInfo(pt);
                // Only a click that lands on a column header takes part. The document date, e-mail
                // date and size columns are left to the grid's own sorting.
                if (info.InColumn && info.Column != null && info.Column.Name != "colDocumentDate" && info.Column.Name != "colEmailDate" && info.Column.Name != "colSize") { DoSortByColumn(info.Column); }
            }
            finally { sorting = false; }
        }

        /// <summary>
        /// Sorts the loaded documents on the server by reloading from page 0 with as many rows as
        /// are currently shown, in the column's sort direction.
        /// </summary>
        public void DoSortByColumn(GridColumn column)
        {
            // Only columns backed by an attribute model can be sorted on the server.
            if (!columnModels.ContainsKey(column)) { return; }

            try
            {
                dataDrivenGridView.BeginUpdate();

                IDataDrivenAttributeModel model = columnModels[column];

                // A server sort needs an entity descriptor plus an SQL class name and SQL column
                // name for the attribute. Without them, the grid's own sort stands.
                if (InfoDes == null || model.SqlClass == null || String.IsNullOrWhiteSpace(model.SqlClass.ClassName) || String.IsNullOrWhiteSpace(model.SqlName)) { return; }

                // When every row is already loaded, no reload happens. Otherwise, with 120 of 500
                // rows shown, page 0 is reloaded with 120 rows, so the sorted view keeps the same
                // number of rows. EndUpdate in finally also runs on the early return above,
                // balancing BeginUpdate.
                if (Rows.Count != PagingControl.TotalRows) { LoadDocuments(0, column.FieldName, column.SortOrder == ColumnSortOrder.Ascending, Rows.Count); }
            }
            catch (Exception ex) {  CMSLogger.Logger.Error(ex); }
            finally { dataDrivenGridView.EndUpdate(); }
        }

        /// <summary>
        /// Keeps visibleAttributes in step with the column chooser. When a column that was not
        /// loaded before becomes visible, its attribute is fetched for every loaded document
        /// without reloading any page.
        /// </summary>
        private void OnColumnChanged(GridColumn column)
        {
            if (column == null) { return; }

            // Hiding a column removes its name, so showing it again fetches fresh values.
            if (!column.Visible && visibleAttributes.Contains(column.FieldName, StringComparer.CurrentCultureIgnoreCase))
            {
                visibleAttributes.Remove(column.FieldName);
            }
            else if (column.Visible && !visibleAttributes.Contains(column.FieldName, StringComparer.CurrentCultureIgnoreCase))
            {
                Cursor.Current = Cursors.WaitCursor;

                visibleAttributes.Add(column.FieldName);

                // Only attributes with an SQL name can be queried; others are just recorded as
                // visible.
                IDataDrivenAttributeModel columnModel = EntityUtil.GetAttribute(column.FieldName, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT), false);
                if (columnModel != null && !string.IsNullOrWhiteSpace(columnModel.SqlName))
                { 
                    // don't reload pages
                    List<DDQueryParameter> parameters = new List<DDQueryParameter>();
                    // Maps document ID to the loaded record, so the fetched values can be copied
                    // into the instances the grid already holds.
                    Dictionary<int, IDocumentInfo> originalDictionary = new Dictionary<int, IDocumentInfo>();
                    foreach (IDocumentInfo info in DataDrivenInfos)
                    {
                        parameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.ID, info.ID, " OR ", " = "));
                        originalDictionary[info.ID] = info;
                    }
                    
                    List<IDataDrivenInfo> infos = new List<IDataDrivenInfo>();
                    // The ID conditions, joined with OR, are sent in batches of at most
                    // DDQueryParameter.MAX_PARAMETERS, each batch asking only for this column's
                    // attribute.
                    while (parameters.Count != 0)
                    {
                        List<DDQueryParameter> current = new List<DDQueryParameter>();
                        // The batch length also limits the RemoveRange below, so every parameter
                        // is sent exactly once.
                        for (int i = 0; i < DDQueryParameter.MAX_PARAMETERS && i < parameters.Count; ++i) { current.Add(parameters[i]); }
                        parameters.RemoveRange(0, current.Count);

                        infos.AddRange(EntityUtil.Instance.FindInfo(KnownDataDrivenEntities.DOCUMENT, current, new List<string> { column.FieldName }));
                    }

                    // Fetched records whose ID was not loaded, or that lack the attribute, are
                    // skipped. Matches overwrite the value on the loaded record.
                    foreach (IDataDrivenInfo retrievedInfo in infos)
                    {
                        IDataDrivenAttribute retrievedValue = EntityUtil.GetAttribute(column.FieldName, retrievedInfo);
                        if (retrievedValue == null || !originalDictionary.ContainsKey(retrievedInfo.ID)) { continue; }

                        IDataDrivenAttribute originalValue = EntityUtil.GetAttribute(retrievedValue.Model.Name, originalDictionary[retrievedInfo.ID]);
                        if (originalValue == null) { continue; }

                        originalValue.Value = retrievedValue.Value;
                    }

                    // The grid is refreshed only when at least one record came back.
                    if (infos.Count != 0) { UpdateDataDrivenInfos(new List<IDataDrivenInfo>(originalDictionary.Values)); }

                    Cursor.Current = Cursors.WaitCursor;
                }
            }
        }

        /// <summary>
        /// Bare Ctrl, Shift and Alt presses are ignored. Every other key goes to keyDownHandler,
        /// which is HandleKeyDown unless a host replaced it.
        /// </summary>
        private void OnSelectedGridViewDocumentKeyDown(List<IDataDrivenInfo> infos, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Menu) { return; }

            keyDownHandler(e);
        }

        /// <summary>
        /// On each selection change, opens the preview for a single selection and rebuilds the
        /// context menu from the menu factory's commands for the first selected document.
        /// </summary>
        private void OnSelectedGridViewDocumentChanged(List<IDataDrivenInfo> infos)
        {
            List<IDocumentInfo> selectedDocuments = SelectedDocuments;
            // The preview is opened before the empty check, but only for exactly one document.
            if (selectedDocuments.Count == 1 && preview != null) { preview.OpenPreview(selectedDocuments[0]); }
            if (selectedDocuments.Count == 0) { return; }

            // When the factory returns no commands, the menu built earlier is kept as it is.
            List<CMSMenuCommand> commands = menuFactory.InfoMenuCommands(selectedDocuments[0]);
            if (commands.Count == 0) { return; }

            // With an entity descriptor, the add commands go in front. With root folders the order
            // is [AddFromLibrary, AddExisting, AddEmail, Separator, factory commands…]; without
            // them it is [AddFromLibrary, Separator, …].
            if (InfoDes != null)
            {
                commands.Insert(0, new Ui.Forms.Document.GridView.AddFromLibraryMenuCommand(InfoDes));

                List<IFolderInfo> folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(InfoDes.ID);
                if (folders.Count != 0)
                {
                    commands.Insert(1, new Ui.Forms.Document.GridView.AddExistingMenuCommand(InfoDes, folders));
                    commands.Insert(2, new Ui.Forms.Document.GridView.AddEmailMenuCommand(InfoDes, folders));
                }

                commands.Insert(folders.Count != 0 ? 3 : 1, new SeparatorMenuCommand());
            }
            else if (InfoDes == null && selectedDocuments.Count == 1)
            {
                // With no entity and a single document, a locate command plus a separator go
                // first, but only if the document's InfoID converts to a descriptor.
                IDDInfoDescriptor descriptor = ConvertUtil.ToDescriptor(selectedDocuments[0].InfoID);
                if (descriptor != null)
                {
                    commands.Insert(0, new CMS.Ui.Archive.Beta.MenuCommands.LocateDocumentMenuCommand(new List<Ui.Doc.InfoDocument> { new Ui.Doc.InfoDocument(descriptor, selectedDocuments[0]) }));
                    commands.Insert(1, new SeparatorMenuCommand());
                }
            }

            ContextMenu menu = new ContextMenu();

            List<IDocumentInfo> documents = infos.ConvertAll<IDocumentInfo>(x => x as IDocumentInfo);
            // Snap-in commands are merged in only for an entity that is not locked down. Otherwise
            // the command list is used as built.
            List<CMSMenuCommand> adjustedCommands = InfoDes != null && !InfoSecurityLockdown.Instance.IsLockedDown(InfoDes.ModelId, InfoDes.ID) ? SnapInManager.Instance.GetSnapInMenuCommands(documents, commands) : commands;

            foreach (CMSMenuCommand command in adjustedCommands)
            {
                CMS.Ui.DataDriven.MenuCommands.WrapperMenuCommand wrapper = new CMS.Ui.DataDriven.MenuCommands.WrapperMenuCommand(command);
                // Each command is wrapped as a menu item, and its enabled state is copied so
                // disabled commands stay disabled in the menu.
                wrapper.Enabled = command.Enabled;

                menu.MenuItems.Add(wrapper);
            }

            RightClickOptions = menu;
        }

        /// <summary>
        /// A double click opens every double-clicked record that is a document, ignoring all other
        /// record types.
        /// </summary>
        private void OnSelectedGridViewDocumentDoubleClicked(List<IDataDrivenInfo> infos)
        {
            List<IDocumentInfo> documents = new List<IDocumentInfo>();

            foreach (IDataDrivenInfo info in infos)
            {
                if (info is IDocumentInfo) { documents.Add(info as IDocumentInfo); }
            }

            DoDocumentOpen(documents);
        }

        /// <summary>
        /// Stops event delivery before disposing, and clears the shared active ID so another grid
        /// can become active and replay its backlog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (eventSink != null)
            {
                eventSink.Stop();
                eventSink = null;
            }

            CurrentlyActive = InfoBase.INVALID_ID;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each activation path (focus, key press, mouse entry, paint) makes this grid's entity the
        /// active one and replays the queued events. If it is already active, the call returns at
        /// once.
        /// </summary>
        private void DataDrivenGridControl_GotFocus(object sender, EventArgs e)
        {
            if (InfoDes != null)
            {
                // If InfoDes is null, this check is skipped and RunBacklog runs every time.
                if (CurrentlyActive == InfoDes.ID) { return; }
                CurrentlyActive = InfoDes.ID;
            }

            RunBacklog();
        }

        /// <summary>
        /// Same activation rule as on focus: the first key press after another entity was active
        /// replays this grid's backlog.
        /// </summary>
        private void DataDrivenGridControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (InfoDes != null)
            {
                if (CurrentlyActive == InfoDes.ID) { return; }
                CurrentlyActive = InfoDes.ID;
            }

            RunBacklog();
        }

        /// <summary>
        /// Same activation rule: moving the mouse over the grid is enough to replay its backlog.
        /// </summary>
        private void DataDrivenGridControl_MouseEnter(object sender, EventArgs e)
        {
            if (InfoDes != null)
            {
                if (CurrentlyActive == InfoDes.ID) { return; }
                CurrentlyActive = InfoDes.ID;
            }

            RunBacklog();
        }

        /// <summary>
        /// The base paint runs first. Becoming visible counts as activation for the backlog.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (InfoDes != null)
            {
                if (CurrentlyActive == InfoDes.ID) { return; }
                CurrentlyActive = InfoDes.ID;
            }
            
            RunBacklog();
        }

        /// <summary>
        /// Same activation rule when the control itself, not only the inner grid, receives focus.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (InfoDes != null)
            {
                if (CurrentlyActive == InfoDes.ID) { return; }
                CurrentlyActive = InfoDes.ID;
            }

            RunBacklog();
        }

        /// <summary>
        /// Applies the events queued while this grid was inactive. It is called after
        /// CurrentlyActive has been set to this grid's ID, so the Add, Update and Remove calls
        /// apply changes directly instead of queuing them again.
        /// </summary>
        private void RunBacklog()
        {
            Dictionary<int, IDocumentInfo> localAdds = null;
            Dictionary<int, IDocumentInfo> localUpdates = null;
            Dictionary<int, IDocumentInfo> localRemoves = null;

            // The backlog dictionaries are replaced by empty ones under the lock, so events
            // arriving during replay go into the new set instead of the one being read.
            lock(adds)
            {
                localAdds = adds;
                localUpdates = updates;
                localRemoves = removes;

                adds = new Dictionary<int, IDocumentInfo>();
                updates = new Dictionary<int, IDocumentInfo>();
                removes = new Dictionary<int, IDocumentInfo>();
            }

            // only pick the most recent for an id
            Dictionary<int, List<int>> idsToTime = new Dictionary<int, List<int>>();
            // Groups update timestamps by document ID.
            foreach (int key in localUpdates.Keys)
            {
                if (!idsToTime.ContainsKey(localUpdates[key].ID)) { idsToTime[localUpdates[key].ID] = new List<int>(); }
                idsToTime[localUpdates[key].ID].Add(key);
            }

            Dictionary<int, IDocumentInfo> updatedUpdates = new Dictionary<int, IDocumentInfo>();
            // Only the latest update per document is kept. For updates {3: A, 5: B, 7: A}, the
            // result is {5: B, 7: A}.
            foreach (int id in idsToTime.Keys)
            {
                List<int> times = idsToTime[id];
                times.Sort();

                updatedUpdates[times[times.Count - 1]] = localUpdates[times[times.Count - 1]];
            }
            localUpdates = updatedUpdates;

            // Nothing was queued, so the grid is left untouched.
            if (localAdds.Count == 0 && localUpdates.Count == 0 && localRemoves.Count == 0) { return; }

            try
            {
                Cursor.Current = Cursors.Default;

                Dictionary<int, IDocumentInfo> allInfo = new Dictionary<int, IDocumentInfo>();

                // Timestamps are unique across all three dictionaries, so they merge without
                // collisions into one timeline.
                List<Dictionary<int, IDocumentInfo>> dictionaries = new List<Dictionary<int, IDocumentInfo>> { localAdds, localUpdates, localRemoves };
                foreach(Dictionary<int, IDocumentInfo> dictionary in dictionaries)
                {
                    foreach (int key in dictionary.Keys) { allInfo[key] = dictionary[key]; }
                }

                List<int> sortedTimeStamps = new List<int>(allInfo.Keys);
                sortedTimeStamps.Sort();

                // Replays in timestamp order, so an add followed by a remove of the same document
                // ends with the document removed.
                foreach (int key in sortedTimeStamps)
                {
                    if (localAdds.ContainsKey(key)) { AddDocument(allInfo[key]); }
                    if (localUpdates.ContainsKey(key)) { UpdateDocument(allInfo[key]); }
                    if (localRemoves.ContainsKey(key)) { RemoveDocument(allInfo[key]); }
                }
            }
            catch (Exception e) { CMSLogger.Logger.Error(e); }
            finally { Cursor.Current = Cursors.Default; }
        }

        /// <summary>
        /// Returns true without changing anything when there is no entity. For a valid entity that
        /// is not the active one, the document is queued. Otherwise it is added or merged at once.
        /// </summary>
        public bool AddDocument(IDocumentInfo documentInfo)
        {
            if (InfoDes == null) { return true; }

            if (InfoDes.ID != InfoBase.INVALID_ID && CurrentlyActive != InfoDes.ID)
            {
                int current = timestamp++;
                adds[current] = documentInfo;
                return true;
            }

            // The result comes from AddDataDrivenInfos, which is true only when a new row was
            // created.
            return AddDataDrivenInfos(new List<IDataDrivenInfo> { documentInfo });
        }

        /// <summary>
        /// Queues the update while inactive. Otherwise it checks the document against the loaded
        /// rows to decide whether to remove it, add it or update it.
        /// </summary>
        public bool UpdateDocument(IDocumentInfo documentInfo)
        {
            if (InfoDes == null) { return true; }

            if (InfoDes != null && InfoDes.ID != InfoBase.INVALID_ID && CurrentlyActive != InfoDes.ID)
            {
                int current = timestamp++;
                updates[current] = documentInfo;
                return true;
            }

            // Builds an ID lookup of the loaded documents to compare against the incoming version.
            Dictionary<int, IDocumentInfo> allInfo = new Dictionary<int, IDocumentInfo>();
            foreach (IDataDrivenInfo retrieved in DataDrivenInfos)
            {
                if (!(retrieved is IDocumentInfo)) { continue; }

                allInfo[retrieved.ID] = retrieved as IDocumentInfo;
            }

            // A loaded document whose InfoID differs from the loaded copy's is removed from this
            // grid.
            if (allInfo.ContainsKey(documentInfo.ID) && documentInfo.InfoID != allInfo[documentInfo.ID].InfoID) { return RemoveDocument(documentInfo); }
            // A document that is not loaded yet but belongs to this entity is added instead of
            // updated.
            if (!allInfo.ContainsKey(documentInfo.ID) && documentInfo.InfoID == InfoDes.ID) { return AddDocument(documentInfo); }

            // Everything else goes to the base update. A false result is passed on without
            // refreshing the menu.
            if (!UpdateDataDrivenInfos(new List<IDataDrivenInfo> { documentInfo })) { return false; }

            // When the updated document is selected, the menu and preview are rebuilt so they show
            // its new state.
            List<IDataDrivenInfo> selected = SelectedDataDrivenInfos;
            if (selected.Contains(documentInfo)) { OnSelectedGridViewDocumentChanged(selected); }

            return true;
        }

        /// <summary>
        /// Queues the removal when this grid's valid entity is not the active one. Otherwise the
        /// row is removed right away.
        /// </summary>
        public bool RemoveDocument(IDocumentInfo documentInfo)
        {
            if (InfoDes != null && InfoDes.ID != InfoBase.INVALID_ID && CurrentlyActive != InfoDes.ID)
            {
                int current = timestamp++;
                removes[current] = documentInfo;
                return true;
            }

            return RemoveDataDrivenInfos(new List<IDataDrivenInfo> { documentInfo });
        }

        /// <summary>
        /// Folder events have no effect on this grid. All three folder handlers return true.
        /// </summary>
        public bool AddFolder(IFolderInfo folderInfo)
        {
            return true;
        }

        public bool UpdateFolder(IFolderInfo folderInfo)
        {
            return true;
        }

        public bool RemoveFolder(IFolderInfo folderInfo)
        {
            return true;
        }

        /// <summary>
        /// Loads one page of the entity's documents with the given sort. loadedCount, when
        /// positive, replaces the page size; DoSortByColumn uses it to reload the rows already
        /// shown. Only the visible attributes are fetched.
        /// </summary>
        public virtual void LoadDocuments(int page, string attribute, bool ascending, int loadedCount = -1)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Page 0 starts over: the page bookkeeping and all existing rows are cleared.
                if (page == 0)
                {
                    loadedPages = new List<int>();
                    RemoveDataDrivenInfos();
                }

                // A page already loaded since the last reset is not fetched again.
                if (loadedPages.Contains(page)) { return; }
                loadedPages.Add(page);

                // The offset is page times pageSize, whatever count is used. Page 3 with pageSize
                // 50 asks for rows 150 to 199.
                DataDrivenPageDetail pageDetail = new DataDrivenPageDetail(page * pageSize, loadedCount > 0 ? loadedCount : pageSize, -1, attribute, ascending);
                
                List<DDQueryParameter> queryParameters = new List<DDQueryParameter>();
                queryParameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.INFOID, InfoDes.ID));

                List<string> visibleAttributes = new List<string>();
                foreach (IDataDrivenAttributeModel model in VisibleAttributeModels)
                {
                    visibleAttributes.Add(model.Name);
                }

                // The query filters on the entity's INFOID, and the results are merged into the
                // grid by record ID.
                DataDrivenPagedCollection<IDocumentInfo> documents = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(queryParameters, visibleAttributes, pageDetail, false, true);
                AddDataDrivenInfos(documents.Values.ToList<IDataDrivenInfo>());

                // Work done only on a fresh load: aggregated client documents, selecting the first
                // row, and setting up paging.
                if (page == 0)
                {
                    // For a client, documents of its aggregated entity are also added, fetched in
                    // full without paging.
                    if (InfoDes is IClientInfoDescriptor)
                    {
                        IDataDrivenInfo aggregatedInfo = EntityUtil.GetAggregatedEntity(ClientMgmtSessionSingleton.Session.GetClientByID(InfoDes.ID));

                        if (aggregatedInfo != null)
                        {
                            queryParameters = new List<DDQueryParameter>();
                            queryParameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.INFOID, aggregatedInfo.ID));

                            DataDrivenPagedCollection<IDocumentInfo> aggregatedDocuments = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(queryParameters, visibleAttributes, null, false, true);
                            AddDataDrivenInfos(aggregatedDocuments.Values.ToList<IDataDrivenInfo>());
                        }
                    }

                    // After a fresh load, the first row is selected and scrolled into view.
                    if (dataDrivenGridControl.DataSource != null && (dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>).Count != 0)
                    {
                        dataDrivenGridView.SelectRows(0, 0);
                        dataDrivenGridView.MakeRowVisible(0);
                    }

                    // The paging control is only set up when the server reports more rows than
                    // were returned. The new Id marks a new paging sequence.
                    if (documents.HasMore)
                    {
                        pagingControl.Id = System.Guid.NewGuid();
                        pagingControl.TotalRows = documents.TotalRows;
                        pagingControl.PageSize = documents.MaxRows;
                        pagingControl.TotalPages = documents.TotalRows / documents.MaxRows + (documents.TotalRows % documents.Values.Count == 0 ? 0 : 1);
                    }
                }
            }
            finally { Cursor.Current = Cursors.Default; }
        }

        /// <summary>
        /// Merges records into the grid by ID. Existing rows take the new record, unknown IDs
        /// become new rows, and the scroll position and derived columns are kept up to date.
        /// </summary>
        public override bool AddDataDrivenInfos(List<IDataDrivenInfo> infos)
        {
            // The columnsChanged flag is saved here and restored at the end, so setting a new data
            // source does not change it.
            bool isColumnsChanged = columnsChanged;

            // fill map of rows
            Dictionary<int, DataDrivenInfoGridRow> rowMap = new Dictionary<int, DataDrivenInfoGridRow>();
            List<DataDrivenInfoGridRow> rows = new List<DataDrivenInfoGridRow>();

            // Works on a copy of the bound rows and rebinds afterwards, instead of editing the
            // bound list in place.
            if (dataDrivenGridControl.DataSource != null)
            {
                rows = new List<DataDrivenInfoGridRow>(dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>);
            }

            foreach (DataDrivenInfoGridRow row in rows)
            {
                rowMap[row.GetInfo().ID] = row;
            }

            // An empty grid means this is a first fill, which decides below whether groups are
            // collapsed.
            bool clear = rows.Count == 0;

            List<IDataDrivenInfo> missingInfos = new List<IDataDrivenInfo>();

            // A duplicate ID updates the existing row in place, keeping its position.
            foreach (IDataDrivenInfo info in infos)
            {
                if (rowMap.ContainsKey(info.ID)) { rowMap[info.ID].SetInfo(info); }
                else { missingInfos.Add(info); }
            }

            for (int i = 0; i < missingInfos.Count; ++i)
            {
                rows.Add(new DataDrivenInfoGridRow(missingInfos[i]));
            }

            // The top visible row is saved before rebinding and restored afterwards, so the view
            // does not jump.
            int topRowIndex = dataDrivenGridView.TopRowIndex;

            SetDataSource(rows, true);

            dataDrivenGridView.TopRowIndex = topRowIndex;

            // The path and location texts are worked out again for every row, because new rows
            // have none yet.
            if (PathColumn) { SetFolderColumn(Rows); }
            if (LocationColumn) { SetInfoColumn(Rows); }

            // Groups are collapsed only on the first fill of a grouped grid. Later merges leave
            // the user's expanded groups open.
            if (dataDrivenGridView.GroupCount != 0 && rows.Count != 0 && clear)
            {
                dataDrivenGridView.CollapseAllGroups();
            }

            columnsChanged = isColumnsChanged;

            // True only when at least one new row was added; updating rows alone returns false.
            return missingInfos.Count != 0;
        }

        /// <summary>
        /// Fills the path column with each row's folder path. The distinct folder IDs are collected
        /// first so all paths come from one call.
        /// </summary>
        private void SetFolderColumn(BindingList<DataDrivenInfoGridRow> rows)
        {
            Dictionary<int, string> folderNames = new Dictionary<int, string>();

            foreach (DataDrivenInfoGridRow row in rows)
            {
                IDataDrivenInfo info = row.GetInfo();
                IDataDrivenAttribute folderId = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.FOLDERID, info);
                if (folderId == null || folderId.Value == null) { continue; }

                int folderIdValue = (int)folderId.Value;
                folderNames[folderIdValue] = null;
            }

            // The folder service is not called when no row has a folder ID.
            List<IFolderPath> folders = folderNames.Count == 0 ? new List<IFolderPath>() : DocumentFolderMgmtSessionSingleton.Instance.GetFolderPaths(new List<int>(folderNames.Keys));
            // Paths without a leaf folder are skipped. A path of folders Root then Letters becomes
            // "Root\Letters" under the leaf's ID.
            foreach (IFolderPath path in folders.Where(f => f.LeafFolder != null))
            {
                folderNames[path.LeafFolder.ID] = string.Join("\\", path.Path.Select(p => p.Name).ToList());
            }

            foreach (DataDrivenInfoGridRow row in rows)
            {
                IDataDrivenInfo info = row.GetInfo();
                IDataDrivenAttribute folderId = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.FOLDERID, info);
                if (folderId == null || folderId.Value == null) { continue; }

                int folderIdValue = (int)folderId.Value;

                // Folders with no returned path keep a null value, so their cell shows nothing.
                row.SetFieldValue(pathColumnFieldName, folderNames[folderIdValue]);
            }
        }

        /// <summary>
        /// Fills the location column for all grid rows, using the same rules as the DataDrivenInfos
        /// setter: library, client, or "client\case".
        /// </summary>
        private void SetInfoColumn(BindingList<DataDrivenInfoGridRow> rows)
        {
            Dictionary<int, string> clientNames = new Dictionary<int, string>();
            Dictionary<int, string> caseNames = new Dictionary<int, string>();
            Dictionary<int, string> libraryNames = new Dictionary<int, string>();

            foreach (DataDrivenInfoGridRow row in rows)
            {
                IDataDrivenInfo info = row.GetInfo();
                IDataDrivenAttribute fsid = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.FSID, info);
                IDataDrivenAttribute infoId = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.INFOID, info);

                if (fsid == null || fsid.Value == null || infoId == null || infoId.Value == null) { continue; }

                int fsidValue = (int)fsid.Value;
                int infoIdValue = (int)infoId.Value;

                // A library name is read from the cache only the first time each ID is seen.
                if (fsidValue == infoIdValue && DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(fsidValue)) { if (!libraryNames.ContainsKey(fsidValue)) libraryNames[fsidValue] = DocumentLibraryUtil.Instance.LibraryCache[fsidValue].Name; }
                else if (fsidValue == infoIdValue) { clientNames[fsidValue] = null; }
                else
                {
                    clientNames[fsidValue] = null;
                    caseNames[infoIdValue] = null;
                }
            }

            // Client and case names are each fetched in one batched call, and IDs with no
            // descriptor stay null.
            List<IClientInfoDescriptor> clientDescriptors = clientNames.Count == 0 ? new List<IClientInfoDescriptor>() : ClientMgmtSessionSingleton.Session.GetClientDescriptors(new List<int>(clientNames.Keys));
            foreach (IClientInfoDescriptor descriptor in clientDescriptors)
            {
                clientNames[descriptor.ID] = descriptor.Name;
            }

            List<ICaseInfoDescriptor> caseDescriptors = clientNames.Count == 0 ? new List<ICaseInfoDescriptor>() : DDCaseMgmtSession.Session.GetCaseDescriptors(new List<int>(caseNames.Keys));
            foreach (ICaseInfoDescriptor descriptor in caseDescriptors)
            {
                caseNames[descriptor.ID] = descriptor.Name;
            }

            foreach (DataDrivenInfoGridRow row in rows)
            {
                IDataDrivenInfo info = row.GetInfo();
                IDataDrivenAttribute fsid = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.FSID, info);
                IDataDrivenAttribute infoId = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.INFOID, info);
                IDataDrivenAttribute folderId = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.FOLDERID, info);

                if (fsid == null || fsid.Value == null || infoId == null || infoId.Value == null) { continue; }

                int fsidValue = (int)fsid.Value;
                int infoIdValue = (int)infoId.Value;
                int folderIdValue = folderId != null && folderId.Value != null ? (int)folderId.Value : InfoBase.INVALID_ID;

                string location = string.Empty;

                // Example: FSID equal to INFOID and known to the library cache shows the library
                // name. Otherwise a matching client shows its name, and mismatched IDs give
                // "ClientX\CaseY".
                if (fsidValue == infoIdValue && DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(fsidValue)) { location = libraryNames[fsidValue]; }
                else if (fsidValue == infoIdValue && clientNames.ContainsKey(fsidValue) && clientNames[fsidValue] != null) { location = clientNames[fsidValue]; }
                else
                {
                    StringBuilder builder = new StringBuilder();

                    if (clientNames.ContainsKey(fsidValue) && clientNames[fsidValue] != null) { builder.Append(clientNames[fsidValue]); }
                    if (caseNames.ContainsKey(infoIdValue) && caseNames[infoIdValue] != null)
                    {
                        if (builder.Length != 0) { builder.Append("\\"); }
                        builder.Append(caseNames[infoIdValue]);
                    }

                    location = builder.ToString();
                }

                // column stores the reference to the new location string
                row.SetFieldValue(locationColumnFieldName, location);
            }
        }

        /// <summary>
        /// Type-ahead search for letters and digits, Escape to reset the search, F5 to reload, and
        /// every other key passed on to DocumentKeyDownHandler for the selected documents.
        /// </summary>
        public void HandleKeyDown(KeyEventArgs e)
        {
            // a-z
            if ((!e.Control && !e.Shift && e.KeyValue >= 65 && e.KeyValue <= 90 && dataDrivenGridView.GetSelectedRows().Length == 1)
                || (!e.Control && !e.Shift && e.KeyValue >= 96 && e.KeyValue <= 105)
                || (e.KeyValue >= 48 && e.KeyValue <= 57))
            {
                // Letters count only without Ctrl or Shift and with a single selected row. Numpad
                // digits count without modifiers, and top-row digits always count. A new buffer
                // starts when none exists or a second has passed since it was started.
                if (keyDownBuilder == null || keyDownLastWrite.AddSeconds(1) <= DateTime.Now)
                {
                    keyDownLastWrite = DateTime.Now;
                    keyDownBuilder = new StringBuilder();
                }

                // Numpad keys are mapped to digit characters, so NumPad3 gives '3'. Other key
                // values are used as characters, so Keys.A gives 'A', matched without regard to
                // case.
                char keyChar = e.KeyValue >= 96 && e.KeyValue <= 105 ? (char)('0' + e.KeyValue - (int)Keys.NumPad0) : (char)e.KeyValue;
                // Pressing the same single character again does not extend the buffer. Typing "a"
                // twice keeps searching for "a", and because the search skips the selected row, it
                // moves on to the next name starting with "a".
                if (keyDownBuilder.Length != 1 || keyDownBuilder[0] != keyChar) { keyDownBuilder.Append(keyChar); }

                // The search begins at the first selected row, which it skips because that row is
                // selected.
                int[] selectedRows = dataDrivenGridView.GetSelectedRows();
                if (selectedRows.Length != 0) { KeyDownMatchNode(selectedRows[0], keyDownBuilder.ToString()); }
            }

            // Escape clears the type-ahead state, so the next key starts a new search.
            if (e.KeyCode == Keys.Escape)
            {
                keyDownBuilder = null;
                keyDownLastWrite = DateTimeUtil.MIN_VALUE;
            }

            // F5 reloads from page 0. Every other key, including type-ahead keys, also goes to the
            // shared key handler.
            if (e.KeyCode == Keys.F5) { LoadDocuments(0); }
            else
            {
                List<IDocumentInfo> selected = SelectedDocuments;
                if (selected.Count == 0) { return; }

                // Without an entity, a descriptor is built from the first selected document.
                IDDInfoDescriptor descriptor = InfoDes;
                if (descriptor == null) { descriptor = new DocumentInfoDescriptor(selected[0]); }

                // The shared handler gets this control, the key-up, popup and open callbacks, and
                // an empty folder list, because this grid shows no folders.
                new DocumentKeyDownHandler().Handle(descriptor, SelectedDocuments, new List<IFolderInfo>(), e, this, OnKeyUp, Popup, DoDocumentOpen);
            }
        }

        /// <summary>
        /// Scans forward from the given row handle to the last row and selects the first unselected
        /// row whose name starts with the text. It does not wrap around to the top.
        /// </summary>
        private bool KeyDownMatchNode(int row, string text)
        {
            // The search stops with false when a row has no record behind it.
            while (row != -1)
            {
                DataDrivenInfoGridRow infoRow = GetGridRowInfo(dataDrivenGridView.GetDataSourceRowIndex(row));
                if (infoRow == null) { return false; }

                // The selected row is skipped, so repeating a prefix moves on to the next match.
                if (!dataDrivenGridView.IsRowSelected(row) && infoRow.GetInfo().Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                {
                    dataDrivenGridView.ClearSelection();
                    dataDrivenGridView.FocusedRowHandle = row;
                    dataDrivenGridView.SelectRow(row);
                    dataDrivenGridView.MakeRowVisible(row);

                    return true;
                }

                // next node
                ++row;
                // Reaching the end of the rows ends the search without a match.
                if (row == dataDrivenGridView.RowCount)
                {
                    row = -1;
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads SelectedDocuments before the base popup runs.
        /// </summary>
        protected override void BeforeMenuPopup()
        {
            List<IDocumentInfo> documentInfos = SelectedDocuments;

            base.BeforeMenuPopup();
        }

        #region ContextMenu

        private void Popup()
        {
        }

        /// <summary>
        /// Opens whatever is currently selected. It is passed to the key handler as its open
        /// callback.
        /// </summary>
        private void DoDocumentOpen()
        {
            DoDocumentOpen(SelectedDocuments);
        }

        /// <summary>
        /// Opens documents on a separate thread while a modal progress window is shown on the UI
        /// thread.
        /// </summary>
        private void DoDocumentOpen(List<IDocumentInfo> documents)
        {
            if (documents.Count == 0) { return; }

            CMS.Ui.Dialog.Progress.ProgressWindow progressWindow = new CMS.Ui.Dialog.Progress.ProgressWindow();
            progressWindow.Text = "Open";

            object[] objects = { progressWindow, documents };
            // The progress window and the document list go to the worker as one object array.
            Thread thread = new Thread(ExplorerDocumentAction.Instance.OpenDocuments);
            // The worker thread must be STA before Start is called.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(objects);

            // ShowDialog blocks this method until the progress window closes, so the worker is
            // started first.
            progressWindow.ShowDialog(); ;
        }

        #endregion  // ContextMenu

        /// <summary>
        /// Formatting hook that the grid calls for cell values. It returns true when it has
        /// supplied a display value for owner, size, status or page count, and false otherwise.
        /// </summary>
        public bool GetFieldValue(string fieldName, DataDrivenGridView.DataDrivenInfoGridRow row, ref object value, bool sortValue = false)
        {
            try
            {
                // Field names are compared without regard to case.
                if (string.Compare(fieldName, "owner", true) == 0)
                {
                    value = row.GetFieldValue(fieldName);

                    // Only integer owner IDs are mapped. The empty-user ID skips the lookup, and a
                    // lookup that returns null falls back to the empty user's friendly name.
                    if (value is int)
                    {
                        int ownerIid = (int)value;
                        IUserInfo userInfo = (ownerIid != UserInfo.EmptyUser.ID ? UserSessionProxy.Instance.GetUserByID(ownerIid) : UserInfo.EmptyUser) ?? UserInfo.EmptyUser;
                        value = userInfo.FriendlyName;

                        return true;
                    }
                }
                else if (string.Compare(fieldName, "size", true) == 0 && !sortValue)
                {
                    // Sizes are formatted only for display. For sorting, the method returns false,
                    // so sorting uses the raw number rather than the text.
                    value = DocumentHelper.GetFormattedFileSize((long)row.GetFieldValue(fieldName));

                    return true;
                }
                else if (string.Compare(fieldName, "status", true) == 0)
                {
                    // The stored status value is turned into its status name.
                    value = DocumentStatusUtil.StatusName(row.GetFieldValue(fieldName));

                    return true;
                }
                else if (string.Compare(fieldName, "page count", true) == 0)
                {
                    // A page count below 1 shows as an empty cell; other counts are shown
                    // unchanged.
                    value = (int)row.GetFieldValue(fieldName) < 1 ? "" : row.GetFieldValue(fieldName);

                    return true;
                }

                return false;
            }
            catch (Exception ex) {
                // A failing conversion, such as a value that is not a long for size, is logged,
                // and the method returns false instead of throwing.
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }
    }
}
