// Stand-in for DevExpress (DevExpress.XtraGrid.Columns): a grid column names the field it shows, its
// caption, place, width, editor, formats, sorting and grouping, and its summaries; the view reads and
// shows the rows through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum ColumnFilterMode { Value, DisplayText }
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText, Hour, Minute }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean Printable { get; set; } = DefaultBoolean.Default;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool TabStop { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
    }

    public class OptionsColumnEditForm
    {
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
    }

    public class GridColumn : Component
    {
        string fieldName = string.Empty, caption = string.Empty, name = string.Empty;
        int visibleIndex = -1, width = 75, minWidth = 20, maxWidth, groupIndex = -1;
        bool visible;
        ColumnSortOrder sortOrder;
        RepositoryItem columnEdit, defaultEdit;
        UnboundColumnType unboundType;
        readonly AppearanceObject appearanceCell = new AppearanceObject(), appearanceHeader = new AppearanceObject();
        readonly FormatInfo displayFormat = new FormatInfo(), groupFormat = new FormatInfo();
        readonly OptionsColumn optionsColumn = new OptionsColumn();
        readonly OptionsColumnFilter optionsFilter = new OptionsColumnFilter();
        readonly OptionsColumnEditForm optionsEditForm = new OptionsColumnEditForm();
        readonly GridColumnSummaryItemCollection summary;

        public GridColumn()
        {
            summary = new GridColumnSummaryItemCollection(this);
            EventHandler changed = (s, e) => OnChanged();
            appearanceCell.Changed += changed;
            appearanceHeader.Changed += changed;
            displayFormat.Changed += changed;
        }

        /// <summary>The view that holds the column; null until it is added to one.</summary>
        public ColumnView View { get { return Collection?.View; } }
        internal GridColumnCollection Collection { get; set; }

        public string Name { get { return name; } set { name = value ?? string.Empty; } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? string.Empty; defaultEdit = null; OnDataChanged(); } }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnChanged(); } }
        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }

        /// <summary>The caption shown in the header: Caption, else the field name split into words.</summary>
        public string GetCaption()
        {
            if (caption.Length > 0) return caption;
            var text = new System.Text.StringBuilder();
            for (int i = 0; i < fieldName.Length; i++)
            {
                char c = fieldName[i];
                if (i > 0 && char.IsUpper(c) && !char.IsUpper(fieldName[i - 1])) text.Append(' ');
                text.Append(c);
            }
            return text.ToString();
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (View != null) View.Columns.OnVisibilityChanged(this, visible ? int.MaxValue : -1);
                else visibleIndex = visible ? Math.Max(visibleIndex, 0) : -1;
                OnChanged();
            }
        }

        /// <summary>The column's place among the visible columns; -1 hides it.</summary>
        public int VisibleIndex
        {
            get { return visible ? visibleIndex : -1; }
            set
            {
                visible = value >= 0;
                if (View != null) View.Columns.OnVisibilityChanged(this, value);
                else visibleIndex = value;
                OnChanged();
            }
        }
        internal void SetVisibleIndex(int index) { visibleIndex = index; visible = index >= 0; }

        public int AbsoluteIndex
        {
            get { return Collection == null ? -1 : Collection.IndexOf(this); }
            set { if (Collection != null && value >= 0 && value < Collection.Count) Collection.Move(this, value); }
        }

        public int Width { get { return width; } set { width = Math.Max(value, minWidth); OnChanged(); } }
        public int MinWidth { get { return minWidth; } set { minWidth = Math.Max(0, value); if (width < minWidth) width = minWidth; OnChanged(); } }
        public int MaxWidth { get { return maxWidth; } set { maxWidth = Math.Max(0, value); OnChanged(); } }
        /// <summary>The width the view draws the column with (after auto width); set while laying out.</summary>
        public int VisibleWidth { get; internal set; }

        public AppearanceObject AppearanceCell { get { return appearanceCell; } }
        public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
        public FormatInfo DisplayFormat { get { return displayFormat; } }
        public FormatInfo GroupFormat { get { return groupFormat; } }
        public OptionsColumn OptionsColumn { get { return optionsColumn; } }
        public OptionsColumnFilter OptionsFilter { get { return optionsFilter; } }
        public OptionsColumnEditForm OptionsEditForm { get { return optionsEditForm; } }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public FixedStyle Fixed { get; set; }

        public bool ReadOnly { get { return optionsColumn.ReadOnly || (View != null && View.IsReadOnlyView); } }

        /// <summary>The editor that shows and edits the column's values.</summary>
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; OnChanged(); } }

        /// <summary>ColumnEdit, else the editor the value type calls for.</summary>
        public RepositoryItem RealColumnEdit
        {
            get
            {
                if (columnEdit != null) return columnEdit;
                return defaultEdit ?? (defaultEdit = CreateDefaultEdit(ColumnType));
            }
        }

        internal static RepositoryItem CreateDefaultEdit(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool)) return new RepositoryItemCheckEdit();
            if (type == typeof(DateTime)) return new RepositoryItemDateEdit();
            if (typeof(System.Drawing.Image).IsAssignableFrom(type) || type == typeof(byte[])) return new RepositoryItemPictureEdit();
            return new RepositoryItemTextEdit();
        }

        public UnboundColumnType UnboundType { get { return unboundType; } set { unboundType = value; defaultEdit = null; OnDataChanged(); } }
        public Type UnboundDataType { get; set; }
        public string UnboundExpression { get; set; }
        public bool IsUnbound { get { return unboundType != UnboundColumnType.Bound; } }

        /// <summary>The type of the column's values: the field's type, or the unbound type.</summary>
        public Type ColumnType
        {
            get
            {
                if (UnboundDataType != null) return UnboundDataType;
                switch (unboundType)
                {
                    case UnboundColumnType.Integer: return typeof(int);
                    case UnboundColumnType.Decimal: return typeof(decimal);
                    case UnboundColumnType.DateTime: return typeof(DateTime);
                    case UnboundColumnType.String: return typeof(string);
                    case UnboundColumnType.Boolean: return typeof(bool);
                }
                return View?.GetFieldType(fieldName) ?? typeof(object);
            }
        }

        public ColumnSortMode SortMode { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public ColumnGroupInterval GroupInterval { get; set; }

        /// <summary>The sort order; setting it adds the column to the view's sort (or takes it out).</summary>
        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                if (View != null) View.SortInfo.SetColumnOrder(this, value);
                else sortOrder = value;
            }
        }
        internal void SetSortOrder(ColumnSortOrder order) { sortOrder = order; }

        public int SortIndex
        {
            get { return View == null ? -1 : View.SortInfo.IndexOfColumn(this) - View.SortInfo.GroupCount; }
            set { if (View != null) View.SortInfo.SetSortIndex(this, value); }
        }

        /// <summary>The column's place among the grouped columns; -1 when it does not group.</summary>
        public int GroupIndex
        {
            get { return View == null ? groupIndex : View.SortInfo.GroupIndexOf(this); }
            set
            {
                if (View != null) View.SortInfo.SetGroupIndex(this, value);
                else groupIndex = value;
            }
        }
        internal int PendingGroupIndex { get { return groupIndex; } set { groupIndex = value; } }

        public GridColumnSummaryItemCollection Summary { get { return summary; } }
        /// <summary>The first summary of the column, made on first use.</summary>
        public GridColumnSummaryItem SummaryItem { get { if (summary.Count == 0) summary.Add(new GridColumnSummaryItem()); return summary[0]; } }

        public void BestFit() { View?.BestFitColumn(this); }
        public void Group() { GroupIndex = View == null ? 0 : View.SortInfo.GroupCount; }
        public void UnGroup() { GroupIndex = -1; }

        void OnChanged() { View?.OnColumnChanged(this); }
        void OnDataChanged() { View?.OnColumnDataChanged(this); }

        public override string ToString() { return GetCaption(); }
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        readonly ColumnView view;

        public GridColumnCollection(ColumnView view) { this.view = view; }

        public ColumnView View { get { return view; } }

        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
        /// <summary>The column bound to the field, else the one with that name; null when none is.</summary>
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); } }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn column in List) if (string.Equals(column.FieldName, fieldName, StringComparison.Ordinal)) return column;
            foreach (GridColumn column in List) if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return column;
            return null;
        }

        public GridColumn ColumnByName(string name)
        {
            foreach (GridColumn column in List) if (column.Name == name) return column;
            return null;
        }

        protected virtual GridColumn CreateColumn() { return view != null ? view.CreateColumn() : new GridColumn(); }

        /// <summary>A new hidden column bound to the field.</summary>
        public GridColumn AddField(string fieldName)
        {
            var column = CreateColumn();
            column.FieldName = fieldName;
            column.Name = "col" + fieldName;
            Add(column);
            return column;
        }

        /// <summary>A new visible column.</summary>
        public GridColumn AddVisible(string fieldName, string caption)
        {
            var column = AddField(fieldName);
            column.Caption = caption ?? string.Empty;
            column.Visible = true;
            return column;
        }

        public GridColumn AddVisible(string fieldName) { return AddVisible(fieldName, null); }

        public GridColumn Add() { var column = CreateColumn(); Add(column); return column; }

        public int Add(GridColumn column) { return List.Add(column); }
        public void Insert(int index, GridColumn column) { List.Insert(index, column); }
        public void AddRange(GridColumn[] columns) { foreach (var column in columns) Add(column); }
        public void Remove(GridColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(GridColumn column) { return List.Contains(column); }
        public int IndexOf(GridColumn column) { return List.IndexOf(column); }

        internal void Move(GridColumn column, int index)
        {
            InnerList.Remove(column);
            InnerList.Insert(Math.Min(index, InnerList.Count), column);
        }

        protected override void OnInsert(int index, object value)
        {
            var column = (GridColumn)value;
            if (column.Collection != null && column.Collection != this) column.Collection.Remove(column);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            var column = (GridColumn)value;
            column.Collection = this;
            if (column.Visible) OnVisibilityChanged(column, column.VisibleIndex < 0 ? int.MaxValue : column.VisibleIndex);
            if (column.PendingGroupIndex >= 0) { int group = column.PendingGroupIndex; column.PendingGroupIndex = -1; view?.SortInfo.SetGroupIndex(column, group); }
            else if (column.SortOrder != ColumnSortOrder.None) view?.SortInfo.SetColumnOrder(column, column.SortOrder);
            view?.OnColumnsChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            var column = (GridColumn)value;
            view?.SortInfo.RemoveColumn(column);
            column.Collection = null;
            Renumber();
            view?.OnColumnsChanged();
        }

        protected override void OnClear()
        {
            foreach (GridColumn column in InnerList) { view?.SortInfo.RemoveColumn(column); column.Collection = null; }
        }

        protected override void OnClearComplete() { view?.OnColumnsChanged(); }

        /// <summary>The visible columns in their order.</summary>
        internal List<GridColumn> GetVisible()
        {
            return InnerList.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }

        /// <summary>Puts a column at a visible place (or hides it with -1) and numbers the visible ones again.</summary>
        internal void OnVisibilityChanged(GridColumn column, int index)
        {
            var visible = GetVisible();
            visible.Remove(column);
            if (index >= 0) visible.Insert(Math.Min(index, visible.Count), column);
            else column.SetVisibleIndex(-1);
            for (int i = 0; i < visible.Count; i++) visible[i].SetVisibleIndex(i);
            view?.OnColumnChanged(column);
        }

        void Renumber()
        {
            var visible = GetVisible();
            for (int i = 0; i < visible.Count; i++) visible[i].SetVisibleIndex(i);
        }

        public new IEnumerator<GridColumn> GetEnumerator() { return InnerList.Cast<GridColumn>().GetEnumerator(); }
    }

    /// <summary>A read-only list of columns (visible, grouped or sorted columns).</summary>
    public class GridColumnReadOnlyCollection : IEnumerable<GridColumn>
    {
        readonly List<GridColumn> columns;
        internal GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns) { this.columns = columns.ToList(); }
        public int Count { get { return columns.Count; } }
        public GridColumn this[int index] { get { return columns[index]; } }
        public GridColumn this[string fieldName] { get { return columns.FirstOrDefault(c => c.FieldName == fieldName); } }
        public bool Contains(GridColumn column) { return columns.Contains(column); }
        public int IndexOf(GridColumn column) { return columns.IndexOf(column); }
        public IEnumerator<GridColumn> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; internal set; }
    }

    /// <summary>
    /// The view's sort: the grouped columns first (GroupCount of them), then the sorted ones. Changing it
    /// sorts and groups the rows again.
    /// </summary>
    public class GridColumnSortInfoCollection : IEnumerable<GridColumnSortInfo>
    {
        readonly List<GridColumnSortInfo> items = new List<GridColumnSortInfo>();
        readonly ColumnView view;
        int groupCount;

        internal GridColumnSortInfoCollection(ColumnView view) { this.view = view; }

        public int Count { get { return items.Count; } }
        /// <summary>How many of the first entries group; may be set before the entries are added.</summary>
        public int GroupCount { get { return Math.Min(groupCount, items.Count); } }
        internal void SetGroupCount(int count) { groupCount = Math.Max(0, count); Changed(); }
        public GridColumnSortInfo this[int index] { get { return items[index]; } }
        public GridColumnSortInfo this[GridColumn column] { get { return items.FirstOrDefault(i => i.Column == column); } }

        public void Add(GridColumnSortInfo info) { AddCore(info); Changed(); }
        public void Add(GridColumn column, ColumnSortOrder order) { Add(new GridColumnSortInfo(column, order)); }
        public void AddRange(GridColumnSortInfo[] infos) { foreach (var info in infos) AddCore(info); Changed(); }

        public void ClearAndAddRange(GridColumnSortInfo[] infos) { ClearAndAddRange(infos, 0); }

        /// <summary>Replaces the sort; the first groupCount entries group the rows.</summary>
        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount)
        {
            ClearCore();
            foreach (var info in infos) AddCore(info);
            this.groupCount = groupCount;
            Changed();
        }

        public void Clear() { ClearCore(); Changed(); }

        public void Remove(GridColumn column) { if (RemoveCore(column)) Changed(); }

        void AddCore(GridColumnSortInfo info)
        {
            if (info?.Column == null) return;
            RemoveCore(info.Column);
            if (info.SortOrder == ColumnSortOrder.None) info.SortOrder = ColumnSortOrder.Ascending;
            items.Add(info);
            info.Column.SetSortOrder(info.SortOrder);
        }

        bool RemoveCore(GridColumn column)
        {
            int index = items.FindIndex(i => i.Column == column);
            if (index < 0) return false;
            if (index < GroupCount) groupCount = GroupCount - 1;
            items.RemoveAt(index);
            column.SetSortOrder(ColumnSortOrder.None);
            return true;
        }

        void ClearCore()
        {
            foreach (var info in items) info.Column.SetSortOrder(ColumnSortOrder.None);
            items.Clear();
            groupCount = 0;
        }

        void Changed() { view?.OnSortChanged(); }

        internal int IndexOfColumn(GridColumn column) { return items.FindIndex(i => i.Column == column); }

        internal int GroupIndexOf(GridColumn column)
        {
            int index = IndexOfColumn(column);
            return index >= 0 && index < GroupCount ? index : -1;
        }

        internal IEnumerable<GridColumn> GroupedColumns { get { return items.Take(GroupCount).Select(i => i.Column); } }
        internal IEnumerable<GridColumn> SortedColumns { get { return items.Select(i => i.Column); } }

        internal void SetColumnOrder(GridColumn column, ColumnSortOrder order)
        {
            int index = IndexOfColumn(column);
            if (order == ColumnSortOrder.None)
            {
                if (index >= GroupCount || index < 0) Remove(column);
                else { items[index].SortOrder = ColumnSortOrder.Ascending; column.SetSortOrder(ColumnSortOrder.Ascending); Changed(); }
                return;
            }
            if (index >= 0) items[index].SortOrder = order;
            else items.Add(new GridColumnSortInfo(column, order));
            column.SetSortOrder(order);
            Changed();
        }

        internal void SetSortIndex(GridColumn column, int sortIndex)
        {
            int index = IndexOfColumn(column);
            if (sortIndex < 0) { if (index >= GroupCount) Remove(column); return; }
            var order = column.SortOrder == ColumnSortOrder.None ? ColumnSortOrder.Ascending : column.SortOrder;
            if (index >= 0 && index < GroupCount) return;
            if (index >= 0) items.RemoveAt(index);
            items.Insert(Math.Min(GroupCount + sortIndex, items.Count), new GridColumnSortInfo(column, order));
            column.SetSortOrder(order);
            Changed();
        }

        /// <summary>Groups by the column at the group level given (or ungroups it with -1).</summary>
        internal void SetGroupIndex(GridColumn column, int groupIndex)
        {
            int index = IndexOfColumn(column);
            var order = column.SortOrder == ColumnSortOrder.None ? ColumnSortOrder.Ascending : column.SortOrder;
            int groups = GroupCount;
            if (index >= 0)
            {
                items.RemoveAt(index);
                if (index < groups) groups--;
            }
            groupCount = groups;
            if (groupIndex >= 0)
            {
                items.Insert(Math.Min(groupIndex, groups), new GridColumnSortInfo(column, order));
                groupCount = groups + 1;
                column.SetSortOrder(order);
            }
            else column.SetSortOrder(ColumnSortOrder.None);
            Changed();
        }

        internal void RemoveColumn(GridColumn column) { RemoveCore(column); }

        public IEnumerator<GridColumnSortInfo> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
