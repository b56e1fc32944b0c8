/*
 * Shows one client's action history in a dialog, one row per entry. The constructor builds the
 * designer group box, then adds a single-column details list view inside it. Callers then set
 * ClientName for the window title and History to fill the rows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using log4net;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.User;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.User;

namespace CMS.Ui.Client
{
	/// <summary>
	/// Shows the action history of a client.
	/// </summary>
	public class ClientHistoryViewer : CMSForm
	{
		private BaseListView	clientHistoryListView;
		private GroupBox historyListViewGroupBox;

		//This is the title of the client viewer.
		public string ClientName
		{
			set
			{
				Text = string.Format("{0} - Client - {1} History",
					CMS.Business.Domain.DomainManager.Instance.Domain, value);
			}
		}

		public ArrayList History
		{
			set
			{
				// Sorts the caller's list in place with ClientHistoryComparer, then clears the
				// rows, so each assignment replaces the whole list in the comparer's order.
				value.Sort(new ClientHistoryComparer());
				clientHistoryListView.Items.Clear();

				foreach (IClientHistoryInfo history in value)
				{
					ListViewItem item = new ListViewItem();
					
					string userName = string.Empty;
					// A user id with no match leaves the name empty, so the row reads "{action} by
					// at {time}" instead of failing.
					IUserInfo user = UserSessionProxy.Instance.GetUserByID(history.UserId);
					if(user != null)
					{
						userName = user.FriendlyName;
					}
					item.Text = string.Format("{0} by {1} at {2}", history.Action, userName, DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(history.Timestamp), true));
					item.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ShowHistory;
					item.Tag = history;

					clientHistoryListView.Items.Add(item);
				}
			}
		}

		private void InitializeComponent()
		{
			historyListViewGroupBox = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// historyListViewGroupBox
			// 
			this.historyListViewGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.historyListViewGroupBox.Location = new System.Drawing.Point(0, 0);
			this.historyListViewGroupBox.Name = "historyListViewGroupBox";
			this.historyListViewGroupBox.Size = new System.Drawing.Size(544, 375);
			this.historyListViewGroupBox.TabIndex = 5;
			this.historyListViewGroupBox.TabStop = false;
			// 
			// ClientHistoryViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 375);
			this.Controls.Add(this.historyListViewGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ClientHistoryViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Client -";
			this.ResumeLayout(false);

		}



		private void CustomInitializeComponent()
		{
			clientHistoryListView = new BaseListView();
			clientHistoryListView.GridLines = true;
			
			this.historyListViewGroupBox.Controls.Add(clientHistoryListView);
			clientHistoryListView.View = System.Windows.Forms.View.Details;

			clientHistoryListView.SortingEnabled = false;
			ColumnHeader clientHistoryColumnHeader = new ColumnHeader();
			clientHistoryColumnHeader.Text = "Client Action";
			clientHistoryColumnHeader.Width = -2;
			clientHistoryListView.Columns.Add(clientHistoryColumnHeader);
			
			this.clientHistoryListView.Dock = DockStyle.Fill;

			Text = CMS.Business.Domain.DomainManager.Instance.Domain;
		}

		private System.ComponentModel.IContainer components = null;

		public ClientHistoryViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it adds the list view to the group box
			// that call creates.
			CustomInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
