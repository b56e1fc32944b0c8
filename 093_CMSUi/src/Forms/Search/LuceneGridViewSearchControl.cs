/*
 * Search bar with two modes: a quick mode with a single text box, and an advanced mode with two
 * term lists whose terms must all match or any match. Both the Search button and Return inside a
 * term list go to SearchButton_Click, which fills SearchText and raises Search; hosts read
 * SearchText from that handler. Changing the items-per-page choice writes the page size to
 * configuration and also raises Search. ToggleSearchType swaps the modes, moves the bottom
 * controls and resizes the control, remembering the height of the advanced view between switches.
 */
using CMS.Ui.Forms.Search;
using CMS.Ui.Preference;
using CMS.Ui.Search;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace CMS.Ui.Forms.Search
{

    public class LuceneGridViewSearchControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Read from configuration on every get, with a default of 25; the setter writes the value
        /// as a string into AppSettings.
        /// </summary>
        public int ItemsPerPage
        {
            get
            {
                int itemsPerPage = Config.CMSConfigurationSettings.GetConfigInt("cms.datadriven.page.size", 25);

                return itemsPerPage;
            }
            set
            {
                int ipp = value;
                Config.CMSConfigurationSettings.AppSettings["cms.datadriven.page.size"] = ipp.ToString();
            }
        }

        /// <summary>
        /// Setting this directly changes neither the layout nor visibility; only ToggleSearchType
        /// applies it to the controls.
        /// </summary>
        public bool ShowAdvancedSearch { get; set; }

        public List<string> AndTerms
        {
            get
            {
                return allSearchTermControl.Terms;
            }
        }

        public List<string> OrTerms
        {
            get
            {
                return anySearchTermControl.Terms;
            }
        }

        public string SearchText { get; set; }

        #endregion Properties

        #region Protected fields

        private Panel searchPanel = null;
        public Button searchButton = null;
        public Button searchTypeButton = null;
        private Panel advancedFilterPanel = null;
        /// <summary>
        /// Load replaces both instances with new ones that are wired to SearchButton_Click and
        /// added to the group controls.
        /// </summary>
        private SearchTermCriteriaControl allSearchTermControl = new SearchTermCriteriaControl(new ConflictCheckSearchTermType());
        private SearchTermCriteriaControl anySearchTermControl = new SearchTermCriteriaControl(new ConflictCheckSearchTermType());

        /// <summary>
        /// Used as the height when switching to advanced mode, and updated from the current Height
        /// when switching back, so a resized advanced view keeps its size.
        /// </summary>
        private int expandedHeight = 150;

        #endregion Protected fields

        #region Events

        public event EventHandler Search;

        #endregion Events

        #region private fields

        private IContainer components = null;
        private ToolTip searchControlToolTip;
        private PreferenceGroupControl allGroup;
        private PreferenceGroupControl anyGroup;
        private Splitter splitter;
        private ComboBoxEdit itemsPerPageComboBox;
        private Label itemsPerPageLabel;
        private TextBox searchTextBox;
        /// <summary>
        /// Height in quick mode and the starting height set in InitializeComponent.
        /// </summary>
        private const int defaultHeight = 50;

        #endregion private fields

        #region Public methods

        public LuceneGridViewSearchControl()
        {
            // Set before InitializeComponent, which reads it for the advanced panel's visibility
            // and the tooltip text.
            ShowAdvancedSearch = false;
            InitializeComponent();
            // Must follow InitializeComponent, which creates allGroup and anyGroup that Load adds
            // the term controls to.
            Load();
        }

        public void Load()
        {
            // Calls base.OnLoad, so Load event handlers receive null arguments.
            this.OnLoad(null);

            // we only want to instantiate it here in order to be on the main thread for conflict checking.
            allSearchTermControl = new SearchTermCriteriaControl(new ConflictCheckSearchTermType());
            allSearchTermControl.Dock = DockStyle.Fill;
            // Search raised by a term control takes the same path as clicking the Search button.
            allSearchTermControl.Search += new EventHandler(SearchButton_Click);
            allGroup.Controls.Add(allSearchTermControl);

            anySearchTermControl = new SearchTermCriteriaControl(new ConflictCheckSearchTermType());
            anySearchTermControl.Dock = DockStyle.Fill;
            anySearchTermControl.Search += new EventHandler(SearchButton_Click);
            anyGroup.Controls.Add(anySearchTermControl);

            anySearchTermControl.Select();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// The keys match those in SavePreferences; changing one side alone stops saved settings
        /// from loading.
        /// </summary>
        public void LoadPreferences()
        {
            anyGroup.LoadPreferences("anygroup");
            allGroup.LoadPreferences("allgroup");
            allSearchTermControl.LoadPreferences("all");
            anySearchTermControl.LoadPreferences("any");
        }

        public void SavePreferences()
        {
            anyGroup.SavePreferences("anygroup");
            allGroup.SavePreferences("allgroup");
            allSearchTermControl.SavePreferences("all");
            anySearchTermControl.SavePreferences("any");
        }

        #endregion Public methods

        #region Private methods

        private void OnSearchClicked(object sender, EventArgs e)
        {
            // Raised only when there are subscribers.
            if (Search != null)
            {
                Search(this, EventArgs.Empty);
            }
        }


        private void ToggleSearchType(object sender, EventArgs e)
        {
            ShowAdvancedSearch = !ShowAdvancedSearch;
            advancedFilterPanel.Visible = ShowAdvancedSearch;
            searchTextBox.Visible = !ShowAdvancedSearch;

            // In quick mode the button sits after the text box; for example, 282 puts the label at
            // 362 and the combo at 452. In advanced mode the text box is hidden, so the controls
            // shift left to start at 1.
            int width = ShowAdvancedSearch ? 1 : 282;

            searchButton.Location = new System.Drawing.Point(width, 6);
            itemsPerPageLabel.Location = new System.Drawing.Point(width + 80, 6);
            itemsPerPageComboBox.Location = new System.Drawing.Point(width + 170, 8);

            if (ShowAdvancedSearch)
            {
                Height = expandedHeight;
                searchTypeButton.Text = "Quick Search";
                searchControlToolTip.SetToolTip(searchTypeButton, "Change to Quick Search mode");
            }
            else
            {
                // The current height is saved before shrinking so the next switch to advanced mode
                // restores it.
                expandedHeight = Height;
                Height = defaultHeight;
                searchTypeButton.Text = "Adv. Search";
                searchControlToolTip.SetToolTip(searchTypeButton, "Change to Advanced Search mode");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is null unless a designer has created it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.searchControlToolTip = new System.Windows.Forms.ToolTip();
            this.searchControlToolTip.AutoPopDelay = 5000;
            this.searchControlToolTip.InitialDelay = 1000;
            this.searchControlToolTip.ReshowDelay = 500;
            this.searchControlToolTip.ShowAlways = true;
            this.allGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.anyGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.searchPanel = new System.Windows.Forms.Panel();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.itemsPerPageComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.itemsPerPageLabel = new System.Windows.Forms.Label();
            this.searchButton = new System.Windows.Forms.Button();
            this.searchTypeButton = new System.Windows.Forms.Button();
            this.advancedFilterPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.allGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.anyGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // allGroup
            // 
            this.allGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allGroup.Name = "allGroup";
            this.allGroup.Size = new System.Drawing.Size(100, 88);
            this.allGroup.TabIndex = 0;
            this.allGroup.Text = "Meet ALL of the following";
            // 
            // anyGroup
            // 
            this.anyGroup.Dock = System.Windows.Forms.DockStyle.Right;
            this.anyGroup.Name = "anyGroup";
            this.anyGroup.Size = new System.Drawing.Size(100, 88);
            this.anyGroup.TabIndex = 1;
            this.anyGroup.Text = "Meet ANY of the following";
            // 
            // splitter
            // 
            this.splitter = new Splitter();
            this.splitter.Dock = DockStyle.Right;
            this.searchPanel.SuspendLayout();
            this.advancedFilterPanel.SuspendLayout();
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(1, 6);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(260, 22);
            this.searchTextBox.TabIndex = 3;
            //
            // searchButton
            //
            this.searchButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.searchButton.Location = new System.Drawing.Point(282, 6);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 0;
            this.searchButton.Text = "Search";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.SearchButton_Click);
            //
            // itemsPerPageLabel
            //
            this.itemsPerPageLabel.Location = new System.Drawing.Point(363, 6);
            this.itemsPerPageLabel.Name = "itemsPerPageLabel";
            this.itemsPerPageLabel.Size = new System.Drawing.Size(87, 23);
            this.itemsPerPageLabel.TabIndex = 1;
            this.itemsPerPageLabel.Text = "Items per page:";
            this.itemsPerPageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // itemsPerPageComboBox
            //
            this.itemsPerPageComboBox.EditValue = ItemsPerPage;
            this.itemsPerPageComboBox.Location = new System.Drawing.Point(453, 8);
            this.itemsPerPageComboBox.Name = "itemsPerPageComboBox";
            this.itemsPerPageComboBox.Properties.Items.AddRange(new object[] { "25", "50", "75", "100", "150", "250", "500" });
            this.itemsPerPageComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.itemsPerPageComboBox.Size = new System.Drawing.Size(62, 22);
            this.itemsPerPageComboBox.TabIndex = 2;
            this.itemsPerPageComboBox.SelectedIndexChanged += new System.EventHandler(this.OnItemsPerPageChanged);
            //
            // searchTypeButton
            //
            this.searchTypeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.searchTypeButton.Location = new System.Drawing.Point(500, 6);
            this.searchTypeButton.Name = "searchTypeButton";
            this.searchTypeButton.Size = new System.Drawing.Size(120, 23);
            this.searchTypeButton.TabIndex = 3;
            this.searchTypeButton.Text = "Adv. Search";
            this.searchTypeButton.UseVisualStyleBackColor = true;
            this.searchTypeButton.Click += new System.EventHandler(ToggleSearchType);
            this.searchControlToolTip.SetToolTip(this.searchTypeButton, (ShowAdvancedSearch ? "Change to Quick Search mode" : "Change to Advanced Search mode"));
            ((System.ComponentModel.ISupportInitialize)(this.itemsPerPageComboBox.Properties)).BeginInit();
            // 
            // advancedFilterPanel
            // 
            this.advancedFilterPanel.Dock = DockStyle.Fill;
            this.advancedFilterPanel.Name = "advancedFilterPanel";
            this.advancedFilterPanel.AutoScroll = true;
            this.advancedFilterPanel.Visible = ShowAdvancedSearch;
            this.advancedFilterPanel.TabIndex = 1;
            
            this.advancedFilterPanel.Controls.Add(allGroup);
            this.advancedFilterPanel.Controls.Add(splitter);
            this.advancedFilterPanel.Controls.Add(anyGroup);
            // 
            // searchPanel
            //
            this.searchPanel.Dock = DockStyle.Bottom;
            this.searchPanel.Location = new System.Drawing.Point(0, 200);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new System.Drawing.Size(652, 30);
            this.searchPanel.TabIndex = 0;
            
            this.searchPanel.Controls.Add(searchTextBox);
            this.searchPanel.Controls.Add(searchButton);
            this.searchPanel.Controls.Add(itemsPerPageComboBox);
            this.searchPanel.Controls.Add(itemsPerPageLabel);
            this.searchPanel.Controls.Add(searchTypeButton);
            //
            // DataDrivenSearchControl
            //
            this.Controls.Add(advancedFilterPanel);
            this.Controls.Add(searchPanel);
            this.Name = "DataDrivenGridViewSearchControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "LuceneGridViewSearchControl";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(720, defaultHeight);
            ((System.ComponentModel.ISupportInitialize)(this.allGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.anyGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsPerPageComboBox.Properties)).EndInit();
            this.searchPanel.ResumeLayout(false);
            this.searchPanel.PerformLayout();
            this.advancedFilterPanel.ResumeLayout(false);
            this.advancedFilterPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        private void SearchButton_Click(object sender, EventArgs e)
        {
            // Cleared first, so a search with no terms gives an empty string.
            SearchText = "";

            // For example, AND terms a and b with OR terms c and d give "(a AND b) AND (c OR d)".
            // When only one list has terms, just its group appears, and when both are empty the
            // result is empty.
            if (ShowAdvancedSearch)
            {
                StringBuilder sbAnd = new StringBuilder();

                foreach (string s in AndTerms)
                {
                    if (sbAnd.Length > 0)
                    {
                        sbAnd.Append(" AND ");
                    }

                    sbAnd.Append(s);
                }

                StringBuilder sbOr = new StringBuilder();

                foreach (string s in OrTerms)
                {
                    if (sbOr.Length > 0)
                    {
                        sbOr.Append(" OR ");
                    }

                    sbOr.Append(s);
                }

                string andSearch = sbAnd.ToString();
                string orSearch = sbOr.ToString();

                StringBuilder searchText = new StringBuilder();

                if (!string.IsNullOrEmpty(andSearch))
                {
                    searchText.AppendFormat("({0})", andSearch);
                }
                if (!string.IsNullOrEmpty(andSearch) && !string.IsNullOrEmpty(orSearch))
                {
                    searchText.Append(" AND ");
                }
                if (!string.IsNullOrEmpty(orSearch))
                {
                    searchText.AppendFormat("({0})", orSearch);
                }

                SearchText = searchText.ToString();
            }
            else
            {
                // The quick-mode text is passed on unchanged.
                SearchText = searchTextBox.Text;
            }
            // Search is raised even when SearchText is empty.
            this.OnSearchClicked(sender, e);
        }

        #endregion Component Designer generated code


        private void OnItemsPerPageChanged(object sender, EventArgs e)
        {
            // Every item in the list is a whole number as text, so parsing succeeds for any
            // choice. Raising Search afterwards lets the host fetch results again with the new
            // page size.
            ItemsPerPage = int.Parse(itemsPerPageComboBox.EditValue.ToString());
            OnSearchClicked(this, EventArgs.Empty);
        }

        #endregion Private methods
    }
}
