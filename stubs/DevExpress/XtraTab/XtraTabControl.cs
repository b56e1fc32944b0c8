// Stand-in for DevExpress (DevExpress.XtraTab): a tab control drawn on a Control. It keeps its pages
// (hidden pages stay in TabPages), paints their headers on the chosen side (with close and custom header
// buttons), shows the selected page in the client area and raises SelectedPageChanging and
// SelectedPageChanged when another page is chosen by a click, the keyboard or code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab.Buttons;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    public enum TabOrientation { Default, Horizontal, Vertical }
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders, InActiveTabPageHeaderAndOnMouseHover, InAllTabPagesAndTabControlHeader, InTabControlHeader }
    public enum PinPageButtonShowMode { Default, InActiveTabPageHeader, InActiveTabPageHeaderAndOnMouseHover, InAllTabPageHeaders }
    [Flags] public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }
    public enum TabButtonShowMode { Default, Always, WhenNeeded, Never }
    public enum TabPageImagePosition { None, Near, Far, Center }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    /// <summary>A page of a tab control: a panel shown while it is the selected page.</summary>
    [ToolboxItem(false)]
    public class XtraTabPage : XtraScrollableControl
    {
        bool pageVisible = true, pageEnabled = true;
        Image image;
        string tooltip = string.Empty;

        public XtraTabPage() { Visible = false; AutoScroll = false; BackColor = SystemColors.Window; }

        /// <summary>The tab control that holds the page; null until it is added to one.</summary>
        public XtraTabControl TabControl { get; internal set; }

        public override string Text { get { return base.Text; } set { base.Text = value; TabControl?.Invalidate(); } }
        public bool PageVisible { get { return pageVisible; } set { if (pageVisible == value) return; pageVisible = value; TabControl?.OnPageVisibilityChanged(this); } }
        public bool PageEnabled { get { return pageEnabled; } set { pageEnabled = value; TabControl?.Invalidate(); } }
        public Image Image { get { return image; } set { image = value; TabControl?.Invalidate(); } }
        public string Tooltip { get { return tooltip; } set { tooltip = value ?? string.Empty; } }
        public string TooltipTitle { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public int TabPageWidth { get; set; }
        public XtraTabPageImageOptions ImageOptions { get { return new XtraTabPageImageOptions(this); } }
    }

    /// <summary>The page's image, as the designer sets it.</summary>
    public class XtraTabPageImageOptions
    {
        readonly XtraTabPage page;
        internal XtraTabPageImageOptions(XtraTabPage page) { this.page = page; }
        public Image Image { get { return page.Image; } set { page.Image = value; } }
    }

    /// <summary>The pages of a tab control, in header order; the first added page is selected.</summary>
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>, IList
    {
        readonly List<XtraTabPage> pages = new List<XtraTabPage>();
        readonly XtraTabControl owner;

        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        public int Count { get { return pages.Count; } }
        public XtraTabPage this[int index] { get { return pages[index]; } }
        public XtraTabPage this[string name] { get { return pages.FirstOrDefault(p => p.Name == name); } }

        public XtraTabPage Add() { return Add(string.Empty); }
        public XtraTabPage Add(string text) { var page = new XtraTabPage { Text = text }; Add(page); return page; }
        public void Add(XtraTabPage page) { Insert(pages.Count, page); }
        public void AddRange(XtraTabPage[] range) { foreach (var page in range) Add(page); }

        public void Insert(int index, XtraTabPage page)
        {
            if (page == null || pages.Contains(page)) return;
            page.TabControl?.TabPages.Remove(page);
            pages.Insert(Math.Max(0, Math.Min(index, pages.Count)), page);
            owner.OnPageAdded(page);
        }

        public void Remove(XtraTabPage page)
        {
            int index = pages.IndexOf(page);
            if (index < 0) return;
            pages.RemoveAt(index);
            owner.OnPageRemoved(page, index);
        }

        public void RemoveAt(int index) { Remove(pages[index]); }

        public void Clear()
        {
            foreach (var page in pages.ToList()) Remove(page);
        }

        /// <summary>Moves a page to another header position.</summary>
        public void Move(int newPosition, XtraTabPage page)
        {
            if (!pages.Remove(page)) return;
            pages.Insert(Math.Max(0, Math.Min(newPosition, pages.Count)), page);
            owner.Invalidate();
        }

        public bool Contains(XtraTabPage page) { return pages.Contains(page); }
        public int IndexOf(XtraTabPage page) { return pages.IndexOf(page); }

        public IEnumerator<XtraTabPage> GetEnumerator() { return pages.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        #region IList
        object IList.this[int index] { get { return pages[index]; } set { throw new NotSupportedException(); } }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        int IList.Add(object value) { Add((XtraTabPage)value); return IndexOf((XtraTabPage)value); }
        bool IList.Contains(object value) { return value is XtraTabPage && Contains((XtraTabPage)value); }
        int IList.IndexOf(object value) { return value is XtraTabPage ? IndexOf((XtraTabPage)value) : -1; }
        void IList.Insert(int index, object value) { Insert(index, (XtraTabPage)value); }
        void IList.Remove(object value) { if (value is XtraTabPage) Remove((XtraTabPage)value); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)pages).CopyTo(array, index); }
        #endregion
    }

    /// <summary>Gives code the tab control's view info (where its header buttons are).</summary>
    public interface IXtraTab
    {
        BaseTabControlViewInfo ViewInfo { get; }
    }

    public class XtraTabControl : Control, IXtraTab, ISupportInitialize
    {
        static readonly object selectedPageChanged = new object(), selectedPageChanging = new object(), closeButtonClick = new object(),
            customHeaderButtonClick = new object(), headerButtonClick = new object();

        readonly XtraTabPageCollection pages;
        readonly UserLookAndFeel lookAndFeel;
        readonly AppearanceObject appearance = new AppearanceObject();
        readonly CustomHeaderButtonCollection customHeaderButtons = new CustomHeaderButtonCollection();
        readonly SkinTabControlViewInfo viewInfo;
        XtraTabPage selectedPage;
        int updateCount;
        TabHeaderLocation headerLocation;
        TabOrientation headerOrientation;
        DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            pages = new XtraTabPageCollection(this);
            lookAndFeel = new UserLookAndFeel(this);
            viewInfo = new SkinTabControlViewInfo(this);
            customHeaderButtons.Changed += (s, e) => LayoutPages();
            appearance.Changed += (s, e) => Invalidate();
        }

        protected override Size DefaultSize { get { return new Size(300, 200); } }

        public XtraTabPageCollection TabPages { get { return pages; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public CustomHeaderButtonCollection CustomHeaderButtons { get { return customHeaderButtons; } }
        public TabHeaderLocation HeaderLocation { get { return headerLocation; } set { headerLocation = value; LayoutPages(); } }
        public TabOrientation HeaderOrientation { get { return headerOrientation; } set { headerOrientation = value; LayoutPages(); } }
        public DefaultBoolean ShowTabHeader { get { return showTabHeader; } set { showTabHeader = value; LayoutPages(); } }
        public DefaultBoolean MultiLine { get; set; }
        public DefaultBoolean HeaderAutoFill { get; set; }
        public int FirstVisiblePageIndex { get; set; }
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public PinPageButtonShowMode PinPageButtonShowMode { get; set; }
        public TabButtons HeaderButtons { get; set; } = TabButtons.Default;
        public TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public TabPageImagePosition PageImagePosition { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public BorderStyles BorderStylePage { get; set; }
        public object Images { get; set; }

        BaseTabControlViewInfo IXtraTab.ViewInfo { get { return viewInfo; } }

        #region events
        public event TabPageChangedEventHandler SelectedPageChanged { add { Events.AddHandler(selectedPageChanged, value); } remove { Events.RemoveHandler(selectedPageChanged, value); } }
        public event TabPageChangingEventHandler SelectedPageChanging { add { Events.AddHandler(selectedPageChanging, value); } remove { Events.RemoveHandler(selectedPageChanging, value); } }
        /// <summary>A page's close button was clicked; the arguments are ClosePageButtonEventArgs.</summary>
        public event EventHandler CloseButtonClick { add { Events.AddHandler(closeButtonClick, value); } remove { Events.RemoveHandler(closeButtonClick, value); } }
        public event CustomHeaderButtonEventHandler CustomHeaderButtonClick { add { Events.AddHandler(customHeaderButtonClick, value); } remove { Events.RemoveHandler(customHeaderButtonClick, value); } }
        #endregion

        #region pages
        /// <summary>The shown page; setting it raises SelectedPageChanging (which may cancel) and SelectedPageChanged.</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return selectedPage; }
            set
            {
                if (value == selectedPage || (value != null && (!pages.Contains(value) || !value.PageVisible))) return;
                var changing = new TabPageChangingEventArgs(selectedPage, value);
                (Events[selectedPageChanging] as TabPageChangingEventHandler)?.Invoke(this, changing);
                if (changing.Cancel) return;
                var previous = selectedPage;
                selectedPage = value;
                LayoutPages();
                if (value != null) { value.Visible = true; value.BringToFront(); }
                if (previous != null && previous != value) previous.Visible = false;
                (Events[selectedPageChanged] as TabPageChangedEventHandler)?.Invoke(this, new TabPageChangedEventArgs(previous, value));
            }
        }

        public int SelectedTabPageIndex
        {
            get { return selectedPage == null ? -1 : pages.IndexOf(selectedPage); }
            set { if (value >= 0 && value < pages.Count) SelectedTabPage = pages[value]; }
        }

        internal void OnPageAdded(XtraTabPage page)
        {
            page.TabControl = this;
            page.Visible = false;
            if (!Controls.Contains(page)) Controls.Add(page);
            if (selectedPage == null && page.PageVisible && updateCount == 0) SelectedTabPage = page;
            LayoutPages();
        }

        internal void OnPageRemoved(XtraTabPage page, int index)
        {
            Controls.Remove(page);
            page.TabControl = null;
            if (page == selectedPage)
            {
                selectedPage = null;
                var next = pages.Where(p => p.PageVisible).Skip(Math.Max(0, index - 1)).FirstOrDefault() ?? pages.FirstOrDefault(p => p.PageVisible);
                if (next != null) SelectedTabPage = next;
                else (Events[selectedPageChanged] as TabPageChangedEventHandler)?.Invoke(this, new TabPageChangedEventArgs(page, null));
            }
            LayoutPages();
        }

        internal void OnPageVisibilityChanged(XtraTabPage page)
        {
            if (!page.PageVisible && page == selectedPage)
            {
                var next = pages.FirstOrDefault(p => p.PageVisible && p != page);
                page.Visible = false;
                selectedPage = null;
                if (next != null) SelectedTabPage = next;
            }
            else if (page.PageVisible && selectedPage == null) SelectedTabPage = page;
            LayoutPages();
        }
        #endregion

        #region layout and painting
        bool IsVertical { get { return headerLocation == TabHeaderLocation.Left || headerLocation == TabHeaderLocation.Right; } }
        bool ShowsHeader { get { return showTabHeader != DefaultBoolean.False; } }
        int HeaderSize { get { return ShowsHeader ? (IsVertical && headerOrientation != TabOrientation.Vertical ? HeaderWidthVertical : Font.Height + 10) : 0; } }
        int HeaderWidthVertical { get { return Math.Max(60, pages.Where(p => p.PageVisible).Select(p => TextRenderer.MeasureText(p.Text, Font).Width + 16).DefaultIfEmpty(60).Max()); } }

        /// <summary>The area the selected page fills.</summary>
        public Rectangle PageClientBounds
        {
            get
            {
                var area = ClientRectangle;
                int size = HeaderSize;
                switch (headerLocation)
                {
                    case TabHeaderLocation.Bottom: area.Height -= size; break;
                    case TabHeaderLocation.Left: area.X += size; area.Width -= size; break;
                    case TabHeaderLocation.Right: area.Width -= size; break;
                    default: area.Y += size; area.Height -= size; break;
                }
                area.Inflate(-1, -1);
                return area;
            }
        }

        Rectangle HeaderArea
        {
            get
            {
                var area = ClientRectangle;
                int size = HeaderSize;
                switch (headerLocation)
                {
                    case TabHeaderLocation.Bottom: return new Rectangle(area.X, area.Bottom - size, area.Width, size);
                    case TabHeaderLocation.Left: return new Rectangle(area.X, area.Y, size, area.Height);
                    case TabHeaderLocation.Right: return new Rectangle(area.Right - size, area.Y, size, area.Height);
                    default: return new Rectangle(area.X, area.Y, area.Width, size);
                }
            }
        }

        bool ShowsCloseButton(XtraTabPage page)
        {
            switch (ClosePageButtonShowMode)
            {
                case ClosePageButtonShowMode.InAllTabPageHeaders:
                case ClosePageButtonShowMode.InAllTabPagesAndTabControlHeader: return page.ShowCloseButton;
                case ClosePageButtonShowMode.InActiveTabPageHeader:
                case ClosePageButtonShowMode.InActiveTabPageHeaderAndOnMouseHover: return page == selectedPage && page.ShowCloseButton;
            }
            return false;
        }

        /// <summary>The header rectangle of each visible page, and of each custom header button.</summary>
        internal List<KeyValuePair<XtraTabPage, Rectangle>> CalcHeaders(out List<KeyValuePair<EditorButton, Rectangle>> buttons)
        {
            var headers = new List<KeyValuePair<XtraTabPage, Rectangle>>();
            buttons = new List<KeyValuePair<EditorButton, Rectangle>>();
            if (!ShowsHeader) return headers;
            var area = HeaderArea;
            int buttonSize = Math.Max(16, area.Height - 6);
            int end = IsVertical ? area.Bottom : area.Right;
            foreach (EditorButton button in customHeaderButtons)
            {
                if (!button.Visible) continue;
                end -= buttonSize + 2;
                buttons.Add(new KeyValuePair<EditorButton, Rectangle>(button, IsVertical ? new Rectangle(area.X + 2, end, area.Width - 4, buttonSize) : new Rectangle(end, area.Y + 3, buttonSize, buttonSize)));
            }
            int pos = IsVertical ? area.Y + 2 : area.X + 2;
            foreach (var page in pages.Where(p => p.PageVisible))
            {
                int length = page.TabPageWidth > 0 ? page.TabPageWidth : TextRenderer.MeasureText(page.Text, Font).Width + 16 + (page.Image != null ? 20 : 0) + (ShowsCloseButton(page) ? 16 : 0);
                var rect = IsVertical && headerOrientation != TabOrientation.Vertical ? new Rectangle(area.X, pos, area.Width, Font.Height + 10) : IsVertical ? new Rectangle(area.X, pos, area.Width, length) : new Rectangle(pos, area.Y, length, area.Height);
                headers.Add(new KeyValuePair<XtraTabPage, Rectangle>(page, rect));
                pos += IsVertical ? rect.Height : rect.Width;
            }
            return headers;
        }

        static Rectangle CloseButtonBounds(Rectangle header) { return new Rectangle(header.Right - 16, header.Y + (header.Height - 12) / 2, 12, 12); }

        void LayoutPages()
        {
            if (updateCount > 0) return;
            var bounds = PageClientBounds;
            foreach (var page in pages) if (page.Bounds != bounds) page.Bounds = bounds;
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); if (updateCount == 0) { var bounds = PageClientBounds; foreach (var page in pages) if (page.Bounds != bounds) page.Bounds = bounds; } }
        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutPages(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            GridPainterFill(g, ClientRectangle);
            var page = PageClientBounds;
            ControlPaint.DrawBorder(g, Rectangle.Inflate(page, 1, 1), SystemColors.ControlDark, ButtonBorderStyle.Solid);
            List<KeyValuePair<EditorButton, Rectangle>> buttons;
            foreach (var header in CalcHeaders(out buttons))
            {
                bool selected = header.Key == selectedPage;
                var rect = header.Value;
                if (!selected) rect.Inflate(IsVertical ? -1 : 0, IsVertical ? 0 : -1);
                using (var back = new SolidBrush(selected ? SystemColors.Window : SystemColors.Control)) g.FillRectangle(back, rect);
                ControlPaint.DrawBorder(g, rect, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                var text = Rectangle.Inflate(rect, -6, 0);
                if (header.Key.Image != null)
                {
                    g.DrawImage(header.Key.Image, new Rectangle(text.X, text.Y + (text.Height - 16) / 2, 16, 16));
                    text.X += 20; text.Width -= 20;
                }
                if (ShowsCloseButton(header.Key))
                {
                    var close = CloseButtonBounds(header.Value);
                    using (var pen = new Pen(SystemColors.ControlDarkDark, 2)) { g.DrawLine(pen, close.X + 2, close.Y + 2, close.Right - 2, close.Bottom - 2); g.DrawLine(pen, close.Right - 2, close.Y + 2, close.X + 2, close.Bottom - 2); }
                    text.Width -= 16;
                }
                TextRenderer.DrawText(g, header.Key.Text, selected ? new Font(Font, FontStyle.Bold) : Font, text,
                    header.Key.PageEnabled ? SystemColors.ControlText : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            foreach (var button in buttons)
            {
                ControlPaint.DrawButton(g, button.Value, button.Key.Enabled ? ButtonState.Normal : ButtonState.Inactive);
                if (button.Key.Kind == ButtonPredefines.Combo || button.Key.Kind == ButtonPredefines.DropDown)
                {
                    int cx = button.Value.X + button.Value.Width / 2, cy = button.Value.Y + button.Value.Height / 2;
                    g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
                }
                else TextRenderer.DrawText(g, button.Key.Caption, Font, button.Value, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        void GridPainterFill(Graphics g, Rectangle bounds)
        {
            using (var brush = new SolidBrush(appearance.Options.UseBackColor ? appearance.BackColor : SystemColors.Control)) g.FillRectangle(brush, bounds);
        }
        #endregion

        #region input
        /// <summary>What lies at a point: a page header (Page), a close button, a custom header button.</summary>
        public XtraTabHitInfo CalcHitInfo(Point point)
        {
            var hit = new XtraTabHitInfo { HitPoint = point, HitTest = XtraTabHitTest.None };
            List<KeyValuePair<EditorButton, Rectangle>> buttons;
            foreach (var header in CalcHeaders(out buttons))
            {
                if (!header.Value.Contains(point)) continue;
                hit.Page = header.Key;
                hit.HitTest = ShowsCloseButton(header.Key) && CloseButtonBounds(header.Value).Contains(point) ? XtraTabHitTest.PageHeaderButtons : XtraTabHitTest.PageHeader;
                return hit;
            }
            foreach (var button in buttons) if (button.Value.Contains(point)) { hit.HitTest = XtraTabHitTest.PageHeaderButtons; hit.Button = button.Key; return hit; }
            if (PageClientBounds.Contains(point)) { hit.HitTest = XtraTabHitTest.PageClient; hit.Page = selectedPage; }
            else if (HeaderArea.Contains(point)) hit.HitTest = XtraTabHitTest.PageHeaders;
            return hit;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            var hit = CalcHitInfo(e.Location);
            if (hit.Button is CustomHeaderButton)
            {
                (Events[customHeaderButtonClick] as CustomHeaderButtonEventHandler)?.Invoke(this, new CustomHeaderButtonEventArgs((CustomHeaderButton)hit.Button, selectedPage));
                return;
            }
            if (hit.Page == null || hit.HitTest == XtraTabHitTest.PageClient) return;
            if (hit.HitTest == XtraTabHitTest.PageHeaderButtons)
            {
                (Events[closeButtonClick] as EventHandler)?.Invoke(this, new ViewInfo.ClosePageButtonEventArgs(hit.Page));
                return;
            }
            if (hit.Page.PageEnabled) SelectedTabPage = hit.Page;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Tab) || keyData == (Keys.Control | Keys.Shift | Keys.Tab))
            {
                var visible = pages.Where(p => p.PageVisible && p.PageEnabled).ToList();
                if (visible.Count > 1 && selectedPage != null)
                {
                    int index = visible.IndexOf(selectedPage) + ((keyData & Keys.Shift) != 0 ? -1 : 1);
                    SelectedTabPage = visible[(index + visible.Count) % visible.Count];
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region update
        public void BeginUpdate() { updateCount++; SuspendLayout(); }
        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0)
            {
                ResumeLayout(true);
                if (selectedPage == null) SelectedTabPage = pages.FirstOrDefault(p => p.PageVisible);
                LayoutPages();
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
        #endregion
    }
}

namespace DevExpress.XtraTab.Buttons
{
    /// <summary>A button a tab control shows beside its page headers.</summary>
    public class CustomHeaderButton : EditorButton
    {
        public CustomHeaderButton() { }
        public CustomHeaderButton(ButtonPredefines kind) : base(kind) { }
        public CustomHeaderButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, ImageLocation imageLocation, Image image,
            AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : base(kind, caption, width, enabled, visible, false, imageLocation, image, KeyShortcut.Empty, appearance, toolTip, tag, superTip, enableImageTransparency) { }
    }

    public class CustomHeaderButtonCollection : System.Collections.ObjectModel.Collection<CustomHeaderButton>
    {
        internal event EventHandler Changed;
        protected override void InsertItem(int index, CustomHeaderButton item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
        public void AddRange(CustomHeaderButton[] buttons) { foreach (var button in buttons) Add(button); }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    using DevExpress.XtraTab.Buttons;

    public class ClosePageButtonEventArgs : EventArgs
    {
        public ClosePageButtonEventArgs(XtraTabPage page) { Page = page; PrevPage = page; }
        public XtraTabPage Page { get; private set; }
        public XtraTabPage PrevPage { get; private set; }
    }

    public enum XtraTabHitTest { None, PageHeader, PageHeaders, PageHeaderButtons, PageClient }

    public class XtraTabHitInfo
    {
        public XtraTabHitTest HitTest { get; internal set; }
        public XtraTabPage Page { get; internal set; }
        public EditorButton Button { get; internal set; }
        public Point HitPoint { get; internal set; }
        public bool IsValid { get { return HitTest != XtraTabHitTest.None; } }
    }

    public class CustomHeaderButtonEventArgs : EventArgs
    {
        public CustomHeaderButtonEventArgs(CustomHeaderButton button, XtraTabPage activePage) { Button = button; ActivePage = activePage; }
        public CustomHeaderButton Button { get; private set; }
        public XtraTabPage ActivePage { get; private set; }
    }
    public delegate void CustomHeaderButtonEventHandler(object sender, CustomHeaderButtonEventArgs e);

    /// <summary>Where the header buttons of a tab control are.</summary>
    public class TabButtonsViewInfo
    {
        readonly XtraTabControl owner;
        internal TabButtonsViewInfo(XtraTabControl owner) { this.owner = owner; }
        public Rectangle GetButtonBounds(EditorButton button)
        {
            List<KeyValuePair<EditorButton, Rectangle>> buttons;
            owner.CalcHeaders(out buttons);
            return buttons.FirstOrDefault(b => b.Key == button).Value;
        }
    }

    public class TabHeaderViewInfo
    {
        internal TabHeaderViewInfo(XtraTabControl owner) { Buttons = new TabButtonsViewInfo(owner); }
        public TabButtonsViewInfo Buttons { get; private set; }
    }

    public class BaseTabControlViewInfo
    {
        internal BaseTabControlViewInfo(XtraTabControl owner) { HeaderInfo = new TabHeaderViewInfo(owner); }
        public TabHeaderViewInfo HeaderInfo { get; private set; }
    }

    public class SkinTabControlViewInfo : BaseTabControlViewInfo
    {
        internal SkinTabControlViewInfo(XtraTabControl owner) : base(owner) { }
    }
}
