/*
 * Singleton tab control for offline navigation, created on first use. Its constructor adds the
 * offline client case navigator tab, switches the options control off server search, and docks
 * itself in a left panel. CMSDesktop.Instance and its DockingManager must therefore be set before
 * Instance is first read.
 */
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using DevExpress.XtraBars.Docking;
using CMS.Ui.Desktop;
using Localisation = CMS.Business.Localisation;

namespace CMS.Ui.Navigator
{
	public class OfflineNavigatorControl : TabControl
	{
		private static OfflineNavigatorControl instance = null;
		public static OfflineNavigatorControl Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new OfflineNavigatorControl();
				}
				return instance;
			}
		}

		private OfflineNavigatorControl()
		{
			InitializeComponent();
			InitializeData();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.Text = Localisation.Local.Instance.GetText(100018);
			this.Style = Forms.LookAndFeel.Style;
			this.Name = "OfflineNavigatorControl";
			this.Size = new System.Drawing.Size(208, 248);

			Navigator.Offline.Client.OfflineClientCaseNavigator ccn = CMS.Ui.Navigator.Offline.Client.OfflineClientCaseNavigator.CreateInstance();

            this.TabPages.Add(ccn);

            OptionsUserControl.Instance.UseServerSearch = false;

			this.ResumeLayout(false);
		}

		private void InitializeData()
		{
			CMSDesktop desktop = CMSDesktop.Instance;
			DockManager mgr = desktop.DockingManager;
			DockPanel panel = mgr.AddPanel(DockingStyle.Left);
			panel.Text = Text;
			panel.TabText = Text;
			panel.Controls.Add(this);
		}

	}
}
