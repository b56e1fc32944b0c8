// Stand-in for DevExpress (DevExpress.Utils.Menu): menu items that grids, schedulers and editors hand to
// popup-menu events; a DXPopupMenu shows as a WinForms context menu.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>Implemented by the components (bar manager, ribbon) that show an editor's menus.</summary>
    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
    }

    /// <summary>A drop-down (popup menu, popup control) that a DropDownButton opens.</summary>
    public interface IDXDropDownControl
    {
        void Show(IDXMenuManager manager, Control control, Point pos);
        void Hide();
        bool Visible { get; }
    }

    public class DXMenuItem
    {
        string caption;
        bool visible = true, enabled = true;

        public event EventHandler Click;
        public event EventHandler CaptionChanged;

        public DXMenuItem() : this(string.Empty) { }
        public DXMenuItem(string caption) { this.caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }

        public string Caption { get { return caption; } set { caption = value; CaptionChanged?.Invoke(this, EventArgs.Empty); } }
        public Image Image { get; set; }
        public bool Visible { get { return visible; } set { visible = value; } }
        public bool Enabled { get { return enabled; } set { enabled = value; } }
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Keys Shortcut { get; set; }
        public DXSubMenuItem Collection { get; internal set; }

        /// <summary>Raises Click, as choosing the item does.</summary>
        protected virtual void OnClick() { Click?.Invoke(this, EventArgs.Empty); }

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(caption, Image) { Enabled = enabled, Visible = visible, Tag = this, ShortcutKeys = Shortcut };
            item.Click += (s, e) => OnClick();
            return item;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        bool isChecked;
        public event EventHandler CheckedChanged;

        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool isChecked) : base(caption) { this.isChecked = isChecked; }
        public DXMenuCheckItem(string caption, bool isChecked, Image image, EventHandler checkedChanged) : base(caption, null, image)
        {
            this.isChecked = isChecked;
            if (checkedChanged != null) CheckedChanged += checkedChanged;
        }

        public bool Checked
        {
            get { return isChecked; }
            set { if (isChecked == value) return; isChecked = value; CheckedChanged?.Invoke(this, EventArgs.Empty); }
        }

        protected override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = (ToolStripMenuItem)base.CreateToolStripItem();
            item.Checked = isChecked;
            return item;
        }
    }

    public class DXMenuItemCollection : IEnumerable<DXMenuItem>
    {
        readonly List<DXMenuItem> items = new List<DXMenuItem>();
        readonly DXSubMenuItem owner;

        internal DXMenuItemCollection(DXSubMenuItem owner) { this.owner = owner; }

        public int Count { get { return items.Count; } }
        public DXMenuItem this[int index] { get { return items[index]; } }
        /// <summary>The item with this caption, or null.</summary>
        public DXMenuItem this[string caption] { get { return items.FirstOrDefault(i => i.Caption == caption); } }

        public DXMenuItem Add(DXMenuItem item) { item.Collection = owner; items.Add(item); return item; }
        public void Insert(int index, DXMenuItem item) { item.Collection = owner; items.Insert(index, item); }
        public void AddRange(IEnumerable<DXMenuItem> range) { foreach (var item in range) Add(item); }
        public void Remove(DXMenuItem item) { if (items.Remove(item)) item.Collection = null; }
        public void RemoveAt(int index) { Remove(items[index]); }
        public void Clear() { foreach (var item in items) item.Collection = null; items.Clear(); }
        public bool Contains(DXMenuItem item) { return items.Contains(item); }
        public int IndexOf(DXMenuItem item) { return items.IndexOf(item); }
        public IEnumerator<DXMenuItem> GetEnumerator() { return items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        readonly DXMenuItemCollection items;

        public event EventHandler BeforePopup;

        public DXSubMenuItem() : this(string.Empty) { }
        public DXSubMenuItem(string caption) : base(caption) { items = new DXMenuItemCollection(this); }
        public DXSubMenuItem(string caption, EventHandler click) : base(caption, click) { items = new DXMenuItemCollection(this); }

        public DXMenuItemCollection Items { get { return items; } }

        protected internal void OnBeforePopup() { BeforePopup?.Invoke(this, EventArgs.Empty); }

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            item.DropDownItems.AddRange(CreateToolStripItems());
            item.DropDownOpening += (s, e) => OnBeforePopup();
            return item;
        }

        internal ToolStripItem[] CreateToolStripItems()
        {
            var result = new List<ToolStripItem>();
            foreach (var child in items)
            {
                if (child.BeginGroup && result.Count > 0) result.Add(new ToolStripSeparator());
                result.Add(child.CreateToolStripItem());
            }
            return result.ToArray();
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public DXPopupMenu(string caption) : base(caption) { }

        /// <summary>Shows the items as a context menu at a point of the control.</summary>
        public void ShowPopup(Control control, Point pos)
        {
            OnBeforePopup();
            var strip = new ContextMenuStrip();
            strip.Items.AddRange(CreateToolStripItems());
            strip.Closed += (s, e) => control.BeginInvoke(new Action(strip.Dispose));
            strip.Show(control, pos);
        }
    }

}
