/*
 * Hosts a search box, a "Search On" checked combo of model attributes and a paging control, and
 * turns their state into search requests raised through SearchClicked. OnLoad fills the combo from
 * the attribute models of the model named by ModelId. It keeps only summary-display attributes
 * whose type factory, if there is one, yields a string default. Return, the search box's Search
 * event, a page change, or SetResultOrder with refresh each raise SearchClicked with the trimmed
 * text, current pages, chosen decorators and stored order. SearchOn and ShowModels report the
 * fields to use and fall back to every combo item when none is checked. Combo choices are saved
 * back to preferences on Dispose.
 */
using CMS.Business.Search;
using CMS.Business.DataDriven;
using CMS.Ui.Preference;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Entity
{
    public class EntitySearchParameterControl : DevExpress.XtraEditors.XtraUserControl
    {
        private PreferenceGroupControl optionsPanel;
        private Panel pagePanel;
        private PreferenceCheckedComboBoxEdit searchOnCombo;
        private Label searchLabel;
        private SearchTextBox searchText;

        /// <summary>
        /// Created in CustomInitializeComponent; its Pages list is what SearchClicked receives as
        /// the page filter.
        /// </summary>
        private PagedEntityControl pagedControl = null;
        /// <summary>
        /// Handed to decoratorsControl in OnLoad, so replacing the list after load does not reach
        /// the decorator control.
        /// </summary>
        private List<string> allowableDecorators = new List<string>();
        /// <summary>
        /// Sort field and direction sent with every SearchClicked; only SetResultOrder changes
        /// them.
        /// </summary>
        private string orderOn = "name";
        private bool orderAscending = true;
        private EntitySearchDecoratorControl decoratorsControl = null;
        private bool enableSearchMatter = false;
        /// <summary>
        /// Names the data-driven model whose attributes fill the combo in OnLoad, so it must be set
        /// before the control loads.
        /// </summary>
        private string modelId = KnownDataDrivenEntities.ENTITY;
        private System.ComponentModel.IContainer components = null;

        #region Events & Delegates

        /// <summary>
        /// pages holds the selected page keys and is empty after a fresh search; decorators holds
        /// the chosen decorator names.
        /// </summary>
        public delegate void EntitySearchHandler(
            object sender,
            string searchText,
            List<string> pages,
            List<string> decorators,
            string orderOn,
            bool orderAscending);

        [field: NonSerialized]
        public event EntitySearchHandler SearchClicked;

        [field: NonSerialized]
        public event EventHandler SearchCleared;

        [field: NonSerialized]
        public event EventHandler BeforeSearch;

        [field: NonSerialized]
        public event EventHandler AfterSearch;

        [field: NonSerialized]
        public event EntityKeyDownEventHandler SelectedEntityKeyDown;

        [field: NonSerialized]
        public event EventHandler ParametersChanged;

        #endregion

        public List<string> AllowableDecorators
        {
            get { return allowableDecorators; }
            set { allowableDecorators = value; }
        }

        public string SearchText
        {
            get { return searchText.Text; }
            set { searchText.Text = value; }
        }

        /// <summary>
        /// Each checked item, or every item when none is checked, yields its name or title if
        /// flagged searchable and otherwise its searchName (empty if absent), passed through
        /// LuceneHelper.ToSearchField. The decorator field is always appended last, so three
        /// unchecked items give four field names.
        /// </summary>
        public List<string> SearchOn
        {
            get
            {
                List<string> fieldNames = new List<string>();

                if (searchOnCombo.Properties.Items.GetCheckedValues().Count > 0)
                {
                    foreach (SearchOnItem item in searchOnCombo.Properties.Items.GetCheckedValues())
                    {
                        fieldNames.Add(LuceneHelper.ToSearchField(item.Attribute.Attributes.GetBoolean("searchable",false) ?
                            EntityUtil.GetNameOrTitle(item.Attribute) : item.Attribute.Attributes.GetString("searchName",string.Empty)
                            ));
                    }
                }
                else
                    foreach (CheckedListBoxItem item in searchOnCombo.Properties.Items)
                    {
                        SearchOnItem sItem = item.Value as SearchOnItem;
                        fieldNames.Add(LuceneHelper.ToSearchField(sItem.Attribute.Attributes.GetBoolean("searchable",false) ?
                            EntityUtil.GetNameOrTitle(sItem.Attribute) : sItem.Attribute.Attributes.GetString("searchName",string.Empty)
                            ));
                    }

                fieldNames.Add(EntitySearchFields.DECORATOR);

                return fieldNames;
            }
        }

        /// <summary>
        /// Each character becomes a one-character page key, so ['A','B'] gives "A" and "B"; the
        /// list goes straight to the paging control.
        /// </summary>
        public List<char> AvailablePages
        {
            set
            {
                List<string> pages = new List<string>();
                foreach (char page in value)
                {
                    pages.Add(new StringBuilder().Append(page).ToString());
                }

                pagedControl.AvailablePages = pages;
            }
        }

        /// <summary>
        /// Reads and writes the same text box as SearchText.
        /// </summary>
        public string AutoSearchText
        {
            get
            {
                return searchText.Text;
            }
            set
            {
                searchText.Text = value;
            }
        }
        
        public bool PagePanelVisible
        {
            set
            {
                pagePanel.Visible = value;
            }
        }
       
        public bool EnableSearchMatter
        {
            get { return enableSearchMatter; }
            set { enableSearchMatter = value; }
        }

        /// <summary>
        /// Returns an empty list when no decorator control is attached, so callers never get null
        /// from here.
        /// </summary>
        public List<string> ShowDecorators
        {
            get
            {
                if (decoratorsControl == null)
                    return new List<string>();
                return decoratorsControl.SelectedDecorators;
            }
        }

        /// <summary>
        /// With nothing checked, falls back to every SearchOnItem in the combo, skipping null items
        /// and items holding other value types.
        /// </summary>
        public List<IDataDrivenAttributeModel> ShowModels
        {
            get {
                List<IDataDrivenAttributeModel> show = new List<IDataDrivenAttributeModel>();
                foreach (SearchOnItem item in searchOnCombo.Properties.Items.GetCheckedValues())
                {
                    show.Add(item.Attribute);
                }

                if (show.Count == 0)
                {
                    foreach (CheckedListBoxItem item in searchOnCombo.Properties.Items)
                    {
                        if (null == item || !(item.Value is SearchOnItem))
                            continue;
                        show.Add((item.Value as SearchOnItem).Attribute);
                    }
                }

                return show;
            }
        }

        public EntitySearchDecoratorControl Decorators
        {
            get { return decoratorsControl; }
            set { decoratorsControl = value; }
        }

        public string ModelId
        {
            get { return modelId; }
            set { modelId = value; }
        }

        /// <summary>
        /// Wraps an attribute so the combo shows its name or title through ToString, while SearchOn
        /// and ShowModels read the attribute back.
        /// </summary>
        private class SearchOnItem
        {
            public IDataDrivenAttributeModel Attribute { get; set; }

            public SearchOnItem(IDataDrivenAttributeModel attribute)
            {
                Attribute = attribute;
            }

            public override string ToString()
            {
                return EntityUtil.GetNameOrTitle(Attribute);
            }
        }

        #region Constructors

        /// <summary>
        /// CustomInitializeComponent uses pagePanel and searchOnCombo created by
        /// InitializeComponent, so this order is required.
        /// </summary>
        public EntitySearchParameterControl()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Puts the paging control in pagePanel with an empty page list and copies this control's
        /// look and feel into the combo. It also raises ParametersChanged when the combo text
        /// changes and lets an empty search box still search.
        /// </summary>
        private void CustomInitializeComponent()
        {
            pagedControl = new PagedEntityControl();
            pagedControl.Dock = DockStyle.Fill;
            pagedControl.PageChanged += OnPageChanged;
            pagedControl.Pages = new List<string>();
            pagePanel.Controls.Add(pagedControl);

            searchOnCombo.LookAndFeel.SkinName = base.LookAndFeel.SkinName;
            searchOnCombo.LookAndFeel.UseDefaultLookAndFeel = base.LookAndFeel.UseDefaultLookAndFeel;
            searchOnCombo.LookAndFeel.UseWindowsXPTheme = base.LookAndFeel.UseWindowsXPTheme;

            searchOnCombo.LookAndFeel.SkinName = base.LookAndFeel.SkinName;
            searchOnCombo.LookAndFeel.UseDefaultLookAndFeel = base.LookAndFeel.UseDefaultLookAndFeel;
            searchOnCombo.LookAndFeel.UseWindowsXPTheme = base.LookAndFeel.UseWindowsXPTheme;
            searchOnCombo.TextChanged += OnSearchOnChanged;
            searchText.AllowEmptyTextSearch = true;
        }
        #endregion

        /// <summary>
        /// Reruns the search only when refresh is true and a handler exists, keeping the current
        /// pages rather than clearing them as OnSearch does.
        /// </summary>
        public void SetResultOrder(string orderOn, bool orderAscending, bool refresh)
        {
            this.orderOn = orderOn;
            this.orderAscending = orderAscending;
            if (refresh && SearchClicked != null)
            {
                SearchClicked(
                    this,
                    searchText.Text.Trim(),
                    pagedControl.Pages,
                    ShowDecorators,
                    this.orderOn,
                    this.orderAscending);
            }
        }

        public void SetFocus()
        {
            searchText.Select();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (decoratorsControl != null)
                decoratorsControl.Decorators = allowableDecorators;

            optionsPanel.LoadPreferences(this.Name);

            // The combo is cleared and refilled on every load, before its saved preferences are
            // loaded.
            IDataDrivenModel mdl = DDMdlCache.Instance.GetModel(modelId);

            searchOnCombo.Properties.Items.Clear();
            foreach (IDataDrivenAttributeModel model in mdl.AttributeModels)
            {
                if (!EntityUtil.IsSummaryDisplay(model))
                    continue;

                ISqlTypeFactoryEx stf = Cache.SqlTypeFactoryCache.Instance[model] as ISqlTypeFactoryEx;
                // Keeps attributes with no extended type factory, and drops those whose default
                // built from an empty string is not a string.
                if (stf != null && !(stf.ToDefaultValue(string.Empty) is string))
                    continue;

                searchOnCombo.Properties.Items.Add(new SearchOnItem(model));
            }

            searchText.Select();
            searchOnCombo.LoadPreferences(searchOnCombo.Name);
        }

        private void OnSearchOnChanged(object sender, EventArgs e)
        {
            if (ParametersChanged != null)
                ParametersChanged(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Uses the pages reported by the paging control instead of resetting them.
        /// </summary>
        private void OnPageChanged(object sender, List<string> pages)
        {
            // Just run the search again.
            if (SearchClicked != null)
                SearchClicked(this, searchText.Text.Trim(), pages, ShowDecorators, orderOn, orderAscending);
        }

        private void OnClearSearch(object sender, EventArgs e)
        {
            if (SearchCleared != null)
                SearchCleared(sender, e);
        }
        
        private void OnSearch(object sender, EventArgs e)
        {
            // A fresh search empties the page list before raising SearchClicked, so a new query
            // starts with no page selected.
            pagedControl.Pages = new List<string>();

            if (SearchClicked == null)
                return;
            SearchClicked(
                this,
                searchText.Text.Trim(),
                pagedControl.Pages,
                ShowDecorators,
                orderOn,
                orderAscending);
        }

        private void OnBeforeSearch(object sender, EventArgs e)
        {
            if (BeforeSearch != null)
                BeforeSearch(sender, e);
        }

        private void OnAfterSearch(object sender, EventArgs e)
        {
            if (AfterSearch != null)
                AfterSearch(sender, e);
        }

        /// <summary>
        /// Determine what to do when a key is pressed down
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Return searches only when SearchClicked has a listener. Otherwise, and for every
            // other key, the key goes to SelectedEntityKeyDown if anyone listens.
            if (e.KeyCode == Keys.Return && SearchClicked != null)
            {
                OnSearch(sender, e);
            }
            else if (SelectedEntityKeyDown != null)
            {
                SelectedEntityKeyDown(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs on every Dispose call, whether or not disposing is true.
            searchOnCombo.SavePreferences(searchOnCombo.Name);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the search box's KeyDown, Search, BeforeSearch, AfterSearch and ClearSearch events
        /// to the relaying handlers. The Name set here is what OnLoad passes to LoadPreferences
        /// unless a host renames the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.optionsPanel = new PreferenceGroupControl();
            this.pagePanel = new Panel();
            this.searchOnCombo = new PreferenceCheckedComboBoxEdit();
            this.searchLabel = new Label();
            this.searchText = new SearchTextBox();
            this.optionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchOnCombo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // optionsPanel
            // 
            this.optionsPanel.Controls.Add(this.pagePanel);
            this.optionsPanel.Controls.Add(this.searchOnCombo);
            this.optionsPanel.Controls.Add(this.searchLabel);
            this.optionsPanel.Controls.Add(this.searchText);
            this.optionsPanel.Dock = DockStyle.Fill;
            this.optionsPanel.Padding = new Padding(0, 0, 0, 0);
            this.optionsPanel.Location = new System.Drawing.Point(0, 0);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Size = new System.Drawing.Size(555, 95);
            this.optionsPanel.TabIndex = 8;
            this.optionsPanel.TabStop = false;
            this.optionsPanel.Text = "Search";
            // 
            // searchLabel
            // 
            this.searchLabel.Location = new System.Drawing.Point(6, 48);
            this.searchLabel.Name = "searchLabel";
            this.searchLabel.Size = new System.Drawing.Size(68, 23);
            this.searchLabel.TabIndex = 7;
            this.searchLabel.Text = "Search On:";
            this.searchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // searchOnCombo
            // 
            this.searchOnCombo.EditValue = "";
            this.searchOnCombo.Location = new System.Drawing.Point(80, 50);
            this.searchOnCombo.Name = "searchOnCombo";
            this.searchOnCombo.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.searchOnCombo.Size = new System.Drawing.Size(200, 20);
            this.searchOnCombo.TabIndex = 6;
            // 
            // pagePanel
            // 
            this.pagePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pagePanel.Location = new System.Drawing.Point(286, 52);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Size = new System.Drawing.Size(263, 23);
            this.pagePanel.TabIndex = 10;
            // 
            // searchText
            // 
            this.searchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.searchText.Location = new System.Drawing.Point(6, 25);
            this.searchText.Name = "searchText";
            this.searchText.Size = new System.Drawing.Size(543, 20);
            this.searchText.TabIndex = 0;
            this.searchText.KeyDown += new KeyEventHandler(this.OnKeyDown);
            this.searchText.Search += new EventHandler(this.OnSearch);
            this.searchText.BeforeSearch += new EventHandler(this.OnBeforeSearch);
            this.searchText.AfterSearch += new EventHandler(this.OnAfterSearch);
            this.searchText.ShowOptions = false;
            this.searchText.ClearSearch += new EventHandler(this.OnClearSearch);
            // 
            // EntitySearchParameterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.optionsPanel);
            this.Name = "EntitySearchControl";
            this.Size = new System.Drawing.Size(555, 83);
            this.optionsPanel.ResumeLayout(false);
            this.optionsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchOnCombo.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
