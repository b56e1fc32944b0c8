// Stand-in for DevExpress (DevExpress.XtraTabbedMdi): shows the MDI children of its MdiParent as tabs. A
// header strip above the MDI client area has a tab for each child (its text and image, with a close
// button where asked); the children are shown maximized, and choosing a tab activates its child. With no
// MdiParent the children stay plain MDI windows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTab;

namespace DevExpress.XtraTabbedMdi
{
    public enum FloatPageDragMode { Default, Preview, FullWindow }

    /// <summary>The tab of one MDI child.</summary>
    public class XtraMdiTabPage
    {
        Image image;
        internal XtraMdiTabPage(XtraTabbedMdiManager manager, Form child) { Manager = manager; MdiChild = child; }
        public XtraTabbedMdiManager Manager { get; private set; }
        public Form MdiChild { get; private set; }
        public string Text { get { return MdiChild.Text; } }
        public Image Image { get { return image; } set { image = value; Manager.Invalidate(); } }
        public bool PageEnabled { get; set; } = true;
        public bool PageVisible { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        /// <summary>
        /// Stored but never shown in this stub, whereas DevExpress shows it as the tooltip of the
        /// page's tab header.
        /// </summary>
        public string Tooltip { get; set; }
    }

    public class MdiTabPageEventArgs : EventArgs
    {
        public MdiTabPageEventArgs(XtraMdiTabPage page) { Page = page; }
        public XtraMdiTabPage Page { get; private set; }
    }
    public delegate void MdiTabPageEventHandler(object sender, MdiTabPageEventArgs e);

    public class MdiTabPageCancelEventArgs : MdiTabPageEventArgs
    {
        public MdiTabPageCancelEventArgs(XtraMdiTabPage page) : base(page) { }
        public bool Cancel { get; set; }
    }

    public class XtraMdiTabPageCollection : IEnumerable<XtraMdiTabPage>
    {
        internal readonly List<XtraMdiTabPage> Items = new List<XtraMdiTabPage>();
        public int Count { get { return Items.Count; } }
        public XtraMdiTabPage this[int index] { get { return Items[index]; } }
        public XtraMdiTabPage this[Form child] { get { return Items.FirstOrDefault(p => p.MdiChild == child); } }
        public IEnumerator<XtraMdiTabPage> GetEnumerator() { return Items.ToList().GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class XtraTabbedMdiManager : Component
    {
        readonly XtraMdiTabPageCollection pages = new XtraMdiTabPageCollection();
        Form mdiParent;
        MdiClient client;
        TabStrip strip;

        public event MdiTabPageEventHandler PageAdded;
        public event MdiTabPageEventHandler PageRemoved;
        public event EventHandler SelectedPageChanged;
        /// <summary>Pages never float from this manager, so this is never raised.</summary>
        public event EventHandler FloatMDIChildActivated;

        public XtraTabbedMdiManager() { }
        public XtraTabbedMdiManager(IContainer container) { container?.Add(this); }

        public XtraMdiTabPageCollection Pages { get { return pages; } }
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        /// <summary>
        /// Only stored, because this stub draws no pin buttons, while DevExpress shows pin buttons
        /// in the tab headers as this mode asks.
        /// </summary>
        public PinPageButtonShowMode PinPageButtonShowMode { get; set; }
        /// <summary>
        /// HeaderButtons and HeaderButtonsShowMode are only stored. The strip here draws no header
        /// buttons, and with many tabs the headers run past its right edge. DevExpress instead
        /// shows scroll, close and page-list buttons in the header.
        /// </summary>
        public TabButtons HeaderButtons { get; set; } = TabButtons.Default;
        public TabButtonShowMode HeaderButtonsShowMode { get; set; }
        /// <summary>
        /// Ignored in this stub, where the strip is always docked at the top, whereas DevExpress
        /// places the tab headers on the side this names.
        /// </summary>
        public TabHeaderLocation HeaderLocation { get; set; }
        /// <summary>
        /// The float settings are only stored: no page ever floats in this stub. DevExpress lets a
        /// page float out of the parent when its header is dragged or double-clicked, as these
        /// settings allow.
        /// </summary>
        public DefaultBoolean FloatOnDrag { get; set; }
        public DefaultBoolean FloatOnDoubleClick { get; set; }
        public FloatPageDragMode FloatPageDragMode { get; set; }
        /// <summary>
        /// Only stored here, whereas DevExpress shows its document selector for switching pages
        /// when this is on.
        /// </summary>
        public DefaultBoolean UseDocumentSelector { get; set; }
        public DefaultBoolean ShowHeaderFocus { get; set; }

        public XtraMdiTabPage SelectedPage
        {
            get { var active = mdiParent?.ActiveMdiChild; return active == null ? null : pages[active]; }
            set { value?.MdiChild.Activate(); }
        }

        /// <summary>The MDI container whose children show as tabs; null shows them as plain MDI windows.</summary>
        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                if (mdiParent == value) return;
                Detach();
                mdiParent = value;
                Attach();
            }
        }

        void Attach()
        {
            if (mdiParent == null) return;
            if (!mdiParent.IsMdiContainer) mdiParent.IsMdiContainer = true;
            client = mdiParent.Controls.OfType<MdiClient>().FirstOrDefault();
            strip = new TabStrip(this) { Dock = DockStyle.Top, Visible = false };
            mdiParent.Controls.Add(strip);
            if (client != null) { strip.SendToBack(); client.BringToFront(); client.ControlAdded += OnChildAdded; client.ControlRemoved += OnChildRemoved; }
            mdiParent.MdiChildActivate += OnChildActivate;
            foreach (var child in mdiParent.MdiChildren) AddPage(child);
        }

