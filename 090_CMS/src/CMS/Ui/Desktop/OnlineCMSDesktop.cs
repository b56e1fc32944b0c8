using System;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Forms.Navigator;
using CMS.Ui.Notification;
using CMS.Ui.Outlook;
using CMS.Ui.Status;
using CMS.Ui.Util;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;

namespace CMS.Ui.Desktop
{
	/// <summary>
	/// The main window once the user has logged on to the CMS server: the MDI parent of the desktop's windows, with
	/// the ribbon's application menu (options, summary page, exit), the navigator, the status bar and the notifications of the
	/// logged-on user, and the Word bridge host that the Office add-ins call on its named pipe. Closing it stops the
	/// host and logs the user off the server.
	/// </summary>
	public class OnlineCMSDesktop : CMSDesktop
	{
		private RibbonControl ribbon;
		private WordBridgeHost wordBridgeHost = new WordBridgeHost();
		private OutlookBridgeHost outlookBridgeHost = new OutlookBridgeHost();

		public OnlineCMSDesktop() : base()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// The desktop's windows open as its MDI children; the controls built below read Instance and its
				// DockingManager.
				IsMdiContainer = true;
				CMSDesktop.instance = this;
				DesktopMdiParent.CreateInstance(this);
				dockingManager = new DockManager(this);

				Text = DomainManager.Instance.Domain;
				Icon = TalneViaDesktop.Resources.Resources.App;
				WindowState = FormWindowState.Maximized;

				ribbon = new RibbonControl();
				ApplicationMenu applicationMenu = new ApplicationMenu();
				BarButtonItem exitItem = new BarButtonItem();
				exitItem.Caption = "Exit";
				exitItem.ItemClick += delegate { Close(); };
				applicationMenu.AddItems(new OptionsApplicationMenuButton(), new ShowSummaryPageApplicationMenuButton(), exitItem);
				applicationMenu.Ribbon = ribbon;
				ribbon.ApplicationButtonText = DomainManager.Instance.Domain;

				// The navigator (search, clients, cases) is docked on the left, as the offline desktop docks its own.
				DockPanel navigatorPanel = dockingManager.AddPanel(DockingStyle.Left);
				navigatorPanel.Text = navigatorPanel.TabText = NavigatorControl.Instance.Text;
				navigatorPanel.Controls.Add(NavigatorControl.Instance);

				Controls.Add(CMSStatus.Instance.StatusBar);
				Controls.Add(ribbon);
				CMSStatus.Instance.Text = CMSStatus.READY;

				// The logon has made the user the thread's principal; the desktop now hears the server's
				// notifications for that user.
				NotificationMgmtSessionSingleton.Session.StartThread();
				wordBridgeHost.Start();
				outlookBridgeHost.Start();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			wordBridgeHost.Stop();
			outlookBridgeHost.Stop();
			try
			{
				BusinessAdapter.Instance.User.Logoff(null);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Warn("Failed to cleanly logoff.", ex);
			}
		}

		/// <summary>
		/// Opens the user manual that the setting cms.user.manual names (a file or an address); with none set it
		/// says so.
		/// </summary>
		public static void OnUserManualClick()
		{
			string manual = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.user.manual", null);
			if (string.IsNullOrEmpty(manual))
			{
				MessageBox.Show("No user manual is set up (cms.user.manual).", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			System.Diagnostics.Process.Start(manual);
		}
	}
}
