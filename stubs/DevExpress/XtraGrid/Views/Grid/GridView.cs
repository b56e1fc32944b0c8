// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid): the table view. It groups rows by the
// grouped columns (group rows with expand buttons), lays out and paints the caption, group panel, column
// headers, rows, the new-item row and the footer with summaries, scrolls, and answers the mouse and keys:
// header clicks sort, header edges resize, headers drag to move or group, clicks focus and select rows,
// open in-place editors and expand groups and master rows; right clicks show the column, footer, group
// panel and row menus through PopupMenuShowing. Expanded master rows show their detail view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : ColumnView
    {
        static readonly object customRowCellEdit = new object(), customRowCellEditForEditing = new object(), customDrawCell = new object(),
            customDrawGroupRow = new object(), customColumnGroup = new object(), rowStyle = new object(), rowCellStyle = new object(),
            groupLevelStyle = new object(), popupMenuShowing = new object(), showGridMenu = new object(), rowClick = new object(),
            rowCellClick = new object(), dragObjectStart = new object(), dragObjectDrop = new object(), columnWidthChanged = new object(),
            columnPositionChanged = new object(), groupRowCollapsing = new object(), groupRowExpanding = new object(),
            groupRowCollapsed = new object(), groupRowExpanded = new object(), masterRowEmpty = new object(), masterRowGetChildList = new object(),
            masterRowGetRelationCount = new object(), masterRowGetRelationName = new object(), masterRowGetRelationDisplayCaption = new object(),
            masterRowExpanded = new object(), masterRowCollapsed = new object(), topRowChanged = new object();

        readonly GridOptionsCustomization optionsCustomization = new GridOptionsCustomization();
        readonly GridOptionsDetail optionsDetail = new GridOptionsDetail();
        readonly GridOptionsHint optionsHint = new GridOptionsHint();
        readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
        readonly GridOptionsNavigation optionsNavigation = new GridOptionsNavigation();
        readonly GridOptionsPrint optionsPrint = new GridOptionsPrint();
        readonly GridViewAppearances appearance = new GridViewAppearances();
        readonly GridGroupSummaryItemCollection groupSummary = new GridGroupSummaryItemCollection();
        readonly GridViewInfo viewInfo;

        // group rows: handle -1 - index
        readonly List<GroupInfo> groups = new List<GroupInfo>();
        readonly List<int> visibleRows = new List<int>();
        readonly Dictionary<string, bool> groupExpanded = new Dictionary<string, bool>();
        bool? allGroupsExpanded;

        // master-detail: expanded rows by their data-source row
        readonly Dictionary<object, DetailInfo> details = new Dictionary<object, DetailInfo>();

        int topRowIndex, rowHeight = -1, columnPanelRowHeight = -1, rowSeparatorHeight, detailHeight = 350;
        string groupFormat = "{0}: [#image]{1} {2}";
        string newItemRowText = string.Empty;
        VScrollBar vScroll;
        HScrollBar hScroll;
        Rectangle layoutBounds;

        public GridView()
        {
            viewInfo = new GridViewInfo(this);
            appearance.Changed += (s, e) => Invalidate();
            OptionsView.Changed += (s, e) => LayoutChanged();
        }

        public GridView(GridControl ownerGrid) : this() { GridControl = ownerGrid; }

        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() { return new GridOptionsBehavior(); }
        protected override ColumnViewOptionsSelection CreateOptionsSelection() { return new GridOptionsSelection(); }
        protected override ColumnViewOptionsView CreateOptionsView() { return new GridOptionsView(); }
        protected override ColumnViewOptionsFilter CreateOptionsFilter() { return new GridOptionsFilter(); }

        public new GridOptionsView OptionsView { get { return (GridOptionsView)base.OptionsView; } }
        public new GridOptionsBehavior OptionsBehavior { get { return (GridOptionsBehavior)base.OptionsBehavior; } }
        public new GridOptionsSelection OptionsSelection { get { return (GridOptionsSelection)base.OptionsSelection; } }
        public new GridOptionsFilter OptionsFilter { get { return (GridOptionsFilter)base.OptionsFilter; } }
        public GridOptionsCustomization OptionsCustomization { get { return optionsCustomization; } }
        public GridOptionsDetail OptionsDetail { get { return optionsDetail; } }
        public GridOptionsHint OptionsHint { get { return optionsHint; } }
        public GridOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public GridOptionsNavigation OptionsNavigation { get { return optionsNavigation; } }
        public GridOptionsPrint OptionsPrint { get { return optionsPrint; } }
        public GridViewAppearances Appearance { get { return appearance; } }
        public GridViewAppearances AppearancePrint { get { return appearance; } }
        public GridGroupSummaryItemCollection GroupSummary { get { return groupSummary; } }

        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        public string GroupFormat { get { return groupFormat; } set { groupFormat = value ?? string.Empty; Invalidate(); } }
        public string NewItemRowText { get { return newItemRowText; } set { newItemRowText = value ?? string.Empty; Invalidate(); } }
        public string PreviewFieldName { get; set; }
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; LayoutChanged(); } }
        public int RowSeparatorHeight { get { return rowSeparatorHeight; } set { rowSeparatorHeight = Math.Max(0, value); LayoutChanged(); } }
        public int ColumnPanelRowHeight { get { return columnPanelRowHeight; } set { columnPanelRowHeight = value; LayoutChanged(); } }
        public int GroupRowHeight { get; set; } = -1;
        public int FooterPanelHeight { get; set; } = -1;
        /// <summary>The width of the line beside fixed columns.</summary>
        public int FixedLineWidth { get; set; } = 2;
        public int DetailHeight { get { return detailHeight; } set { detailHeight = Math.Max(50, value); LayoutChanged(); } }
        public int HorzScrollStep { get; set; } = 3;
        public int IndicatorWidth { get; set; } = -1;
        public int LevelIndent { get; set; } = -1;
        public Padding UserCellPadding { get; set; } = new Padding(-1);
        public GridColumn AutoFillColumn { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public DevExpress.XtraGrid.Views.Base.ScrollVisibility VertScrollVisibility { get; set; } = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
        public DevExpress.XtraGrid.Views.Base.ScrollVisibility HorzScrollVisibility { get; set; } = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;

        public bool IsDraggingState { get { return dragColumn != null && dragStarted; } }
        public bool IsSizingState { get { return resizeColumn != null; } }
        public bool IsDefaultState { get { return !IsDraggingState && !IsSizingState && !IsEditing; } }

        #region events
        public event CustomRowCellEditEventHandler CustomRowCellEdit { add { Events.AddHandler(customRowCellEdit, value); } remove { Events.RemoveHandler(customRowCellEdit, value); } }
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing { add { Events.AddHandler(customRowCellEditForEditing, value); } remove { Events.RemoveHandler(customRowCellEditForEditing, value); } }
        public event RowCellCustomDrawEventHandler CustomDrawCell { add { Events.AddHandler(customDrawCell, value); } remove { Events.RemoveHandler(customDrawCell, value); } }
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow { add { Events.AddHandler(customDrawGroupRow, value); } remove { Events.RemoveHandler(customDrawGroupRow, value); } }
        public event CustomColumnSortEventHandler CustomColumnGroup { add { Events.AddHandler(customColumnGroup, value); } remove { Events.RemoveHandler(customColumnGroup, value); } }
        public event RowStyleEventHandler RowStyle { add { Events.AddHandler(rowStyle, value); } remove { Events.RemoveHandler(rowStyle, value); } }
        public event RowCellStyleEventHandler RowCellStyle { add { Events.AddHandler(rowCellStyle, value); } remove { Events.RemoveHandler(rowCellStyle, value); } }
        public event GroupLevelStyleEventHandler GroupLevelStyle { add { Events.AddHandler(groupLevelStyle, value); } remove { Events.RemoveHandler(groupLevelStyle, value); } }
        public event PopupMenuShowingEventHandler PopupMenuShowing { add { Events.AddHandler(popupMenuShowing, value); } remove { Events.RemoveHandler(popupMenuShowing, value); } }
        public event GridMenuEventHandler ShowGridMenu { add { Events.AddHandler(showGridMenu, value); } remove { Events.RemoveHandler(showGridMenu, value); } }
        public event RowClickEventHandler RowClick { add { Events.AddHandler(rowClick, value); } remove { Events.RemoveHandler(rowClick, value); } }
        public event RowCellClickEventHandler RowCellClick { add { Events.AddHandler(rowCellClick, value); } remove { Events.RemoveHandler(rowCellClick, value); } }
        public event DragObjectStartEventHandler DragObjectStart { add { Events.AddHandler(dragObjectStart, value); } remove { Events.RemoveHandler(dragObjectStart, value); } }
        public event DragObjectDropEventHandler DragObjectDrop { add { Events.AddHandler(dragObjectDrop, value); } remove { Events.RemoveHandler(dragObjectDrop, value); } }
        public event ColumnEventHandler ColumnWidthChanged { add { Events.AddHandler(columnWidthChanged, value); } remove { Events.RemoveHandler(columnWidthChanged, value); } }
        public event EventHandler ColumnPositionChanged { add { Events.AddHandler(columnPositionChanged, value); } remove { Events.RemoveHandler(columnPositionChanged, value); } }
        public event RowAllowEventHandler GroupRowCollapsing { add { Events.AddHandler(groupRowCollapsing, value); } remove { Events.RemoveHandler(groupRowCollapsing, value); } }
        public event RowAllowEventHandler GroupRowExpanding { add { Events.AddHandler(groupRowExpanding, value); } remove { Events.RemoveHandler(groupRowExpanding, value); } }
        public event RowEventHandler GroupRowCollapsed { add { Events.AddHandler(groupRowCollapsed, value); } remove { Events.RemoveHandler(groupRowCollapsed, value); } }
        public event RowEventHandler GroupRowExpanded { add { Events.AddHandler(groupRowExpanded, value); } remove { Events.RemoveHandler(groupRowExpanded, value); } }
        public event MasterRowEmptyEventHandler MasterRowEmpty { add { Events.AddHandler(masterRowEmpty, value); } remove { Events.RemoveHandler(masterRowEmpty, value); } }
        public event MasterRowGetChildListEventHandler MasterRowGetChildList { add { Events.AddHandler(masterRowGetChildList, value); } remove { Events.RemoveHandler(masterRowGetChildList, value); } }
        public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount { add { Events.AddHandler(masterRowGetRelationCount, value); } remove { Events.RemoveHandler(masterRowGetRelationCount, value); } }
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName { add { Events.AddHandler(masterRowGetRelationName, value); } remove { Events.RemoveHandler(masterRowGetRelationName, value); } }
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationDisplayCaption { add { Events.AddHandler(masterRowGetRelationDisplayCaption, value); } remove { Events.RemoveHandler(masterRowGetRelationDisplayCaption, value); } }
        public event CustomMasterRowEventHandler MasterRowExpanded { add { Events.AddHandler(masterRowExpanded, value); } remove { Events.RemoveHandler(masterRowExpanded, value); } }
        public event CustomMasterRowEventHandler MasterRowCollapsed { add { Events.AddHandler(masterRowCollapsed, value); } remove { Events.RemoveHandler(masterRowCollapsed, value); } }
        /// <summary>Raised before the rows are grouped by the grouped columns.</summary>
        public event EventHandler StartGrouping;

        /// <summary>The images the view's cells and group rows can show (an ImageList).</summary>
        public object Images { get; set; }

        /// <summary>Computes the footer summaries of type Custom: raised with Start, then Finalize, which sets TotalValue.</summary>
        public event CustomSummaryEventHandler CustomSummaryCalculate;

        public event EventHandler TopRowChanged { add { Events.AddHandler(topRowChanged, value); } remove { Events.RemoveHandler(topRowChanged, value); } }

        protected override object CustomColumnGroupKey { get { return customColumnGroup; } }
        #endregion

        #region grouping
        class GroupInfo
        {
            public int Handle, Level, FirstRow, RowCount;
            public GridColumn Column;
            public object Value;
            public string Key;
            public GroupInfo Parent;
            public readonly List<GroupInfo> Children = new List<GroupInfo>();
            public bool Expanded;
        }

        /// <summary>Builds the group rows over the sorted data rows, then the list of rows shown.</summary>
        protected override void OnRowsBuilt()
        {
            groups.Clear();
            var rows = DataRows;
            var grouped = GroupedColumns.ToList();
            if (grouped.Count > 0 && StartGrouping != null) StartGrouping(this, EventArgs.Empty);
            if (grouped.Count > 0 && rows.Count > 0) BuildGroups(rows, grouped, 0, rows.Count, 0, null, string.Empty);
            BuildVisibleRows();
            PruneDetails();
        }

        void BuildGroups(List<int> rows, List<GridColumn> grouped, int start, int end, int level, GroupInfo parent, string parentKey)
        {
            var column = grouped[level];
            int i = start;
            while (i < end)
            {
                int j = i + 1;
                while (j < end && CompareRows(column, rows[i], rows[j], ColumnSortOrder.Ascending, true) == 0) j++;
                var value = GetGroupValue(column, GetListSourceRowCellValue(rows[i], column));
                var group = new GroupInfo { Handle = -1 - groups.Count, Level = level, FirstRow = i, RowCount = j - i, Column = column, Value = value, Parent = parent };
                group.Key = parentKey + "\u0001" + column.FieldName + "=" + Convert.ToString(value);
                bool expanded;
                group.Expanded = groupExpanded.TryGetValue(group.Key, out expanded) ? expanded : (allGroupsExpanded ?? OptionsBehavior.AutoExpandAllGroups);
                groups.Add(group);
                parent?.Children.Add(group);
                if (level + 1 < grouped.Count) BuildGroups(rows, grouped, i, j, level + 1, group, group.Key);
                i = j;
            }
        }

        void BuildVisibleRows()
        {
            visibleRows.Clear();
            if (groups.Count == 0)
            {
                int count = DataRowsNoEnsure.Count;
                for (int i = 0; i < count; i++) visibleRows.Add(i);
                return;
            }
            foreach (var group in groups.Where(g => g.Parent == null)) AddVisible(group);
        }

        void AddVisible(GroupInfo group)
        {
            visibleRows.Add(group.Handle);
            if (!group.Expanded) return;
            if (group.Children.Count > 0) { foreach (var child in group.Children) AddVisible(child); return; }
            for (int i = 0; i < group.RowCount; i++) visibleRows.Add(group.FirstRow + i);
        }

        GroupInfo GetGroup(int rowHandle)
        {
            int index = -1 - rowHandle;
            return rowHandle < 0 && index < groups.Count ? groups[index] : null;
        }

        public override int RowCount { get { EnsureData(); return groups.Count == 0 ? DataRowCount : visibleRows.Count; } }

        public override int GetVisibleRowHandle(int visibleIndex)
        {
            EnsureData();
            return visibleIndex >= 0 && visibleIndex < visibleRows.Count ? visibleRows[visibleIndex] : GridControl.InvalidRowHandle;
        }

        public override int GetVisibleIndex(int rowHandle)
        {
            EnsureData();
            if (groups.Count == 0) return rowHandle >= 0 && rowHandle < visibleRows.Count ? rowHandle : -1;
            return visibleRows.IndexOf(rowHandle);
        }

        public override bool IsGroupRow(int rowHandle) { EnsureData(); return GetGroup(rowHandle) != null; }

        public int GetRowLevel(int rowHandle)
        {
            var group = GetGroup(rowHandle);
            if (group != null) return group.Level;
            return rowHandle >= 0 ? GroupedColumns.Count : 0;
        }

        public override object GetGroupRowValue(int rowHandle) { return GetGroup(rowHandle)?.Value; }

        public override object GetGroupRowValue(int rowHandle, GridColumn column)
        {
            for (var group = GetGroup(rowHandle); group != null; group = group.Parent)
                if (group.Column == column) return group.Value;
            return null;
        }

        public int GetChildRowCount(int rowHandle)
        {
            var group = GetGroup(rowHandle);
            return group == null ? 0 : group.Children.Count > 0 ? group.Children.Count : group.RowCount;
        }

        public int GetChildRowHandle(int rowHandle, int childIndex)
        {
            var group = GetGroup(rowHandle);
            if (group == null || childIndex < 0) return GridControl.InvalidRowHandle;
            if (group.Children.Count > 0) return childIndex < group.Children.Count ? group.Children[childIndex].Handle : GridControl.InvalidRowHandle;
            return childIndex < group.RowCount ? group.FirstRow + childIndex : GridControl.InvalidRowHandle;
        }

        /// <summary>The first data row of a group row, at any depth.</summary>
        public int GetDataRowHandleByGroupRowHandle(int groupRowHandle)
        {
            EnsureData();
            var group = GetGroup(groupRowHandle);
            return group == null ? GridControl.InvalidRowHandle : group.FirstRow;
        }

        public int GetParentRowHandle(int rowHandle)
        {
            var group = GetGroup(rowHandle);
            if (group != null) return group.Parent?.Handle ?? GridControl.InvalidRowHandle;
            var leaf = groups.LastOrDefault(g => g.Children.Count == 0 && rowHandle >= g.FirstRow && rowHandle < g.FirstRow + g.RowCount);
            return leaf?.Handle ?? GridControl.InvalidRowHandle;
        }

        public bool GetRowExpanded(int rowHandle) { var group = GetGroup(rowHandle); return group != null && group.Expanded; }

        public void SetRowExpanded(int rowHandle, bool expanded) { SetRowExpanded(rowHandle, expanded, false); }

        /// <summary>Expands or collapses a group row (raising GroupRowExpanding/Collapsing, which may refuse).</summary>
        public void SetRowExpanded(int rowHandle, bool expanded, bool recursive)
        {
            var group = GetGroup(rowHandle);
            if (group == null) return;
            if (group.Expanded != expanded)
            {
                var e = new RowAllowEventArgs(rowHandle, true);
                GetHandler<RowAllowEventHandler>(expanded ? groupRowExpanding : groupRowCollapsing)?.Invoke(this, e);
                if (!e.Allow) return;
                group.Expanded = expanded;
                groupExpanded[group.Key] = expanded;
                GetHandler<RowEventHandler>(expanded ? groupRowExpanded : groupRowCollapsed)?.Invoke(this, new RowEventArgs(rowHandle));
            }
            if (recursive) foreach (var child in group.Children) SetRowExpanded(child.Handle, expanded, true);
            BuildVisibleRows();
            LayoutChanged();
        }

        public void ExpandGroupRow(int rowHandle) { SetRowExpanded(rowHandle, true); }
        public void CollapseGroupRow(int rowHandle) { SetRowExpanded(rowHandle, false); }

        public void ExpandAllGroups() { SetAllGroups(true); }
        public void CollapseAllGroups() { SetAllGroups(false); }

        void SetAllGroups(bool expanded)
        {
            EnsureData();
            allGroupsExpanded = expanded;
            groupExpanded.Clear();
            foreach (var group in groups) group.Expanded = expanded;
            BuildVisibleRows();
            LayoutChanged();
        }

        public void ClearGrouping()
        {
            var sorted = SortInfo.Skip(SortInfo.GroupCount).ToArray();
            SortInfo.ClearAndAddRange(sorted, 0);
        }

        /// <summary>The text of a group row: GroupFormat with the column caption, the value's text and the group summaries.</summary>
        string GetGroupRowText(GroupInfo group)
        {
            string valueText = GetDisplayText(group.Column, group.Value, -1, group.Handle);
            if (group.Column.GroupInterval == ColumnGroupInterval.Alphabetical || group.Value is DateRangeGroup) valueText = Convert.ToString(group.Value);
            if (!group.Column.GroupFormat.IsEmpty) valueText = group.Column.GroupFormat.GetDisplayText(group.Value);
            string summary = GetGroupSummaryText(group);
            try
            {
                return string.Format(groupFormat.Replace("[#image]", string.Empty), group.Column.GetCaption(), valueText, summary).Trim();
            }
            catch (FormatException) { return group.Column.GetCaption() + ": " + valueText; }
        }

        string GetGroupSummaryText(GroupInfo group)
        {
            if (groupSummary.Count == 0) return string.Empty;
            var rows = DataRowsNoEnsure.Skip(group.FirstRow).Take(group.RowCount).ToList();
            var parts = new List<string>();
            foreach (var item in groupSummary)
            {
                if (item.SummaryType == SummaryItemType.None || item.ShowInGroupColumnFooter != null) continue;
                var column = Columns.ColumnByFieldName(item.FieldName);
                var value = item.Calculate(rows.Select(r => column != null ? GetListSourceRowCellValue(r, column) : GetListSourceRowCellValue(r, item.FieldName)));
                string text = item.DisplayFormat.Length > 0 ? item.GetDisplayText(value) : item.SummaryType + "=" + Convert.ToString(value);
                parts.Add(text);
            }
            return parts.Count == 0 ? string.Empty : "(" + string.Join(", ", parts) + ")";
        }
        #endregion

        #region master-detail
        class DetailInfo
        {
            public BaseView View;
            public int RelationIndex;
        }

        void PruneDetails()
        {
            foreach (var row in details.Keys.ToList())
                if (FindRow(row) == GridControl.InvalidRowHandle) CollapseDetail(row);
        }

        int GetRelationCount(int rowHandle)
        {
            int count = 0;
            var row = GetRow(rowHandle);
            var relationList = DataList as IRelationList;
            if (relationList != null) count = relationList.RelationCount;
            else if (GridControl != null && GridControl.LevelTree.Nodes.Count > 0 && !IsDetailView) count = GridControl.LevelTree.Nodes.Count;
            var handler = GetHandler<MasterRowGetRelationCountEventHandler>(masterRowGetRelationCount);
            if (handler != null)
            {
                var e = new MasterRowGetRelationCountEventArgs(rowHandle, count);
                handler(this, e);
                count = e.RelationCount;
            }
            return row == null ? 0 : count;
        }

        string GetRelationName(int rowHandle, int relationIndex)
        {
            string name = null;
            var relationList = DataList as IRelationList;
            if (relationList != null) name = relationList.GetRelationName(GetDataSourceRowIndex(rowHandle), relationIndex);
            else if (GridControl != null && relationIndex < GridControl.LevelTree.Nodes.Count) name = GridControl.LevelTree.Nodes[relationIndex].RelationName;
            var handler = GetHandler<MasterRowGetRelationNameEventHandler>(masterRowGetRelationName);
            if (handler != null)
            {
                var e = new MasterRowGetRelationNameEventArgs(rowHandle, relationIndex, name);
                handler(this, e);
                name = e.RelationName;
            }
            return name;
        }

        public string GetRelationDisplayName(int rowHandle, int relationIndex)
        {
            string name = GetRelationName(rowHandle, relationIndex);
            var handler = GetHandler<MasterRowGetRelationNameEventHandler>(masterRowGetRelationDisplayCaption);
            if (handler == null) return name;
            var e = new MasterRowGetRelationNameEventArgs(rowHandle, relationIndex, name);
            handler(this, e);
            return e.RelationName;
        }

        /// <summary>The child rows of a master row: MasterRowGetChildList's list, else the relation list or the row's list property.</summary>
        IList GetChildList(int rowHandle, int relationIndex)
        {
            IList childList = null;
            var relationList = DataList as IRelationList;
            if (relationList != null) childList = relationList.GetDetailList(GetDataSourceRowIndex(rowHandle), relationIndex);
            else
            {
                var name = GetRelationName(rowHandle, relationIndex);
                if (!string.IsNullOrEmpty(name)) childList = GetRowFieldValue(GetRow(rowHandle), name) as IList;
            }
            var handler = GetHandler<MasterRowGetChildListEventHandler>(masterRowGetChildList);
            if (handler != null)
            {
                var e = new MasterRowGetChildListEventArgs(rowHandle, relationIndex) { ChildList = childList };
                handler(this, e);
                childList = e.ChildList;
            }
            return childList;
        }

        bool IsMasterRowEmpty(int rowHandle, int relationIndex)
        {
            bool empty;
            var relationList = DataList as IRelationList;
            if (relationList != null) empty = relationList.IsMasterRowEmpty(GetDataSourceRowIndex(rowHandle), relationIndex);
            else
            {
                var handlerList = GetHandler<MasterRowGetChildListEventHandler>(masterRowGetChildList);
                var childList = handlerList == null ? GetChildList(rowHandle, relationIndex) : null;
                empty = handlerList == null && (childList == null || childList.Count == 0);
            }
            var handler = GetHandler<MasterRowEmptyEventHandler>(masterRowEmpty);
            if (handler != null)
            {
                var e = new MasterRowEmptyEventArgs(rowHandle, relationIndex, empty);
                handler(this, e);
                empty = e.IsEmpty;
            }
            return empty;
        }

        bool ShowsDetailButton(int rowHandle)
        {
            if (!optionsDetail.EnableMasterViewMode || !OptionsView.ShowDetailButtons || rowHandle < 0) return false;
            if (GetRelationCount(rowHandle) <= 0) return false;
            if (optionsDetail.SmartDetailExpandButtonMode == DetailExpandButtonMode.AlwaysEnabled) return true;
            int relations = GetRelationCount(rowHandle);
            for (int i = 0; i < relations; i++) if (!IsMasterRowEmpty(rowHandle, i)) return true;
            return false;
        }

        public bool CanExpandMasterRow(int rowHandle) { return ShowsDetailButton(rowHandle); }
        public bool CanExpandMasterRow(int rowHandle, int relationIndex) { return ShowsDetailButton(rowHandle) && !IsMasterRowEmpty(rowHandle, relationIndex); }

        public bool GetMasterRowExpanded(int rowHandle)
        {
            var row = GetRow(rowHandle);
            return row != null && details.ContainsKey(row);
        }

        public void SetMasterRowExpanded(int rowHandle, bool expand) { if (expand) ExpandMasterRow(rowHandle); else CollapseMasterRow(rowHandle); }
        public void ExpandMasterRow(int rowHandle) { ExpandMasterRow(rowHandle, 0); }

        /// <summary>Shows the row's detail: a view copied from the level template (or a new grid view) over the child list.</summary>
        public void ExpandMasterRow(int rowHandle, int relationIndex)
        {
            var row = GetRow(rowHandle);
            if (row == null || details.ContainsKey(row) || GridControl == null) return;
            if (GetRelationCount(rowHandle) <= relationIndex) return;
            var childList = GetChildList(rowHandle, relationIndex);
            if (childList == null) return;
            if (optionsDetail.AllowOnlyOneMasterRowExpanded) foreach (var other in details.Keys.ToList()) CollapseDetail(other);
            var name = GetRelationName(rowHandle, relationIndex);
            var template = GridControl.LevelTree.Nodes.FirstOrDefault(n => n.RelationName == name)?.LevelTemplate
                ?? (relationIndex < GridControl.LevelTree.Nodes.Count ? GridControl.LevelTree.Nodes[relationIndex].LevelTemplate : null);
            var detail = CreateDetailView(template);
            detail.ParentView = this;
            detail.SourceView = template;
            detail.SourceRowHandle = rowHandle;
            detail.LevelName = name;
            detail.GridControl = GridControl;
            details[row] = new DetailInfo { View = detail, RelationIndex = relationIndex };
            GridControl.OnViewRegistered(detail);
            (detail as ColumnView)?.SetDetailDataSource(childList);
            GetHandler<CustomMasterRowEventHandler>(masterRowExpanded)?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, relationIndex));
            LayoutChanged();
        }

        static BaseView CreateDetailView(BaseView template)
        {
            var source = template as GridView;
            if (source == null) return new GridView();
            var copy = (GridView)Activator.CreateInstance(source.GetType());
            copy.CopyFrom(source);
            return copy;
        }

        /// <summary>Takes a template's columns, options and event handlers.</summary>
        internal void CopyFrom(GridView source)
        {
            Name = source.Name;
            OptionsView.ShowGroupPanel = source.OptionsView.ShowGroupPanel;
            OptionsView.ShowIndicator = source.OptionsView.ShowIndicator;
            OptionsView.ShowColumnHeaders = source.OptionsView.ShowColumnHeaders;
            OptionsView.ColumnAutoWidth = source.OptionsView.ColumnAutoWidth;
            OptionsView.ShowFooter = source.OptionsView.ShowFooter;
            OptionsBehavior.Editable = source.OptionsBehavior.Editable;
            OptionsBehavior.ReadOnly = source.OptionsBehavior.ReadOnly;
            OptionsBehavior.AutoPopulateColumns = source.OptionsBehavior.AutoPopulateColumns;
            OptionsSelection.MultiSelect = source.OptionsSelection.MultiSelect;
            foreach (var column in source.Columns)
            {
                var copy = Columns.AddField(column.FieldName);
                copy.Name = column.Name; copy.Caption = column.Caption; copy.Width = column.Width; copy.ColumnEdit = column.ColumnEdit;
                copy.DisplayFormat.Assign(column.DisplayFormat); copy.AppearanceCell.Assign(column.AppearanceCell);
                copy.OptionsColumn.AllowEdit = column.OptionsColumn.AllowEdit; copy.OptionsColumn.ReadOnly = column.OptionsColumn.ReadOnly;
                copy.UnboundType = column.UnboundType; copy.Tag = column.Tag;
                copy.VisibleIndex = column.VisibleIndex;
            }
            Events.AddHandlers(source.Events);
        }

        public void CollapseMasterRow(int rowHandle) { var row = GetRow(rowHandle); if (row != null) CollapseDetail(row); }

        public void CollapseAllDetails() { foreach (var row in details.Keys.ToList()) CollapseDetail(row); }

        void CollapseDetail(object row)
        {
            DetailInfo info;
            if (!details.TryGetValue(row, out info)) return;
            details.Remove(row);
            int handle = FindRow(row);
            GridControl?.OnViewRemoved(info.View);
            info.View.Dispose();
            if (handle != GridControl.InvalidRowHandle)
                GetHandler<CustomMasterRowEventHandler>(masterRowCollapsed)?.Invoke(this, new CustomMasterRowEventArgs(handle, info.RelationIndex));
            LayoutChanged();
        }

        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            var row = GetRow(rowHandle);
            DetailInfo info;
            return row != null && details.TryGetValue(row, out info) && info.RelationIndex == relationIndex ? info.View : null;
        }

        public BaseView GetVisibleDetailView(int rowHandle)
        {
            var row = GetRow(rowHandle);
            DetailInfo info;
            return row != null && details.TryGetValue(row, out info) ? info.View : null;
        }

        /// <summary>The expanded detail view shown at a point; null when none is there.</summary>
        internal BaseView GetDetailViewAt(Point point)
        {
            foreach (var row in viewInfo.Rows)
            {
                if (row.DetailBounds.IsEmpty || !row.DetailBounds.Contains(point)) continue;
                var detail = GetVisibleDetailView(row.RowHandle);
                var grid = detail as GridView;
                return grid?.GetDetailViewAt(point) ?? detail;
            }
            return null;
        }

        int DetailHeightOf(BaseView view)
        {
            var grid = view as GridView;
            int height = grid != null ? grid.CalcContentHeight() : detailHeight;
            return Math.Min(Math.Max(height, RowHeightValue * 2), detailHeight);
        }
        #endregion

        #region layout
        Font ViewFont { get { return appearance.Row.Options.UseFont ? appearance.Row.Font : (GridControl?.Font ?? Control.DefaultFont); } }
        internal int RowHeightValue { get { return rowHeight > 0 ? rowHeight : ViewFont.Height + 6; } }
        int ColumnHeightValue { get { return columnPanelRowHeight > 0 ? columnPanelRowHeight : ViewFont.Height + 8; } }
        int IndicatorWidthValue { get { return OptionsView.ShowIndicator ? (IndicatorWidth > 0 ? IndicatorWidth : 20) : 0; } }
        int LevelIndentValue { get { return LevelIndent > 0 ? LevelIndent : 20; } }
        int DetailButtonWidth { get { return optionsDetail.EnableMasterViewMode && OptionsView.ShowDetailButtons && HasRelations ? 16 : 0; } }
        int CheckSelectorWidth { get { return OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect ? 22 : 0; } }
        bool HasRelations { get { return DataList is IRelationList || (GridControl != null && GridControl.LevelTree.Nodes.Count > 0 && !IsDetailView) || Events[masterRowGetRelationCount] != null; } }
        bool ShowNewItemRow { get { return OptionsView.NewItemRowPosition != NewItemRowPosition.None && CanAddRows; } }
        bool ShowGroupPanelValue { get { return OptionsView.ShowGroupPanel && !IsDetailView; } }

        /// <summary>The height the view needs to show all its rows (for a detail view).</summary>
        internal int CalcContentHeight()
        {
            EnsureData();
            int height = 2 + (OptionsView.ShowColumnHeaders ? BandHeight + ColumnHeightValue : 0) + (OptionsView.ShowFooter ? RowHeightValue + 4 : 0)
                + (ShowNewItemRow || HasPendingNewRow ? RowHeightValue : 0);
            for (int i = 0; i < RowCount; i++) height += RowHeightValue + rowSeparatorHeight;
            return height + 2;
        }

        protected virtual int BandHeight { get { return 0; } }

        /// <summary>The columns in the order and widths they are drawn; banded views lay them out under their bands.</summary>
        protected virtual List<GridColumn> GetDrawColumns()
        {
            var columns = Columns.GetVisible();
            if (!OptionsView.ShowGroupedColumns) columns.RemoveAll(c => c.GroupIndex >= 0);
            return columns;
        }

        /// <summary>Lays the view out in the bounds: the parts' rectangles, the column widths and the rows shown.</summary>
        internal GridViewInfo CalcViewInfo(Rectangle bounds)
        {
            EnsureData();
            var info = viewInfo;
            info.Bounds = bounds;
            info.Rows.Clear();
            info.ColumnInfos.Clear();
            info.BandInfos.Clear();
            info.GroupPanelColumns.Clear();
            info.RowHeight = RowHeightValue;
            info.ColumnHeight = ColumnHeightValue;
            info.IndicatorWidth = IndicatorWidthValue;
            info.LevelIndent = LevelIndentValue;
            var client = bounds;
            if (BorderStyle != BorderStyles.NoBorder) client.Inflate(-1, -1);
            bool main = !IsDetailView;
            int scrollWidth = main && vScroll != null && vScroll.Visible ? vScroll.Width : 0;
            int scrollHeight = main && hScroll != null && hScroll.Visible ? hScroll.Height : 0;
            client.Width -= scrollWidth;
            client.Height -= scrollHeight;
            info.ClientBounds = client;
            int y = client.Y;
            if (OptionsView.ShowViewCaption) { info.ViewCaptionBounds = new Rectangle(client.X, y, client.Width, RowHeightValue + 4); y += RowHeightValue + 4; }
            else info.ViewCaptionBounds = Rectangle.Empty;
            if (ShowGroupPanelValue)
            {
                int height = RowHeightValue * 2 + 4;
                info.GroupPanelBounds = new Rectangle(client.X, y, client.Width, height);
                int x = client.X + 6;
                foreach (var column in GroupedColumns)
                {
                    int width = TextRenderer.MeasureText(column.GetCaption(), ViewFont).Width + 24;
                    info.GroupPanelColumns.Add(new KeyValuePair<GridColumn, Rectangle>(column, new Rectangle(x, y + 6, width, ColumnHeightValue)));
                    x += width + 8;
                }
                y += height;
            }
            else info.GroupPanelBounds = Rectangle.Empty;

            int levels = GroupedColumns.Count;
            int dataLeft = client.X + info.IndicatorWidth + levels * info.LevelIndent + DetailButtonWidth + CheckSelectorWidth;
            var drawColumns = GetDrawColumns();
            int available = Math.Max(0, client.Right - dataLeft);
            CalcColumnWidths(drawColumns, available);
            int totalWidth = drawColumns.Sum(c => c.VisibleWidth);
            int scrollX = Math.Max(0, Math.Min(info.ScrollX, totalWidth - available));
            info.ScrollX = scrollX;
            if (OptionsView.ShowColumnHeaders)
            {
                int bandHeight = BandHeight;
                info.BandsBounds = bandHeight > 0 ? new Rectangle(client.X, y, client.Width, bandHeight) : Rectangle.Empty;
                if (bandHeight > 0) CalcBands(info, dataLeft - scrollX, y, bandHeight);
                y += bandHeight;
                info.ColumnsBounds = new Rectangle(client.X, y, client.Width, info.ColumnHeight);
                y += info.ColumnHeight;
            }
            else { info.ColumnsBounds = Rectangle.Empty; info.BandsBounds = Rectangle.Empty; }
            int x0 = dataLeft - scrollX;
            foreach (var column in drawColumns)
            {
                info.ColumnInfos.Add(new GridColumnInfo(column, new Rectangle(x0, info.ColumnsBounds.Y, column.VisibleWidth, info.ColumnHeight)));
                x0 += column.VisibleWidth;
            }
            int footerHeight = OptionsView.ShowFooter ? RowHeightValue + 4 : 0;
            int bottom = client.Bottom - footerHeight;
            info.FooterBounds = footerHeight > 0 ? new Rectangle(client.X, bottom, client.Width, footerHeight) : Rectangle.Empty;
            bool newRowTop = (ShowNewItemRow || HasPendingNewRow) && OptionsView.NewItemRowPosition != NewItemRowPosition.Bottom;
            bool newRowBottom = (ShowNewItemRow || HasPendingNewRow) && OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom;
            if (newRowTop) { info.NewItemRowBounds = new Rectangle(client.X, y, client.Width, RowHeightValue); y += RowHeightValue; }
            info.RowsBounds = new Rectangle(client.X, y, client.Width, Math.Max(0, bottom - y - (newRowBottom ? RowHeightValue : 0)));
            int rowY = y;
            int count = RowCount;
            topRowIndex = Math.Max(0, Math.Min(topRowIndex, Math.Max(0, count - 1)));
            for (int i = topRowIndex; i < count && rowY < info.RowsBounds.Bottom; i++)
            {
                int handle = GetVisibleRowHandle(i);
                var group = GetGroup(handle);
                int level = group != null ? group.Level : levels;
                int height = RowHeightValue;
                GridRowInfo row;
                if (group != null)
                {
                    var groupRow = new GridGroupRowInfo(handle, i, Rectangle.Empty, level) { Column = group.Column, EditValue = group.Value, GroupExpanded = group.Expanded };
                    groupRow.GroupText = GetGroupRowText(group);
                    int indent = client.X + info.IndicatorWidth + level * info.LevelIndent;
                    groupRow.ButtonBounds = CellPainter.ButtonBox(new Rectangle(0, rowY, 0, height), indent + 4, 11);
                    row = groupRow;
                }
                else row = new GridDataRowInfo(handle, i, Rectangle.Empty, level);
                row.DataBounds = new Rectangle(client.X, rowY, client.Width, height);
                var detail = group == null ? GetVisibleDetailView(handle) : null;
                if (detail != null)
                {
                    int detailTop = rowY + height;
                    int detailIndent = dataLeft - DetailButtonWidth - CheckSelectorWidth + 4;
                    row.DetailBounds = new Rectangle(detailIndent, detailTop, Math.Max(0, client.Right - detailIndent - 2), DetailHeightOf(detail));
                    height += row.DetailBounds.Height + 4;
                }
                row.Bounds = new Rectangle(client.X, rowY, client.Width, height);
                info.Rows.Add(row);
                rowY += height + rowSeparatorHeight;
            }
            if (newRowBottom) info.NewItemRowBounds = new Rectangle(client.X, Math.Min(rowY, info.RowsBounds.Bottom), client.Width, RowHeightValue);
            if (!newRowTop && !newRowBottom) info.NewItemRowBounds = Rectangle.Empty;
            info.IndicatorBounds = new Rectangle(client.X, info.RowsBounds.Y, info.IndicatorWidth, info.RowsBounds.Height);
            info.IsReady = true;
            layoutBounds = bounds;
            if (main) UpdateScrollBars(info, totalWidth, available);
            foreach (var row in info.Rows)
            {
                if (row.DetailBounds.IsEmpty) continue;
                var detail = GetVisibleDetailView(row.RowHandle);
                if (detail != null) detail.ViewRect = row.DetailBounds;
            }
            return info;
        }

        protected virtual void CalcBands(GridViewInfo info, int x, int y, int height) { }

        /// <summary>Gives each column its drawn width: its Width, or under ColumnAutoWidth a share of the room that fills it.</summary>
        void CalcColumnWidths(List<GridColumn> drawColumns, int available)
        {
            foreach (var column in drawColumns) column.VisibleWidth = Math.Max(column.MinWidth, column.MaxWidth > 0 ? Math.Min(column.Width, column.MaxWidth) : column.Width);
            if (!OptionsView.ColumnAutoWidth || drawColumns.Count == 0 || available <= 0) return;
            var flexible = drawColumns.Where(c => !c.OptionsColumn.FixedWidth).ToList();
            if (AutoFillColumn != null && drawColumns.Contains(AutoFillColumn)) flexible = new List<GridColumn> { AutoFillColumn };
            int fixedWidth = drawColumns.Except(flexible).Sum(c => c.VisibleWidth);
            int room = Math.Max(0, available - fixedWidth);
            int total = flexible.Sum(c => Math.Max(1, c.Width));
            if (flexible.Count == 0 || total <= 0) return;
            int used = 0;
            for (int i = 0; i < flexible.Count; i++)
            {
                var column = flexible[i];
                int width = i == flexible.Count - 1 ? room - used : (int)((long)room * Math.Max(1, column.Width) / total);
                width = Math.Max(column.MinWidth, width);
                if (column.MaxWidth > 0) width = Math.Min(width, column.MaxWidth);
                column.VisibleWidth = width;
                used += width;
            }
        }

        void UpdateScrollBars(GridViewInfo info, int totalWidth, int available)
        {
            var control = GridControl;
            if (control == null || IsLockUpdate) return;
            int count = RowCount;
            int pageRows = Math.Max(1, info.RowsBounds.Height / Math.Max(1, RowHeightValue + rowSeparatorHeight));
            bool needV = VertScrollVisibility == DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always
                || (VertScrollVisibility == DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto && (count > pageRows || topRowIndex > 0));
            bool needH = HorzScrollVisibility == DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always
                || (HorzScrollVisibility == DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto && !OptionsView.ColumnAutoWidth && totalWidth > available);
            if (needV && vScroll == null)
            {
                vScroll = new VScrollBar { Cursor = Cursors.Default };
                vScroll.Scroll += (s, e) => TopRowIndex = e.NewValue;
                control.Controls.Add(vScroll);
            }
            if (needH && hScroll == null)
            {
                hScroll = new HScrollBar { Cursor = Cursors.Default };
                hScroll.Scroll += (s, e) => { viewInfo.ScrollX = e.NewValue; LayoutChanged(); };
                control.Controls.Add(hScroll);
            }
            var bounds = layoutBounds;
            if (vScroll != null)
            {
                bool wasVisible = vScroll.Visible;
                vScroll.Visible = needV;
                if (needV)
                {
                    vScroll.Bounds = new Rectangle(bounds.Right - SystemInformation.VerticalScrollBarWidth - (BorderStyle != BorderStyles.NoBorder ? 1 : 0),
                        info.ClientBounds.Y, SystemInformation.VerticalScrollBarWidth, info.ClientBounds.Height);
                    vScroll.Minimum = 0;
                    vScroll.Maximum = Math.Max(0, count - 1);
                    vScroll.LargeChange = pageRows;
                    vScroll.SmallChange = 1;
                    vScroll.Value = Math.Max(0, Math.Min(topRowIndex, vScroll.Maximum));
                }
                if (wasVisible != needV) control.BeginInvoke(new Action(LayoutChanged));
            }
            if (hScroll != null)
            {
                bool wasVisible = hScroll.Visible;
                hScroll.Visible = needH;
                if (needH)
                {
                    hScroll.Bounds = new Rectangle(info.ClientBounds.X, bounds.Bottom - SystemInformation.HorizontalScrollBarHeight - (BorderStyle != BorderStyles.NoBorder ? 1 : 0),
                        info.ClientBounds.Width, SystemInformation.HorizontalScrollBarHeight);
                    hScroll.Minimum = 0;
                    hScroll.Maximum = Math.Max(0, totalWidth);
                    hScroll.LargeChange = Math.Max(1, available);
                    hScroll.Value = Math.Max(0, Math.Min(info.ScrollX, Math.Max(0, totalWidth - available)));
                }
                if (wasVisible != needH) control.BeginInvoke(new Action(LayoutChanged));
            }
        }

        protected override void OnGridControlChanged(GridControl oldControl)
        {
            if (oldControl != null)
            {
                if (vScroll != null) { oldControl.Controls.Remove(vScroll); vScroll.Dispose(); vScroll = null; }
                if (hScroll != null) { oldControl.Controls.Remove(hScroll); hScroll.Dispose(); hScroll = null; }
            }
            base.OnGridControlChanged(oldControl);
        }

        public int TopRowIndex
        {
            get { return topRowIndex; }
            set
            {
                int top = Math.Max(0, Math.Min(value, Math.Max(0, RowCount - 1)));
                if (top == topRowIndex) return;
                topRowIndex = top;
                GetHandler<EventHandler>(topRowChanged)?.Invoke(this, EventArgs.Empty);
                LayoutChanged();
            }
        }

        /// <summary>Whether the row is within the rows now shown (from the top row, a page of rows).</summary>
        public RowVisibleState IsRowVisible(int rowHandle)
        {
            int index = GetVisibleIndex(rowHandle);
            if (index < topRowIndex) return RowVisibleState.Hidden;
            if (!viewInfo.IsReady) return index == topRowIndex ? RowVisibleState.Visible : RowVisibleState.Hidden;
            int page = Math.Max(1, viewInfo.RowsBounds.Height / Math.Max(1, RowHeightValue + rowSeparatorHeight));
            return index < topRowIndex + page ? RowVisibleState.Visible : RowVisibleState.Hidden;
        }

        /// <summary>Scrolls so that the row is shown.</summary>
        public override void MakeRowVisible(int rowHandle)
        {
            int index = GetVisibleIndex(rowHandle);
            if (index < 0) return;
            if (index < topRowIndex) { TopRowIndex = index; return; }
            if (!viewInfo.IsReady) return;
            int page = Math.Max(1, viewInfo.RowsBounds.Height / Math.Max(1, RowHeightValue + rowSeparatorHeight));
            if (index >= topRowIndex + page) TopRowIndex = index - page + 1;
        }

        public GridViewInfo GetViewInfo()
        {
            if (!viewInfo.IsReady || layoutBounds != ViewRect) CalcViewInfo(ViewRect.IsEmpty && GridControl != null ? GridControl.ViewBounds : ViewRect);
            return viewInfo;
        }

        public override void LayoutChanged()
        {
            viewInfo.IsReady = false;
            base.LayoutChanged();
            if (ParentView != null) ParentView.LayoutChanged();
        }

        internal override void OnColumnChanged(GridColumn column) { LayoutChanged(); }

        internal GridCellInfo CreateCellInfo(GridRowInfo row, GridColumn column)
        {
            var columnInfo = viewInfo.GetColumnInfo(column);
            if (columnInfo == null) return null;
            var bounds = new Rectangle(columnInfo.Bounds.X, row.DataBounds.Y, columnInfo.Bounds.Width, row.DataBounds.Height);
            var item = GetCellEditor(row.RowHandle, column, false);
            var value = GetRowCellValue(row.RowHandle, column);
            var editInfo = DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.CreateViewInfo(item.EditorTypeName, item)
                ?? new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(item);
            editInfo.EditValue = value;
            editInfo.CalcViewInfo(bounds);
            var cell = new GridCellInfo(row, column, bounds) { CellValue = value, Editor = item, ViewInfo = editInfo };
            var errorText = row.RowHandle == FocusedRowHandle ? GetColumnError(column) : string.Empty;
            editInfo.ErrorIconText = errorText;
            editInfo.ShowErrorIcon = errorText.Length > 0;
            return cell;
        }

        protected internal override Rectangle GetCellBounds(int rowHandle, GridColumn column)
        {
            var info = GetViewInfo();
            if (column == null) return Rectangle.Empty;
            var columnInfo = info.GetColumnInfo(column);
            if (columnInfo == null) return Rectangle.Empty;
            Rectangle rowBounds;
            if (rowHandle == GridControl.NewItemRowHandle) rowBounds = info.NewItemRowBounds;
            else
            {
                var row = info.GetGridRowInfo(rowHandle);
                if (row == null) return Rectangle.Empty;
                rowBounds = row.DataBounds;
            }
            var bounds = Rectangle.Intersect(new Rectangle(columnInfo.Bounds.X, rowBounds.Y, columnInfo.Bounds.Width, rowBounds.Height), info.ClientBounds);
            return bounds.Width <= 0 || bounds.Height <= 0 ? Rectangle.Empty : Rectangle.Inflate(bounds, 0, -1);
        }

        /// <summary>Sets each visible column's width to fit its caption and the texts of its rows.</summary>
        public void BestFitColumns()
        {
            BeginUpdate();
            try { foreach (var column in Columns.GetVisible()) BestFitColumn(column); }
            finally { EndUpdate(); }
        }

        public void BestFitColumns(bool fitRowsOnly) { BestFitColumns(); }

        internal override void BestFitColumn(GridColumn column)
        {
            EnsureData();
            var font = ViewFont;
            int width = TextRenderer.MeasureText(column.GetCaption(), font).Width + 24;
            int limit = OptionsView.BestFitMaxRowCount > 0 ? OptionsView.BestFitMaxRowCount : int.MaxValue;
            int checkedRows = 0;
            foreach (int index in DataRowsNoEnsure)
            {
                if (checkedRows++ >= limit) break;
                width = Math.Max(width, TextRenderer.MeasureText(GetRowCellDisplayTextCore(index, column), font).Width + 10);
            }
            if (column.RealColumnEdit is RepositoryItemCheckEdit) width = Math.Max(width, 30);
            column.Width = column.MaxWidth > 0 ? Math.Min(width, column.MaxWidth) : width;
        }
        #endregion

        #region cell editors
        protected internal override RepositoryItem GetCellEditor(int rowHandle, GridColumn column, bool forEditing)
        {
            var item = column?.RealColumnEdit;
            if (column == null || rowHandle < 0 && rowHandle != GridControl.NewItemRowHandle) return item;
            var handler = GetHandler<CustomRowCellEditEventHandler>(customRowCellEdit);
            if (handler != null)
            {
                var e = new CustomRowCellEditEventArgs(rowHandle, column, item);
                handler(this, e);
                item = e.RepositoryItem ?? item;
            }
            if (forEditing)
            {
                var editing = GetHandler<CustomRowCellEditEventHandler>(customRowCellEditForEditing);
                if (editing != null)
                {
                    var e = new CustomRowCellEditEventArgs(rowHandle, column, item);
                    editing(this, e);
                    item = e.RepositoryItem ?? item;
                }
            }
            return item;
        }
        #endregion

        #region painting
        protected internal override void Draw(Graphics graphics, Rectangle bounds)
        {
            var info = CalcViewInfo(bounds);
            using (var cache = new GraphicsCache(graphics))
            {
                GridPainter.FillBack(graphics, bounds, appearance.Empty, SystemColors.Window);
                var clip = graphics.Clip;
                graphics.SetClip(info.ClientBounds, System.Drawing.Drawing2D.CombineMode.Intersect);
                try
                {
                    DrawViewCaption(graphics, info);
                    DrawGroupPanel(graphics, info);
                    DrawBands(graphics, info);
                    DrawColumnHeaders(graphics, info);
                    graphics.SetClip(info.RowsBounds, System.Drawing.Drawing2D.CombineMode.Replace);
                    graphics.IntersectClip(bounds);
                    foreach (var row in info.Rows) DrawRow(cache, info, row);
                    graphics.Clip = clip;
                    graphics.SetClip(info.ClientBounds, System.Drawing.Drawing2D.CombineMode.Intersect);
                    if (!info.NewItemRowBounds.IsEmpty) DrawNewItemRow(cache, info);
                    DrawFooter(graphics, info);
                    if (RowCount == 0 && !HasPendingNewRow) DrawEmptyText(graphics, info);
                }
                finally { graphics.Clip = clip; }
                if (BorderStyle != BorderStyles.NoBorder) ControlPaint.DrawBorder(graphics, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                DrawLoadingPanel(graphics, info.ClientBounds);
            }
            UpdateEditorBounds();
        }

        void DrawEmptyText(Graphics g, GridViewInfo info) { }

        void DrawViewCaption(Graphics g, GridViewInfo info)
        {
            if (info.ViewCaptionBounds.IsEmpty) return;
            GridPainter.FillBack(g, info.ViewCaptionBounds, appearance.ViewCaption, SystemColors.Control);
            CellPainter.DrawText(g, ViewCaption, Rectangle.Inflate(info.ViewCaptionBounds, -4, 0), appearance.ViewCaption, HorzAlignment.Center, null);
        }

        void DrawGroupPanel(Graphics g, GridViewInfo info)
        {
            if (info.GroupPanelBounds.IsEmpty) return;
            GridPainter.FillBack(g, info.GroupPanelBounds, appearance.GroupPanel, SystemColors.ControlDark);
            if (info.GroupPanelColumns.Count == 0)
            {
                var text = GridLocalizer.Active.GetLocalizedString(GridStringId.GridGroupPanelText);
                CellPainter.DrawText(g, text, Rectangle.Inflate(info.GroupPanelBounds, -8, 0), appearance.GroupPanel, HorzAlignment.Near, null,
                    appearance.GroupPanel.Options.UseForeColor ? Color.Empty : SystemColors.ControlLightLight);
                return;
            }
            foreach (var item in info.GroupPanelColumns)
                CellPainter.DrawHeader(g, item.Value, item.Key.GetCaption(), item.Key.AppearanceHeader, SortGlyph(item.Key), false);
        }

        protected virtual void DrawBands(Graphics g, GridViewInfo info) { }

        static int SortGlyph(GridColumn column)
        {
            return column.SortOrder == ColumnSortOrder.Ascending ? 1 : column.SortOrder == ColumnSortOrder.Descending ? -1 : 0;
        }

        void DrawColumnHeaders(Graphics g, GridViewInfo info)
        {
            if (info.ColumnsBounds.IsEmpty) return;
            var panel = info.ColumnsBounds;
            GridPainter.FillBack(g, panel, appearance.HeaderPanel, SystemColors.Control);
            if (info.IndicatorWidth > 0)
                CellPainter.DrawHeader(g, new Rectangle(panel.X, panel.Y, info.IndicatorWidth, panel.Height), string.Empty, appearance.HeaderPanel, 0, false);
            int left = panel.X + info.IndicatorWidth;
            int before = (info.ColumnInfos.Count > 0 ? info.ColumnInfos[0].Bounds.X + info.ScrollX : left) - left;
            if (before > 0) CellPainter.DrawHeader(g, new Rectangle(left, panel.Y, before, panel.Height), string.Empty, appearance.HeaderPanel, 0, false);
            foreach (var columnInfo in info.ColumnInfos)
            {
                var column = columnInfo.Column;
                if (columnInfo.Bounds.Right < panel.X || columnInfo.Bounds.X > panel.Right) continue;
                var headerAppearance = new AppearanceObject(column.AppearanceHeader);
                if (!headerAppearance.Options.UseTextOptions && appearance.HeaderPanel.Options.UseTextOptions) headerAppearance.TextOptions.Assign(appearance.HeaderPanel.TextOptions);
                if (!headerAppearance.Options.UseFont && appearance.HeaderPanel.Options.UseFont) headerAppearance.Font = appearance.HeaderPanel.Font;
                if (!headerAppearance.Options.UseBackColor && appearance.HeaderPanel.Options.UseBackColor) headerAppearance.BackColor = appearance.HeaderPanel.BackColor;
                string caption = column.OptionsColumn.ShowCaption ? column.GetCaption() : string.Empty;
                CellPainter.DrawHeader(g, columnInfo.Bounds, caption, headerAppearance, SortGlyph(column), column == pressedColumn);
                if (AllowsColumnFilter(column) && (column == hotColumn || GetColumnFilter(column) != null))
                {
                    var glyph = FilterButtonBounds(columnInfo.Bounds);
                    g.FillPolygon(GetColumnFilter(column) != null ? SystemBrushes.Highlight : SystemBrushes.ControlDark,
                        new[] { new Point(glyph.X + 1, glyph.Y + 3), new Point(glyph.Right - 1, glyph.Y + 3), new Point(glyph.X + glyph.Width / 2, glyph.Bottom - 3) });
                }
            }
            var last = info.ColumnInfos.Count > 0 ? info.ColumnInfos[info.ColumnInfos.Count - 1].Bounds.Right : left;
            if (last < panel.Right) CellPainter.DrawHeader(g, new Rectangle(last, panel.Y, panel.Right - last, panel.Height), string.Empty, appearance.HeaderPanel, 0, false);
            if (dragColumn != null && dragStarted)
            {
                var marker = new Rectangle(dragInsertX - 1, panel.Y, 3, panel.Height);
                g.FillRectangle(Brushes.Red, marker);
            }
        }

        AppearanceObject GetRowAppearance(int rowHandle, int visibleIndex, out GridRowCellState state)
        {
            var result = new AppearanceObject();
            GridPainter.Combine(result, appearance.Row);
            if (OptionsView.EnableAppearanceEvenRow && visibleIndex % 2 == 1) GridPainter.Combine(result, appearance.EvenRow);
            if (OptionsView.EnableAppearanceOddRow && visibleIndex % 2 == 0) GridPainter.Combine(result, appearance.OddRow);
            state = GridRowCellState.Default;
            bool focused = rowHandle == FocusedRowHandle;
            bool gridFocused = GridControl != null && GridControl.ContainsFocus && IsFocusedView;
            if (focused) state |= GridRowCellState.Focused;
            if (gridFocused) state |= GridRowCellState.GridFocused;
            if (IsRowSelected(rowHandle)) state |= GridRowCellState.Selected;
            state |= visibleIndex % 2 == 1 ? GridRowCellState.Even : GridRowCellState.Odd;
            var handler = GetHandler<RowStyleEventHandler>(rowStyle);
            bool highPriority = false;
            if (handler != null)
            {
                var e = new RowStyleEventArgs(rowHandle, result, state);
                handler(this, e);
                highPriority = e.HighPriority;
            }
            if (!highPriority) ApplySelectionAppearance(result, rowHandle, state);
            return result;
        }

        void ApplySelectionAppearance(AppearanceObject target, int rowHandle, GridRowCellState state)
        {
            bool focused = (state & GridRowCellState.Focused) != 0, selected = (state & GridRowCellState.Selected) != 0, gridFocused = (state & GridRowCellState.GridFocused) != 0;
            bool showFocused = focused && OptionsSelection.EnableAppearanceFocusedRow && FocusRectStyle != DrawFocusRectStyle.None || selected && OptionsSelection.MultiSelect;
            if (!showFocused && !(focused && OptionsSelection.EnableAppearanceFocusedRow)) return;
            if (!gridFocused && OptionsSelection.EnableAppearanceHideSelection)
            {
                if (!appearance.HideSelectionRow.Options.UseBackColor) { target.BackColor = SystemColors.ControlLight; target.BackColor2 = Color.Empty; }
                GridPainter.Combine(target, appearance.HideSelectionRow);
                return;
            }
            if (!gridFocused && !OptionsSelection.EnableAppearanceHideSelection) { }
            var source = focused ? appearance.FocusedRow : appearance.SelectedRow;
            if (!source.Options.UseBackColor) { target.BackColor = SystemColors.Highlight; target.BackColor2 = Color.Empty; }
            if (!source.Options.UseForeColor) target.ForeColor = SystemColors.HighlightText;
            GridPainter.Combine(target, source);
        }

        void DrawRow(GraphicsCache cache, GridViewInfo info, GridRowInfo row)
        {
            var g = cache.Graphics;
            var groupRow = row as GridGroupRowInfo;
            if (groupRow != null) { DrawGroupRow(cache, info, groupRow); return; }
            GridRowCellState state;
            var rowAppearance = GetRowAppearance(row.RowHandle, row.VisibleIndex, out state);
            var dataBounds = row.DataBounds;
            int level = GroupedColumns.Count;
            int indentRight = dataBounds.X + info.IndicatorWidth + level * info.LevelIndent;
            if (level > 0) GridPainter.FillBack(g, new Rectangle(dataBounds.X + info.IndicatorWidth, dataBounds.Y, level * info.LevelIndent, dataBounds.Height), appearance.GroupRow, SystemColors.Window);
            DrawIndicator(g, info, row.RowHandle, dataBounds);
            int x = indentRight;
            if (CheckSelectorWidth > 0)
            {
                var box = CellPainter.ButtonBox(dataBounds, x + 4, 13);
                ControlPaint.DrawCheckBox(g, box, (IsRowSelected(row.RowHandle) ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
                x += CheckSelectorWidth;
            }
            if (DetailButtonWidth > 0)
            {
                if (ShowsDetailButton(row.RowHandle)) CellPainter.DrawExpandButton(g, CellPainter.ButtonBox(dataBounds, x + 2, 11), GetMasterRowExpanded(row.RowHandle));
            }
            foreach (var columnInfo in info.ColumnInfos)
            {
                var cellBounds = new Rectangle(columnInfo.Bounds.X, dataBounds.Y, columnInfo.Bounds.Width, dataBounds.Height);
                if (cellBounds.Right < info.ClientBounds.X || cellBounds.X > info.ClientBounds.Right) continue;
                DrawCell(cache, info, row, columnInfo.Column, cellBounds, rowAppearance, state);
            }
            DrawRowLines(g, info, dataBounds, indentRight);
            if (row.RowHandle == FocusedRowHandle && FocusRectStyle == DrawFocusRectStyle.RowFocus && GridControl != null && GridControl.ContainsFocus && IsFocusedView)
                ControlPaint.DrawFocusRectangle(g, new Rectangle(indentRight, dataBounds.Y, Math.Max(0, dataBounds.Right - indentRight), dataBounds.Height - 1));
            if (!row.DetailBounds.IsEmpty)
            {
                var detail = GetVisibleDetailView(row.RowHandle);
                if (detail != null)
                {
                    var clip = g.Clip;
                    g.IntersectClip(row.DetailBounds);
                    detail.Draw(g, row.DetailBounds);
                    g.Clip = clip;
                }
            }
        }

        void DrawRowLines(Graphics g, GridViewInfo info, Rectangle bounds, int left)
        {
            using (var pen = new Pen(appearance.HorzLine.Options.UseBackColor ? appearance.HorzLine.BackColor : SystemColors.ControlLight))
            {
                if (OptionsView.ShowHorizontalLines != DefaultBoolean.False) g.DrawLine(pen, left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            }
            if (OptionsView.ShowVerticalLines == DefaultBoolean.False) return;
            using (var pen = new Pen(appearance.VertLine.Options.UseBackColor ? appearance.VertLine.BackColor : SystemColors.ControlLight))
                foreach (var columnInfo in info.ColumnInfos) g.DrawLine(pen, columnInfo.Bounds.Right - 1, bounds.Y, columnInfo.Bounds.Right - 1, bounds.Bottom - 1);
        }

        void DrawIndicator(Graphics g, GridViewInfo info, int rowHandle, Rectangle rowBounds)
        {
            if (info.IndicatorWidth <= 0) return;
            var box = new Rectangle(rowBounds.X, rowBounds.Y, info.IndicatorWidth, rowBounds.Height);
            g.FillRectangle(SystemBrushes.Control, box);
            ControlPaint.DrawBorder3D(g, box, Border3DStyle.RaisedInner);
            int cx = box.X + box.Width / 2, cy = box.Y + box.Height / 2;
            if (rowHandle == GridControl.NewItemRowHandle && !HasPendingNewRow) { TextRenderer.DrawText(g, "*", Control.DefaultFont, box, SystemColors.ControlText); return; }
            if (rowHandle != FocusedRowHandle) return;
            if (IsEditing || IsRowModified)
                TextRenderer.DrawText(g, "I", Control.DefaultFont, box, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            else g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(cx - 2, cy - 4), new Point(cx - 2, cy + 4), new Point(cx + 2, cy) });
        }

        void DrawCell(GraphicsCache cache, GridViewInfo info, GridRowInfo row, GridColumn column, Rectangle bounds, AppearanceObject rowAppearance, GridRowCellState rowState)
        {
            var g = cache.Graphics;
            var cellAppearance = new AppearanceObject();
            GridPainter.Combine(cellAppearance, column.AppearanceCell);
            GridPainter.Combine(cellAppearance, rowAppearance);
            if (!rowAppearance.Options.UseTextOptions && column.AppearanceCell.Options.UseTextOptions) cellAppearance.TextOptions.Assign(column.AppearanceCell.TextOptions);
            if (!rowAppearance.Options.UseFont && column.AppearanceCell.Options.UseFont) cellAppearance.Font = column.AppearanceCell.Font;
            bool selectedLook = (rowState & (GridRowCellState.Focused | GridRowCellState.Selected)) != 0 && rowAppearance.Options.UseBackColor;
            if (!selectedLook && column.AppearanceCell.Options.UseBackColor) cellAppearance.BackColor = column.AppearanceCell.BackColor;
            if (!selectedLook && column.AppearanceCell.Options.UseForeColor) cellAppearance.ForeColor = column.AppearanceCell.ForeColor;
            var state = rowState;
            if (row.RowHandle == FocusedRowHandle && column == FocusedColumn) state |= GridRowCellState.FocusedCell;
            if ((state & GridRowCellState.FocusedCell) != 0 && OptionsSelection.EnableAppearanceFocusedCell && (state & GridRowCellState.GridFocused) != 0 && FocusRectStyle != DrawFocusRectStyle.RowFocus)
            {
                if (appearance.FocusedCell.Options.UseBackColor || appearance.FocusedCell.Options.UseForeColor) GridPainter.Combine(cellAppearance, appearance.FocusedCell);
                else { cellAppearance.BackColor = SystemColors.Window; cellAppearance.ForeColor = SystemColors.WindowText; }
            }
            ApplyFormatRules(cellAppearance, row.RowHandle, column);
            var cellHandler = GetHandler<RowCellStyleEventHandler>(rowCellStyle);
            if (cellHandler != null) cellHandler(this, new RowCellStyleEventArgs(row.RowHandle, column, cellAppearance, state));
            var item = GetCellEditor(row.RowHandle, column, false);
            var value = GetRowCellValue(row.RowHandle, column);
            string text = GetRowCellDisplayText(row.RowHandle, column);
            var cellInfo = new GridCellInfo(row, column, bounds) { CellValue = value, Editor = item, Appearance = cellAppearance, State = state };
            Action defaultDraw = null;
            RowCellCustomDrawEventArgs e = null;
            defaultDraw = () => DrawCellContent(g, bounds, item, value, e == null ? text : e.DisplayText, cellAppearance, column, row.RowHandle, cellInfo);
            var handler = GetHandler<RowCellCustomDrawEventHandler>(customDrawCell);
            if (handler != null)
            {
                cellInfo.ViewInfo = CreateCellInfo(row, column)?.ViewInfo;
                e = new RowCellCustomDrawEventArgs(cache, bounds, cellAppearance, row.RowHandle, column, value, text, cellInfo, defaultDraw);
                handler(this, e);
                if (e.Handled) return;
            }
            defaultDraw();
        }

        void DrawCellContent(Graphics g, Rectangle bounds, RepositoryItem item, object value, string text, AppearanceObject cellAppearance, GridColumn column, int rowHandle, GridCellInfo cellInfo)
        {
            GridPainter.FillBack(g, bounds, cellAppearance, Color.Empty);
            var content = bounds;
            var padding = UserCellPadding;
            if (padding.Left >= 0) content = new Rectangle(bounds.X + padding.Left, bounds.Y + padding.Top, bounds.Width - padding.Horizontal, bounds.Height - padding.Vertical);
            bool showButtons = ShowsCellButtons(column, rowHandle) && item is RepositoryItemButtonEdit && !(item is RepositoryItemLookUpEditBase) && cellInfo.CellButtonRect != Rectangle.Empty || ShowsCellButtons(column, rowHandle) && item is RepositoryItemButtonEdit;
            if (showButtons && cellInfo.CellButtonRect != Rectangle.Empty)
            {
                var buttons = ((RepositoryItemButtonEdit)item).Buttons;
                int buttonWidth = 16;
                int x = content.Right - buttonWidth * buttons.Count;
                foreach (EditorButton button in buttons)
                {
                    if (!button.Visible) continue;
                    var box = new Rectangle(x, content.Y + 1, buttonWidth, Math.Max(1, content.Height - 2));
                    ControlPaint.DrawButton(g, box, ButtonState.Normal);
                    TextRenderer.DrawText(g, string.IsNullOrEmpty(button.Caption) ? "..." : button.Caption, Control.DefaultFont, box, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                    x += buttonWidth;
                }
                content.Width -= buttonWidth * buttons.Count;
            }
            CellPainter.DrawValue(new GraphicsCache(g), content, item, value, text, cellAppearance);
            var error = rowHandle == FocusedRowHandle ? GetColumnError(column) : string.Empty;
            if (error.Length > 0)
            {
                var icon = new Rectangle(bounds.Right - 14, bounds.Y + (bounds.Height - 12) / 2, 12, 12);
                g.FillEllipse(Brushes.Red, icon);
                TextRenderer.DrawText(g, "!", Control.DefaultFont, icon, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            }
        }

        bool ShowsCellButtons(GridColumn column, int rowHandle)
        {
            var mode = column.ShowButtonMode != ShowButtonModeEnum.Default ? column.ShowButtonMode : OptionsView.ShowButtonMode;
            return mode == ShowButtonModeEnum.ShowAlways || (mode == ShowButtonModeEnum.ShowForFocusedRow && rowHandle == FocusedRowHandle)
                || (mode == ShowButtonModeEnum.ShowForFocusedCell && rowHandle == FocusedRowHandle && column == FocusedColumn);
        }

        /// <summary>Gives a cell the appearance of the format rules that match it.</summary>
        void ApplyFormatRules(AppearanceObject target, int rowHandle, GridColumn column)
        {
            foreach (var rule in FormatRules)
            {
                if (!rule.Enabled || rule.Column == null) continue;
                if ((rule.ColumnApplyTo ?? rule.Column) != column && !rule.ApplyToRow) continue;
                var valueRule = rule.Rule as FormatConditionRuleValue;
                if (valueRule == null) continue;
                if (Matches(valueRule, GetRowCellValue(rowHandle, rule.Column))) GridPainter.Combine(target, valueRule.Appearance);
            }
        }

        static bool Matches(FormatConditionRuleValue rule, object value)
        {
            int Compare(object other) { return ValueComparer.Default.Compare(value, ColumnView.ConvertValue(other, value?.GetType() ?? typeof(object))); }
            switch (rule.Condition)
            {
                case FormatCondition.Equal: return Compare(rule.Value1) == 0;
                case FormatCondition.NotEqual: return Compare(rule.Value1) != 0;
                case FormatCondition.Greater: return Compare(rule.Value1) > 0;
                case FormatCondition.GreaterOrEqual: return Compare(rule.Value1) >= 0;
                case FormatCondition.Less: return Compare(rule.Value1) < 0;
                case FormatCondition.LessOrEqual: return Compare(rule.Value1) <= 0;
                case FormatCondition.Between: return Compare(rule.Value1) >= 0 && Compare(rule.Value2) <= 0;
                case FormatCondition.NotBetween: return Compare(rule.Value1) < 0 || Compare(rule.Value2) > 0;
            }
            return false;
        }

        void DrawGroupRow(GraphicsCache cache, GridViewInfo info, GridGroupRowInfo row)
        {
            var g = cache.Graphics;
            var bounds = row.DataBounds;
            var rowAppearance = new AppearanceObject();
            if (!appearance.GroupRow.Options.UseBackColor) rowAppearance.BackColor = SystemColors.Control;
            GridPainter.Combine(rowAppearance, appearance.GroupRow);
            var levelHandler = GetHandler<GroupLevelStyleEventHandler>(groupLevelStyle);
            if (levelHandler != null) levelHandler(this, new GroupLevelStyleEventArgs(row.Level, rowAppearance));
            if (row.RowHandle == FocusedRowHandle)
            {
                bool gridFocused = GridControl != null && GridControl.ContainsFocus && IsFocusedView;
                rowAppearance.BackColor = gridFocused ? SystemColors.Highlight : SystemColors.ControlLight;
                rowAppearance.ForeColor = gridFocused ? SystemColors.HighlightText : SystemColors.ControlText;
            }
            int indent = bounds.X + info.IndicatorWidth + row.Level * info.LevelIndent;
            var groupBounds = new Rectangle(indent, bounds.Y, Math.Max(0, bounds.Right - indent), bounds.Height);
            DrawIndicator(g, info, row.RowHandle, bounds);
            Action defaultDraw = () =>
            {
                GridPainter.FillBack(g, groupBounds, rowAppearance, SystemColors.Control);
                if (OptionsView.ShowGroupExpandCollapseButtons) CellPainter.DrawExpandButton(g, row.ButtonBounds, row.GroupExpanded);
                var textBounds = new Rectangle(row.ButtonBounds.Right + 6, bounds.Y, Math.Max(0, bounds.Right - row.ButtonBounds.Right - 6), bounds.Height);
                var font = rowAppearance.Options.UseFont ? rowAppearance.Font : new Font(ViewFont, FontStyle.Bold);
                CellPainter.DrawText(g, row.GroupText, textBounds, rowAppearance, HorzAlignment.Near, font);
                g.DrawLine(SystemPens.ControlDark, groupBounds.X, groupBounds.Bottom - 1, groupBounds.Right, groupBounds.Bottom - 1);
            };
            var handler = GetHandler<RowObjectCustomDrawEventHandler>(customDrawGroupRow);
            if (handler != null)
            {
                var e = new RowObjectCustomDrawEventArgs(cache, groupBounds, rowAppearance, row.RowHandle, row, defaultDraw);
                handler(this, e);
                if (e.Handled) return;
            }
            defaultDraw();
        }

        void DrawNewItemRow(GraphicsCache cache, GridViewInfo info)
        {
            var g = cache.Graphics;
            var bounds = info.NewItemRowBounds;
            if (HasPendingNewRow)
            {
                var row = new GridDataRowInfo(GridControl.NewItemRowHandle, -1, bounds, GroupedColumns.Count) { DataBounds = bounds };
                DrawRow(cache, info, row);
                return;
            }
            var rowAppearance = new AppearanceObject();
            GridPainter.Combine(rowAppearance, appearance.Row);
            GridPainter.Combine(rowAppearance, appearance.TopNewRow);
            GridPainter.FillBack(g, bounds, rowAppearance, SystemColors.Window);
            DrawIndicator(g, info, GridControl.NewItemRowHandle, bounds);
            string text = newItemRowText.Length > 0 ? newItemRowText : GridLocalizer.Active.GetLocalizedString(GridStringId.NewItemRowText);
            var textBounds = new Rectangle(bounds.X + info.IndicatorWidth + 4, bounds.Y, Math.Max(0, bounds.Width - info.IndicatorWidth - 8), bounds.Height);
            CellPainter.DrawText(g, text, textBounds, rowAppearance, HorzAlignment.Center, null, rowAppearance.Options.UseForeColor ? Color.Empty : SystemColors.GrayText);
            g.DrawLine(SystemPens.ControlDark, bounds.X, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
        }

        void DrawFooter(Graphics g, GridViewInfo info)
        {
            if (info.FooterBounds.IsEmpty) return;
            GridPainter.FillBack(g, info.FooterBounds, appearance.FooterPanel, SystemColors.Control);
            g.DrawLine(SystemPens.ControlDark, info.FooterBounds.X, info.FooterBounds.Y, info.FooterBounds.Right, info.FooterBounds.Y);
            foreach (var columnInfo in info.ColumnInfos)
            {
                var text = GetFooterText(columnInfo.Column);
                if (text.Length == 0) continue;
                var cell = new Rectangle(columnInfo.Bounds.X + 1, info.FooterBounds.Y + 2, columnInfo.Bounds.Width - 2, info.FooterBounds.Height - 4);
                ControlPaint.DrawBorder3D(g, cell, Border3DStyle.SunkenOuter);
                CellPainter.DrawText(g, text, Rectangle.Inflate(cell, -3, 0), appearance.FooterPanel, HorzAlignment.Far, null);
            }
        }

        /// <summary>The footer text of a column: its summaries over the rows shown.</summary>
        public string GetFooterText(GridColumn column)
        {
            if (column.Summary.Count == 0) return string.Empty;
            var rows = DataRowsNoEnsure;
            var parts = new List<string>();
            foreach (var item in column.Summary)
            {
                if (item.SummaryType == SummaryItemType.None) continue;
                var source = Columns.ColumnByFieldName(item.FieldName);
                var value = item.SummaryType == SummaryItemType.Custom ? CalculateCustomSummary(item) : item.Calculate(rows.Select(r => source != null ? GetListSourceRowCellValue(r, source) : GetListSourceRowCellValue(r, item.FieldName)));
                parts.Add(item.DisplayFormat.Length > 0 ? item.GetDisplayText(value) : Convert.ToString(value));
            }
            return string.Join(" ", parts);
        }
        #endregion

        object CalculateCustomSummary(GridSummaryItem item)
        {
            if (CustomSummaryCalculate == null) return null;
            var e = new CustomSummaryEventArgs(CustomSummaryProcess.Start, item) { IsTotalSummary = true };
            CustomSummaryCalculate(this, e);
            e.SummaryProcess = CustomSummaryProcess.Finalize;
            CustomSummaryCalculate(this, e);
            return e.TotalValue;
        }

        #region hit testing
        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        /// <summary>What lies at a point of the grid control.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = GetViewInfo();
            var hit = new GridHitInfo { HitPoint = point, View = this };
            if (!info.Bounds.Contains(point)) return hit;
            if (info.ViewCaptionBounds.Contains(point)) { hit.HitTest = GridHitTest.ViewCaption; return hit; }
            if (info.GroupPanelBounds.Contains(point))
            {
                hit.HitTest = GridHitTest.GroupPanel;
                foreach (var item in info.GroupPanelColumns)
                    if (item.Value.Contains(point)) { hit.HitTest = GridHitTest.GroupPanelColumn; hit.Column = item.Key; }
                return hit;
            }
            if (info.BandsBounds.Contains(point))
            {
                hit.HitTest = GridHitTest.BandPanel;
                foreach (var band in info.BandInfos)
                    if (band.Value.Contains(point)) { hit.HitTest = point.X >= band.Value.Right - 3 ? GridHitTest.BandEdge : GridHitTest.Band; hit.Band = band.Key; }
                return hit;
            }
            if (info.ColumnsBounds.Contains(point))
            {
                hit.HitTest = GridHitTest.ColumnPanel;
                foreach (var column in info.ColumnInfos)
                {
                    if (!column.Bounds.Contains(point)) continue;
                    hit.Column = column.Column;
                    hit.HitTest = point.X >= column.Bounds.Right - 4 ? GridHitTest.ColumnEdge
                        : AllowsColumnFilter(column.Column) && FilterButtonBounds(column.Bounds).Contains(point) ? GridHitTest.ColumnFilterButton : GridHitTest.Column;
                }
                if (hit.Column == null && info.ColumnInfos.Count > 0 && point.X < info.ColumnInfos[0].Bounds.X && point.X < info.ClientBounds.X + info.IndicatorWidth)
                    hit.HitTest = GridHitTest.ColumnPanel;
                return hit;
            }
            if (info.FooterBounds.Contains(point))
            {
                hit.HitTest = GridHitTest.Footer;
                foreach (var column in info.ColumnInfos) if (column.Bounds.X <= point.X && point.X < column.Bounds.Right) hit.Column = column.Column;
                return hit;
            }
            if (info.NewItemRowBounds.Contains(point))
            {
                hit.RowHandle = GridControl.NewItemRowHandle;
                FillRowHit(hit, info, info.NewItemRowBounds, point, null);
                return hit;
            }
            foreach (var row in info.Rows)
            {
                if (!row.Bounds.Contains(point)) continue;
                hit.RowHandle = row.RowHandle;
                hit.VisibleIndex = row.VisibleIndex;
                hit.RowInfo = row;
                if (!row.DetailBounds.IsEmpty && row.DetailBounds.Contains(point)) { hit.HitTest = GridHitTest.RowDetail; return hit; }
                FillRowHit(hit, info, row.DataBounds, point, row as GridGroupRowInfo);
                return hit;
            }
            if (info.RowsBounds.Contains(point)) hit.HitTest = GridHitTest.EmptyRow;
            return hit;
        }

        void FillRowHit(GridHitInfo hit, GridViewInfo info, Rectangle rowBounds, Point point, GridGroupRowInfo group)
        {
            if (point.X < rowBounds.X + info.IndicatorWidth) { hit.HitTest = GridHitTest.RowIndicator; return; }
            if (group != null)
            {
                hit.HitTest = Rectangle.Inflate(group.ButtonBounds, 2, 2).Contains(point) ? GridHitTest.RowGroupButton : GridHitTest.Row;
                return;
            }
            int left = rowBounds.X + info.IndicatorWidth + GroupedColumns.Count * info.LevelIndent;
            if (CheckSelectorWidth > 0 && point.X >= left && point.X < left + CheckSelectorWidth) { hit.HitTest = GridHitTest.RowGroupCheckSelector; return; }
            left += CheckSelectorWidth;
            if (DetailButtonWidth > 0 && point.X >= left && point.X < left + DetailButtonWidth)
            {
                hit.HitTest = hit.RowHandle >= 0 && ShowsDetailButton(hit.RowHandle) ? GridHitTest.MasterRowButton : GridHitTest.Row;
                return;
            }
            hit.HitTest = GridHitTest.Row;
            foreach (var column in info.ColumnInfos)
                if (column.Bounds.X <= point.X && point.X < column.Bounds.Right) { hit.Column = column.Column; hit.HitTest = GridHitTest.RowCell; }
        }
        #endregion

        #region mouse and keys
        GridColumn dragColumn, resizeColumn, pressedColumn, hotColumn;

        bool AllowsColumnFilter(GridColumn column) { return optionsCustomization.AllowFilter && column.OptionsFilter.AllowFilter; }
        static Rectangle FilterButtonBounds(Rectangle header) { return new Rectangle(header.Right - 18, header.Y + (header.Height - 12) / 2, 12, 12); }

        /// <summary>Drops down the column's filter list (FilterPopupExcelData may change its items); OK keeps the rows with the checked texts.</summary>
        void ShowFilterPopup(GridColumn column)
        {
            if (GridControl == null) return;
            var items = GetColumnFilterItems(column);
            var current = GetColumnFilter(column);
            var panel = new Panel { Size = new Size(Math.Max(160, column.VisibleWidth), 220) };
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            foreach (var item in items) list.Items.Add(item, current == null || current.Contains(Convert.ToString(item)));
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            var ok = new Button { Text = "OK", Dock = DockStyle.Right, Width = 60 };
            var clear = new Button { Text = "Clear Filter", Dock = DockStyle.Left, Width = 80 };
            buttons.Controls.AddRange(new Control[] { ok, clear });
            panel.Controls.AddRange(new Control[] { list, buttons });
            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(panel) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = panel.Size });
            ok.Click += (s, e) =>
            {
                var texts = list.CheckedItems.Cast<object>().Select(Convert.ToString).ToList();
                SetColumnFilter(column, texts.Count == list.Items.Count ? null : texts);
                dropDown.Close();
            };
            clear.Click += (s, e) => { SetColumnFilter(column, null); dropDown.Close(); };
            dropDown.Closed += (s, e) => GridControl?.BeginInvoke(new Action(dropDown.Dispose));
            var header = viewInfo.GetColumnInfo(column)?.Bounds ?? Rectangle.Empty;
            dropDown.Show(GridControl, new Point(header.X, header.Bottom));
        }
        bool dragStarted, dragFromGroupPanel;
        Point dragStart;
        int resizeStartX, resizeStartWidth, dragInsertX;
        int pendingEditRow = GridControl.InvalidRowHandle;
        GridColumn pendingEditColumn;

        protected internal override Cursor GetCursor(Point point)
        {
            if (resizeColumn != null) return Cursors.VSplit;
            var hit = CalcHitInfo(point);
            if (hit.HitTest == GridHitTest.ColumnEdge && optionsCustomization.AllowColumnResizing && hit.Column.OptionsColumn.AllowSize) return Cursors.VSplit;
            if (hit.InRowCell && GetCellEditor(hit.RowHandle, hit.Column, false) is RepositoryItemHyperLinkEdit) return Cursors.Hand;
            return Cursors.Default;
        }

        protected internal override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var hit = CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Left)
            {
                if (hit.HitTest == GridHitTest.ColumnEdge && optionsCustomization.AllowColumnResizing && hit.Column.OptionsColumn.AllowSize && !hit.Column.OptionsColumn.FixedWidth || hit.HitTest == GridHitTest.ColumnEdge && optionsCustomization.AllowColumnResizing && hit.Column.OptionsColumn.AllowSize)
                {
                    resizeColumn = hit.Column;
                    resizeStartX = e.X;
                    resizeStartWidth = hit.Column.VisibleWidth;
                    return;
                }
                if (hit.HitTest == GridHitTest.ColumnFilterButton)
                {
                    CloseEditor();
                    ShowFilterPopup(hit.Column);
                    return;
                }
                if (hit.HitTest == GridHitTest.Column || hit.HitTest == GridHitTest.GroupPanelColumn)
                {
                    CloseEditor();
                    dragColumn = hit.Column;
                    pressedColumn = hit.Column;
                    dragFromGroupPanel = hit.HitTest == GridHitTest.GroupPanelColumn;
                    dragStart = e.Location;
                    dragStarted = false;
                    Invalidate();
                    return;
                }
            }
            if (hit.HitTest == GridHitTest.RowGroupButton && e.Button == MouseButtons.Left)
            {
                FocusedRowHandle = hit.RowHandle;
                SetRowExpanded(hit.RowHandle, !GetRowExpanded(hit.RowHandle));
                return;
            }
            if (hit.HitTest == GridHitTest.MasterRowButton && e.Button == MouseButtons.Left)
            {
                FocusedRowHandle = hit.RowHandle;
                SetMasterRowExpanded(hit.RowHandle, !GetMasterRowExpanded(hit.RowHandle));
                return;
            }
            if (hit.RowHandle == GridControl.NewItemRowHandle && e.Button == MouseButtons.Left)
            {
                if (!HasPendingNewRow) AddNewRow();
                if (hit.Column != null) FocusedColumn = hit.Column;
                ShowEditor();
                return;
            }
            if (!hit.InRow) return;
            if (e.Button == MouseButtons.Left) BeginRowDrag(hit, e.Location);
            bool wasFocused = hit.RowHandle == FocusedRowHandle && hit.Column != null && hit.Column == FocusedColumn && !IsEditing;
            if (IsEditing && (hit.RowHandle != FocusedRowHandle || hit.Column != FocusedColumn) && !CloseEditor()) return;
            FocusRowByMouse(hit, e);
            if (hit.RowHandle != FocusedRowHandle) return;
            if (hit.Column != null && hit.Column.OptionsColumn.AllowFocus) FocusedColumn = hit.Column;
            if (e.Button == MouseButtons.Left)
            {
                var args = DXMouseEventArgs.GetMouseArgs(e);
                GetHandler<RowClickEventHandler>(rowClick)?.Invoke(this, new RowClickEventArgs(args, hit.RowHandle, hit));
                if (hit.InRowCell)
                    GetHandler<RowCellClickEventHandler>(rowCellClick)?.Invoke(this, new RowCellClickEventArgs(args, hit.RowHandle, hit.Column, GetRowCellValue(hit.RowHandle, hit.Column)));
            }
            if (e.Button != MouseButtons.Left || !hit.InRowCell || !CanEditCell(hit.RowHandle, hit.Column)) return;
            var item = GetCellEditor(hit.RowHandle, hit.Column, true);
            var mode = OptionsBehavior.EditorShowMode;
            bool clickActivates = item is RepositoryItemCheckEdit || (item is RepositoryItemHyperLinkEdit && ((RepositoryItemHyperLinkEdit)item).SingleClick)
                || (item is RepositoryItemButtonEdit && ShowsCellButtons(hit.Column, hit.RowHandle) && !(item is RepositoryItemLookUpEditBase));
            if (mode == EditorShowMode.MouseDown || clickActivates || (mode == EditorShowMode.MouseDownFocused && wasFocused))
            {
                ShowEditor();
                PassClickToEditor(e.Location);
            }
            else if (mode == EditorShowMode.Click || mode == EditorShowMode.MouseUp || wasFocused)
            {
                pendingEditRow = hit.RowHandle;
                pendingEditColumn = hit.Column;
            }
        }

        /// <summary>Hands the click that opened an editor on to it: a check box toggles, a link opens, a button is pressed.</summary>
        void PassClickToEditor(Point point)
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            var check = editor as CheckEdit;
            if (check != null) { check.Toggle(); return; }
            var link = editor as HyperLinkEdit;
            if (link != null && link.Properties.SingleClick) { link.ShowBrowser(link.EditValue); return; }
            var local = editor.PointToClient(GridControl.PointToScreen(point));
            var child = editor.GetChildAtPoint(local);
            var button = child as Button;
            if (button != null) button.PerformClick();
        }

        void FocusRowByMouse(GridHitInfo hit, MouseEventArgs e)
        {
            bool multi = OptionsSelection.MultiSelect;
            if (e.Button == MouseButtons.Right && IsRowSelected(hit.RowHandle)) { SetFocusedRowKeepSelection(hit.RowHandle); return; }
            if (multi && hit.HitTest == GridHitTest.RowGroupCheckSelector)
            {
                SetFocusedRowKeepSelection(hit.RowHandle);
                InvertRowSelection(hit.RowHandle);
                return;
            }
            if (multi && (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                SetFocusedRowKeepSelection(hit.RowHandle);
                InvertRowSelection(hit.RowHandle);
                return;
            }
            if (multi && (Control.ModifierKeys & Keys.Shift) == Keys.Shift && FocusedRowHandle != GridControl.InvalidRowHandle)
            {
                int anchor = FocusedRowHandle;
                SetFocusedRowKeepSelection(hit.RowHandle);
                ClearSelectionSilently();
                SelectRange(anchor, hit.RowHandle);
                return;
            }
            int previous = FocusedRowHandle;
            FocusedRowHandle = hit.RowHandle;
            if (multi && previous == FocusedRowHandle && (GetSelectedRows().Length != 1 || !IsRowSelected(previous)))
            {
                ClearSelectionSilently();
                SelectRow(previous);
            }
        }

        void ClearSelectionSilently() { foreach (var handle in GetSelectedRows()) UnselectRow(handle); }

        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (resizeColumn != null)
            {
                resizeColumn.Width = Math.Max(resizeColumn.MinWidth, resizeStartWidth + e.X - resizeStartX);
                return;
            }
            if (e.Button == MouseButtons.None)
            {
                var hot = CalcHitInfo(e.Location);
                var column = hot.InColumnPanel ? hot.Column : null;
                if (column != hotColumn) { hotColumn = column; Invalidate(); }
            }
            if (e.Button == MouseButtons.Left && DragRowsTo(e.Location)) return;
            if (dragColumn == null || e.Button != MouseButtons.Left) return;
            if (!dragStarted)
            {
                if (Math.Abs(e.X - dragStart.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - dragStart.Y) < SystemInformation.DragSize.Height) return;
                if (!optionsCustomization.AllowColumnMoving && !optionsCustomization.AllowGroup) return;
                var start = new DragObjectStartEventArgs(dragColumn);
                GetHandler<DragObjectStartEventHandler>(dragObjectStart)?.Invoke(this, start);
                if (!start.Allow) { dragColumn = null; pressedColumn = null; Invalidate(); return; }
                dragStarted = true;
            }
            dragInsertX = InsertPositionAt(e.X, out _);
            Invalidate();
        }

        /// <summary>The x of the header border nearest a point, and the visible index a dropped column takes there.</summary>
        int InsertPositionAt(int x, out int index)
        {
            var infos = viewInfo.ColumnInfos;
            index = infos.Count;
            if (infos.Count == 0) return viewInfo.ColumnsBounds.X + viewInfo.IndicatorWidth;
            for (int i = 0; i < infos.Count; i++)
                if (x < infos[i].Bounds.X + infos[i].Bounds.Width / 2) { index = i; return infos[i].Bounds.X; }
            return infos[infos.Count - 1].Bounds.Right;
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (DropRows(e.Location)) return;
            var hit = CalcHitInfo(e.Location);
            if (resizeColumn != null)
            {
                var column = resizeColumn;
                resizeColumn = null;
                GetHandler<ColumnEventHandler>(columnWidthChanged)?.Invoke(this, new ColumnEventArgs(column));
                return;
            }
            if (dragColumn != null)
            {
                var column = dragColumn;
                bool started = dragStarted;
                dragColumn = null;
                pressedColumn = null;
                dragStarted = false;
                if (started) DropColumn(column, hit, e.Location);
                else if (hit.Column == column && (hit.HitTest == GridHitTest.Column || hit.HitTest == GridHitTest.GroupPanelColumn)) SortByClick(column);
                Invalidate();
                return;
            }
            if (e.Button == MouseButtons.Right) { ShowMenu(hit, e.Location); return; }
            if (e.Button == MouseButtons.Left && pendingEditColumn != null)
            {
                bool same = hit.RowHandle == pendingEditRow && hit.Column == pendingEditColumn && pendingEditRow == FocusedRowHandle && pendingEditColumn == FocusedColumn;
                pendingEditColumn = null;
                pendingEditRow = GridControl.InvalidRowHandle;
                if (same) ShowEditor();
            }
        }

        void DropColumn(GridColumn column, GridHitInfo hit, Point point)
        {
            if (hit.InGroupPanel && optionsCustomization.AllowGroup && column.OptionsColumn.AllowGroup != DefaultBoolean.False)
            {
                int index = viewInfo.GroupPanelColumns.Count(c => c.Value.Right < point.X && c.Key != column);
                column.GroupIndex = index;
            }
            else if (hit.InColumnPanel || viewInfo.ColumnsBounds.Contains(point))
            {
                if (dragFromGroupPanel) column.GroupIndex = -1;
                else if (optionsCustomization.AllowColumnMoving && column.OptionsColumn.AllowMove)
                {
                    int index;
                    InsertPositionAt(point.X, out index);
                    int current = column.VisibleIndex;
                    if (current >= 0 && index > current) index--;
                    column.VisibleIndex = index;
                    GetHandler<EventHandler>(columnPositionChanged)?.Invoke(column, EventArgs.Empty);
                }
            }
            else if (dragFromGroupPanel) column.GroupIndex = -1;
            else if (optionsCustomization.AllowQuickHideColumns && column.OptionsColumn.AllowShowHide && !viewInfo.Bounds.Contains(point))
            {
                column.Visible = false;
                GetHandler<EventHandler>(columnPositionChanged)?.Invoke(column, EventArgs.Empty);
            }
            GetHandler<DragObjectDropEventHandler>(dragObjectDrop)?.Invoke(this, new DragObjectDropEventArgs(column, hit));
        }

        /// <summary>A header click sorts by the column: ascending, then descending; with Ctrl it stops sorting; with Shift it adds to the sort.</summary>
        void SortByClick(GridColumn column)
        {
            if (!optionsCustomization.AllowSort || column.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            var order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            var keys = Control.ModifierKeys;
            if ((keys & Keys.Control) == Keys.Control) { if (column.GroupIndex < 0) column.SortOrder = ColumnSortOrder.None; return; }
            if ((keys & Keys.Shift) == Keys.Shift || column.GroupIndex >= 0) { column.SortOrder = order; return; }
            var groups = SortInfo.Take(SortInfo.GroupCount).ToList();
            groups.Add(new GridColumnSortInfo(column, order));
            SortInfo.ClearAndAddRange(groups.ToArray(), SortInfo.GroupCount);
        }

        protected internal override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var hit = CalcHitInfo(e.Location);
            if (hit.InGroupRow && hit.HitTest != GridHitTest.RowGroupButton) SetRowExpanded(hit.RowHandle, !GetRowExpanded(hit.RowHandle));
            else if (hit.HitTest == GridHitTest.ColumnEdge && hit.Column != null) { BestFitColumn(hit.Column); GetHandler<ColumnEventHandler>(columnWidthChanged)?.Invoke(this, new ColumnEventArgs(hit.Column)); }
        }

        protected internal override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (IsEditing) CloseEditor();
            TopRowIndex -= Math.Sign(e.Delta) * SystemInformation.MouseWheelScrollLines;
        }

        /// <summary>Raises PopupMenuShowing (and ShowGridMenu) for the part under the point, then shows the menu if allowed.</summary>
        void ShowMenu(GridHitInfo hit, Point point)
        {
            GridMenuType type;
            if (hit.InColumnPanel) type = GridMenuType.Column;
            else if (hit.InFooter) type = GridMenuType.Summary;
            else if (hit.InGroupPanel) type = GridMenuType.Group;
            else if (hit.InRow) type = GridMenuType.Row;
            else type = GridMenuType.User;
            var menu = CreateMenu(type, hit);
            bool allow = type == GridMenuType.Column ? optionsMenu.EnableColumnMenu : type == GridMenuType.Summary ? optionsMenu.EnableFooterMenu
                : type == GridMenuType.Group ? optionsMenu.EnableGroupPanelMenu : true;
            var e = new PopupMenuShowingEventArgs(type, menu, hit, point, allow);
            GetHandler<PopupMenuShowingEventHandler>(popupMenuShowing)?.Invoke(this, e);
            var legacy = GetHandler<GridMenuEventHandler>(showGridMenu);
            bool show = e.Allow;
            if (legacy != null)
            {
                var old = new GridMenuEventArgs(type, e.Menu, hit, point, e.Allow);
                legacy(this, old);
                show = old.Allow;
            }
            if (!show || e.Menu == null || !e.Menu.Items.Any(i => i.Visible) || GridControl == null) return;
            if (GridControl.MenuManager != null) GridControl.MenuManager.ShowPopupMenu(e.Menu, GridControl, point);
            else e.Menu.ShowPopup(GridControl, point);
        }

        /// <summary>The standard menu for a part of the view: the column menu, the footer summary menu or the group panel menu.</summary>
        GridViewMenu CreateMenu(GridMenuType type, GridHitInfo hit)
        {
            var menu = new GridViewMenu(this) { MenuType = type, Id = type };
            var loc = GridLocalizer.Active;
            var column = hit.Column;
            switch (type)
            {
                case GridMenuType.Column:
                    if (column != null)
                    {
                        bool canSort = optionsCustomization.AllowSort && column.OptionsColumn.AllowSort != DefaultBoolean.False;
                        menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnSortAscending), (s, a) => column.SortOrder = ColumnSortOrder.Ascending) { Enabled = canSort });
                        menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnSortDescending), (s, a) => column.SortOrder = ColumnSortOrder.Descending) { Enabled = canSort });
                        menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnClearSorting), (s, a) => column.SortOrder = ColumnSortOrder.None) { Enabled = canSort && column.SortOrder != ColumnSortOrder.None });
                        bool canGroup = optionsCustomization.AllowGroup && column.OptionsColumn.AllowGroup != DefaultBoolean.False;
                        if (column.GroupIndex >= 0) menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnUnGroup), (s, a) => column.GroupIndex = -1) { BeginGroup = true });
                        else menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnGroup), (s, a) => column.GroupIndex = GroupedColumns.Count) { BeginGroup = true, Enabled = canGroup });
                    }
                    menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(OptionsView.ShowGroupPanel ? GridStringId.MenuColumnGroupBox : GridStringId.MenuColumnShowGroupBox),
                        (s, a) => { OptionsView.ShowGroupPanel = !OptionsView.ShowGroupPanel; LayoutChanged(); }) { BeginGroup = column == null });
                    if (column != null)
                        menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnRemoveColumn), (s, a) => { column.Visible = false; GetHandler<EventHandler>(columnPositionChanged)?.Invoke(column, EventArgs.Empty); })
                        { BeginGroup = true, Enabled = column.OptionsColumn.AllowShowHide });
                    menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnColumnCustomization), (s, a) => ShowCustomization()));
                    if (column != null) menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnBestFit), (s, a) => { BestFitColumn(column); GetHandler<ColumnEventHandler>(columnWidthChanged)?.Invoke(this, new ColumnEventArgs(column)); }) { BeginGroup = true });
                    menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuColumnBestFitAllColumns), (s, a) => BestFitColumns()));
                    break;
                case GridMenuType.Summary:
                    if (column == null) break;
                    foreach (var pair in new[] {
                        Tuple.Create(GridStringId.MenuFooterSum, SummaryItemType.Sum), Tuple.Create(GridStringId.MenuFooterMin, SummaryItemType.Min),
                        Tuple.Create(GridStringId.MenuFooterMax, SummaryItemType.Max), Tuple.Create(GridStringId.MenuFooterCount, SummaryItemType.Count),
                        Tuple.Create(GridStringId.MenuFooterAverage, SummaryItemType.Average), Tuple.Create(GridStringId.MenuFooterNone, SummaryItemType.None) })
                    {
                        var summaryType = pair.Item2;
                        menu.Items.Add(new DXMenuCheckItem(loc.GetLocalizedString(pair.Item1), column.Summary.Count > 0 && column.SummaryItem.SummaryType == summaryType, null,
                            (s, a) => { column.SummaryItem.SummaryType = summaryType; Invalidate(); }) { BeginGroup = summaryType == SummaryItemType.None });
                    }
                    break;
                case GridMenuType.Group:
                    menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuGroupPanelFullExpand), (s, a) => ExpandAllGroups()));
                    menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuGroupPanelFullCollapse), (s, a) => CollapseAllGroups()));
                    menu.Items.Add(new DXMenuItem(loc.GetLocalizedString(GridStringId.MenuGroupPanelClearGrouping), (s, a) => ClearGrouping()) { BeginGroup = true, Enabled = GroupedColumns.Count > 0 });
                    break;
            }
            return menu;
        }

        Form customizationForm;

        /// <summary>Shows the column chooser: the hidden columns; double-clicking one shows it again.</summary>
        public void ShowCustomization()
        {
            if (GridControl == null) return;
            if (customizationForm != null && !customizationForm.IsDisposed) { customizationForm.Activate(); return; }
            var form = new Form { Text = GridLocalizer.Active.GetLocalizedString(GridStringId.CustomizationCaption), FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Size = new Size(180, 250) };
            var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            Action fill = () =>
            {
                list.Items.Clear();
                foreach (var column in Columns.Where(c => !c.Visible && c.OptionsColumn.ShowInCustomizationForm)) list.Items.Add(column);
            };
            fill();
            list.DoubleClick += (s, e) =>
            {
                var column = list.SelectedItem as GridColumn;
                if (column == null) return;
                var start = new DragObjectStartEventArgs(column);
                GetHandler<DragObjectStartEventHandler>(dragObjectStart)?.Invoke(this, start);
                if (!start.Allow) return;
                column.VisibleIndex = Columns.GetVisible().Count;
                GetHandler<EventHandler>(columnPositionChanged)?.Invoke(column, EventArgs.Empty);
                GetHandler<DragObjectDropEventHandler>(dragObjectDrop)?.Invoke(this, new DragObjectDropEventArgs(column, null));
                fill();
            };
            form.Controls.Add(list);
            if (!CustomizationFormBounds.IsEmpty) form.Bounds = CustomizationFormBounds;
            else form.Location = GridControl.PointToScreen(new Point(GridControl.Width - form.Width, GridControl.Height - form.Height));
            form.FormClosed += (s, e) => customizationForm = null;
            customizationForm = form;
            form.Show(GridControl.FindForm());
        }

        public void HideCustomization() { customizationForm?.Close(); }

        protected internal override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || IsEditing) return;
            int focused = FocusedRowHandle;
            int page = Math.Max(1, viewInfo.RowsBounds.Height / Math.Max(1, RowHeightValue + rowSeparatorHeight));
            switch (e.KeyCode)
            {
                case Keys.Up: MoveFocus(-1, e.Shift); e.Handled = true; break;
                case Keys.Down: MoveFocus(1, e.Shift); e.Handled = true; break;
                case Keys.PageUp: MoveFocus(-page, e.Shift); e.Handled = true; break;
                case Keys.PageDown: MoveFocus(page, e.Shift); e.Handled = true; break;
                case Keys.Home: if (e.Control) { MoveFocus(-RowCount, e.Shift); } else MoveFocusedColumnTo(0); e.Handled = true; break;
                case Keys.End: if (e.Control) { MoveFocus(RowCount, e.Shift); } else MoveFocusedColumnTo(int.MaxValue); e.Handled = true; break;
                case Keys.Left:
                    if (IsGroupRow(focused)) SetRowExpanded(focused, false); else MoveFocusedColumn(-1);
                    e.Handled = true;
                    break;
                case Keys.Right:
                    if (IsGroupRow(focused)) SetRowExpanded(focused, true); else MoveFocusedColumn(1);
                    e.Handled = true;
                    break;
                case Keys.Add: if (IsGroupRow(focused)) { SetRowExpanded(focused, true); e.Handled = true; } break;
                case Keys.Subtract: if (IsGroupRow(focused)) { SetRowExpanded(focused, false); e.Handled = true; } break;
                case Keys.Enter:
                case Keys.F2:
                    if (IsGroupRow(focused)) SetRowExpanded(focused, !GetRowExpanded(focused)); else ShowEditor();
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    if (IsRowModified) { CancelUpdateCurrentRow(); e.Handled = true; }
                    break;
                case Keys.A:
                    if (e.Control && OptionsSelection.MultiSelect) { SelectAll(); e.Handled = true; }
                    break;
                case Keys.Delete:
                    if (e.Control && OptionsBehavior.AllowDeleteRows == DefaultBoolean.True && OptionsBehavior.Editable) { DeleteSelectedRows(); e.Handled = true; }
                    break;
                case Keys.Space:
                    if (OptionsSelection.MultiSelect && e.Control) { InvertRowSelection(focused); e.Handled = true; }
                    else if (FocusedColumn != null && GetCellEditor(focused, FocusedColumn, true) is RepositoryItemCheckEdit && CanEditCell(focused, FocusedColumn))
                    {
                        ShowEditor();
                        (ActiveEditor as CheckEdit)?.Toggle();
                        e.Handled = true;
                    }
                    break;
            }
        }

        void MoveFocus(int delta, bool extend)
        {
            if (RowCount == 0) return;
            int anchor = FocusedRowHandle;
            int visible = GetVisibleIndex(anchor);
            int target = Math.Max(0, Math.Min(RowCount - 1, (visible < 0 ? (delta > 0 ? -1 : RowCount) : visible) + delta));
            int handle = GetVisibleRowHandle(target);
            if (extend && OptionsSelection.MultiSelect)
            {
                SetFocusedRowKeepSelection(handle);
                SelectRange(anchor, handle);
            }
            else FocusedRowHandle = handle;
        }

        void MoveFocusedColumnTo(int index)
        {
            var visible = Columns.GetVisible().Where(c => c.OptionsColumn.AllowFocus).ToList();
            if (visible.Count > 0) FocusedColumn = visible[Math.Min(index, visible.Count - 1)];
        }

        protected internal override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || IsEditing || char.IsControl(e.KeyChar) || e.KeyChar == ' ') return;
            var column = FocusedColumn;
            if (!CanEditCell(FocusedRowHandle, column)) return;
            ShowEditor();
            var editor = ActiveEditor as TextEdit;
            if (editor == null || editor.Properties.ReadOnly || editor is PopupBaseEdit && ((PopupBaseEdit)editor).Properties.TextEditStyle != TextEditStyles.Standard) return;
            var box = editor.InnerControl as TextBoxBase;
            if (box == null) return;
            box.Text = e.KeyChar.ToString();
            box.SelectionStart = box.Text.Length;
            e.Handled = true;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CollapseAllDetails();
                customizationForm?.Close();
                vScroll?.Dispose();
                hScroll?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
