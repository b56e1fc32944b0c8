// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010): the document manager and its views. The manager puts its
// view's host control into its container control. A Windows UI view shows its documents as tabs, asking for each
// document's control (QueryControl) the first time it is activated; a widget view lays its documents out in a
// table of rows and columns.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking2010
{
    public class DocumentManager : Component, ISupportInitialize
    {
        readonly ViewCollection viewCollection = new ViewCollection();
        Control containerControl;
        BaseView view;

        public DocumentManager() { }
        public DocumentManager(IContainer container) { if (container != null) container.Add(this); }

        public ViewCollection ViewCollection { get { return viewCollection; } }

        /// <summary>The control that the view shows in.</summary>
        public Control ContainerControl
        {
            get { return containerControl; }
            set { containerControl = value; ShowView(); }
        }

        public BaseView View
        {
            get { return view; }
            set
            {
                if (view != null && view.Host.Parent != null) view.Host.Parent.Controls.Remove(view.Host);
                view = value;
                if (view != null && !viewCollection.Contains(view)) viewCollection.Add(view);
                ShowView();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        void ShowView()
        {
            if (containerControl == null || view == null || view.Host.Parent == containerControl) return;
            view.Host.Dock = DockStyle.Fill;
            containerControl.Controls.Add(view.Host);
            // The view fills what the container's other controls leave free.
            view.Host.BringToFront();
            view.OnShown();
        }
    }

    public class ViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (BaseView view in views) Add(view); }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public enum LayoutMode { Default, StackLayout, TableLayout, FlowLayout, FreeLayout }

    /// <summary>A document: one control shown by a view.</summary>
    public class BaseDocument : Component, ISupportInitialize
    {
        public string Caption { get; set; }

        public string ControlName { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }

        /// <summary>The document's control, once it has one (from AddDocument or QueryControl).</summary>
        internal Control Control { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DocumentCollection : Collection<BaseDocument>
    {
    }

    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(BaseDocument document) { Document = document; }
        public BaseDocument Document { get; private set; }
    }

    public delegate void QueryControlEventHandler(object sender, QueryControlEventArgs e);

    public class QueryControlEventArgs : DocumentEventArgs
    {
        public QueryControlEventArgs(BaseDocument document) : base(document) { }
        public Control Control { get; set; }
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        readonly DocumentCollection documents = new DocumentCollection();
        readonly AppearanceObject appearanceCaption = new AppearanceObject();

        public event DocumentEventHandler DocumentActivated;
        public event DocumentEventHandler DocumentDeactivated;
        public event QueryControlEventHandler QueryControl;

        protected BaseView() { }
        protected BaseView(IContainer container) { if (container != null) container.Add(this); }

        public DocumentCollection Documents { get { return documents; } }
        public AppearanceObject AppearanceCaption { get { return appearanceCaption; } }
        public BaseDocument ActiveDocument { get; private set; }

        /// <summary>The control that shows the view in the manager's container.</summary>
        internal abstract Control Host { get; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>A new document for the control; its caption is the control's text.</summary>
        public BaseDocument AddDocument(Control control, string caption)
        {
            BaseDocument document = CreateDocument();
            document.Control = control;
            document.Caption = caption ?? control.Text;
            document.ControlName = control.Name;
            documents.Add(document);
            OnDocumentAdded(document);
            return document;
        }

        /// <summary>Removes the control's document; the control stays undisposed.</summary>
        public void RemoveDocument(Control control)
        {
            BaseDocument document = documents.FirstOrDefault(d => d.Control == control);
            if (document == null) return;
            documents.Remove(document);
            if (control.Parent != null) control.Parent.Controls.Remove(control);
            if (ActiveDocument == document)
            {
                ActiveDocument = null;
                DocumentDeactivated?.Invoke(this, new DocumentEventArgs(document));
            }
            OnDocumentRemoved(document);
        }

        /// <summary>Makes the document the active one, raising DocumentDeactivated for the one before and DocumentActivated.</summary>
        public void ActivateDocument(BaseDocument document)
        {
            if (document == null || ActiveDocument == document) return;
            BaseDocument previous = ActiveDocument;
            EnsureControl(document);
            ActiveDocument = document;
            if (previous != null) DocumentDeactivated?.Invoke(this, new DocumentEventArgs(previous));
            OnDocumentActivated(previous, document);
            DocumentActivated?.Invoke(this, new DocumentEventArgs(document));
        }

        /// <summary>Asks QueryControl for the control of a document that has none.</summary>
        internal void EnsureControl(BaseDocument document)
        {
            if (document.Control != null) return;
            var e = new QueryControlEventArgs(document);
            QueryControl?.Invoke(this, e);
            document.Control = e.Control;
        }

        protected abstract BaseDocument CreateDocument();
        protected virtual void OnDocumentAdded(BaseDocument document) { }
        protected virtual void OnDocumentRemoved(BaseDocument document) { }
        protected virtual void OnDocumentActivated(BaseDocument previous, BaseDocument document) { }
        protected internal virtual void OnShown() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.WindowsUI
{
    using DevExpress.XtraBars.Docking2010.Views;

    public enum HeaderStyle { Default, Tile, Tabs }

    public class Document : BaseDocument
    {
        public string Header { get; set; }
    }

    /// <summary>A container of documents that the Windows UI view can show.</summary>
    public interface IContentContainer
    {
        string Caption { get; set; }
    }

    public class TabbedGroupProperties
    {
        public DefaultBoolean AllowHtmlDrawHeaders { get; set; }
        public int HeaderOffset { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public Padding Margin { get; set; }
        public int TileSize { get; set; }
        public int TileColumnCount { get; set; }
    }

    public class TabbedGroupDocuments : Collection<Document>
    {
        internal event EventHandler Changed;
        protected override void InsertItem(int index, Document item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Documents shown as tabs.</summary>
    public class TabbedGroup : Component, IContentContainer, ISupportInitialize
    {
        readonly TabbedGroupDocuments items = new TabbedGroupDocuments();
        readonly StateAppearances appearanceHeaderButton = new StateAppearances();
        readonly TabbedGroupProperties properties = new TabbedGroupProperties();

        public TabbedGroup() { }
        public TabbedGroup(IContainer container) { if (container != null) container.Add(this); }

        public TabbedGroupDocuments Items { get { return items; } }
        public StateAppearances AppearanceHeaderButton { get { return appearanceHeaderButton; } }
        public TabbedGroupProperties Properties { get { return properties; } }
        public string Caption { get; set; }
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ContentContainerCollection : Collection<IContentContainer>
    {
        public void AddRange(IContentContainer[] containers) { foreach (IContentContainer container in containers) Add(container); }
    }

    /// <summary>The navigation that a view's content goes through (a document activated in place of another).</summary>
    public interface INavigationArgs
    {
    }

    /// <summary>Implemented by a document's control that wants to know when it is navigated to and from.</summary>
    public interface ISupportNavigation
    {
        void OnNavigatedTo(INavigationArgs args);
        void OnNavigatedFrom(INavigationArgs args);
    }

    public delegate void NavigationEventHandler(object sender, NavigationEventArgs e);

    public class NavigationEventArgs : EventArgs, INavigationArgs
    {
        public NavigationEventArgs(BaseDocument document) { Document = (Document)document; }
        public Document Document { get; private set; }
    }

    public delegate void NavigationBarsCancelEventHandler(object sender, NavigationBarsCancelEventArgs e);

    public class NavigationBarsCancelEventArgs : CancelEventArgs
    {
        public NavigationBarsCancelEventArgs(IContentContainer contentContainer) { ContentContainer = contentContainer; }
        public IContentContainer ContentContainer { get; private set; }
    }

    public delegate void QueryContentContainerEventHandler(object sender, QueryContentContainerEventArgs e);

    public class QueryContentContainerEventArgs : EventArgs
    {
        public IContentContainer ContentContainer { get; set; }
    }

    /// <summary>Shows the documents of its startup container (else all its documents) as tabs, the active one's control below.</summary>
    public class WindowsUIView : BaseView
    {
        readonly ContentContainerCollection contentContainers = new ContentContainerCollection();
        /// <summary>
        /// The tabbed group properties are kept but never read here, so header style, tile size,
        /// tile columns, margin and header offset change nothing: documents show as plain WinForms
        /// tabs, unlike the DevExpress view, which draws its own tiles and headers from these
        /// settings.
        /// </summary>
        readonly TabbedGroupProperties tabbedGroupProperties = new TabbedGroupProperties();
        readonly Panel host = new Panel();
        readonly Label caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 28, TextAlign = ContentAlignment.MiddleLeft };
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        TabbedGroup startup;
        bool showingTabs;

        public event QueryContentContainerEventHandler QueryStartupContentContainer;
        public event NavigationBarsCancelEventHandler NavigationBarsShowing;
        public event NavigationEventHandler NavigatedFrom;

        public WindowsUIView() { Init(); }
        public WindowsUIView(IContainer container) : base(container) { Init(); }

        void Init()
        {
            host.Controls.Add(tabs);
            host.Controls.Add(caption);
            AppearanceCaption.Changed += (s, e) => { if (AppearanceCaption.Font != null) caption.Font = AppearanceCaption.Font; };
            tabs.SelectedIndexChanged += (s, e) =>
            {
                if (!showingTabs && tabs.SelectedTab != null) ActivateDocument((BaseDocument)tabs.SelectedTab.Tag);
            };
        }

        public ContentContainerCollection ContentContainers { get { return contentContainers; } }
        public TabbedGroupProperties TabbedGroupProperties { get { return tabbedGroupProperties; } }
        /// <summary>
        /// Stored but never read in this stub, so no splash screen is ever shown, whereas the
        /// DevExpress Windows UI view can show one while it loads content.
        /// </summary>
        public DefaultBoolean UseSplashScreen { get; set; }

        internal override Control Host { get { return host; } }

        protected override BaseDocument CreateDocument() { return new Document(); }

        protected internal override void OnShown()
        {
            var e = new QueryContentContainerEventArgs();
            QueryStartupContentContainer?.Invoke(this, e);
            startup = e.ContentContainer as TabbedGroup;
            if (startup != null) startup.Items.Changed += (s, a) => ShowTabs();
            var bars = new NavigationBarsCancelEventArgs(e.ContentContainer);
            NavigationBarsShowing?.Invoke(this, bars);
            caption.Visible = !bars.Cancel;
            ShowTabs();
        }

        protected override void OnDocumentAdded(BaseDocument document) { ShowTabs(); }
        protected override void OnDocumentRemoved(BaseDocument document) { ShowTabs(); }

        protected override void OnDocumentActivated(BaseDocument previous, BaseDocument document)
        {
            var args = new NavigationEventArgs(document);
            (previous?.Control as ISupportNavigation)?.OnNavigatedFrom(args);
            ShowTabs();
            (document.Control as ISupportNavigation)?.OnNavigatedTo(args);
            NavigatedFrom?.Invoke(this, args);
        }

        /// <summary>One tab a document; the active document's control fills its tab.</summary>
        void ShowTabs()
        {
            showingTabs = true;
            try
            {
                caption.Text = startup == null ? null : startup.Caption;
                List<BaseDocument> shown = startup != null ? startup.Items.Cast<BaseDocument>().ToList() : Documents.ToList();
                foreach (TabPage page in tabs.TabPages.Cast<TabPage>().Where(p => !shown.Contains((BaseDocument)p.Tag)).ToArray())
                {
                    page.Controls.Clear();
                    tabs.TabPages.Remove(page);
                    page.Dispose();
                }
                foreach (BaseDocument document in shown)
                {
                    TabPage page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == document);
                    if (page == null)
                    {
                        page = new TabPage { Tag = document };
                        tabs.TabPages.Add(page);
                    }
                    page.Text = document.Caption;
                    if (document == ActiveDocument && document.Control != null && document.Control.Parent != page)
                    {
                        document.Control.Dock = DockStyle.Fill;
                        page.Controls.Add(document.Control);
                    }
                    if (document == ActiveDocument) tabs.SelectedTab = page;
                }
            }
            finally
            {
                showingTabs = false;
            }
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Widget
{
    using DevExpress.XtraBars.Docking2010.Views;

    public class Document : BaseDocument
    {
        int rowIndex, columnIndex;
        internal event EventHandler PositionChanged;

        public int RowIndex { get { return rowIndex; } set { rowIndex = value; PositionChanged?.Invoke(this, EventArgs.Empty); } }
        public int ColumnIndex { get { return columnIndex; } set { columnIndex = value; PositionChanged?.Invoke(this, EventArgs.Empty); } }
    }

    public class ColumnDefinition { }
    public class RowDefinition { }

    public class DefinitionCollection<T> : Collection<T>
    {
        internal event EventHandler Changed;
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>The control that shows a widget view.</summary>
    public class WidgetsHost : TableLayoutPanel
    {
        internal WidgetsHost(WidgetView view) { View = view; }
        public WidgetView View { get; private set; }
    }

    /// <summary>Lays its documents out in a table: each in the cell of its row and column.</summary>
    public class WidgetView : BaseView
    {
        readonly DefinitionCollection<ColumnDefinition> columns = new DefinitionCollection<ColumnDefinition>();
        readonly DefinitionCollection<RowDefinition> rows = new DefinitionCollection<RowDefinition>();
        readonly WidgetsHost host;

        public WidgetView()
        {
            host = new WidgetsHost(this);
            columns.Changed += (s, e) => LayoutTable();
            rows.Changed += (s, e) => LayoutTable();
        }

        public DefinitionCollection<ColumnDefinition> Columns { get { return columns; } }
        public DefinitionCollection<RowDefinition> Rows { get { return rows; } }
        /// <summary>
        /// Stored but never read in this stub: documents always go into the row and column table,
        /// whatever the mode, whereas the DevExpress widget view arranges its documents by this
        /// mode (stack, table, flow or free).
        /// </summary>
        public LayoutMode LayoutMode { get; set; }
        /// <summary>
        /// Stored but ignored here; documents change state without any animation.
        /// </summary>
        public DefaultBoolean AllowDocumentStateChangeAnimation { get; set; }

        internal override Control Host { get { return host; } }

        protected override BaseDocument CreateDocument()
        {
            var document = new Document();
            document.PositionChanged += (s, e) => Place(document);
            return document;
        }

        protected override void OnDocumentAdded(BaseDocument document)
        {
            document.Control.Dock = DockStyle.Fill;
            Place((Document)document);
        }

        void Place(Document document)
        {
            if (document.Control == null || !Documents.Contains(document)) return;
            host.Controls.Add(document.Control, document.ColumnIndex, document.RowIndex);
        }

        void LayoutTable()
        {
            host.ColumnCount = Math.Max(1, columns.Count);
            host.RowCount = Math.Max(1, rows.Count);
            host.ColumnStyles.Clear();
            host.RowStyles.Clear();
            for (int i = 0; i < host.ColumnCount; i++) host.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / host.ColumnCount));
            for (int i = 0; i < host.RowCount; i++) host.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / host.RowCount));
        }

        /// <summary>Writes each document's control name, row and column as XML properties.</summary>
        public void SaveLayoutToXml(string path)
        {
            // Only the Document, Name, RowIndex and ColumnIndex properties are written, so a file
            // saved here holds far less than the DevExpress view's layout file, which stores the
            // view's whole layout.
            new XElement("Layout", Documents.OfType<Document>().Select(d => new XElement("property", new XAttribute("name", "Document"),
                new XElement("property", new XAttribute("name", "Name"), d.ControlName),
                new XElement("property", new XAttribute("name", "RowIndex"), d.RowIndex),
                new XElement("property", new XAttribute("name", "ColumnIndex"), d.ColumnIndex)))).Save(path);
        }
    }
}
