/*
 * Runs the entity directory search screen. A parameter control at the top raises search events;
 * this control turns them into full-text queries and shows the hits in an entity grid with a
 * paging bar, a decorator filter panel and an involvement panel. OnSearchClicked leads through
 * PeformSearchLucene to FindFirstLucene, which builds the query, runs it on the search session and
 * passes the hits through CheckPermissions. The hits become the Results dictionary, whose setter
 * turns each entry into a grid row. The paging control holds the id of the server-side result set;
 * each new search or page change disposes the old set before storing the new id, and OnClosing
 * disposes the last one. When matter search is on, case hits become extra descriptors with
 * negative ids, added only on the last page.
 */
#region Using Directives

using CMS.Business.Client;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Search;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Document;
using CMS.Ui.Preference;
using CMS.Ui.User;
using CMS.Ui.Util;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using CMS.Business.Archive.Util;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using System.Text.RegularExpressions;

#endregion

namespace CMS.Ui.Forms.Entity
{
    /// <summary>
    /// A composite search screen. All child controls except the designer panels are created in
    /// CustomInitializeComponent, so nearly every property here delegates to objects that exist
    /// only after construction has finished.
    /// </summary>
    public class EntitySearchControl : UserControl
    {
        #region Event Handling

        /// <summary>
        /// Relayed unchanged from the parameter control's BeforeSearch by OnBeforeSearch.
        /// </summary>
        [field: NonSerialized]
        public event System.EventHandler BeforeSearch;

        /// <summary>
        /// Raised only by FindFirst, with the entity descriptors of the current page and before any
        /// matter rows are appended.
        /// </summary>
        [field: NonSerialized]
        public event EntitySearchEventHandler AfterSearch;

        /// <summary>
        /// Re-raised from the grid host with this control as sender, so subscribers never see the
        /// inner grid.
        /// </summary>
        [field: NonSerialized]
        public event CMS.Ui.Forms.Entity.EntityEventHandler EntityClicked;

        /// <summary>
        /// Raised on every double click after OnEntityDoubleClicked has handled opening or Return
        /// forwarding, whether or not an entity was selected.
        /// </summary>
        [field: NonSerialized]
        public event CMS.Ui.Forms.Entity.EntityEventHandler EntityDoubleClicked;

        /// <summary>
        /// Fed from three sources: the parameter control, the involvement control and the grid
        /// host. OnEntityDoubleClicked also raises it with a synthesized Return key.
        /// </summary>
        [field: NonSerialized]
        public event CMS.Ui.Forms.Entity.EntityKeyDownEventHandler SelectedEntityKeyDown;

        /// <summary>
        /// Raised for decorator check changes and for parameter changes, always with the decorator
        /// control as sender and empty arguments.
        /// </summary>
        [field: NonSerialized]
        public event System.EventHandler SearchParametersChanged;

        #endregion

        #region Private Fields

        /// <summary>
        /// The grid host that shows the results and owns the selection, layouts, task recipients,
        /// matter rows and the empty-search list that other members read.
        /// </summary>
        protected EntityContextControl control = null;
        /// <summary>
        /// The search box and options at the top; its SearchClicked event starts the normal search
        /// path.
        /// </summary>
        protected EntitySearchParameterControl searchControl = null;
        /// <summary>
        /// The check list of decorators, handed to the parameter control so that control can read
        /// the chosen decorators.
        /// </summary>
        private EntitySearchDecoratorControl decoratorControl = null;

        /// <summary>
        /// Decides what a double click does: open the entity for editing, or act as if Return was
        /// pressed.
        /// </summary>
        protected bool openOnSelect = false;

        /// <summary>
        /// Shows involvements of the clicked entity; it is emptied whenever a new results
        /// dictionary or selection is applied.
        /// </summary>
        protected EntityInvolvementControl involvementControl = null;
        /// <summary>
        /// Created hidden and placed inside the paging bar; a host shows it through
        /// AddResultsButton.
        /// </summary>
        private Button addResultsButton;

        /// <summary>
        /// Only stored and returned through ExtendingModel; nothing in this class reads it.
        /// </summary>
        private IDataDrivenModel extendingModel = null;

        /// <summary>
        /// The dictionary most recently assigned to Results; the setter compares new values to it
        /// by reference.
        /// </summary>
        private System.Collections.Generic.Dictionary<IDataDrivenEntityInfoDescriptor, System.Collections.Generic.List<string>> _results;
        /// <summary>
        /// Holds the id of the server-side result set (Guid.Empty when there is none), the total
        /// page count, the zero-based current page and the page-size combo.
        /// </summary>
        private PagingControl pagedControl = null;

        /// <summary>
        /// Fixed at construction. It hides the page panel, is passed to the involvement control,
        /// and makes CheckPermissions mask hits instead of simply dropping them.
        /// </summary>
        private bool isConflictCheck;

        /// <summary>
        /// The {0} placeholder receives the raw search text that failed to parse.
        /// </summary>
        private const string SEARCH_TEXT_EXCEPTION =
           "The search text {0} is not formatted correctly. Please review your search text and try again.";

        /// <summary>
        /// Shown when the search reports too many clauses.
        /// </summary>
        private const string TOO_GENERAL_EXCEPTION = "The search term you entered was too general - please enter a more specific search.";

        #endregion

        public IDataDrivenModel ExtendingModel
        {
            get { return extendingModel; }
            set { extendingModel = value; }
        }

        /// <summary>
        /// Gets/Sets the Selected Entity
        /// </summary>
        public IDataDrivenEntityInfoDescriptor SelectedEntity
        {
            // Both accessors go straight to the grid host, so selection lives there and not in
            // this control.
            get { return control.SelectedEntity; }
            set { control.SelectedEntity = value; }
        }

        public IDataDrivenEntityInfoDescriptor SelectedMasterEntity
        {
            get { return control.SelectedMasterEntity; }
            set { control.SelectedEntity = value; }
        }

        /// <summary>
        /// Virtual so a derived control can supply the info another way. OnEntityDoubleClicked
        /// reads the grid host's property directly and does not use this override.
        /// </summary>
        public virtual IDataDrivenInfo SelectedEntityInfo
        {
            get { return control.SelectedEntityInfo; }
        }

        public IDataDrivenInfo SelectedMasterEntityInfo
        {
            get { return control.SelectedMasterEntityInfo; }
        }

        /// <summary>
        /// The list of decorators the parameter control allows the user to pick.
        /// </summary>
        public List<string> Decorators
        {
            get { return searchControl.AllowableDecorators; }
            set { searchControl.AllowableDecorators = value; }
        }

        public bool ShowParties
        {
            get { return control.ShowParties; }
            set { control.ShowParties = value; }
        }

        /// <summary>
        /// The SelectedResults setter stamps this text on every row it adds to the selection and
        /// records it in EmptySearches when a search had no rows.
        /// </summary>
        public string AutoSearchText
        {
            get { return searchControl.AutoSearchText; }
            set { searchControl.AutoSearchText = value; }
        }

        /// <summary>
        /// When true and the search text is not empty, each search also runs a case search on the
        /// matter field and appends the case hits.
        /// </summary>
        public bool EnableSearchMatter
        {
            get { return searchControl.EnableSearchMatter; }
            set { searchControl.EnableSearchMatter = value; }
        }


        /// <summary>
        /// Gets the search parameters control
        /// </summary>
        public EntitySearchParameterControl SearchParameterControl
        {
            get { return searchControl; }
        }

        /// <summary>
        /// Gets/Sets the open on select property
        /// </summary>
        public bool OpenOnSelect
        {
            get { return openOnSelect; }
            set { openOnSelect = value; }
        }

        /// <summary>
        /// Set by PeformSearchLucene and copied to the grid host by the Results setter. FindFirst
        /// does not set it, so after that path the grid receives whatever value was set before.
        /// </summary>
        public List<string> Filters { get; set; }

        #region Constructor

