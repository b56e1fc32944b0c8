/*
 * A navigator snap-in that offers the case view under the "Case" group with importance 2. Its
 * title is built from the domain's plural case name at construction.
 */
using CMS.Business.User;
using CMS.Ui.SnapIn;
using CMS.Config;

namespace CMS.Ui.Navigator.Case
{
	/// <summary>
	/// Summary description for CaseSnapin
	/// </summary>
	public class CaseNavigatorSnapIn : INavigatorSnapIn
	{
		public const string CMS_NAV_CASE_ENABLED = "cms.nav.case.enabled";
		public const bool CMS_NAV_CASE_ENABLED_DEFAULT = true;

		private string category = "Case";
		private string title = string.Empty;

		public CaseNavigatorSnapIn()
		{
			title = string.Format("View by {0}", Business.Domain.DomainManager.Instance.CasePlural);
		}

		#region ISnapIn Members

		public string Title
		{
			get
			{
				return title;
			}
		}

		/// <summary>
		/// The category this snapin is to be displayed under.
		/// </summary>
		public string Group
		{
			get
			{
				return category;
			}
		}

		public int Importance
		{
			get
			{
				return 2;
			}
		}

		public string IconName
		{
			get
			{
				return "Case.ico";
			}
		}

		public bool IsSupported(IUserInfo userInfo)
		{
			
			// The user info is ignored. The snap-in is shown unless the cms.nav.case.enabled
			// setting is false, and the default is true.
			return CMSConfigurationSettings.GetConfigBoolean(CaseNavigatorSnapIn.CMS_NAV_CASE_ENABLED, CaseNavigatorSnapIn.CMS_NAV_CASE_ENABLED_DEFAULT);
		}

		public System.Windows.Forms.Control Invoke(IUserInfo userInfo)
		{
			// Each call builds a new tab control, but the pages it adds are the shared static
			// navigator instances.
			CaseNavigatorTabControl snapInControl = new CaseNavigatorTabControl();
			return snapInControl;
		}



		#endregion
	}
}
