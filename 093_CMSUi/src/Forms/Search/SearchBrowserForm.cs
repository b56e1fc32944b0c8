/*
 * Dialog that shows search results batch by batch and returns the one the user picks. A caller
 * assigns Results, which loads the first batch into a SearchResultGridView and sets up the paging
 * control; each page change appends the next batch to the grid. A double-click or Enter on a row
 * sets SelectedResult and closes with OK, and Escape or cancel closes with Cancel. Disposal
 * releases the search held on the server and saves the window preferences.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.Forms.Entity;
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Search;
namespace CMS.Ui.Forms.Search
{
    public class SearchBrowserForm : Ui.Preference.CMSPreferenceForm
    {
        #region SearchBrowserForm Variables

        private SearchResultGridView panel = null;
        /// <summary>
        /// The paged result set, passed by ref to SearchPagedResultUtil.GetResults, which may
        /// replace it; its Id is also used to release the search on disposal.
        /// </summary>
        private ISearchPagedResult results = null;
        private ISearchResult selectedResult = null;
        private Entity.PagingControl pagingControl = null;
        private System.ComponentModel.IContainer components = null;
        
        #endregion

        #region Constructors
        
        public SearchBrowserForm ()
            : base ()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Adds a ressult set to the page
        /// </summary>
        public ISearchPagedResult Results
        {
            set
            {
                  results = value;

                  // Reads up to DisplayTotal results. Page is read from results afterwards, so it
                  // reflects the state GetResults left behind, while Id and TotalPages come from
                  // the value that was passed in.
                  panel.Results = SearchPagedResultUtil.GetResults(ref results, DisplayTotal, false);
                  
                  pagingControl.Id = value.Id;
                  pagingControl.TotalPages = value.TotalPages;
                  pagingControl.CurrentPage = results.Page;
            }
        }
        
        public ISearchResult SelectedResult
        {
            get { return selectedResult; }
        }
        
        /// <summary>
        /// Overridden to make sure and close down any connections to searches
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(
            bool disposing
            )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Only a form that was given results releases them on the server; a failure there is
            // logged so the preference save and base disposal still run.
            if (results != null)
            {
                // Since we are closing this down, we'll clear the search results
                try
                {
                    SearchMgmtSessionSingleton.Session.DisposeSearchResults(results.Id);
                }
                catch (Exception exp)
                {
                    CMSLogger.Logger.Error(exp);
                }
            }

            // Preferences are saved under the form's Name, the same key OnLoad loads them from.
            SavePreferences(Name);
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 464);
            this.Name = "SearchBrowserForm";
            this.Text = "SearchBrowserForm";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Hooking custom events into the UI controls
        /// </summary>
        private void CustomInitializeComponent ()
        {
            panel = new SearchResultGridView();
            panel.ResultDoubleClicked += new EventHandler(this.OnSearchResultSelected);
            panel.CancelClicked += new EventHandler(this.OnCancelClicked);
            panel.Dock = DockStyle.Fill;

            this.Controls.Add(panel);

            pagingControl = new PagingControl();
            pagingControl.Dock = DockStyle.Bottom;
            pagingControl.Style = PagingControlStyle.Button;
            pagingControl.PageChange += new PagingControl.PageChangeHandler(this.OnPageChanged);
            this.Controls.Add(pagingControl);
        }

        private void OnPageChanged(object sender, int page)
        {
            // The page number passed in is not used: the next batch is pulled from results and
            // added after the rows already shown, so the grid grows rather than switching pages.
            List<ISearchResult> list = new List<ISearchResult>();

            if (panel.Results != null)
            {
                list.AddRange(panel.Results);
            }
            int siz = list.Count;
            list.AddRange(SearchPagedResultUtil.GetResults(ref results, DisplayTotal, false));
            // When no new rows arrive, the grid and the page indicator are left unchanged.
            if (list.Count == siz) return;

            panel.Results = list;

            pagingControl.CurrentPage = results.Page;
        }

        /// <summary>
        /// Catches the ResultSelected events and closes the form if we have a valid result
        /// </summary>
        /// <param name="sender">The selected search result</param>
        /// <param name="e">null</param>
        private void OnSearchResultSelected(object sender, EventArgs e)
        {
            // The grid raises this event with the chosen ISearchResult as sender; any other sender
            // leaves the form open.
            selectedResult = sender as ISearchResult;
            
            if (selectedResult != null)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        
        /// <summary>
        /// Close the form when someone hits cancel
        /// </summary>
        /// <param name="sender">The SearchResultGridView</param>
        /// <param name="e">null</param>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            
            this.Text = string.Format("{0} - Search Results", DomainManager.Instance.Domain);
            LoadPreferences(Name);
        }
        
        #endregion

        #region Properties

        public Int32 DisplayTotal
        {
            // Read from configuration on every use, with a default of 100 results per batch.
            get { return Config.CMSConfigurationSettings.GetConfigInt("cms.search.list.total", 100); }
        }
        #endregion
    }
}
