// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo, .Drawing): where a grid view puts its
// parts (the view info the view lays out and paints from) and what is under a point (hit info).
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest
    {
        None, Row, RowCell, RowIndicator, RowEdge, RowPreview, RowDetail, RowDetailIndicator, RowGroupButton, RowGroupCheckSelector,
        RowFooter, RowTouch, MasterTabPageHeader, Column, ColumnEdge, ColumnButton, ColumnPanel, ColumnFilterButton, ColumnCheckSelector,
        GroupPanel, GroupPanelColumn, Footer, FilterPanel, FilterPanelText, FilterPanelCloseButton, EmptyRow, Band, BandEdge, BandPanel,
        CellButton, VScrollBar, HScrollBar, CustomizationForm, ViewCaption, MasterRowButton, FixedLeftDiv, FixedRightDiv
    }

    /// <summary>What lies under a point of a grid view.</summary>
    public class GridHitInfo
    {
        public GridHitInfo() { RowHandle = GridControl.InvalidRowHandle; VisibleIndex = -1; }
        public GridHitTest HitTest { get; internal set; }
        public Point HitPoint { get; internal set; }
        public GridView View { get; internal set; }
        public int RowHandle { get; internal set; }
        public int VisibleIndex { get; internal set; }
        public GridColumn Column { get; internal set; }
        public BandedGrid.GridBand Band { get; internal set; }
        public GridRowInfo RowInfo { get; internal set; }
        public bool IsValid { get { return HitTest != GridHitTest.None; } }
        public bool InRow { get { return RowHandle != GridControl.InvalidRowHandle && (InRowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.RowGroupButton || HitTest == GridHitTest.MasterRowButton || HitTest == GridHitTest.RowDetail || HitTest == GridHitTest.RowEdge); } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.CellButton; } }
        public bool InDataRow { get { return InRow && RowHandle >= 0; } }
        public bool InGroupRow { get { return InRow && View != null && View.IsGroupRow(RowHandle); } }
        public bool InColumn { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnButton || HitTest == GridHitTest.ColumnFilterButton; } }
        public bool InColumnPanel { get { return InColumn || HitTest == GridHitTest.ColumnPanel || HitTest == GridHitTest.ColumnEdge; } }
        public bool InGroupPanel { get { return HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn; } }
        public bool InGroupColumn { get { return HitTest == GridHitTest.GroupPanelColumn; } }
        public bool InFooter { get { return HitTest == GridHitTest.Footer; } }
        public bool InFilterPanel { get { return HitTest == GridHitTest.FilterPanel; } }
        public bool InBandPanel { get { return HitTest == GridHitTest.Band || HitTest == GridHitTest.BandPanel || HitTest == GridHitTest.BandEdge; } }
        public override string ToString() { return HitTest + " " + RowHandle + " " + Column; }
    }

    /// <summary>A row as laid out: its handle, bounds and kind.</summary>
    public class GridRowInfo
    {
        internal GridRowInfo(int rowHandle, int visibleIndex, Rectangle bounds, int level) { RowHandle = rowHandle; VisibleIndex = visibleIndex; Bounds = bounds; Level = level; }
        public int RowHandle { get; private set; }
        public int VisibleIndex { get; private set; }
        public Rectangle Bounds { get; internal set; }
        /// <summary>The data part of the row (without its expanded detail).</summary>
        public Rectangle DataBounds { get; internal set; }
        public Rectangle DetailBounds { get; internal set; }
        public int Level { get; private set; }
        public bool IsGroupRow { get; internal set; }
        public bool IsNewItemRow { get { return RowHandle == GridControl.NewItemRowHandle; } }
    }

    /// <summary>
    /// GridDataRowInfo here has no Cells collection, unlike DevExpress, where a data row's view
    /// info lists its laid-out cells. In this stub a cell's info comes only from
    /// GridViewInfo.GetGridCellInfo.
    /// </summary>
    public class GridDataRowInfo : GridRowInfo
    {
        internal GridDataRowInfo(int rowHandle, int visibleIndex, Rectangle bounds, int level) : base(rowHandle, visibleIndex, bounds, level) { }
    }

    public class GridGroupRowInfo : GridRowInfo
    {
        internal GridGroupRowInfo(int rowHandle, int visibleIndex, Rectangle bounds, int level) : base(rowHandle, visibleIndex, bounds, level) { IsGroupRow = true; }
        public GridColumn Column { get; internal set; }
        public object EditValue { get; internal set; }
        /// <summary>The text the group row shows; CustomDrawGroupRow handlers may change it.</summary>
        public string GroupText { get; set; }
        public bool GroupExpanded { get; internal set; }
        public Rectangle ButtonBounds { get; internal set; }
    }

    /// <summary>A cell as laid out: its bounds, value and editor.</summary>
    public class GridCellInfo
    {
        internal GridCellInfo(GridRowInfo row, GridColumn column, Rectangle bounds) { RowInfo = row; Column = column; Bounds = bounds; CellValueRect = bounds; }
        public GridRowInfo RowInfo { get; private set; }
        public int RowHandle { get { return RowInfo.RowHandle; } }
        public GridColumn Column { get; private set; }
        public Rectangle Bounds { get; internal set; }
        public Rectangle CellValueRect { get; internal set; }
        /// <summary>The bounds of the cell's editor buttons; empty for none.</summary>
        public Rectangle CellButtonRect { get; set; }
        public object CellValue { get; internal set; }
        public RepositoryItem Editor { get; internal set; }
        public BaseEditViewInfo ViewInfo { get; internal set; }
        public AppearanceObject Appearance { get; internal set; }
        public GridRowCellState State { get; internal set; }
    }

    /// <summary>A column header as laid out.</summary>
    public class GridColumnInfo
    {
        internal GridColumnInfo(GridColumn column, Rectangle bounds) { Column = column; Bounds = bounds; }
        public GridColumn Column { get; private set; }
        public Rectangle Bounds { get; internal set; }
    }

    /// <summary>Where the parts of a grid view go: caption, group panel, headers, rows, footer.</summary>
    public class GridViewInfo
    {
        internal GridViewInfo(GridView view) { View = view; }
        public GridView View { get; private set; }
        public Rectangle Bounds { get; internal set; }
        public Rectangle ClientBounds { get; internal set; }
        public Rectangle ViewCaptionBounds { get; internal set; }
        public Rectangle GroupPanelBounds { get; internal set; }
        public Rectangle BandsBounds { get; internal set; }
        public Rectangle ColumnsBounds { get; internal set; }
        public Rectangle RowsBounds { get; internal set; }
        public Rectangle FooterBounds { get; internal set; }
        public Rectangle NewItemRowBounds { get; internal set; }
        public Rectangle IndicatorBounds { get; internal set; }
        public int IndicatorWidth { get; internal set; }
        public int LevelIndent { get; internal set; }
        public int RowHeight { get; internal set; }
        public int ColumnHeight { get; internal set; }
        internal int ScrollX { get; set; }
        internal readonly List<GridColumnInfo> ColumnInfos = new List<GridColumnInfo>();
        internal readonly List<KeyValuePair<BandedGrid.GridBand, Rectangle>> BandInfos = new List<KeyValuePair<BandedGrid.GridBand, Rectangle>>();
        internal readonly List<KeyValuePair<GridColumn, Rectangle>> GroupPanelColumns = new List<KeyValuePair<GridColumn, Rectangle>>();
        internal readonly List<GridRowInfo> Rows = new List<GridRowInfo>();
        public List<GridRowInfo> RowsInfo { get { return Rows; } }
        public bool IsReady { get; internal set; }

        public GridRowInfo GetGridRowInfo(int rowHandle)
        {
            foreach (var row in Rows) if (row.RowHandle == rowHandle) return row;
            return null;
        }

        public GridColumnInfo GetColumnInfo(GridColumn column)
        {
            foreach (var info in ColumnInfos) if (info.Column == column) return info;
            return null;
        }

        /// <summary>The laid-out cell of a row and column; null when it is not shown.</summary>
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            var row = GetGridRowInfo(rowHandle);
            if (row == null || row.IsGroupRow) return null;
            return View.CreateCellInfo(row, column);
        }

        public GridCellInfo GetGridCellInfo(GridHitInfo hitInfo) { return hitInfo == null ? null : GetGridCellInfo(hitInfo.RowHandle, hitInfo.Column); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    /// <summary>What a grid view paints with: the graphics cache, its view info and the bounds.</summary>
    public class GridViewDrawArgs
    {
        public GridViewDrawArgs(GraphicsCache cache, GridViewInfo viewInfo, Rectangle bounds) { Cache = cache; ViewInfo = viewInfo; Bounds = bounds; }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public GridViewInfo ViewInfo { get; private set; }
        public Rectangle Bounds { get; private set; }
    }
}
