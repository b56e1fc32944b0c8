/*
 * Lazily created single search tab that wires a SearchViewController to a ListSearchPanel view.
 * The controller is built first and passed to the panel. It is then given the panel back as its
 * View and the options control's search box as its input, so both sides reference each other
 * before the panel is shown.
 */
using System.Windows.Forms;

using DevExpress.XtraTab;

using CMS.Ui;
using CMS.Ui.Shared;
using CMS.Business.Util;
using CMS.Ui.Search;
using CMS.Ui.Tools;
using CMS.Ui.Desktop;

namespace CMS.Ui.Navigator
{
    /// <summary>
    /// Summary description for ListSearchNavigatorPage.
    /// </summary>
    public class ListSearchNavigatorPage : XtraTabPage
    {
        #region fields and properties

        private ISearchViewController _controller = null;
        private ISearchView _view = null;

        private static ListSearchNavigatorPage searchPage;
        public static ListSearchNavigatorPage Instance
        {
            get
            {
                if (searchPage == null)
                {
                    searchPage = new ListSearchNavigatorPage();
                }
                return searchPage;
            }
        }

        public ISearchViewController Controller
        {
            get { return _controller; }
        }

        internal ListSearchPanel SearchPanel
        {
            // The view is stored as ISearchView, so this cast recovers the concrete panel.
            get { return _view as ListSearchPanel; }
        }

        #endregion

        #region methods

        private ListSearchNavigatorPage()
        {
            InitializeComponents();
            CustomInitializeComponent();
        }

        private void InitializeComponents()
        {
            this.Text = "Search";
        }

        private void CustomInitializeComponent()
        {

            _controller = new SearchViewController();
            _view = new ListSearchPanel(_controller, true);
            (_view as Control).Dock = System.Windows.Forms.DockStyle.Fill;

            _controller.View = _view;
            _controller.SearchTextBox = OptionsUserControl.Instance.SearchTextBox;
            this.Controls.Add(_view as Control);
        }

        #endregion
    }
}
