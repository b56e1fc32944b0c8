// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon): the ribbon. It shows as two WinForms tool strips: the page
// headers (with the application menu button and the page header links), and the selected page's groups, each a
// caption followed by its links. Pages, groups and links can be added and moved at any time; the strips follow.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    public class RibbonEmptyAreaImageOptions
    {
        public Padding ImagePadding { get; set; }
    }

    /// <summary>The search box of the ribbon.</summary>
    public class RibbonSearchEditItem : BarEditItem
    {
        public string AccessibleName { get; set; }
    }

    public class RibbonBarItems : Collection<BarItem>
    {
        readonly RibbonControl ribbon;
        internal RibbonBarItems(RibbonControl ribbon) { this.ribbon = ribbon; }

        public void AddRange(BarItem[] items) { foreach (BarItem item in items) Add(item); }

        protected override void InsertItem(int index, BarItem item)
        {
            item.Manager = ribbon.Manager;
            base.InsertItem(index, item);
        }
    }

    public class RibbonControl : Control, ISupportInitialize, IDXMenuManager
    {
        readonly RibbonPageCollection pages;
        readonly RibbonPageCategoryCollection pageCategories;
        readonly RibbonBarItems items;
        readonly BarManager manager = new BarManager();
        readonly BarItemLinkCollection pageHeaderItemLinks = new BarItemLinkCollection();
        readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        readonly RibbonQuickAccessToolbar toolbar = new RibbonQuickAccessToolbar();
        readonly RibbonEmptyAreaImageOptions emptyAreaImageOptions = new RibbonEmptyAreaImageOptions();
        readonly BarButtonItem expandCollapseItem = new BarButtonItem();
        readonly RibbonSearchEditItem searchEditItem = new RibbonSearchEditItem();
        readonly ToolStrip headerStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        readonly ToolStrip pageStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        RibbonPage selectedPage;
        string applicationButtonText;
        ShowPageHeadersMode showPageHeadersMode;
        DefaultBoolean showApplicationButton = DefaultBoolean.Default;
        bool refreshPosted;
        int initCount;

        public RibbonControl()
        {
            pages = new RibbonPageCollection(this, null);
            pageCategories = new RibbonPageCategoryCollection(this);
            items = new RibbonBarItems(this);
            pageHeaderItemLinks.CollectionChanged += (s, e) => RequestRefresh();
            Dock = DockStyle.Top;
            Controls.Add(pageStrip);
            Controls.Add(headerStrip);
        }

        public RibbonPageCollection Pages { get { return pages; } }
        public RibbonPageCategoryCollection PageCategories { get { return pageCategories; } }
        public RibbonBarItems Items { get { return items; } }
        /// <summary>The manager that the ribbon's items and popup menus share.</summary>
        public BarManager Manager { get { return manager; } }

        /// <summary>Opens the popup menu where the control is right-clicked.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            control.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) menu.ShowPopup(control.PointToScreen(e.Location)); };
        }
        public BarItemLinkCollection PageHeaderItemLinks { get { return pageHeaderItemLinks; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public RibbonQuickAccessToolbar Toolbar { get { return toolbar; } }
        public RibbonEmptyAreaImageOptions EmptyAreaImageOptions { get { return emptyAreaImageOptions; } }
        public BarButtonItem ExpandCollapseItem { get { return expandCollapseItem; } }
        public RibbonSearchEditItem SearchEditItem { get { return searchEditItem; } }
        public RibbonStatusBar StatusBar { get; set; }
        public BarAndDockingController Controller { get; set; }
        public int MaxItemId { get; set; }
        public int OptionsMenuMinWidth { get; set; }
        public string ApplicationButtonKeyTip { get; set; }
        public Bitmap ApplicationIcon { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        internal ApplicationMenu ApplicationMenu { get; set; }

        public string ApplicationButtonText { get { return applicationButtonText; } set { applicationButtonText = value; RequestRefresh(); } }
        public DefaultBoolean ShowApplicationButton { get { return showApplicationButton; } set { showApplicationButton = value; RequestRefresh(); } }
        public ShowPageHeadersMode ShowPageHeadersMode { get { return showPageHeadersMode; } set { showPageHeadersMode = value; RequestRefresh(); } }

        /// <summary>The pages in header order: the ribbon's own, then those of its visible categories.</summary>
        internal IEnumerable<RibbonPage> AllPages
        {
            get { return pages.Concat(pageCategories.Where(c => c.Visible).SelectMany(c => c.Pages)); }
        }

        /// <summary>The page whose groups show; a page that is no longer on the ribbon gives way to the first visible page.</summary>
        public RibbonPage SelectedPage
        {
            get
            {
                if (selectedPage == null || !selectedPage.Visible || !AllPages.Contains(selectedPage))
                    selectedPage = AllPages.FirstOrDefault(p => p.Visible);
                return selectedPage;
            }
            set
            {
                selectedPage = value;
                RequestRefresh();
            }
        }

        public void BeginInit() { initCount++; }
        public void EndInit() { if (--initCount == 0) RequestRefresh(); }

        void IDXMenuManager.ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) { menu.ShowPopup(control, pos); }

        public override void Refresh()
        {
            RefreshView();
            base.Refresh();
        }

        /// <summary>Shows the pages and groups again, once the current changes are done.</summary>
        internal void RequestRefresh()
        {
            if (initCount > 0 || refreshPosted || !IsHandleCreated) return;
            refreshPosted = true;
            BeginInvoke(new Action(RefreshView));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RefreshView();
        }

        void RefreshView()
        {
            refreshPosted = false;
            RibbonPage selected = SelectedPage;
            headerStrip.SuspendLayout();
            pageStrip.SuspendLayout();
            Clear(headerStrip.Items);
            if (ApplicationMenu != null && showApplicationButton != DefaultBoolean.False)
            {
                var appButton = new ToolStripDropDownButton(string.IsNullOrEmpty(applicationButtonText) ? "File" : applicationButtonText) { ShowDropDownArrow = false };
                appButton.DropDownItems.Add(new ToolStripSeparator());
                appButton.DropDownOpening += (s, e) => ApplicationMenu.Fill(appButton.DropDownItems);
                headerStrip.Items.Add(appButton);
            }
            if (showPageHeadersMode != ShowPageHeadersMode.Hide)
            {
                foreach (RibbonPage page in AllPages.Where(p => p.Visible))
                {
                    RibbonPage target = page;
                    var header = new ToolStripButton(page.Text) { Checked = page == selected };
                    if (page.Category != null && !page.Category.Color.IsEmpty) header.BackColor = page.Category.Color;
                    header.Click += (s, e) => SelectedPage = target;
                    headerStrip.Items.Add(header);
                }
            }
            headerStrip.Items.AddRange(BarViews.CreateViews(pageHeaderItemLinks, false).ToArray());
            Clear(pageStrip.Items);
            if (selected != null)
            {
                foreach (RibbonPageGroup group in selected.Groups.Where(g => g.Visible))
                {
                    if (pageStrip.Items.Count > 0) pageStrip.Items.Add(new ToolStripSeparator());
                    if (!string.IsNullOrEmpty(group.Text)) pageStrip.Items.Add(new ToolStripLabel(group.Text) { ForeColor = SystemColors.GrayText });
                    foreach (ToolStripItem view in BarViews.CreateViews(group.ItemLinks, false))
                    {
                        if (!group.Enabled) view.Enabled = false;
                        pageStrip.Items.Add(view);
                    }
                }
            }
            headerStrip.ResumeLayout();
            pageStrip.ResumeLayout();
            Height = headerStrip.PreferredSize.Height + pageStrip.PreferredSize.Height;
        }

        static void Clear(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items.Cast<ToolStripItem>().ToArray())
            {
                items.Remove(item);
                item.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) manager.Dispose();
            base.Dispose(disposing);
        }
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        internal RibbonPageCollection(RibbonControl ribbon, RibbonPageCategory category) { Ribbon = ribbon; Category = category; }

        internal RibbonControl Ribbon { get; set; }
        internal RibbonPageCategory Category { get; private set; }

        public void AddRange(RibbonPage[] pages) { foreach (RibbonPage page in pages) Add(page); }

        protected override void InsertItem(int index, RibbonPage page)
        {
            // A page belongs to one collection: adding it elsewhere moves it.
            if (page.Collection != null && page.Collection != this) page.Collection.Remove(page);
            base.InsertItem(Math.Min(index, Count), page);
            page.Collection = this;
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Collection = null;
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (RibbonPage page in this) page.Collection = null;
            base.ClearItems();
            Changed();
        }

        internal void Changed()
        {
            RibbonControl ribbon = Category == null ? Ribbon : Category.Ribbon;
            if (ribbon != null) ribbon.RequestRefresh();
        }
    }

    public class RibbonPage : Component
    {
        readonly RibbonPageGroupCollection groups;
        string text = string.Empty;
        bool visible = true;

        public RibbonPage() { groups = new RibbonPageGroupCollection(this); }

        public RibbonPageGroupCollection Groups { get { return groups; } }
        public RibbonPageCollection Collection { get; internal set; }
        public RibbonPageCategory Category { get { return Collection == null ? null : Collection.Category; } }
        public RibbonControl Ribbon { get { return Collection == null ? null : Category == null ? Collection.Ribbon : Category.Ribbon; } }
        public string Name { get; set; }
        public string KeyTip { get; set; }
        public int MergeOrder { get; set; }
        public object Tag { get; set; }

        public string Text { get { return text; } set { text = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }

        internal void Changed() { if (Collection != null) Collection.Changed(); }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        readonly RibbonPage page;
        internal RibbonPageGroupCollection(RibbonPage page) { this.page = page; }

        public void AddRange(RibbonPageGroup[] groups) { foreach (RibbonPageGroup group in groups) Add(group); }

        protected override void InsertItem(int index, RibbonPageGroup group)
        {
            // As in the library, a group merged into another page stays listed on its own page too (a module's
            // page is merged group by group while its groups are enumerated).
            base.InsertItem(Math.Min(index, Count), group);
            group.Page = page;
            page.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Page = null;
            base.RemoveItem(index);
            page.Changed();
        }

        protected override void ClearItems()
        {
            foreach (RibbonPageGroup group in this) group.Page = null;
            base.ClearItems();
            page.Changed();
        }
    }

    public class RibbonPageGroup : Component
    {
        readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        string text = string.Empty;
        bool visible = true, enabled = true;

        public RibbonPageGroup() { itemLinks.CollectionChanged += (s, e) => Changed(); }
        public RibbonPageGroup(string text) : this() { this.text = text; }

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public RibbonPage Page { get; internal set; }
        public RibbonControl Ribbon { get { return Page == null ? null : Page.Ribbon; } }
        public string Name { get; set; }
        public string KeyTip { get; set; }
        public int MergeOrder { get; set; }
        public object Tag { get; set; }
        public bool AllowTextClipping { get; set; }
        public bool ShowCaptionButton { get; set; }
        public DefaultBoolean CaptionButtonVisible { get; set; }
        public SuperToolTip SuperTip { get; set; }

        public string Text { get { return text; } set { text = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }

        void Changed() { if (Page != null) Page.Changed(); }
    }

    public class RibbonPageCategoryCollection : Collection<RibbonPageCategory>
    {
        readonly RibbonControl ribbon;
        internal RibbonPageCategoryCollection(RibbonControl ribbon) { this.ribbon = ribbon; }

        public void AddRange(RibbonPageCategory[] categories) { foreach (RibbonPageCategory category in categories) Add(category); }

        protected override void InsertItem(int index, RibbonPageCategory category)
        {
            base.InsertItem(index, category);
            category.Ribbon = ribbon;
            ribbon.RequestRefresh();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Ribbon = null;
            base.RemoveItem(index);
            ribbon.RequestRefresh();
        }

        protected override void ClearItems()
        {
            foreach (RibbonPageCategory category in this) category.Ribbon = null;
            base.ClearItems();
            ribbon.RequestRefresh();
        }
    }

    /// <summary>A group of contextual pages, shown after the ribbon's own pages in its color.</summary>
    public class RibbonPageCategory : Component
    {
        readonly RibbonPageCollection pages;
        readonly AppearanceObject appearance = new AppearanceObject();
        string text = string.Empty;
        Color color;
        bool visible = true;

        public RibbonPageCategory() { pages = new RibbonPageCollection(null, this); }

        public RibbonPageCollection Pages { get { return pages; } }
        public RibbonControl Ribbon { get; internal set; }
        public AppearanceObject Appearance { get { return appearance; } }
        public string Name { get; set; }

        public string Text { get { return text; } set { text = value; pages.Changed(); } }
        public Color Color { get { return color; } set { color = value; pages.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; pages.Changed(); } }
    }

    /// <summary>The ribbon's status bar: a status strip that shows its links.</summary>
    public class RibbonStatusBar : StatusStrip
    {
        readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();

        public RibbonStatusBar()
        {
            itemLinks.CollectionChanged += (s, e) => BarViews.Fill(Items, itemLinks, false);
        }

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public RibbonControl Ribbon { get; set; }
    }

    /// <summary>The menu of the ribbon's application button.</summary>
    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu() { }
        public ApplicationMenu(IContainer container) : base(container) { }

        public MenuDrawMode MenuDrawMode { get; set; }

        public override RibbonControl Ribbon
        {
            get { return base.Ribbon; }
            set
            {
                base.Ribbon = value;
                if (value != null)
                {
                    value.ApplicationMenu = this;
                    value.RequestRefresh();
                }
            }
        }
    }

    /// <summary>A form that hosts a ribbon.</summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
    }
}
