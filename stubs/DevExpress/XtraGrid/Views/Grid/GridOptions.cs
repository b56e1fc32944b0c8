// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid): the options, appearances, option kinds and
// event arguments of a grid view.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>The menu a grid view shows: the column, footer, group-panel or row menu.</summary>
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(DevExpress.XtraGrid.Views.Grid.GridView view) { View = view; }
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; private set; }
        public DevExpress.XtraGrid.Views.Grid.GridMenuType MenuType { get; internal set; }
        public object Id { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum RowVisibleState { Hidden, Visible, Partially }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridEditingMode { Default, Inplace, EditForm, EditFormInplace, EditFormInplaceHideCurrentRow }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum GroupDrawMode { Default, Standard, Office2003, Office }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckDefaultDetail, CheckAllDetails }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
    public enum GridRowCellState { Default = 0, Focused = 1, Selected = 2, FocusedCell = 4, GridFocused = 8, Dirty = 16, Even = 32, Odd = 64, FocusedAndGridFocused = Focused | GridFocused }

    public class GridOptionsView : ColumnViewOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowGroupedColumns { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowPreview { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
        public bool ShowHorzLines { get { return ShowHorizontalLines != DefaultBoolean.False; } set { ShowHorizontalLines = value ? DefaultBoolean.True : DefaultBoolean.False; } }
        public bool ShowVertLines { get { return ShowVerticalLines != DefaultBoolean.False; } set { ShowVerticalLines = value ? DefaultBoolean.True : DefaultBoolean.False; } }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public GroupDrawMode GroupDrawMode { get; set; }
        public GroupFooterShowMode GroupFooterShowMode { get; set; } = GroupFooterShowMode.VisibleIfExpanded;
        public ScrollVisibility ShowHorizontalScrollBar { get; set; } = ScrollVisibility.Auto;
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public bool AutoExpandAllGroups { get; set; }
        public bool AllowFixedGroups { get; set; }
        public bool AllowPartialGroups { get; set; }
        public GridEditingMode EditingMode { get; set; }
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool ShowCheckBoxSelectorInColumnHeader { get; set; } = true;
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
    }

    /// <summary>
    /// In DevExpress the band options (AllowBandMoving, AllowBandResizing, AllowChangeBandParent,
    /// AllowChangeColumnParent, ShowBandsInCustomizationForm) belong to the banded view's options
    /// class, whereas this stub puts them on the plain grid view's options.
    /// </summary>
    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowBandMoving { get; set; } = true;
        public bool AllowBandResizing { get; set; } = true;
        public bool AllowChangeBandParent { get; set; }
        public bool AllowChangeColumnParent { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool AllowOnlyOneMasterRowExpanded { get; set; }
        public bool AllowZoomDetail { get; set; } = true;
        public bool AutoZoomDetail { get; set; }
        public bool EnableDetailToolTip { get; set; }
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool SmartDetailExpand { get; set; } = true;
        public bool SmartDetailHeight { get; set; }
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
        public bool AllowExpandEmptyDetails { get; set; }
    }

    public class GridOptionsFilter : ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor2 { get; set; } = true;
        public bool ShowAllTableValuesInFilterPopup { get; set; }
    }

    public class GridOptionsHint
    {
        public bool ShowCellHints { get; set; } = true;
        public bool ShowColumnHeaderHints { get; set; } = true;
        public bool ShowFooterHints { get; set; } = true;
        public bool ShowBandHeaderHints { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool EnableGroupRowMenu { get; set; }
        public DefaultBoolean ShowAddNewSummaryItem { get; set; } = DefaultBoolean.Default;
        public bool ShowFooterItem { get; set; }
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowGroupSummaryEditorItem { get; set; }
    }

    public class GridOptionsNavigation
    {
        public bool AutoFocusNewRow { get; set; }
        public bool AutoMoveRowFocus { get; set; } = true;
        public bool EnterMoveNextColumn { get; set; }
        public bool UseTabKey { get; set; } = true;
    }

    public class GridOptionsPrint
    {
        public bool PrintFooter { get; set; } = true;
        public bool PrintGroupFooter { get; set; } = true;
        public bool PrintHeader { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool ExpandAllDetails { get; set; }
        public bool PrintDetails { get; set; }
        public bool PrintVertLines { get; set; } = true;
    }

    /// <summary>The appearances a grid view paints its parts with.</summary>
    public class GridViewAppearances
    {
        readonly Dictionary<string, AppearanceObject> items = new Dictionary<string, AppearanceObject>();
        internal event EventHandler Changed;

        AppearanceObject Get(string name)
        {
            AppearanceObject item;
            if (!items.TryGetValue(name, out item))
            {
                items[name] = item = new AppearanceObject();
                item.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
            }
            return item;
        }

        public AppearanceObject Row { get { return Get("Row"); } }
        public AppearanceObject EvenRow { get { return Get("EvenRow"); } }
        public AppearanceObject OddRow { get { return Get("OddRow"); } }
        public AppearanceObject FocusedRow { get { return Get("FocusedRow"); } }
        public AppearanceObject FocusedCell { get { return Get("FocusedCell"); } }
        public AppearanceObject SelectedRow { get { return Get("SelectedRow"); } }
        public AppearanceObject HideSelectionRow { get { return Get("HideSelectionRow"); } }
        public AppearanceObject GroupRow { get { return Get("GroupRow"); } }
        public AppearanceObject GroupPanel { get { return Get("GroupPanel"); } }
        public AppearanceObject GroupButton { get { return Get("GroupButton"); } }
        public AppearanceObject GroupFooter { get { return Get("GroupFooter"); } }
        public AppearanceObject HeaderPanel { get { return Get("HeaderPanel"); } }
        public AppearanceObject BandPanel { get { return Get("BandPanel"); } }
        public AppearanceObject FooterPanel { get { return Get("FooterPanel"); } }
        public AppearanceObject TopNewRow { get { return Get("TopNewRow"); } }
        public AppearanceObject ViewCaption { get { return Get("ViewCaption"); } }
        public AppearanceObject Empty { get { return Get("Empty"); } }
        public AppearanceObject Preview { get { return Get("Preview"); } }
        public AppearanceObject HorzLine { get { return Get("HorzLine"); } }
        public AppearanceObject VertLine { get { return Get("VertLine"); } }
        public AppearanceObject DetailTip { get { return Get("DetailTip"); } }
        public AppearanceObject FilterPanel { get { return Get("FilterPanel"); } }
        public AppearanceObject FixedLine { get { return Get("FixedLine"); } }
        public AppearanceObject RowSeparator { get { return Get("RowSeparator"); } }
    }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle; Column = column; RepositoryItem = repositoryItem;
        }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    /// <summary>The arguments of ValidatingEditor for an editor of the edit form: the column it edits.</summary>
    public class EditFormValidateEditorEventArgs : DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs
    {
        public EditFormValidateEditorEventArgs(GridColumn column, object value) : base(value) { Column = column; }
        public GridColumn Column { get; private set; }
    }

    public class InitNewRowEventArgs : RowEventArgs
    {
        public InitNewRowEventArgs(int rowHandle) : base(rowHandle) { }
    }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance, GridRowCellState state) { RowHandle = rowHandle; Appearance = appearance; State = state; }
        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public GridRowCellState State { get; private set; }
        /// <summary>Whether this appearance wins over the focused and selected row appearances.</summary>
        public bool HighPriority { get; set; }
        /// <summary>Takes over the settings that the other appearance uses.</summary>
        public void CombineAppearance(AppearanceObject appearance) { GridPainter.Combine(Appearance, appearance); }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance, GridRowCellState state)
        {
            RowHandle = rowHandle; Column = column; Appearance = appearance; State = state;
        }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public GridRowCellState State { get; private set; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class GroupLevelStyleEventArgs : EventArgs
    {
        public GroupLevelStyleEventArgs(int level, AppearanceObject levelAppearance) { Level = level; LevelAppearance = levelAppearance; }
        public int Level { get; private set; }
        public AppearanceObject LevelAppearance { get; private set; }
    }
    public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, Point point, bool allow)
        {
            MenuType = menuType; Menu = menu; HitInfo = hitInfo; Point = point; Allow = allow;
        }
        public GridMenuType MenuType { get; private set; }
        /// <summary>The menu to show; handlers may add or hide its items.</summary>
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; private set; }
        public Point Point { get; private set; }
        public bool Allow { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridMenuEventArgs : PopupMenuShowingEventArgs
    {
        public GridMenuEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, Point point, bool allow) : base(menuType, menu, hitInfo, point, allow) { }
    }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    public class RowClickEventArgs : DXMouseEventArgs
    {
        public RowClickEventArgs(DXMouseEventArgs e, int rowHandle, GridHitInfo hitInfo) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; HitInfo = hitInfo; }
        public int RowHandle { get; private set; }
        public GridHitInfo HitInfo { get; private set; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowCellClickEventArgs : DXMouseEventArgs
    {
        public RowCellClickEventArgs(DXMouseEventArgs e, int rowHandle, GridColumn column, object cellValue) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle; Column = column; CellValue = cellValue;
        }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
    }
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class MasterRowEmptyEventArgs : EventArgs
    {
        public MasterRowEmptyEventArgs(int rowHandle, int relationIndex, bool isEmpty) { RowHandle = rowHandle; RelationIndex = relationIndex; IsEmpty = isEmpty; }
        public int RowHandle { get; private set; }
        public int RelationIndex { get; private set; }
        public bool IsEmpty { get; set; }
    }
    public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);

    public class MasterRowGetChildListEventArgs : EventArgs
    {
        public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
        public int RowHandle { get; private set; }
        public int RelationIndex { get; private set; }
        public System.Collections.IList ChildList { get; set; }
    }
    public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);

    public class MasterRowGetRelationCountEventArgs : EventArgs
    {
        public MasterRowGetRelationCountEventArgs(int rowHandle, int relationCount) { RowHandle = rowHandle; RelationCount = relationCount; }
        public int RowHandle { get; private set; }
        public int RelationCount { get; set; }
    }
    public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);

    public class MasterRowGetRelationNameEventArgs : EventArgs
    {
        public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex, string relationName) { RowHandle = rowHandle; RelationIndex = relationIndex; RelationName = relationName; }
        public int RowHandle { get; private set; }
        public int RelationIndex { get; private set; }
        public string RelationName { get; set; }
    }
    public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);

    public class CustomMasterRowEventArgs : EventArgs
    {
        public CustomMasterRowEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
        public int RowHandle { get; private set; }
        public int RelationIndex { get; private set; }
    }
    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);

    /// <summary>An item of the Excel-style filter list of a column: a value and its text.</summary>
    public class ExcelFilterDataItem
    {
        public ExcelFilterDataItem(object value, string text) { Value = value; Text = text ?? string.Empty; }
        public object Value { get; private set; }
        public string Text { get; private set; }
        public bool IsChecked { get; set; }
        public override string ToString() { return Text; }
    }

    public class FilterPopupExcelDataEventArgs : EventArgs
    {
        public FilterPopupExcelDataEventArgs(GridColumn column, List<object> dataItems) { Column = column; DataItems = dataItems; }
        public GridColumn Column { get; private set; }
        /// <summary>The items the filter list shows; handlers may change them.</summary>
        public List<object> DataItems { get; private set; }
    }
    public delegate void FilterPopupExcelDataEventHandler(object sender, FilterPopupExcelDataEventArgs e);
}
