/*
 * Shows deleted scans in a tree grouped by user and restores the ones the user checks. The
 * constructor builds the layout, wires the buttons and initializes the tree before InitializeData
 * adds users and scans, so the tree is ready when data arrives. Restore closes the dialog with OK
 * and Close closes it with Cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Config;
using CMS.Business.Scanning;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Scanning.TreeListView;
using CMS.Ui.User;
using CMS.Ui.Util;

namespace CMS.Ui.Forms
{
	public partial class ScanRecycleBinForm : System.Windows.Forms.Form
	{
		private ScanTreeListView treeList = null;
		public ScanRecycleBinForm()
		{
			InitializeComponent();

			PreferenceGroupControl pgc = new PreferenceGroupControl();
			pgc.Text = "Deleted Scans";
			pgc.Dock = DockStyle.Fill;
			panel1.Controls.Add(pgc);

			treeList = new ScanTreeListView(ScanTreeListViewMode.Deleted);
			treeList.Dock = DockStyle.Fill;
			pgc.Controls.Add(treeList);

			btnClose.Click += new EventHandler(OnCloseClick);
			btnRestore.Click += new EventHandler(OnRestoreClick);

			treeList.CustomInitializeComponent();

			InitializeData();
		}
		#region high level data methods
		private void InitializeData()
		{
			// Collects users in the Transcriber role plus the configured scanning role, so a user
			// holding both roles appears twice here.
			ArrayList users = IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllActiveUsers("Transcriber"));
			users.AddRange(IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllActiveUsers(CMSConfigurationSettings.GetConfigString("cms.scanning.role", "Scanning"))));

			List<int> usersIds = new List<int>();
			ArrayList scans = new ArrayList();
			foreach (IUserInfo user in users)
			{
				// Skips repeated IDs so each user gets one tree node and their deleted scans are
				// fetched once.
				if (usersIds.Contains(user.ID)) continue;
				usersIds.Add(user.ID);
				treeList.AddUser(user);
				ArrayList userScans = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Scan.GetDeletedScansForUser(user));
				scans.AddRange(userScans);
			}
			// Scans from all users are added in one call, after every user node exists.
			treeList.AddScanRange(scans);

			// Expands only the node whose user is the logged-on user and leaves the others
			// collapsed.
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in treeList.Nodes)
				if ((node.Tag as IUserInfo).ID == Authentication.Instance.LoggedOnUser.ID)
					node.Expanded = true;
		}
		#endregion

		#region event handlers

		private void OnRestoreClick(object sender, EventArgs e)
		{
			ScanMgmtSession session = SessionResolver.Resolve<ScanMgmtSession>("ScanMgmtSession");
			
			List<ScanInfo> scans = new List<ScanInfo>();
			// Looks only one level below each user node and collects the checked children whose
			// Tag is a ScanInfo.
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode userNode in treeList.Nodes)
				foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in userNode.Nodes)
					if (node.Tag is ScanInfo && node.Checked)
						scans.Add(node.Tag as ScanInfo);

			// Restores scans one at a time, and after each one raises a local SCAN CREATE
			// notification that carries the scan.
			foreach (ScanInfo scan in scans)
			{
				session.RestoreDeletedScan(scan, Authentication.Instance.LoggedOnUser);
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.SCAN, Business.Notification.NotificationType.CREATE, scan));
			}

			DialogResult = DialogResult.OK;
			Close();
		}


		void OnCloseClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
	}
}
