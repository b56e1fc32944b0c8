/*
 * Dialog for searching and checking results to attach to a task. A SearchTextBox and a
 * ListSearchPanel with check boxes are built in code and joined through a SearchViewController,
 * which runs the search and clearing. Save stores the checked items and closes the form; Cancel
 * closes it and keeps whatever list was held before. The caller reads the choice through
 * GetAttachmentSelection after the form closes, and gets an empty list if Save was never clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Search;

using CMS.Search;
using CMS.Ui.Navigator;

namespace CMS.Ui.Forms
{
    public partial class TaskAttachmentForm : Form
    {
        private List<IDDInfoDescriptor> oids = new List<IDDInfoDescriptor>();
        private SearchTextBox searchTextBox { get; set; }
        private SearchViewController searchView { get; set; }

        public TaskAttachmentForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            // Search Text Box
            this.searchTextBox = new SearchTextBox();
            this.searchTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchTextBox.Location = new System.Drawing.Point(0, 0);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(540, 23);
            searchTextBox.ShowOptions = false;
            searchTextBox.Search += new System.EventHandler(this.OnSearchClicked);
            searchTextBox.ClearSearch += new System.EventHandler(this.OnSearchCleared);

            // Search Result List
            searchView = new SearchViewController();
            listSearchPanel = new CMS.Ui.Search.ListSearchPanel(
                searchView, true);
            listSearchPanel.ActionType = SearchResultOpenActionType.LOCATION;
            listSearchPanel.CheckBoxes = true;
            listSearchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            searchView.View = listSearchPanel;
            searchView.SearchTextBox = searchTextBox;
            searchPanel.Controls.Add(this.listSearchPanel);
            searchPanel.Controls.Add(this.searchTextBox);
        }

        #region Event Handlers

        private void OnCancelClicked(object sender, EventArgs e)
        {
            Close();
        }

        private void OnConfirmedClicked(object sender, EventArgs e)
        {
            // Replaces the stored list with the panel's checked items before closing.
            oids = listSearchPanel.CheckedItems;
            Close();
        }

        /// <summary>Clear results upon detecting a new character(s) entered.</summary>
        /// <param name="e">Standard EventArgs type.</param>
        private void OnSearchCleared(object sender, EventArgs e)
        {
            searchView.ClearSearch();
        }

        /// <summary>Perform search upon clicking search.</summary>
        /// <param name="sender">Standard object type.</param>
        /// <param name="e">Standard EventArgs type.</param>
        private async void OnSearchClicked(object sender, EventArgs e)
        {
            // Writes into the shared navigator page's controller, not into this form's view.
            ListSearchNavigatorPage.Instance.Controller.SearchTypes = SearchTextBox.GlobalSearchOptions;

            List<SearchType> searchTypes = new List<SearchType>();
            List<string> searchFields = new List<string>();

            // Case and client types, and the navigator's selected fields, are used only when the
            // navigator page has a search box; otherwise both lists stay empty. The as cast yields
            // null if SelectedSearchFields is not a List<string>.
            if (ListSearchNavigatorPage.Instance.Controller.SearchTextBox != null)
            {
                searchTypes = new List<SearchType>(){new SearchType(DefaultInfoTypes.Instance.CaseType),
                                                     new SearchType(DefaultInfoTypes.Instance.ClientType)};
                searchFields = ListSearchNavigatorPage.Instance.Controller.SearchTextBox.SelectedSearchFields
                    as List<string>;
            }
            // The returned result is not used here.
            ISearchPagedResult results = await searchView.PerformSearch(
                searchTextBox.Text, searchTypes, searchFields, false);
        }

        #endregion

        public List<IDDInfoDescriptor> GetAttachmentSelection()
        {
            return oids;
        }
    }
}
