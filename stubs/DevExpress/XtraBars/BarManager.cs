// Stand-in for DevExpress (DevExpress.XtraBars): the bar manager of a form, its bars, dock controls and popups. Each
// bar shows as a WinForms tool strip (the main menu as a menu strip) in the form's bar dock control of its side; a
// popup menu shows its links as a context menu strip, a popup control container its controls in a drop-down.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        readonly BarsCollection bars;
        readonly BarManagerItems items;
        readonly Collection<BarDockControl> dockControls = new Collection<BarDockControl>();
        readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        internal readonly List<ToolStripDropDown> openPopups = new List<ToolStripDropDown>();
        Control form;
        int initCount;

        public BarManager()
        {
            bars = new BarsCollection(this);
            items = new BarManagerItems(this);
        }

        public BarManager(IContainer container) : this() { if (container != null) container.Add(this); }

        public BarsCollection Bars { get { return bars; } }
        public BarManagerItems Items { get { return items; } }
        public Collection<BarDockControl> DockControls { get { return dockControls; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public object Images { get; set; }
        public int MaxItemId { get; set; }
        public Bar MainMenu { get; set; }
        public DockManager DockManager { get; set; }

        /// <summary>The form (or user control) whose dock controls show the bars.</summary>
        public Control Form
        {
            get { return form; }
            set { form = value; ShowBars(); }
        }

        public void BeginInit() { initCount++; }
        public void EndInit() { if (--initCount == 0) ShowBars(); }

        /// <summary>Closes the popup menus and popup containers this manager has open.</summary>
        public void CloseMenus()
        {
            foreach (ToolStripDropDown popup in openPopups.ToArray()) popup.Close();
        }

        void IDXMenuManager.ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) { menu.ShowPopup(control, pos); }

        internal void ShowBars()
        {
            if (form == null || initCount > 0) return;
            foreach (Bar bar in bars) bar.Show(this);
        }

        /// <summary>Where a bar of this dock style goes: the form's dock control of that side, or the form.</summary>
        internal Control GetHost(BarDockStyle dockStyle)
        {
            // None and Standalone both go to the top dock control here, as Top does. In DevExpress
            // a None bar floats, and a Standalone bar goes into the standalone dock control set
            // for it.
            DockStyle side = dockStyle == BarDockStyle.Left ? DockStyle.Left : dockStyle == BarDockStyle.Right ? DockStyle.Right
                : dockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top;
            return (Control)dockControls.FirstOrDefault(d => d.Dock == side) ?? form;
        }
    }

    public class BarManagerItems : Collection<BarItem>
    {
        readonly BarManager manager;
        internal BarManagerItems(BarManager manager) { this.manager = manager; }

        public void AddRange(BarItem[] items) { foreach (BarItem item in items) Add(item); }

        protected override void InsertItem(int index, BarItem item)
        {
            item.Manager = manager;
            base.InsertItem(index, item);
        }
    }

    public class BarsCollection : Collection<Bar>
    {
        readonly BarManager manager;
        internal BarsCollection(BarManager manager) { this.manager = manager; }

        public void AddRange(Bar[] bars) { foreach (Bar bar in bars) Add(bar); }

        protected override void InsertItem(int index, Bar bar)
        {
            base.InsertItem(index, bar);
            bar.Manager = manager;
            manager.ShowBars();
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A tool bar, shown as a tool strip (a menu strip for the manager's main menu).</summary>
    public class Bar
    {
        readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        readonly LinksInfo linksPersistInfo;
        readonly BarOptions optionsBar = new BarOptions();
        readonly AppearanceObject appearance = new AppearanceObject();
        ToolStrip strip;
        bool visible = true;
        string text;

        public Bar()
        {
            linksPersistInfo = new LinksInfo(itemLinks);
            itemLinks.CollectionChanged += (s, e) => { if (strip != null) FillStrip(); };
            appearance.Changed += (s, e) => { if (strip != null) strip.BackColor = appearance.BackColor; };
        }

        public BarManager Manager { get; internal set; }
        public string BarName { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarDockStyle DockStyle { get; set; }
        /// <summary>
        /// DockCol, DockRow, CanDockStyle and OptionsBar only hold values in this stub, and the
        /// strips stack in the order they are added. DevExpress orders docked bars by DockRow and
        /// DockCol.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarOptions OptionsBar { get { return optionsBar; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }

        public string Text
        {
            get { return text; }
            set { text = value; if (strip != null) strip.Text = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (strip == null) return;
                strip.Visible = value;
                Relayout(strip.Parent as BarDockControl);
            }
        }

        internal void Show(BarManager manager)
        {
            if (strip != null) return;
            Control host = manager.GetHost(DockStyle);
            if (host == null) return;
            strip = manager.MainMenu == this ? new MenuStrip() : new ToolStrip();
            strip.Tag = this;
            strip.Text = text;
            strip.Visible = visible;
            strip.Dock = DockStyle == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left
                : DockStyle == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right
                : DockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Top;
            // Only the appearance's BackColor reaches the strip in this stub. DevExpress also
            // applies the bar appearance's font and fore color.
            if (!appearance.BackColor.IsEmpty) strip.BackColor = appearance.BackColor;
            FillStrip();
            host.Controls.Add(strip);
            Relayout(host as BarDockControl);
        }

        void FillStrip()
        {
            strip.SuspendLayout();
            BarViews.Fill(strip.Items, itemLinks, false);
            strip.ResumeLayout();
        }

        static void Relayout(BarDockControl dockControl)
        {
            if (dockControl != null) dockControl.Relayout();
        }
    }

    /// <summary>One side of a form that holds the bars docked there; it takes the size of its visible bars.</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }

        internal void Relayout()
        {
            bool horizontal = Dock == DockStyle.Top || Dock == DockStyle.Bottom;
            // A bar's own Visible, as its strip reads false until the form shows.
            int size = Controls.Cast<Control>().Where(c => !(c.Tag is Bar) || ((Bar)c.Tag).Visible)
                .Sum(c => horizontal ? c.PreferredSize.Height : c.PreferredSize.Width);
            if (horizontal) Height = size; else Width = size;
        }
    }

    /// <summary>A dock control placed by the designer wherever the form wants its bars.</summary>
    public class StandaloneBarDockControl : BarDockControl { }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        readonly UserLookAndFeel lookAndFeel;
        readonly BarPropertiesBar propertiesBar = new BarPropertiesBar();

        public BarAndDockingController() { lookAndFeel = new UserLookAndFeel(this); }
        public BarAndDockingController(IContainer container) : this() { if (container != null) container.Add(this); }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public BarPropertiesBar PropertiesBar { get { return propertiesBar; } }

        /// <summary>
        /// These are empty in this stub, so the controller's look and feel and glyph sizes are
        /// stored but never applied to bars or dock panels, as they are in DevExpress.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarPropertiesBar
    {
        public Size DefaultGlyphSize { get; set; }
        public Size DefaultLargeGlyphSize { get; set; }
    }

    /// <summary>The links of a popup menu and how they show: as a context menu strip.</summary>
    public class PopupMenuBase : Component, ISupportInitialize
    {
        readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        readonly LinksInfo linksPersistInfo;
        ContextMenuStrip strip;

        public PopupMenuBase() { linksPersistInfo = new LinksInfo(itemLinks); }

        public event EventHandler Popup;

        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public virtual RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
        public bool Visible { get { return strip != null && strip.Visible; } }

        public BarItemLink AddItem(BarItem item) { return itemLinks.Add(item); }
        public void AddItems(params BarItem[] items) { itemLinks.AddRange(items); }
        public void ClearLinks() { itemLinks.Clear(); }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Raises Popup, then shows the links at a point of the screen.</summary>
        public void ShowPopup(Point point)
        {
            HidePopup();
            Popup?.Invoke(this, EventArgs.Empty);
            var menu = new ContextMenuStrip();
            BarViews.Fill(menu.Items, itemLinks, true);
            if (menu.Items.Count == 0)
            {
                menu.Dispose();
                return;
            }
            strip = menu;
            if (Manager != null) Manager.openPopups.Add(menu);
            menu.Closed += (s, e) =>
            {
                if (Manager != null) Manager.openPopups.Remove(menu);
                if (strip == menu) strip = null;
                // Disposed after the clicked item has raised its click.
                Application.Idle += DisposeLater;
                void DisposeLater(object sender, EventArgs args)
                {
                    Application.Idle -= DisposeLater;
                    menu.Dispose();
                }
            };
            menu.Show(point);
        }

        public void HidePopup() { if (strip != null) strip.Close(); }

        /// <summary>Fills a drop-down (of a drop-down button) with the links, raising Popup first.</summary>
        internal void Fill(ToolStripItemCollection items)
        {
            Popup?.Invoke(this, EventArgs.Empty);
            BarViews.Fill(items, itemLinks, true);
        }
    }

    public class PopupMenu : PopupMenuBase, IDXDropDownControl
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { if (container != null) container.Add(this); }
        public PopupMenu(BarManager manager) { Manager = manager; }

        void IDXDropDownControl.Show(IDXMenuManager manager, Control control, Point pos) { ShowPopup(control.PointToScreen(pos)); }
        void IDXDropDownControl.Hide() { HidePopup(); }
    }

    /// <summary>A panel whose controls pop up under a point, closing when the user clicks elsewhere.</summary>
    public class PopupControlContainer : PanelControl
    {
        ToolStripDropDown dropDown;

        public BarManager Manager { get; set; }
        public bool CloseOnLostFocus { get; set; }
        public bool CloseOnOuterMouseClick { get; set; }

        public void ShowPopup(Point point)
        {
            if (dropDown == null)
            {
                // AutoClose is read from the two Close options only when the drop-down is first
                // made, so later changes to them have no effect in this stub.
                dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = CloseOnOuterMouseClick || CloseOnLostFocus };
                dropDown.Items.Add(new ToolStripControlHost(this) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty });
                dropDown.Closed += (s, e) => { if (Manager != null) Manager.openPopups.Remove(dropDown); };
            }
            Visible = true;
            dropDown.Items[0].Size = Size;
            if (Manager != null) Manager.openPopups.Add(dropDown);
            dropDown.Show(point);
        }

        public void HidePopup() { if (dropDown != null) dropDown.Close(); }
    }
}
