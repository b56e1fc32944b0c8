// Stand-in for DevExpress (DevExpress.XtraTreeList.Columns): a tree list column names the field or the
// place in a node's values it shows, its caption, place, width, editor, format, sorting and footer summary.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool TabStop { get; set; } = true;
    }

    public class TreeListColumn : Component
    {
        string fieldName = string.Empty, caption = string.Empty, name = string.Empty;
        int visibleIndex = -1, width = 75, minWidth = 20;
        bool visible;
        SortOrder sortOrder;
        RepositoryItem columnEdit;
        readonly AppearanceObject appearanceCell = new AppearanceObject(), appearanceHeader = new AppearanceObject();
        readonly FormatInfo format = new FormatInfo();
        readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();

        public TreeList TreeList { get { return Collection?.TreeList; } }
        internal TreeListColumnCollection Collection { get; set; }

        public string Name { get { return name; } set { name = value ?? string.Empty; } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? string.Empty; TreeList?.OnColumnDataChanged(); } }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; TreeList?.LayoutChanged(); } }
        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public string GetCaption() { return caption.Length > 0 ? caption : fieldName; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (Collection != null) Collection.OnVisibilityChanged(this, visible ? int.MaxValue : -1);
                else visibleIndex = visible ? Math.Max(visibleIndex, 0) : -1;
            }
        }

        public int VisibleIndex
        {
            get { return visible ? visibleIndex : -1; }
            set
            {
                visible = value >= 0;
                if (Collection != null) Collection.OnVisibilityChanged(this, value);
                else visibleIndex = value;
            }
        }
        internal void SetVisibleIndex(int index) { visibleIndex = index; visible = index >= 0; }

        /// <summary>The column's place in the collection; in unbound mode, the place of its value in each node.</summary>
        public int AbsoluteIndex { get { return Collection == null ? -1 : Collection.IndexOf(this); } }

        public int Width { get { return width; } set { width = Math.Max(value, minWidth); TreeList?.LayoutChanged(); } }
        public int MinWidth { get { return minWidth; } set { minWidth = Math.Max(0, value); if (width < minWidth) width = minWidth; } }
        public int VisibleWidth { get; internal set; }

        public AppearanceObject AppearanceCell { get { return appearanceCell; } }
        public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
        public FormatInfo Format { get { return format; } }
        public TreeListOptionsColumn OptionsColumn { get { return optionsColumn; } }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; TreeList?.LayoutChanged(); } }
        public RepositoryItem RealColumnEdit { get { return columnEdit ?? (defaultEdit ?? (defaultEdit = GridColumnEditDefaults.For(ColumnType))); } }
        RepositoryItem defaultEdit;

        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
        public Type UnboundDataType { get; set; }
        public Type ColumnType { get { return UnboundDataType ?? TreeList?.GetFieldType(fieldName) ?? typeof(object); } }

        public ColumnSortMode SortMode { get; set; }
        public SortOrder SortOrder
        {
            get { return sortOrder; }
            set { if (sortOrder == value) return; sortOrder = value; TreeList?.OnSortChanged(this); }
        }
        internal void SetSortOrder(SortOrder order) { sortOrder = order; }
        public int SortIndex
        {
            get { return TreeList == null ? -1 : TreeList.SortIndexOf(this); }
            set { TreeList?.SetSortIndex(this, value); }
        }

        public SummaryItemType SummaryFooter { get; set; }
        public string SummaryFooterStrFormat { get; set; } = string.Empty;
        public SummaryItemType RowFooterSummary { get; set; }
        public string RowFooterSummaryStrFormat { get; set; } = string.Empty;
        public bool AllNodesSummary { get; set; }

        public void BestFit() { TreeList?.BestFitColumn(this); }
        public override string ToString() { return GetCaption(); }
    }

    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        readonly TreeList treeList;
        public TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }
        public TreeList TreeList { get { return treeList; } }

        public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); } }

        public TreeListColumn ColumnByFieldName(string fieldName)
        {
            foreach (TreeListColumn column in List) if (string.Equals(column.FieldName, fieldName, StringComparison.Ordinal)) return column;
            foreach (TreeListColumn column in List) if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return column;
            return null;
        }

        public TreeListColumn ColumnByName(string name)
        {
            foreach (TreeListColumn column in List) if (column.Name == name) return column;
            return null;
        }

        /// <summary>A new visible column at the end.</summary>
        public TreeListColumn Add()
        {
            var column = treeList != null ? treeList.CreateColumn() : new TreeListColumn();
            Add(column);
            column.Visible = true;
            return column;
        }

        public TreeListColumn AddField(string fieldName)
        {
            var column = treeList != null ? treeList.CreateColumn() : new TreeListColumn();
            column.FieldName = fieldName;
            column.Name = "col" + fieldName;
            Add(column);
            return column;
        }

        public TreeListColumn AddVisible(string fieldName, string caption)
        {
            var column = AddField(fieldName);
            column.Caption = caption ?? string.Empty;
            column.Visible = true;
            return column;
        }

        public int Add(TreeListColumn column) { return List.Add(column); }
        public void Insert(int index, TreeListColumn column) { List.Insert(index, column); }
        public void AddRange(TreeListColumn[] columns) { foreach (var column in columns) Add(column); }
        public void Remove(TreeListColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(TreeListColumn column) { return List.Contains(column); }
        public int IndexOf(TreeListColumn column) { return List.IndexOf(column); }

        protected override void OnInsertComplete(int index, object value)
        {
            var column = (TreeListColumn)value;
            column.Collection = this;
            if (column.Visible) OnVisibilityChanged(column, column.VisibleIndex < 0 ? int.MaxValue : column.VisibleIndex);
            treeList?.OnColumnsChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((TreeListColumn)value).Collection = null;
            Renumber();
            treeList?.OnColumnsChanged();
        }

        protected override void OnClear() { foreach (TreeListColumn column in InnerList) column.Collection = null; }
        protected override void OnClearComplete() { treeList?.OnColumnsChanged(); }

        internal List<TreeListColumn> GetVisible()
        {
            return InnerList.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }

        internal void OnVisibilityChanged(TreeListColumn column, int index)
        {
            var visible = GetVisible();
            visible.Remove(column);
            if (index >= 0) visible.Insert(Math.Min(index, visible.Count), column);
            else column.SetVisibleIndex(-1);
            for (int i = 0; i < visible.Count; i++) visible[i].SetVisibleIndex(i);
            treeList?.LayoutChanged();
        }

        void Renumber()
        {
            var visible = GetVisible();
            for (int i = 0; i < visible.Count; i++) visible[i].SetVisibleIndex(i);
        }

        public new IEnumerator<TreeListColumn> GetEnumerator() { return InnerList.Cast<TreeListColumn>().GetEnumerator(); }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>The editor a value type calls for where a column sets none.</summary>
    internal static class GridColumnEditDefaults
    {
        public static RepositoryItem For(Type type) { return Columns.GridColumn.CreateDefaultEdit(type); }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
