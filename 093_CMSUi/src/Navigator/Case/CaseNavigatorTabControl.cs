/*
 * Builds the case explorer: a tab control whose pages are chosen from configuration, together with
 * the page classes it adds. Each page class is a lazily created singleton reached through its
 * static Instance property, so every tab control adds the same page objects. Each page fills
 * itself with a docked viewer and takes its caption from the domain's plural case name. The
 * all-cases and my-cases pages load their column preferences on construction and save them on
 * Dispose, and the tab control does the same for its own state under one key.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Preference;
using CMS.Config;
using CMS.Ui.Forms;

using CMS.Ui.Navigator.Client;
using DevExpress.XtraTab;
using CMS.Ui.Navigator.ClosedCase;
using CMS.Business.DataDriven;

namespace CMS.Ui.Navigator.Case
{

	/// <summary>
	/// Summary description for CaseNavigatorTabControl.
	/// </summary>
	public class CaseNavigatorTabControl : PreferenceXtraTabControl
	{
		#region Constructors

		/// <summary>
		/// Constructor 
		/// </summary>
		public CaseNavigatorTabControl()
		{
			// Start tick count for the timing logged at the end. Ticks are 100 ns, so a difference
			// of 15,000,000 is logged as 00:00:01.5000000.
			long t0 = DateTime.Now.Ticks;
		
			Text = "Case Explorer";
			Name = "ClientNavigatorTabControl";
			Dock = DockStyle.Fill;
			LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

			string s = CMSConfigurationSettings.AppSettings["cms.use.myview"];
			// An empty setting means on. Otherwise Convert.ToBoolean must parse it, so "False"
			// turns the personal tab off, and a value other than true or false throws a
			// FormatException.
			bool useMyView = s.Length == 0 || Convert.ToBoolean(s);

			if (useMyView)
			{
				// Only one personal tab is added: the projects view when cms.myprojects is on or
				// unset, and the my-cases view otherwise.
				if (CMSConfigurationSettings.GetConfigBoolean("cms.myprojects", true))
				{
					TabPages.Add(MyProjectsNavigator.Instance);
				}
				else
				{
					TabPages.Add(MyCaseClientNavigator.Instance);
				}
			}

			if (CMSConfigurationSettings.GetConfigBoolean("cms.nav.case.allcases.enabled", true))
			{
				TabPages.Add(CaseClientNavigator.Instance);
			}

			if (CMSConfigurationSettings.GetConfigBoolean("cms.nav.case.closedcases.enabled", true))
			{
				TabPages.Add(ClosedCase.ClosedCaseClientNavigator.Instance);
			}


			// Called only after all pages are added. Dispose saves under the same key.
			LoadPreferences("explorerCaseClientExplorer");
			CMS.Business.Util.CMSLogger.Logger.Info( new TimeSpan(DateTime.Now.Ticks - t0).ToString() + " to initialise CaseNavigatorTabControl");
		}

		protected override void Dispose(bool disposing)
		{
			// Saved before base.Dispose, while the tab pages are still attached.
			SavePreferences("explorerCaseClientExplorer");
			base.Dispose (disposing);
		}

		#endregion
	}

	/// <summary>
	/// Summary description for CaseClientNavigator.
	/// </summary>
	public class CaseClientNavigator : DevExpress.XtraTab.XtraTabPage
	{
		#region Constructors
		protected CaseClientNavigator()
		{
			InitializeComponents();

			// The same key is used here, in LoadSummaryDisplayPreferences and in Dispose, so all
			// three read or write the same stored column settings.
			caseClientViewer.PropertiesListView.LoadPreferences(P_ALLCASES_PROPERTIES_LIST);
		}

		public void LoadSummaryDisplayPreferences()
		{
			caseClientViewer.PropertiesListView.LoadPreferences(P_ALLCASES_PROPERTIES_LIST);
		}
		#endregion

		#region Properties

		public static CaseClientNavigator Instance
		{
			get
			{
				// There is no lock. The first read creates the page and later reads return the
				// same object, and the protected constructor leaves this as the only way to get
				// one.
				if(instance==null)
				{
					instance = new CaseClientNavigator();
				}
				return instance;
			}
		}
		#endregion

		#region Private/Protected Functions

		protected void InitializeComponents()
		{
			caseClientViewer = new CMS.Ui.Case.CaseClientViewer();
			caseClientViewer.Dock = System.Windows.Forms.DockStyle.Fill;		
			Controls.Add(caseClientViewer);		
			
			Text = string.Format("All {0}", Business.Domain.DomainManager.Instance.CasePlural);
		}

		protected override void Dispose(bool disposing)
		{
			// Writes the column preferences before the base disposal tears down the viewer.
			caseClientViewer.PropertiesListView.SavePreferences(P_ALLCASES_PROPERTIES_LIST);
			base.Dispose (disposing);
		}
		#endregion

		#region Private/Protected Properties etc

		private static string P_ALLCASES_PROPERTIES_LIST = "allCasesPropertiesList";

		#endregion

		#region Private/Protected Data
		protected static CaseClientNavigator instance = null;

		protected CMS.Ui.Case.CaseClientViewer caseClientViewer = null;

		#endregion
	}


	/// <summary>
	/// Summary description for MyCaseClientNavigator.
	/// </summary>
	public class MyCaseClientNavigator : DevExpress.XtraTab.XtraTabPage
	{
		#region Constructors
		protected MyCaseClientNavigator()
		{
			InitializeComponents();

			// Loads under its own key, so the my-cases columns are stored apart from the all-cases
			// columns.
			caseClientViewer.PropertiesListView.LoadPreferences(P_MYCASES_PROPERTIES_LIST);
		}
		#endregion

		#region Properties

		public static MyCaseClientNavigator Instance
		{
			get
			{
				if(instance==null)
				{
					instance = new MyCaseClientNavigator();
				}
				return instance;
			}
		}

		#endregion		

		#region Private/Protected Functions		

		protected void InitializeComponents()
		{

			caseClientViewer = new CMS.Ui.Case.MyCaseClientViewer();
			caseClientViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			Controls.Add(caseClientViewer);
			Text = string.Format("My {0}", Business.Domain.DomainManager.Instance.CasePlural);
		}

		protected override void Dispose(bool disposing)
		{
			caseClientViewer.PropertiesListView.SavePreferences(P_MYCASES_PROPERTIES_LIST);
			base.Dispose (disposing);
		}


		#endregion

		#region Private/Protected Properties etc		
		private static string P_MYCASES_PROPERTIES_LIST = "myCasesPropertiesList";				
		#endregion

		#region Private/Protected Data

		/// <summary>
		/// singleton instance
		/// </summary>
		protected static MyCaseClientNavigator instance = null;

		protected CMS.Ui.Case.MyCaseClientViewer caseClientViewer = null;

		#endregion
	}

	public class MyProjectsNavigator : DevExpress.XtraTab.XtraTabPage
    {
		protected MyProjectsNavigator()
		{
			InitializeComponents();
		}


        public static MyProjectsNavigator Instance
        {
            get
            {
                if(instance==null)
                {
                    instance = new MyProjectsNavigator();
                }
                return instance;
            }
		}

        protected void InitializeComponents()
		{
            _viewer = new CMS.Ui.Case.MyProjectsViewer();
			_viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(_viewer);
            // InitializeData is called after the viewer is docked and added to the page. This page
            // saves no preferences in Dispose.
            _viewer.InitializeData();

			Text = string.Format("My {0}", Business.Domain.DomainManager.Instance.CasePlural);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

        private static string P_MYPROJECTS_PROPERTIES_LIST = "myProjectsPropertiesList";
        protected static MyProjectsNavigator instance = null;
        protected CMS.Ui.Case.MyProjectsViewer _viewer = null;
    }
}
