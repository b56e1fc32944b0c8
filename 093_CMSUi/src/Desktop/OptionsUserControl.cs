/*
 * A single shared user control with a search box on the left and a row of small icon buttons on
 * the right; each button runs the CMSMenuCommand stored in its Tag. Callers fill the button row
 * with Add and reset it with Clear, which puts back a Help button that starts a problem-report
 * e-mail. Search, clear and option events from the search box go to UiSearchEventHelper. When
 * server search is on, the helper brings the list search navigator tab to the front and builds
 * SearchDetails for its controller. The file also holds HelpMenuCommand and CMSToolMenuCommand,
 * which launches a tool snap-in and shows a message box if that fails.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Navigator;
using CMS.Ui.OutlookAPI;
using CMS.Ui.Preference;
using System.Text;
using CMS.Ui.Util;

using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Config;
using DevExpress.XtraTab;

namespace CMS.Ui.Desktop
{
	public class OptionsUserControl : UserControl, IOptionsUserControl
	{
        ToolBar searchToolBar;
        internal CMSPreferencePanel searchPanel;
        /// <summary>
        /// Created in CustomInitializeComponent. AddButton and Clear both call it, so they depend
        /// on the constructor having finished.
        /// </summary>
        ToolTip toolTip = null;
        /// <summary>
        /// Copied into UiSearchEventHelper when the control is built. Change it only through
        /// UseServerSearch so that the two copies stay equal.
        /// </summary>
        private bool useServerSearch = true;

		#region Singleton design pattern to maintian a single instance
		/// <summary>
		/// Created eagerly the first time the type is used. Because the constructor is private,
		/// every caller shares this one control and its button row.
		/// </summary>
		private static OptionsUserControl instance = new OptionsUserControl();
		public static OptionsUserControl Instance
		{
			get
			{
				return instance;
			}
		}
		#endregion

        private SearchTextBox lookForText;
        private Label lookForLabel;
        private Splitter splitter;

        #region IOptionsUserControl Members

        /// <summary>
        /// Holds only the command buttons. GetNextButtonLocation scans its Controls to decide where
        /// each new button goes.
        /// </summary>
        private CMS.Ui.Preference.CMSPreferencePanel optionsPanel;
        /// <summary>
        /// Exposes the concrete lookForText through the interface, so callers outside the control
        /// can reach the search box.
        /// </summary>
        public ISearchTextBox SearchTextBox
        {
            get { return lookForText; }
        }
        #endregion

        #region Private methods
        // Required designer variable.
        private System.ComponentModel.Container components = null;

		// Search Event Helper class
		private UiSearchEventHelper _searchEventHelper;

		private OptionsUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must run after InitializeComponent, because it wires events and sets text on
			// controls created there.
			CustomInitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Cleanup happens only on an explicit Dispose call; the finaliser path, with disposing
			// set to false, skips it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// Preferences are saved on explicit dispose only, under the same key OnLoad reads.
				searchPanel.SavePreferences("user_options_search_panel");
			}

			base.Dispose( disposing );
		}
        #endregion

        #region Designer Methods
        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            searchToolBar = new System.Windows.Forms.ToolBar();
            this.optionsPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.splitter = new System.Windows.Forms.Splitter();
            this.searchPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.lookForText = new CMS.Ui.Forms.SearchTextBox();
            this.lookForLabel = new System.Windows.Forms.Label();
            this.searchToolBar.SuspendLayout();
            this.searchPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // searchToolBar
            // 
            this.searchToolBar.Controls.Add(this.optionsPanel);
            this.searchToolBar.Controls.Add(this.splitter);
            this.searchToolBar.Controls.Add(this.searchPanel);
            this.searchToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchToolBar.DropDownArrows = true;
            this.searchToolBar.Location = new System.Drawing.Point(0, 0);
            this.searchToolBar.Name = "searchToolBar";
            this.searchToolBar.ShowToolTips = true;
            this.searchToolBar.Size = new System.Drawing.Size(941, 42);
            this.searchToolBar.TabIndex = 0;
            // 
            // optionsPanel
            // 
            this.optionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsPanel.Location = new System.Drawing.Point(320, 0);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Preferences = null;
            this.optionsPanel.Size = new System.Drawing.Size(621, 40);
            this.optionsPanel.TabIndex = 3;
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(317, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 40);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            // 
            // searchPanel
            // 
            this.searchPanel.Controls.Add(this.lookForText);
            this.searchPanel.Controls.Add(this.lookForLabel);
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Preferences = null;
            this.searchPanel.Size = new System.Drawing.Size(317, 40);
            this.searchPanel.TabIndex = 1;
            // 
            // lookForText
            // 
            this.lookForText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lookForText.BackColor = System.Drawing.SystemColors.Control;
            this.lookForText.Location = new System.Drawing.Point(61, 4);
            this.lookForText.Name = "lookForText";
            this.lookForText.Size = new System.Drawing.Size(250, 23);
            this.lookForText.TabIndex = 7;
            // 
            // lookForLabel
            // 
            this.lookForLabel.BackColor = System.Drawing.SystemColors.Control;
            this.lookForLabel.Location = new System.Drawing.Point(3, 6);
            this.lookForLabel.Name = "lookForLabel";
            this.lookForLabel.TabIndex = 6;
            this.lookForLabel.AutoSize = true;
            this.lookForLabel.Text = "Search:";
            this.lookForLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OptionsUserControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.searchToolBar);
            this.Name = "OptionsUserControl";
            this.Size = new System.Drawing.Size(941, 34);
            this.searchToolBar.ResumeLayout(false);
            this.searchPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion

		#region Designer generated methods plus some additional clean up options
		/// <summary>
		/// Sets the localised label text and routes the search box's Search, ClearSearch and
		/// OptionsChanged events to a new UiSearchEventHelper. The box stays enabled if the
		/// business adapter answers a ping, or if the offline adapter does not. It then sets up the
		/// shared tooltip and adds the Help button. That button has two click handlers:
		/// OnButtonClicked, which CreateButton attaches, and OnHelpClick.
		/// </summary>
		private void CustomInitializeComponent()
		{
            
			lookForLabel.Text = Local.Instance.GetText(200104);			

			//Create event helper class.
            _searchEventHelper = new UiSearchEventHelper(useServerSearch, lookForText);
			lookForText.Search +=new EventHandler(_searchEventHelper.OnSearch);
			lookForText.ClearSearch +=new EventHandler(_searchEventHelper.OnClearSearch);
			lookForText.OptionsChanged += new EventHandler(_searchEventHelper.OnSearchOptionsChanged);
			lookForText.Enabled= BusinessAdapter.Instance.Ping || !OfflineAdapter.Instance.Ping;

			toolTip = new System.Windows.Forms.ToolTip();
			toolTip.AutoPopDelay = 5000;
			toolTip.InitialDelay = 1000;
			toolTip.ReshowDelay = 500;
			toolTip.ShowAlways = true;

			// Build buttons
            Button button = CreateButton("Help", CMSImageList.Instance.Help, new HelpMenuCommand());
            button.Click += new EventHandler(OnHelpClick);
            AddButton(button);
        }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Reads the search panel preferences under the same key that Dispose writes them to.
			searchPanel.LoadPreferences("user_options_search_panel");
		}

        #region Public methods
        /// <summary>
        /// Removes every button from optionsPanel, then adds the Help button back, so after a reset
        /// the row holds just that button.
        /// </summary>
        public void Clear()
        {
            // The loop runs backwards because disposing a child control removes it from its
            // parent's Controls collection. Going forward would skip entries as the indices shift.
            for (int count = optionsPanel.Controls.Count - 1; count >= 0; count--)
            {
                Button b = optionsPanel.Controls[count] as Button;
                if (b != null)
                {
                    b.Click -= new EventHandler(OnButtonClicked);
                    b.Dispose();
                }
            }
            optionsPanel.Controls.Clear();
            // Tooltips of the removed buttons are dropped here. AddButton then registers a new one
            // for the Help button.
            toolTip.RemoveAll();
            Button button = CreateButton("Help", CMSImageList.Instance.Help, new HelpMenuCommand());
            button.Click += new EventHandler(OnHelpClick);
            AddButton(button);
        }

        /// <summary>
        /// Anything that is not a CMSMenuCommand, or that has ImageIndex -1, or that is disabled,
        /// is ignored without notice.
        /// </summary>
        public void Add(object value)
        {
            CMSMenuCommand command = value as CMSMenuCommand;
            //Do not add button if ImageIndex is not valid i.e. Sub menus
            if (command != null && command.ImageIndex != -1 && command.Enabled)
            {
                Button button = CreateButton(command.Text, command.ImageIndex, command);
                button.Enabled = command.Enabled;
                AddButton(button);
            }
        }

        /// <summary>
        /// The text becomes the button's Name, and AddButton later uses it as the tooltip. The
        /// command is kept in Tag, which is where OnButtonClicked looks for it.
        /// </summary>
        private Button CreateButton(string text, int imageIndex, CMSMenuCommand menuCommand)
        {
            Button button = new Button();
            button.BackColor = SystemColors.Control;
            button.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            button.ImageList = CMSImageList.Instance.Icons;
            button.ImageIndex = imageIndex;
            button.ImageAlign = ContentAlignment.MiddleCenter;
            button.FlatStyle = FlatStyle.Popup;
            button.Name = text;
            button.Size = new System.Drawing.Size(30, 25);
            button.Tag = menuCommand;
            button.Click += new EventHandler(OnButtonClicked);
            return button;
        }

        private void AddButton(Button button)
        {
            try
            {
                // The position is worked out before the button joins optionsPanel, so the new
                // button is not counted among those already placed.
                button.Location = GetNextButtonLocation();
                optionsPanel.Controls.Add(button);
                toolTip.SetToolTip(button, button.Name);
            }
            catch (Exception e)
            {
                // Any failure here is only logged, and the button may be missing from the row.
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Puts the next button 29 pixels to the right of the control with the largest X. With no
        /// controls the result is (0,2). With buttons at X 0 and 29, the next one goes to X 58.
        /// Since each button is 30 wide, neighbouring buttons overlap by one pixel.
        /// </summary>
        private Point GetNextButtonLocation()
        {
            Point location = new Point(0, 2);
            if (optionsPanel.Controls.Count == 0)
            {
                return location;
            }

            foreach (Control button in optionsPanel.Controls)
            {
                // A control at X 0 never replaces the starting point, so a single button at (0,2)
                // gives the next position (29,2).
                if (button.Location.X > location.X)
                {
                    location = button.Location;
                }
            }
            location.X += 29;
            return location;
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            Button button = sender as Button;

            if (button == null)
            {
                return;
            }

            CMSMenuCommand menuCommand = button.Tag as CMSMenuCommand;

            if (menuCommand == null)
            {
                return;
            }

            // Runs the command stored in the button's Tag, whatever kind of command it is. Senders
            // that are not buttons, and tags that are not commands, are ignored by the checks
            // above.
            menuCommand.OnForceClick();
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                StringBuilder subject = new StringBuilder();
                // When the setting is missing it counts as false, so a subject is built: "Problem
                // Report: ", the date in the custom format, a space, then the date and time.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.problem.report.no.subject", false) == false)
                {
                    subject.Append("Problem Report: ");
                    subject.Append(DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CMS_DATE_CUSTOM2)));
                    subject.Append(" ");
                    subject.Append(DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DATE_TIME)));
                }

                // The recipient comes from the cms.problem.report.recipient app setting.
                OutlookEmailCreator.SubmitProblemReport(
                    CMSConfigurationSettings.AppSettings["cms.problem.report.recipient"], subject.ToString());
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                
                // The cursor is reset before the error box appears, so the box is not shown with a
                // wait cursor.
                Cursor.Current = Cursors.Default;
                
                MessageBox.Show("Failed to Send Problem Report.", "Problem Report", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs on both the success path and the error path, so the wait cursor never stays on
            // after this handler.
            Cursor.Current = Cursors.Default;
        }

        public void PerformSearch()
        {
            // Runs the same handler as the box's Search event, with this control as the sender.
            _searchEventHelper.OnSearch(this, EventArgs.Empty);
        }

        public void PerformShowOptions()
        {
            _searchEventHelper.OnSearchOptionsChanged(this, EventArgs.Empty);
        }
        #endregion
        #endregion

        #region IOptionsUserControl Members

        #region Properties


        public string LookFor
        {
            // The getter trims but the setter stores the text as given, so setting "  abc " and
            // then reading it returns "abc".
            get { return lookForText.Text.Trim(); }
            set { lookForText.Text = value; }
        }

        public bool UseServerSearch
        {
            get { return useServerSearch; }
            set
            {
                useServerSearch = value;
                // Keeps the helper's own flag equal to this one. The helper checks its own copy,
                // not this field.
                _searchEventHelper.UseServerSearch = value;
            }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Turns search box events into calls on the list search controller. Every public handler does
    /// nothing when _useServerSearch is false, except OnSearch with blank text, which calls
    /// OnClearSearch, and that then returns at once.
    /// </summary>
    public class UiSearchEventHelper
    {
        private const string recentlyUpdated = "Recently Updated";

        private bool _useServerSearch = true;
        private SearchTextBox _lookForTextBox = null;

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="useGoogleSearch">whether to use server search</param>
        /// <param name="lookForTextBox">a search text box</param>
        public UiSearchEventHelper(bool useGoogleSearch, SearchTextBox lookForTextBox)
        {
            _useServerSearch = useGoogleSearch;
            //Store text box.
            _lookForTextBox = lookForTextBox;
        }


        public bool UseServerSearch
        {
            get { return _useServerSearch; }
            set { _useServerSearch = value; }
        }

        #region Public methods
        /// <summary>
        /// searches the server for records based on the options defined
        /// </summary>
        /// <param name="sender">object that fires the event</param>
        /// <param name="e">event args</param>
        public void OnSearch(object sender, EventArgs e)
        {
            // Text made only of spaces counts as empty, and it clears the results instead of
            // searching.
            if (_lookForTextBox.Text.Trim() == String.Empty)
            {
                // Perform Clear if search text box has only space or is empty
                OnClearSearch(sender, e);
            }
            else if (_useServerSearch)
            {
                // Added so list search tab is selected if not visible.
                // This helps us display list search when the fuzzy search is removed and we return back to list search.
                XtraTabControl xtraTabControl = ListSearchNavigatorPage.Instance.Parent as XtraTabControl;
                // Brings the list search navigator tab to the front by matching its title without
                // regard to case. If that page is not inside an XtraTabControl, the step is
                // skipped.
                if (xtraTabControl != null)
                {
                    foreach (XtraTabPage tabPage in xtraTabControl.TabPages)
                    {
                        if (String.Compare(tabPage.Text, ListSearchNavigatorPage.Instance.Text, true) == 0)
                        {
                            xtraTabControl.SelectedTabPage = tabPage;
                            break;
                        }
                    }
                }
                ListSearchNavigatorPage.Instance.Controller.SearchTypes = SearchTextBox.GlobalSearchOptions;

                List<CMS.Business.Search.SearchType> selectedPicks = new List<CMS.Business.Search.SearchType>();
                List<string> fields = new List<string>();
                SearchAttribute sortAttribute = _lookForTextBox.SortAttribute;
                // The lists stay empty unless the controller has a search box. The text to search
                // for still comes from _lookForTextBox, not from the controller's box.
                if (ListSearchNavigatorPage.Instance.Controller.SearchTextBox != null)
                {
                    selectedPicks = ListSearchNavigatorPage.Instance.Controller.SearchTextBox.SelectedSearchTypes;
                    // The 'as' cast gives null when SelectedSearchFields is not a List<string>,
                    // and that null is passed on as UserDefinedFields.
                    fields = ListSearchNavigatorPage.Instance.Controller.SearchTextBox.SelectedSearchFields as List<string>;
                }
                //Search Details.
                SearchDetails searchDetails = new SearchDetails(
                    _lookForTextBox.Text.Trim(),
                    selectedPicks);
                searchDetails.UserDefinedFields = fields;
                searchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
                // Config defaults apply when the keys are missing: Total 100 and MaxResults 1000.
                searchDetails.Total = CMSConfigurationSettings.GetConfigInt("cms.search.list.total", 100);
                searchDetails.MaxResults = CMSConfigurationSettings.GetConfigInt("cms.search.list.max", 1000);
                // With no sort chosen in the box, results are sorted by last update, newest first,
                // with the attribute type "long".
                searchDetails.SortAttribute = sortAttribute ?? new SearchAttribute(SearchConstants.SortCriteria.SortByLastUpdateDescending.ToString(), "long");

                //Search mode.
                bool simpleSearch = !SearchTextBox.CategorisedSearch;
                //Invoke search.
                if (simpleSearch)
                {
                    //Simple search.
                    ListSearchNavigatorPage.Instance.Controller.PerformSearch(searchDetails, false);
                }
                else
                {
                    //Categorised search.
                    ListSearchNavigatorPage.Instance.Controller.PerformCategorisedSearches(searchDetails);
                }
            }
        }

        /// <summary>
        /// clears the results of the search
        /// </summary>
        /// <param name="sender">object that fires the event</param>
        /// <param name="e">event args</param>
        public void OnClearSearch(object sender, EventArgs e)
        {
            // Without server search there is nothing to clear, and no tab is changed.
            if (!_useServerSearch)
            {
                return;
            }
            // Added so list search tab is selected if not visible.
            // This helps us display list search when the fuzzy search is removed and we return back to list search.
            XtraTabControl xtraTabControl = ListSearchNavigatorPage.Instance.Parent as XtraTabControl;
            if (xtraTabControl != null)
            {
                foreach (XtraTabPage tabPage in xtraTabControl.TabPages)
                {
                    if (String.Compare(tabPage.Text, ListSearchNavigatorPage.Instance.Text, true) == 0)
                    {
                        xtraTabControl.SelectedTabPage = tabPage;
                        break;
                    }
                }
            }

            ListSearchNavigatorPage.Instance.Controller.ClearSearch();
        }

        public void OnSearchOptionsChanged(object sender, EventArgs e)
        {
            if (!_useServerSearch)
            {
                return;
            }
            // With cms.search.list on, which is the default, the list search tab is selected and
            // given the global search types. Otherwise the plain search navigator tab is selected
            // instead.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true))
            {
                // Added so list search tab is selected if not visible.
                // This helps us display list search when the fuzzy search is removed and we return back to list search.
                XtraTabControl xtraTabControl = ListSearchNavigatorPage.Instance.Parent as XtraTabControl;
                if (xtraTabControl != null)
                {
                    foreach (XtraTabPage tabPage in xtraTabControl.TabPages)
                    {
                        if (String.Compare(tabPage.Text, ListSearchNavigatorPage.Instance.Text, true) == 0)
                        {
                            xtraTabControl.SelectedTabPage = tabPage;
                            break;
                        }
                    }
                }
                ListSearchNavigatorPage.Instance.Controller.SearchTypes = SearchTextBox.GlobalSearchOptions;

            }
            else
            {
                XtraTabControl xtraTabControl = SearchNavigatorPage.Instance.Parent as XtraTabControl;
                if (xtraTabControl != null)
                {
                    foreach (XtraTabPage tabPage in xtraTabControl.TabPages)
                    {
                        if (String.Compare(tabPage.Text, SearchNavigatorPage.Instance.Text, true) == 0)
                        {
                            xtraTabControl.SelectedTabPage = tabPage;
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// This command is the Tag of the Help button, so a click on that button runs both OnHelpClick
    /// and this command's OnForceClick.
    /// </summary>
    public class HelpMenuCommand : CMSMenuCommand
    {
        public HelpMenuCommand()
        {
            this.Text = "Help";
            this.ImageIndex = CMSImageList.Instance.Help;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick (e);

            Cursor.Current = Cursors.WaitCursor;
            Cursor.Current = Cursors.Default;
        }
    }

    public class CMSToolMenuCommand : CMSMenuCommand
    {
        private SnapIn.IToolSnapIn _toolSnapIn = null;

        /// <summary>
        /// The title always ends up with "...": "Reports" becomes "Reports...", while "Export..."
        /// stays as it is.
        /// </summary>
        public CMSToolMenuCommand(SnapIn.IToolSnapIn toolSnapIn)
        {
            _toolSnapIn = toolSnapIn;
            this.Text = toolSnapIn.Title;
            if (!this.Text.EndsWith("..."))
            {
                this.Text += "...";
            }
            this.Click += new EventHandler(OnCommandClick);
            this.ImageIndex = CMSImageList.Instance.SnapInIcon(toolSnapIn.IconName);
        }

        private void OnCommandClick(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                try
                {
                    // The snap-in gets the logged-on user and the MDI parent window as the owner
                    // for anything it shows.
                    _toolSnapIn.Invoke(Authentication.Instance.LoggedOnUser, DesktopMdiParent.Instance.MdiParent);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Failed to launch tool - " + _toolSnapIn.Title, ex);
                    // The message box names the tool and uses the current domain as its caption.
                    MessageBox.Show(
                        String.Format("Failed to launch the {0} Tool.", _toolSnapIn.Title), 
                            CMS.Business.Domain.DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // The finally block resets the cursor even if the message box itself throws.
                Cursor.Current = Cursors.Default;               
            }
        }
    }
}