        /// <summary>
        /// isConflictCheck is stored before any initialization because CustomInitializeComponent
        /// reads it to configure the page panel and the involvement control.
        /// </summary>
        public EntitySearchControl(bool isConflictCheck = false)
        {
            this.isConflictCheck = isConflictCheck;
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Builds the child controls that the designer method does not create. The grid host gets a
        /// back reference to this control. The paging bar drives OnPageChange. The parameter
        /// control's search, clear, parameter and key events are routed to this control's handlers.
        /// The grid's click, key, double-click and ordering events, and the involvement control's
        /// result changes, are wired here. The decorator panel and its splitter are shown only when
        /// the cms.enable.directory.decorators setting is true (default true); when hidden, the
        /// results panel padding is adjusted. The parameter control is added last, so it is docked
        /// first and spans the full width at the top.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Padding = new System.Windows.Forms.Padding(4);

            control = new EntityContextControl();
            control.Dock = DockStyle.Fill;
            control.SearchControl = this;
            control.Padding = new Padding(3, 3, 0, 3);
            resultsPanel.Controls.Add(control);

            this.addResultsButton = new Button();
            this.addResultsButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.addResultsButton.Text = "Add Results";
            this.addResultsButton.Name = "addResultsButton";
            this.addResultsButton.Visible = false;
            this.addResultsButton.Size = new System.Drawing.Size(75, 23);
            this.addResultsButton.UseVisualStyleBackColor = true;
            this.addResultsButton.Click += new System.EventHandler(this.addResultsButton_Click);

            pagedControl = new PagingControl();
            pagedControl.PageChange += OnPageChange;
            pagedControl.Dock = DockStyle.Bottom;
            pagedControl.Controls.Add(addResultsButton);
            resultsPanel.Controls.Add(pagedControl);

            decoratorControl = new EntitySearchDecoratorControl();
            decoratorControl.CheckChanged += OnSearchParametersChanged;
            decoratorControl.Dock = DockStyle.Fill;
            decoratorsPanel.Controls.Add(decoratorControl);

            searchControl = new EntitySearchParameterControl();
            searchControl.ParametersChanged += OnSearchParametersChanged;
            searchControl.Padding = new Padding(0, 0, 0, 3);
            searchControl.Decorators = decoratorControl;
            searchControl.Dock = DockStyle.Top;
            searchControl.BeforeSearch += OnBeforeSearch;
            searchControl.AfterSearch += OnAfterSearch;
            searchControl.SearchClicked += OnSearchClicked;
            searchControl.SearchCleared += OnSearchCleared;
            searchControl.SelectedEntityKeyDown += OnSelectedEntityKeyDown;
            searchControl.PagePanelVisible = !isConflictCheck;

            this.Controls.Add(searchControl);

            involvementControl = new EntityInvolvementControl(isConflictCheck);
            involvementControl.Dock = DockStyle.Fill;
            involvementControl.SelectedEntityKeyDown += this.OnSelectedEntityKeyDown;
            involvementGroupBox.Controls.Add(involvementControl);

            control.EntityClicked += OnEntityClicked;
            control.SelectedEntityKeyDown += OnSelectedEntityKeyDown;
            control.EntityDoubleClicked += OnEntityDoubleClicked;
            control.ResultOrderChanged += OnResultOrderChanged;
            involvementControl.ResultsChanged += OnInvolvementResultsChanged;

            decoratorsPanel.Visible = leftSplitter.Visible = CMSConfigurationSettings.GetConfigBoolean("cms.enable.directory.decorators", true);
            if (!decoratorsPanel.Visible)
            {
                resultsPanel.Padding = new System.Windows.Forms.Padding(0, 3, 3, 3);
            }
        }

