// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Layout, .Card, .Tile): views that show each row as a
// card (a caption and a "caption: value" line per visible column) or as a tile (template elements bound
// to columns, in a list under group captions). They share the row handling of ColumnView; a click focuses
// and selects a card, the arrow keys move between cards, the wheel scrolls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.TableLayout;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Lays out the rows of a card or tile view as items in a grid of equal boxes, and moves the focus among them.</summary>
    internal class ItemsLayout
    {
        readonly ColumnView view;
        public readonly List<KeyValuePair<int, Rectangle>> Items = new List<KeyValuePair<int, Rectangle>>();
        public int TopIndex;
        public int Columns = 1;
        public int VisibleRows = 1;

        public ItemsLayout(ColumnView view) { this.view = view; }

        /// <summary>Places the rows from TopIndex on, a row of boxes at a time, across the bounds.</summary>
        public void Calc(Rectangle bounds, Size itemSize, int gap, bool singleColumn)
        {
            Items.Clear();
            int count = view.RowCount;
            Columns = singleColumn ? 1 : Math.Max(1, (bounds.Width - gap) / Math.Max(1, itemSize.Width + gap));
            VisibleRows = Math.Max(1, (bounds.Height - gap) / Math.Max(1, itemSize.Height + gap));
            TopIndex = Math.Max(0, Math.Min(TopIndex, Math.Max(0, count - 1)));
            TopIndex -= TopIndex % Columns;
            int width = singleColumn ? bounds.Width - 2 * gap : itemSize.Width;
            for (int i = TopIndex; i < count; i++)
            {
                int slot = i - TopIndex;
                int row = slot / Columns, column = slot % Columns;
                var box = new Rectangle(bounds.X + gap + column * (itemSize.Width + gap), bounds.Y + gap + row * (itemSize.Height + gap), width, itemSize.Height);
                if (box.Y > bounds.Bottom) break;
                Items.Add(new KeyValuePair<int, Rectangle>(view.GetVisibleRowHandle(i), box));
            }
        }

        public int HandleAt(Point point)
        {
            foreach (var item in Items) if (item.Value.Contains(point)) return item.Key;
            return GridControl.InvalidRowHandle;
        }

        /// <summary>Focuses (and with Ctrl or Shift, adds to the selection) the item under a click.</summary>
        public void OnMouseDown(MouseEventArgs e)
        {
            int handle = HandleAt(e.Location);
            if (handle == GridControl.InvalidRowHandle) return;
            if (view.OptionsSelection.MultiSelect && (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                view.SetFocusedRowKeepSelectionInternal(handle);
                view.InvertRowSelection(handle);
                return;
            }
            if (e.Button == MouseButtons.Right && view.IsRowSelected(handle)) { view.SetFocusedRowKeepSelectionInternal(handle); return; }
            view.FocusedRowHandle = handle;
        }

        public bool OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left: view.MoveBy(-1); return true;
                case Keys.Right: view.MoveBy(1); return true;
                case Keys.Up: view.MoveBy(-Columns); return true;
                case Keys.Down: view.MoveBy(Columns); return true;
                case Keys.PageUp: view.MoveBy(-Columns * VisibleRows); return true;
                case Keys.PageDown: view.MoveBy(Columns * VisibleRows); return true;
                case Keys.Home: view.MoveFirst(); return true;
                case Keys.End: view.MoveLast(); return true;
                case Keys.A: if (e.Control) { view.SelectAll(); return true; } break;
            }
            return false;
        }

        public void Scroll(int delta) { TopIndex = Math.Max(0, TopIndex + delta * Columns); view.LayoutChanged(); }

        public void MakeVisible(int rowHandle)
        {
            int index = view.GetVisibleIndex(rowHandle);
            if (index < 0) return;
            if (index < TopIndex) TopIndex = index;
            else if (index >= TopIndex + Columns * VisibleRows) TopIndex = index - Columns * VisibleRows + Columns;
        }

        public static void DrawFocus(Graphics g, Rectangle box, bool focused, bool selected, bool hasFocus)
        {
            var color = selected || focused ? (hasFocus ? SystemColors.Highlight : SystemColors.ControlDark) : SystemColors.ControlDark;
            using (var pen = new Pen(color, focused ? 2 : 1)) g.DrawRectangle(pen, box);
        }
    }

    public abstract partial class ColumnView
    {
        internal void SetFocusedRowKeepSelectionInternal(int handle) { SetFocusedRowKeepSelection(handle); }
    }
}

