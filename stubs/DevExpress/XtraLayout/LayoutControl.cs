// Stand-in for DevExpress (DevExpress.XtraLayout): a layout control places its controls in items (a
// caption and a control each), groups, empty spaces, labels and separators. Items keep the places and
// sizes the designer gave them inside their group; when the control is wider or taller than designed,
// the items that reach the group's right or bottom edge grow; rows whose items are all hidden close up.
// A group in table mode places its items in the cells of its column and row definitions.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum LayoutMode { Regular, Flow, Table }

    /// <summary>The space between an item's edges and its content.</summary>
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int Width { get { return Left + Right; } }
        public int Height { get { return Top + Bottom; } }
        public int All { get { return Left == Right && Left == Top && Left == Bottom ? Left : -1; } set { Left = Right = Top = Bottom = value; } }
        public static Padding Empty { get { return new Padding(0); } }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class ColumnDefinition
    {
        public ColumnDefinition() { }
        public ColumnDefinition(double width, SizeType sizeType) { Width = width; SizeType = sizeType; }
        public SizeType SizeType { get; set; } = SizeType.Percent;
        public double Width { get; set; } = 50;
    }

    public class RowDefinition
    {
        public RowDefinition() { }
        public RowDefinition(double height, SizeType sizeType) { Height = height; SizeType = sizeType; }
        public SizeType SizeType { get; set; } = SizeType.Absolute;
        public double Height { get; set; } = 26;
    }

    public class ColumnDefinitions : Collection<ColumnDefinition> { public void AddRange(ColumnDefinition[] items) { foreach (var item in items) Add(item); } }
    public class RowDefinitions : Collection<RowDefinition> { public void AddRange(RowDefinition[] items) { foreach (var item in items) Add(item); } }

    public class OptionsTableLayoutGroup
    {
        readonly ColumnDefinitions columns = new ColumnDefinitions();
        readonly RowDefinitions rows = new RowDefinitions();
        public ColumnDefinitions ColumnDefinitions { get { return columns; } }
        public RowDefinitions RowDefinitions { get { return rows; } }
        public int ColumnCount { get { return columns.Count; } }
        public int RowCount { get { return rows.Count; } }
    }

    public class OptionsTableLayoutItem
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public int RowSpan { get; set; } = 1;
        public int ColumnSpan { get; set; } = 1;
    }

    public class BaseLayoutItemOptionsToolTip
    {
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
        public bool ShowPropertyGrid { get; set; }
    }

    /// <summary>An item of a layout: its place and size in its group, caption, padding and visibility.</summary>
    [ToolboxItem(false)]
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        readonly OptionsTableLayoutItem optionsTableLayoutItem = new OptionsTableLayoutItem();
        readonly BaseLayoutItemOptionsToolTip optionsToolTip = new BaseLayoutItemOptionsToolTip();
        readonly AppearanceObject appearanceItemCaption = new AppearanceObject();
        LayoutVisibility visibility;
        string text = string.Empty;
        Utils.Padding padding = new Utils.Padding(2);
        Point location;
        Size size;

        public string Name { get; set; } = string.Empty;
        public object Tag { get; set; }
        public virtual string Text { get { return text; } set { text = value ?? string.Empty; Owner?.OnItemsChanged(); } }
        public string CustomizationFormText { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowHotTrack { get; set; } = true;
        public virtual bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public Locations TextLocation { get; set; }
        public int TextToControlDistance { get; set; } = 3;
        public Utils.Padding Padding { get { return padding; } set { padding = value; Owner?.OnItemsChanged(); } }
        public Utils.Padding Spacing { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public AppearanceObject AppearanceItemCaption { get { return appearanceItemCaption; } }
        public OptionsTableLayoutItem OptionsTableLayoutItem { get { return optionsTableLayoutItem; } }
        public BaseLayoutItemOptionsToolTip OptionsToolTip { get { return optionsToolTip; } }

        /// <summary>The item's place in its group as designed.</summary>
        public Point Location { get { return location; } set { location = value; Owner?.OnItemsChanged(); } }
        public Size Size { get { return size; } set { size = value; Owner?.OnItemsChanged(); } }
        public int X { get { return location.X; } set { Location = new Point(value, location.Y); } }
        public int Y { get { return location.Y; } set { Location = new Point(location.X, value); } }
        public int Width { get { return size.Width; } set { Size = new Size(value, size.Height); } }
        public int Height { get { return size.Height; } set { Size = new Size(size.Width, value); } }
        /// <summary>Where the item is shown now, in layout control coordinates.</summary>
        public Rectangle Bounds { get; internal set; }

        public LayoutVisibility Visibility
        {
            get { return visibility; }
            set { if (visibility == value) return; visibility = value; Owner?.OnItemsChanged(); }
        }

        /// <summary>Whether the item is shown: it is visible, not hidden to customization, and so are its groups.</summary>
        public bool Visible { get { return visibility != LayoutVisibility.Never && visibility != LayoutVisibility.OnlyInCustomization && !IsHidden && (Parent == null || Parent.Visible); } }
        public bool IsHidden { get; internal set; }

        public LayoutControlGroup Parent { get; internal set; }
        /// <summary>The layout control the item belongs to.</summary>
        public virtual LayoutControl Owner { get { return Parent?.Owner; } }

        /// <summary>Takes the item out of its group into the layout control's hidden items.</summary>
        public void HideToCustomization()
        {
            var owner = Owner;
            Parent?.Items.Remove(this);
            IsHidden = true;
            if (owner != null && !owner.HiddenItems.Contains(this)) owner.HiddenItems.Add(this);
            owner?.OnItemsChanged();
        }

        public void RestoreFromCustomization(LayoutControlGroup group)
        {
            var owner = group?.Owner;
            owner?.HiddenItems.Remove(this);
            IsHidden = false;
            group?.Items.Add(this);
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { Owner?.OnItemsChanged(); }

        /// <summary>Shows or hides the item's control as the item's visibility says.</summary>
        internal virtual void ApplyVisibility() { }

        /// <summary>Places the item (and its control) in its bounds.</summary>
        internal virtual void Arrange(Rectangle bounds) { Bounds = bounds; }

        internal Size CaptionSize(Font font)
        {
            if (!TextVisible || text.Length == 0) return Size.Empty;
            var measured = TextRenderer.MeasureText(text, font);
            return new Size(TextSize.Width > 0 ? TextSize.Width : measured.Width, Math.Max(TextSize.Height, measured.Height));
        }

        public override string ToString() { return Name; }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        Control control;
        bool enabled = true;

        public LayoutControlItem() { }
        public LayoutControlItem(LayoutControl layoutControl, Control control) { Control = control; layoutControl?.Root.Items.Add(this); }

        /// <summary>The control the item places.</summary>
        public Control Control
        {
            get { return control; }
            set
            {
                control = value;
                var owner = Owner;
                if (owner != null && control != null && control.Parent != owner) owner.Controls.Add(control);
                owner?.OnItemsChanged();
            }
        }

        public ContentAlignment ControlAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public Size ControlMaxSize { get; set; }
        public Size ControlMinSize { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; if (control != null) control.Enabled = value; } }

        internal override void ApplyVisibility()
        {
            if (control != null && control.Visible != Visible) control.Visible = Visible;
        }

        internal override void Arrange(Rectangle bounds)
        {
            base.Arrange(bounds);
            ApplyVisibility();
            if (control == null || !Visible) return;
            var content = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, Math.Max(0, bounds.Width - Padding.Width), Math.Max(0, bounds.Height - Padding.Height));
            var caption = CaptionSize(Owner?.Font ?? Control.DefaultFont);
            if (caption.Width > 0)
            {
                if (TextLocation == Locations.Top) { content.Y += caption.Height + TextToControlDistance; content.Height -= caption.Height + TextToControlDistance; }
                else if (TextLocation == Locations.Bottom) content.Height -= caption.Height + TextToControlDistance;
                else if (TextLocation == Locations.Right) content.Width -= caption.Width + TextToControlDistance;
                else { content.X += caption.Width + TextToControlDistance; content.Width -= caption.Width + TextToControlDistance; }
            }
            if (!ControlMaxSize.IsEmpty)
            {
                if (ControlMaxSize.Width > 0) content.Width = Math.Min(content.Width, ControlMaxSize.Width);
                if (ControlMaxSize.Height > 0) content.Height = Math.Min(content.Height, ControlMaxSize.Height);
            }
            content.Width = Math.Max(0, content.Width);
            content.Height = Math.Max(0, content.Height);
            if (control.Bounds != content) control.Bounds = content;
        }

        /// <summary>Where the caption is drawn; empty when the item shows none.</summary>
        internal Rectangle CaptionBounds(Font font)
        {
            var caption = CaptionSize(font);
            if (caption.Width == 0 || !Visible) return Rectangle.Empty;
            var b = Bounds;
            int x = b.X + Padding.Left, y = b.Y + Padding.Top, h = Math.Max(0, b.Height - Padding.Height);
            if (TextLocation == Locations.Top) return new Rectangle(x, y, b.Width - Padding.Width, caption.Height);
            if (TextLocation == Locations.Bottom) return new Rectangle(x, b.Bottom - Padding.Bottom - caption.Height, b.Width - Padding.Width, caption.Height);
            if (TextLocation == Locations.Right) return new Rectangle(b.Right - Padding.Right - caption.Width, y, caption.Width, Math.Min(h, caption.Height + 8));
            return new Rectangle(x, y, caption.Width, Math.Min(h, caption.Height + 8));
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
    }

    public class SimpleLabelItem : BaseLayoutItem { }

    public class SimpleSeparator : BaseLayoutItem
    {
        public SimpleSeparator() { TextVisible = false; }
    }

    /// <summary>A bar between items; dragging it moves the edge between the items on its two sides.</summary>
    public class SplitterItem : BaseLayoutItem
    {
        public SplitterItem() { TextVisible = false; }

        /// <summary>A splitter taller than wide stands between items to its left and right.</summary>
        internal bool IsVertical { get { return Height >= Width; } }

        internal void MoveBy(int delta)
        {
            var group = Parent;
            if (group == null || delta == 0) return;
            var siblings = group.Items.Where(i => i != this && i.Visible).ToList();
            Func<BaseLayoutItem, bool> across = IsVertical
                ? (i => i.Y < Y + Height && i.Y + i.Height > Y)
                : (i => i.X < X + Width && i.X + i.Width > X);
            var before = siblings.Where(i => across(i) && (IsVertical ? i.X + i.Width == X : i.Y + i.Height == Y)).ToList();
            var after = siblings.Where(i => across(i) && (IsVertical ? i.X == X + Width : i.Y == Y + Height)).ToList();
            const int least = 10;
            foreach (var item in before) delta = Math.Max(delta, least - (IsVertical ? item.Width : item.Height));
            foreach (var item in after) delta = Math.Min(delta, (IsVertical ? item.Width : item.Height) - least);
            if (delta == 0) return;
            group.BeginUpdate();
            try
            {
                foreach (var item in before) { if (IsVertical) item.Width += delta; else item.Height += delta; }
                foreach (var item in after)
                {
                    if (IsVertical) { item.X += delta; item.Width -= delta; }
                    else { item.Y += delta; item.Height -= delta; }
                }
                if (IsVertical) X += delta; else Y += delta;
            }
            finally { group.EndUpdate(); }
        }
    }

    public class LayoutGroupItemCollection : Collection<BaseLayoutItem>
    {
        readonly LayoutControlGroup group;
        internal LayoutGroupItemCollection(LayoutControlGroup group) { this.group = group; }
        public void AddRange(BaseLayoutItem[] items) { foreach (var item in items) Add(item); }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            if (Contains(item)) return;
            item.Parent?.Items.Remove(item);
            item.Parent = group;
            item.IsHidden = false;
            base.InsertItem(index, item);
            var owner = group.Owner;
            var control = (item as LayoutControlItem)?.Control;
            if (owner != null && control != null && control.Parent != owner) owner.Controls.Add(control);
            owner?.OnItemsChanged();
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            var owner = group.Owner;
            item.Parent = null;
            base.RemoveItem(index);
            (item as LayoutControlItem)?.ApplyVisibility();
            var control = (item as LayoutControlItem)?.Control;
            if (control != null) control.Visible = false;
            owner?.OnItemsChanged();
        }

        protected override void ClearItems()
        {
            var owner = group.Owner;
            foreach (var item in this) { item.Parent = null; var control = (item as LayoutControlItem)?.Control; if (control != null) control.Visible = false; }
            base.ClearItems();
            owner?.OnItemsChanged();
        }
    }

    /// <summary>A group of items: a regular group keeps their designed places; a table group puts them in cells.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        readonly LayoutGroupItemCollection items;
        readonly OptionsTableLayoutGroup optionsTableLayoutGroup = new OptionsTableLayoutGroup();
        readonly AppearanceObject appearanceGroup = new AppearanceObject();
        internal LayoutControl OwnerControl;

        public LayoutControlGroup() { items = new LayoutGroupItemCollection(this); Padding = new Utils.Padding(5); }

        public override LayoutControl Owner { get { return OwnerControl ?? base.Owner; } }
        public LayoutGroupItemCollection Items { get { return items; } }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get { return optionsTableLayoutGroup; } }
        public AppearanceObject AppearanceGroup { get { return appearanceGroup; } }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; } = DefaultBoolean.Default;
        public LayoutMode LayoutMode { get; set; }
        public GroupStyle GroupStyle { get; set; }
        public bool AllowCustomizeChildren { get; set; } = true;
        public bool ExpandButtonVisible { get; set; }
        public bool Expanded { get; set; } = true;

        public LayoutControlItem AddItem() { var item = new LayoutControlItem(); AddItem(item); return item; }
        public LayoutControlItem AddItem(string text, Control control) { var item = new LayoutControlItem { Text = text, Control = control }; AddItem(item); return item; }

        /// <summary>Adds an item below the group's others, as wide as the group.</summary>
        public BaseLayoutItem AddItem(BaseLayoutItem item)
        {
            if (item.Size.IsEmpty || item.Location.IsEmpty && items.Count > 0)
            {
                int bottom = items.Where(i => i.Visibility != LayoutVisibility.Never).Select(i => i.Y + i.Height).DefaultIfEmpty(0).Max();
                int width = Math.Max(Size.Width - Padding.Width, items.Select(i => i.X + i.Width).DefaultIfEmpty(0).Max());
                var control = (item as LayoutControlItem)?.Control;
                int height = item.Size.Height > 0 ? item.Size.Height : (control?.Height ?? 20) + item.Padding.Height;
                item.Location = new Point(0, bottom);
                item.Size = new Size(width > 0 ? width : (Owner?.ClientSize.Width ?? 100), height);
            }
            items.Add(item);
            return item;
        }

        public LayoutControlGroup AddGroup() { var group = new LayoutControlGroup(); AddItem(group); return group; }

        /// <summary>Lays the group out again.</summary>
        public void Update() { Owner?.OnItemsChanged(); }
        public void BeginUpdate() { Owner?.BeginUpdate(); }
        public void EndUpdate() { Owner?.EndUpdate(); }

        int CaptionHeight(Font font) { return GroupBordersVisible && TextVisible ? font.Height + 6 : 0; }

        /// <summary>The area the group's items fill.</summary>
        internal Rectangle ClientBounds(Rectangle bounds, Font font, bool isRoot)
        {
            if (GroupBordersVisible)
                return new Rectangle(bounds.X + 1 + Padding.Left, bounds.Y + CaptionHeight(font) + 1 + Padding.Top,
                    Math.Max(0, bounds.Width - 2 - Padding.Width), Math.Max(0, bounds.Height - CaptionHeight(font) - 2 - Padding.Height));
            if (isRoot)
            {
                // The root keeps the margin it was designed with around its items.
                var content = DesignContentSize();
                int dx = Size.Width > content.Width ? Math.Min(Padding.Left + 2, (Size.Width - content.Width) / 2) : 0;
                int dy = Size.Height > content.Height ? Math.Min(Padding.Top + 2, (Size.Height - content.Height) / 2) : 0;
                return new Rectangle(bounds.X + dx, bounds.Y + dy, Math.Max(0, bounds.Width - 2 * dx), Math.Max(0, bounds.Height - 2 * dy));
            }
            if (EnableIndentsWithoutBorders == DefaultBoolean.True)
                return new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, Math.Max(0, bounds.Width - Padding.Width), Math.Max(0, bounds.Height - Padding.Height));
            return bounds;
        }

        Size DesignContentSize()
        {
            var shown = items.ToList();
            return new Size(shown.Select(i => i.X + i.Width).DefaultIfEmpty(0).Max(), shown.Select(i => i.Y + i.Height).DefaultIfEmpty(0).Max());
        }

        internal override void Arrange(Rectangle bounds) { Arrange(bounds, false); }

        internal void Arrange(Rectangle bounds, bool isRoot)
        {
            base.Arrange(bounds);
            var font = Owner?.Font ?? Control.DefaultFont;
            var client = ClientBounds(bounds, font, isRoot);
            foreach (var item in items) if (!item.Visible) { item.Bounds = Rectangle.Empty; item.ApplyVisibility(); HideDeep(item); }
            if (LayoutMode == LayoutMode.Table && optionsTableLayoutGroup.ColumnCount > 0) ArrangeTable(client);
            else ArrangeRegular(client);
        }

        static void HideDeep(BaseLayoutItem item)
        {
            var group = item as LayoutControlGroup;
            if (group == null) return;
            foreach (var child in group.items) { child.ApplyVisibility(); HideDeep(child); }
        }

        /// <summary>Designed places, stretched: items reaching the right or bottom edge take the extra room; fully hidden rows close up.</summary>
        void ArrangeRegular(Rectangle client)
        {
            var content = DesignContentSize();
            int dw = client.Width - content.Width, dh = client.Height - content.Height;
            var hidden = items.Where(i => !i.Visible).ToList();
            var visible = items.Where(i => i.Visible).ToList();
            var gaps = new List<Tuple<int, int>>();
            foreach (var item in hidden.OrderBy(i => i.Y))
            {
                int top = item.Y, bottom = item.Y + item.Height;
                if (visible.Any(v => v.Y < bottom && v.Y + v.Height > top)) continue;
                if (gaps.Count > 0 && gaps[gaps.Count - 1].Item2 >= top) gaps[gaps.Count - 1] = Tuple.Create(gaps[gaps.Count - 1].Item1, Math.Max(bottom, gaps[gaps.Count - 1].Item2));
                else gaps.Add(Tuple.Create(top, bottom));
            }
            int closed = gaps.Sum(g => g.Item2 - g.Item1);
            foreach (var item in visible)
            {
                int shift = gaps.Where(g => g.Item2 <= item.Y).Sum(g => g.Item2 - g.Item1);
                int x = item.X, y = item.Y - shift, w = item.Width, h = item.Height;
                if (dw > 0 && item.X + item.Width >= content.Width - 1) w += dw;
                if (item.Y + item.Height >= content.Height - 1) h += dh + closed;
                if (dw < 0 && item.X + item.Width > client.Width) w = Math.Max(0, client.Width - x);
                item.Arrange(new Rectangle(client.X + x, client.Y + y, Math.Max(0, w), Math.Max(0, h)));
            }
        }

        /// <summary>Items in the cells of the column and row definitions (absolute, percent and auto sizes).</summary>
        void ArrangeTable(Rectangle client)
        {
            var columns = Sizes(optionsTableLayoutGroup.ColumnDefinitions.Select(c => Tuple.Create(c.SizeType, c.Width)).ToList(), client.Width);
            var rows = Sizes(optionsTableLayoutGroup.RowDefinitions.Select(r => Tuple.Create(r.SizeType, r.Height)).ToList(), client.Height);
            foreach (var item in items.Where(i => i.Visible))
            {
                var cell = item.OptionsTableLayoutItem;
                if (cell.ColumnIndex >= columns.Count || cell.RowIndex >= rows.Count) { item.Bounds = Rectangle.Empty; continue; }
                int x = client.X + columns.Take(cell.ColumnIndex).Sum(), y = client.Y + rows.Take(cell.RowIndex).Sum();
                int w = columns.Skip(cell.ColumnIndex).Take(Math.Max(1, cell.ColumnSpan)).Sum(), h = rows.Skip(cell.RowIndex).Take(Math.Max(1, cell.RowSpan)).Sum();
                item.Arrange(new Rectangle(x, y, w, h));
            }
        }

        static List<int> Sizes(List<Tuple<SizeType, double>> definitions, int total)
        {
            var sizes = definitions.Select(d => d.Item1 == SizeType.Absolute || d.Item1 == SizeType.AutoSize ? (int)d.Item2 : 0).ToList();
            int room = Math.Max(0, total - sizes.Sum());
            double percent = definitions.Where(d => d.Item1 == SizeType.Percent).Sum(d => d.Item2);
            for (int i = 0; i < definitions.Count; i++)
                if (definitions[i].Item1 == SizeType.Percent) sizes[i] = percent <= 0 ? 0 : (int)(room * definitions[i].Item2 / percent);
            return sizes;
        }

        internal IEnumerable<BaseLayoutItem> AllItems()
        {
            foreach (var item in items)
            {
                yield return item;
                var group = item as LayoutControlGroup;
                if (group != null) foreach (var child in group.AllItems()) yield return child;
            }
        }
    }

    public class HiddenItemsCollection : Collection<BaseLayoutItem>
    {
        public void AddRange(BaseLayoutItem[] items) { foreach (var item in items) if (!Contains(item)) Add(item); }
        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            item.IsHidden = true;
            var control = (item as LayoutControlItem)?.Control;
            if (control != null) control.Visible = false;
        }
    }

    /// <summary>Places its controls in the items of its root group, and paints the items' captions and the groups' borders.</summary>
    public class LayoutControl : Control, IStyleController, ISupportInitialize
    {
        readonly HiddenItemsCollection hiddenItems = new HiddenItemsCollection();
        readonly OptionsCustomizationForm optionsCustomizationForm = new OptionsCustomizationForm();
        readonly AppearanceObject appearance = new AppearanceObject();
        readonly UserLookAndFeel lookAndFeel;
        LayoutControlGroup root;
        int updateCount, initCount;
        bool arranging;

        public event EventHandler PropertiesChanged;

        public LayoutControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            lookAndFeel = new UserLookAndFeel(this);
            appearance.Changed += (s, e) => PropertiesChanged?.Invoke(this, EventArgs.Empty);
            Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false, TextVisible = false };
        }

        protected override Size DefaultSize { get { return new Size(180, 120); } }

        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                if (root != null) root.OwnerControl = null;
                root = value ?? new LayoutControlGroup { Name = "Root", GroupBordersVisible = false, TextVisible = false };
                root.OwnerControl = this;
                foreach (var control in root.AllItems().OfType<LayoutControlItem>().Select(i => i.Control).Where(c => c != null && c.Parent != this)) Controls.Add(control);
                OnItemsChanged();
            }
        }

        public HiddenItemsCollection HiddenItems { get { return hiddenItems; } }
        public List<BaseLayoutItem> Items { get { return root.AllItems().ToList(); } }
        public OptionsCustomizationForm OptionsCustomizationForm { get { return optionsCustomizationForm; } }
        public bool AllowCustomization { get; set; } = true;
        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        public LayoutControlItem AddItem(string text, Control control) { return root.AddItem(text, control); }
        public BaseLayoutItem AddItem(BaseLayoutItem item) { return root.AddItem(item); }
        public LayoutControlItem AddItem() { return root.AddItem(); }
        public LayoutControlGroup AddGroup() { return root.AddGroup(); }

        /// <summary>Takes all items out of the layout; their controls leave the layout control.</summary>
        public void Clear()
        {
            foreach (var control in root.AllItems().OfType<LayoutControlItem>().Select(i => i.Control).Where(c => c != null).ToList()) Controls.Remove(control);
            root.Items.Clear();
            hiddenItems.Clear();
            OnItemsChanged();
        }

        public LayoutControlItem GetItemByControl(Control control) { return root.AllItems().OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control); }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnItemsChanged(); }
        public void BeginInit() { initCount++; }
        public void EndInit() { if (initCount > 0 && --initCount == 0) OnItemsChanged(); }

        internal void OnItemsChanged()
        {
            if (updateCount > 0 || initCount > 0 || arranging || root == null) return;
            ArrangeItems();
            Invalidate();
        }

        void ArrangeItems()
        {
            arranging = true;
            try { root.Arrange(ClientRectangle, true); }
            finally { arranging = false; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (updateCount == 0 && initCount == 0 && root != null && !arranging) ArrangeItems();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); OnItemsChanged(); }

        SplitterItem dragSplitter;
        Point dragFrom;

        SplitterItem SplitterAt(Point point) { return root?.AllItems().OfType<SplitterItem>().FirstOrDefault(i => i.Visible && i.Bounds.Contains(point)); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            dragSplitter = SplitterAt(e.Location);
            dragFrom = e.Location;
            if (dragSplitter != null) Capture = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragSplitter != null)
            {
                int delta = dragSplitter.IsVertical ? e.X - dragFrom.X : e.Y - dragFrom.Y;
                int x = dragSplitter.X, y = dragSplitter.Y;
                dragSplitter.MoveBy(delta);
                dragFrom = new Point(dragFrom.X + dragSplitter.X - x, dragFrom.Y + dragSplitter.Y - y);
                return;
            }
            var splitter = SplitterAt(e.Location);
            Cursor = splitter == null ? Cursors.Default : splitter.IsVertical ? Cursors.VSplit : Cursors.HSplit;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragSplitter != null) { dragSplitter = null; Capture = false; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            using (var back = new SolidBrush(appearance.Options.UseBackColor ? appearance.BackColor : BackColor)) g.FillRectangle(back, ClientRectangle);
            if (root != null) Paint(g, root);
        }

        void Paint(Graphics g, LayoutControlGroup group)
        {
            if (group != root && group.Visible && group.GroupBordersVisible)
            {
                var b = group.Bounds;
                ControlPaint.DrawBorder(g, b, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                if (group.TextVisible && group.Text.Length > 0)
                {
                    var caption = new Rectangle(b.X + 1, b.Y + 1, b.Width - 2, Font.Height + 5);
                    g.FillRectangle(SystemBrushes.Control, caption);
                    TextRenderer.DrawText(g, group.Text, new Font(Font, FontStyle.Bold), Rectangle.Inflate(caption, -4, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                }
            }
            foreach (var item in group.Items)
            {
                if (!item.Visible) continue;
                var child = item as LayoutControlGroup;
                if (child != null) { Paint(g, child); continue; }
                var font = item.AppearanceItemCaption.Options.UseFont ? item.AppearanceItemCaption.Font : Font;
                var color = item.AppearanceItemCaption.Options.UseForeColor ? item.AppearanceItemCaption.ForeColor : ForeColor;
                var controlItem = item as LayoutControlItem;
                if (controlItem != null)
                {
                    var caption = controlItem.CaptionBounds(font);
                    if (!caption.IsEmpty)
                        TextRenderer.DrawText(g, item.Text, font, caption, controlItem.Enabled ? color : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                }
                else if (item is SplitterItem)
                    ControlPaint.DrawBorder3D(g, item.Bounds, Border3DStyle.Etched);
                else if (item is SimpleSeparator)
                {
                    var b = item.Bounds;
                    if (b.Width >= b.Height) g.DrawLine(SystemPens.ControlDark, b.X, b.Y + b.Height / 2, b.Right, b.Y + b.Height / 2);
                    else g.DrawLine(SystemPens.ControlDark, b.X + b.Width / 2, b.Y, b.X + b.Width / 2, b.Bottom);
                }
                else if (item is SimpleLabelItem && item.TextVisible)
                    TextRenderer.DrawText(g, item.Text, font, Rectangle.Inflate(item.Bounds, -item.Padding.Left, 0), color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }

        #region layouts
        /// <summary>Writes each named item's place, size and visibility as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            new XElement("Layout", root.AllItems().Concat(hiddenItems).Where(i => !string.IsNullOrEmpty(i.Name)).Select(i => new XElement("Item",
                new XAttribute("Name", i.Name), new XAttribute("Parent", i.Parent?.Name ?? string.Empty), new XAttribute("Hidden", i.IsHidden),
                new XAttribute("X", i.X), new XAttribute("Y", i.Y), new XAttribute("Width", i.Width), new XAttribute("Height", i.Height),
                new XAttribute("Visibility", i.Visibility)))).Save(stream);
        }

        public void SaveLayoutToXml(string xmlFile) { using (var stream = File.Create(xmlFile)) SaveLayoutToStream(stream); }
        public void RestoreLayoutFromXml(string xmlFile) { if (File.Exists(xmlFile)) using (var stream = File.OpenRead(xmlFile)) RestoreLayoutFromStream(stream); }

        /// <summary>Gives the named items the places, sizes and visibility a SaveLayoutToStream wrote.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            var layout = XElement.Load(stream);
            var items = root.AllItems().Concat(hiddenItems).Where(i => !string.IsNullOrEmpty(i.Name)).GroupBy(i => i.Name).ToDictionary(g => g.Key, g => g.First());
            BeginUpdate();
            try
            {
                foreach (var element in layout.Elements("Item"))
                {
                    BaseLayoutItem item;
                    if (!items.TryGetValue((string)element.Attribute("Name") ?? string.Empty, out item)) continue;
                    item.Location = new Point((int?)element.Attribute("X") ?? item.X, (int?)element.Attribute("Y") ?? item.Y);
                    item.Size = new Size((int?)element.Attribute("Width") ?? item.Width, (int?)element.Attribute("Height") ?? item.Height);
                    LayoutVisibility visibility;
                    if (Enum.TryParse((string)element.Attribute("Visibility"), out visibility)) item.Visibility = visibility;
                }
            }
            finally { EndUpdate(); }
        }
        #endregion
    }
}
