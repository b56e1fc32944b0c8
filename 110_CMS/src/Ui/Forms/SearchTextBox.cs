/*
 * Provides a search box control built on a DevExpress ButtonEdit whose embedded buttons run a
 * search, clear it, open a search-term builder form, close a docked options panel, or pop up a
 * menu of recent searches and sort choices. Key presses and button clicks go through two handlers
 * into OnSearch and OnClearSearch, which raise the public events in the order BeforeSearch,
 * Search, AfterSearch, or else ClearSearch. Search history, the chosen sort order and the
 * categorised-search mode are kept in one config file that is read at construction and rewritten
 * after each search or settings change. The categorised and content-search flags are static, so
 * every instance shares them.
 */
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Config;
using CMS.Ui.Forms.Search;
using CMS.Ui.Preference;
using CMS.Ui.Search;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars.Docking;

using Crownwood.DotNetMagic.Menus;
using CMS.Ui.Docking;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// A <see cref="UserControl"/> that allows input of search terms. This
    /// control offers a selection of constraints to modify the search
    /// terms before they are applied.
    /// </summary>
    public class SearchTextBox : UserControl, ISearchTextBox
    {
        /// <summary>
        /// Static, so the mode is shared by every SearchTextBox in the process. It is set from the
        /// config file in ReadSearchSettings, flipped by the Classic Search menu item, and forced
        /// to false when categorised search is disabled.
        /// </summary>
        public static bool CategorisedSearch;
        /// <summary>
        /// Static and shared by all instances; toggled only by the content-search menu item and
        /// never written to the config file, so it does not survive a restart.
        /// </summary>
        public static bool ContentSearch;
        private AdvancedSearchControl _searchOptionsPanel = null;

        /// <summary>
        /// Tag that OnHideOptions compares, ignoring case, against each dock panel's Tag to find
        /// the options panel to remove.
        /// </summary>
        private const string DOCKING_PANEL_TAG = "SearchOptionsTag";

        /// <summary>
        /// Prefix for the preference keys under which OnHideOptions stores the panel size, giving
        /// keys such as "oe.ui.form.advsearch.height".
        /// </summary>
        private const string PREF_KEY = "oe.ui.form.advsearch.";

        /// <summary>
        /// These four strings are the Tag values given to the editor buttons in
        /// InitializeComponent; GetButton matches them case-sensitively, and OnButtonClicked
        /// matches them ignoring case.
        /// </summary>
        private const string SEARCH = "Search";
        private const string OPTIONS = "Options";
        private const string OPTIONSHIDE = "OptionsHide";
        private const string HISTORY = "History";

        /// <summary>
        /// File name appended to PreferenceController.ConfigRoot and ClientPath to form the path
        /// used by every read and write of the settings file.
        /// </summary>
        private const string OE_SEARCH_HISTORY = "OESearchHistory.config";
        private const char SEARCH_HISTORY_SEPARATOR = 'ß';
        /// <summary>
        /// Each of these three prefixes starts one line of the settings file, and each ends with
        /// the separator character. Readers find a line with StartsWith and strip the prefix before
        /// parsing the rest.
        /// </summary>
        private const string SEARCH_HISTORY = "SearchHistoryß";
        private const string SORT_ORDER = "SavedSortOrderß";
        private const string SEARCH_MODE = "CategorisedSearchModeß";
        /// <summary>
        /// Used by SaveSearchSettings as the number of old entries it copies: all ten when a new
        /// term is added in front, nine when only settings are saved.
        /// </summary>
        private const int MAX_SEARCH_HISTORY = 10;

        private ButtonEdit searchText;
        private EditorButton searchButton;
        private EditorButton historyButton;
        private EditorButton optionsButton;
        private EditorButton optionsHideButton;

        private IContainer components = null;
        private Image searchImage = null;

        private bool showDefaultSearchOn = true;
        private bool categorisedSearchEnabled = true;

        #region Retention
        /// <summary>
        /// Builds a new list on each call by reading six configuration flags. Client and case
        /// searches default to on and document searches to off when a key is absent. The archived
        /// variants pass true as the third SearchType argument; the plain client and case entries
        /// pass false, and the plain document entry uses the two-argument constructor.
        /// </summary>
        public static List<SearchType> DefaultSearchTypes()
        {
            List<SearchType> types = new List<SearchType>();

            if ( CMSConfigurationSettings.GetConfigBoolean( "cms.search.clients", true ) )
                types.Add( new SearchType( DefaultInfoTypes.Instance.ClientType, "cms.search.clients", false ) );

            if ( CMSConfigurationSettings.GetConfigBoolean( "cms.search.archived.clients", true ) )
                types.Add( new SearchType( DefaultInfoTypes.Instance.ClientType, "cms.search.archived.clients", true ) );

            if ( CMSConfigurationSettings.GetConfigBoolean( "cms.search.cases", true ) )
                types.Add( new SearchType( DefaultInfoTypes.Instance.CaseType, "cms.search.cases", false ) );

            if ( CMSConfigurationSettings.GetConfigBoolean( "cms.search.archived.cases", true ) )
            {
                types.Add( new SearchType( DefaultInfoTypes.Instance.CaseType, "cms.search.archived.cases", true ) );
            }

            if ( CMSConfigurationSettings.GetConfigBoolean( "cms.search.documents", false ) )
                types.Add( new SearchType( DefaultInfoTypes.Instance.DocumentType, "cms.search.documents" ) );

            if ( CMSConfigurationSettings.GetConfigBoolean( "cms.search.archived.documents", false ) )
                types.Add( new SearchType( DefaultInfoTypes.Instance.DocumentType, "cms.search.archived.documents", true ) );
            return types;
        }

        /// <summary>
        /// Calls DefaultSearchTypes on every read, so configuration changes show up on the next
        /// access and callers get a fresh list they can change freely.
        /// </summary>
        public static List<SearchType> GlobalSearchOptions
        {
            get
            {
                return DefaultSearchTypes();
            }
        }
        #endregion

        /// <summary>
        /// Event to indicate that the user wishes to conclude the search they
        /// have initially specified using the current search terms and
        /// constraints.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Search;
        [field: NonSerialized]
        public event EventHandler BeforeSearch;
        [field: NonSerialized]
        public event EventHandler AfterSearch;
        /// <summary>
        /// Event to indicate that the user wishes to clear and cancel the
        /// on-going search.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ClearSearch;
        /// <summary>
        /// Event to indicate that the user has changed the search options.
        /// This intentionally fires when <em>any</em> of the search options
        /// change. The caller will have to keep track of manual changes
        /// through the <see cref="ISearchableAttribute"/> interface.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OptionsChanged;

        /// <summary>
        /// Null until ReadSearchSettings, OnSearch, OnShowHistory or a sort menu item sets it.
        /// SaveSearchSettings and the sort menu read its Name, so those paths first make sure it is
        /// set.
        /// </summary>
        public SearchAttribute SortAttribute { get; set; }

        public bool AllowEmptyTextSearch 
        { 
            get 
            {
                return this.allowEmptyTextSearch;
            }
            set
            {
                this.allowEmptyTextSearch = value;
            }
        }

        /// <summary>
        /// Re-reads the settings file on every access rather than caching, so each history menu and
        /// each save sees what is currently on disk.
        /// </summary>
        private List<string> SearchTextHistory
        {
            get
            {
                return ReadSearchTextHistory();
            }
        }

        /// <summary>
        /// Read the Seach History text from the OESearchHistory.config file
        /// </summary>
        /// <returns>List of History String</returns>
        private List<string> ReadSearchTextHistory()
        {
            // Check if the OESearchHistory.config file exists is then attempt to read the Seach history from it
            string path = String.Format("{0}{1}{2}", PreferenceController.ConfigRoot, PreferenceController.ClientPath, OE_SEARCH_HISTORY);
            // A missing file or any read or parse error yields an empty list, so callers never
            // receive null.
            if (File.Exists(path))
            {
                try
                {
                    string[] lines = File.ReadAllLines(path);
                    if (lines.Any())
                    {
                        // Only the first line that starts with the history prefix is used. For
                        // example, "SearchHistoryßfooßbarß" loses its prefix to become "fooßbarß",
                        // splits into "foo", "bar" and an empty string, and the empty trailing
                        // entry is dropped, giving ["foo", "bar"].
                        var str = lines.FirstOrDefault(i => i.StartsWith(SEARCH_HISTORY));
                        if (!String.IsNullOrEmpty(str))
                        {
                            str = str.Substring(SEARCH_HISTORY.Length);
                            var splitentries = str.Split(SEARCH_HISTORY_SEPARATOR);
                            var output = new List<string>();
                            foreach (var entry in splitentries)
                                if (!string.IsNullOrEmpty(entry))
                                    output.Add(entry);
                            return output;
                        }
                    }
                }
                catch (Exception)
                {
                    return new List<string>();
                }
            }
            return new List<string>();
        }

        /// <summary>
        /// Reads the Sort criteria and Search mode setting from the OESearchHistory.config file
        /// </summary>
        private void ReadSearchSettings()
        {
            // Uses the same path as ReadSearchTextHistory. The file's values are applied only
            // while SortAttribute is still null, which is the case when this runs from the
            // constructor.
            string path = String.Format("{0}{1}{2}", PreferenceController.ConfigRoot, PreferenceController.ClientPath, OE_SEARCH_HISTORY);
            if (File.Exists(path))
            {
                try
                {
                    string[] lines = File.ReadAllLines(path);
                    if (lines.Any())
                    {
                        if (SortAttribute == null)
                        {
                            // Sets relevancy first, so it stays as the sort when the sort line is
                            // missing, empty, or not an enum name that TryParse accepts.
                            SetDefaultSortAttribute();

                            var sortOrder = lines.FirstOrDefault(i => i.StartsWith(SORT_ORDER));
                            if (!String.IsNullOrEmpty(sortOrder))
                            {
                                var str = sortOrder.Substring(SORT_ORDER.Length);
                                SearchConstants.SortCriteria sortCriteria;
                                if (!string.IsNullOrEmpty(str)
                                    && Enum.TryParse(str.Trim(), out sortCriteria))
                                {
                                    // The "long" type is paired with the relevancy and last-update
                                    // criteria and "string" with the name criteria, the same pairs
                                    // the sort menu handlers build. Any other parsed value falls
                                    // back to relevancy.
                                    SortAttribute = sortCriteria switch
                                    {
                                        SearchConstants.SortCriteria.SortByLastUpdateAscending => new SearchAttribute(SearchConstants.SortCriteria.SortByLastUpdateAscending.ToString(), "long"),
                                        SearchConstants.SortCriteria.SortByLastUpdateDescending => new SearchAttribute(SearchConstants.SortCriteria.SortByLastUpdateDescending.ToString(), "long"),
                                        SearchConstants.SortCriteria.SortByNameDescending => new SearchAttribute(SearchConstants.SortCriteria.SortByNameDescending.ToString(), "string"),
                                        SearchConstants.SortCriteria.SortByNameAscending => new SearchAttribute(SearchConstants.SortCriteria.SortByNameAscending.ToString(), "string"),
                                        _ => new SearchAttribute(SearchConstants.SortCriteria.SortByRelevancy.ToString(), "long"),
                                    };
                                }
                            }

                            // The mode line holds the text of a bool as written by
                            // SaveSearchSettings. Only a case-insensitive match with "True" turns
                            // categorised search on; any other value leaves the static flag as it
                            // was.
                            var searchMode = lines.FirstOrDefault(i => i.StartsWith(SEARCH_MODE));
                            if (!String.IsNullOrEmpty(searchMode))
                            {
                                var str = searchMode.Substring(SEARCH_MODE.Length);
                                if (!string.IsNullOrEmpty(str)
                                    && string.Equals(str, true.ToString(), StringComparison.CurrentCultureIgnoreCase))
                                    CategorisedSearch = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any error while reading falls back to relevancy sorting and classic,
                    // non-categorised search.
                    SetDefaultSortAttribute();
                    CategorisedSearch = false;
                }
            }
            // Runs whether or not the file existed, so when categorised search is disabled the
            // file's sort and mode are overridden with relevancy and classic search.
            if (!categorisedSearchEnabled)
            {
                SetDefaultSortAttribute();
                CategorisedSearch = false;
            }
        }

        #region ISearchTextBox implementation
        /// <summary>
        /// Lists the search constraints to be applied during the next search.
        /// These are lists of specified types, on which the
        /// <see cref="UserControl"/> will search for the terms provided.
        /// </summary>
        public List<SearchType> SelectedSearchTypes
        {
            // Ignores any user choice and returns the configured defaults, rebuilt on each read
            // through GlobalSearchOptions.
            get { return GlobalSearchOptions; }
        }

        /// <summary>
        /// Lists the search constraints to be applied during the next search.
        /// These are lists of specified fields on which the
        /// <see cref="UserControl"/> will search for the terms provided. These
        /// are results from a list of fields that are read from design-time
        /// settings, and modified by the user during run-time. Modifications
        /// are saved between user sessions.
        /// </summary>
        public ICollection<string> SelectedSearchFields
        {
            get
            {
                // Without an options panel there are no selected attributes, so an empty list is
                // returned instead of null.
                if (_searchOptionsPanel == null)
                {
                    return new List<string>(0);
                }
                var result = new List<string>();
                // Collects the SearchName of each attribute the options panel reports as selected,
                // in the panel's order.
                foreach (SearchableAttributeInfo att in _searchOptionsPanel.SelectedAttributes)
                    result.Add(att.SearchName);
                return result;
            }
        }
        #endregion

        /// <summary>
        /// Controls the display of the options button. Hiding this button
        /// inherently prevents the user from opening and using the search
        /// options. This has no discernable effect on the use of the search
        /// term choice. This can be turned off if you wish to manage the
        /// display of search options manually.
        /// </summary>
        public bool ShowOptions
        {
            set
            {
                // GetButton returns null if no button carries the options tag, in which case the
                // setter does nothing.
                var button = GetButton(OPTIONS);
                if (button != null)
                {
                    button.Visible = value;
                }
            }
        }

        /// <summary>
        /// Controls the display of the default search settings menu (displayed on the history button.)
        /// </summary>
        public bool ShowDefaultSearchOn
        {
            // Only read by OnShowHistory when it builds the menu, so a change takes effect the
            // next time the history menu opens.
            set
            {
                this.showDefaultSearchOn = value;
            }
        }

        /// <summary>
        /// Controls the availability of the Classic search toggle setting. The categorised search setting would be ommitted from the history button menu if set to false.
        /// </summary>
        public bool CategorisedSearchEnabled
        {
            // Read by ReadSearchSettings, OnSearch and OnShowHistory; when false they reset to
            // relevancy sorting and classic search and leave out the sort and mode menu items.
            set
            {
                this.categorisedSearchEnabled = value;
            }
        }

        /// <summary>
        /// Passed to SearchTermBuilderForm.Instance when the options button opens the search-term
        /// builder.
        /// </summary>
        public IDDInfoDescriptor SearchInfo
        {
            get
            {
                return searchInfo;
            }
            set
            {
                searchInfo = value;
            }
        }

        private IDDInfoDescriptor searchInfo = null;
        private bool allowEmptyTextSearch = false;

        /// <summary>
        /// A BeforeSearch handler can set this to true to stop Search and AfterSearch from firing.
        /// OnSearch resets it to false afterwards, so it cancels only one search.
        /// </summary>
        public bool CancelSearch
        {
            get
            {
                return cancelSearch;
            }
            set
            {
                cancelSearch = value;
            }
        }

        private bool cancelSearch = false;

        /// <summary>
        /// When true, OnShowHistory adds a checkable menu item, captioned by ShowContentText, that
        /// toggles the static ContentSearch flag.
        /// </summary>
        public bool ShowContentSearchOn
        {
            get
            {
                return showContentSearchOn;
            }
            set
            {
                showContentSearchOn = value;
            }
        }

        private bool showContentSearchOn = false;

        public string ShowContentText
        {
            get
            {
                return showContentSearchText;
            }
            set
            {
                showContentSearchText = value;
            }
        }

        private string showContentSearchText = "Search Content";

        /// <summary>
        /// The getter trims the editor text, so OnSearch's empty check treats whitespace-only input
        /// as empty. The setter stores the value as given.
        /// </summary>
        public override string Text
        {
            get
            {
                return searchText.Text.Trim();
            }
            set
            {
                searchText.Text = value;
            }
        }

        /// <summary>
        /// Maps to the editor's NullValuePrompt, which InitializeComponent sets to "Search" and
        /// shows while the box is empty.
        /// </summary>
        public string SearchTextWatermark
        {
            get
            {
                return searchText.Properties.NullValuePrompt;
            }
            set
            {
                searchText.Properties.NullValuePrompt = value;
            }
        }

        /// <summary>
        /// InitializeComponent must run first because CustomInitializeComponent looks up the
        /// buttons it creates. The stored sort and mode are then loaded.
        /// </summary>
        public SearchTextBox()
        {
            this.InitializeComponent();
            this.CustomInitializeComponent();
            ReadSearchSettings();
        }

        /// <summary>
        /// A user-added initialisation method that can be run through the
        /// designer.
        /// </summary>
        private void CustomInitializeComponent()
        {
            // Attach handlers for accepting certain keyboard keys and
            // attaching a handler for when buttons are clicked, this makes sure
            // all button clicks end up in one place, rather than having a
            // handler for each button.
            searchText.PreviewKeyDown += OnPreviewKeyDown;
            searchText.ButtonClick += OnButtonClicked;

            GetButton(OPTIONSHIDE).Visible = false;
        }

        /// <summary>
        /// Runs the same path as pressing Return, so the empty-text rule and CancelSearch apply.
        /// </summary>
        public void DoSearch()
        {
            this.OnSearch(this, new System.EventArgs());
        }

        public void ShowHistoryButton( bool showHistoryButton )
        {
            this.historyButton.Visible = showHistoryButton;
        }

        /// <summary>
        /// Special property to watch out for key-up and key-down events that
        /// are otherwise used for more than just letter entry.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only an unmodified Return or Escape matches, because KeyData includes modifier keys.
            if (e.KeyData == Keys.Return)
            {
                OnSearch(this, e);
            }

            else if (e.KeyData == Keys.Escape)
            {
                OnClearSearch(this, e);
            }
        }

        /// <summary>
        /// A simple event-handler to sort out which buttons are being pressed,
        /// and which search box is calling each button. This is internal
        /// specifically to handle the three different search boxes possible.
        /// </summary>
        /// <param name="sender">The object that sent the event, if one exists</param>
        /// <param name="e">A button-specific event argument</param>
        private void OnButtonClicked(object sender, ButtonPressedEventArgs e)
        {
            // A button whose Tag is not a string becomes an empty tag and matches none of the
            // branches below, so its click is ignored.
            var type = e.Button.Tag is string ? (string)e.Button.Tag : string.Empty;
            if (string.Compare(type, SEARCH, true) == 0)
            {
                // Two things are possible, the user was just searching
                // for something, or they were trying to stop searching:
                if (e.Button.Kind == ButtonPredefines.Clear)
                {
                    OnClearSearch(sender, e);
                }

                else
                {
                    OnSearch(sender, e);
                }
            }

            else if (string.Compare(type, OPTIONS, true) == 0)
            {
                // Show the advanced search options form
                OnShowOptions(sender, e);
            }
            else if (string.Compare(type, OPTIONSHIDE, true) == 0)
            {
                // Hide the advanced search options form
                OnHideOptions(sender, e);
            }

            else if (string.Compare(type, HISTORY, true) == 0)
            {
                // Show the searching history popup
                OnShowHistory(sender, e);
            }
        }

        /// <summary>
        /// Works only when the sender is a Crownwood MenuCommand; it copies the command's text into
        /// the box and searches with it.
        /// </summary>
        private void OnSearchHistoryClicked(object sender, EventArgs e)
        {
            MenuCommand senderMenuCommand = sender as MenuCommand;

            if (senderMenuCommand == null)
            {
                return;
            }

            Text = senderMenuCommand.Text;

            OnSearch(sender, e);
        }

        /// <summary>
        /// Fire off an event picked up by the containing form to request a search using
        /// the current search text.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSearch(object sender, EventArgs e)
        {
            // With empty-text searches not allowed, an empty or whitespace-only box does nothing:
            // the button keeps its glyph, no event fires and no history is saved.
            if (!this.allowEmptyTextSearch && string.IsNullOrEmpty(this.Text))
            {
                return;
            }

            var button = GetButton(SEARCH);
            if (button == null)
            {
                return;
            }

            // Makes sure a sort order exists before the events fire, and forces relevancy whenever
            // categorised search is disabled.
            if (this.SortAttribute == null 
                || !this.categorisedSearchEnabled)
                this.SetDefaultSortAttribute();

            // Toggle the search button image over to the stop button:
            button.Kind = ButtonPredefines.Clear;

            if (BeforeSearch != null)
            {
                this.BeforeSearch(this, EventArgs.Empty);
            }
            
            // The button was already switched to Clear before BeforeSearch ran, so it stays
            // showing Clear even when a handler cancels the search.
            if (!this.CancelSearch)
            {
                if (this.Search != null)
                {
                    this.Search(this, new EventArgs());
                }
                
                if (this.AfterSearch != null)
                {
                    this.AfterSearch(this, EventArgs.Empty);
                }
            }
            // Settings are saved even for a cancelled search, so its text still goes to the top of
            // the history.
            this.CancelSearch = false;

            // Save the search to the history:
            SaveSearchSettings(Text);
        }

        /// <summary>
        /// Fire off an event to cancel the current search.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClearSearch(object sender, EventArgs e)
        {
            // If no search button is found, nothing is cleared and ClearSearch is not raised.
            var button = GetButton(SEARCH);
            if (button == null)
            {
                return;
            }

            // Toggle the stop button image back to the search button:
            button.Kind = ButtonPredefines.Glyph;

            // Clear the text in the search box:
            searchText.Text = string.Empty;

            if (this.ClearSearch != null)
            {
                this.ClearSearch(this, new EventArgs());
            }
        }

        /// <summary>
        /// Opens the search-term builder for SearchInfo as a maximised MDI child of the shared
        /// search parent. The wait cursor is restored in the finally block on every exit, including
        /// the early return.
        /// </summary>
        private void OnShowOptions(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                SearchTermBuilderForm searchTermBuilderForm = SearchTermBuilderForm.Instance(searchInfo);


                // Does nothing when the builder form is already the active MDI child.
                if (SearchMdiParent.Instance.Parent.ActiveMdiChild == searchTermBuilderForm)
                {
                    return;
                }

                FormWindowState activeWindowState = FormWindowState.Minimized;
                FormWindowState newWindowState = FormWindowState.Maximized;

                if (SearchMdiParent.Instance.Parent.ActiveMdiChild != null)
                {
                    activeWindowState = newWindowState = SearchMdiParent.Instance.Parent.ActiveMdiChild.WindowState;
                }

                searchTermBuilderForm.MdiParent = SearchMdiParent.Instance.Parent;
                searchTermBuilderForm.WindowState = FormWindowState.Maximized;
                searchTermBuilderForm.Show();
                searchTermBuilderForm.BringToFront();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Swaps the options buttons back, finds the first dock panel tagged with DOCKING_PANEL_TAG
        /// and removes it. It then saves the panel's last height and width and the options panel's
        /// own preferences. Nothing after the visibility swap runs when no tagged panel exists.
        /// </summary>
        private void OnHideOptions(object sender, EventArgs e)
        {
            GetButton(OPTIONS).Visible = true;
            GetButton(OPTIONSHIDE).Visible = false;
            DockPanel activePanel = null;

            foreach (DockPanel panel in DockingSingleton.Instance.DockManagerInstance.Panels)
            {
                if (panel.Tag != null && string.Compare(panel.Tag.ToString(), DOCKING_PANEL_TAG, true) == 0)
                {
                    activePanel = panel;
                    break;
                }
            }
            if (activePanel == null)
            {
                return;
            }

            DockingSingleton.Instance.DockManagerInstance.RemovePanel(activePanel);

            Dictionary<string, object> prefs = new Dictionary<string, object>();

            prefs.Add(PREF_KEY + "height", activePanel.Size.Height);
            prefs.Add(PREF_KEY + "width", activePanel.Size.Width);
            PreferenceController.Instance.SavePreferences(prefs);
            _searchOptionsPanel.SavePreferences(String.Empty);

            // OptionsChanged is raised only when the removed panel implements ISearchPanel and
            // someone is subscribed.
            var searchPanel = (object)activePanel as ISearchPanel;
            if (searchPanel != null && OptionsChanged != null)
            {
                this.OptionsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Builds a new context menu on every click: recent searches read from disk, then optional
        /// items for default search types, classic mode with sort orders, and content search. It is
        /// shown at the cursor position converted to this control's coordinates.
        /// </summary>
        private void OnShowHistory(object sender, EventArgs e)
        {
            var contextMenu = new ContextMenuStrip();

            var historyItem = new ToolStripMenuItem("Recent Searches");
            contextMenu.Items.Add(historyItem);

            foreach (string text in SearchTextHistory)
            {

                ToolStripMenuItem subItem = new ToolStripMenuItem(text);

                subItem.Click += OnHistoryMenuClick;

                historyItem.DropDownItems.Add(subItem);
            }

            if (this.showDefaultSearchOn)
            {

                ToolStripMenuItem searchOnItem = new ToolStripMenuItem("Default Search On...");
                searchOnItem.Click += OnSelectDefaultSearchOnItems;
                contextMenu.Items.Add(searchOnItem);
            }

            if (this.categorisedSearchEnabled)
            {
                // The Checked states below read SortAttribute.Name, so a null sort is replaced
                // with relevancy first.
                if (SortAttribute == null)
                    SetDefaultSortAttribute();

                ToolStripMenuItem classicSearchItem = new ToolStripMenuItem("Classic Search");
                classicSearchItem.Click += OnToggleCategorisedSearch;
                classicSearchItem.Checked = !CategorisedSearch;
                contextMenu.Items.Add(classicSearchItem);

                ToolStripMenuItem searchByRankingItem = new ToolStripMenuItem("Sort By Search Ranking");
                searchByRankingItem.Click += new EventHandler(OnSelectSearchByRanking);
                searchByRankingItem.Checked = SortAttribute.Name == SearchConstants.SortCriteria.SortByRelevancy.ToString();
                // Each sort item is disabled in classic mode; it is enabled only while categorised
                // search is on.
                searchByRankingItem.Enabled = CategorisedSearch;
                contextMenu.Items.Add(searchByRankingItem);

                ToolStripMenuItem searchByDateDescItem = new ToolStripMenuItem("Sort By Date Desc");
                searchByDateDescItem.Click += new EventHandler(OnSelectSearchByDateDesc);
                searchByDateDescItem.Checked = SortAttribute.Name == SearchConstants.SortCriteria.SortByLastUpdateDescending.ToString();
                searchByDateDescItem.Enabled = CategorisedSearch;
                contextMenu.Items.Add(searchByDateDescItem);

                ToolStripMenuItem searchByDateAscItem = new ToolStripMenuItem("Sort By Date Asc");
                searchByDateAscItem.Click += new EventHandler(OnSelectSearchByDateAsc);
                searchByDateAscItem.Checked = SortAttribute.Name == SearchConstants.SortCriteria.SortByLastUpdateAscending.ToString();
                searchByDateAscItem.Enabled = CategorisedSearch;
                contextMenu.Items.Add(searchByDateAscItem);

                ToolStripMenuItem searchByNameDescItem = new ToolStripMenuItem("Sort By Name Desc");
                searchByNameDescItem.Click += new EventHandler(OnSelectSearchByNameDesc);
                searchByNameDescItem.Checked = SortAttribute.Name == SearchConstants.SortCriteria.SortByNameDescending.ToString();
                searchByNameDescItem.Enabled = CategorisedSearch;
                contextMenu.Items.Add(searchByNameDescItem);

                ToolStripMenuItem searchByNameAscItem = new ToolStripMenuItem("Sort By Name Asc");
                searchByNameAscItem.Click += new EventHandler(OnSelectSearchByNameAsc);
                searchByNameAscItem.Checked = SortAttribute.Name == SearchConstants.SortCriteria.SortByNameAscending.ToString();
                searchByNameAscItem.Enabled = CategorisedSearch;
                contextMenu.Items.Add(searchByNameAscItem);
            }

            if (this.showContentSearchOn)
            {
                ToolStripMenuItem searchByContentItem = new ToolStripMenuItem(showContentSearchText);
                searchByContentItem.Click += new EventHandler(OnSelectSearchByContent);
                searchByContentItem.Checked = ContentSearch;
                searchByContentItem.Enabled = showContentSearchOn;
                contextMenu.Items.Add(searchByContentItem);
            }

            // Keeps the shared mode and sort at classic and relevancy whenever this box does not
            // offer categorised search.
            if (!this.categorisedSearchEnabled)
            {
                SetDefaultSortAttribute();
                CategorisedSearch = false;
            }

            contextMenu.Show(this, this.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Leaving categorised mode also resets the sort to relevancy. The new mode and sort are
        /// written to disk without adding a history entry.
        /// </summary>
        private void OnToggleCategorisedSearch(object sender, EventArgs e)
        {
            CategorisedSearch = !CategorisedSearch;
            if (!CategorisedSearch)
                SetDefaultSortAttribute();
            SaveSearchSettings();
        }

        /// <summary>
        /// Flips the static ContentSearch flag through the clicked item's check mark; no settings
        /// are written.
        /// </summary>
        private void OnSelectSearchByContent(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            menuItem.Checked = !ContentSearch;
            ContentSearch = menuItem.Checked;
        }

        /// <summary>
        /// Each sort handler below stores a fixed criterion with its value type and saves the
        /// settings without adding a history entry.
        /// </summary>
        private void OnSelectSearchByRanking(object sender, EventArgs e)
        {
            SetDefaultSortAttribute();
            SaveSearchSettings();
        }

        private void OnSelectSearchByDateDesc(object sender, EventArgs e)
        {
            SortAttribute = new SearchAttribute(SearchConstants.SortCriteria.SortByLastUpdateDescending.ToString(), "long");
            SaveSearchSettings();
        }

        private void OnSelectSearchByDateAsc(object sender, EventArgs e)
        {
            SortAttribute = new SearchAttribute(SearchConstants.SortCriteria.SortByLastUpdateAscending.ToString(), "long");
            SaveSearchSettings();
        }

        private void OnSelectSearchByNameDesc(object sender, EventArgs e)
        {
            SortAttribute = new SearchAttribute(SearchConstants.SortCriteria.SortByNameDescending.ToString(), "string");
            SaveSearchSettings();
        }

        private void OnSelectSearchByNameAsc(object sender, EventArgs e)
        {
            SortAttribute = new SearchAttribute(SearchConstants.SortCriteria.SortByNameAscending.ToString(), "string");
            SaveSearchSettings();
        }

        /// <summary>
        /// Relevancy with type "long" is the fallback sort used by every reset path.
        /// </summary>
        private void SetDefaultSortAttribute()
        {
            SortAttribute = new SearchAttribute(SearchConstants.SortCriteria.SortByRelevancy.ToString(), "long");
        }

        private void OnSelectDefaultSearchOnItems(object sender, EventArgs e)
        {
            DefaultSearchOnForm form = new DefaultSearchOnForm();
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();
        }

        /// <summary>
        /// Copies the chosen history entry into the box and searches with it, which also moves that
        /// entry to the front of the saved history.
        /// </summary>
        private void OnHistoryMenuClick(object sender, EventArgs e)
        {
            var senderMenuCommand = sender as ToolStripMenuItem;

            if (senderMenuCommand == null || String.IsNullOrEmpty(senderMenuCommand.Text))
            {
                return;
            }

            Text = senderMenuCommand.Text;

            this.OnSearch(this, new EventArgs());
        }

        /// <summary>
        /// The comparison here is case-sensitive, unlike OnButtonClicked, so the name must match
        /// the button Tag exactly. It returns null when no button matches.
        /// </summary>
        private EditorButton GetButton(string name)
        {
            foreach (EditorButton button in searchText.Properties.Buttons)
            {
                if (String.Compare(name, button.Tag is string ? (string)button.Tag : string.Empty, false) == 0)
                {
                    return button;
                }
            }

            return null;
        }

        /// <summary>
        /// Save the list of search terms to a preferences file.
        /// </summary>
        /// <param name="searchText">The text to be saved to the preferences file, or null if only the settings need to be saved</param>
        private void SaveSearchSettings(string searchText = null)
        {
            try
            {
                var entries = this.SearchTextHistory;
                // Null, empty or whitespace-only text means only the sort and mode are saved, and
                // the history is copied without a new term.
                bool addText = !string.IsNullOrWhiteSpace(searchText);
                var maxEntries = addText ? MAX_SEARCH_HISTORY : MAX_SEARCH_HISTORY - 1;
                var searchHistoryStr = new StringBuilder();
                searchHistoryStr.Append(SEARCH_HISTORY);
                //Prepend the text entry at the beginning of the string only if it is valid
                if (addText)
                {
                    searchHistoryStr.AppendFormat("{0}{1}", searchText.Trim(), SEARCH_HISTORY_SEPARATOR);
                }
                // The limit counts old entries read, not entries written, so a skipped duplicate
                // still uses up one of the slots.
                for (var i = 0; i < entries.Count && i < maxEntries; i++)
                {
                    if (addText && string.Equals(searchText.Trim(), entries[i], StringComparison.OrdinalIgnoreCase))
                        continue;
                    searchHistoryStr.AppendFormat("{0}{1}", entries[i], SEARCH_HISTORY_SEPARATOR);
                }
                var path = String.Format("{0}{1}{2}", PreferenceController.ConfigRoot, PreferenceController.ClientPath, OE_SEARCH_HISTORY);
                // The existing file is deleted and then recreated, so the three lines replace any
                // earlier content.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                var sw = File.CreateText(path);

                sw.WriteLine(searchHistoryStr.ToString());
                // SortAttribute must be non-null here; every caller of this method ensures that
                // first.
                sw.WriteLine(SORT_ORDER + SortAttribute.Name);
                sw.WriteLine(String.Format("{0}{1}", SEARCH_MODE, CategorisedSearch));

                sw.Close();
            }
            catch (Exception)
            {

            }
        }

        #region ISearchTextBox Members

        /// <summary>
        /// Re-enables the control and its search button after StartWaitStatus disabled them while a
        /// search ran.
        /// </summary>
        public void EndWaitStatus()
        {
            this.Enabled = true;
            this.searchButton.Enabled = true;
        }

        public void StartWaitStatus()
        {
            this.Enabled = false;
            this.searchButton.Enabled = false;
        }

        #endregion

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose call, then lets the base
        /// class release the child editor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates the text editor with four tagged buttons in the order search, history, options
        /// and hide-options; the tags are what GetButton and OnButtonClicked look for. The search
        /// and options images come from the control's resources, and the editor copies the
        /// control's look-and-feel settings and fills the control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SearchTextBox));
            this.searchImage = (Image)resources.GetObject("searchText.Properties.Buttons");
            this.searchText = new ButtonEdit();
            this.searchButton = new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, ImageLocation.MiddleCenter, this.searchImage, new KeyShortcut(Keys.None), "", SEARCH);
            this.historyButton = new EditorButton(HISTORY, ButtonPredefines.Combo);
            this.optionsButton = new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, ImageLocation.MiddleCenter, (Image)resources.GetObject("searchText.Properties.Buttons1"), new KeyShortcut(Keys.None), "", OPTIONS);
            this.optionsHideButton = new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, ImageLocation.MiddleCenter, (Image)resources.GetObject("searchText.Properties.Buttons2"), new KeyShortcut(Keys.None), "", OPTIONSHIDE);
            ((ISupportInitialize)this.searchText.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // searchText
            // 
            this.searchText.Dock = DockStyle.Fill;
            this.searchText.Location = new Point(0, 0);
            this.searchText.Name = "searchText";
            this.searchText.Properties.Buttons.AddRange(new EditorButton[] {
                this.searchButton,
                this.historyButton,
                this.optionsButton,
                this.optionsHideButton});
            this.searchText.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.searchText.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.searchText.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            this.searchText.Size = new Size(150, 20);
            this.searchText.Properties.NullValuePrompt = SEARCH;
            this.searchText.Properties.NullValuePromptShowForEmptyValue = true;
            this.searchText.TabIndex = 0;
            // 
            // SearchTextBox
            // 
            this.Name = "SearchTextBox";
            this.Size = new Size(150, 20);
            this.Controls.Add(this.searchText);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            ((ISupportInitialize)this.searchText.Properties).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
