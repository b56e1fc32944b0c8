// Stand-in for DevExpress (DevExpress.XtraGrid.Views.BandedGrid): grid views whose column headers sit
// under bands (headers spanning their columns, nested bands above them). Columns show in the order of
// their bands; columns under no band stay hidden.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        /// <summary>
        /// RowIndex and AutoFillDown are only stored here, because GetVisibleColumns puts all of a
        /// band's columns on one row. In the DevExpress AdvBandedGridView, RowIndex places a column
        /// on one of several rows within its band.
        /// </summary>
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
        /// <summary>
        /// ColVIndex is read-only here and gives the column's index in its band's Columns list. In
        /// DevExpress it can also be set, which moves the column within its band.
        /// </summary>
        public int ColVIndex { get { return OwnerBand == null ? -1 : OwnerBand.Columns.IndexOf(this); } }
        /// <summary>The band the column's header is under.</summary>
        public GridBand OwnerBand { get; internal set; }
        public bool AutoFillDown { get; set; }
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        public BandedGridColumnCollection(ColumnView view) : base(view) { }
        public new BandedGridColumn this[int index] { get { return (BandedGridColumn)base[index]; } }
        public new BandedGridColumn this[string fieldName] { get { return base[fieldName] as BandedGridColumn; } }
        public new BandedGridColumn AddField(string fieldName) { return (BandedGridColumn)base.AddField(fieldName); }
        public void AddRange(BandedGridColumn[] columns) { foreach (var column in columns) Add(column); }
    }

    /// <summary>The columns under a band, in order.</summary>
    public class GridBandColumnCollection : Collection<BandedGridColumn>
    {
        readonly GridBand band;
        internal GridBandColumnCollection(GridBand band) { this.band = band; }
        protected override void InsertItem(int index, BandedGridColumn item)
        {
            if (Contains(item)) return;
            item.OwnerBand?.Columns.Remove(item);
            item.OwnerBand = band;
            base.InsertItem(index, item);
            band.View?.LayoutChanged();
        }
        protected override void RemoveItem(int index)
        {
            this[index].OwnerBand = null;
            base.RemoveItem(index);
            band.View?.LayoutChanged();
        }
        public void AddRange(BandedGridColumn[] columns) { foreach (var column in columns) Add(column); }
    }

    public class GridBand
    {
        readonly GridBandCollection children;
        readonly GridBandColumnCollection columns;
        readonly AppearanceObject appearanceHeader = new AppearanceObject();
        int width = 75, visibleIndex = -1;
        bool visible = true;

        public GridBand()
        {
            children = new GridBandCollection(this);
            columns = new GridBandColumnCollection(this);
        }

        public string Name { get; set; }
        public string Caption { get; set; } = string.Empty;
        public object Tag { get; set; }
        public int Width { get { return width; } set { width = value; View?.LayoutChanged(); } }
        public int MinWidth { get; set; } = 10;
        /// <summary>
        /// Fixed is only stored, because CalcBand never reads it, so no band is pinned. DevExpress
        /// keeps a band fixed Left or Right at that edge while the other bands scroll.
        /// </summary>
        public FixedStyle Fixed { get; set; }
        public bool Visible { get { return visible; } set { visible = value; View?.LayoutChanged(); } }
        public int VisibleIndex { get { return visible ? visibleIndex : -1; } set { visibleIndex = value; visible = value >= 0; View?.LayoutChanged(); } }
        internal int Order { get { return visibleIndex; } }
        public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
        public GridBandCollection Children { get { return children; } }
        public GridBandColumnCollection Columns { get { return columns; } }
        public GridBand ParentBand { get; internal set; }
        public BandedGridView View { get; internal set; }
        public bool HasChildren { get { return children.Count > 0; } }
        public override string ToString() { return Caption; }

        /// <summary>The visible columns under the band and its visible child bands, in order.</summary>
        internal IEnumerable<BandedGridColumn> GetVisibleColumns()
        {
            if (children.Count > 0) return GridBandCollection.Ordered(children).SelectMany(b => b.GetVisibleColumns());
            return columns.Where(c => c.Visible).Select((c, i) => new { c, i }).OrderBy(x => x.c.VisibleIndex).ThenBy(x => x.i).Select(x => x.c);
        }

        internal int Depth { get { return children.Count == 0 ? 1 : 1 + children.Max(c => c.Depth); } }

        internal void SetView(BandedGridView view)
        {
            View = view;
            foreach (var child in children) child.SetView(view);
        }
    }

    public class GridBandCollection : Collection<GridBand>
    {
        readonly GridBand owner;
        readonly BandedGridView view;
        internal GridBandCollection(GridBand owner) { this.owner = owner; }
        internal GridBandCollection(BandedGridView view) { this.view = view; }

        BandedGridView View { get { return view ?? owner?.View; } }

        public GridBand this[string name] { get { return this.FirstOrDefault(b => b.Name == name); } }
        public void AddRange(GridBand[] bands) { foreach (var band in bands) Add(band); }
        public GridBand AddBand(string caption) { var band = new GridBand { Caption = caption }; Add(band); return band; }

        protected override void InsertItem(int index, GridBand item)
        {
            base.InsertItem(index, item);
            item.ParentBand = owner;
            item.SetView(View);
            View?.LayoutChanged();
        }

        internal static IEnumerable<GridBand> Ordered(IEnumerable<GridBand> bands)
        {
            return bands.Where(b => b.Visible).Select((b, i) => new { b, i }).OrderBy(x => x.b.Order < 0 ? int.MaxValue : x.b.Order).ThenBy(x => x.i).Select(x => x.b);
        }
    }

    public class BandedGridOptionsView : GridOptionsView
    {
        public bool ShowBands { get; set; } = true;
    }

    public class BandedGridView : GridView
    {
        readonly GridBandCollection bands;

        public BandedGridView() { bands = new GridBandCollection(this); }
        public BandedGridView(GridControl ownerGrid) : this() { GridControl = ownerGrid; }

        protected override GridColumnCollection CreateColumnCollection() { return new BandedGridColumnCollection(this); }
        protected internal override GridColumn CreateColumn() { return new BandedGridColumn(); }
        protected override ColumnViewOptionsView CreateOptionsView() { return new BandedGridOptionsView(); }

        public new BandedGridColumnCollection Columns { get { return (BandedGridColumnCollection)base.Columns; } }
        public new BandedGridOptionsView OptionsView { get { return (BandedGridOptionsView)base.OptionsView; } }
        public GridBandCollection Bands { get { return bands; } }
        public int BandPanelRowHeight { get; set; } = -1;
        public int MinBandPanelRowCount { get; set; } = 1;

        int BandDepth { get { return bands.Count == 0 ? 0 : bands.Max(b => b.Depth); } }
        int BandRowHeight { get { return BandPanelRowHeight > 0 ? BandPanelRowHeight : (GridControl?.Font ?? System.Windows.Forms.Control.DefaultFont).Height + 8; } }

        protected override int BandHeight { get { return OptionsView.ShowBands && bands.Count > 0 ? Math.Max(BandDepth, MinBandPanelRowCount) * BandRowHeight : 0; } }

        protected override List<GridColumn> GetDrawColumns()
        {
            if (bands.Count == 0) return base.GetDrawColumns();
            return GridBandCollection.Ordered(bands).SelectMany(b => b.GetVisibleColumns()).Cast<GridColumn>().Distinct().ToList();
        }

        protected override void CalcBands(GridViewInfo info, int x, int y, int height)
        {
            int rowHeight = BandRowHeight;
            foreach (var band in GridBandCollection.Ordered(bands)) x = CalcBand(info, band, x, y, rowHeight, height);
        }

        int CalcBand(GridViewInfo info, GridBand band, int x, int y, int rowHeight, int totalHeight)
        {
            int width = band.GetVisibleColumns().Sum(c => c.VisibleWidth);
            if (width == 0 && band.Children.Count == 0) width = 0;
            int ownHeight = band.Children.Count == 0 ? Math.Max(rowHeight, info.BandsBounds.Bottom - y) : rowHeight;
            info.BandInfos.Add(new KeyValuePair<GridBand, Rectangle>(band, new Rectangle(x, y, width, ownHeight)));
            int childX = x;
            foreach (var child in GridBandCollection.Ordered(band.Children)) childX = CalcBand(info, child, childX, y + rowHeight, rowHeight, totalHeight);
            return x + width;
        }

        protected override void DrawBands(Graphics g, GridViewInfo info)
        {
            if (info.BandsBounds.IsEmpty) return;
            GridPainter.FillBack(g, info.BandsBounds, Appearance.BandPanel, SystemColors.Control);
            foreach (var band in info.BandInfos)
            {
                if (band.Value.Width <= 0) continue;
                var headerAppearance = new AppearanceObject(band.Key.AppearanceHeader);
                if (!headerAppearance.Options.UseTextOptions) headerAppearance.TextOptions.HAlignment = HorzAlignment.Center;
                CellPainter.DrawHeader(g, band.Value, band.Key.Caption, headerAppearance, 0, false);
            }
        }
    }

    public class AdvBandedGridView : BandedGridView
    {
        /// <summary>
        /// This class adds nothing to BandedGridView in this stub. Its columns therefore cannot
        /// stack on several rows of a band as they can in the DevExpress AdvBandedGridView.
        /// </summary>
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl ownerGrid) : this() { GridControl = ownerGrid; }
    }
}
