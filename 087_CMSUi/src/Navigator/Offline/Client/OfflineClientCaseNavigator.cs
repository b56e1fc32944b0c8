using System.Windows.Forms;

using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Common;

using CMS.Business.Util;

using CMS.Ui.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.Client;



namespace CMS.Ui.Navigator.Offline.Client
{
	/// <summary>
	/// Summary description for ClientCaseNavigator.
	/// </summary>
	public class OfflineClientCaseNavigator : Crownwood.DotNetMagic.Controls.TabPage
	{
		/// <summary>
		/// This instance of the client case navigator will be the default

		/// </summary>
		protected static OfflineClientCaseNavigator _instance;

		/// <summary>
		/// tree view viewer of client and cases..

		/// </summary>
		protected OfflineClientCaseViewer _caseTreeViewer = null;

		/// <summary>
		/// Protected, so instances come only from CreateInstance or a subclass.
		/// </summary>
		protected OfflineClientCaseNavigator()
		{
			InitializeComponents();
		}

		/// <summary>
		/// Create an instance of the offline client case navigator.
		/// </summary>
		/// <returns>This returns a ref to client case navigator</returns>
		public static OfflineClientCaseNavigator CreateInstance()
		{
			// Every call builds a new navigator and replaces the stored one; an earlier instance
			// is not disposed here.
			_instance = new OfflineClientCaseNavigator();
			return _instance;
		}

		/// <summary>
		/// Get the instance created.
		/// </summary>
		/// <returns>_instance</returns>
		public static OfflineClientCaseNavigator GetInstance()
		{
			// Returns null until CreateInstance has been called.
			return _instance;
		}

		/// <summary>
		/// This method creates an instance of a tabpage and creates an instance 
		/// of a treeview. Finally it gives it a title
		/// </summary>
		protected void InitializeComponents()
		{
			// The viewer loads its root client node in its own constructor, so creating the page
			// starts that load straight away.
			_caseTreeViewer = new OfflineClientCaseViewer();
			this.Controls.Add(_caseTreeViewer);
			_caseTreeViewer.Dock = DockStyle.Fill;
			this.Title = "Offline Clients";
		}
	}
}
