using System.Windows.Forms;

using CMS.Business.DataDriven;

using CMS.Ui.Client;
using CMS.Ui.Preference;

using CMS.Business.Localisation;
using CMS.Business.Util;

namespace CMS.Ui.Navigator.Client
{
	/// <summary>
	/// Summary description for ClientCaseNavigator.
	/// </summary>
	public class ClientCaseNavigator : DevExpress.XtraTab.XtraTabPage
	{
		#region Constructors

		/// <summary>
		/// Protected so that pages come from GetInstance or CreateInstance; column preferences load
		/// as soon as the viewer exists.
		/// </summary>
		protected ClientCaseNavigator()
		{
			InitializeComponents();

			caseTreeViewer.PropertiesListView.LoadPreferences(P_ALLCLIENTS_PROPERTIES_LIST);
		}

		public void LoadSummaryDisplayPreferences()
		{
			caseTreeViewer.PropertiesListView.LoadPreferences(P_ALLCLIENTS_PROPERTIES_LIST);
		}

		/// <summary>
		/// Always replaces the shared instance, so later GetInstance calls return this new page and
		/// not the earlier one.
		/// </summary>
		public static ClientCaseNavigator CreateInstance()
		{
			instance = new ClientCaseNavigator();
			return instance;
		}

		/// <summary>
		/// Lazily creates the one shared page, so every client explorer reuses the same tab and its
		/// state.
		/// </summary>
		public static ClientCaseNavigator GetInstance()
		{
			if(instance==null)
			{
				instance = new ClientCaseNavigator();	
			}
			return instance;
		}

		/// <summary>
		///	When a document is clicked on the diary and the Client explorer tab is focused, the supplied caseDescriptor
		///	will be shown as selected and expanded within the Client view.
		/// </summary>
		/// <param name="caseDescriptor">The Descriptor representing the Client to be selected.</param>
		public bool SelectCaseNode(ICaseInfoDescriptor caseDescriptor)
		{
			return caseTreeViewer.TreeView.SelectCaseNode(caseDescriptor);
		}
		#endregion

		#region Private/Protected Functions

		protected void InitializeComponents()
		{
			caseTreeViewer = new ClientCaseViewer(DisplayType.All);
			Controls.Add(caseTreeViewer);
			caseTreeViewer.Dock = DockStyle.Fill;
			Text = Local.Instance.GetText(200101);
		}

		/// <summary>
		/// Column layout is saved before base disposal so the viewer is still usable; the null
		/// check covers a viewer that was never created.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(caseTreeViewer!=null)
			{
				caseTreeViewer.PropertiesListView.SavePreferences(P_ALLCLIENTS_PROPERTIES_LIST);
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Private/Protected Properties etc

		/// <summary>
		/// Preference key for the all-clients column list; it must match between load and save.
		/// </summary>
		private const string P_ALLCLIENTS_PROPERTIES_LIST = "allClientsPropertiesList";

		#endregion

		#region Private/Protected Data

		/// <summary>
		/// singleton instance
		/// </summary>
		protected static ClientCaseNavigator instance;

		protected ClientCaseViewer caseTreeViewer = null;

		#endregion
	}
}