        void Detach()
        {
            if (mdiParent == null) return;
            mdiParent.MdiChildActivate -= OnChildActivate;
            if (client != null) { client.ControlAdded -= OnChildAdded; client.ControlRemoved -= OnChildRemoved; }
            foreach (var page in pages.Items.ToList()) RemovePage(page.MdiChild);
            if (strip != null) { mdiParent.Controls.Remove(strip); strip.Dispose(); strip = null; }
            client = null;
        }

        void OnChildAdded(object sender, ControlEventArgs e) { var child = e.Control as Form; if (child != null) AddPage(child); }
        void OnChildRemoved(object sender, ControlEventArgs e) { var child = e.Control as Form; if (child != null) RemovePage(child); }

        void AddPage(Form child)
        {
            if (pages[child] != null) return;
            var page = new XtraMdiTabPage(this, child);
            pages.Items.Add(page);
            child.TextChanged += OnChildTextChanged;
            child.FormClosed += OnChildClosed;
            child.WindowState = FormWindowState.Maximized;
            PageAdded?.Invoke(this, new MdiTabPageEventArgs(page));
            UpdateStrip();
        }

        void RemovePage(Form child)
        {
            var page = pages[child];
            if (page == null) return;
            pages.Items.Remove(page);
            child.TextChanged -= OnChildTextChanged;
            child.FormClosed -= OnChildClosed;
            PageRemoved?.Invoke(this, new MdiTabPageEventArgs(page));
            UpdateStrip();
        }

        void OnChildTextChanged(object sender, EventArgs e) { Invalidate(); }
        void OnChildClosed(object sender, FormClosedEventArgs e) { RemovePage((Form)sender); }

        void OnChildActivate(object sender, EventArgs e)
        {
            var active = mdiParent?.ActiveMdiChild;
            if (active != null && pages[active] == null) AddPage(active);
            if (active != null && active.WindowState != FormWindowState.Maximized) active.WindowState = FormWindowState.Maximized;
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        void UpdateStrip()
        {
            if (strip == null) return;
            strip.Visible = pages.Count > 0;
            strip.Invalidate();
        }

        internal void Invalidate() { strip?.Invalidate(); }

        internal bool ShowsCloseButton(XtraMdiTabPage page)
        {
            return page.ShowCloseButton && (ClosePageButtonShowMode == ClosePageButtonShowMode.InAllTabPageHeaders || ClosePageButtonShowMode == ClosePageButtonShowMode.InAllTabPagesAndTabControlHeader
                || ((ClosePageButtonShowMode == ClosePageButtonShowMode.InActiveTabPageHeader || ClosePageButtonShowMode == ClosePageButtonShowMode.InActiveTabPageHeaderAndOnMouseHover) && page == SelectedPage));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Detach();
            base.Dispose(disposing);
        }

        /// <summary>The header strip: a tab per MDI child; a click activates the child, its close button closes it.</summary>
        class TabStrip : Control
        {
            readonly XtraTabbedMdiManager manager;
            public TabStrip(XtraTabbedMdiManager manager)
            {
                this.manager = manager;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
                Height = Font.Height + 12;
            }

            List<KeyValuePair<XtraMdiTabPage, Rectangle>> Headers()
            {
                var result = new List<KeyValuePair<XtraMdiTabPage, Rectangle>>();
                int x = 2;
                foreach (var page in manager.pages.Where(p => p.PageVisible))
                {
                    int width = TextRenderer.MeasureText(page.Text, Font).Width + 16 + (page.Image != null ? 20 : 0) + (manager.ShowsCloseButton(page) ? 16 : 0);
                    result.Add(new KeyValuePair<XtraMdiTabPage, Rectangle>(page, new Rectangle(x, 2, width, Height - 2)));
                    x += width;
                }
                return result;
            }

            static Rectangle CloseBounds(Rectangle header) { return new Rectangle(header.Right - 16, header.Y + (header.Height - 12) / 2, 12, 12); }

            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics;
                g.FillRectangle(SystemBrushes.Control, ClientRectangle);
                g.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
                var selected = manager.SelectedPage;
                foreach (var header in Headers())
                {
                    bool active = header.Key == selected;
                    g.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.Control, header.Value);
                    ControlPaint.DrawBorder(g, header.Value, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                    var text = Rectangle.Inflate(header.Value, -6, 0);
                    if (header.Key.Image != null) { g.DrawImage(header.Key.Image, new Rectangle(text.X, text.Y + (text.Height - 16) / 2, 16, 16)); text.X += 20; text.Width -= 20; }
                    if (manager.ShowsCloseButton(header.Key))
                    {
                        var close = CloseBounds(header.Value);
                        using (var pen = new Pen(SystemColors.ControlDarkDark, 2)) { g.DrawLine(pen, close.X + 2, close.Y + 2, close.Right - 2, close.Bottom - 2); g.DrawLine(pen, close.Right - 2, close.Y + 2, close.X + 2, close.Bottom - 2); }
                        text.Width -= 16;
                    }
                    TextRenderer.DrawText(g, header.Key.Text, active ? new Font(Font, FontStyle.Bold) : Font, text, SystemColors.ControlText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                foreach (var header in Headers())
                {
                    if (!header.Value.Contains(e.Location)) continue;
                    if (e.Button == MouseButtons.Middle || (manager.ShowsCloseButton(header.Key) && CloseBounds(header.Value).Contains(e.Location))) header.Key.MdiChild.Close();
                    else if (header.Key.PageEnabled) header.Key.MdiChild.Activate();
                    return;
                }
            }
        }
    }
}
