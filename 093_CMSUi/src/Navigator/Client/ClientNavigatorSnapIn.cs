using System.Windows.Forms;
using CMS.Ui.SnapIn;
using CMS.Security;
using CMS.Config;
using CMS.Ui.Navigator;
using CMS.Ui.Navigator.Client;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Ui.Navigator.Client
{
	/// <summary>
	/// This SnapIn hooks into the CMS nav bar and provides
	/// a display for all the clients on the domain.
	/// </summary>
	public class ClientNavigatorSnapIn : INavigatorSnapIn
	{
		public const string CMS_NAV_CLIENT_ENABLED = "cms.nav.client.enabled";
		public const bool CMS_NAV_CLIENT_ENABLED_DEFAULT = true;

		private string category = "Client";
		private string title = string.Empty;

		/// <summary>
		/// Falls back to the "Client" group with an empty title when there is no client model or it
		/// has no name.
		/// </summary>
		public ClientNavigatorSnapIn()
		{
			IDataDrivenModel client = DDMdlCache.Instance.GetModel("Client");
			if (client != null && !string.IsNullOrEmpty(client.ModelName))
			{
				this.category = client.ModelName;
				// With a model named "Client" the title is "View by Clients".
				this.title = string.Format("View by {0}s", this.category);
			}
		}

		#region INavigatorSnapIn Members

		/// <summary>
		/// The title of the SnapIn
		/// </summary>
		public string Title { get { return title; } }

		/// <summary>
		/// The Grouping of the Snapin when displayed in the Nav Bar
		/// </summary>
		public string Group { get { return category; } }

		/// <summary>
		/// The importance attribute. This is used to display the Snapins
		/// in the Nav Bar in the correct order.
		/// </summary>
		public int Importance { get { return 1; } }

		/// <summary>
		/// The Icon that is displayed when the snapin appears in the NavBar
		/// </summary>
		public string IconName { get { return "Client.ico"; } }

		/// <summary>
		/// Defines if the menu item is supported by the user.
		/// In this case it is supported when the config setting in the appconfig.
		/// file has not been set to 'false'.
		/// </summary>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public bool IsSupported(IUserInfo userInfo)
		{
			// Enabled unless "cms.nav.client.enabled" is set to false. The user is not checked.
			return CMSConfigurationSettings.GetConfigBoolean(CMS_NAV_CLIENT_ENABLED, true);
		}

		/// <summary>
		/// Each call returns a new control, and the caller owns it.
		/// </summary>
		public Control Invoke(IUserInfo userInfo)
		{
			ClientNavigatorTabControl ctc = new ClientNavigatorTabControl();
			return ctc;
		}
		#endregion

	}
}
