/*
 * Hosts a tabbed dashboard in which each tab holds a two-column widget view filled with plugin
 * widgets. On load, it collects the widget plugins the logged-on user may see. Every file in the
 * per-user dashboard folder becomes a tab, and the Name properties in that file decide which
 * widgets the tab shows. Widget controls are created only when a tab is first selected, through
 * OnTabPageChanged, which reads the shared pagedWidgets map that AddPageMenuCommand also extends.
 * On dispose, each page's layout is written back to that folder as one XML file per tab, named
 * after the tab's Tag.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Desktop;
using DevExpress.XtraTab;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Widget;
using System.IO;
using DevExpress.XtraEditors;
using CMS.Ui.MenuCommands;
using DevExpress.XtraBars.Docking2010.Views;
using System.Collections.Generic;
using CMSDashboardUiLibrary;
using System.Xml.XPath;
using CMS.Business.Plugin;
using CMS.Business.Util;

namespace CMS.Dashboard.Ui
{
    public class CMSDashboardForm : XtraForm
    {
        private System.ComponentModel.IContainer components = null;

        public CMSDashboardForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Widget views of tabs restored by LoadLayout, keyed by tab name; OnWidgetCaptionChanged
        /// searches only these views.
        /// </summary>
        Dictionary<String, WidgetView> views = new Dictionary<String, WidgetView>();

        /// <summary>
        /// Widget plugins supported for the logged-on user, filled in OnLoad; LoadLayout picks from
        /// this list by widget name.
        /// </summary>
        List<IDashboardWidget> plugins = new List<IDashboardWidget>();

        /// <summary>
        /// Created in OnLoad and reassigned from the sender in OnTabPageChanged.
        /// </summary>
        XtraTabControl tabControl = null;

        protected override void OnLoad(EventArgs e)
        {
            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(IDashboardWidget);
            // Only plugins whose IsSupported accepts the logged-on user are kept, so a layout file
            // that names any other widget loses that entry on load.
            plugins = pluginManager.GetPlugins().Cast<IDashboardWidget>().
                Where(w => w.IsSupported(CMS.Ui.Util.Authentication.Instance.LoggedOnUser)).
                ToList();

            tabControl = new XtraTabControl();
            tabControl.MouseUp += OnTabControlMouseUp;
            tabControl.Dock = DockStyle.Fill;
            Controls.Add(tabControl);

            // Tabs must exist before the selected page is populated below.
            LoadLayout();

            if (tabControl.TabPages.Count > 0)
            {
                // The selection handler is not attached yet, so this direct call fills the
                // initially selected tab; with no saved tabs, nothing is shown until a page is
                // added.
                OnTabPageChanged(tabControl, new EventArgs());
            }

            // Attached after LoadLayout, so tab additions made during loading never reach the
            // handler.
            tabControl.SelectedPageChanged += OnTabPageChanged;
        }

        /// <summary>
        /// Maps each tab name to the widgets it shows; AddPageMenuCommand gets the same dictionary
        /// by reference, and OnTabPageChanged reads it when a tab is first selected.
        /// </summary>
        Dictionary<string, List<IDashboardWidget>> pagedWidgets = new Dictionary<string, List<IDashboardWidget>>();
        /// <summary>
        /// Builds one tab per file in the dashboard folder without creating any widget controls; a
        /// missing folder leaves the form with no tabs.
        /// </summary>
        private void LoadLayout()
        {
            string directory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Jalravel\\TalneVia\\Client\\Dashboard");

            if (!Directory.Exists(directory))
            {
                return;
            }

            string[] files = Directory.GetFiles(directory);

            // Each file becomes a tab whose text and Tag are the file name without extension, so
            // Sales.xml gives a tab called Sales.
            foreach(string file in files)
            {
                // The tab name
                string tabName = Path.GetFileNameWithoutExtension(file);

                // Add the tab
                XtraTabPage page = this.tabControl.TabPages.Add(tabName);
                page.Tag = tabName;

                //Create a container control to contain the dashboard
                ContainerControl container = new ContainerControl();
                container.Dock = DockStyle.Fill;
                page.Controls.Add(container);

                //Create the DocumentManager, specifying the Widget View settings
                DocumentManager manager = new DocumentManager();
                WidgetView view = new WidgetView();

                // Only views of restored tabs are registered here, and only these receive caption
                // changes.
                views.Add(tabName, view);
                view.LayoutMode = LayoutMode.TableLayout;
                manager.View = view;
                view.AllowDocumentStateChangeAnimation = DevExpress.Utils.DefaultBoolean.True;
                // Two columns; OnTabPageChanged fills them row by row, column 0 then column 1.
                view.Columns.Add(new ColumnDefinition());
                view.Columns.Add(new ColumnDefinition());

                // List of widgets on this page
                List<IDashboardWidget> pageWidgets = new List<IDashboardWidget>();

                //Restore layout
                XPathDocument doc = new XPathDocument(file);
                XPathNavigator nav = doc.CreateNavigator();

                string xpath = "//property";
                XPathNodeIterator it = nav.Select(xpath);
                // Every property element anywhere in the file is scanned, and only those whose
                // name attribute is Name are read; their order in the file sets the widget order
                // on the page.
                while(it.MoveNext())
                {
                    string name = it.Current.GetAttribute("name", "");
                    if (name == "Name")
                    {
                        string widgetName = it.Current.Value;
                        // The first supported plugin with exactly that name is used, and a name
                        // with no match is skipped; the same plugin instance can appear on several
                        // pages.
                        IDashboardWidget widget = plugins.Where(x => x.Name == widgetName).FirstOrDefault();
                        if (widget != null)
                        {
                            pageWidgets.Add(widget);
                        }


                    }
                }

                pagedWidgets.Add(tabName, pageWidgets);

                // Calculate the rows
                int numWidgets = pageWidgets.Count;
                // Rows are the widget count halved and rounded up: 5 widgets give 2 + (5 - 4) = 3
                // rows, 4 give 2, and 0 give none.
                int rows = (numWidgets / 2) + (numWidgets - ((numWidgets / 2) * 2));
                for (int i = 1; i <= rows; i++)
                {
                    view.Rows.Add(new RowDefinition());
                }

                // Assigned last, after the view is configured; SaveLayout and OnTabPageChanged
                // later expect the container's first control to be the resulting WidgetsHost.
                manager.ContainerControl = container;

            }
        }

        /// <summary>
        /// Writes each tab's widget layout to a file named after the tab's Tag with .xml, in the
        /// same folder LoadLayout reads, and creates the folder when it is missing.
        /// </summary>
        private void SaveLayout()
        {
            string directory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Jalravel\\TalneVia\\Client\\Dashboard");

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            foreach (XtraTabPage page in this.tabControl.TabPages)
            {
                // Pages without any controls are skipped; every other page is expected to hold the
                // container with a WidgetsHost as its first control.
                if (page.Controls.Count == 0)
                {
                    continue;
                }
                ContainerControl container = page.Controls[0] as ContainerControl;
                WidgetsHost host = container.Controls[0] as WidgetsHost;
                WidgetView view = host.View;

                // The combined path keeps the {0} placeholder, which is filled with the page Tag,
                // so a tab called Sales saves to Sales.xml in the dashboard folder.
                string file = string.Format(
                Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Jalravel\\TalneVia\\Client\\Dashboard\\{0}.xml"), page.Tag as string);
                view.SaveLayoutToXml(file);
            }

        }

        /// <summary>
        /// Only a right click opens the menu; each time, a new popup with the single Add Page
        /// command is built and shown at the cursor.
        /// </summary>
        private void OnTabControlMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            PopupMenu menu = new PopupMenu();
            menu.MenuCommands.Add(new AddPageMenuCommand(tabControl, pagedWidgets, this));

            menu.TrackPopup(tabControl, Cursor.Position);
        }

        /// <summary>
        /// Context-menu command that asks for a page name and widget selection, then adds a tab
        /// laid out the same way as a restored one and fills it at once.
        /// </summary>
        private class AddPageMenuCommand : CMSMenuCommand
        {
            private XtraTabControl tabControl = null;
            private Dictionary<string, List<IDashboardWidget>> pagedWidgets=null;
            private CMSDashboardForm form = null;

            public AddPageMenuCommand(
                XtraTabControl tabControl, 
                Dictionary<string, List<IDashboardWidget>> pagedWidgets,
                CMSDashboardForm form)
            {
                this.form = form;
                this.tabControl = tabControl;
                this.pagedWidgets = pagedWidgets;
                Text = "Add Page...";
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                DashboardNewPageForm pageForm = new DashboardNewPageForm();
                pageForm.StartPosition = FormStartPosition.CenterParent;
                if (pageForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // A name already in pagedWidgets is dropped without a message, which keeps tab
                // names unique as dictionary keys.
                if (pagedWidgets.ContainsKey(pageForm.PageName))
                {
                    return;
                }

                XtraTabPage page = this.tabControl.TabPages.Add(pageForm.PageName);
                page.Tag = pageForm.PageName;

                ContainerControl container = new ContainerControl();
                container.Dock = DockStyle.Fill;
                page.Controls.Add(container);

                //Create the DocumentManager, specifying the Widget View settings
                DocumentManager manager = new DocumentManager();
                WidgetView view = new WidgetView();
                view.LayoutMode = LayoutMode.TableLayout;
                manager.View = view;
                view.AllowDocumentStateChangeAnimation = DevExpress.Utils.DefaultBoolean.True;
                view.Columns.Add(new ColumnDefinition());
                view.Columns.Add(new ColumnDefinition());


                // The dictionary is shared with the form, so OnTabPageChanged sees the new entry.
                // Names already in use are turned away before the tab is created.
                pagedWidgets.Add(pageForm.PageName, pageForm.CheckedWidgets);
                int numWidgets = pagedWidgets[pageForm.PageName].Count;


                // Calculate the rows
                int rows = (numWidgets / 2) + (numWidgets - ((numWidgets / 2) * 2));
                for (int i = 1; i <= rows; i++)
                {
                    view.Rows.Add(new RowDefinition());
                }

                manager.ContainerControl = container;

                tabControl.SelectedTabPage = page;

                // Fills the new tab directly; if selecting it also raised SelectedPageChanged, the
                // Documents.Count check in OnTabPageChanged keeps the widgets from being added
                // twice.
                form.OnTabPageChanged(tabControl, new EventArgs());
            }
        }

        /// <summary>
        /// Fills the selected tab with its widgets the first time it is shown; a tab with an empty
        /// Tag, or whose view already has documents, is left as it is.
        /// </summary>
        public void OnTabPageChanged(object sender, EventArgs e)
        {
            // The field is replaced by the sender, so callers must pass the dashboard's own tab
            // control.
            tabControl = sender as XtraTabControl;
            XtraTabPage page = tabControl.SelectedTabPage;

            string tabName = page.Tag as string;

            if (string.IsNullOrEmpty(tabName))
            {
                return;
            }

            var container = page.Controls[0] as ContainerControl;
            var host = container.Controls[0] as WidgetsHost;
            var view = host.View;

            if (view.Documents.Count > 0)
            {
                return;
            }

            // Widgets are placed left to right, two per row: the first three land at row 0 column
            // 0, row 0 column 1, and row 1 column 0.
            int rowNum = 0;
            int colNum = 0;
            foreach (var widget in pagedWidgets[tabName])
            {
                try
                {
                    // The handler is subscribed on every placement, including each further page
                    // that shows the same widget instance.
                    widget.CaptionTextChanged += OnWidgetCaptionChanged;
                    Control control = widget.GetControl();
                    control.Name = widget.Name;
                    var doc = view.AddDocument(control, null) as DevExpress.XtraBars.Docking2010.Views.Widget.Document;
                    doc.ControlName = widget.Name;
                    // The Tag holds the widget name, which OnWidgetCaptionChanged matches to route
                    // caption updates.
                    doc.Tag = widget.Name;
                    doc.Caption = widget.Name;

                    doc.RowIndex = rowNum;
                    doc.ColumnIndex = colNum;
                    // Initialise runs after GetControl, so a widget that loads data into the
                    // control it just built can rely on that control existing.
                    widget.Initialise();
                    colNum++;
                    if (colNum == 2)
                    {
                        colNum = 0;
                        rowNum++;
                    }
                }
                catch(Exception ex)
                {
                    // A failing widget is logged and skipped; because the column counter was not
                    // advanced, the next widget takes its cell.
                    CMSLogger.Logger.Error(ex);
                }
                
            }
        }

        /// <summary>
        /// Sets the caption on every document in any registered view whose Tag equals the widget
        /// name, ignoring case.
        /// </summary>
        private void OnWidgetCaptionChanged(string widgetName, string caption)
        { 
            foreach(KeyValuePair<string, WidgetView> pair in views)
            {
                foreach(DevExpress.XtraBars.Docking2010.Views.Widget.Document doc in pair.Value.Documents)
                {
                    if (string.Compare(doc.Tag as string, widgetName, true) == 0)
                    {
                        doc.Caption = caption;
                    }
                 }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The layout is saved on every Dispose call, before the base disposal runs.
            SaveLayout();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 262);
            this.Name = "CMSDashboardForm";
            this.Text = "Dashboard";
            this.ResumeLayout(false);

        }
    }
}
