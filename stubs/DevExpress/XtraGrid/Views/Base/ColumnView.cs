// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base): a view with columns. It reads the rows of the
// data source (a list, a DataTable or DataView, a BindingSource, an IListSource), filters, sorts and
// groups them, and keeps row handles: data rows 0..n-1 in the order shown, group rows -1, -2 ...; it
// keeps the focused row and column and the selection, reads and writes cell values (unbound columns
// through CustomUnboundColumnData), and edits cells with in-place editors made from the columns'
// repository items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Data.Async.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsBehavior
    {
        internal event EventHandler Changed;
        bool editable = true, readOnly;
        public bool Editable { get { return editable; } set { editable = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
        public bool AllowSmoothScrolling { get; set; }
        public bool CacheValuesOnRowUpdating { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowDeleteRows { get; set; } = DefaultBoolean.Default;
    }

    public class ColumnViewOptionsSelection
    {
        internal event EventHandler Changed;
        bool multiSelect;
        public bool MultiSelect { get { return multiSelect; } set { multiSelect = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
    }

    public class ColumnViewOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
    }

    public class ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
        public bool AlwaysVisible { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowClearButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
        public int FindDelay { get; set; } = 1000;
        public string FindNullPrompt { get; set; } = "Enter text to search...";
    }

    public class ColumnViewOptionsView
    {
        internal event EventHandler Changed;
        ShowButtonModeEnum showButtonMode;
        public ShowButtonModeEnum ShowButtonMode { get { return showButtonMode; } set { showButtonMode = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowViewCaption { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
    }

    public abstract partial class ColumnView : BaseView
    {
        static readonly object focusedRowChanged = new object(), focusedColumnChanged = new object(), focusedRowObjectChanged = new object(),
            cellValueChanged = new object(), cellValueChanging = new object(), customUnboundColumnData = new object(),
            customColumnDisplayText = new object(), customColumnSort = new object(), customRowFilter = new object(),
            showingEditor = new object(), shownEditor = new object(), hiddenEditor = new object(), validatingEditor = new object(),
            invalidValueException = new object(), validateRow = new object(), invalidRowException = new object(),
            rowUpdated = new object(), beforeLeaveRow = new object(), initNewRow = new object(), rowDeleted = new object(),
            selectionChanged = new object(), rowCountChanged = new object(), startSorting = new object(), endSorting = new object(),
            columnChanged = new object(), asyncCompleted = new object(), filterPopupExcelData = new object();

        readonly GridColumnCollection columns;
        readonly GridColumnSortInfoCollection sortInfo;
        readonly GridFormatRuleCollection formatRules = new GridFormatRuleCollection();
        readonly ColumnViewOptionsBehavior optionsBehavior;
        readonly ColumnViewOptionsSelection optionsSelection;
        readonly ColumnViewOptionsFilter optionsFilter;
        readonly ColumnViewOptionsView optionsView;
        readonly ColumnViewOptionsFind optionsFind = new ColumnViewOptionsFind();

        // data
        object detailDataSource;
        IList list, subscribedList;
        PropertyDescriptorCollection fieldDescriptors;
        CurrencyManager currencyManager;
        bool dataDirty = true, rebuilding;
        int dataLock, lastRowCount = -1;
        readonly List<int> dataRows = new List<int>();
        Dictionary<int, int> handleByListIndex;
        string serverState;
        CriteriaOperator activeFilterCriteria;
        bool activeFilterEnabled = true;
        string findFilterText = string.Empty;

        // focus, selection, editing
        int focusedRowHandle = GridControl.InvalidRowHandle;
        object focusedRowObject;
        GridColumn focusedColumn;
        readonly List<object> selectedRows = new List<object>();
        int pendingNewListIndex = -1;
        object editingRow;
        bool rowModified;
        BaseEdit activeEditor;
        RepositoryItem activeEditorItem;
        int activeEditorRow = GridControl.InvalidRowHandle;
        GridColumn activeEditorColumn;
        bool activeEditorModified;
        int sortingDepth;
        readonly Dictionary<string, string> columnErrors = new Dictionary<string, string>();

        protected ColumnView()
        {
            columns = CreateColumnCollection();
            sortInfo = new GridColumnSortInfoCollection(this);
            optionsBehavior = CreateOptionsBehavior();
            optionsBehavior.Changed += (s, e) => { if (!optionsBehavior.Editable || optionsBehavior.ReadOnly) HideEditor(); Invalidate(); };
            optionsSelection = CreateOptionsSelection();
            optionsSelection.Changed += (s, e) => { SyncSelectionWithFocus(); Invalidate(); };
            optionsFilter = CreateOptionsFilter();
            optionsView = CreateOptionsView();
        }

        protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior() { return new ColumnViewOptionsBehavior(); }
        protected virtual ColumnViewOptionsSelection CreateOptionsSelection() { return new ColumnViewOptionsSelection(); }
        protected virtual ColumnViewOptionsFilter CreateOptionsFilter() { return new ColumnViewOptionsFilter(); }
        protected virtual ColumnViewOptionsView CreateOptionsView() { return new ColumnViewOptionsView(); }
        protected virtual GridColumnCollection CreateColumnCollection() { return new GridColumnCollection(this); }
        protected internal virtual GridColumn CreateColumn() { return new GridColumn(); }

        public GridColumnCollection Columns { get { return columns; } }
        public GridColumnSortInfoCollection SortInfo { get { return sortInfo; } }
        public GridFormatRuleCollection FormatRules { get { return formatRules; } }
        public ColumnViewOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public ColumnViewOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public ColumnViewOptionsFilter OptionsFilter { get { return optionsFilter; } }
        public ColumnViewOptionsFind OptionsFind { get { return optionsFind; } }
        public ColumnViewOptionsView OptionsView { get { return optionsView; } }

        public GridColumnReadOnlyCollection VisibleColumns { get { return new GridColumnReadOnlyCollection(columns.GetVisible()); } }
        public GridColumnReadOnlyCollection GroupedColumns { get { return new GridColumnReadOnlyCollection(sortInfo.GroupedColumns); } }
        public GridColumnReadOnlyCollection SortedColumns { get { return new GridColumnReadOnlyCollection(sortInfo.SortedColumns); } }
        public int GroupCount { get { return sortInfo.GroupCount; } set { sortInfo.SetGroupCount(value); } }

        internal bool IsReadOnlyView { get { return optionsBehavior.ReadOnly; } }

        #region events
        public event FocusedRowChangedEventHandler FocusedRowChanged { add { Events.AddHandler(focusedRowChanged, value); } remove { Events.RemoveHandler(focusedRowChanged, value); } }
        public event FocusedColumnChangedEventHandler FocusedColumnChanged { add { Events.AddHandler(focusedColumnChanged, value); } remove { Events.RemoveHandler(focusedColumnChanged, value); } }
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged { add { Events.AddHandler(focusedRowObjectChanged, value); } remove { Events.RemoveHandler(focusedRowObjectChanged, value); } }
        public event CellValueChangedEventHandler CellValueChanged { add { Events.AddHandler(cellValueChanged, value); } remove { Events.RemoveHandler(cellValueChanged, value); } }
        public event CellValueChangedEventHandler CellValueChanging { add { Events.AddHandler(cellValueChanging, value); } remove { Events.RemoveHandler(cellValueChanging, value); } }
        public event CustomColumnDataEventHandler CustomUnboundColumnData { add { Events.AddHandler(customUnboundColumnData, value); } remove { Events.RemoveHandler(customUnboundColumnData, value); } }
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText { add { Events.AddHandler(customColumnDisplayText, value); } remove { Events.RemoveHandler(customColumnDisplayText, value); } }
        public event CustomColumnSortEventHandler CustomColumnSort { add { Events.AddHandler(customColumnSort, value); } remove { Events.RemoveHandler(customColumnSort, value); } }
        public event RowFilterEventHandler CustomRowFilter { add { Events.AddHandler(customRowFilter, value); } remove { Events.RemoveHandler(customRowFilter, value); } }
        public event CancelEventHandler ShowingEditor { add { Events.AddHandler(showingEditor, value); } remove { Events.RemoveHandler(showingEditor, value); } }
        public event EventHandler ShownEditor { add { Events.AddHandler(shownEditor, value); } remove { Events.RemoveHandler(shownEditor, value); } }
        public event EventHandler HiddenEditor { add { Events.AddHandler(hiddenEditor, value); } remove { Events.RemoveHandler(hiddenEditor, value); } }
        public event BaseContainerValidateEditorEventHandler ValidatingEditor { add { Events.AddHandler(validatingEditor, value); } remove { Events.RemoveHandler(validatingEditor, value); } }
        public event InvalidValueExceptionEventHandler InvalidValueException { add { Events.AddHandler(invalidValueException, value); } remove { Events.RemoveHandler(invalidValueException, value); } }
        public event ValidateRowEventHandler ValidateRow { add { Events.AddHandler(validateRow, value); } remove { Events.RemoveHandler(validateRow, value); } }
        public event InvalidRowExceptionEventHandler InvalidRowException { add { Events.AddHandler(invalidRowException, value); } remove { Events.RemoveHandler(invalidRowException, value); } }
        public event RowObjectEventHandler RowUpdated { add { Events.AddHandler(rowUpdated, value); } remove { Events.RemoveHandler(rowUpdated, value); } }
        public event RowAllowEventHandler BeforeLeaveRow { add { Events.AddHandler(beforeLeaveRow, value); } remove { Events.RemoveHandler(beforeLeaveRow, value); } }
        public event Grid.InitNewRowEventHandler InitNewRow { add { Events.AddHandler(initNewRow, value); } remove { Events.RemoveHandler(initNewRow, value); } }
        public event RowDeletedEventHandler RowDeleted { add { Events.AddHandler(rowDeleted, value); } remove { Events.RemoveHandler(rowDeleted, value); } }
        public event SelectionChangedEventHandler SelectionChanged { add { Events.AddHandler(selectionChanged, value); } remove { Events.RemoveHandler(selectionChanged, value); } }
        public event EventHandler RowCountChanged { add { Events.AddHandler(rowCountChanged, value); } remove { Events.RemoveHandler(rowCountChanged, value); } }
        public event EventHandler StartSorting { add { Events.AddHandler(startSorting, value); } remove { Events.RemoveHandler(startSorting, value); } }
        public event EventHandler EndSorting { add { Events.AddHandler(endSorting, value); } remove { Events.RemoveHandler(endSorting, value); } }
        public event EventHandler AsyncCompleted { add { Events.AddHandler(asyncCompleted, value); } remove { Events.RemoveHandler(asyncCompleted, value); } }
        public event Grid.FilterPopupExcelDataEventHandler FilterPopupExcelData { add { Events.AddHandler(filterPopupExcelData, value); } remove { Events.RemoveHandler(filterPopupExcelData, value); } }

        protected T GetHandler<T>(object key) where T : class { return Events[key] as T; }
        protected void RaiseCellValueChanged(CellValueChangedEventArgs e) { GetHandler<CellValueChangedEventHandler>(cellValueChanged)?.Invoke(this, e); }
        protected void RaiseCellValueChanging(CellValueChangedEventArgs e) { GetHandler<CellValueChangedEventHandler>(cellValueChanging)?.Invoke(this, e); }
        #endregion

        #region data source
        /// <summary>The data source the view shows: the grid control's for a main view, the child list for a detail view.</summary>
        public object DataSource
        {
            get { return IsDetailView ? detailDataSource : GridControl?.DataSource; }
        }

        internal void SetDetailDataSource(object source) { detailDataSource = source; OnDataSourceChanged(); }

        /// <summary>Reads the rows by their index in the data source, shown or filtered out.</summary>
        public DataController DataController { get { return new DataController(() => DataList); } }

        /// <summary>The list the rows come from; null when the view has no data source.</summary>
        protected internal IList DataList { get { EnsureList(); return list; } }

        void EnsureList()
        {
            if (list != null || resolvingList) return;
            var source = DataSource;
            if (source == null) return;
            resolvingList = true;
            try { ResolveList(source); }
            finally { resolvingList = false; }
        }

        bool resolvingList;

        void ResolveList(object source)
        {
            object resolved;
            try { resolved = ListBindingHelper.GetList(source, IsDetailView ? null : GridControl?.DataMember); }
            catch (ArgumentException) { resolved = ListBindingHelper.GetList(source); }
            list = resolved as IList;
            if (list == null && resolved is IEnumerable && !(resolved is string)) list = ((IEnumerable)resolved).Cast<object>().ToList();
            if (list == null && resolved != null) list = new[] { resolved };
            fieldDescriptors = list == null ? null : ListBindingHelper.GetListItemProperties(list);
            Subscribe(list as IBindingList);
            BindCurrencyManager();
            PopulateColumnsIfNeeded();
        }

        void Subscribe(IBindingList bindingList)
        {
            if (subscribedList is IBindingList) ((IBindingList)subscribedList).ListChanged -= OnListChanged;
            subscribedList = bindingList;
            if (bindingList != null) bindingList.ListChanged += OnListChanged;
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                fieldDescriptors = ListBindingHelper.GetListItemProperties(list);
            if (e.ListChangedType == ListChangedType.ItemChanged && !IsSortedOrFiltered) { Invalidate(); return; }
            MarkDataDirty();
        }

        bool IsSortedOrFiltered { get { return sortInfo.Count > 0 || !ReferenceEquals(activeFilterCriteria, null) || findFilterText.Length > 0 || columnFilters.Count > 0 || Events[customRowFilter] != null; } }

        /// <summary>The grid control's data source (or data member) changed: read the rows anew.</summary>
        protected internal override void OnDataSourceChanged()
        {
            HideEditor();
            Subscribe(null);
            UnbindCurrencyManager();
            list = null;
            fieldDescriptors = null;
            pendingNewListIndex = -1;
            rowModified = false;
            serverState = null;
            selectedRows.Clear();
            MarkDataDirty();
            base.OnDataSourceChanged();
            EnsureData();
        }

        /// <summary>Fills an empty column collection with a column for each field, as the grid does for a new data source.</summary>
        void PopulateColumnsIfNeeded()
        {
            if (columns.Count > 0 || !optionsBehavior.AutoPopulateColumns || fieldDescriptors == null || IsLoading) return;
            PopulateColumns();
        }

        /// <summary>Makes a visible column for each browsable field of the data source.</summary>
        public void PopulateColumns()
        {
            EnsureList();
            if (fieldDescriptors == null) return;
            BeginUpdate();
            try
            {
                columns.Clear();
                foreach (PropertyDescriptor descriptor in fieldDescriptors)
                {
                    if (!descriptor.IsBrowsable || typeof(IList).IsAssignableFrom(descriptor.PropertyType) && descriptor.PropertyType != typeof(byte[])) continue;
                    var column = columns.AddField(descriptor.Name);
                    column.Caption = descriptor.DisplayName;
                    column.Visible = true;
                }
            }
            finally { EndUpdate(); }
        }

        public void PopulateColumns(object dataSource)
        {
            var descriptors = ListBindingHelper.GetListItemProperties(dataSource);
            columns.Clear();
            foreach (PropertyDescriptor descriptor in descriptors)
                if (descriptor.IsBrowsable) { var column = columns.AddField(descriptor.Name); column.Caption = descriptor.DisplayName; column.Visible = true; }
        }

        /// <summary>The type of a field of the data source; null when it has no such field.</summary>
        internal Type GetFieldType(string fieldName)
        {
            EnsureList();
            var descriptor = FindDescriptor(fieldName);
            if (descriptor != null) return descriptor.PropertyType;
            if (list != null && list.Count > 0 && list[0] != null) return FindPathType(list[0].GetType(), fieldName);
            return null;
        }

        static Type FindPathType(Type type, string path)
        {
            foreach (var part in path.Split('.'))
            {
                var property = type == null ? null : TypeDescriptor.GetProperties(type).Find(part, true);
                if (property == null) return null;
                type = property.PropertyType;
            }
            return type;
        }

        PropertyDescriptor FindDescriptor(string fieldName)
        {
            if (fieldDescriptors == null || string.IsNullOrEmpty(fieldName)) return null;
            return fieldDescriptors.Find(fieldName, false) ?? fieldDescriptors.Find(fieldName, true);
        }

        /// <summary>Whether the data source has the field.</summary>
        internal bool HasField(string fieldName)
        {
            EnsureList();
            if (FindDescriptor(fieldName) != null) return true;
            var row = list != null && list.Count > 0 ? list[0] : null;
            return row != null && ReadPath(row, fieldName, out _);
        }

        static bool ReadPath(object row, string path, out object value)
        {
            value = null;
            object current = row;
            foreach (var part in path.Split('.'))
            {
                if (current == null) return true;
                var view = current as DataRowView;
                if (view != null)
                {
                    if (!view.Row.Table.Columns.Contains(part)) return false;
                    current = view[part];
                    continue;
                }
                var property = TypeDescriptor.GetProperties(current).Find(part, false) ?? TypeDescriptor.GetProperties(current).Find(part, true);
                if (property == null) return false;
                current = property.GetValue(current);
            }
            value = current;
            return true;
        }

        /// <summary>A field of a data-source row; null when the row has no such field.</summary>
        internal object GetRowFieldValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            var descriptor = FindDescriptor(fieldName);
            if (descriptor != null && (descriptor.ComponentType == null || descriptor.ComponentType.IsInstanceOfType(row) || row is DataRowView || row is ICustomTypeDescriptor))
            {
                try { return descriptor.GetValue(row); }
                catch (ArgumentException) { }
                catch (InvalidCastException) { }
            }
            object value;
            return ReadPath(row, fieldName, out value) ? value : null;
        }

        void SetRowFieldValue(object row, string fieldName, object value)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return;
            var view = row as DataRowView;
            if (view != null && !fieldName.Contains("."))
            {
                if (!view.Row.Table.Columns.Contains(fieldName)) return;
                var dataType = view.Row.Table.Columns[fieldName].DataType;
                view[fieldName] = value == null || value is DBNull ? DBNull.Value : ConvertValue(value, dataType);
                return;
            }
            object target = row;
            var parts = fieldName.Split('.');
            for (int i = 0; i < parts.Length - 1 && target != null; i++)
            {
                var step = TypeDescriptor.GetProperties(target).Find(parts[i], true);
                target = step?.GetValue(target);
            }
            if (target == null) return;
            var property = TypeDescriptor.GetProperties(target).Find(parts[parts.Length - 1], true);
            if (property == null || property.IsReadOnly) return;
            property.SetValue(target, ConvertValue(value, property.PropertyType));
        }

        /// <summary>The value as the given type, where it converts; else the value itself.</summary>
        internal static object ConvertValue(object value, Type type)
        {
            if (value == null || value is DBNull) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return value;
            try
            {
                if (target.IsEnum) return value is string ? Enum.Parse(target, (string)value, true) : Enum.ToObject(target, value);
                if (value is string && ((string)value).Length == 0 && Nullable.GetUnderlyingType(type) != null) return null;
                var converter = TypeDescriptor.GetConverter(target);
                if (converter.CanConvertFrom(value.GetType())) return converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
                return Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is NotSupportedException)
            {
                return value;
            }
        }
        #endregion

        #region currency manager
        /// <summary>A main view bound to a BindingSource or other bindable source follows and moves its current position.</summary>
        void BindCurrencyManager()
        {
            UnbindCurrencyManager();
            var control = GridControl;
            if (IsDetailView || control == null || control.DataSource == null || control.BindingContext == null) return;
            if (!(control.DataSource is BindingSource)) return;
            try { currencyManager = control.BindingContext[control.DataSource, control.DataMember ?? string.Empty] as CurrencyManager; }
            catch (ArgumentException) { currencyManager = null; }
            if (currencyManager != null) currencyManager.PositionChanged += OnCurrencyPositionChanged;
        }

        void UnbindCurrencyManager()
        {
            if (currencyManager != null) currencyManager.PositionChanged -= OnCurrencyPositionChanged;
            currencyManager = null;
        }

        void OnCurrencyPositionChanged(object sender, EventArgs e)
        {
            if (currencyManager == null || syncingPosition) return;
            int handle = GetRowHandle(currencyManager.Position);
            if (handle != GridControl.InvalidRowHandle && handle != focusedRowHandle) FocusedRowHandle = handle;
        }

        bool syncingPosition;
        void SyncCurrencyPosition()
        {
            if (currencyManager == null || syncingPosition) return;
            int index = GetDataSourceRowIndex(focusedRowHandle);
            if (index < 0 || index >= currencyManager.Count || currencyManager.Position == index) return;
            syncingPosition = true;
            try { currencyManager.Position = index; }
            finally { syncingPosition = false; }
        }
        #endregion

        #region rows
        protected void MarkDataDirty()
        {
            dataDirty = true;
            handleByListIndex = null;
            if (dataLock == 0 && !IsLockUpdate) BeginInvokeRefresh();
        }

        bool refreshPosted;
        void BeginInvokeRefresh()
        {
            var control = GridControl;
            if (control == null || !control.IsHandleCreated) { EnsureData(); return; }
            if (refreshPosted) return;
            refreshPosted = true;
            if (control.InvokeRequired) { control.BeginInvoke(new Action(() => { refreshPosted = false; EnsureData(); LayoutChanged(); })); return; }
            refreshPosted = false;
            EnsureData();
            LayoutChanged();
        }

        /// <summary>Filters, sorts and groups the rows again if the data or the settings changed.</summary>
        protected internal void EnsureData()
        {
            if (!dataDirty || rebuilding || dataLock > 0) return;
            rebuilding = true;
            try
            {
                dataDirty = false;
                EnsureList();
                BuildRows();
            }
            finally { rebuilding = false; }
            AfterRowsBuilt();
        }

        void BuildRows()
        {
            dataRows.Clear();
            handleByListIndex = null;
            if (list == null) { OnRowsBuilt(); return; }
            var server = list as AsyncListServer2DatacontrollerProxy;
            if (server != null)
            {
                ApplyServerState(server);
                for (int i = 0; i < list.Count; i++) dataRows.Add(i);
                OnRowsBuilt();
                return;
            }
            for (int i = 0; i < list.Count; i++)
                if (i != pendingNewListIndex && IsRowVisibleByFilter(i)) dataRows.Add(i);
            SortRows(dataRows);
            OnRowsBuilt();
        }

        /// <summary>Hands the filter (find text) and sort to a server-mode list, which filters and sorts itself.</summary>
        void ApplyServerState(AsyncListServer2DatacontrollerProxy server)
        {
            var filter = GetFindCriteria();
            if (activeFilterEnabled && !ReferenceEquals(activeFilterCriteria, null)) filter = CriteriaOperator.And(activeFilterCriteria, filter);
            var sorts = sortInfo.Select(s => new[] { new ServerModeOrderDescriptor(new OperandProperty(s.Column.FieldName), s.SortOrder == ColumnSortOrder.Descending) }).ToList();
            string state = CriteriaOperator.ToString(filter) + "|" + string.Join(",", sortInfo.Select(s => s.Column.FieldName + s.SortOrder));
            if (state == serverState) return;
            serverState = state;
            server.Apply(filter, sorts);
            GetHandler<EventHandler>(asyncCompleted)?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Called when the data rows are known; views that group build their group rows here.</summary>
        protected virtual void OnRowsBuilt() { }

        void AfterRowsBuilt()
        {
            var focusedObject = focusedRowObject;
            if (focusedRowHandle != GridControl.NewItemRowHandle)
            {
                int handle = focusedObject != null ? FindRowHandleOfObject(focusedObject) : GridControl.InvalidRowHandle;
                if (handle == GridControl.InvalidRowHandle)
                    handle = focusedRowHandle >= 0 ? Math.Min(focusedRowHandle, dataRows.Count - 1) : (RowCount > 0 ? GetVisibleRowHandle(0) : GridControl.InvalidRowHandle);
                if (handle < 0 && !IsGroupRow(handle)) handle = RowCount > 0 ? GetVisibleRowHandle(0) : GridControl.InvalidRowHandle;
                if (handle != focusedRowHandle || !ReferenceEquals(GetRow(handle), focusedObject)) SetFocusedRowCore(handle, true);
            }
            selectedRows.RemoveAll(r => FindRowHandleOfObject(r) == GridControl.InvalidRowHandle);
            if (lastRowCount != RowCount)
            {
                lastRowCount = RowCount;
                GetHandler<EventHandler>(rowCountChanged)?.Invoke(this, EventArgs.Empty);
            }
            LayoutChanged();
        }

        int FindRowHandleOfObject(object row)
        {
            if (list == null || row == null) return GridControl.InvalidRowHandle;
            int index = IndexInList(row);
            return index < 0 ? GridControl.InvalidRowHandle : GetRowHandle(index);
        }

        int IndexInList(object row)
        {
            if (list is AsyncListServer2DatacontrollerProxy) return -1;
            try { return list.IndexOf(row); }
            catch (NotSupportedException) { return -1; }
        }

        bool IsRowVisibleByFilter(int listIndex)
        {
            bool visible = true;
            if (activeFilterEnabled && !ReferenceEquals(activeFilterCriteria, null))
                visible = CriteriaEvaluator.Fit(activeFilterCriteria, field => GetListSourceRowCellValue(listIndex, field));
            if (visible && columnFilters.Count > 0)
                visible = columnFilters.All(f => f.Value.Contains(GetRowCellDisplayTextCore(listIndex, f.Key)));
            if (visible && findFilterText.Length > 0)
                visible = columns.GetVisible().Any(c => GetRowCellDisplayTextCore(listIndex, c).IndexOf(findFilterText, StringComparison.CurrentCultureIgnoreCase) >= 0);
            var handler = GetHandler<RowFilterEventHandler>(customRowFilter);
            if (handler != null)
            {
                var e = new RowFilterEventArgs(listIndex, visible);
                handler(this, e);
                if (e.Handled) visible = e.Visible;
            }
            return visible;
        }

        void SortRows(List<int> rows)
        {
            if (sortInfo.Count == 0) return;
            var keys = sortInfo.ToList();
            var order = rows.Select((row, position) => new { row, position }).ToList();
            order.Sort((a, b) =>
            {
                foreach (var key in keys)
                {
                    int result = CompareRows(key.Column, a.row, b.row, key.SortOrder, false);
                    if (result != 0) return key.SortOrder == ColumnSortOrder.Descending ? -result : result;
                }
                return a.position.CompareTo(b.position);
            });
            rows.Clear();
            rows.AddRange(order.Select(o => o.row));
        }

        /// <summary>Compares two list rows by a column: CustomColumnSort for a custom sort, else the values or display texts.</summary>
        internal int CompareRows(GridColumn column, int listIndex1, int listIndex2, ColumnSortOrder order, bool forGrouping)
        {
            object value1 = GetListSourceRowCellValue(listIndex1, column), value2 = GetListSourceRowCellValue(listIndex2, column);
            if (forGrouping) { value1 = GetGroupValue(column, value1); value2 = GetGroupValue(column, value2); }
            if (column.SortMode == ColumnSortMode.Custom || forGrouping)
            {
                var handler = GetHandler<CustomColumnSortEventHandler>(forGrouping ? CustomColumnGroupKey : customColumnSort);
                if (handler != null)
                {
                    var e = new CustomColumnSortEventArgs(column, value1, value2, order, listIndex1, listIndex2, list[listIndex1], list[listIndex2]);
                    handler(this, e);
                    if (e.Handled) return order == ColumnSortOrder.Descending ? -e.Result : e.Result;
                }
            }
            if (column.SortMode == ColumnSortMode.DisplayText || (column.SortMode == ColumnSortMode.Default && column.RealColumnEdit is RepositoryItemLookUpEditBase))
                return string.Compare(GetRowCellDisplayTextCore(listIndex1, column), GetRowCellDisplayTextCore(listIndex2, column), StringComparison.CurrentCultureIgnoreCase);
            return ValueComparer.Default.Compare(value1, value2);
        }

        /// <summary>The key of the CustomColumnGroup event of views that group; null for others.</summary>
        protected virtual object CustomColumnGroupKey { get { return null; } }

        /// <summary>The value rows are grouped by: the column's value, cut down to its group interval.</summary>
        internal object GetGroupValue(GridColumn column, object value)
        {
            if (value is DateTime)
            {
                var date = (DateTime)value;
                switch (column.GroupInterval)
                {
                    case ColumnGroupInterval.Date: return date.Date;
                    case ColumnGroupInterval.DateMonth: return new DateTime(date.Year, date.Month, 1);
                    case ColumnGroupInterval.DateYear: return new DateTime(date.Year, 1, 1);
                    case ColumnGroupInterval.Hour: return new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0);
                    case ColumnGroupInterval.Minute: return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
                    case ColumnGroupInterval.DateRange: return DateRangeOf(date);
                }
            }
            if (column.GroupInterval == ColumnGroupInterval.Alphabetical)
            {
                var text = Convert.ToString(value);
                return text.Length == 0 ? string.Empty : char.ToUpper(text[0]).ToString();
            }
            return value;
        }

        /// <summary>The range a date falls in, relative to today, as a sortable key with its caption.</summary>
        static DateRangeGroup DateRangeOf(DateTime date)
        {
            var today = DateTime.Today;
            var day = date.Date;
            int startOfWeek = (7 + (today.DayOfWeek - System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek)) % 7;
            var weekStart = today.AddDays(-startOfWeek);
            if (day > today.AddDays(1)) return day < weekStart.AddDays(14) ? new DateRangeGroup(8, "Next Week") : new DateRangeGroup(9, "Beyond Next Week");
            if (day == today.AddDays(1)) return new DateRangeGroup(7, "Tomorrow");
            if (day == today) return new DateRangeGroup(6, "Today");
            if (day == today.AddDays(-1)) return new DateRangeGroup(5, "Yesterday");
            if (day >= weekStart) return new DateRangeGroup(4, "Earlier this Week");
            if (day >= weekStart.AddDays(-7)) return new DateRangeGroup(3, "Last Week");
            if (day >= new DateTime(today.Year, today.Month, 1)) return new DateRangeGroup(2, "Earlier this Month");
            if (day >= new DateTime(today.Year, 1, 1)) return new DateRangeGroup(1, "Earlier this Year");
            return new DateRangeGroup(0, "Older");
        }

        internal sealed class DateRangeGroup : IComparable
        {
            public DateRangeGroup(int order, string caption) { Order = order; Caption = caption; }
            public int Order { get; private set; }
            public string Caption { get; private set; }
            public int CompareTo(object obj) { var other = obj as DateRangeGroup; return other == null ? 1 : Order.CompareTo(other.Order); }
            public override bool Equals(object obj) { var other = obj as DateRangeGroup; return other != null && other.Order == Order; }
            public override int GetHashCode() { return Order; }
            public override string ToString() { return Caption; }
        }

        /// <summary>The data rows (list indexes) in the order shown.</summary>
        internal List<int> DataRows { get { EnsureData(); return dataRows; } }
        /// <summary>The data rows as last built, without building them again.</summary>
        internal List<int> DataRowsNoEnsure { get { return dataRows; } }

        public int DataRowCount { get { EnsureData(); return dataRows.Count; } }

        /// <summary>The number of rows shown: data rows, and group rows where the view groups.</summary>
        public virtual int RowCount { get { return DataRowCount; } }

        /// <summary>The handle of the row shown at the visible index.</summary>
        public virtual int GetVisibleRowHandle(int visibleIndex)
        {
            EnsureData();
            return visibleIndex >= 0 && visibleIndex < dataRows.Count ? visibleIndex : GridControl.InvalidRowHandle;
        }

        public virtual int GetVisibleIndex(int rowHandle)
        {
            EnsureData();
            return rowHandle >= 0 && rowHandle < dataRows.Count ? rowHandle : -1;
        }

        public int GetNextVisibleRow(int visibleIndex) { return visibleIndex + 1 < RowCount ? visibleIndex + 1 : -1; }
        public int GetPrevVisibleRow(int visibleIndex) { return visibleIndex > 0 ? visibleIndex - 1 : -1; }

        /// <summary>The handle of a data-source row; InvalidRowHandle when it is filtered out.</summary>
        public int GetRowHandle(int dataSourceRowIndex)
        {
            EnsureData();
            if (dataSourceRowIndex == pendingNewListIndex && pendingNewListIndex >= 0) return GridControl.NewItemRowHandle;
            if (handleByListIndex == null)
            {
                handleByListIndex = new Dictionary<int, int>();
                for (int i = 0; i < dataRows.Count; i++) handleByListIndex[dataRows[i]] = i;
            }
            int handle;
            return handleByListIndex.TryGetValue(dataSourceRowIndex, out handle) ? handle : GridControl.InvalidRowHandle;
        }

        /// <summary>The index in the data source of a data row; InvalidRowHandle for group rows and invalid handles.</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            EnsureData();
            if (rowHandle >= 0 && rowHandle < dataRows.Count) return dataRows[rowHandle];
            if (rowHandle == GridControl.NewItemRowHandle && pendingNewListIndex >= 0) return pendingNewListIndex;
            return GridControl.InvalidRowHandle;
        }

        public virtual bool IsGroupRow(int rowHandle) { return false; }
        public bool IsDataRow(int rowHandle) { return GetDataSourceRowIndex(rowHandle) >= 0 && rowHandle != GridControl.NewItemRowHandle; }
        public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }
        public virtual bool IsValidRowHandle(int rowHandle) { return GetDataSourceRowIndex(rowHandle) >= 0 || IsGroupRow(rowHandle); }

        /// <summary>The data-source row of a row handle; null for group rows and invalid handles.</summary>
        public object GetRow(int rowHandle)
        {
            int index = GetDataSourceRowIndex(rowHandle);
            return index >= 0 && list != null && index < list.Count ? list[index] : null;
        }

        public DataRow GetDataRow(int rowHandle) { return (GetRow(rowHandle) as DataRowView)?.Row; }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
        public int GetFocusedDataSourceRowIndex() { return GetDataSourceRowIndex(FocusedRowHandle); }

        /// <summary>The handle of the row holding the object; InvalidRowHandle when none does.</summary>
        public int FindRow(object row) { EnsureData(); return FindRowHandleOfObject(row); }

        /// <summary>The first data row whose field holds the value.</summary>
        public int LocateByValue(string fieldName, object value)
        {
            EnsureData();
            foreach (int index in dataRows)
            {
                var cell = GetListSourceRowCellValue(index, fieldName);
                if (Equals(cell, value) || (cell != null && value != null && ValueComparer.Default.Compare(cell, value) == 0)) return GetRowHandle(index);
            }
            return GridControl.InvalidRowHandle;
        }

        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            EnsureData();
            for (int handle = Math.Max(0, startRowHandle); handle < dataRows.Count; handle++)
                if (ValueComparer.Default.Compare(GetRowCellValue(handle, column), value) == 0) return handle;
            return GridControl.InvalidRowHandle;
        }
        #endregion

        #region cell values
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (column == null) return null;
            if (IsGroupRow(rowHandle)) return GetGroupRowValue(rowHandle, column);
            int index = GetDataSourceRowIndex(rowHandle);
            return index < 0 ? null : GetListSourceRowCellValue(index, column);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var column = columns.ColumnByFieldName(fieldName);
            if (column != null) return GetRowCellValue(rowHandle, column);
            return GetRowFieldValue(GetRow(rowHandle), fieldName);
        }

        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }

        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName)
        {
            var column = columns.ColumnByFieldName(fieldName);
            if (column != null) return GetListSourceRowCellValue(listSourceRowIndex, column);
            EnsureList();
            return list != null && listSourceRowIndex >= 0 && listSourceRowIndex < list.Count ? GetRowFieldValue(list[listSourceRowIndex], fieldName) : null;
        }

        /// <summary>A cell of a data-source row: the field's value, or for an unbound column what CustomUnboundColumnData gives.</summary>
        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column)
        {
            EnsureList();
            if (list == null || listSourceRowIndex < 0 || listSourceRowIndex >= list.Count) return null;
            var row = list[listSourceRowIndex];
            object value = GetRowFieldValue(row, column.FieldName);
            if (!column.IsUnbound) return value;
            var handler = GetHandler<CustomColumnDataEventHandler>(customUnboundColumnData);
            if (handler == null) return value;
            var e = new CustomColumnDataEventArgs(column, listSourceRowIndex, value, true, row);
            handler(this, e);
            return e.Value;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            var column = columns.ColumnByFieldName(fieldName);
            if (column != null) { SetRowCellValue(rowHandle, column, value); return; }
            var row = GetRow(rowHandle);
            if (row == null) return;
            BeginRowEdit(rowHandle);
            SetRowFieldValue(row, fieldName, value);
            Invalidate();
        }

        /// <summary>Stores a cell value (through CustomUnboundColumnData for an unbound column) and raises CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null) return;
            int index = GetDataSourceRowIndex(rowHandle);
            if (index < 0) return;
            var row = list[index];
            BeginRowEdit(rowHandle);
            if (column.IsUnbound && !HasField(column.FieldName))
            {
                var handler = GetHandler<CustomColumnDataEventHandler>(customUnboundColumnData);
                handler?.Invoke(this, new CustomColumnDataEventArgs(column, index, value, false, row));
            }
            else SetRowFieldValue(row, column.FieldName, value);
            if (rowHandle == focusedRowHandle) rowModified = true;
            if (activeEditor != null && activeEditorRow == rowHandle && activeEditorColumn == column && !postingEditor)
            {
                postingEditor = true;
                try { activeEditor.EditValue = value; }
                finally { postingEditor = false; }
            }
            RaiseCellValueChanged(new CellValueChangedEventArgs(rowHandle, column, value));
            if (list is IBindingList && !(list is DataView) && !(row is INotifyPropertyChanged) && sortInfo.Count > 0) MarkDataDirty();
            Invalidate();
        }

        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }
        public void SetFocusedValue(object value) { SetRowCellValue(FocusedRowHandle, FocusedColumn, value); }
        public object GetFocusedValue() { return GetRowCellValue(FocusedRowHandle, FocusedColumn); }

        /// <summary>Starts an edit of the row's object (IEditableObject) so that the changes can be cancelled.</summary>
        void BeginRowEdit(int rowHandle)
        {
            if (rowHandle != focusedRowHandle) return;
            var row = GetRow(rowHandle);
            if (row == null || ReferenceEquals(editingRow, row)) return;
            editingRow = row;
            (row as IEditableObject)?.BeginEdit();
        }

        /// <summary>The text a cell shows: its editor's display text of the value, then CustomColumnDisplayText.</summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            if (IsGroupRow(rowHandle)) return GetDisplayText(column, GetGroupRowValue(rowHandle, column), -1, rowHandle);
            int index = GetDataSourceRowIndex(rowHandle);
            return index < 0 ? string.Empty : GetRowCellDisplayTextCore(index, column);
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName)
        {
            var column = columns.ColumnByFieldName(fieldName);
            return column != null ? GetRowCellDisplayText(rowHandle, column) : Convert.ToString(GetRowCellValue(rowHandle, fieldName));
        }

        public string GetFocusedRowCellDisplayText(GridColumn column) { return GetRowCellDisplayText(FocusedRowHandle, column); }
        public string GetFocusedRowCellDisplayText(string fieldName) { return GetRowCellDisplayText(FocusedRowHandle, fieldName); }

        internal string GetRowCellDisplayTextCore(int listIndex, GridColumn column)
        {
            return GetDisplayText(column, GetListSourceRowCellValue(listIndex, column), listIndex, GridControl.InvalidRowHandle);
        }

        internal string GetDisplayText(GridColumn column, object value, int listIndex, int groupRowHandle)
        {
            var item = column.RealColumnEdit;
            string text;
            if (item is RepositoryItemCheckEdit && !(value is string)) text = Convert.ToString(value);
            else
            {
                var format = column.DisplayFormat.IsEmpty ? item.DisplayFormat : column.DisplayFormat;
                if (value is DateRangeGroup) text = value.ToString();
                else if (item.IsNullValue(value) && item.NullText.Length > 0) text = item.NullText;
                else text = item.GetDisplayText(format, value);
            }
            var handler = GetHandler<CustomColumnDisplayTextEventHandler>(customColumnDisplayText);
            if (handler == null) return text ?? string.Empty;
            var e = new CustomColumnDisplayTextEventArgs(groupRowHandle, column, value, text, listIndex);
            handler(this, e);
            return e.DisplayText ?? string.Empty;
        }

        /// <summary>The value a group row groups by, for its column; null for other columns.</summary>
        public virtual object GetGroupRowValue(int rowHandle) { return null; }
        public virtual object GetGroupRowValue(int rowHandle, GridColumn column) { return null; }
        #endregion

        #region filter
        public CriteriaOperator ActiveFilterCriteria
        {
            get { return activeFilterCriteria; }
            set { activeFilterCriteria = value; MarkDataDirty(); }
        }

        public string ActiveFilterString
        {
            get { return CriteriaOperator.ToString(activeFilterCriteria); }
            set { ActiveFilterCriteria = CriteriaOperator.Parse(value); }
        }

        public bool ActiveFilterEnabled { get { return activeFilterEnabled; } set { activeFilterEnabled = value; MarkDataDirty(); } }
        public void ClearColumnsFilter() { columnFilters.Clear(); ActiveFilterCriteria = null; }

        readonly Dictionary<GridColumn, HashSet<string>> columnFilters = new Dictionary<GridColumn, HashSet<string>>();

        /// <summary>The items a column's filter list offers: the texts its rows show, once each; FilterPopupExcelData may change them.</summary>
        internal List<object> GetColumnFilterItems(GridColumn column)
        {
            EnsureList();
            var items = new List<object>();
            var seen = new HashSet<string>();
            if (list != null)
                for (int i = 0; i < list.Count; i++)
                {
                    var value = GetListSourceRowCellValue(i, column);
                    var text = GetDisplayText(column, value, i, GridControl.InvalidRowHandle);
                    if (seen.Add(text)) items.Add(new Grid.ExcelFilterDataItem(value, text));
                }
            items.Sort((a, b) => string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase));
            GetHandler<Grid.FilterPopupExcelDataEventHandler>(filterPopupExcelData)?.Invoke(this, new Grid.FilterPopupExcelDataEventArgs(column, items));
            return items;
        }

        /// <summary>Keeps only the rows whose text in the column is one of the given (all rows for null).</summary>
        internal void SetColumnFilter(GridColumn column, IEnumerable<string> texts)
        {
            if (texts == null) columnFilters.Remove(column);
            else columnFilters[column] = new HashSet<string>(texts, StringComparer.CurrentCultureIgnoreCase);
            MarkDataDirty();
        }

        internal HashSet<string> GetColumnFilter(GridColumn column)
        {
            HashSet<string> texts;
            return columnFilters.TryGetValue(column, out texts) ? texts : null;
        }

        /// <summary>The find-panel text; rows that show it in a visible column stay.</summary>
        public string FindFilterText { get { return findFilterText; } }
        public void ApplyFindFilter(string text) { findFilterText = (text ?? string.Empty).Trim(); MarkDataDirty(); }

        CriteriaOperator GetFindCriteria()
        {
            if (findFilterText.Length == 0) return null;
            var operands = columns.GetVisible().Select(c => (CriteriaOperator)new FunctionOperator(FunctionOperatorType.Contains,
                new OperandProperty(c.FieldName), new OperandValue(findFilterText))).ToArray();
            return operands.Length == 0 ? null : CriteriaOperator.Or(operands);
        }
        #endregion

        #region sorting
        internal void OnSortChanged()
        {
            if (sortingDepth > 0) { MarkDataDirty(); return; }
            sortingDepth++;
            try
            {
                GetHandler<EventHandler>(startSorting)?.Invoke(this, EventArgs.Empty);
                MarkDataDirty();
                GetHandler<EventHandler>(endSorting)?.Invoke(this, EventArgs.Empty);
            }
            finally { sortingDepth--; }
        }

        public void ClearSorting()
        {
            var groups = sortInfo.Take(sortInfo.GroupCount).ToArray();
            sortInfo.ClearAndAddRange(groups, groups.Length);
        }

        public void BeginSort() { BeginDataUpdate(); }
        public void EndSort() { EndDataUpdate(); }

        public void BeginDataUpdate() { dataLock++; BeginUpdate(); }
        public void EndDataUpdate()
        {
            if (dataLock > 0 && --dataLock == 0) { dataDirty = true; EnsureData(); }
            EndUpdate();
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
            if (!IsLockUpdate && dataDirty && dataLock == 0) EnsureData();
        }

        /// <summary>Reads the rows of the data source again.</summary>
        public override void RefreshData() { MarkDataDirty(); Invalidate(); }

        /// <summary>Takes the list from the data source again (its DataSource may now give another list), keeping the focused row.</summary>
        internal void RefreshDataSource()
        {
            Subscribe(null);
            list = null;
            fieldDescriptors = null;
            serverState = null;
            MarkDataDirty();
        }

        public void RefreshRow(int rowHandle) { Invalidate(); }
        #endregion

        #region columns
        internal virtual void OnColumnChanged(GridColumn column) { LayoutChanged(); }
        internal virtual void OnColumnDataChanged(GridColumn column) { MarkDataDirty(); }
        internal virtual void OnColumnsChanged() { MarkDataDirty(); LayoutChanged(); }
        internal virtual void BestFitColumn(GridColumn column) { }

        public GridColumn GetColumn(string fieldName) { return columns.ColumnByFieldName(fieldName); }

        public void SetColumnError(GridColumn column, string errorText) { SetColumnError(column, errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default); }

        /// <summary>Marks a cell of the focused row (or the whole row for no column) with an error, shown with an icon.</summary>
        public void SetColumnError(GridColumn column, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType)
        {
            string key = column == null ? string.Empty : column.FieldName + "|" + column.Name;
            if (string.IsNullOrEmpty(errorText)) columnErrors.Remove(key); else columnErrors[key] = errorText;
            Invalidate();
        }

        public string GetColumnError(GridColumn column)
        {
            string text;
            return columnErrors.TryGetValue(column == null ? string.Empty : column.FieldName + "|" + column.Name, out text) ? text : string.Empty;
        }

        public void ClearColumnErrors() { columnErrors.Clear(); Invalidate(); }
        public bool HasColumnErrors { get { return columnErrors.Count > 0; } }
        #endregion

        #region focus
        /// <summary>The focused row; setting it leaves the current row (validating it) and raises FocusedRowChanged.</summary>
        public int FocusedRowHandle
        {
            get { EnsureData(); return focusedRowHandle; }
            set
            {
                EnsureData();
                if (value == focusedRowHandle) return;
                if (!IsValidRowHandle(value) && value != GridControl.InvalidRowHandle && !(value == GridControl.NewItemRowHandle && pendingNewListIndex >= 0)) return;
                if (!LeaveRow(value)) return;
                SetFocusedRowCore(value, false);
            }
        }

        /// <summary>Closes the editor, lets BeforeLeaveRow refuse, and validates the row being left.</summary>
        bool LeaveRow(int newHandle)
        {
            if (focusedRowHandle == GridControl.InvalidRowHandle) return true;
            var handler = GetHandler<RowAllowEventHandler>(beforeLeaveRow);
            if (handler != null)
            {
                var e = new RowAllowEventArgs(focusedRowHandle, true);
                handler(this, e);
                if (!e.Allow) return false;
            }
            if (!CloseEditor()) return false;
            return UpdateCurrentRow();
        }

        void SetFocusedRowCore(int handle, bool byData)
        {
            int previous = focusedRowHandle;
            focusedRowHandle = handle;
            focusedRowObject = GetRow(handle);
            editingRow = null;
            columnErrors.Clear();
            if (!optionsSelection.MultiSelect || byData == false && !multiSelectChanging) SyncSelectionWithFocus();
            SyncCurrencyPosition();
            MakeRowVisible(handle);
            GetHandler<FocusedRowChangedEventHandler>(focusedRowChanged)?.Invoke(this, new FocusedRowChangedEventArgs(previous, handle));
            GetHandler<FocusedRowObjectChangedEventHandler>(focusedRowObjectChanged)?.Invoke(this, new FocusedRowObjectChangedEventArgs(handle, focusedRowObject));
            Invalidate();
        }

        bool multiSelectChanging;
        /// <summary>Moves the focus without changing the selection (as ctrl+click does in a multi-select view).</summary>
        protected void SetFocusedRowKeepSelection(int handle)
        {
            multiSelectChanging = true;
            try { FocusedRowHandle = handle; }
            finally { multiSelectChanging = false; }
        }

        public virtual void MakeRowVisible(int rowHandle) { }
        public void MakeRowVisible(int rowHandle, bool invalidate) { MakeRowVisible(rowHandle); }

        public GridColumn FocusedColumn
        {
            get { if (focusedColumn == null || !focusedColumn.Visible) focusedColumn = columns.GetVisible().FirstOrDefault(); return focusedColumn; }
            set
            {
                var previous = FocusedColumn;
                if (value == previous) return;
                CloseEditor();
                focusedColumn = value;
                GetHandler<FocusedColumnChangedEventHandler>(focusedColumnChanged)?.Invoke(this, new FocusedColumnChangedEventArgs(previous, value));
                Invalidate();
            }
        }

        public object FocusedValue { get { return GetRowCellValue(FocusedRowHandle, FocusedColumn); } }

        public void MoveFirst() { if (RowCount > 0) FocusedRowHandle = GetVisibleRowHandle(0); }
        public void MoveLast() { if (RowCount > 0) FocusedRowHandle = GetVisibleRowHandle(RowCount - 1); }
        public void MoveNext() { MoveBy(1); }
        public void MovePrev() { MoveBy(-1); }
        public void MoveBy(int delta)
        {
            if (RowCount == 0) return;
            int visible = GetVisibleIndex(FocusedRowHandle);
            int target = Math.Max(0, Math.Min(RowCount - 1, (visible < 0 ? (delta > 0 ? -1 : RowCount) : visible) + delta));
            FocusedRowHandle = GetVisibleRowHandle(target);
        }
        #endregion

        #region selection
        void SyncSelectionWithFocus()
        {
            if (optionsSelection.MultiSelect && multiSelectChanging) return;
            var focused = GetRow(focusedRowHandle);
            bool same = selectedRows.Count == (focused == null ? 0 : 1) && (focused == null || ReferenceEquals(selectedRows[0], focused));
            if (same) return;
            selectedRows.Clear();
            if (focused != null) selectedRows.Add(focused);
            RaiseSelectionChanged(new SelectionChangedEventArgs());
        }

        protected void RaiseSelectionChanged(SelectionChangedEventArgs e) { GetHandler<SelectionChangedEventHandler>(selectionChanged)?.Invoke(this, e); Invalidate(); }

        /// <summary>The handles of the selected data rows in the order shown.</summary>
        public int[] GetSelectedRows()
        {
            EnsureData();
            return selectedRows.Select(FindRowHandleOfObject).Where(h => h != GridControl.InvalidRowHandle)
                .OrderBy(h => h == GridControl.NewItemRowHandle ? -1 : GetVisibleIndex(h)).ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public bool IsRowSelected(int rowHandle)
        {
            var row = GetRow(rowHandle);
            return row != null && selectedRows.Any(r => ReferenceEquals(r, row));
        }

        public void SelectRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null || IsRowSelected(rowHandle)) return;
            if (!optionsSelection.MultiSelect) { FocusedRowHandle = rowHandle; return; }
            selectedRows.Add(row);
            RaiseSelectionChanged(new SelectionChangedEventArgs(CollectionChangeAction.Add, rowHandle));
        }

        public void UnselectRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null || !selectedRows.Remove(row)) return;
            RaiseSelectionChanged(new SelectionChangedEventArgs(CollectionChangeAction.Remove, rowHandle));
        }

        /// <summary>Selects the rows from the first handle to the second (as SelectRange).</summary>
        public void SelectRows(int startRowHandle, int endRowHandle) { SelectRange(startRowHandle, endRowHandle); }

        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            int from = GetVisibleIndex(startRowHandle), to = GetVisibleIndex(endRowHandle);
            if (from < 0 || to < 0) return;
            if (from > to) { int t = from; from = to; to = t; }
            for (int i = from; i <= to; i++)
            {
                var row = GetRow(GetVisibleRowHandle(i));
                if (row != null && !selectedRows.Any(r => ReferenceEquals(r, row))) selectedRows.Add(row);
            }
            RaiseSelectionChanged(new SelectionChangedEventArgs());
        }

        public void ClearSelection()
        {
            if (selectedRows.Count == 0) return;
            selectedRows.Clear();
            RaiseSelectionChanged(new SelectionChangedEventArgs());
        }

        public void SelectAll()
        {
            if (!optionsSelection.MultiSelect) return;
            EnsureData();
            selectedRows.Clear();
            foreach (int index in dataRows) selectedRows.Add(list[index]);
            RaiseSelectionChanged(new SelectionChangedEventArgs());
        }

        public void InvertRowSelection(int rowHandle) { if (IsRowSelected(rowHandle)) UnselectRow(rowHandle); else SelectRow(rowHandle); }
        #endregion

        #region adding, updating and deleting rows
        bool AllowAddRows { get { return optionsBehavior.AllowAddRows != DefaultBoolean.False && !optionsBehavior.ReadOnly; } }

        /// <summary>Adds a row to the data source and focuses it as the new-item row; InitNewRow lets code fill it.</summary>
        public virtual void AddNewRow()
        {
            EnsureData();
            if (list == null || list.IsReadOnly || list.IsFixedSize) return;
            if (!LeaveRow(GridControl.NewItemRowHandle)) return;
            object row;
            var bindingList = list as IBindingList;
            dataLock++;
            try
            {
                if (bindingList != null && bindingList.AllowNew) row = bindingList.AddNew();
                else
                {
                    var type = ListBindingHelper.GetListItemType(list);
                    if (type == null || type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null) return;
                    row = Activator.CreateInstance(type);
                    list.Add(row);
                }
                pendingNewListIndex = IndexInList(row);
                if (pendingNewListIndex < 0) pendingNewListIndex = list.Count - 1;
            }
            finally { dataLock--; }
            dataDirty = true;
            EnsureData();
            SetFocusedRowCore(GridControl.NewItemRowHandle, false);
            rowModified = true;
            GetHandler<Grid.InitNewRowEventHandler>(initNewRow)?.Invoke(this, new Grid.InitNewRowEventArgs(GridControl.NewItemRowHandle));
            Invalidate();
        }

        /// <summary>Validates a changed or new focused row (ValidateRow) and stores it; false when it is not valid.</summary>
        public virtual bool UpdateCurrentRow()
        {
            if (!CloseEditor()) return false;
            if (!rowModified) { EndRowEdit(true); return true; }
            int handle = focusedRowHandle;
            var row = GetRow(handle);
            var validate = new ValidateRowEventArgs(handle, row);
            GetHandler<ValidateRowEventHandler>(validateRow)?.Invoke(this, validate);
            if (!validate.Valid)
            {
                var e = new InvalidRowExceptionEventArgs(validate.ErrorText, null, handle, row) { ExceptionMode = ExceptionMode.DisplayError };
                GetHandler<InvalidRowExceptionEventHandler>(invalidRowException)?.Invoke(this, e);
                switch (e.ExceptionMode)
                {
                    case ExceptionMode.Ignore: CancelUpdateCurrentRow(); return true;
                    case ExceptionMode.ThrowException: throw new WarningException(e.ErrorText);
                    case ExceptionMode.NoAction: return false;
                    default:
                        string text = string.IsNullOrEmpty(e.ErrorText) ? "The row is not valid." : e.ErrorText;
                        if (MessageBox.Show(GridControl?.FindForm(), text + "\r\n\r\nDo you want to correct the value?", e.WindowCaption,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
                        {
                            CancelUpdateCurrentRow();
                            return true;
                        }
                        return false;
                }
            }
            rowModified = false;
            bool wasNew = pendingNewListIndex >= 0;
            EndRowEdit(true);
            if (wasNew)
            {
                var bindingList = list as ICancelAddNew;
                int index = pendingNewListIndex;
                pendingNewListIndex = -1;
                bindingList?.EndNew(index);
                dataDirty = true;
                EnsureData();
                handle = FindRowHandleOfObject(row);
                focusedRowHandle = handle;
                focusedRowObject = row;
            }
            GetHandler<RowObjectEventHandler>(rowUpdated)?.Invoke(this, new RowObjectEventArgs(handle, row));
            Invalidate();
            return true;
        }

        void EndRowEdit(bool commit)
        {
            var row = editingRow as IEditableObject;
            editingRow = null;
            if (row == null) return;
            if (commit) row.EndEdit(); else row.CancelEdit();
        }

        /// <summary>Drops the changes of the focused row; a new row is taken out of the data source.</summary>
        public virtual void CancelUpdateCurrentRow()
        {
            HideEditor();
            rowModified = false;
            EndRowEdit(false);
            if (pendingNewListIndex < 0) { Invalidate(); return; }
            int index = pendingNewListIndex;
            pendingNewListIndex = -1;
            dataLock++;
            try
            {
                var cancel = list as ICancelAddNew;
                if (cancel != null) cancel.CancelNew(index);
                else if (index < list.Count) list.RemoveAt(index);
            }
            finally { dataLock--; }
            dataDirty = true;
            EnsureData();
            SetFocusedRowCore(RowCount > 0 ? GetVisibleRowHandle(0) : GridControl.InvalidRowHandle, true);
        }

        /// <summary>Whether the focused row has changes not yet validated.</summary>
        public bool IsRowModified { get { return rowModified; } }
        internal bool HasPendingNewRow { get { return pendingNewListIndex >= 0; } }
        internal bool CanAddRows { get { return AllowAddRows && list != null && !list.IsReadOnly && !list.IsFixedSize; } }

        /// <summary>Takes a data row out of the data source and raises RowDeleted.</summary>
        public virtual void DeleteRow(int rowHandle)
        {
            if (rowHandle == GridControl.NewItemRowHandle) { CancelUpdateCurrentRow(); return; }
            int index = GetDataSourceRowIndex(rowHandle);
            if (index < 0 || list == null || list.IsReadOnly || list.IsFixedSize) return;
            if (activeEditorRow == rowHandle) HideEditor();
            var row = list[index];
            if (rowHandle == focusedRowHandle) { rowModified = false; editingRow = null; }
            selectedRows.Remove(row);
            list.RemoveAt(index);
            if (!(list is IBindingList)) MarkDataDirty();
            EnsureData();
            GetHandler<RowDeletedEventHandler>(rowDeleted)?.Invoke(this, new RowDeletedEventArgs(rowHandle, row));
        }

        public void DeleteSelectedRows()
        {
            var rows = GetSelectedRows().Select(GetRow).Where(r => r != null).ToList();
            foreach (var row in rows)
            {
                int handle = FindRow(row);
                if (handle != GridControl.InvalidRowHandle) DeleteRow(handle);
            }
        }
        #endregion

        #region in-place editing
        public override BaseEdit ActiveEditor { get { return activeEditor; } }
        public object EditingValue { get { return activeEditor?.EditValue; } set { if (activeEditor != null) activeEditor.EditValue = value; } }
        public bool EditingValueModified { get { return activeEditor != null && (activeEditorModified || activeEditor.IsModified); } }

        /// <summary>The editor a cell uses: CustomRowCellEdit's choice, else the column's.</summary>
        public RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            return GetCellEditor(rowHandle, column, false);
        }

        protected internal virtual RepositoryItem GetCellEditor(int rowHandle, GridColumn column, bool forEditing) { return column?.RealColumnEdit; }

        /// <summary>Whether a cell may be edited: the view, the column and the row allow it.</summary>
        protected internal bool CanEditCell(int rowHandle, GridColumn column)
        {
            if (column == null || !optionsBehavior.Editable || optionsBehavior.ReadOnly) return false;
            if (!column.OptionsColumn.AllowEdit || !column.OptionsColumn.AllowFocus) return false;
            return rowHandle == GridControl.NewItemRowHandle ? pendingNewListIndex >= 0 : IsDataRow(rowHandle);
        }

        /// <summary>The bounds of a cell in grid control coordinates; empty when it is not shown.</summary>
        protected internal virtual Rectangle GetCellBounds(int rowHandle, GridColumn column) { return Rectangle.Empty; }

        bool postingEditor;

        /// <summary>Opens an in-place editor on the focused cell, unless ShowingEditor cancels.</summary>
        public override void ShowEditor()
        {
            var column = FocusedColumn;
            int rowHandle = FocusedRowHandle;
            if (activeEditor != null || GridControl == null || !CanEditCell(rowHandle, column)) return;
            var showing = new CancelEventArgs();
            GetHandler<CancelEventHandler>(showingEditor)?.Invoke(this, showing);
            if (showing.Cancel) return;
            MakeRowVisible(rowHandle);
            var bounds = GetCellBounds(rowHandle, column);
            if (bounds.IsEmpty) return;
            var item = GetCellEditor(rowHandle, column, true) ?? column.RealColumnEdit;
            var editor = item.CreateEditor();
            editor.InplaceType = InplaceType.Grid;
            editor.MenuManager = GridControl.MenuManager;
            if (item.ReadOnly || column.OptionsColumn.ReadOnly) editor.Properties.ReadOnly = true;
            editor.Properties.Appearance.Assign(column.AppearanceCell);
            editor.EditValue = GetRowCellValue(rowHandle, column);
            editor.IsModified = false;
            editor.Bounds = bounds;
            activeEditor = editor;
            activeEditorItem = item;
            activeEditorRow = rowHandle;
            activeEditorColumn = column;
            activeEditorModified = false;
            editor.EditValueChanged += OnActiveEditorValueChanged;
            editor.KeyDown += OnActiveEditorKeyDown;
            editor.Leave += OnActiveEditorLeave;
            GridControl.Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
            if (optionsBehavior.AutoSelectAllInEditor) editor.SelectAll();
            GetHandler<EventHandler>(shownEditor)?.Invoke(this, EventArgs.Empty);
        }

        void OnActiveEditorValueChanged(object sender, EventArgs e)
        {
            if (sender != activeEditor || postingEditor) return;
            activeEditorModified = true;
            BeginRowEdit(activeEditorRow);
            RaiseCellValueChanging(new CellValueChangedEventArgs(activeEditorRow, activeEditorColumn, activeEditor.EditValue));
        }

        void OnActiveEditorKeyDown(object sender, KeyEventArgs e)
        {
            GridControl?.RaiseEditorKeyDown(e);
            if (e.Handled || sender != activeEditor) return;
            var popup = activeEditor as PopupBaseEdit;
            bool popupOpen = popup != null && popup.IsPopupOpen;
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    if (popupOpen) return;
                    HideEditor();
                    GridControl?.Focus();
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    if (popupOpen || activeEditor is MemoEdit) return;
                    if (CloseEditor()) GridControl?.Focus();
                    e.Handled = true;
                    break;
                case Keys.Tab:
                    if (CloseEditor()) { GridControl?.Focus(); MoveFocusedColumn(e.Shift ? -1 : 1); }
                    e.Handled = true;
                    break;
                case Keys.Up:
                case Keys.Down:
                    if (popupOpen || e.Alt || activeEditor is MemoEdit) return;
                    if (CloseEditor()) { GridControl?.Focus(); MoveBy(e.KeyCode == Keys.Up ? -1 : 1); }
                    e.Handled = true;
                    break;
            }
        }

        void OnActiveEditorLeave(object sender, EventArgs e)
        {
            if (sender != activeEditor) return;
            var popup = activeEditor as PopupBaseEdit;
            if (popup != null && popup.IsPopupOpen) return;
            CloseEditor();
        }

        /// <summary>Moves the focused column among the visible ones.</summary>
        protected internal void MoveFocusedColumn(int delta)
        {
            var visible = columns.GetVisible().Where(c => c.OptionsColumn.AllowFocus && c.OptionsColumn.TabStop).ToList();
            if (visible.Count == 0) return;
            int index = visible.IndexOf(FocusedColumn) + delta;
            if (index >= visible.Count) { index = 0; MoveBy(1); }
            else if (index < 0) { index = visible.Count - 1; MoveBy(-1); }
            FocusedColumn = visible[index];
        }

        /// <summary>Validates the editor's value (ValidatingEditor) and stores it in the cell; false when it is not valid.</summary>
        public override bool PostEditor()
        {
            if (activeEditor == null) return true;
            bool modified = activeEditorModified || activeEditor.IsModified;
            if (!activeEditor.Properties.ReadOnly && !activeEditor.DoValidate()) return false;
            if (!(modified || activeEditorModified)) return true;
            var e = new BaseContainerValidateEditorEventArgs(activeEditor.EditValue);
            GetHandler<BaseContainerValidateEditorEventHandler>(validatingEditor)?.Invoke(this, e);
            if (!e.Valid)
            {
                var invalid = new InvalidValueExceptionEventArgs(e.ErrorText, null, e.Value);
                GetHandler<InvalidValueExceptionEventHandler>(invalidValueException)?.Invoke(this, invalid);
                if (invalid.ExceptionMode == ExceptionMode.Ignore) { HideEditor(); return true; }
                activeEditor.ErrorText = string.IsNullOrEmpty(e.ErrorText) ? "Invalid value" : e.ErrorText;
                return false;
            }
            postingEditor = true;
            try
            {
                activeEditor.IsModified = false;
                activeEditorModified = false;
                activeEditor.ErrorText = string.Empty;
                SetRowCellValue(activeEditorRow, activeEditorColumn, e.Value);
            }
            finally { postingEditor = false; }
            return true;
        }

        /// <summary>Posts the editor's value and closes it; false (the editor stays) when the value is not valid.</summary>
        public override bool CloseEditor()
        {
            if (activeEditor == null) return true;
            if (!PostEditor()) return false;
            HideEditor();
            return true;
        }

        /// <summary>Closes the editor without storing its value.</summary>
        public override void HideEditor()
        {
            var editor = activeEditor;
            if (editor == null) return;
            activeEditor = null;
            activeEditorItem = null;
            activeEditorRow = GridControl.InvalidRowHandle;
            activeEditorColumn = null;
            editor.EditValueChanged -= OnActiveEditorValueChanged;
            editor.KeyDown -= OnActiveEditorKeyDown;
            editor.Leave -= OnActiveEditorLeave;
            bool hadFocus = editor.ContainsFocus;
            editor.Parent?.Controls.Remove(editor);
            if (hadFocus && GridControl != null && GridControl.CanFocus) GridControl.Focus();
            editor.Dispose();
            GetHandler<EventHandler>(hiddenEditor)?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        /// <summary>Keeps the open editor over its cell after scrolling or a layout change.</summary>
        protected void UpdateEditorBounds()
        {
            if (activeEditor == null) return;
            var bounds = GetCellBounds(activeEditorRow, activeEditorColumn);
            if (bounds.IsEmpty) { CloseEditor(); return; }
            if (activeEditor.Bounds != bounds) activeEditor.Bounds = bounds;
        }
        #endregion

        #region layout
        protected override XElement SaveLayout()
        {
            var layout = base.SaveLayout();
            foreach (var column in columns)
                layout.Add(new XElement("Column",
                    new XAttribute("Name", column.Name ?? string.Empty), new XAttribute("FieldName", column.FieldName),
                    new XAttribute("VisibleIndex", column.VisibleIndex), new XAttribute("Width", column.Width),
                    new XAttribute("SortOrder", column.SortOrder), new XAttribute("SortIndex", sortInfo.IndexOfColumn(column)),
                    new XAttribute("GroupIndex", column.GroupIndex)));
            layout.Add(new XAttribute("GroupCount", sortInfo.GroupCount));
            return layout;
        }

        protected override void RestoreLayout(XElement layout)
        {
            BeginUpdate();
            try
            {
                var sorts = new List<Tuple<int, GridColumnSortInfo>>();
                var visible = new List<Tuple<int, GridColumn>>();
                foreach (var element in layout.Elements("Column"))
                {
                    string name = (string)element.Attribute("Name"), field = (string)element.Attribute("FieldName");
                    var column = (!string.IsNullOrEmpty(name) ? columns.ColumnByName(name) : null) ?? columns.ColumnByFieldName(field);
                    if (column == null) continue;
                    column.Width = (int?)element.Attribute("Width") ?? column.Width;
                    int visibleIndex = (int?)element.Attribute("VisibleIndex") ?? -1;
                    if (visibleIndex >= 0) visible.Add(Tuple.Create(visibleIndex, column)); else column.Visible = false;
                    ColumnSortOrder order;
                    int sortIndex = (int?)element.Attribute("SortIndex") ?? -1;
                    if (sortIndex >= 0 && Enum.TryParse((string)element.Attribute("SortOrder"), out order) && order != ColumnSortOrder.None)
                        sorts.Add(Tuple.Create(sortIndex, new GridColumnSortInfo(column, order)));
                }
                foreach (var item in visible.OrderBy(v => v.Item1)) item.Item2.VisibleIndex = item.Item1;
                sortInfo.ClearAndAddRange(sorts.OrderBy(s => s.Item1).Select(s => s.Item2).ToArray(), (int?)layout.Attribute("GroupCount") ?? 0);
            }
            finally { EndUpdate(); }
        }
        #endregion

        public override void EndInit()
        {
            base.EndInit();
            if (!IsLoading && list != null) PopulateColumnsIfNeeded();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { HideEditor(); Subscribe(null); UnbindCurrencyManager(); }
            base.Dispose(disposing);
        }
    }

    /// <summary>Evaluates filter criteria against a row, reading its fields through the given function.</summary>
    internal class CriteriaEvaluator : IClientCriteriaVisitor<object>
    {
        readonly Func<string, object> field;
        CriteriaEvaluator(Func<string, object> field) { this.field = field; }

        public static bool Fit(CriteriaOperator criteria, Func<string, object> field)
        {
            if (ReferenceEquals(criteria, null)) return true;
            return ToBool(criteria.Accept(new CriteriaEvaluator(field)));
        }

        static bool ToBool(object value) { return value is bool && (bool)value; }
        object Eval(CriteriaOperator operand) { return ReferenceEquals(operand, null) ? null : operand.Accept(this); }

        public object Visit(OperandProperty theOperand) { return field(theOperand.PropertyName); }
        public object Visit(OperandValue theOperand) { return theOperand.Value; }

        public object Visit(BetweenOperator theOperator)
        {
            var value = Eval(theOperator.TestExpression);
            return ValueComparer.Default.Compare(value, Eval(theOperator.BeginExpression)) >= 0 && ValueComparer.Default.Compare(value, Eval(theOperator.EndExpression)) <= 0;
        }

        public object Visit(BinaryOperator theOperator)
        {
            object left = Eval(theOperator.LeftOperand), right = Eval(theOperator.RightOperand);
            switch (theOperator.OperatorType)
            {
                case BinaryOperatorType.Equal: return AreEqual(left, right);
                case BinaryOperatorType.NotEqual: return !AreEqual(left, right);
                case BinaryOperatorType.Greater: return ValueComparer.Default.Compare(left, right) > 0;
                case BinaryOperatorType.Less: return ValueComparer.Default.Compare(left, right) < 0;
                case BinaryOperatorType.GreaterOrEqual: return ValueComparer.Default.Compare(left, right) >= 0;
                case BinaryOperatorType.LessOrEqual: return ValueComparer.Default.Compare(left, right) <= 0;
                case BinaryOperatorType.Like:
                    var pattern = "^" + System.Text.RegularExpressions.Regex.Escape(Convert.ToString(right)).Replace("%", ".*").Replace("_", ".") + "$";
                    return System.Text.RegularExpressions.Regex.IsMatch(Convert.ToString(left), pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            if (left == null || right == null) return null;
            decimal a = Convert.ToDecimal(left), b = Convert.ToDecimal(right);
            switch (theOperator.OperatorType)
            {
                case BinaryOperatorType.Plus: return left is string || right is string ? Convert.ToString(left) + Convert.ToString(right) : a + b;
                case BinaryOperatorType.Minus: return a - b;
                case BinaryOperatorType.Multiply: return a * b;
                case BinaryOperatorType.Divide: return b == 0 ? null : a / b;
                case BinaryOperatorType.Modulo: return b == 0 ? null : a % b;
                case BinaryOperatorType.BitwiseAnd: return (long)a & (long)b;
                case BinaryOperatorType.BitwiseOr: return (long)a | (long)b;
                case BinaryOperatorType.BitwiseXor: return (long)a ^ (long)b;
            }
            return null;
        }

        static bool AreEqual(object left, object right)
        {
            if (left == null || left is DBNull || right == null || right is DBNull) return (left == null || left is DBNull) && (right == null || right is DBNull);
            if (left.GetType().IsEnum || right.GetType().IsEnum)
            {
                try { return Convert.ToInt64(left) == Convert.ToInt64(right); }
                catch (Exception e) when (e is FormatException || e is InvalidCastException) { return string.Equals(left.ToString(), right.ToString(), StringComparison.OrdinalIgnoreCase); }
            }
            return ValueComparer.Default.Compare(left, right) == 0;
        }

        public object Visit(UnaryOperator theOperator)
        {
            var value = Eval(theOperator.Operand);
            switch (theOperator.OperatorType)
            {
                case UnaryOperatorType.Not: return !ToBool(value);
                case UnaryOperatorType.IsNull: return value == null || value is DBNull;
                case UnaryOperatorType.Minus: return value == null ? null : -Convert.ToDecimal(value);
                case UnaryOperatorType.BitwiseNot: return value == null ? null : ~Convert.ToInt64(value);
            }
            return value;
        }

        public object Visit(InOperator theOperator)
        {
            var value = Eval(theOperator.LeftOperand);
            return theOperator.Operands.Any(o => AreEqual(value, Eval(o)));
        }

        public object Visit(GroupOperator theOperator)
        {
            if (theOperator.OperatorType == GroupOperatorType.And) return theOperator.Operands.All(o => ToBool(Eval(o)));
            return theOperator.Operands.Any(o => ToBool(Eval(o)));
        }

        public object Visit(FunctionOperator theOperator)
        {
            var values = theOperator.Operands.Select(Eval).ToList();
            string Text(int i) { return i < values.Count ? Convert.ToString(values[i]) ?? string.Empty : string.Empty; }
            switch (theOperator.OperatorType)
            {
                case FunctionOperatorType.Contains: return Text(0).IndexOf(Text(1), StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FunctionOperatorType.StartsWith: return Text(0).StartsWith(Text(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.EndsWith: return Text(0).EndsWith(Text(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.IsNull: return values.Count > 1 ? (values[0] ?? values[1]) : values.Count == 0 || values[0] == null || values[0] is DBNull;
                case FunctionOperatorType.IsNullOrEmpty: return Text(0).Length == 0;
                case FunctionOperatorType.Upper: return Text(0).ToUpper();
                case FunctionOperatorType.Lower: return Text(0).ToLower();
                case FunctionOperatorType.Trim: return Text(0).Trim();
                case FunctionOperatorType.Len: return Text(0).Length;
                case FunctionOperatorType.Iif: return ToBool(values.ElementAtOrDefault(0)) ? values.ElementAtOrDefault(1) : values.ElementAtOrDefault(2);
                case FunctionOperatorType.Today:
                case FunctionOperatorType.LocalDateTimeToday: return DateTime.Today;
                case FunctionOperatorType.Now:
                case FunctionOperatorType.LocalDateTimeNow:
                case FunctionOperatorType.GetDate: return DateTime.Now;
            }
            return null;
        }
    }
}