namespace DevExpress.XtraGrid.Views.Layout.Events
{
    public class LayoutViewCustomDrawCardCaptionEventArgs : CustomDrawEventArgs
    {
        public LayoutViewCustomDrawCardCaptionEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, string caption, Action defaultDraw)
            : base(cache, bounds, appearance, defaultDraw)
        {
            RowHandle = rowHandle; CardCaption = caption;
        }
        public int RowHandle { get; private set; }
        /// <summary>The caption the card shows; handlers may change it.</summary>
        public string CardCaption { get; set; }
    }
    public delegate void LayoutViewCustomDrawCardCaptionEventHandler(object sender, LayoutViewCustomDrawCardCaptionEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Layout
{
    using DevExpress.XtraGrid.Views.Layout.Events;

    public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }

    public class LayoutViewOptionsBehavior : ColumnViewOptionsBehavior
    {
        public bool AllowRuntimeCustomization { get; set; } = true;
        public bool AllowExpandCollapse { get; set; } = true;
    }

    public class LayoutViewOptionsView : ColumnViewOptionsView
    {
        public LayoutViewMode ViewMode { get; set; } = LayoutViewMode.MultiRow;
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowHeaderPanel { get; set; } = true;
        public bool ShowCardExpandButton { get; set; } = true;
    }

    /// <summary>Shows each row as a card: a caption, then a line for each visible column.</summary>
    public class LayoutView : ColumnView
    {
        static readonly object customDrawCardCaption = new object();
        readonly ItemsLayout layout;
        readonly AppearanceObject appearanceCardCaption = new AppearanceObject();

        public LayoutView() { layout = new ItemsLayout(this); }
        public LayoutView(GridControl ownerGrid) : this() { GridControl = ownerGrid; }

        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() { return new LayoutViewOptionsBehavior(); }
        protected override ColumnViewOptionsView CreateOptionsView() { return new LayoutViewOptionsView(); }
        public new LayoutViewOptionsBehavior OptionsBehavior { get { return (LayoutViewOptionsBehavior)base.OptionsBehavior; } }
        public new LayoutViewOptionsView OptionsView { get { return (LayoutViewOptionsView)base.OptionsView; } }
        public Size CardMinSize { get; set; } = new Size(200, 0);
        public string CardCaptionFormat { get; set; } = "Record {0} of {1}";
        public AppearanceObject AppearanceCardCaption { get { return appearanceCardCaption; } }

        public event LayoutViewCustomDrawCardCaptionEventHandler CustomDrawCardCaption { add { Events.AddHandler(customDrawCardCaption, value); } remove { Events.RemoveHandler(customDrawCardCaption, value); } }

        Font ViewFont { get { return GridControl?.Font ?? Control.DefaultFont; } }
        int LineHeight { get { return ViewFont.Height + 4; } }

        Size CardSize
        {
            get
            {
                int lines = Columns.GetVisible().Count + (OptionsView.ShowCardCaption ? 1 : 0);
                return new Size(Math.Max(CardMinSize.Width, 120), Math.Max(CardMinSize.Height, lines * LineHeight + 8));
            }
        }

        protected internal override void Draw(Graphics graphics, Rectangle bounds)
        {
            EnsureData();
            graphics.FillRectangle(SystemBrushes.Control, bounds);
            // Only Column and SingleRecord get one card per line here, and even SingleRecord shows
            // as many cards as fit. Row, MultiColumn and Carousel all fall back to the wrapping
            // multi-row grid, while the real LayoutView draws each of these modes its own way.
            layout.Calc(bounds, CardSize, 8, OptionsView.ViewMode == LayoutViewMode.Column || OptionsView.ViewMode == LayoutViewMode.SingleRecord);
            using (var cache = new DevExpress.Utils.Drawing.GraphicsCache(graphics))
                foreach (var item in layout.Items) DrawCard(cache, item.Key, item.Value);
            DrawLoadingPanel(graphics, bounds);
        }

        void DrawCard(DevExpress.Utils.Drawing.GraphicsCache cache, int rowHandle, Rectangle box)
        {
            var g = cache.Graphics;
            g.FillRectangle(SystemBrushes.Window, box);
            bool focused = rowHandle == FocusedRowHandle, selected = IsRowSelected(rowHandle);
            int y = box.Y + 2;
            if (OptionsView.ShowCardCaption)
            {
                var captionBox = new Rectangle(box.X + 1, y, box.Width - 2, LineHeight);
                var captionAppearance = new AppearanceObject(appearanceCardCaption);
                int visibleIndex = GetVisibleIndex(rowHandle);
                string caption;
                try { caption = string.Format(CardCaptionFormat, visibleIndex + 1, RowCount); }
                catch (FormatException) { caption = CardCaptionFormat; }
                LayoutViewCustomDrawCardCaptionEventArgs e = null;
                Action draw = () =>
                {
                    g.FillRectangle(focused ? SystemBrushes.Highlight : SystemBrushes.Control, captionBox);
                    CellPainter.DrawText(g, e != null ? e.CardCaption : caption, Rectangle.Inflate(captionBox, -4, 0), captionAppearance, HorzAlignment.Near, null,
                        focused ? SystemColors.HighlightText : SystemColors.ControlText);
                };
                var handler = Events[customDrawCardCaption] as LayoutViewCustomDrawCardCaptionEventHandler;
                if (handler != null)
                {
                    e = new LayoutViewCustomDrawCardCaptionEventArgs(cache, captionBox, captionAppearance, rowHandle, caption, draw);
                    handler(this, e);
                    if (!e.Handled) draw();
                }
                else draw();
                y += LineHeight;
            }
            // A card here is just a "caption:" label and a value for each visible column. The real
            // LayoutView arranges each card's fields from a customizable layout template.
            int labelWidth = Math.Min(box.Width / 2, Columns.GetVisible().Select(c => TextRenderer.MeasureText(c.GetCaption() + ":", ViewFont).Width).DefaultIfEmpty(0).Max() + 6);
            foreach (var column in Columns.GetVisible())
            {
                var label = new Rectangle(box.X + 4, y, labelWidth, LineHeight);
                var value = new Rectangle(label.Right, y, Math.Max(0, box.Right - label.Right - 4), LineHeight);
                CellPainter.DrawText(g, column.GetCaption() + ":", label, column.AppearanceHeader, HorzAlignment.Near, null, SystemColors.GrayText);
                var appearance = new AppearanceObject(column.AppearanceCell);
                CellPainter.DrawValue(cache, value, GetRowCellRepositoryItem(rowHandle, column), GetRowCellValue(rowHandle, column), GetRowCellDisplayText(rowHandle, column), appearance);
                y += LineHeight;
            }
            ItemsLayout.DrawFocus(g, box, focused, selected, GridControl != null && GridControl.ContainsFocus);
        }

        protected internal override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); layout.OnMouseDown(e); }
        protected internal override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); layout.Scroll(-Math.Sign(e.Delta)); }
        protected internal override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (!e.Handled && layout.OnKeyDown(e)) e.Handled = true; }
        public override void MakeRowVisible(int rowHandle) { layout.MakeVisible(rowHandle); }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>
    /// This stub's CardView overrides no mouse, wheel or key handlers, so it gets only ColumnView's
    /// handling. The real CardView focuses a card on click and scrolls.
    /// </summary>
    public class CardView : ColumnView
    {
        public CardView() { }
        public CardView(GridControl ownerGrid) : this() { GridControl = ownerGrid; }
        public int CardWidth { get; set; } = 200;
        public string CardCaptionFormat { get; set; } = "Record {0} of {1}";

        protected internal override void Draw(Graphics graphics, Rectangle bounds)
        {
            EnsureData();
            graphics.FillRectangle(SystemBrushes.Control, bounds);
            var font = GridControl?.Font ?? Control.DefaultFont;
            int line = font.Height + 4, x = bounds.X + 8, y = bounds.Y + 8;
            var visible = Columns.GetVisible();
            int height = (visible.Count + 1) * line + 8;
            // Cards that do not fit across the bounds are never drawn and cannot be scrolled to in
            // this stub. The real CardView scrolls horizontally to reach them.
            for (int i = 0; i < RowCount && x < bounds.Right; i++)
            {
                int handle = GetVisibleRowHandle(i);
                var box = new Rectangle(x, y, CardWidth, height);
                graphics.FillRectangle(SystemBrushes.Window, box);
                TextRenderer.DrawText(graphics, string.Format(CardCaptionFormat, i + 1, RowCount), font, new Rectangle(x + 4, y + 2, CardWidth - 8, line), SystemColors.ControlText, TextFormatFlags.Left);
                int lineY = y + 2 + line;
                foreach (var column in visible)
                {
                    TextRenderer.DrawText(graphics, column.GetCaption() + ": " + GetRowCellDisplayText(handle, column), font, new Rectangle(x + 4, lineY, CardWidth - 8, line), SystemColors.WindowText, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                    lineY += line;
                }
                ItemsLayout.DrawFocus(graphics, box, handle == FocusedRowHandle, IsRowSelected(handle), GridControl != null && GridControl.ContainsFocus);
                y += height + 8;
                if (y + height > bounds.Bottom) { y = bounds.Y + 8; x += CardWidth + 8; }
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class TileViewColumn : GridColumn { }
}

namespace DevExpress.XtraGrid.Views.Tile
{
    public enum TileViewLayoutMode { Default, List, Kanban }
    public enum HighlightFocusedTileStyle { Default, None, Border, Content, ContentAndBorder }

    public class TileViewOptionsTiles
    {
        public bool AllowPressAnimation { get; set; } = true;
        public Padding GroupTextPadding { get; set; }
        public HighlightFocusedTileStyle HighlightFocusedTileStyle { get; set; }
        public int IndentBetweenGroups { get; set; } = 20;
        public int IndentBetweenItems { get; set; } = 10;
        public Padding ItemPadding { get; set; } = new Padding(4);
        public Size ItemSize { get; set; } = new Size(248, 120);
        public TileViewLayoutMode LayoutMode { get; set; }
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        public Padding Padding { get; set; }
        public int RowCount { get; set; }
    }

    public class TileViewColumns
    {
        public Columns.TileViewColumn GroupColumn { get; set; }
        public Columns.TileViewColumn CheckedColumn { get; set; }
        public Columns.TileViewColumn BackgroundImageColumn { get; set; }
    }

    public class TileViewElementAppearances
    {
        readonly AppearanceObject normal = new AppearanceObject(), hovered = new AppearanceObject(), pressed = new AppearanceObject(), selected = new AppearanceObject();
        public AppearanceObject Normal { get { return normal; } }
        public AppearanceObject Hovered { get { return hovered; } }
        public AppearanceObject Pressed { get { return pressed; } }
        public AppearanceObject Selected { get { return selected; } }
    }

    public class TileViewElementImageOptions
    {
        public TileItemContentAlignment ImageAlignment { get; set; }
        public TileItemImageScaleMode ImageScaleMode { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>An element of the tile template: the value of a column (or a fixed text) at a place in the tile.</summary>
    public class TileViewItemElement
    {
        readonly TileViewElementAppearances appearance = new TileViewElementAppearances();
        readonly TileViewElementImageOptions imageOptions = new TileViewElementImageOptions();
        public TileViewElementAppearances Appearance { get { return appearance; } }
        public TileViewElementImageOptions ImageOptions { get { return imageOptions; } }
        public Columns.TileViewColumn Column { get; set; }
        public int ColumnIndex { get; set; }
        public int RowIndex { get; set; }
        public string Text { get; set; } = string.Empty;
        public TileItemContentAlignment TextAlignment { get; set; }
        public Point TextLocation { get; set; }
        public bool TextVisible { get; set; } = true;
        public bool StretchVertical { get; set; }
        public bool StretchHorizontal { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class TileViewItemElementCollection : Collection<TileViewItemElement> { }

    /// <summary>Shows each row as a tile laid out from the tile template, grouped under the group column's values.</summary>
    public class TileView : ColumnView
    {
        readonly TileViewOptionsTiles optionsTiles = new TileViewOptionsTiles();
        readonly TileViewColumns columnSet = new TileViewColumns();
        readonly TileViewItemElementCollection tileTemplate = new TileViewItemElementCollection();
        readonly TableColumnDefinitionCollection tileColumns = new TableColumnDefinitionCollection();
        readonly TableRowDefinitionCollection tileRows = new TableRowDefinitionCollection();
        readonly List<KeyValuePair<int, Rectangle>> tiles = new List<KeyValuePair<int, Rectangle>>();
        int topOffset;

        public TileView() { }
        public TileView(GridControl ownerGrid) : this() { GridControl = ownerGrid; }

        public TileViewOptionsTiles OptionsTiles { get { return optionsTiles; } }
        public TileViewColumns ColumnSet { get { return columnSet; } }
        public TileViewItemElementCollection TileTemplate { get { return tileTemplate; } }
        public TableColumnDefinitionCollection TileColumns { get { return tileColumns; } }
        public TableRowDefinitionCollection TileRows { get { return tileRows; } }
        protected internal override GridColumn CreateColumn() { return new Columns.TileViewColumn(); }

        Font ViewFont { get { return GridControl?.Font ?? Control.DefaultFont; } }

        protected internal override void Draw(Graphics graphics, Rectangle bounds)
        {
            EnsureData();
            tiles.Clear();
            graphics.FillRectangle(SystemBrushes.Window, bounds);
            var padding = optionsTiles.Padding;
            var size = optionsTiles.ItemSize;
            // Kanban is drawn here as the wrapping default layout. DevExpress TileView's Kanban
            // mode instead shows each group as its own column.
            bool list = optionsTiles.LayoutMode == TileViewLayoutMode.List || optionsTiles.Orientation == Orientation.Vertical;
            int x = bounds.X + padding.Left, y = bounds.Y + padding.Top - topOffset;
            object lastGroup = null;
            bool first = true;
            using (var cache = new DevExpress.Utils.Drawing.GraphicsCache(graphics))
            {
                for (int i = 0; i < RowCount; i++)
                {
                    int handle = GetVisibleRowHandle(i);
                    // Of the column set, only GroupColumn is used here. CheckedColumn and
                    // BackgroundImageColumn have no effect, while the real TileView takes tile
                    // check states and background images from them.
                    var group = columnSet.GroupColumn;
                    if (group != null)
                    {
                        var value = GetRowCellValue(handle, group);
                        if (first || !Equals(value, lastGroup))
                        {
                            if (!first) y += optionsTiles.IndentBetweenGroups;
                            var textPad = optionsTiles.GroupTextPadding;
                            var captionBounds = new Rectangle(bounds.X + textPad.Left, y + textPad.Top, bounds.Width - textPad.Horizontal, ViewFont.Height + 2);
                            TextRenderer.DrawText(graphics, GetRowCellDisplayText(handle, group), new Font(ViewFont, FontStyle.Bold), captionBounds, SystemColors.ControlText, TextFormatFlags.Left);
                            y += captionBounds.Height + textPad.Vertical;
                            x = bounds.X + padding.Left;
                            lastGroup = value;
                        }
                    }
                    first = false;
                    var tile = new Rectangle(x, y, list ? Math.Min(size.Width, bounds.Width - padding.Horizontal) : size.Width, size.Height);
                    if (tile.Bottom >= bounds.Y && tile.Y <= bounds.Bottom) DrawTile(cache, handle, tile);
                    tiles.Add(new KeyValuePair<int, Rectangle>(handle, tile));
                    if (list) y += size.Height + optionsTiles.IndentBetweenItems;
                    else
                    {
                        x += size.Width + optionsTiles.IndentBetweenItems;
                        if (x + size.Width > bounds.Right) { x = bounds.X + padding.Left; y += size.Height + optionsTiles.IndentBetweenItems; }
                    }
                }
            }
            DrawLoadingPanel(graphics, bounds);
        }

        void DrawTile(DevExpress.Utils.Drawing.GraphicsCache cache, int rowHandle, Rectangle tile)
        {
            var g = cache.Graphics;
            bool focused = rowHandle == FocusedRowHandle;
            g.FillRectangle(focused && optionsTiles.HighlightFocusedTileStyle != HighlightFocusedTileStyle.None ? SystemBrushes.ControlLight : SystemBrushes.Window, tile);
            var content = new Rectangle(tile.X + optionsTiles.ItemPadding.Left, tile.Y + optionsTiles.ItemPadding.Top, tile.Width - optionsTiles.ItemPadding.Horizontal, tile.Height - optionsTiles.ItemPadding.Vertical);
            foreach (var element in tileTemplate)
            {
                // Only ColumnIndex places an element in this stub. RowIndex, TileRows, the
                // element's Width, Height and stretch flags, and ImageOptions are ignored, while
                // the real TileView also places elements by table row and draws their images.
                var area = ElementBounds(element, content);
                if (!element.TextVisible) continue;
                string text = element.Column != null ? GetRowCellDisplayText(rowHandle, element.Column) : element.Text;
                var appearance = new AppearanceObject(element.Appearance.Normal);
                var align = element.TextAlignment;
                var horz = align == TileItemContentAlignment.TopCenter || align == TileItemContentAlignment.MiddleCenter || align == TileItemContentAlignment.BottomCenter ? HorzAlignment.Center
                    : align == TileItemContentAlignment.TopRight || align == TileItemContentAlignment.MiddleRight || align == TileItemContentAlignment.BottomRight ? HorzAlignment.Far : HorzAlignment.Near;
                area.Offset(element.TextLocation);
                CellPainter.DrawText(g, text, area, appearance, horz, null);
            }
            if (optionsTiles.HighlightFocusedTileStyle != HighlightFocusedTileStyle.None) ItemsLayout.DrawFocus(g, tile, focused, IsRowSelected(rowHandle), GridControl != null && GridControl.ContainsFocus);
        }

        /// <summary>The area of an element: its column of the tile's table (or the whole tile when it has none).</summary>
        Rectangle ElementBounds(TileViewItemElement element, Rectangle content)
        {
            if (tileColumns.Count == 0) return content;
            int x = content.X;
            double total = tileColumns.Sum(c => c.Length.Type == TableDefinitionLengthType.Pixel ? 0 : c.Length.Value);
            int pixels = (int)tileColumns.Where(c => c.Length.Type == TableDefinitionLengthType.Pixel).Sum(c => c.Length.Value);
            int room = Math.Max(0, content.Width - pixels);
            for (int i = 0; i < tileColumns.Count; i++)
            {
                var definition = tileColumns[i];
                int width = definition.Length.Type == TableDefinitionLengthType.Pixel ? (int)definition.Length.Value : (int)(room * definition.Length.Value / Math.Max(1, total));
                if (i == element.ColumnIndex) return new Rectangle(x + definition.PaddingLeft, content.Y, Math.Max(0, width - definition.PaddingLeft), content.Height);
                x += width;
            }
            return content;
        }

        protected internal override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (var tile in tiles) if (tile.Value.Contains(e.Location)) { FocusedRowHandle = tile.Key; break; }
        }

        protected internal override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            topOffset = Math.Max(0, topOffset - Math.Sign(e.Delta) * optionsTiles.ItemSize.Height);
            Invalidate();
        }

        protected internal override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            // Up and Left both step back one tile, and Down and Right both step forward one,
            // whatever the layout. The real TileView moves between neighbouring tiles on screen.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left) { MoveBy(-1); e.Handled = true; }
            else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right) { MoveBy(1); e.Handled = true; }
        }
    }
}
