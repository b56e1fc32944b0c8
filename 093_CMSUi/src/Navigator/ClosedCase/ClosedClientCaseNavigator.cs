/*
 * Tab page hosting a ClosedClientCaseViewer that fills the page, with column preferences loaded
 * under a fixed key on construction and saved on dispose. One instance is stored statically:
 * CreateInstance always replaces it, and GetInstance builds it only when none exists.
 */
using System.Windows.Forms;
using DevExpress.XtraTab;
using CMS.Config;
using CMS.Ui.ClosedCase;
using CMS.Ui.SnapIn;
using CMS.Ui.Client;

namespace CMS.Ui.Navigator.ClosedCase
{
	/// <summary>
	/// Summary description for ClosedClientCaseNavigator.
	/// </summary>
	public class ClosedClientCaseNavigator : XtraTabPage
	{
		protected ClosedClientCaseViewer closedCaseTreeViewer = null;

		/// <summary>
		/// Loading and saving use the same key, so the columns saved on dispose are the ones loaded
		/// by the next page.
		/// </summary>
		private static string P_ARCHIVED_CLIENT_PROPERTIES_LIST = "archivedClientsPropertiesList";

		#region Constructors'

		protected static ClosedClientCaseNavigator instance = null;

		protected ClosedClientCaseNavigator()
		{
			InitializeComponents();
			closedCaseTreeViewer.PropertiesListView.LoadPreferences(P_ARCHIVED_CLIENT_PROPERTIES_LIST);
		}

		#endregion

		#region Instance Creation

		public static ClosedClientCaseNavigator CreateInstance()
		{
			// Each call discards the stored reference and builds a fresh page, which then reloads
			// the saved preferences.
			instance = new ClosedClientCaseNavigator();
			return instance;
		}

		public static ClosedClientCaseNavigator GetInstance()
		{
			if(instance == null)
			{
				instance = new ClosedClientCaseNavigator();
			}
			return instance;
		}

		#endregion
		
		#region InitializeComponents

		protected void InitializeComponents()
		{
			this.closedCaseTreeViewer = new ClosedClientCaseViewer();
			this.Controls.Add(closedCaseTreeViewer);
			this.closedCaseTreeViewer.Dock = DockStyle.Fill;
			this.Text = Business.Localisation.Local.Instance.GetText( 200102 );
		}

		#endregion
		protected override void Dispose(bool disposing)
		{
			closedCaseTreeViewer.PropertiesListView.SavePreferences(P_ARCHIVED_CLIENT_PROPERTIES_LIST);
			base.Dispose(disposing);
		}
	}
}
