/*
 * Tab page showing closed cases per client through a ClosedCaseClientViewer, shared as one lazily
 * created instance. Its column layout is stored under a fixed preference key: it is loaded right
 * after the viewer is built, can be reloaded on demand, and is saved when the page is disposed.
 */
using System.Windows.Forms;

using DevExpress.XtraTab;

using CMS.Config;
using CMS.Ui.Preference;
using CMS.Ui.ClosedCase;
using CMS.Ui.SnapIn;
using CMS.Business.Localisation;
using CMS.Business.Domain;

namespace CMS.Ui.Navigator.ClosedCase
{
	/// <summary>
	/// Summary description for ClosedCaseClientNavigator.
	/// </summary>
	public class ClosedCaseClientNavigator : XtraTabPage
	{
		protected ClosedCaseClientViewer closedCaseClientViewer = null;
		/// <summary>
		/// The load and save calls share this key, so the columns saved on dispose are the ones
		/// loaded the next time the page is built.
		/// </summary>
		private static string P_CLOSEDCASES_PROPERTIES_LIST = "closedCasesPropertiesList";
		#region Constructors'

		protected static ClosedCaseClientNavigator instance = null;

		protected ClosedCaseClientNavigator()
		{
			InitializeComponents();
			// This must run after InitializeComponents, because the viewer is null until then.
			closedCaseClientViewer.PropertiesListView.LoadPreferences(ClosedCaseClientNavigator.P_CLOSEDCASES_PROPERTIES_LIST);
		}

		/// <summary>
		/// To refresh the column display of list box
		/// </summary>
		public void LoadSummaryDisplayPreferences()
		{
			closedCaseClientViewer.PropertiesListView.LoadPreferences(ClosedCaseClientNavigator.P_CLOSEDCASES_PROPERTIES_LIST);		
		}
		#endregion

		#region Instance Creation

		public static ClosedCaseClientNavigator Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new ClosedCaseClientNavigator();
				}
				return instance;
			}
		}

		#endregion
		
		#region InitializeComponents

		protected void InitializeComponents()
		{
			this.closedCaseClientViewer = new ClosedCaseClientViewer();
			this.closedCaseClientViewer.Dock = DockStyle.Fill;
			this.Controls.Add(closedCaseClientViewer);
			// The caption is filled with the domain's plural term for cases.
			this.Text = Local.Instance.GetText(200107, new string[] { DomainManager.Instance.CasePlural });
		}


		#endregion
		protected override void Dispose(bool disposing)
		{
			
			// Saving before base.Dispose keeps the viewer's list in place while its layout is
			// written, since disposing the page also disposes its child controls.
			closedCaseClientViewer.PropertiesListView.SavePreferences(ClosedCaseClientNavigator.P_CLOSEDCASES_PROPERTIES_LIST);
			base.Dispose(disposing);
		}


	}
}
