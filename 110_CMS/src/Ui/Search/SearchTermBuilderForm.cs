/*
 * Hosts an advanced document search window with a term builder control on top, the first document
 * search plugin's results view below, and a dockable preview panel. Instance keeps one window per
 * search definition ID. On load the form builds the term control, fills the sort combo and routes
 * clicks on results to the preview. On search it joins the builder's AND and OR terms into one
 * query string and passes it to the plugin with the archive, shortcut and sort options. The
 * preview's dock position and size are read from preferences when the form is shown and written
 * back when it closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui;
using CMS.Ui.Preference;
using CMS.Business.Search;
using CMS.Business;
using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Plugin;
using DevExpress.XtraEditors;
using System.Linq;
using System.Text;
using CMS.Business.Util;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using CMS.Ui.Util;
using CMS.Document.Ui;
using DevExpress.XtraEditors.Controls;
using CMS.Ui.Shared;

namespace CMS.Ui.Search
{
    public class SearchTermBuilderForm : CMSPreferenceForm
    {
        /// <summary>
        /// Open forms keyed by search definition ID, with InfoBase.INVALID_ID standing for a null
        /// search definition.
        /// </summary>
        private static Dictionary<int, SearchTermBuilderForm> FORMS = new Dictionary<int, SearchTermBuilderForm>();

        /// <summary>
        /// Get an Instance of Advanced Search Form for the 
        /// specified search
        /// </summary>
        public static SearchTermBuilderForm Instance(IDDInfoDescriptor searchInfo)
        {
            int key = (searchInfo == null ? InfoBase.INVALID_ID : searchInfo.ID);
            SearchTermBuilderForm form = FORMS.ContainsKey(key) ? FORMS[key] : null;

            // A cached form that has been closed and disposed is replaced, so each key maps to at
            // most one usable form; reopening search 7 after closing its window builds a new form
            // and overwrites entry 7.
            if (null == form || form.IsDisposed)
            {
                form = new SearchTermBuilderForm(searchInfo);
                FORMS[key] = form;
            }

            return form;
        }

        /// <summary>
        /// Supplies the named search attributes listed after Relevancy and Recently Updated in the
        /// sort combo, and is used again to look one up when it is picked.
        /// </summary>
        private DocumentSearchTermType documentSearchTermsType = new DocumentSearchTermType();
        const string recentlyUpdated = "Recently Updated";
        const string relevancy = "Relevancy";

        #region "fields..."

        private Panel resultsPanel;
        private CMSPreferencePanel topPanel;
        private PreferenceGroupControl resultsGroup;
        private Label priorityLabel;
        private Splitter splitter1;
        private Panel buttonPanel;
        private CheckBox archivedCheckBox;
        /// <summary>
        /// Created in OnLoad, not in InitializeComponent, so it is null until the form loads;
        /// OnClosing and OnSearchClicked both read it.
        /// </summary>
        private SearchTermBuilderControl builder = null;
        /// <summary>
        /// Set to the first plugin found in OnLoad; it stays null when none is found, and then the
        /// search handler does nothing.
        /// </summary>
        private IDocumentSearchProvider searchProvider = null;
        private IDDInfoDescriptor searchInfo = null;
        private CheckBox shortcutsCheckbox;
        private ComboBoxEdit fieldComboEdit;
        private Button searchButton;

        // preview fields
        private DockManager dockManager = null;
        private DockPanel dockPanel = null;
        private ControlContainer dockPanelContainer = null;
        private DocumentPreviewControl preview = null;
        /// <summary>
        /// Sort attribute sent with every search; it starts as Relevancy to match the combo's
        /// initial selection and is replaced in FieldComboEdit_EditValueChanged.
        /// </summary>
        private SearchAttribute sortAttribute = new SearchAttribute(relevancy, relevancy);

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region "construction/destruction..."

        /// <summary>
        /// Builds the preview dock panel in code after the designer controls, then stores the
        /// search definition and, when one is given, puts its name in the window and results
        /// titles.
        /// </summary>
        public SearchTermBuilderForm(IDDInfoDescriptor searchInfo)
        {
            this.InitializeComponent();

            // create empty manager
            this.dockManager = new DockManager();
            this.dockPanel = new DockPanel();
            this.dockPanelContainer = new ControlContainer();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            // Setup is bracketed by BeginInit/SuspendLayout here and EndInit/ResumeLayout below,
            // so the manager lays out once, after the panel, container and preview are all
            // attached.
            this.dockPanel.SuspendLayout();

            // associate it to the form
            this.dockManager.Form = this;
            this.dockManager.RootPanels.AddRange(new DockPanel[] { this.dockPanel });
            this.dockManager.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.StatusBar", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl" });
            this.dockManager.Controller = new BarAndDockingController();
            // The docking controller copies the form's skin settings so the preview panel matches
            // the rest of the window.
            this.dockManager.Controller.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.dockManager.Controller.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.dockManager.Controller.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            // initialize dock panel
            this.dockPanel.Controls.Add(this.dockPanelContainer);
            // Bottom is only the starting dock; OnShown may move the panel to a saved side.
            this.dockPanel.Dock = DockingStyle.Bottom;
            this.dockPanel.ID = System.Guid.NewGuid();
            this.dockPanel.Location = new System.Drawing.Point(0, 0);
            this.dockPanel.Name = "dockPanel";
            // Floating, closing and auto-hide are turned off so the panel stays docked on the
            // form.
            this.dockPanel.Options.FloatOnDblClick = false;
            this.dockPanel.Options.AllowFloating = false;
            this.dockPanel.Options.ShowCloseButton = false;
            this.dockPanel.Options.ShowAutoHideButton = false;
            this.dockPanel.Text = "Preview";
            this.dockPanel.OriginalSize = System.Drawing.Size.Empty;
            this.dockPanel.DockChanged += new EventHandler(this.OnPreviewDockChanged);

            // initialize dock panel container
            this.dockPanelContainer.Location = new System.Drawing.Point(3, 29);
            this.dockPanelContainer.Name = "dockPanelContainer";
            this.dockPanelContainer.Size = new System.Drawing.Size(116, 242);
            this.dockPanelContainer.TabIndex = 0;

            // include the dock panel on the form
            this.Controls.Add(this.dockPanel);

            // create document preview control
            this.preview = new DocumentPreviewControl();
            // Caption changes raised by the preview retitle the dock panel through
            // OnPreviewCaptionChanged.
            this.preview.CaptionChangedEvent += new Action<string>(this.OnPreviewCaptionChanged);
            this.preview.Dock = DockStyle.Fill;
            this.preview.SizeMode = PictureSizeMode.Clip;
            this.dockPanelContainer.Controls.Add(this.preview);

            // set docking state
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.dockPanel.ResumeLayout(false);

            // store the search type here
            this.searchInfo = searchInfo;

            // set the title and results title
            if (null != this.searchInfo)
            {
                // Without a search definition the designer title keeps its {0}, which OnLoad fills
                // with the domain.
                this.Text = string.Format("{0} - Advanced Search ({1})", DomainManager.Instance.Domain, searchInfo.Name);
                this.resultsGroup.Text = string.Format("Results ({0})", searchInfo.Name);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // check for document manager instance
            if (null != this.dockManager)
            {
                // loop over preferences and set up key values
                this.Preferences = PreferenceController.Instance.ReadPreferences(this.Name);
                // Preferences are read under the form's Name, the same prefix OnClosing writes as
                // Name.Dock, Name.Height and Name.Width, and each key is recognised only by its
                // suffix. Dock names are compared case-insensitively, and a value that matches
                // none of the four sides leaves the current dock as it is.
                foreach (string key in this.Preferences.Keys)
                {
                    // get selected value
                    string value = this.Preferences[key].ToString();

                    // config dock style
                    if (key.EndsWith(".Dock"))
                    {
                        // set the docking type
                        if (0 == string.Compare(value, "Top", true)) { this.dockPanel.Dock = DockingStyle.Top; }
                        if (0 == string.Compare(value, "Bottom", true)) { this.dockPanel.Dock = DockingStyle.Bottom; }
                        if (0 == string.Compare(value, "Left", true)) { this.dockPanel.Dock = DockingStyle.Left; }
                        if (0 == string.Compare(value, "Right", true)) { this.dockPanel.Dock = DockingStyle.Right; }
                    }

                    // config height
                    else if (key.EndsWith(".Height"))
                    {
                        int height = this.dockPanel.Height;
                        // A value that does not parse as an integer leaves the height unchanged;
                        // "240" sets 240, while "abc" changes nothing.
                        if (Int32.TryParse(value, out height)) { this.dockPanel.Height = height; }
                    }

                    // config width
                    else if (key.EndsWith(".Width"))
                    {
                        int width = this.dockPanel.Width;
                        // Width follows the same rule as height.
                        if (Int32.TryParse(value, out width)) { this.dockPanel.Width = width; }
                    }
                }

                // switch off auto hide and close buttons
                this.dockPanel.Options.ShowAutoHideButton = this.dockPanel.Options.ShowCloseButton = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // save the location of the splitter preference panel
            if (null != this.topPanel)
            {
                // topPanel saves its own preferences under the form's Name, matching the
                // LoadPreferences call in OnLoad.
                this.topPanel.SavePreferences(this.Name);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fills the {0} that the designer title still holds with the domain; a title set in
            // the constructor was already formatted there.
            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

            this.topPanel.LoadPreferences(this.Name);
            // The term builder is created here rather than in the designer. BringToFront makes it
            // the last control to dock, so its Fill takes only the space above the bottom button
            // panel.
            builder = new SearchTermBuilderControl();
            builder.Dock = DockStyle.Fill;
            // The builder's own Search event runs the same handler as the Search button.
            builder.Search += new EventHandler(this.OnSearchClicked);
            topPanel.Controls.Add(builder);
            builder.BringToFront();
            builder.LoadPreference();

            // add items to the combo edit control
            this.fieldComboEdit.SelectedIndex = this.fieldComboEdit.Properties.Items.Add(relevancy);
            this.fieldComboEdit.Properties.Items.Add(recentlyUpdated);

            // sort search terms alphabetically
            foreach (string searchTerm in documentSearchTermsType.SearchTerms.Keys.OrderBy(k => k))
            {
                // Named search terms follow the two fixed entries, sorted by key with the default
                // string comparer.
                this.fieldComboEdit.Properties.Items.Add(searchTerm);
            }

            // setup checkbox text
            this.archivedCheckBox.Text = string.Format(this.archivedCheckBox.Text, DomainManager.Instance.CasePlural);

            // get document search provider
            PluginManager<IDocumentSearchProvider> searchPluginMgr = new PluginManager<IDocumentSearchProvider>();

            // look the plugin up by its interface rather than the full class name
            searchPluginMgr.PluginType = typeof(IDocumentSearchProvider);
            searchPluginMgr.InterfacePlugin = true;
            List<IDocumentSearchProvider> searchProviders = searchPluginMgr.GetPlugins();

            // Only the first provider returned is used; with none, searchProvider stays null.
            if (searchProviders.Count > 0)
            {
                this.searchProvider = searchProviders[0];

                // add results view
                Control resultsControl = this.searchProvider.Control;
                // A provider without a results control is still kept for searching; only the
                // results view is left out.
                if (null != resultsControl)
                {
                    resultsControl.Dock = DockStyle.Fill;
                    this.resultsGroup.Controls.Add(resultsControl);
                }

                // add search selection event
                ISearchView searchView = resultsControl as ISearchView;
                // Clicks on results reach the preview only when the results control also
                // implements ISearchView.
                if (null != searchView && null != this.preview)
                {
                    searchView.Clicked += new EventHandler(this.OnResultClicked);
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // check for document manager instance
            if (null != this.dockManager)
            {
                // save search preference
                this.builder.SavePreferences();

                // Preferences is replaced by a new case-insensitive dictionary that holds just the
                // three dock keys, saved under the Name prefix that OnShown reads back.
                this.Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                // save dock settings
                try
                {
                    // Dock is stored by its enum name, such as Bottom, which OnShown matches
                    // case-insensitively; height and width are stored as numbers and parsed back
                    // with Int32.TryParse.
                    this.Preferences.Add(string.Format("{0}.Dock", this.Name), this.dockPanel.Dock.ToString());
                    this.Preferences.Add(string.Format("{0}.Height", this.Name), this.dockPanel.Height);
                    this.Preferences.Add(string.Format("{0}.Width", this.Name), this.dockPanel.Width);

                    // save preferences for this form
                    PreferenceController.Instance.SavePreferences(this.Preferences);
                }
                catch (Exception ex)
                {
                    // A failure while saving is logged as a warning and does not stop the form
                    // from closing.
                    CMSLogger.Logger.Warn("Failed to save DocumentExplorerTreeList preferences", ex);
                }
            }

            // proceed
            base.OnClosing(e);
        }

        private void OnResultClicked(object sender, EventArgs e)
        {
            // The clicked result arrives as the event sender. A sender that is not a document
            // descriptor is ignored; otherwise the full document is loaded from the master session
            // by its ID and shown in the preview.
            IDocumentInfoDescriptor document = sender as IDocumentInfoDescriptor;
            if (null != document && null != this.preview)
            {
                this.preview.OpenPreview(DocumentMgmtSessionSingleton.MasterSession.GetDocument(document.ID, null));
            }
        }

        private void FieldComboEdit_EditValueChanged(object sender, EventArgs e)
        {
            // get the control
            ComboBoxEdit editor = sender as ComboBoxEdit;

            // check for valid combo box control
            if (null == editor) return;

            // get the selected field
            string selected = Convert.ToString(editor.EditValue);
            // Maps the chosen text to a sort attribute. The two fixed entries build their own
            // attributes, with Recently Updated paired with "Long", and any other text is looked
            // up by key in the dictionary that filled the combo.
            if (selected == recentlyUpdated)
                sortAttribute = new SearchAttribute(recentlyUpdated, "Long");
            else if (selected == relevancy)
                sortAttribute = new SearchAttribute(relevancy, relevancy);
            else
                sortAttribute = documentSearchTermsType.SearchTerms[selected];
        }

        private void OnPreviewDockChanged(object sender, EventArgs e)
        {
            if (null != this.preview)
            {
                this.preview.SizeMode = PictureSizeMode.Clip;
            }
        }

        private void OnPreviewCaptionChanged(string caption)
        {
            // When the dock panel reports InvokeRequired, the update is sent to its thread with
            // Invoke; otherwise it runs directly. Any exception is logged, not passed back to the
            // preview.
            try
            {
                // check for thread invocation required
                if (this.dockPanel.InvokeRequired) { this.dockPanel.Invoke(new ThreadSafePreviewCaptionChanged(this.InvokeOnPreviewCaptionChanged), new object[] { caption }); }
                else { this.InvokeOnPreviewCaptionChanged(caption); }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Delegate type that Invoke uses to run InvokeOnPreviewCaptionChanged on the dock panel's
        /// thread.
        /// </summary>
        public delegate void ThreadSafePreviewCaptionChanged(string caption);

        private void InvokeOnPreviewCaptionChanged(string caption)
        {
            // An empty or whitespace caption restores the default title, Preview.
            this.dockPanel.Text = string.IsNullOrWhiteSpace(caption) ? "Preview" : caption;
        }

        private async void OnSearchClicked(object sender, EventArgs e)
        {
            //check if doc search plugin has a Control
            if (null != searchProvider)
            {
                // combine the and terms
                StringBuilder andbuilder = new StringBuilder();
                // When a search definition is set, its ID becomes the first AND condition, so
                // results are limited to that INFOID.
                if (null != this.searchInfo)
                {
                    andbuilder.AppendFormat("(INFOID:{0})", this.searchInfo.ID);
                }
                foreach (string andCondition in this.builder.AndTerms)
                {
                    // A separator goes before every term except the first, so N terms get N-1
                    // joins.
                    if (andbuilder.Length != 0)
                    {
                        andbuilder.Append(" AND ");
                    }
                    andbuilder.Append(andCondition);
                }

                // combine the or terms
                StringBuilder orbuilder = new StringBuilder();
                foreach (string orCondition in this.builder.OrTerms)
                {
                    if (orbuilder.Length != 0)
                    {
                        orbuilder.Append(" OR ");
                    }
                    orbuilder.Append(orCondition);
                }

                // combine term types into search definitions
                string and = andbuilder.ToString();
                string or = orbuilder.ToString();
                // This local StringBuilder hides the builder field; the term control is still
                // reached as this.builder above.
                StringBuilder builder = new StringBuilder();
                // Each non-empty group is wrapped in brackets, and the two groups are joined with
                // AND. With INFOID 5, AND terms a and b, and OR terms c and d, the result is
                // ((INFOID:5) AND a AND b) AND (c OR d); with only OR terms c and d it is (c OR
                // d).
                if (!string.IsNullOrEmpty(and))
                {
                    builder.AppendFormat("({0})", and);
                }
                if (!string.IsNullOrEmpty(and) && !string.IsNullOrEmpty(or))
                {
                    builder.Append(" AND ");
                }
                if (!string.IsNullOrEmpty(or))
                {
                    builder.AppendFormat("({0})", or);
                }

                // get complete search string
                string searchText = builder.ToString();

                // check for valid search text
                if (!string.IsNullOrEmpty(searchText))
                {
                    // create a search definition for archived items
                    SearchType searchType = new SearchType(DefaultInfoTypes.Instance.DocumentType);
                    // searchType only carries the two checkbox states into the conditions below.
                    searchType.Archived = this.archivedCheckBox.Checked;
                    searchType.IncludeShortcuts = this.shortcutsCheckbox.Checked;

                    // create search details, i.e. search profile
                    List<SearchType> searchTypes = new List<SearchType>() { new SearchType(DefaultInfoTypes.Instance.DocumentType) };
                    // A normal document search is always included; an archived document search is
                    // added as a second entry only when the archived box is ticked.
                    if (searchType.Archived) searchTypes.Add(new SearchType(DefaultInfoTypes.Instance.DocumentType, string.Empty, true));
                    ISearchDetails searchDetails = new SearchDetails(searchText, searchTypes);
                    // All stops at the first false result, and the lambda returns the value it
                    // assigns, which is true in this branch, so every search option gets
                    // IncludeShortcuts set.
                    if (searchType.IncludeShortcuts) searchDetails.SearchOptions.All(so => so.IncludeShortcuts = searchType.IncludeShortcuts);

                    // set the search context
                    searchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
                    // Results are sorted by the attribute last picked in the combo.
                    searchDetails.SortAttribute = this.sortAttribute;

                    // do the search
                    // change the cursor
                    Cursor.Current = Cursors.WaitCursor;

                    // Disable the search button until the search completes
                    this.searchButton.Enabled = false;

                    // The button is disabled and the wait cursor shown from just before this call
                    // until it returns.
                    this.searchProvider.DoSearch(searchDetails, false);
                    
                    // Re-enable the search button
                    this.searchButton.Enabled = true;
                    
                    // reset cursor
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: topPanel holds the button panel at its bottom, a three-pixel splitter
        /// sits below topPanel, and resultsPanel fills the rest. resultsPanel is added to Controls
        /// first, so it docks last and its Fill takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.resultsPanel = new System.Windows.Forms.Panel();
            this.resultsGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.topPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.archivedCheckBox = new System.Windows.Forms.CheckBox();
            this.shortcutsCheckbox = new System.Windows.Forms.CheckBox();
            this.priorityLabel = new System.Windows.Forms.Label();
            this.fieldComboEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.searchButton = new System.Windows.Forms.Button();
            this.resultsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGroup)).BeginInit();
            this.topPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // resultsPanel
            // 
            this.resultsPanel.Controls.Add(this.resultsGroup);
            this.resultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsPanel.Location = new System.Drawing.Point(0, 234);
            this.resultsPanel.Name = "resultsPanel";
            this.resultsPanel.Size = new System.Drawing.Size(704, 232);
            this.resultsPanel.TabIndex = 0;
            // 
            // resultsGroup
            // 
            this.resultsGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right;
            this.resultsGroup.Location = new System.Drawing.Point(6, 0);
            this.resultsGroup.Name = "resultsGroup";
            this.resultsGroup.Size = new System.Drawing.Size(692, 220);
            this.resultsGroup.TabIndex = 0;
            this.resultsGroup.Text = "Results";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 231);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(704, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.buttonPanel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Preferences = null;
            this.topPanel.Size = new System.Drawing.Size(704, 231);
            this.topPanel.TabIndex = 1;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.shortcutsCheckbox);
            this.buttonPanel.Controls.Add(this.fieldComboEdit);
            this.buttonPanel.Controls.Add(this.priorityLabel);
            this.buttonPanel.Controls.Add(this.archivedCheckBox);
            this.buttonPanel.Controls.Add(this.searchButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 201);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(704, 30);
            this.buttonPanel.TabIndex = 4;
            // 
            // archivedCheckBox
            // 
            this.archivedCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.archivedCheckBox.Checked = true;
            this.archivedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.archivedCheckBox.Location = new System.Drawing.Point(87, 3);
            this.archivedCheckBox.Name = "archivedCheckBox";
            this.archivedCheckBox.Size = new System.Drawing.Size(200, 19);
            this.archivedCheckBox.TabIndex = 1;
            this.archivedCheckBox.Text = "Include Documents from Archived {0}";
            this.archivedCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.archivedCheckBox.UseVisualStyleBackColor = true;
            // 
            // shortcutsCheckbox
            // 
            this.shortcutsCheckbox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.shortcutsCheckbox.Checked = false;
            this.shortcutsCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.shortcutsCheckbox.Location = new System.Drawing.Point(545, 3);
            this.shortcutsCheckbox.Name = "shortcutsCheckbox";
            this.shortcutsCheckbox.Size = new System.Drawing.Size(120, 19);
            this.shortcutsCheckbox.TabIndex = 1;
            this.shortcutsCheckbox.Text = "Include Shortcuts";
            this.shortcutsCheckbox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.shortcutsCheckbox.UseVisualStyleBackColor = true;
            // 
            // priorityLabel
            // 
            this.priorityLabel.Text = "Prioritise Results By";
            this.priorityLabel.Location = new System.Drawing.Point(297, 2);
            this.priorityLabel.Size = new System.Drawing.Size(120, 19);
            this.priorityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // fieldComboEdit
            // 
            this.fieldComboEdit.EditValue = "";
            this.fieldComboEdit.Location = new System.Drawing.Point(405, 2);
            this.fieldComboEdit.Name = "fieldComboEdit";
            this.fieldComboEdit.EditValueChanged += new System.EventHandler(this.FieldComboEdit_EditValueChanged);
            this.fieldComboEdit.Size = new System.Drawing.Size(135, 20);
            this.fieldComboEdit.TabIndex = 0;
            this.fieldComboEdit.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.fieldComboEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.fieldComboEdit.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            // 
            // searchButton
            // 
            this.searchButton.Location = new System.Drawing.Point(6, 0);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 0;
            this.searchButton.Text = "Search";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new EventHandler(this.OnSearchClicked);
            // 
            // SearchTermBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 466);
            this.Controls.Add(this.resultsPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.topPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "SearchTermBuilderForm";
            this.Text = "{0} - Advanced Search";
            this.resultsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.resultsGroup)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
