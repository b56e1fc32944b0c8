/*
 * Lazily created single search tab whose whole content is one SearchNavigatorPanel, which fills
 * the page and is exposed so callers can run searches on it.
 */
using System.Windows.Forms;

using DevExpress.XtraTab;

using CMS.Ui;
using CMS.Ui.Shared;
using CMS.Business.Util;
using CMS.Ui.Search;
using CMS.Ui.Tools;

namespace CMS.Ui.Navigator
{
	/// <summary>
	/// Summary description for SearchNavigatorPage.
	/// </summary>
	public class SearchNavigatorPage : XtraTabPage
	{
		#region fields and properties

		private SearchNavigatorPanel _navPanel = null;

		private static SearchNavigatorPage searchPage;
		public static SearchNavigatorPage Instance
		{
			get
			{
				if (searchPage == null)
				{
					searchPage = new SearchNavigatorPage();
				}
				return searchPage;
			}
		}

		public SearchNavigatorPanel SearchNavigatorPanel
		{
			get	{	return _navPanel; }
		}

		#endregion

		#region methods

		/// <summary>
		/// The constructor is private, so Instance is the only way to get this page, and it always
		/// returns the same one.
		/// </summary>
		private SearchNavigatorPage()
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
			_navPanel = new SearchNavigatorPanel();
			_navPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(_navPanel);
		}

		#endregion
	}
}
