// Stand-in for DevExpress (DevExpress.XtraNavBar): the navigation bar. It draws its groups one under another, each a
// caption with an expand button, and below an expanded group either its control container or its links; clicking
// a link raises LinkClicked on the item and on the bar, clicking the expand button expands or collapses the group.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Controls;

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum LinkSelectionModeType { None, OneInGroup, OneInControl, OneInGroupAndAllowAutoSelect }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);

    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup group) { Group = group; }
        public NavBarGroup Group { get; private set; }
    }

    /// <summary>What is under a point of the bar.</summary>
    public class NavBarHitInfo
    {
        public NavBarGroup Group { get; internal set; }
        public NavBarItemLink Link { get; internal set; }
        public bool InGroupCaption { get; internal set; }
        public bool InExpandButton { get; internal set; }
        public bool InLink { get { return Link != null; } }
    }

    public class NavBarItem
    {
        readonly AppearanceObject appearanceHotTracked = new AppearanceObject();

        public event NavBarLinkEventHandler LinkClicked;

        /// <summary>
        /// Never used when painting in this stub, unlike DevExpress, which applies it to the link
        /// under the mouse.
        /// </summary>
        public AppearanceObject AppearanceHotTracked { get { return appearanceHotTracked; } }

        public string Caption { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }

        internal void OnLinkClicked(NavBarItemLink link) { LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; internal set; }
        public string ItemName { get { return Item.Name; } set { Item.Name = value; } }
    }

    public class NavLinkCollection : Collection<NavBarItemLink>
    {
        readonly NavBarGroup group;
        internal NavLinkCollection(NavBarGroup group) { this.group = group; }

        public NavBarItemLink Add(NavBarItem item)
        {
            var link = new NavBarItemLink(item);
            Add(link);
            return link;
        }

        protected override void InsertItem(int index, NavBarItemLink link)
        {
            link.Group = group;
            base.InsertItem(index, link);
            group.Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            group.Changed();
        }
    }

    public class NavBarItemCollection : Collection<NavBarItem>
    {
        public void AddRange(NavBarItem[] items) { foreach (NavBarItem item in items) Add(item); }
    }

    public class NavBarGroupImageOptions
    {
        public Image SmallImage { get; set; }
    }

    /// <summary>The control that a group of ControlContainer style shows.</summary>
    public class NavBarGroupControlContainer : Panel
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        public NavBarGroupControlContainer() { appearance.Changed += (s, e) => { if (appearance.Options.UseBackColor) BackColor = appearance.BackColor; }; }
        public AppearanceObject Appearance { get { return appearance; } }
    }

    public class NavBarGroup
    {
        readonly NavLinkCollection itemLinks;
        readonly AppearanceObject appearance = new AppearanceObject();
        readonly NavBarGroupImageOptions imageOptions = new NavBarGroupImageOptions();
        bool expanded, visible = true;
        string caption;
        int groupClientHeight = 100;
        NavBarGroupControlContainer controlContainer;

        public NavBarGroup() { itemLinks = new NavLinkCollection(this); }

        public NavBarControl NavBar { get; internal set; }
        public NavLinkCollection ItemLinks { get { return itemLinks; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public NavBarGroupImageOptions ImageOptions { get { return imageOptions; } }
        public string Name { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// LargeImage and ImageOptions.SmallImage are stored but never drawn by this stub, while
        /// DevExpress shows group images.
        /// </summary>
        public Image LargeImage { get; set; }
        /// <summary>
        /// Only ControlContainer changes the layout here; every other style lists links as plain
        /// captions, without the icons DevExpress draws for them.
        /// </summary>
        public NavBarGroupStyle GroupStyle { get; set; }

        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public int GroupClientHeight { get { return groupClientHeight; } set { groupClientHeight = value; Changed(); } }

        public NavBarGroupControlContainer ControlContainer
        {
            get { return controlContainer; }
            set { controlContainer = value; Changed(); }
        }

        /// <summary>Expanding or collapsing raises the bar's GroupExpanded or GroupCollapsed.</summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                expanded = value;
                Changed();
                if (NavBar != null) NavBar.OnGroupExpandedChanged(this);
            }
        }

        /// <summary>A new item, added to the bar, and its link in this group.</summary>
        public NavBarItemLink AddItem()
        {
            var item = new NavBarItem();
            if (NavBar != null) NavBar.Items.Add(item);
            return itemLinks.Add(item);
        }

        internal void Changed() { if (NavBar != null) NavBar.LayoutChanged(); }
    }

    public class NavBarGroupCollection : Collection<NavBarGroup>
    {
        readonly NavBarControl navBar;
        internal NavBarGroupCollection(NavBarControl navBar) { this.navBar = navBar; }

        public NavBarGroup Add()
        {
            var group = new NavBarGroup();
            Add(group);
            return group;
        }

        public void AddRange(NavBarGroup[] groups) { foreach (NavBarGroup group in groups) Add(group); }

        protected override void InsertItem(int index, NavBarGroup group)
        {
            group.NavBar = navBar;
            base.InsertItem(index, group);
            navBar.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].NavBar = null;
            base.RemoveItem(index);
            navBar.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (NavBarGroup group in this) group.NavBar = null;
            base.ClearItems();
            navBar.LayoutChanged();
        }
    }

    public class OptionsNavPane
    {
        /// <summary>
        /// No option here is read by this stub, while in DevExpress they shape the navigation pane
        /// view.
        /// </summary>
        public ExpandButtonMode ExpandButtonMode { get; set; }
        public int ExpandedWidth { get; set; }
        public bool ShowExpandButton { get; set; }
        public bool ShowOverflowPanel { get; set; }
    }

    public class NavBarControl : Control, ISupportInitialize
    {
        const int CaptionHeight = 24, LinkHeight = 20, ButtonWidth = 20;
        readonly NavBarGroupCollection groups;
        readonly NavBarItemCollection items = new NavBarItemCollection();
        readonly OptionsNavPane optionsNavPane = new OptionsNavPane();
        readonly List<KeyValuePair<Rectangle, object>> layout = new List<KeyValuePair<Rectangle, object>>();

        public NavBarControl()
        {
            groups = new NavBarGroupCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = SystemColors.Window;
        }

        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarGroupEventHandler GroupExpanded;
        public event NavBarGroupEventHandler GroupCollapsed;

        public NavBarGroupCollection Groups { get { return groups; } }
        public NavBarItemCollection Items { get { return items; } }
        public OptionsNavPane OptionsNavPane { get { return optionsNavPane; } }
        public NavBarGroup ActiveGroup { get; set; }
        public NavBarItemLink SelectedLink { get; set; }
        /// <summary>
        /// Only stored: in this stub a click selects the clicked link in every mode, while
        /// DevExpress leaves links unselected when the mode is None.
        /// </summary>
        public LinkSelectionModeType LinkSelectionMode { get; set; }
        /// <summary>
        /// ContentButtonHint, EachGroupHasSelectedLink, ShowGroupHint, ShowLinkHint and View are
        /// stored but never read by this stub, while in DevExpress they change hints, selection and
        /// the painted view.
        /// </summary>
        public string ContentButtonHint { get; set; }
        public bool EachGroupHasSelectedLink { get; set; }
        public bool ShowGroupHint { get; set; }
        public bool ShowLinkHint { get; set; }
        public object View { get; set; }

        /// <summary>
        /// An empty body here, while DevExpress holds back layout updates until EndInit; this stub
        /// lays the bar out again on every change.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { LayoutChanged(); }

        /// <summary>Places the groups, links and containers again.</summary>
        public void LayoutChanged()
        {
            layout.Clear();
            int y = 0, width = ClientSize.Width;
            foreach (NavBarGroup group in groups)
            {
                bool shows = group.Visible;
                if (shows)
                {
                    layout.Add(new KeyValuePair<Rectangle, object>(new Rectangle(0, y, width, CaptionHeight), group));
                    y += CaptionHeight;
                }
                NavBarGroupControlContainer container = group.ControlContainer;
                if (container != null)
                {
                    bool containerShows = shows && group.Expanded && group.GroupStyle == NavBarGroupStyle.ControlContainer;
                    if (containerShows)
                    {
                        if (container.Parent != this) Controls.Add(container);
                        container.Bounds = new Rectangle(0, y, width, group.GroupClientHeight);
                        y += group.GroupClientHeight;
                    }
                    container.Visible = containerShows;
                }
                if (shows && group.Expanded && group.GroupStyle != NavBarGroupStyle.ControlContainer)
                {
                    foreach (NavBarItemLink link in group.ItemLinks)
                    {
                        layout.Add(new KeyValuePair<Rectangle, object>(new Rectangle(0, y, width, LinkHeight), link));
                        y += LinkHeight;
                    }
                }
            }
            Invalidate();
        }

        public NavBarHitInfo CalcHitInfo(Point point)
        {
            var hit = new NavBarHitInfo();
            foreach (KeyValuePair<Rectangle, object> entry in layout.Where(e => e.Key.Contains(point)))
            {
                hit.Group = entry.Value as NavBarGroup;
                hit.Link = entry.Value as NavBarItemLink;
                if (hit.Group != null)
                {
                    hit.InGroupCaption = true;
                    hit.InExpandButton = point.X >= entry.Key.Right - ButtonWidth;
                }
                else if (hit.Link != null) hit.Group = hit.Link.Group;
            }
            return hit;
        }

        internal void OnGroupExpandedChanged(NavBarGroup group)
        {
            var e = new NavBarGroupEventArgs(group);
            if (group.Expanded) GroupExpanded?.Invoke(this, e); else GroupCollapsed?.Invoke(this, e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            NavBarHitInfo hit = CalcHitInfo(e.Location);
            if (hit.InExpandButton) hit.Group.Expanded = !hit.Group.Expanded;
            if (hit.InLink)
            {
                SelectedLink = hit.Link;
                Invalidate();
                hit.Link.Item.OnLinkClicked(hit.Link);
                LinkClicked?.Invoke(this, new NavBarLinkEventArgs(hit.Link));
            }
            base.OnMouseClick(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (KeyValuePair<Rectangle, object> entry in layout)
            {
                Rectangle r = entry.Key;
                var group = entry.Value as NavBarGroup;
                if (group != null)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Control, r);
                    // Only the font of a group's Appearance is used in this stub, while DevExpress
                    // applies its colors as well.
                    Font font = group.Appearance.Font ?? Font;
                    TextRenderer.DrawText(e.Graphics, group.Caption, font, new Rectangle(r.X + 4, r.Y, r.Width - ButtonWidth - 4, r.Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    TextRenderer.DrawText(e.Graphics, group.Expanded ? "\u25B2" : "\u25BC", Font, new Rectangle(r.Right - ButtonWidth, r.Y, ButtonWidth, r.Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                }
                var link = entry.Value as NavBarItemLink;
                if (link != null)
                {
                    if (link == SelectedLink) e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
                    TextRenderer.DrawText(e.Graphics, link.Item.Caption, Font, new Rectangle(r.X + 12, r.Y, r.Width - 12, r.Height),
                        link == SelectedLink ? SystemColors.HighlightText : SystemColors.HotTrack, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>Names the look of a navigation bar (the skin's explorer bar).</summary>
    public class StandardSkinExplorerBarViewInfoRegistrator
    {
        public StandardSkinExplorerBarViewInfoRegistrator(string skinName) { SkinName = skinName; }
        public string SkinName { get; private set; }
    }
}
