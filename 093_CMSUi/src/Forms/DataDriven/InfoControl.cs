/*
 * Hosts a quick or advanced search over conflict-check records and shows the hits in a grid with
 * its own paging. A search from the Lucene search control calls PageLoad for page 0, which clears
 * earlier state, runs the search, keeps the results the logged-on user may see, sorts them newest
 * Date first into conflictChecks and shows the first page. Later page changes hand off to
 * OnPageChanged, which shows the next slice of conflictChecks without searching again. Panel sizes
 * and search settings are loaded at construction and saved through SavePreferences under keys
 * derived from Name.
 */
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms.Entity;
using CMS.Ui.Forms.Search;
using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CMS.Ui.Forms.DataDriven
{
    public class InfoControl : UserControl
    {
        #region constants
        private const string SEARCH_TEXT_EXCEPTION = "The search text {0} is not formatted correctly. Please review your search text and try again.";
        private const string TOO_GENERAL_EXCEPTION = "The search term you entered was too general - please enter a more specific search.";
        #endregion

        #region ui
        private System.Windows.Forms.Splitter splitter;
        private CMSPreferencePanel searchPanel;
        private CMSPreferencePanel bottomPanel;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel viewPanel;
        private Preference.PreferenceGroupControl searchGroup;

        private InfoDataDrivenGridView view = null;
        private Search.LuceneGridViewSearchControl searchControl = null;
        private CMS.Ui.Search.IDocumentSearchProvider searchProvider = null;
        private IDDInfoDescriptor searchInfo = null;
        private PagingControl pagingControl = null;
        private Preference.PreferenceGroupControl viewGroup = null;
        #endregion

        #region accessors
        /// <summary>
        /// The setter relies on view and viewGroup, created in the constructor, and on DDMdlCache
        /// returning a model for the name.
        /// </summary>
        public string Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                this.Text = string.Format("{0} - {1}", DomainManager.Instance.Domain, DDMdlCache.Instance.GetModel(model).ModelName);
                view.InitializeStandardColumns(model);
                viewGroup.Text = string.Format("{0}s", DDMdlCache.Instance.GetModel(model).ModelName);
            }
        }

        public List<DDQueryParameter> MandatoryParameters
        {
            get
            {
                return mandatory;
            }
            set
            {
                mandatory = value;
            }
        }
        
        public bool SearchOnLoad
        {
            get
            {
                return searchOnLoad;
            }
            set
            {
                searchOnLoad = value;
            }
        }

        /// <summary>
        /// Passes through to the grid, which adds these commands to its right-click menu when it
        /// holds rows.
        /// </summary>
        public List<CMSMenuCommand> MenuCommands
        {
            get
            {
                return view.MenuCommands;
            }
            set
            {
                view.MenuCommands = value;
            }
        }

        #endregion

        #region attributes
        private string model = string.Empty;
        private List<DDQueryParameter> mandatory = null;
        private bool searchOnLoad = false;
        /// <summary>
        /// conflictChecks holds the permitted, sorted hits that pages are sliced from, and
        /// pageRangeIndex is where the next slice starts.
        /// </summary>
        private ISearchPagedResult result = null;
        int pageRangeIndex = 0;
        List<IDataDrivenInfo> conflictChecks = new List<IDataDrivenInfo>();
        private bool useLuceneSearch = false;
        /// <summary>
        /// expandedHeight is updated to the user's height each time advanced search is closed.
        /// </summary>
        private int defaultHeight = 60;
        private int expandedHeight = 150;
        #endregion

        #region constructors
        public InfoControl(bool useLuceneSearch = false)
        {
            this.useLuceneSearch = useLuceneSearch;
            InitializeComponent();
            CustomInitializeComponent();
        }
        #endregion

        #region initialization

        /// <summary>
        /// Field initializers run first, so searchPanel starts at defaultHeight. viewPanel is added
        /// first because WinForms docks the last-added control first, leaving the Fill panel the
        /// space between the top and bottom panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitter = new System.Windows.Forms.Splitter();
            this.searchPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.bottomPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.viewPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter.Location = new System.Drawing.Point(0, 100);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(871, 3);
            this.splitter.TabIndex = 6;
            this.splitter.TabStop = false;
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Preferences = null;
            this.searchPanel.Size = new System.Drawing.Size(871, defaultHeight);
            this.searchPanel.TabIndex = 5;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 433);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Preferences = null;
            this.bottomPanel.Size = new System.Drawing.Size(871, 100);
            this.bottomPanel.TabIndex = 7;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 430);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(871, 3);
            this.splitter1.TabIndex = 8;
            this.splitter1.TabStop = false;
            // 
            // viewPanel
            // 
            this.viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewPanel.Location = new System.Drawing.Point(0, 103);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new System.Drawing.Size(871, 327);
            this.viewPanel.TabIndex = 9;
            // 
            // InfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(871, 533);
            this.Controls.Add(this.viewPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.searchPanel);
            this.Name = "InfoForm";
            this.Text = "{0} - {1}";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Runs after InitializeComponent has set Name to InfoForm, so the preference keys are
        /// InfoFormsearch and InfoFormtaskpanel, the same ones SavePreferences writes.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.searchGroup = new Preference.PreferenceGroupControl();
            this.searchGroup.Dock = DockStyle.Fill;
            this.searchGroup.Text = "Quick Search";

            searchPanel.Controls.Add(this.searchGroup);
            searchGroup.LookAndFeel.SkinName = LookAndFeel.SkinName;
            searchGroup.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            searchGroup.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            searchControl = new Search.LuceneGridViewSearchControl();
            searchControl.Dock = DockStyle.Fill;
            this.searchGroup.Controls.Add(searchControl);
            searchControl.Search += new EventHandler(OnSearchClicked);
            searchControl.searchTypeButton.Click += new EventHandler(ToggleSearchType);

            viewGroup = new Preference.PreferenceGroupControl();
            viewGroup.Dock = DockStyle.Fill;
            viewPanel.Controls.Add(viewGroup);

            pagingControl = new PagingControl();
            pagingControl.Style = PagingControlStyle.Button;
            pagingControl.PageChange += new PagingControl.PageChangeHandler(OnPageLoad);
            pagingControl.PrevEnabled = pagingControl.FirstEnabled = pagingControl.LastEnabled = false;
            pagingControl.Dock = DockStyle.Bottom;
            viewPanel.Controls.Add(pagingControl);

            view = new InfoDataDrivenGridView();
            view.Dock = System.Windows.Forms.DockStyle.Fill;
            view.RowDoubleClicked += new DataDrivenGridView.DataDrivenEventHandler(OnSelectedKeyDateDoubleClicked);
            viewGroup.Controls.Add(view);

            bottomPanel.Visible = false;

            searchPanel.LoadPreferences(string.Format("{0}search", this.Name));
            searchControl.LoadPreferences();
            bottomPanel.LoadPreferences(string.Format("{0}taskpanel", this.Name));

            view.SetMenuCommands();
        }
        #endregion

        /// <summary>
        /// Each toggle clears the grid. Opening advanced mode restores the remembered height;
        /// closing it records the current height first, so a user's resize survives the next
        /// toggle.
        /// </summary>
        private void ToggleSearchType(object sender, EventArgs e)
        {
            view.Clear();
            if (searchControl.ShowAdvancedSearch)
            {
                searchPanel.Height = expandedHeight;
                searchGroup.Text = "Advanced Search";
            }
            else
            {
                expandedHeight = searchPanel.Height;
                searchPanel.Height = defaultHeight;
                searchGroup.Text = "Quick Search";
            }
        }

        /// <summary>
        /// Only the first double-clicked info is opened; failures are logged and the cursor is
        /// reset.
        /// </summary>
        private void OnSelectedKeyDateDoubleClicked(List<IDataDrivenInfo> infos)
        {
            if (infos == null || infos.Count == 0)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                CMS.Ui.DataDriven.DataDrivenUiUtil.OpenInfo(infos[0], string.Empty);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// A new search always starts at page 0 with no query parameters, which resets the grid and
        /// slice state.
        /// </summary>
        private async void OnSearchClicked(object sender, EventArgs e)
        {
            PageLoad(new List<DDQueryParameter>(), 0);
        }

        private void OnPageLoad(object sender, int page)
        {
            PageLoad(null, page);
        }

        private async void PageLoad(List<DDQueryParameter> parameters, int page)
        {
            try
            {
                // A non-zero page only shows the next cached slice; the search itself runs only
                // for page 0.
                if (page != 0)
                {
                    OnPageChanged(page);
                    return;
                }

                if (page == 0)
                {
                    view.Clear();
                    conflictChecks.Clear();
                    pageRangeIndex = 0;
                }
                int currentPage = page;
                int numItems = searchControl.ItemsPerPage;
                Cursor.Current = Cursors.WaitCursor;
                DataDrivenPageDetail pageDetail = new DataDrivenPageDetail((currentPage * numItems), numItems, -1, "", true);
                if (parameters == null)
                {
                    parameters = new List<DDQueryParameter>();
                }

                List<string> visibleAttributes = new List<string>();
                foreach (IDataDrivenAttributeModel attributeModel in view.VisibleAttributeModels)
                {
                    visibleAttributes.Add(attributeModel.Name);
                }

                // An empty search box is sent as the wildcard *.
                string searchText = searchControl.SearchText;
                if (string.IsNullOrEmpty(searchText))
                {
                    searchText = "*";
                }

                // Task.Run unwraps the inner task, so await yields the result itself; quick search
                // runs directly on the UI thread.
                if (searchControl.ShowAdvancedSearch)
                {
                    result = await System.Threading.Tasks.Task.Run(() => GetAdvancedSearchResults(searchText, parameters));
                }
                else
                {
                    result = GetQuickSearchResults(searchText, parameters);
                }

                // Only hits the logged-on user has permission for are kept, so the shown count can
                // be lower than the result count.
                foreach (SearchResult searchRes in result.Results.ToList())
                {
                    IDataDrivenInfo infoDes = (IDataDrivenInfo)ConvertUtil.ToInfo(searchRes.InfoDes);
                    IDDInfoDescriptor desc = ConvertUtil.ToDescriptor(infoDes);
                    if (CMS.Ui.Util.BusinessAdapter.Instance.Security.HasPermission(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID, desc))
                    {
                        conflictChecks.Add(infoDes);
                    }
                }

                // Sorts newest first by each info's Date attribute pair, which every hit is
                // expected to carry; an error here is caught and logged below.
                conflictChecks = conflictChecks.OrderByDescending(p => p.AttributePairs["Date"].Value).ToList();
                // With 42 permitted hits the group reads Conflict Check (42).
                viewGroup.Text = conflictChecks.Count == 0 ? "Conflict Check" : $"Conflict Check ({conflictChecks.Count})";
                // With at least a full page of hits, only the first page is shown and the paging
                // control is reset with a new Id. Pages come from the unfiltered result count
                // rounded up: 45 results at 20 per page give 2 + 1 = 3. With fewer hits, all are
                // shown and the paging control is left as it was.
                if (conflictChecks.Count > (numItems - 1))
                {
                    view.AddDataDrivenInfos(conflictChecks.GetRange(pageRangeIndex, (numItems)));
                    pageRangeIndex = numItems;
                    this.pagingControl.Id = Guid.NewGuid();
                    this.pagingControl.TotalRows = result.Results.Count;
                    this.pagingControl.PageSize = numItems;
                    this.pagingControl.TotalPages = (result.Results.Count / numItems) + (result.Results.Count % numItems == 0 ? 0 : 1);
                }
                else
                {
                    view.AddDataDrivenInfos(conflictChecks);
                }
            }
            catch (SearchTextException ste)
            {
                // Malformed text and too-broad queries are shown to the user; other errors are
                // only logged.
                CMSLogger.Logger.Error(ste);
                MessageBox.Show(string.Format(SEARCH_TEXT_EXCEPTION, searchControl.SearchText), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            catch (CMSLuceneTooManyClausesException ltmce)
            {
                CMSLogger.Logger.Error(ltmce);
                MessageBox.Show(TOO_GENERAL_EXCEPTION, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        
        /// <summary>
        /// Asks for all conflict-check entities matching the text and parameters, up to
        /// int.MaxValue, sorted by Date.
        /// </summary>
        private ISearchPagedResult GetQuickSearchResults(string searchText, List<DDQueryParameter> parameters)
        {
            var entitySearch = new EntitySearchControl(false);
            return entitySearch.FindFirstLucene(searchText,
                    KnownDataDrivenEntities.CONFLICTCHECK.ToLower(),
                    new List<string>(),
                    new List<string>(),
                    parameters,
                    int.MaxValue,
                    null,
                    new SearchAttribute("Date", "Date"));
        }

        /// <summary>
        /// Searches the conflict-check type for the logged-on user with a Date sort, disabling the
        /// search button while it runs.
        /// </summary>
        private async System.Threading.Tasks.Task<ISearchPagedResult> GetAdvancedSearchResults(string searchText, List<DDQueryParameter> parameters)
        {
            SearchType searchType = new SearchType(DefaultInfoTypes.Instance.ConflictCheckType);
            searchType.Archived = false;
            searchType.IncludeShortcuts = false;
            List<SearchType> searchTypes = new List<SearchType>() { new SearchType(DefaultInfoTypes.Instance.ConflictCheckType) };
            ISearchDetails searchDetails = new SearchDetails(searchText, searchTypes);
            searchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
            searchDetails.SortAttribute = new SearchAttribute("Date", "Date");
            Cursor.Current = Cursors.WaitCursor;
            searchControl.searchButton.Enabled = false;
            var results = await System.Threading.Tasks.Task.Run(() => PerformSearchAsync(searchDetails));
            searchControl.searchButton.Enabled = true;
            Cursor.Current = Cursors.Default;
            return results;
        }

        /// <summary>
        /// Caps results at the cms.search.list.max setting, default 1000. On error it shows the
        /// same messages as PageLoad and returns null instead of throwing.
        /// </summary>
        private async System.Threading.Tasks.Task<ISearchPagedResult> PerformSearchAsync(ISearchDetails searchDetails)
        {
                try
                {
                    view.Clear();
                    searchDetails.MaxResults = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.search.list.max", 1000);
                    var results = await System.Threading.Tasks.Task.Run(() => SearchMgmtSessionSingleton.Session.Search(searchDetails, false));
                    return results;
                }
                catch (SearchTextException ste)
                {
                    CMSLogger.Logger.Error(ste);
                    DisplayError(string.Format(SEARCH_TEXT_EXCEPTION, searchDetails.SearchText));
                    return null;
                }
                catch (CMSLuceneTooManyClausesException ltmce)
                {
                    CMSLogger.Logger.Error(ltmce);
                    DisplayError(TOO_GENERAL_EXCEPTION);
                    return null;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    return null;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
        }

        public void DisplayError(string errorText)
        {
            MessageBox.Show(errorText, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The slice depends on pageRangeIndex, not page, so each call moves one page forward. With
        /// 45 hits at 20 per page, the first call shows items 20-39 and moves the index to 40; the
        /// next shows 40-44 and leaves the index and CurrentPage as they were.
        /// </summary>
        private void OnPageChanged(int page)
        {
            int numItems = searchControl.ItemsPerPage;
            if (conflictChecks.Count <= pageRangeIndex + numItems)
            {
                view.AddDataDrivenInfos(conflictChecks.GetRange(pageRangeIndex, conflictChecks.Count - pageRangeIndex));
            }
            else
            {
                view.AddDataDrivenInfos(conflictChecks.GetRange(pageRangeIndex, numItems));
                pageRangeIndex += numItems;
                pagingControl.CurrentPage = page;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (searchOnLoad)
            {
                OnSearchClicked(new List<DDQueryParameter>(), new EventArgs());
            }
        }

        /// <summary>
        /// Uses the same Name-based keys as construction, so a Name changed later saves under keys
        /// that are not loaded.
        /// </summary>
        public void SavePreferences()
        {
            searchPanel.SavePreferences(string.Format("{0}search", this.Name));
            searchControl.SavePreferences();
            bottomPanel.SavePreferences(string.Format("{0}taskpanel", this.Name));
        }

        #region inner classes
        /// <summary>
        /// Grid whose right-click menu is rebuilt before each popup, so it reflects the current
        /// selection.
        /// </summary>
        private class InfoDataDrivenGridView : DataDrivenGridView
        {
            #region attributes
            private List<CMSMenuCommand> menuCommands = null;
            #endregion

            #region accessors
            public List<CMSMenuCommand> MenuCommands
            {
                get
                {
                    return menuCommands;
                }
                set
                {
                    menuCommands = value;
                }
            }
            #endregion

            public InfoDataDrivenGridView() : base()
            {
                this.RightClickOptions = new ContextMenu();
                this.enableEmptyRowMenus = false;
            }

            protected override void BeforeMenuPopup()
            {
                base.BeforeMenuPopup();

                SetMenuCommands();
            }

            /// <summary>
            /// Snap-in commands for the selection always come first. The MenuCommands entries
            /// follow only if that list is non-empty and the grid holds at least one info; the
            /// descriptors serve only that count check.
            /// </summary>
            public void SetMenuCommands()
            {
                if (this.RightClickOptions == null)
                {
                    this.RightClickOptions = new ContextMenu();
                }

                this.RightClickOptions.MenuItems.Clear();
                foreach (CMSMenuCommand cmd in SnapInManager.Instance.GetSnapInMenuCommands(this.SelectedDataDrivenInfos))
                {
                    this.RightClickOptions.MenuItems.Add(new CMS.Ui.DataDriven.MenuCommands.WrapperMenuCommand(cmd));
                }

                #region InfoDataDrivenControl Menu Commands
                if (this.menuCommands == null || this.menuCommands.Count == 0)
                {
                    return;
                }

                List<IDDInfoDescriptor> descriptors = new List<IDDInfoDescriptor>();
                foreach (IDataDrivenInfo info in this.DataDrivenInfos)
                {
                    descriptors.Add(new DataDrivenInfoDescriptor(info, false));
                }

                if (descriptors.Count == 0)
                {
                    return;
                }

                foreach (CMSMenuCommand cmd in this.menuCommands)
                {
                    this.RightClickOptions.MenuItems.Add(new CMS.Ui.DataDriven.MenuCommands.WrapperMenuCommand(cmd));
                }
                #endregion
            }
        }
        #endregion
    }
}
