// Stand-in for DevExpress (DevExpress.XtraBars.Docking): dock panels. A dock panel is a WinForms panel docked to a
// side of its form, with a caption bar (and a close button that hides it); a tabbed panel shows its child panels
// as tabs. The dock manager keeps the panels of a form, adds new ones and saves and restores their layout as XML.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    public class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility) { Panel = panel; Visibility = visibility; }
        public DockPanel Panel { get; private set; }
        public DockVisibility Visibility { get; private set; }
    }

    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);

    public class DockPanelCancelEventArgs : CancelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; private set; }
    }

    public class DockPanelCollection : Collection<DockPanel>
    {
        public void AddRange(DockPanel[] panels) { foreach (DockPanel panel in panels) Add(panel); }
    }

    public class RootPanelCollection : DockPanelCollection
    {
        readonly DockManager manager;
        internal RootPanelCollection(DockManager manager) { this.manager = manager; }

        protected override void InsertItem(int index, DockPanel panel)
        {
            base.InsertItem(index, panel);
            panel.DockManager = manager;
            if (panel.Parent == null && manager.Form != null) manager.Form.Controls.Add(panel);
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        readonly RootPanelCollection rootPanels;
        /// <summary>
        /// This list is only stored in this stub. In DevExpress, dock panels do not overlap the
        /// controls listed here, but this stub never arranges the z-order by it.
        /// </summary>
        readonly StringCollection topZIndexControls = new StringCollection();
        Control form;

        public DockManager() { rootPanels = new RootPanelCollection(this); }
        public DockManager(IContainer container) : this() { if (container != null) container.Add(this); }
        /// <summary>A manager of the panels of a view.</summary>
        public DockManager(Control form) : this() { Form = form; }

        public event EventHandler Load;
        public event DockPanelCancelEventHandler ClosingPanel;

        /// <summary>The container that the root panels dock in.</summary>
        public Control Form
        {
            get { return form; }
            set
            {
                form = value;
                if (form == null) return;
                foreach (DockPanel panel in rootPanels.Where(p => p.Parent == null)) form.Controls.Add(panel);
                if (form.IsHandleCreated) OnLoad(); else form.HandleCreated += FormHandleCreated;
            }
        }

        public DockPanelCollection RootPanels { get { return rootPanels; } }
        public StringCollection TopZIndexControls { get { return topZIndexControls; } }
        public BarAndDockingController Controller { get; set; }
        public IDXMenuManager MenuManager { get; set; }

        /// <summary>Every panel of the manager, the root panels and the panels inside them.</summary>
        public DockPanelCollection Panels
        {
            get
            {
                var all = new DockPanelCollection();
                foreach (DockPanel root in rootPanels) root.AddTo(all);
                return all;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>A new root panel docked at that side of the form.</summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = new DockPanel { Dock = dock, Text = "panel" + (Panels.Count + 1), ID = Guid.NewGuid() };
            rootPanels.Add(panel);
            return panel;
        }

        public void RemovePanel(DockPanel panel)
        {
            rootPanels.Remove(panel);
            if (panel.Parent != null) panel.Parent.Controls.Remove(panel);
            panel.Dispose();
        }

        void FormHandleCreated(object sender, EventArgs e)
        {
            form.HandleCreated -= FormHandleCreated;
            OnLoad();
        }

        void OnLoad() { Load?.Invoke(this, EventArgs.Empty); }

        internal bool OnClosingPanel(DockPanel panel)
        {
            var e = new DockPanelCancelEventArgs(panel);
            ClosingPanel?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>Writes each panel's name, dock side, size and visibility as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            // Only ID, name, dock side, size and visibility are written. DevExpress's layout also
            // keeps floating locations and how panels are grouped into containers and tabs, so
            // RestoreLayoutFromStream here moves no panel between containers.
            new XElement("Layout", Panels.Select(p => new XElement("Panel",
                new XAttribute("ID", p.ID), new XAttribute("Name", p.Name ?? string.Empty), new XAttribute("Dock", p.Dock),
                new XAttribute("Width", p.Width), new XAttribute("Height", p.Height), new XAttribute("Visibility", p.Visibility)))).Save(stream);
        }

        /// <summary>Gives the panels saved by SaveLayoutToStream (matched by ID, else by name) their saved dock side, size and visibility.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            DockPanelCollection panels = Panels;
            foreach (XElement saved in XElement.Load(stream).Elements("Panel"))
            {
                DockPanel panel = panels.FirstOrDefault(p => p.ID.ToString() == (string)saved.Attribute("ID"))
                    ?? panels.FirstOrDefault(p => p.Name == (string)saved.Attribute("Name"));
                if (panel == null) continue;
                panel.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), (string)saved.Attribute("Dock"));
                panel.Size = new Size((int)saved.Attribute("Width"), (int)saved.Attribute("Height"));
                panel.Visibility = (DockVisibility)Enum.Parse(typeof(DockVisibility), (string)saved.Attribute("Visibility"));
            }
        }
    }

    public class DockPanelOptions
    {
        bool showCloseButton = true;
        internal event EventHandler Changed;

        /// <summary>
        /// Of these options only ShowCloseButton has an effect in this stub, which offers no
        /// dragging, floating on double-click or auto-hide button. In DevExpress the Allow options
        /// limit where the user can dock or float the panel.
        /// </summary>
        public bool AllowDockBottom { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool AllowDockLeft { get; set; } = true;
        public bool AllowDockRight { get; set; } = true;
        public bool AllowDockTop { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowCloseButton { get { return showCloseButton; } set { showCloseButton = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    /// <summary>The area of a dock panel that holds its controls.</summary>
    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = System.Windows.Forms.DockStyle.Fill; }
    }

    /// <summary>Holds the auto-hidden panels of one side.</summary>
    public class AutoHideContainer : Panel
    {
    }

    public class DockPanel : Panel
    {
        readonly DockPanelOptions options = new DockPanelOptions();
        readonly Panel captionBar = new Panel { Dock = System.Windows.Forms.DockStyle.Top, Height = 20 };
        readonly Label captionLabel = new Label { Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        readonly Button closeButton = new Button { Dock = System.Windows.Forms.DockStyle.Right, Width = 20, Text = "×", FlatStyle = FlatStyle.Flat };
        TabControl tabs;
        DockingStyle dock = DockingStyle.Float;
        DockVisibility visibility;
        bool tabbed, arranging;
        Form floatForm;

        public DockPanel()
        {
            captionBar.BackColor = SystemColors.ActiveCaption;
            captionLabel.ForeColor = SystemColors.ActiveCaptionText;
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.Click += (s, e) => Close();
            captionBar.Controls.Add(captionLabel);
            captionBar.Controls.Add(closeButton);
            Controls.Add(captionBar);
            options.Changed += (s, e) => closeButton.Visible = options.ShowCloseButton;
        }

        public event VisibilityChangedEventHandler VisibilityChanged;

        public DockManager DockManager { get; internal set; }
        public DockPanelOptions Options { get { return options; } }
        public Guid ID { get; set; }
        public Size FloatSize { get; set; }
        public Size OriginalSize { get; set; }
        public double SavedSizeFactor { get; set; }
        public string TabText { get; set; }

        /// <summary>The container that holds the panel's controls (made on first use).</summary>
        public ControlContainer ControlContainer
        {
            get
            {
                ControlContainer container = Controls.OfType<ControlContainer>().FirstOrDefault();
                if (container == null) Controls.Add(container = new ControlContainer());
                return container;
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                captionLabel.Text = value;
                if (Parent is TabPage) Parent.Text = value;
            }
        }

        /// <summary>The side of its container the panel docks to; Float shows it in a window of its own.</summary>
        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                if (value == DockingStyle.Float) return;
                if (floatForm != null)
                {
                    Form window = floatForm;
                    floatForm = null;
                    window.Controls.Remove(this);
                    window.Dispose();
                }
                base.Dock = value == DockingStyle.Top ? DockStyle.Top : value == DockingStyle.Bottom ? DockStyle.Bottom
                    : value == DockingStyle.Left ? DockStyle.Left : value == DockingStyle.Right ? DockStyle.Right : DockStyle.Fill;
            }
        }

        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility == value) return;
                visibility = value;
                // AutoHide leaves the panel shown where it is docked in this stub. In DevExpress
                // it collapses the panel into a tab at the form's edge, which slides the panel out
                // when needed.
                Visible = value != DockVisibility.Hidden;
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(this, value));
            }
        }

        /// <summary>Whether the panel's child panels show as tabs.</summary>
        public bool Tabbed
        {
            get { return tabbed; }
            set { tabbed = value; ArrangeChildren(); }
        }

        /// <summary>The child panel that shows (the selected tab of a tabbed panel).</summary>
        public DockPanel ActiveChild
        {
            get { return tabs != null && tabs.SelectedTab != null ? tabs.SelectedTab.Controls.OfType<DockPanel>().FirstOrDefault() : activeChild; }
            set
            {
                activeChild = value;
                if (tabs != null && value != null && value.Parent is TabPage) tabs.SelectedTab = (TabPage)value.Parent;
            }
        }
        DockPanel activeChild;

        /// <summary>Shows the panel; in a window of its own when it floats and has no container yet.</summary>
        public new void Show()
        {
            Visibility = DockVisibility.Visible;
            if (dock == DockingStyle.Float && Parent == null)
            {
                floatForm = new Form { Text = Text, ClientSize = FloatSize.IsEmpty ? Size : FloatSize, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false };
                base.Dock = DockStyle.Fill;
                floatForm.Controls.Add(this);
                floatForm.FormClosing += (s, e) =>
                {
                    if (floatForm == null || e.CloseReason != CloseReason.UserClosing) return;
                    e.Cancel = true;
                    Close();
                };
                floatForm.Show();
            }
        }

        public new void Hide() { Visibility = DockVisibility.Hidden; }

        /// <summary>Hides the panel, as its close button does, unless the manager's ClosingPanel cancels.</summary>
        void Close()
        {
            if (DockManager != null && !DockManager.OnClosingPanel(this)) return;
            Hide();
            if (floatForm != null) floatForm.Hide();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (floatForm != null && !Visible) floatForm.Hide();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is DockPanel child && !arranging)
            {
                child.DockManager = DockManager;
                ArrangeChildren();
            }
            // The caption stays on top of what the panel holds.
            if (e.Control != captionBar) captionBar.SendToBack();
        }

        /// <summary>Puts the child panels in tabs (a tabbed panel) or one above the other.</summary>
        void ArrangeChildren()
        {
            arranging = true;
            try
            {
                var children = Controls.OfType<DockPanel>().Concat(tabs == null ? Enumerable.Empty<DockPanel>()
                    : tabs.TabPages.Cast<TabPage>().SelectMany(p => p.Controls.OfType<DockPanel>())).ToList();
                if (children.Count == 0) return;
                captionBar.Visible = false;
                if (tabbed)
                {
                    if (tabs == null)
                    {
                        tabs = new TabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
                        Controls.Add(tabs);
                        tabs.BringToFront();
                    }
                    foreach (DockPanel child in children.Where(c => c.Parent == this))
                    {
                        var page = new TabPage(child.TabText ?? child.Text);
                        Controls.Remove(child);
                        child.Dock = DockingStyle.Fill;
                        page.Controls.Add(child);
                        tabs.TabPages.Add(page);
                        child.captionBar.Visible = false;
                    }
                    if (activeChild != null) ActiveChild = activeChild;
                }
                else
                {
                    foreach (DockPanel child in children.Where(c => c.Parent == this && c.dock == DockingStyle.Float)) child.Dock = DockingStyle.Top;
                }
            }
            finally
            {
                arranging = false;
            }
        }

        internal void AddTo(DockPanelCollection all)
        {
            all.Add(this);
            foreach (DockPanel child in Controls.OfType<DockPanel>()) child.AddTo(all);
            if (tabs != null)
                foreach (DockPanel child in tabs.TabPages.Cast<TabPage>().SelectMany(p => p.Controls.OfType<DockPanel>())) child.AddTo(all);
        }
    }
}
