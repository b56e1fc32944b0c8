/*
 * Desktop used when only the offline service answers. Its constructor signs in a fixed offline
 * user and registers the form as the shared desktop and MDI parent. It creates the docking
 * manager, then builds the window, the offline navigator, the status text and a small File and
 * Tools menu. It stops the offline service's scheduled work if that service answers. Closing the
 * window asks for confirmation unless File, Exit has already confirmed it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Common;

using CMS.Business.Util;
using CMS.Business.Domain;
using Localisation = CMS.Business.Localisation;
using CMS.Ui.InternalEmail.Offline;
using CMS.Business.User;
using CMS.Ui.Util;
using CMS.Ui.Tools;
using CMS.Ui.Search;
using CMS.Ui.Navigator;
using CMS.Ui.Status;

namespace CMS.Ui.Desktop
{
	public class OfflineCMSDesktop : CMSDesktop
	{
		private System.ComponentModel.Container components = null;

		private MenuControl topMenu = null;

		private MenuCommand exitMenuItem = null;
		private MenuCommand toolsMenu = null;
		private MenuCommand internalEmailReportMenu = null;
		private MenuCommand fileMenuItem = null;

		/// <summary>
		/// OnClose sets this once Exit is confirmed, so WndProc does not ask a second time.
		/// </summary>
		private bool closeConfirmed = false;

		public OfflineCMSDesktop() : base()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// Offline work runs as this fixed user, built locally with id 1 rather than
				// authenticated by a server.
				UserInfo user = new UserInfo(1, "Offline user", string.Empty, "Offline user", string.Empty, string.Empty, TimeZoneInfo.Local, string.Empty, true);
				Authentication.Instance.LoggedOnUser = user;

				// Instance and the docking manager must be set before InitializeOfflineData,
				// because the navigator created there docks itself through
				// CMSDesktop.Instance.DockingManager.
				CMSDesktop.instance = this;
				DesktopMdiParent.CreateInstance(this);

				dockingManager = new DevExpress.XtraBars.Docking.DockManager();

				InitializeComponent();
				InitializeOfflineData();
				InitializeOfflineMenus();

				// Stops the offline service's scheduled job while this desktop is open; nothing in
				// this class restarts it.
				if (OfflineAdapter.Instance.Ping)
					OfflineAdapter.Instance.ScheduledOffline.Stop();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing ); //CMSDesktop
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfflineCMSDesktop));
			this.SuspendLayout();
			// 
			// OfflineCMSDesktop
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.SlateGray;
			this.ClientSize = new System.Drawing.Size(544, 481);
			this.Icon = TalneViaDesktop.Resources.Resources.App;
			this.IsMdiContainer = true;
			this.MinimumSize = new System.Drawing.Size(250, 250);
			this.Name = "OfflineCMSDesktop";
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		/// <summary>
		/// Docks the options control and the menu at the top. The MDI parent receives the options
		/// control and a new options bar item.
		/// </summary>
		private void InitializeOfflineMenus()
		{
			OptionsUserControl optionsUserControl = OptionsUserControl.Instance;
			optionsUserControl.Dock = DockStyle.Top;

			Controls.Add(optionsUserControl);
			DesktopMdiParent.Instance.OptionsControl = optionsUserControl;
			DesktopMdiParent.Instance.OptionsMenuItem = new DevExpress.XtraBars.BarSubItem();

			topMenu = new MenuControl();
			topMenu.Style = VisualStyle.IDE2005;
			topMenu.MdiContainer = DesktopMdiParent.Instance.MdiParent;
			topMenu.Dock = DockStyle.Top;

            		Controls.Add(topMenu);

			fileMenuItem = new MenuCommand();
			exitMenuItem = new MenuCommand();
			// main menu container
			toolsMenu = new MenuCommand();
			toolsMenu.Text = Localisation.Local.Instance.GetText(100010);
			//
			// Top Menu Control
			// 
			topMenu.MenuCommands.AddRange( new MenuCommand[] {
																fileMenuItem,
																toolsMenu} );
			//
			// File menu
			//			
			fileMenuItem.MenuCommands.AddRange( new MenuCommand[] {
																		exitMenuItem });
			fileMenuItem.Text =  Localisation.Local.Instance.GetText(100011);
			//
			// File menu items
			// 
			exitMenuItem.Text = Localisation.Local.Instance.GetText(100012);
			// Exit asks its own question and then closes through OnClose and Close.
			exitMenuItem.Click += new EventHandler(OnExit);
			//
			// Tools menu items
			//
			

			internalEmailReportMenu = new MenuCommand();
			toolsMenu.MenuCommands.Add(internalEmailReportMenu);
			internalEmailReportMenu.Text = Localisation.Local.Instance.GetText(100013);
			internalEmailReportMenu.Click += new EventHandler(OnOfflineInternalEmailOpen);
		}

		private void InitializeOfflineData()
		{
			IsMdiContainer = true;
			// The title text is localised and includes the current domain.
			Text = Localisation.Local.Instance.GetText(100014, DomainManager.Instance.Domain);

			WindowState = FormWindowState.Maximized;
		
			SetStyle( ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true );

			Splasher.Status = Localisation.Local.Instance.GetText(100015);
			// Reading Instance is enough: the navigator's constructor docks itself into this
			// desktop, so the unused local still has an effect.
			OfflineNavigatorControl naveControl = OfflineNavigatorControl.Instance;
		
			Splasher.Status = Localisation.Local.Instance.GetText(100016);

			CMSStatus sts = CMSStatus.Instance;
			sts.Text = Localisation.Local.Instance.GetText(100017);

		}

		protected override void OnLoad(EventArgs e)
		{
			Activate();

		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Any WM_CLOSE, including one sent by Close(), asks for confirmation unless it is
			// already confirmed; answering No drops the message and keeps the window open.
			if (m.Msg == WM_CLOSE && !closeConfirmed)
			{
				if (	MessageBox.Show(Localisation.Local.Instance.GetText(100000), Localisation.Local.Instance.GetText(100001, DomainManager.Instance.Domain), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
					== DialogResult.No)	{ return; }
			}
			
			base.WndProc (ref m);
		}

		protected void OnClose()
		{
			if (closeConfirmed) {return;}

			closeConfirmed = true;
		}

		private void OnExit(object sender, EventArgs e)
		{
			if (MessageBox.Show(Localisation.Local.Instance.GetText(100000), Localisation.Local.Instance.GetText(100001, DomainManager.Instance.Domain), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The flag has to be set before Close, because Close sends WM_CLOSE through
				// WndProc, which would otherwise ask again.
				OnClose();
				Close();
			}
		}

		private void OnOfflineInternalEmailOpen(object sender, EventArgs e)
		{
			OfflineInternalEmailViewer viewer = OfflineInternalEmailViewer.Instance;
			// The viewer from OfflineInternalEmailViewer.Instance is shown as an MDI child of the
			// shared desktop and brought to the front.
			viewer.MdiParent = CMSDesktop.Instance;
			viewer.Show();
			viewer.BringToFront();
		}

		
	}
}
