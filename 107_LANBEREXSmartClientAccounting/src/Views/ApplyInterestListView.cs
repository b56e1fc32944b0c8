/*
 * Search list of interest targets. It hosts a search bar, remembers the last search criteria as
 * system-scope configuration and shows paged results in a grid. The Presenter setter must run
 * first: it links the presenter back to this view and creates the search bar. OnApplySettings then
 * loads the stored config, and OnLoad seeds the search bar from it. Each search passes through
 * OnPerformSearch, which may override the division before calling the presenter's LoadData. The
 * presenter answers through OnUpdateData, and OnSaveSettings writes the current search bar
 * criteria back under the same key.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.Utils.Menu;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using PageInfo = LANBEREX.Infrastructure.Interface.PageInfo;


namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class ApplyInterestListView : ItemListView
    {
        #region Constructors
        public ApplyInterestListView()
        {
            InitializeComponent();
            // Hands the designer-created grid view to the base class through ItemXtraGridView.
            ItemXtraGridView = this.targetListGridView;

        }
        #endregion
        
        #region Private Vars
        private ApplyInterestListViewPresenter _presenter;
	private ApplyInterestSearchBarView _searchBar;
        /// <summary>
        /// Initialized here so OnSaveSettings and OnLoad have a config object even when no stored
        /// config is found.
        /// </summary>
        private LANBEREX.Accounting.Interface.Configuration.ApplyInterestConfig _config = new LANBEREX.Accounting.Interface.Configuration.ApplyInterestConfig(); 
	/// <summary>
	/// Null means no override. Once SetContextDivision runs, every later search uses this division.
	/// </summary>
	private long? _contextDivisionId;
        #endregion

        #region Presenter
        /// <summary>
        /// The setter creates the search bar inside the presenter's WorkItem, so _searchBar stays
        /// null until the presenter is injected.
        /// </summary>
        [CreateNew]
        public ApplyInterestListViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;

                // add new SearchBar into managed collection of Parent View
                SearchBar = _searchBar = _presenter.WorkItem.SmartParts.AddNew<ApplyInterestSearchBarView>();
             }
        }
        #endregion

        #region Private Methods
        
        #region Grid "Settings" Persistence

        protected override void OnApplySettings()
        {
            // Load in the Search Criteria.
            var config = _presenter.ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.System,
                "config://SelbeRa/Accounting/ApplyInterestConfig", "Global", BDIdentity.GetCurrent().UserID);
            // When no stored config exists, the default ApplyInterestConfig is kept.
            if (config !=null)
            {
                _config = ConfigurationUtils.Unpack<LANBEREX.Accounting.Interface.Configuration.ApplyInterestConfig>(config.ConfigData);                              
            }
        }

        protected override void OnSaveSettings()
        {
            // Captures the search bar's current criteria so the next session restores them.
            _config.Criteria = this.Criteria.GetCriteria();

            _presenter.ConfigurationService.SaveConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.System,
                "config://SelbeRa/Accounting/ApplyInterestConfig", "Global", ConfigurationUtils.Pack(_config),
                    BDIdentity.GetCurrent().UserID);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (_config != null)
            {
                // Saved criteria are restored, but the apply date is always reset to today.
                _searchBar.SetCriteria(new UIApplyInterestSearchCriteria(_config.Criteria) {ApplyDate = DateTime.Today});
            }
            
        }

	public void SetContextDivision(long divisionId)
	{
		_contextDivisionId = divisionId;
	}

        protected override void OnPerformSearch(SearchEventArgs e)
        {
		var criteria = (UIApplyInterestSearchCriteria) e.SearchCriteria;

		// Replaces whatever division the search bar supplied.
		if (_contextDivisionId != null)
		{
			criteria.DivisionID = _contextDivisionId.Value;
		}
		
            // GetCriteria converts the UI criteria into the service criteria passed with the
            // requested page.
            _presenter.LoadData(criteria.GetCriteria(), e.PageInfo);
        }


        #endregion
        #endregion

        #region Private Members

        private PageInfo currentPage;
        #endregion

        #region Public Methods

        public void OnUpdateData(IPagedList<UIApplyInterestTarget> results)
        {
            this.itemBindingSource.DataSource = results;

            // The page info is rebuilt from the result list itself, so later paging follows what
            // the presenter returned.
            currentPage = new PageInfo(results.PageIndex, results.PageSize);

            // Receives both the row count on this page and the total count across all pages.
            SetPageInfo(currentPage, results.Count, results.TotalCount);
        }

        public UIApplyInterestSearchCriteria Criteria
        {
            get { return (UIApplyInterestSearchCriteria) _searchBar.SearchCriteria; }
            set { _searchBar.SetCriteria(value); }
        }

        #endregion
    }
}
