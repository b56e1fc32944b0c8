/*
 * Tab page that titles itself with a localised caption and hosts a new ClientNavigatorTabControl,
 * built once in the constructor.
 */
using System.Windows.Forms;

using DevExpress.XtraTab;

using CMS.Business.Localisation;

namespace CMS.Ui.Navigator.Client
{
	/// <summary>
	/// Summary description for ClientNavigatorPage.
	/// </summary>
	public class ClientNavigatorPage : XtraTabPage
	{
		#region fields and properties

		private ClientNavigatorTabControl clientNavigatorControl = null;

		#endregion

		#region methods

		public ClientNavigatorPage()
		{
			InitializeComponents();
		}

		private void InitializeComponents()
		{
			this.Text = Local.Instance.GetText(200103);
			// Unlike the other navigator pages, this control is added without setting Dock, so it
			// keeps its own size.
			clientNavigatorControl = new ClientNavigatorTabControl();
			this.Controls.Add(clientNavigatorControl);
		}

		#endregion
	}
}