        /// <summary>
        /// Funnels both decorator check changes and parameter changes into one public event,
        /// replacing the sender with the decorator control.
        /// </summary>
        private void OnSearchParametersChanged(object sender, System.EventArgs e)
        {
            if (SearchParametersChanged != null)
            {
                SearchParametersChanged(decoratorControl, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Subscribed to the parameter control's AfterSearch and does nothing; this control's own
        /// AfterSearch is raised from FindFirst.
        /// </summary>
        private void OnAfterSearch(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Passes the original sender and arguments through, so subscribers see the parameter
        /// control as sender.
        /// </summary>
        private void OnBeforeSearch(object sender, System.EventArgs e)
        {
            if (BeforeSearch != null)
            {
                BeforeSearch(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Select first makes the parameter control the active child, so its own SetFocus can move
        /// focus to the text box.
        /// </summary>
        public void SetFocus()
        {
            searchControl.Select();
            searchControl.SetFocus();
        }

        /// <summary>
        /// Restores the grid layout and the three panels' saved sizes, keyed by each panel's Name.
        /// Dispose saves the panel sizes and OnClosing saves the grid layouts, so the host must
        /// call OnClosing for layouts to persist.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            control.LoadLayout();
            searchControl.Select();
            searchControl.SetFocus();
            involvementGroupBox.LoadPreferences(involvementGroupBox.Name);
            resultsPanel.LoadPreferences(resultsPanel.Name);
            decoratorsPanel.LoadPreferences(decoratorsPanel.Name);
        }

        /// <summary>
        /// Must be called by the hosting form. It releases the server-side result set still held by
        /// the paging bar and saves the grid and involvement layouts; the cancel argument is not
        /// read.
        /// </summary>
        public void OnClosing(CancelEventArgs e)
        {
            if (pagedControl != null && pagedControl.Id != Guid.Empty)
            {
                EntityUtil.Instance.Session.DisposeSearchResults(pagedControl.Id);
            }

            control.SaveLayout();
            involvementControl.SaveLayout();
        }

        #region Search/Find
        /// <summary>
        /// Re-raised with this control as sender and the clicked descriptor unchanged.
        /// </summary>
        private void OnEntityClicked(object sender, IDataDrivenEntityInfoDescriptor entityInfo)
        {
            // Fire the click on the Entity...
            if (EntityClicked != null)
            {
                EntityClicked(this, entityInfo);
            }
        }

        private void OnSelectedEntityKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (SelectedEntityKeyDown != null)
            {
                SelectedEntityKeyDown(this, e);
            }
        }

        /// <summary>
        /// Works from the grid host's selected info, not from the event argument, so nothing
        /// happens besides the outgoing event when no info is selected.
        /// </summary>
        private void OnEntityDoubleClicked(object sender, IDataDrivenEntityInfoDescriptor entityInfo)
        {
            IDataDrivenInfo info = control.SelectedEntityInfo;

            if (info != null)
            {
                if (openOnSelect)
                {
                    // OpenAction receives the info by reference with the "Save" action. When it
                    // returns true, the grid selection is replaced with a local descriptor built
                    // from the possibly updated info.
                    if (EntityActions.OpenAction(ref info, "Save"))
                    {
                        control.SelectedEntity = new LocalDataDrivenEntityInfoDescriptor(info);
                    }
                }
                else if (!openOnSelect && SelectedEntityKeyDown != null)
                {
                    // With no open-on-select, a double click is turned into a Return key press, so
                    // handlers that react to Enter on a selected entity also react to double
                    // clicks.
                    SelectedEntityKeyDown(sender, new KeyEventArgs(Keys.Return));
                }
            }

            // Fire the double click on the Entity...
            if (EntityDoubleClicked != null)
            {
                // Raised even after opening or Return forwarding, with this control as sender.
                EntityDoubleClicked(this, entityInfo);
            }
        }

        /// <summary>
        /// Sets the involvement panel title. Explicit text wins; otherwise the count is shown: 0
        /// gives "No Involvements", 1 gives "1 Involvement", 3 gives "3 Involvements". With empty
        /// text and a null list, or with other argument types, the title stays as it is.
        /// </summary>
        private void OnInvolvementResultsChanged(object sender, EventArgs e)
        {
            if (e is EntityInvolvementControlEventArgs args)
            {
                if (!string.IsNullOrEmpty(args.Text))
                {
                    involvementGroupBox.Text = args.Text;
                }
                else if (args.Involvements != null)
                {
                    if (args.Involvements.Count == 0)
                    {
                        involvementGroupBox.Text = "No Involvements";
                    }
                    else
                    {
                        involvementGroupBox.Text = string.Format("{0} Involvement{1}", args.Involvements.Count, args.Involvements.Count == 1? string.Empty: "s");
                    }
                }
            }
        }

        /// <summary>
        /// The third argument is true only when there is more than one page and the grid has rows.
        /// For example, 3 pages with 200 rows shown gives true, and a single page gives false.
        /// </summary>
        public void OnResultOrderChanged(object sender, string orderOn, bool orderAscending)
        {
            searchControl.SetResultOrder(orderOn, orderAscending, pagedControl.TotalPages > 1 && control.DataSource.Count > 0);
        }

        /// <summary>
        /// Runs FindFirst, which checks involvements per hit. Unlike the Lucene path, exceptions
        /// are not caught here; the finally block only restores the cursor before they propagate.
        /// </summary>
        public virtual void PeformSearch(object sender, string searchText, List<string> filters, List<string> decorators, string orderOn, bool orderAscending)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                Results = FindFirst(searchText, filters, decorators, orderOn, orderAscending);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The normal search path. It stores the filters for the grid, runs the entity query,
        /// applies permissions, replaces the server result set, shows the entity rows and then adds
        /// matter rows on the last page. Any failure is logged, and only malformed text and
        /// over-general queries show a message. A null search text or filter list, or a sender that
        /// is not the parameter control, ends in the general catch.
        /// </summary>
        public virtual void PeformSearchLucene(object sender, string searchText, List<string> filters, List<string> decorators, string orderOn, bool orderAscending)
        {
            try
            {
                Filters = filters;

                //Search everything when there is neither search text nor a filter
                if (searchText.Trim() == string.Empty && filters.Count == 0)
                {
                    // Blank text with no filters becomes "*" to list everything. Blank text with
                    // filters is kept, so the query consists of the filter clause.
                    searchText = "*";
                }

                Cursor.Current = Cursors.WaitCursor;

                // Get the search fields on the search control
                var searchFields = (sender as EntitySearchParameterControl).SearchOn;
                // The page size starts from cms.entity.page.size (default 200). It is overridden
                // by the paging combo when that combo is visible and holds non-empty text; text
                // that does not parse leaves size at 0 because int.TryParse writes 0 on failure.
                int size = CMSConfigurationSettings.GetConfigInt("cms.entity.page.size", 200);

                if (pagedControl.pagComboBoxEdit.Visible && pagedControl.pagComboBoxEdit.EditValue is string && !string.IsNullOrEmpty((string)pagedControl.pagComboBoxEdit.EditValue))
                    int.TryParse((string)pagedControl.pagComboBoxEdit.EditValue, out size);
                //Do the search
                ISearchPagedResult results = this.FindFirstLucene(searchText, KnownDataDrivenEntities.ENTITY, filters, searchFields, null, size, decorators, null);

                //Now convert the results into results for the grid view.
                var entitiesWithInvolvements = new Dictionary<DataDrivenEntityInfoDescriptor, List<string>>();
                // Each hit is cast to SearchResult and its descriptor to
                // DataDrivenEntityInfoDescriptor. AllowedAccess is copied from the hit, which
                // CheckPermissions sets in conflict-check mode. Decorators come from the indexed
                // DECORATOR field split on ';', so "Client;Supplier" gives two entries, and a
                // missing field gives an empty list.
                List<ISearchResult> searchResults = results.Results.ToList();

                foreach (var iframeworkSearchResult in searchResults)
                {
                    var searchResult = ((SearchResult)iframeworkSearchResult);

                    var infoDescriptor = (DataDrivenEntityInfoDescriptor)searchResult.InfoDes;
                    infoDescriptor.AllowedAccess = searchResult.AllowedAccess;
                    // Dictionary.Add throws if two hits produce equal descriptors; the general
                    // catch then logs the error and the grid keeps its previous rows.
                    entitiesWithInvolvements.Add(infoDescriptor,
                        searchResult.IndexedFields.ContainsKey(EntitySearchFields.DECORATOR)
                            ? searchResult.IndexedFields[EntitySearchFields.DECORATOR].Split(';').ToList()
                            : new List<string>());
                }

                // Re-keys the rows by the interface type that Results expects. An empty hit list
                // leaves the dictionary empty, which the Results setter treats as a reset of the
                // paging bar.
                var dictionary = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
                if (results.Results.Count > 0)
                {
                    entitiesWithInvolvements.ToList().ForEach(
                        e => dictionary.Add(e.Key, e.Value));
                }



                // The first assignment puts the entity hits in the grid and clears the involvement
                // panel before the matter search runs.
                Results = dictionary;

                // Delete the previous search results from the database
                if (pagedControl.Id != Guid.Empty)
                {
                    // The previous server-side set is released before its id is overwritten, so
                    // the old id is not dropped while the set is still held.
                    EntityUtil.Instance.Session.DisposeSearchResults(pagedControl.Id);
                }
                // From here on, paging requests go to the new set and its page count.
                pagedControl.Id = results.Id;
                pagedControl.TotalPages = results.TotalPages;

                var rd = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
                var rdSearch = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
                var itemMatterResult = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();


                //Added for searching Matter
                if (EnableSearchMatter && !searchText.Equals(""))
                {
                    // The matter list is rebuilt for every search; FindFirstLucene has already
                    // cleared it once.
                    control.MatterSearch.Clear();

                    var searchTypes = new List<SearchType>();
                    var searchFieldsMatter = new List<string>() { "matter" };
                    var matterList = new List<DataDrivenEntityInfoDescriptor>();

                    // Case hits are searched without archived items or shortcuts, on the "matter"
                    // field only, using the cms.search.cases settings.
                    SearchType st = new SearchType("CASE")
                    {
                        Archived = false,
                        ConfigurationKey = "cms.search.cases",
                        IncludeShortcuts = false
                    };
                    searchTypes.Add(st);

                    var searchDetail = new SearchDetails(searchText, searchTypes, searchFieldsMatter);
                    var searchmatter = SearchMgmtSessionSingleton.Session.Search(searchDetail, false);
                    var searchResultsMatter = searchmatter.Results.ToList();

                    // The case descriptors get distinct negative IDs counting down, so three case
                    // hits get -1, -2 and -3.
                    var InfoIDtest = -1;

                    foreach (var iframeworkSearchResult in searchResultsMatter)
                    {
                        var searchMatter = ((SearchResult)iframeworkSearchResult);
                        var model = DDMdlCache.Instance.GetModel(searchMatter.InfoDes.ModelId);
                        // The type column reads "Matter - " plus the model category and instance;
                        // category "Litigation" with instance "A" gives "Matter - Litigation A".
                        string category = "Matter - " + model.Category + " " + model.Instance;
                        // Each case hit becomes an "entity" descriptor carrying the case name,
                        // with display-name and type attributes under the keys the grid columns
                        // use.
                        var infoDescriptor = new DataDrivenEntityInfoDescriptor("entity", InfoIDtest, searchMatter.InfoDes.Name);
                        infoDescriptor.Attributes.Add(new DataDrivenEntityDescriptorAttribute("Display Name", "oe.ent.prefname", searchMatter.InfoDes.Name, true));
                        infoDescriptor.Attributes.Add(new DataDrivenEntityDescriptorAttribute("Type", "oe.ent.type", category, true));
                        matterList.Add(infoDescriptor);
                        InfoIDtest--;
                    }

                    // Matter rows get empty decorator lists and are also kept in the grid host's
                    // MatterSearch list, which SelectedResults reads when collecting a selection.
                    if (searchmatter.Results.Count > 0)
                    {
                        foreach(var matterItem in matterList)
                        {
                            itemMatterResult.Add(matterItem, new List<string>());
                            control.MatterSearch.Add(matterItem);
                        }
                    }
                }

                rd = dictionary;
                // "No Results" depends on the entity rows on this page, while the number shown
                // comes from TotalResults. Once a permission check has run, that is the count kept
                // on this page; for example, 1 gives "1 Result" and 5 gives "5 Results".
                if (rd.Count == 0)
                {
                    resultsPanel.Text = "No Results";
                }
                else
                {
                    resultsPanel.Text = string.Format("{0} Result{1}", results.TotalResults, results.TotalResults == 1 ? string.Empty : "s");
                }

                rdSearch = rd;
                // CurrentPage is zero-based, so with 3 pages matter rows are added only when page
                // 2 is shown. rdSearch is the same dictionary instance as rd, so the rows are
                // added into that dictionary.
                if (pagedControl.CurrentPage == pagedControl.TotalPages - 1)
                {
                    foreach (var item in itemMatterResult)
                    {
                        rdSearch.Add(item.Key, item.Value);
                    }
                }

                Results = rdSearch;
            }
            catch (SearchTextException ex)
            {
                // Malformed query text is logged and reported with the text the user typed.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(string.Format(SEARCH_TEXT_EXCEPTION, searchText), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (CMSLuceneTooManyClausesException ex)
            {
                // Queries that expand into too many clauses are logged and reported as too
                // general.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(TOO_GENERAL_EXCEPTION, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                // Any other failure is only logged, and the grid keeps whatever was last assigned.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // Restores the cursor on every exit path, including the caught failures.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the query text: the search text, then " AND (" with one DECORATOR:"name" clause
        /// per decorator joined by OR, then " AND __StartsWith:(" with each filter prefixed by "__"
        /// and joined by OR. For example, "smith" with decorator Client and filter A gives smith
        /// AND ( DECORATOR:"Client" ) AND __StartsWith:( __A ), with the field constant in place of
        /// DECORATOR. The query runs for the logged-on user, sorted by Name unless sortOn is given,
        /// and the hits go through CheckPermissions. filters must not be null.
        /// </summary>
        public ISearchPagedResult FindFirstLucene(string searchText, string searchType, List<string> filters, List<string> searchFields, List<DDQueryParameter> parameters = null,
            int pagesize = 200, List<string> decorators = null, SearchAttribute sortOn = null)
        {
            // Only an exactly empty string becomes "*"; whitespace is passed through as it is.
            if (searchText == string.Empty)
            {
                searchText = "*";
            }

            var searchTextBuilder = new StringBuilder(searchText);

            // Clears the matter rows shared with the grid host before any new hits arrive.
            control.MatterSearch.Clear();

            var searchTypes = new List<SearchType>();

            SearchType st = new SearchType(searchType)
            {
                Archived = false,
                ConfigurationKey = "cms.search.entities",
                IncludeShortcuts = false
            };

            SearchDetails sd;
            ISearchPagedResult results;

            if (decorators != null && decorators.Count > 0)
            {
                searchTextBuilder.Append(" AND (");
                for (int i = 0; i < decorators.Count; i++)
                {
                    searchTextBuilder.AppendFormat(" {0}:\"{1}\" ", EntitySearchFields.DECORATOR, decorators[i]);
                    if (i != decorators.Count - 1)
                    {
                        searchTextBuilder.Append(" OR ");
                    }
                }
                searchTextBuilder.Append(") ");
            }

            if (filters.Any())
            {
                filters = filters.Select(w => $" __{w} ").ToList();
                searchTextBuilder.Append(" AND ").Append("__StartsWith").Append(":(").Append(String.Join(" OR ", filters)).Append(")");
            }

            if (searchTextBuilder.ToString() == string.Empty)
            {
                searchTextBuilder.Append(" * ");
            }

            if (parameters != null && parameters.Any())
            {
                // The parameter clauses are appended to the builder, and the builder text is what
                // gets searched.
                searchText = ConstructLuceneParameters(searchText, parameters, searchTextBuilder);
            }

            searchTypes.Add(st);

            sd = new SearchDetails(searchTextBuilder.ToString(), searchTypes, searchFields);
            // Requires a logged-on user, because the search runs with that user's ID.
            sd.UserId = Authentication.Instance.LoggedOnUser.ID;
            // Total carries the page size, so the server splits the set into pages of this many
            // hits.
            sd.Total = pagesize;
            sd.SortAttribute = sortOn ?? new SearchAttribute("Name", "String");
            results = SearchMgmtSessionSingleton.Session.Search(sd, true);
            // Permission filtering happens before the caller sees any hit, so counts and rows
            // reflect only what is kept.
            ISearchPagedResult searchResults = CheckPermissions(results);

            return searchResults;

        }

        /// <summary>
        /// Turns each parameter into a Lucene clause prefixed by its BoolOp, with the column in
        /// lower case. Strict comparisons use inclusive ranges shifted by one unit: an int value 30
        /// with " &gt; " and " AND " gives " AND age:[31 TO 2147483647]", and a date moves by one
        /// day. A strict comparison needs a boxed int or a DateTime; any other type throws on the
        /// (int) cast.
        /// </summary>
        private string ConstructLuceneParameters(string searchText, List<DDQueryParameter> parameters, StringBuilder searchTextBuilder)
        {
            foreach (DDQueryParameter param in parameters)
            {
                // Null values become empty text, dates use the search date format, and anything
                // else uses ToString.
                string value = param.Value == null ? string.Empty : param.Value is DateTime ? LuceneHelper.CreatedFormattedSearchDate((DateTime)param.Value) : param.Value.ToString();
                // Open range ends are the minimum and maximum dates for date values, and "0" and
                // int.MaxValue for everything else.
                string minValue = param.Value is DateTime ? LuceneHelper.CreatedFormattedSearchDate(DateTime.MinValue) : "0";
                string maxValue = param.Value is DateTime ? LuceneHelper.CreatedFormattedSearchDate(DateTime.MaxValue) : int.MaxValue.ToString();

                switch (param.ComparisonOp)
                {
                    // Equality becomes a quoted phrase, so a multi-word value must match as a
                    // whole.
                    case " = ":
                        searchTextBuilder.Append(param.BoolOp).Append(param.Column.ToLower()).Append(":").Append("\"").Append(value).Append("\"");
                        break;
                    case " > ":
                        value = param.Value is DateTime ? LuceneHelper.CreatedFormattedSearchDate(((DateTime)param.Value).AddDays(1)) : ((int)param.Value + 1).ToString();
                        searchTextBuilder.Append(param.BoolOp).Append(param.Column.ToLower()).Append(":").Append("[").Append(value).Append(" TO ").Append(maxValue).Append("]");
                        break;
                    case " >= ":
                        searchTextBuilder.Append(param.BoolOp).Append(param.Column.ToLower()).Append(":").Append("[").Append(value).Append(" TO ").Append(maxValue).Append("]");
                        break;
                    case " < ":
                        value = param.Value is DateTime ? LuceneHelper.CreatedFormattedSearchDate(((DateTime)param.Value).AddDays(-1)) : ((int)param.Value - 1).ToString();
                        searchTextBuilder.Append(param.BoolOp).Append(param.Column.ToLower()).Append(":").Append("[").Append(minValue).Append(" TO ").Append(value).Append("]");
                        break;
                    case " <= ":
                        searchTextBuilder.Append(param.BoolOp).Append(param.Column.ToLower()).Append(":").Append("[").Append(minValue).Append(" TO ").Append(value).Append("]");
                        break;
                    // Like and not like append the value unquoted followed by " * "; not like
                    // negates the clause with a leading "-".
                    case " like ":
                        searchTextBuilder.Append(param.BoolOp).Append(param.Column.ToLower()).Append(":").Append(value).Append(" * ");
                        break;
                    case " not like ":
                        searchTextBuilder.Append(param.BoolOp).Append(" -").Append(param.Column.ToLower()).Append(":").Append(value).Append(" * ");
                        break;
                    // Not-equal is a negated quoted phrase.
                    case " != ":
                        searchTextBuilder.Append(param.BoolOp).Append(" -").Append(param.Column.ToLower()).Append(":").Append("\"").Append(value).Append("\"");
                        break;
                    // An unknown operator adds the parameter's text, with each run of whitespace
                    // reduced to one space, to the returned string and not to the builder.
                    default:
                        searchText += rx.Replace(param.ToString(), " ");
                        break;
                }
            }

            return searchText;
        }

        /// <summary>
        /// Setting SelectedResults to a non-null dictionary makes its setter collect the rows of
        /// every page into the selection. Results is cleared only afterwards, because clearing
        /// first would empty the grid and reset the page count that the setter walks.
        /// </summary>
        public void addResultsButton_Click(object sender, EventArgs e)
        {
            this.SelectedResults = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
            this.Results = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
        }

        /// <summary>
        /// Every search click takes the Lucene path.
        /// </summary>
        public void OnSearchClicked(object sender, string searchText, List<string> filters, List<string> decorators, string orderOn, bool orderAscending)
        {
            PeformSearchLucene(sender, searchText, filters, decorators, orderOn, orderAscending);
        }

        /// <summary>
        /// A new empty dictionary passes the setter's reference check, so the grid is emptied, the
        /// involvement panel cleared and the paging bar reset to zero pages.
        /// </summary>
        public void OnSearchCleared(object sender, System.EventArgs e)
        {
            Results = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
        }

        /// <summary>
        /// The grid host is always called with true as its first argument; only the PDF choice is
        /// passed through.
        /// </summary>
        public Tuple<string, List<IUserInfo>, string> SaveResults(bool saveAsPDF)
        {
            return control.SaveResults(true, saveAsPDF);
        }

        #endregion
        /// <summary>
        /// Matches runs of whitespace; ConstructLuceneParameters uses it to collapse spacing for
        /// unknown operators.
        /// </summary>
        public Regex rx = new Regex(@"\s+");

        /// <summary>
        /// Same flow as PeformSearchLucene, but no decorator clause is sent and no search fields
        /// are named. Instead each hit's involvements are fetched one call per hit and used both as
        /// its decorators and to drop hits that match none of the chosen decorators. The label
        /// counts matter rows too, AfterSearch is raised, and the dictionary is returned, which
        /// PeformSearch assigns to Results again. decorators and filters must not be null.
        /// </summary>
        public Dictionary<IDataDrivenEntityInfoDescriptor, List<String>> FindFirst(string searchText, List<string> filters, List<string> decorators, string orderOn, bool orderAscending)
        {
            int size = CMSConfigurationSettings.GetConfigInt("cms.entity.page.size", 200);

            // Same page-size rule as the Lucene path: config default 200, overridden by the
            // visible combo, and 0 if its text does not parse.
            if (pagedControl.pagComboBoxEdit.Visible && pagedControl.pagComboBoxEdit.EditValue is string && !string.IsNullOrEmpty((string)pagedControl.pagComboBoxEdit.EditValue))
                int.TryParse((string)pagedControl.pagComboBoxEdit.EditValue, out size);

            //Do the search in lucene
            ISearchPagedResult results =  this.FindFirstLucene(searchText, KnownDataDrivenEntities.ENTITY, filters, new List<string>(), null, size, null, null);
            
            //Now convert the results into results for the grid view.
            var entitiesWithInvolvements = new Dictionary<DataDrivenEntityInfoDescriptor, List<string>>();
            List<ISearchResult> searchResults = results.Results.ToList();

            foreach (var iframeworkSearchResult in searchResults)
            {
                SearchResult searchResult = ((SearchResult)iframeworkSearchResult);

                var infoDescriptor = (DataDrivenEntityInfoDescriptor)searchResult.InfoDes;

                // Get the involvements for the entity we are looking at - should only be OE.Client or Case
                var involvements = EntityUtil.Instance.FindEntityInvolvement(infoDescriptor);

                // Need it as a List<string> for the below bit of code.
                var involvementDecorators = involvements.Select(i => i.Decorator.ToString().Replace(";", "").Trim()).ToList();

                // If this control is being use in Involvements when creating things there there won't be any filters, in that case you'll not get any results for 
                // anything without this check.
                if (!decorators.Any() || involvementDecorators.Intersect(decorators).Any())
                {
                    // With decorators ["Client"], a hit with involvements Client and Case is kept
                    // and one with only Case is dropped; an empty decorator list keeps every hit.
                    entitiesWithInvolvements.Add(
                        infoDescriptor, involvementDecorators);
                }
            }

            var dictionary = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
            if (results.Results.Count > 0)
            {
                entitiesWithInvolvements.ToList().ForEach(
                    e => dictionary.Add(e.Key, e.Value));
            }

            Results = dictionary;

            // Delete the previous search results from the database
            if (pagedControl.Id != Guid.Empty)
            {
                // Releases the previous server-side set before the new id replaces it.
                EntityUtil.Instance.Session.DisposeSearchResults(pagedControl.Id);
            }
            pagedControl.Id = results.Id;
            pagedControl.TotalPages = results.TotalPages;

            var rd = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
            var rdSearch = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
            var itemMatterResult = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();


            //Added for searching Matter
            if (EnableSearchMatter && !searchText.Equals(""))
            {
                // The case search and the building of matter rows below mirror the Lucene path
                // exactly.
                control.MatterSearch.Clear();

                var searchTypes = new List<SearchType>();
                var searchFieldsMatter = new List<string>() { "matter" };
                var matterList = new List<DataDrivenEntityInfoDescriptor>();

                SearchType st = new SearchType("CASE")
                {
                    Archived = false,
                    ConfigurationKey = "cms.search.cases",
                    IncludeShortcuts = false
                };
                searchTypes.Add(st);

                var searchDetail = new SearchDetails(searchText, searchTypes, searchFieldsMatter);
                var searchmatter = SearchMgmtSessionSingleton.Session.Search(searchDetail, false);
                var searchResultsMatter = searchmatter.Results.ToList();

                var InfoIDtest = -1;

                foreach (var iframeworkSearchResult in searchResultsMatter)
                {
                    var searchMatter = ((SearchResult)iframeworkSearchResult);
                    var model = DDMdlCache.Instance.GetModel(searchMatter.InfoDes.ModelId);
                    string category = "Matter - " + model.Category + " " + model.Instance;
                    var infoDescriptor = new DataDrivenEntityInfoDescriptor("entity", InfoIDtest, searchMatter.InfoDes.Name);
                    infoDescriptor.Attributes.Add(new DataDrivenEntityDescriptorAttribute("Display Name", "oe.ent.prefname", searchMatter.InfoDes.Name, true));
                    infoDescriptor.Attributes.Add(new DataDrivenEntityDescriptorAttribute("Type", "oe.ent.type", category, true));
                    matterList.Add(infoDescriptor);
                    InfoIDtest--;
                }

                if (searchmatter.Results.Count > 0)
                {
                    foreach (var matterItem in matterList)
                    {
                        itemMatterResult.Add(matterItem, new List<string>());
                        control.MatterSearch.Add(matterItem);
                    }
                }
            }

            rd = dictionary;
            // Matter rows count toward the label here: 10 entity hits and 2 matter rows give "12
            // Results", and "No Results" appears only when both are zero.
            if (results.TotalResults == 0 && control.MatterSearch.Count == 0)
            {
                resultsPanel.Text = "No Results";
            }
            else
            {
                resultsPanel.Text = string.Format("{0} Result{1}", results.TotalResults + control.MatterSearch.Count, results.TotalResults + control.MatterSearch.Count == 1 ? string.Empty : "s");
            }

            // Subscribers receive a copy of the current entity keys, taken before matter rows are
            // appended.
            if (this.AfterSearch != null)
                this.AfterSearch(this, new List<IDataDrivenEntityInfoDescriptor>(rd.Keys));

            rdSearch = rd;
            // Matter rows are appended only when the zero-based current page is the last one.
            if (pagedControl.CurrentPage == pagedControl.TotalPages - 1)
            {
                foreach (var item in itemMatterResult)
                {
                    rdSearch.Add(item.Key, item.Value);
                }
            }

            return rdSearch;
        }

        /// <summary>
        /// Builds a structured query group instead of Lucene text. The search text is split into
        /// clauses, each clause is matched against every shown attribute model that has a
        /// summarydisplay value and a SQL class, and filter and decorator groups are added. The
        /// group is sent with the ordering, and the compressed reply is unpacked. Any exception
        /// shows its message and returns an empty result.
        /// </summary>
        private IDataDrivenEntityPaggedResult Find(string searchText, List<string> filters, List<string> decorators, string orderOn, bool orderAscending)
        {
            try
            {
                //We search on everything we have - because that is all the entity attributes that have summarydisplay set. So we just search on users find.
                IDataDrivenModel start = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);

                // Without the entity model there is nothing to build a query against.
                if (start == null)
                {
                    return DataDrivenEntityPaggedResult.Empty;
                }

                //Conditions are seperated by spaces but quoted strings can be included.
                List<string> searchTextClauses = new List<string>();
                string temp = searchText.Trim();
                Match m;
                // Quoted phrases are taken out first and each becomes one clause. For example,
                // smith "john doe" yields "john doe" and then "smith". Empty and duplicate clauses
                // are skipped, and a regex timeout ends in the outer catch.
                Regex r = new Regex("\".*?\"", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                for (m = r.Match(temp); m.Success; m = r.Match(temp))
                {
                    temp = temp.Replace(m.Value, string.Empty);

                    string clause = m.Value.Trim('"').Trim();
                    if (!searchTextClauses.Contains(clause) && !string.IsNullOrEmpty(clause))
                    {
                        searchTextClauses.Add(clause);
                    }
                }
                // What remains is split on single spaces, and each piece is trimmed before the
                // duplicate check.
                foreach (string item in temp.Split(' '))
                {
                    string clause = item.Trim();

                    if (!searchTextClauses.Contains(clause) && !string.IsNullOrEmpty(clause))
                    {
                        searchTextClauses.Add(clause);
                    }
                }


                DDQueryGroup qg = new DDQueryGroup();
                if (searchTextClauses.Count > 0)
                {
                    DDQueryGroup qg0 = new DDQueryGroup();
                    qg.QueryGroups.Add(qg0);

                    List<IDataDrivenAttributeModel> models = searchControl.ShowModels;
                    foreach (IDataDrivenAttributeModel model in models)
                    {
                        // Only models with a summarydisplay value and a SQL class name are
                        // searched.
                        if (string.IsNullOrEmpty(model.Attributes.GetString("summarydisplay", string.Empty)) || model.SqlClass == null || string.IsNullOrEmpty(model.SqlClass.ClassName))
                        {
                            //We need to search in the column hidden to the user but that the framework has to have for summary display. In the end in always has to be a class
                            continue;
                        }

                        IDataDrivenAttributeModel local = EntityUtil.DeepCopy<IDataDrivenAttributeModel>(model);
                        // The column is the model's "role" attribute, or its name when that is
                        // empty, cut at the first ';'.
                        string col = local.Attributes.GetString("role", string.Empty);
                        if (string.IsNullOrEmpty(col))
                        {
                            col = model.Name;
                        }
                        col = col.Split(';')[0];

                        foreach (string text in searchTextClauses)
                        {
                            if (string.IsNullOrEmpty(text))
                            {
                                continue;
                            }

                            // Clauses are skipped for models whose type factory does not support
                            // default-value conversion.
                            ISqlTypeFactoryEx trans = CMS.Cache.SqlTypeFactoryCache.Instance[model] as ISqlTypeFactoryEx;
                            if (trans == null)
                            {
                                continue;
                            }

                            object value = text;

                            //Also need to test to see if the search type is supported - eg oid's aren't currently supported.
                            try
                            {
                                // Each clause is converted to the model's type. If conversion
                                // throws, the raw text is kept. A collection or the minimum date
                                // means the type cannot be searched: the clause is skipped, or,
                                // when this is the only model, the whole search returns empty.
                                value = trans.ToDefaultValue(text);
                                if (value is OneToManyCollection || (value is DateTime && ((DateTime)value == DateTimeUtil.MIN_VALUE)))
                                {
                                    if (models.Count == 1)
                                    {
                                        return DataDrivenEntityPaggedResult.Empty;
                                    }

                                    continue;
                                }
                            }
                            catch (Exception)
                            {
                            }

                            string boolOp = " OR ";
                            string comparisonOp = " like ";

                            if (value is string)
                            {
                                if ((value as string).StartsWith("+"))
                                {
                                    value = value is string ? string.Format("%{0}%", value) : value;
                                    value = (value as string).Substring(1, (value as string).Length - 1);
                                    if (searchTextClauses.IndexOf(text) != 1)
                                    {
                                        boolOp = " AND ";
                                    }
                                }
                                else if ((value as string).StartsWith("-"))
                                {
                                    // A leading "-" removes the sign and turns the clause into a
                                    // not-equal match on the rest.
                                    value = (value as string).Substring(1, (value as string).Length - 1);
                                    comparisonOp = " != ";
                                }
                                else
                                {
                                    // Plain text is wrapped in % signs, so "smith" becomes
                                    // "%smith%" for a contains match.
                                    value = value is string ? string.Format("%{0}%", value) : value;
                                }
                            }

                            if (value is DateTime)
                            {
                                //Dates are handled differently if they are the only attribute model being used. - then we DON'T want to include others. But if we're
                                //not then we need to OR the chronologies name and date attributes.
                                DDQueryGroup qg1 = models.Count == 1 ? qg0 : new DDQueryGroup();
                                if (models.Count != 1)
                                {
                                    qg.QueryGroups.Add(qg1);
                                }

                                // Do this so that 29/07/2014 will find everything with a date on 29/07/2014, not at midnight to midnight 00:00:01
                                DateTime temp1 = DateTimeUtil.StartOfDay((DateTime)value);

                                // The day is bounded from its start to its end with two ANDed
                                // parameters.
                                qg1.Parameters.Add(new DDQueryParameter(col, temp1, " AND ", " >= "));
                                temp1 = DateTimeUtil.EndOfDay((DateTime)value);
                                qg1.Parameters.Add(new DDQueryParameter(col, temp1, " AND ", " <= "));
                            }
                            else
                            {
                                // Non-date clauses share one group, joined by their own boolean
                                // operators.
                                qg0.Parameters.Add(new DDQueryParameter(col, value, boolOp, comparisonOp));
                            }
                        }
                    }
                }

                // Filters are matched as prefixes of the entity's name column in a group ANDed to
                // the rest.
                if (filters != null && filters.Any())
                {
                    DDQueryGroup qg1 = new DDQueryGroup();
                    qg.QueryGroups.Add(qg1);
                    qg1.Op = " AND ";

                    IDataDrivenAttributeModel v1 = EntityUtil.GetAttribute("name", start, false);

                    //If there is any exceptions add them into the sql
                    string op = filters.Count > 1 && filters[0].StartsWith("!") ? " AND " : " OR ";
                    // The first filter decides the operators for all filters. ["!A","!B"] gives
                    // name not like "A%" AND name not like "B%", while ["A","B"] gives like "A%"
                    // OR like "B%". The "!" is stripped before matching.
                    string comp = !filters[0].StartsWith("!") ? " like " : " not like ";

                    if (v1 != null)
                    {
                        string role0 = v1.Attributes.GetString("role", string.Empty);
                        if (string.IsNullOrEmpty(role0))
                        {
                            role0 = v1.Name;
                        }
                        role0 = role0.Split(';')[0];

                        ISqlTypeFactoryEx trans1 = CMS.Cache.SqlTypeFactoryCache.Instance[v1] as ISqlTypeFactoryEx;

                        if (trans1 != null)
                        {
                            foreach (string f in filters)
                            {
                                string filter = f;

                                //Exception to the filter
                                if (filter.StartsWith("!"))
                                {
                                    filter = filter.Substring(1, filter.Length - 1);
                                }

                                try
                                {
                                    // A filter that converts to a non-string is skipped, and a
                                    // conversion that throws keeps the raw filter.
                                    filter = trans1.ToDefaultValue(filter) as string;
                                    if (filter == null)
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception)
                                {
                                }

                                //name is required so you can't do or for start and apart from name its always AND
                                qg1.Parameters.Add(new DDQueryParameter(role0, string.Format("{0}%", filter), op, comp));
                            }
                        }
                    }
                }

                // Decorators become equality matches on the context decorator column, ORed
                // together in a group ANDed to the rest; the list must not be null.
                if (decorators.Any())
                {
                    DDQueryGroup qg1 = new DDQueryGroup();
                    qg.QueryGroups.Add(qg1);
                    qg1.Op = " AND ";

                    foreach (string filter in decorators)
                    {
                        qg1.Parameters.Add(new DDQueryParameter("[EntityContext].[decorator]", filter, " OR ", " = "));
                    }
                }

                // Do the search
                Cursor.Current = Cursors.WaitCursor;

                int size = CMSConfigurationSettings.GetConfigInt("cms.entity.page.size", 200);

                if (pagedControl.pagComboBoxEdit.Visible && pagedControl.pagComboBoxEdit.EditValue is string && !string.IsNullOrEmpty((string)pagedControl.pagComboBoxEdit.EditValue))
                    int.TryParse((string)pagedControl.pagComboBoxEdit.EditValue, out size);

                // Uses the same page-size rule as the Lucene path.
                qg.PageSize = size;
                byte[] bytes = EntityUtil.Instance.Session.FindEntityWithContexts(qg, orderOn, orderAscending);
                Cursor.Current = Cursors.Default;

                // A null reply means no results; otherwise the bytes are a compressed serialized
                // paged result.
                return bytes == null ? DataDrivenEntityPaggedResult.Empty : ZipUtil.DecompressSerialisedBytes<IDataDrivenEntityPaggedResult>(bytes);
            }
            catch (Exception ex)
            {
                // Any failure is shown as a raw message box and yields an empty result.
                MessageBox.Show(ex.Message);
                return DataDrivenEntityPaggedResult.Empty;
            }
        }

        /// <summary>
        /// Fetches the requested page from the server-side set, applies permissions, and shows the
        /// entity rows with decorators from the indexed field. It then stores the returned id, page
        /// count and current page. Matter rows and access flags are not applied on this path. On
        /// failure the error is logged and the user is asked to rerun the search.
        /// </summary>
        private void OnPageChange(object sender, int page)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ISearchPagedResult results = SearchMgmtSessionSingleton.Session.GetNextSearchResults(pagedControl.Id, page);
                // The page is filtered the same way as a fresh search, so TotalResults becomes the
                // count kept on this page once a permission check has run.
                results = CheckPermissions(results);

                Dictionary<DataDrivenEntityInfoDescriptor, List<string>> entitiesWithInvolvements = new Dictionary<DataDrivenEntityInfoDescriptor, List<string>>();
                List<ISearchResult> searchResults = results.Results.ToList();

                foreach (var iframeworkSearchResult in searchResults)
                {
                    SearchResult searchResult = ((SearchResult)(iframeworkSearchResult));

                    var infoDescriptor = (DataDrivenEntityInfoDescriptor)searchResult.InfoDes;
                    entitiesWithInvolvements.Add(
                        infoDescriptor, searchResult.IndexedFields.ContainsKey(EntitySearchFields.DECORATOR) ? (searchResult.IndexedFields[EntitySearchFields.DECORATOR].Split(';').ToList()) : new List<string>()
                    );
                }

                Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> dictionary = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
                if (results.Results.Count > 0)
                {
                    entitiesWithInvolvements.ToList().ForEach(
                        e => dictionary.Add(
                            e.Key, e.Value));
                }

                // Setting Results replaces the grid rows with this page and clears the involvement
                // panel.
                Results = dictionary;

                // Delete the previous search results from the database
                if (pagedControl.Id != Guid.Empty)
                {
                    // The set id stored before this call is released before the id returned with
                    // the page takes its place.
                    EntityUtil.Instance.Session.DisposeSearchResults(pagedControl.Id);
                }
                pagedControl.Id = results.Id;
                pagedControl.TotalPages = results.TotalPages;
                pagedControl.CurrentPage = page;

                if (results.TotalResults == 0)
                {
                    resultsPanel.Text = "No Results";
                }
                else
                {
                    resultsPanel.Text = string.Format("{0} Result{1}", results.TotalResults, results.TotalResults == 1 ? string.Empty : "s");
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("It was not possible to retrieve the results, please run the search again.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// When no permission function is registered, hits pass through untouched. Otherwise the
        /// function receives the IDs of entity hits (model compared without case) and returns the
        /// allowed ones. Outside conflict-check mode, disallowed entity hits are removed. In
        /// conflict-check mode, the configured masking type decides whether they are kept, masked
        /// or removed, and whether alert recipients are collected. Hits of other models are never
        /// removed, and TotalResults is reset to the number of hits kept on this page.
        /// </summary>
        private ISearchPagedResult CheckPermissions(ISearchPagedResult results)
        {
            List<int> allowedEntities = new List<int>();
            if (DirectorySearchActionManager.Instance.EntityPermissionFunc != null)
            {
                allowedEntities = DirectorySearchActionManager.Instance.EntityPermissionFunc(
                    results.Results.Where(a => a.InfoDes.ModelId.ToLower() == KnownDataDrivenEntities.ENTITY.ToLower()).Select(a => a.InfoDes.ID).ToList());
            }
            else
            {
                return results;
            }

            // "Show All" is the default; in conflict-check mode it leaves every hit in place
            // unchanged.
            string maskingType = "Show All";
            var taskRecipients = new List<UserInfo>();

            if (isConflictCheck)
            {
                UserInfo designatedUser = null;

                // A missing cms.conflict.check.masktype key keeps the default.
                IConfigKey maskingTypeKey = BusinessAdapter.Instance.RemoteConfiguration.ReadKey("cms.conflict.check.masktype");

                if (maskingTypeKey != null)
                {
                    maskingType = maskingTypeKey.Value;
                }

                if (maskingType != "Show All")
                {
                    foreach (var result in results.Results.Where(a => a.InfoDes.ModelId.ToLower() == KnownDataDrivenEntities.ENTITY.ToLower()))
                    {
                        // Every entity hit is marked allowed or not; the Lucene path copies this
                        // flag to the grid descriptor.
                        result.AllowedAccess = allowedEntities.Contains(result.InfoDes.ID);
                        if (!result.AllowedAccess)
                        {
                            switch (maskingType)
                            {
                                // This mode keeps the hit but replaces every attribute value with
                                // "[Restricted]"; no recipients are collected and nothing is
                                // removed.
                                case "Obfuscate":
                                    ((DataDrivenEntityInfoDescriptor)result.InfoDes).Attributes.ForEach(a => a.Value = "[Restricted]");
                                    break;
                                // The client partner of each oe.client involvement becomes an
                                // alert recipient when that attribute holds a UserInfo. If a hit
                                // yields no partner and no designated user has been loaded yet in
                                // this call, the default alert owner from config is added once.
                                case "Hide And Alert Owner":
                                    UserInfo clientCarePartner = null;

                                    foreach (EntityInvolvement involvement in EntityUtil.Instance.FindEntityInvolvement(result.InfoDes as IDataDrivenEntityInfoDescriptor))
                                    {
                                        if (involvement.ModelName.ToLower() == "oe.client")
                                        {
                                            var client = ClientMgmtSession.Session.GetClientByID(involvement.Id, new List<string>() { "Client Partner" });
                                            IDataDrivenAttribute attribute = EntityUtil.GetAttribute("Client Partner", client);
                                            if (attribute.Value is UserInfo)
                                            {
                                                clientCarePartner = attribute.Value as UserInfo;
                                            }

                                            if (clientCarePartner != null && !taskRecipients.Any(a => a.ID == clientCarePartner.ID))
                                            {
                                                taskRecipients.Add(clientCarePartner);
                                            }
                                        }
                                    }

                                    if (clientCarePartner == null && designatedUser == null)
                                    {
                                        // designatedUser is loaded at most once per call, so later
                                        // hits without a partner add no further recipients.
                                        designatedUser = GetDesignatedPerson("cms.conflict.check.default_alert_owner_recipient");
                                        if (!taskRecipients.Any(a => a.ID == designatedUser.ID))
                                        {
                                            taskRecipients.Add(designatedUser);
                                        }
                                    }
                                    break;
                                // The designated recipient from config is loaded and added once
                                // per call, however many hits are hidden.
                                case "Hide and Alert Designated Person":
                                    if (designatedUser == null)
                                    {
                                        designatedUser = GetDesignatedPerson("cms.conflict.check.designated_recipient");
                                        if (!taskRecipients.Any(a => a.ID == designatedUser.ID))
                                        {
                                            taskRecipients.Add(designatedUser);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            if (!isConflictCheck || maskingType == "Hide And Alert Owner" || maskingType == "Hide and Alert Designated Person")
            {
                // Removal applies outside conflict-check mode and for both hiding modes;
                // recipients are then added to the grid host's list without repeating an ID.
                results.Results.RemoveAll(r => r.InfoDes.ModelId.ToLower() == KnownDataDrivenEntities.ENTITY.ToLower() && !allowedEntities.Select(ae => ae).Contains(r.InfoDes.ID));
                foreach (UserInfo taskRecipient in taskRecipients)
                {
                    if (taskRecipient != null && !control.TaskRecipients.Any(a => a.ID == taskRecipient.ID))
                    {
                        control.TaskRecipients.Add(taskRecipient);
                    }
                }
            }
            // After any permission check, TotalResults counts only the hits kept on this page.
            results.TotalResults = results.Results.Count;
            return results;
        }

        /// <summary>
        /// The config key's value must be an integer user ID; int.Parse throws if it is not.
        /// </summary>
        private UserInfo GetDesignatedPerson(string configKey)
        {
            IConfigKey configKeyInfo = BusinessAdapter.Instance.RemoteConfiguration.ReadKey(configKey);
            return UserSessionProxy.Instance.GetUserByID(int.Parse(configKeyInfo.Value)) as UserInfo;
        }

        #region Dispose

        /// <summary>
        /// Saves the three panels' sizes on every dispose, pairing with the loads in OnLoad; grid
        /// layouts are saved in OnClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            involvementGroupBox.SavePreferences(involvementGroupBox.Name);
            resultsPanel.SavePreferences(resultsPanel.Name);
            decoratorsPanel.SavePreferences(decoratorsPanel.Name);

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private CMS.Ui.Preference.PreferenceGroupControl involvementGroupBox;
        private System.Windows.Forms.Splitter rightSplitter;
        private System.Windows.Forms.Splitter leftSplitter;
        private CMS.Ui.Preference.PreferenceGroupControl resultsPanel;
        private CMS.Ui.Preference.PreferenceGroupControl decoratorsPanel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Docked controls are laid out from the last added to the first. The decorator panel and
        /// left splitter take the left edge, the involvement box and right splitter take the right,
        /// and the results panel fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.involvementGroupBox = new CMS.Ui.Preference.PreferenceGroupControl();
            this.rightSplitter = new System.Windows.Forms.Splitter();
            this.leftSplitter = new System.Windows.Forms.Splitter();
            this.resultsPanel = new CMS.Ui.Preference.PreferenceGroupControl();
            this.decoratorsPanel = new CMS.Ui.Preference.PreferenceGroupControl();
            this.SuspendLayout();
            //
            //involvementGroupBox
            //
            this.involvementGroupBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.involvementGroupBox.Location = new System.Drawing.Point(569, 0);
            this.involvementGroupBox.Name = "involvementGroupBox";
            this.involvementGroupBox.Size = new System.Drawing.Size(241, 432);
            this.involvementGroupBox.Padding = new Padding(3, 3, 3, 3);
            this.involvementGroupBox.TabIndex = 0;
            this.involvementGroupBox.TabStop = false;
            this.involvementGroupBox.Text = "Involvement";
            //
            //rightSplitter
            //
            this.rightSplitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSplitter.Location = new System.Drawing.Point(566, 0);
            this.rightSplitter.Name = "rightSplitter";
            this.rightSplitter.Size = new System.Drawing.Size(3, 432);
            this.rightSplitter.TabIndex = 1;
            this.rightSplitter.TabStop = false;
            //
            //leftSplitter
            //
            this.leftSplitter.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSplitter.Location = new System.Drawing.Point(566, 0);
            this.leftSplitter.Name = "leftSplitter";
            this.leftSplitter.Size = new System.Drawing.Size(3, 432);
            this.leftSplitter.TabIndex = 1;
            this.leftSplitter.TabStop = false;
            //
            //decoratorsPanel
            //
            this.decoratorsPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.decoratorsPanel.Location = new System.Drawing.Point(0, 0);
            this.decoratorsPanel.Name = "decoratorsPanel";
            this.decoratorsPanel.Size = new System.Drawing.Size(200, 432);
            this.decoratorsPanel.TabIndex = 8;
            this.decoratorsPanel.TabStop = false;
            this.decoratorsPanel.Text = "Filters";
            //
            //resultsPanel
            //
            this.resultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsPanel.Location = new System.Drawing.Point(0, 0);
            this.resultsPanel.Name = "resultsPanel";
            this.resultsPanel.Padding = new Padding(3, 3, 3, 3);
            this.resultsPanel.Size = new System.Drawing.Size(566, 432);
            this.resultsPanel.TabIndex = 8;
            this.resultsPanel.TabStop = false;
            this.resultsPanel.Text = "Results";
            //
            //EntitySearchControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 432);
            this.Controls.Add(this.resultsPanel);
            this.Controls.Add(this.rightSplitter);
            this.Controls.Add(this.involvementGroupBox);
            this.Controls.Add(this.leftSplitter);
            this.Controls.Add(this.decoratorsPanel);
            this.Name = "EntitySearchControl";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Holds the search texts recorded by the SelectedResults setter when a search had no rows
        /// to add.
        /// </summary>
        public List<String> EmptySearches
        {
            get
            {
                return control.emptySearches;
            }
        }

        /// <summary>
        /// The getter is private, so hosts can only write results. A null value, or the dictionary
        /// already stored, is just kept without touching the grid. Any other dictionary is turned
        /// into grid rows in its enumeration order; the involvement panel is cleared, and the
        /// current search text and Filters are copied to the grid host. An empty dictionary also
        /// resets the paging bar to zero pages and size.
        /// </summary>
        public virtual Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> Results
        {
            private get { return _results; }

            set
            {
                if (value == null || _results == value)
                {
                    _results = value;
                }
                else
                {
                    _results = value;

                    List<IEntityGridRow> grids = new List<IEntityGridRow>();
                    foreach (IDataDrivenEntityInfoDescriptor descriptor in value.Keys)
                    {
                        grids.Add(new EntityGridRow(descriptor, value[descriptor]));
                    }

                    involvementControl.Involvement = new List<EntityInvolvement>();
                    control.SearchText = searchControl.SearchText;
                    control.Filters = Filters;
                    control.DataSource = grids;
                    // The involvement control is updated from grid clicks through this
                    // subscription.
                    control.EntityClicked += involvementControl.OnEntitySelectedAsync;

                    if (!grids.Any())
                    {
                        pagedControl.TotalPages = 0;
                        pagedControl.PageSize = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Reading groups the selected rows by entity and takes the decorators of the first row in
        /// each group, so an entity selected from two searches appears once.
        /// </summary>
        public virtual Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> SelectedResults
        {
            get
            {
                return SelectedRes.GroupBy(row => row.Entity).ToDictionary(group => group.Key, group => group.First().GetDecorators());
            }

            // Only whether the value is null matters; its entries are never read. The setter
            // returns early when the grid has no search text or when some selected row already
            // carries the current search text, so one search is added at most once.
            set
            {
                //This is for an exceptional condition that we experienced where the selected results were being set twice. 
                //Needed a check here in case its initialized to null too. 
                if (value is null || control.SearchText == "" 
                    || 
                    (SelectedRes.GroupBy(pr => pr.searchedText).Select(k => k.Key).Contains(control.SearchText)))
                {
                    return;
                }

                //Below are the selected items we already have on the control.
                List<IEntityGridRow> alreadySelectedRecord = control.SelectedDataSource;

                // An empty grid records the auto search text as a search with no rows.
                if (control.DataSource.Count == 0)
                {
                    control.emptySearches.Add(searchControl.AutoSearchText);
                }
                else
                {
                    // Walks pages 0 to TotalPages-1 of the server-side set; with 3 pages it
                    // fetches 0, 1 and 2. Each page goes through CheckPermissions and is shown
                    // through Results, reusing the grid row's attributes when one row matches the
                    // hit's ID and model (SingleOrDefault throws on two). The page's rows are then
                    // added to the selection tagged with the auto search text.
                    for (int i = 0; i < pagedControl.TotalPages; i++)
                    {
                        //Loop through all pages and get all the selected items and add it to the alreadySelectedRecord list.

                        ISearchPagedResult results = SearchMgmtSessionSingleton.Session.GetNextSearchResults(pagedControl.Id, i);
                        results = CheckPermissions(results);

                        var searchResults = results.Results.Select(a => a.InfoDes as DataDrivenEntityInfoDescriptor).ToList();
                        Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> list = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();

                        //Take all the search results for the page, so we actually select the involvements to show up correctly even if you only select the parties.
                        if (results.Results.Count > 0)
                        {
                            foreach (var item in searchResults)
                            {
                                List<IDataDrivenEntityDescriptorAttribute> selectedValue = control.DataSource.Where(b => b.Entity.ID == item.ID && b.Entity.ModelId == item.ModelId).Select(m => m.Entity.Attributes).SingleOrDefault();
                                if (selectedValue != null)
                                {
                                    item.Attributes = selectedValue;
                                }
                                list.Add(item, new List<String>());
                            }
                        }
                        Results = list;



                        foreach (EntityGridRow item in control.DataSource)
                        {
                            item.searchedText = searchControl.AutoSearchText;
                            alreadySelectedRecord.Add(item);
                        }

                        // Matter rows are added once, after the last page, and then cleared, so a
                        // later selection does not add them again.
                        if (control.MatterSearch.Count > 0 && pagedControl.TotalPages - 1 == i)
                        {
                            foreach (var matterItem in control.MatterSearch)
                            {
                                EntityGridRow inforDescriptorEntity = new EntityGridRow(matterItem, new List<string>());
                                inforDescriptorEntity.searchedText = searchControl.AutoSearchText;                                
                                alreadySelectedRecord.Add(inforDescriptorEntity);                               
                            }
                            control.MatterSearch.Clear();
                        }
                    }
                }

                //Clear involvement grid.
                involvementControl.Involvement = new List<EntityInvolvement>();

                // Assigning the list back makes the grid host show the combined selection.
                control.SelectedDataSource = alreadySelectedRecord;
            }
        }

        public XtraTabPage TabPageSelected
        {
            get { return control.SelectionTabPage; }
        }

        public XtraTabControl TabControl
        {
            get { return control.ResultTabControl; }
        }

        /// <summary>
        /// Write-only; the grid host decides how multiple selection behaves.
        /// </summary>
        public bool IsMultiSelect
        {
            set
            {
                control.IsMultiSelect = value;
            }
        }

        /// <summary>
        /// Exposes the paging bar, including the id of the server-side result set that this control
        /// disposes.
        /// </summary>
        public PagingControl PagControl
        {
            get { return pagedControl; }
        }


        /// <summary>
        /// Exposes the hidden Add Results button so a host can show it; its click collects all
        /// pages into the selection.
        /// </summary>
        public Button AddResultsButton
        {
            get { return addResultsButton; }
        }

        /// <summary>
        /// The grid host's selected rows. SelectedResults groups this list, and its setter adds
        /// rows to it.
        /// </summary>
        public List<IEntityGridRow> SelectedRes
        {
            get { return control.SelectedDataSource; }
        }

        /// <summary>
        /// Event raised when a search has completed...
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="results">List of results</param>
        public delegate void EntitySearchEventHandler(object sender, List<CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor> results);
    }
}
