using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
    /// <summary>
    /// The search bar above a list: a keyword box with Search and Clear, and an advanced panel that the derived
    /// bars fill. A search asks for the first page of the criteria's results.
    /// </summary>
    public class SearchBarView : BaseView, ISearchBarView
    {
        public const int DefaultPageSize = 200;

        protected PanelControl keywordPanel;
        protected GroupControl advancedPanel;
        protected TextEdit keywordTextEdit;
        protected SimpleButton searchButton;
        protected SimpleButton clearButton;
        protected SimpleButton saveButton;
        protected SimpleButton resetButton;
        private readonly SearchCriteria searchCriteria = new SearchCriteria();

        public SearchBarView()
        {
            keywordPanel = new PanelControl { Dock = DockStyle.Top, Height = 30 };
            advancedPanel = new GroupControl { Dock = DockStyle.Fill, Visible = false };
            keywordTextEdit = new TextEdit { Left = 4, Top = 4, Width = 240 };
            searchButton = new SimpleButton { Text = "Search", Left = 250, Top = 3 };
            clearButton = new SimpleButton { Text = "Clear", Left = 330, Top = 3 };
            searchButton.Click += (s, e) => PerformSearch();
            clearButton.Click += (s, e) => OnClearSearchClick();
            saveButton = new SimpleButton { Text = "Save", Left = 410, Top = 3, Visible = false };
            resetButton = new SimpleButton { Text = "Reset", Left = 490, Top = 3, Visible = false };
            saveButton.Click += (s, e) => SaveClick?.Invoke(this, EventArgs.Empty);
            resetButton.Click += (s, e) => ResetClick?.Invoke(this, EventArgs.Empty);
            keywordTextEdit.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) PerformSearch(); };
            keywordPanel.Controls.AddRange(new Control[] { keywordTextEdit, searchButton, clearButton, saveButton, resetButton });
            Controls.Add(advancedPanel);
            Controls.Add(keywordPanel);
            Height = keywordPanel.Height;
        }

        public event EventHandler<SearchEventArgs> SearchClick;

        public event EventHandler ClearSearchClick;

        public event EventHandler<AdvancedSearchEventArgs> AdvancedSearchClick;

        /// <summary>Save: the bar's criteria are to be kept as the user's default.</summary>
        public event EventHandler SaveClick;

        /// <summary>Reset: the kept criteria are to be dropped for the defaults.</summary>
        public event EventHandler ResetClick;

        /// <summary>Shows or hides the Save and Reset buttons.</summary>
        protected void SetSaveAndResetEnabled(bool enabled)
        {
            saveButton.Visible = enabled;
            resetButton.Visible = enabled;
        }

        /// <summary>The criteria a search sends; derived bars give their own.</summary>
        public virtual SearchCriteria SearchCriteria
        {
            get { return searchCriteria; }
        }

        public SimpleButton SearchDropDownButton
        {
            get { return searchButton; }
        }

        public bool HideKeywordPanel
        {
            get { return !keywordPanel.Visible; }
            set { keywordPanel.Visible = !value; }
        }

        public bool AdvancedOptionsVisible
        {
            get { return advancedPanel.Visible; }
            set { advancedPanel.Visible = value; }
        }

        public ListViewModes ListViewMode { get; set; }

        public void PerformSearch()
        {
            PerformSearch(keywordTextEdit.Text);
        }

        public void PerformSearch(string keywords)
        {
            SearchCriteria criteria = SearchCriteria;
            criteria.Keyword = keywords;
            OnSearchClick(new SearchEventArgs(criteria) { PageInfo = new PageInfo(0, DefaultPageSize) });
        }

        /// <summary>Raises the search; derived bars fill their criteria first.</summary>
        protected virtual void OnSearchClick(SearchEventArgs e)
        {
            SearchClick?.Invoke(this, e);
        }

        protected virtual void OnClearSearchClick()
        {
            keywordTextEdit.Text = string.Empty;
            ClearSearchClick?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAdvancedSearchClick()
        {
            AdvancedSearchClick?.Invoke(this, new AdvancedSearchEventArgs());
        }
    }
}
