/*
 * Lets the user search entities by free text, tick results in a list panel and get back the first
 * ticked entity through Entity when OK is pressed. Buttons, titles and search events are wired in
 * OnLoad, where the search controller is linked to both the list panel and the text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.Search;
using CMS.Business.DataDriven;
using CMS.Ui.Search;
using CMS.Business.Util;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Util;

namespace CMS.Ui.Forms
{
    public partial class EntitySearchForm : CMSTitleForm
    {
        /// <summary>
        /// Initialised at declaration because InitializeComponent passes it to the ListSearchPanel
        /// constructor, and field initialisers run before the constructor body.
        /// </summary>
        private SearchViewController _searchController = new SearchViewController();
        /// <summary>
        /// Stays null unless OK is pressed with at least one item ticked.
        /// </summary>
        private IDDInfoDescriptor _entity = null;
        
        public EntitySearchForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            try
            {
                this.buttonControl.SetButton2("OK");
                this.buttonControl.SetButton2ClickHandler(new EventHandler(this.OnAcceptButtonClick));
                this.buttonControl.SetButton3("Cancel");
                this.CancelButton = this.buttonControl.GetButton3();

                this.titlePanel.Title = "Entity Search";
                this.titlePanel.Description = "Search for existing entities";

                this._searchTextBox.Search += new EventHandler(this.OnSearch);
                this._searchTextBox.ClearSearch += new EventHandler(this.OnSearchClear);
                this._searchTextBox.ShowOptions = false;

                this._searchController.SearchTypes.Add(new SearchType("Entity"));

                this._listSearchPanel.CheckBoxes = true;
                this._listSearchPanel.ItemCheckChanged += new ListSearchPanel.ItemCheckedEventHandler(this.OnSearchItemCheckChanged);

                this._searchController.View = this._listSearchPanel;
                this._searchController.SearchTextBox = this._searchTextBox;
            }
            catch (Exception exception)
            {
                // A failure is logged and reported, and the dialog still opens with whatever
                // wiring finished before it.
                CMSLogger.Logger.Error(exception);
                MessageBox.Show(this, "Value input", "Failed to load the entity search dialog", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            
        }

        void OnSearchItemCheckChanged(IDDInfoDescriptor oid, bool isChecked)
        {
     
        }

        /// <summary>
        /// Restricts the query to the Entity type and ANDs that with the user's text in brackets,
        /// so the whole text forms one operand. An empty field list is passed.
        /// </summary>
        void OnSearch(object sender, EventArgs e)
        {
            SearchTextParser parser = new SearchTextParser();

            parser.Add(LuceneHelper.TYPE, "Entity");
            parser.PadddedAnd();
            parser.OpenBracket();
            parser.Add(this._searchTextBox.Text);
            parser.CloseBracket();

            this._searchController.PerformSearch(parser.Text, new List<SearchType>() { new SearchType("Entity") }, new List<string>(0), false);
        }

        void OnSearchClear(object sender, EventArgs e)
        {
            try
            {
                // Clearing failures are only logged.
                this._searchController.ClearSearch();
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                return;
            }
        }

        /// <summary>
        /// With nothing ticked the click is ignored and the dialog stays open. With several ticked,
        /// only the first is kept.
        /// </summary>
        void OnAcceptButtonClick(object sender, EventArgs e)
        {
            List<IDDInfoDescriptor> items = this._listSearchPanel.CheckedItems;
            if (items == null || items.Count == 0) { return; }
            
            this._entity = items[0];
      
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Null after Cancel.
        /// </summary>
        public IDDInfoDescriptor Entity { get { return this._entity; } }
    }
}
