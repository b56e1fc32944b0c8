// Stand-in for DevExpress (DevExpress.XtraBars): bar items. An item shows through its links as WinForms tool strip
// items (buttons on bars, ribbon pages and status bars; menu items in menus and popup menus); a click raises
// ItemClick with the item and its link.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemLinkAlignment { Default, Left, Right, Near }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16 }
    public enum MenuDrawMode { Default, LargeImagesText, SmallImagesText, LargeImagesTextDescription }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    public class BarItemImageOptions : ImageOptions
    {
        Image largeImage;
        public Image LargeImage { get { return largeImage; } set { largeImage = value; OnChanged(); } }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
    }

    [ToolboxItem(false)]
    public class BarItem : Component
    {
        readonly BarItemImageOptions imageOptions = new BarItemImageOptions();
        readonly List<ToolStripItem> views = new List<ToolStripItem>();
        internal readonly List<BarItemLink> links = new List<BarItemLink>();
        string caption = string.Empty;
        bool enabled = true;
        BarItemVisibility visibility;
        SuperToolTip superTip;
        BarItemLinkAlignment alignment;

        public BarItem() { imageOptions.Changed += (s, e) => UpdateViews(); }
        public BarItem(BarManager manager, string caption) : this()
        {
            Caption = caption;
            if (manager != null) manager.Items.Add(this);
        }

        public event ItemClickEventHandler ItemClick;

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
        public Guid CategoryGuid { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; }
        /// <summary>The manager whose Images the ImageIndex picks from.</summary>
        public BarManager Manager { get; set; }
        protected bool fIsPrivateItem;

        public string Caption { get { return caption; } set { caption = value ?? string.Empty; UpdateViews(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; UpdateViews(); } }
        public BarItemLinkAlignment Alignment { get { return alignment; } set { alignment = value; UpdateViews(); } }
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; UpdateViews(); } }
        public BarShortcut ItemShortcut { get; set; }
        public BarItemImageOptions ImageOptions { get { return imageOptions; } }
        public Image Glyph { get { return imageOptions.Image; } set { imageOptions.Image = value; } }
        public Image LargeGlyph { get { return imageOptions.LargeImage; } set { imageOptions.LargeImage = value; } }
        public int ImageIndex { get { return imageOptions.ImageIndex; } set { imageOptions.ImageIndex = value; } }

        /// <summary>Raises ItemClick as a click on the item does.</summary>
        public void PerformClick() { OnClick(links.FirstOrDefault()); }

        protected internal virtual void OnClick(BarItemLink link)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        protected internal virtual BarItemLink CreateLink() { return new BarItemLink(this); }

        /// <summary>A new tool strip item that shows this item for one link; it follows the item's changes until disposed.</summary>
        internal ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            ToolStripItem view = CreateToolStripItem(link, inMenu);
            view.Tag = link;
            views.Add(view);
            view.Disposed += (s, e) => views.Remove(view);
            UpdateView(view);
            return view;
        }

        protected virtual ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem view = inMenu ? new ToolStripMenuItem() : new ToolStripButton();
            view.Click += (s, e) => OnClick(link);
            if (inMenu && ItemShortcut != null) ((ToolStripMenuItem)view).ShortcutKeys = ItemShortcut.Key;
            return view;
        }

        protected IEnumerable<ToolStripItem> Views { get { return views.ToArray(); } }

        protected internal void UpdateViews()
        {
            foreach (ToolStripItem view in views.ToArray())
            {
                if (view.Owner != null && view.Owner.InvokeRequired)
                    view.Owner.BeginInvoke(new Action(() => UpdateView(view)));
                else
                    UpdateView(view);
            }
        }

        protected virtual void UpdateView(ToolStripItem view)
        {
            view.Text = caption;
            view.Image = GetImage();
            view.Enabled = enabled;
            view.Visible = visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime;
            view.Alignment = alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            // Images alone only where the ribbon style asks for them; captions show everywhere else.
            view.DisplayStyle = view.Image != null && RibbonStyle == RibbonItemStyles.SmallWithoutText && !(view is ToolStripMenuItem)
                ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            string tip = superTip == null ? Description : string.Join(Environment.NewLine, superTip.Items.OfType<ToolTipItem>().Select(i => i.Text));
            view.ToolTipText = string.IsNullOrEmpty(tip) ? caption : tip;
        }

        protected Image GetImage()
        {
            Image image = imageOptions.Image ?? imageOptions.LargeImage;
            if (image != null || imageOptions.ImageIndex < 0) return image;
            var list = (imageOptions.Images ?? (Manager == null ? null : Manager.Images)) as ImageList;
            return list != null && imageOptions.ImageIndex < list.Images.Count ? list.Images[imageOptions.ImageIndex] : null;
        }
    }

    /// <summary>A button that can stay down (check style, or one of a group of GroupIndex).</summary>
    public class BarBaseButtonItem : BarItem
    {
        bool down;

        public BarBaseButtonItem() { }
        public BarBaseButtonItem(BarManager manager, string caption) : base(manager, caption) { }

        public event ItemClickEventHandler DownChanged;

        public int GroupIndex { get; set; }
        public bool AllowAllUp { get; set; }
        public BarButtonStyle ButtonStyle { get; set; }

        public bool Down
        {
            get { return down; }
            set
            {
                if (down == value) return;
                down = value;
                if (down && GroupIndex != 0)
                {
                    // The other buttons of the group in the same bars and menus go up.
                    foreach (BarBaseButtonItem other in links.Where(l => l.Collection != null).SelectMany(l => l.Collection.Cast<BarItemLink>())
                        .Select(l => l.Item).OfType<BarBaseButtonItem>().Where(b => b != this && b.GroupIndex == GroupIndex).Distinct().ToArray())
                        other.Down = false;
                }
                UpdateViews();
                OnDownChanged();
            }
        }

        protected virtual bool IsCheckStyle { get { return ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown || GroupIndex != 0; } }

        protected virtual void OnDownChanged() { DownChanged?.Invoke(this, new ItemClickEventArgs(this, null)); }

        protected internal override void OnClick(BarItemLink link)
        {
            if (IsCheckStyle && !(down && GroupIndex != 0 && !AllowAllUp)) Down = !down;
            base.OnClick(link);
        }

        protected override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            var button = view as ToolStripButton;
            if (button != null) button.Checked = down;
            var menuItem = view as ToolStripMenuItem;
            if (menuItem != null && IsCheckStyle) menuItem.Checked = down;
        }
    }

    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : base(manager, caption) { ImageIndex = imageIndex; }

        /// <summary>The popup menu that the button's arrow (or the whole button, with ActAsDropDown) opens.</summary>
        public PopupMenu DropDownControl { get; set; }
        public bool ActAsDropDown { get; set; }
        /// <summary>The widths of the button in a small ribbon group without and with its caption (kept; the tool strip sizes itself).</summary>
        public int SmallWithoutTextWidth { get; set; }
        public int SmallWithTextWidth { get; set; }

        bool HasDropDown { get { return DropDownControl != null && (ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown); } }

        protected override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            if (!HasDropDown) return base.CreateToolStripItem(link, inMenu);
            if (inMenu)
            {
                var menuItem = new ToolStripMenuItem();
                menuItem.DropDownItems.Add(new ToolStripSeparator());
                menuItem.DropDownOpening += (s, e) => DropDownControl.Fill(menuItem.DropDownItems);
                if (!ActAsDropDown) menuItem.Click += (s, e) => OnClick(link);
                return menuItem;
            }
            ToolStripDropDownItem button = ActAsDropDown ? new ToolStripDropDownButton() : new ToolStripSplitButton();
            button.DropDownItems.Add(new ToolStripSeparator());
            button.DropDownOpening += (s, e) => DropDownControl.Fill(button.DropDownItems);
            var split = button as ToolStripSplitButton;
            if (split != null) split.ButtonClick += (s, e) => OnClick(link);
            return button;
        }
    }

    public class BarCheckItem : BarBaseButtonItem
    {
        public event ItemClickEventHandler CheckedChanged;

        public bool Checked { get { return Down; } set { Down = value; } }

        protected override bool IsCheckStyle { get { return true; } }

        protected override void OnDownChanged()
        {
            base.OnDownChanged();
            CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
        }

        protected internal override BarItemLink CreateLink() { return new BarCheckItemLink(this); }
    }

    /// <summary>Holds links of its own: a sub menu in menus, a drop-down button on bars.</summary>
    public class BarSubItem : BarItem
    {
        readonly BarItemLinkCollection itemLinks;
        readonly LinksInfo linksPersistInfo;

        public BarSubItem()
        {
            itemLinks = new BarItemLinkCollection();
            linksPersistInfo = new LinksInfo(itemLinks);
            // Open drop-downs show the links as they are now.
            itemLinks.CollectionChanged += (s, e) =>
            {
                foreach (ToolStripDropDownItem view in Views.OfType<ToolStripDropDownItem>()) BarViews.Fill(view.DropDownItems, itemLinks, true);
            };
        }

        public BarSubItem(BarManager manager, string caption) : this()
        {
            Caption = caption;
            if (manager != null) manager.Items.Add(this);
        }

        public event EventHandler Popup;

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }

        public BarItemLink AddItem(BarItem item) { return itemLinks.Add(item); }

        protected override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? new ToolStripMenuItem() : new ToolStripDropDownButton();
            BarViews.Fill(view.DropDownItems, itemLinks, true);
            view.DropDownOpening += (s, e) =>
            {
                Popup?.Invoke(this, EventArgs.Empty);
                BarViews.Fill(view.DropDownItems, itemLinks, true);
            };
            return view;
        }
    }

    /// <summary>Hosts an editor made from Edit; its value is EditValue.</summary>
    public class BarEditItem : BarItem
    {
        static readonly object editValueChangedKey = new object();
        object editValue;
        RepositoryItem edit;
        readonly List<BaseEdit> editors = new List<BaseEdit>();

        public event EventHandler EditValueChanged { add { Events.AddHandler(editValueChangedKey, value); } remove { Events.RemoveHandler(editValueChangedKey, value); } }
        public event ItemClickEventHandler HiddenEditor;

        public RepositoryItem Edit { get { return edit; } set { edit = value; UpdateViews(); } }
        public int EditWidth { get; set; }
        public int Width { get { return EditWidth; } set { EditWidth = value; } }
        public bool AutoHideEdit { get; set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (BaseEdit editor in editors.ToArray())
                    if (!Equals(editor.EditValue, value)) editor.EditValue = value;
                (Events[editValueChangedKey] as EventHandler)?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            var panel = new Panel { Height = 22, Width = (EditWidth > 0 ? EditWidth : 100) };
            var label = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(0, 4, 0, 0) };
            BaseEdit editor = edit == null ? new TextEdit() : edit.CreateEditor();
            editor.Dock = DockStyle.Fill;
            editor.EditValue = editValue;
            panel.Controls.Add(editor);
            panel.Controls.Add(label);
            editors.Add(editor);
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            editor.Leave += (s, e) => HiddenEditor?.Invoke(this, new ItemClickEventArgs(this, link));
            var host = new ToolStripControlHost(panel) { AutoSize = false };
            host.Disposed += (s, e) => editors.Remove(editor);
            return host;
        }

        protected override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            var host = view as ToolStripControlHost;
            Label label = host == null ? null : host.Control.Controls.OfType<Label>().FirstOrDefault();
            if (label == null) return;
            label.Text = Caption;
            int editWidth = EditWidth > 0 ? EditWidth : 100;
            host.Width = editWidth + (Caption.Length == 0 ? 0 : TextRenderer.MeasureText(Caption, label.Font).Width + 4);
        }
    }

    internal static class BarViews
    {
        /// <summary>Replaces the tool strip items with views of the visible links (a separator before a link that begins a group).</summary>
        public static void Fill(ToolStripItemCollection items, IEnumerable<BarItemLink> links, bool inMenu)
        {
            foreach (ToolStripItem old in items.Cast<ToolStripItem>().ToArray())
            {
                items.Remove(old);
                old.Dispose();
            }
            items.AddRange(CreateViews(links, inMenu).ToArray());
        }

        public static IEnumerable<ToolStripItem> CreateViews(IEnumerable<BarItemLink> links, bool inMenu)
        {
            bool any = false;
            foreach (BarItemLink link in links)
            {
                if (link.Item == null) continue;
                if (link.BeginGroup && any) yield return new ToolStripSeparator();
                any = true;
                yield return link.CreateView(inMenu);
            }
        }
    }
}
