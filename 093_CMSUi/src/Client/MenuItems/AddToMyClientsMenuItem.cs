namespace CMS.Ui.Client.MenuItems
{
	using System;
	using System.Windows.Forms;

	using CMS.Business.Notification;
	using CMS.Business.Relations;
	using CMS.Ui.Client.TreeView.TreeNodes;
	using CMS.Ui.Images;
	using CMS.Business.Localisation;
	using CMS.Ui.Status;
	using CMS.Ui.Util;

	/// <summary><c>AddToMyClientsMenuItem</c> represents a command to add a client to the My Clients list of each selected user.</summary>
	public class AddToMyClientsMenuItem : BaseClientMenuCommand
	{
		#region Constants
		#endregion

		#region Variables
		#endregion

		#region Properties
		#endregion

		#region Construction
		public AddToMyClientsMenuItem(CMS.Business.DataDriven.IClientInfoDescriptor clientInfoDes) : base(clientInfoDes)
		{
			Text = Local.Instance.GetText(200085);
			ImageIndex = CMSImageList.Instance.MyClient;
		}
		#endregion
		#region Destruction
		#endregion
		#region Delegates
		#endregion

		#region Events
		#endregion

		#region Event Handlers
		/// <summary>Add the client to the My Clients list of each selected user</summary>
		/// <param name="e"><b>None</b></param>
		///	<returns><b>None</b></returns>
		protected override void OnClick(EventArgs e)
		{
			try
			{
				// Select Users
				ClientComboDialog dialog = new ClientComboDialog();
				dialog.AcceptText = "&Finish";
				dialog.Title = Local.Instance.GetText(200085);
				DialogResult dialogResult = dialog.ShowDialog();
				// Any result other than Cancel, including closing the dialog another way, goes on
				// to add the client for the selected users.
				if (dialogResult == DialogResult.Cancel) { return; }

				// For each user add it to My Clients if it's not already there
				foreach (CMS.Business.User.IUserInfo user in dialog.SelectedUsers)
				{
					CMSStatus.Instance.Text = string.Format("Adding '{0}' to My {1}s for {2}...",
						clientInfoDes.Name, Local.Instance.GetText(200074), user.FriendlyName);
					UserClientRelationInfo ucrInfo = new UserClientRelationInfo(user.ID, clientInfoDes.ID);
					// A user who already has the client is skipped without a message or
					// notification, so running the command twice creates no duplicate relation.
					if (BusinessAdapter.Instance.UserClient.Contains(ucrInfo)) { continue; }
					else if (!BusinessAdapter.Instance.UserClient.Create(ref ucrInfo, Authentication.Instance.LoggedOnUser))
					{
						// A failed create for one user shows a message and the loop carries on
						// with the next user.
						MessageBox.Show(
							"Failed to add " + clientInfoDes.Name + string.Format(" to your My {0}", Local.Instance.GetText(200215)),
							CMS.Business.Domain.DomainManager.Instance.Domain + string.Format(" - Add to My {0}s - Error", Local.Instance.GetText(200074)), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						// Tell the world that something has changed
						NotificationClass nc = NotificationClass.MYCLIENT;
						NotificationType nrs = NotificationType.CREATE;
						Object args = ucrInfo;
						// The notification is raised only after a successful create, so listeners
						// see exactly the relations that were added.
						Notification.EventSinkResponse.Instance.Respond(new Notification.LocalObjectEventArgs(nc, nrs, args));
					}
				}
			}
			catch (Exception exc)
			{
				// Any exception ends the loop for the remaining users and is only logged, so the
				// user gets no message box.
				CMS.Business.Util.CMSLogger.Logger.Error(exc);
			}
			finally
			{
				// Runs on every exit, including the cancel return, so the status bar is never left
				// showing the last progress message.
				CMSStatus.Instance.Text = "Ready.";
			}
		}
		#endregion
	}

	/// <summary><c>AddClientsToMyClientsMenuItem</c> represents a command to add the clients chosen in the My Client selector to the My Clients lists of the chosen users.</summary>
	public class AddClientsToMyClientsMenuItem : BaseClientMenuCommand
	{
		#region Constants
		#endregion

		#region Variables
		private CMS.Ui.Forms.BaseTreeView treeView = null;
		#endregion

		#region Properties
		#endregion

		#region Construction
		public AddClientsToMyClientsMenuItem(CMS.Ui.Forms.BaseTreeView treeView)
		{
			this.treeView = treeView;
			Text = string.Format("Add to My {0}", Local.Instance.GetText(200215));
			ImageIndex = CMSImageList.Instance.MyClient;
		}
		#endregion
		#region Destruction
		#endregion
		#region Delegates
		#endregion

		#region Events
		#endregion

		#region Event Handlers
		/// <summary>Open the MyClient Selection Dialog</summary>
		/// <param name="e"><b>None</b></param>
		///	<returns><b>None</b></returns>
		protected override void OnClick(EventArgs e)
		{
			try
			{
				Client.Util.MyClientSelectorDialog form = new CMS.Ui.Client.Util.MyClientSelectorDialog();
				form.Title = Local.Instance.GetText(200085);
				form.MdiParent = Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
				form.Action = CMS.Ui.Client.Util.MyClientAction.Add;
				// The dialog is shown modeless, so the additions happen in the Closed handler and
				// OnClick returns at once.
				form.Closed += new EventHandler(OnMyClientSelectorClosed);
				form.Show();
			}
			catch (Exception exc)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>Handle the response from the MyClient Selection Dialog (add each client to each user's My Clients)</summary>
		/// <param name="sender"><b>None</b></param>
		/// <param name="e"><b>None</b></param>
		///	<returns><b>None</b></returns>
		private void OnMyClientSelectorClosed(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// Validate the form
				Client.Util.MyClientSelectorDialog form = sender as Client.Util.MyClientSelectorDialog;
				// Closed fires however the form is dismissed; only an OK result applies the
				// changes.
				if (form == null || form.DialogResult != DialogResult.OK) return;

				// For each user add the selected client to their My Clients
				var selectedClients = form.SelectedClients;
				// Every selected client is paired with every selected user, so 3 clients and 2
				// users means 6 relation checks.
				foreach (CMS.Business.DataDriven.IClientInfoDescriptor selectedClient in selectedClients)
				{
					foreach (CMS.Business.User.IUserInfo user in form.SelectedUsers)
					{
						CMSStatus.Instance.Text = string.Format("Adding {0} to My {1}s for {2}...",
							selectedClient.Name, Local.Instance.GetText(200074), user.FriendlyName);
						UserClientRelationInfo ucrInfo = new UserClientRelationInfo(user.ID, selectedClient.ID);
						// An existing relation is skipped, so re-adding the same pair has no
						// effect.
						if (BusinessAdapter.Instance.UserClient.Contains(ucrInfo)) { continue; }
						else if (!BusinessAdapter.Instance.UserClient.Create(ref ucrInfo, Authentication.Instance.LoggedOnUser))
						{
							MessageBox.Show(
								"Failed to add " + selectedClient.Name + string.Format(" to your My {0}", Local.Instance.GetText(200215)),
								Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						else
						{
							// Tell the world that something has changed
							CMS.Business.Notification.NotificationClass nc = CMS.Business.Notification.NotificationClass.MYCLIENT;
							CMS.Business.Notification.NotificationType nrs = CMS.Business.Notification.NotificationType.CREATE;
							Object args = ucrInfo;
							Notification.EventSinkResponse.Instance.Respond(new Notification.LocalObjectEventArgs(nc, nrs, args));
						}
					}
				}
			}
			catch (Exception exc)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(exc);
			}
			finally
			{
				// Restores the cursor and status even on the early return for a non-OK result.
				Cursor.Current = Cursors.Default;
				CMSStatus.Instance.Text = "Ready.";
			}
		}
		#endregion
	}

	/// <summary><c>RemoveClientsFromMyClientsMenuItem</c> represents a command to remove clients, chosen from those shown under the first node of the tree, from the My Clients lists of the chosen users.</summary>
	public class RemoveClientsFromMyClientsMenuItem : BaseClientMenuCommand
	{
		#region Constants
		#endregion

		#region Variables
		private CMS.Ui.Forms.BaseTreeView treeView = null;
		#endregion

		#region Properties
		#endregion

		#region Construction
		public RemoveClientsFromMyClientsMenuItem(CMS.Ui.Forms.BaseTreeView treeView)
		{
			this.treeView = treeView;
			Text = string.Format("Remove from My {0}", Local.Instance.GetText(200215));
			ImageIndex = CMSImageList.Instance.MyClient;
		}
		#endregion
		#region Destruction
		#endregion
		#region Delegates
		#endregion

		#region Events
		#endregion

		#region Event Handlers
		/// <summary>Open the MyClient Selection Dialog</summary>
		/// <param name="e"><b>None</b></param>
		///	<returns><b>None</b></returns>
		protected override void OnClick(EventArgs e)
		{
			try
			{
				Client.Util.MyClientSelectorDialog form = new CMS.Ui.Client.Util.MyClientSelectorDialog();
				form.Title = Local.Instance.GetText(200086);
				form.MdiParent = Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
				form.Action = CMS.Ui.Client.Util.MyClientAction.Remove;
				// Expanding the first node before reading its children lets the tree populate
				// them, so the selector's range covers the clients currently listed there.
				treeView.Nodes[0].Expand();
				var clientRange = new System.Collections.Generic.List<CMS.Business.DataDriven.IClientInfoDescriptor>();
				// Every child of the first node must be a ClientTreeNode; any other node type
				// makes the cast in the foreach throw, and the exception is only logged.
				foreach (ClientTreeNode cmsClient in treeView.Nodes[0].Nodes)
				{
					clientRange.Add(cmsClient.InfoDescriptor as CMS.Business.DataDriven.IClientInfoDescriptor);
				}
				// Limits the choice to clients shown under the first node.
				form.ClientRange = clientRange;
				form.Closed += new EventHandler(OnMyClientSelectorClosed);
				form.Show();
			}
			catch (Exception exc)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>Handle the response from the MyClient Selection Dialog (remove each client from each user's My Clients)</summary>
		/// <param name="sender"><b>None</b></param>
		/// <param name="e"><b>None</b></param>
		///	<returns><b>None</b></returns>
		private void OnMyClientSelectorClosed(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// Validate the form
				Client.Util.MyClientSelectorDialog form = sender as Client.Util.MyClientSelectorDialog;
				if (form == null || form.DialogResult != DialogResult.OK) return;

				// For each user remove the selected client from their My Clients
				var selectedClients = form.SelectedClients;
				foreach (CMS.Business.DataDriven.IClientInfoDescriptor selectedClient in selectedClients)
				{
					foreach (CMS.Business.User.IUserInfo user in form.SelectedUsers)
					{
						// This status text reads "Adding" though the handler removes relations.
						CMSStatus.Instance.Text = string.Format("Adding {0} to My {1}s for {2}...",
							selectedClient.Name, Local.Instance.GetText(200074), user.FriendlyName);
						UserClientRelationInfo ucrInfo = new UserClientRelationInfo(user.ID, selectedClient.ID);
						// Pairs with no relation are skipped, so only existing relations are
						// deleted.
						if (!BusinessAdapter.Instance.UserClient.Contains(ucrInfo)) { continue; }
						else if (!BusinessAdapter.Instance.UserClient.Delete(ucrInfo, Authentication.Instance.LoggedOnUser))
						{
							MessageBox.Show(
								string.Format("Failed to remove the {0} ", Local.Instance.GetText(200074)) + selectedClient.Name +
								string.Format(" from My {0}", Local.Instance.GetText(200215)),
								Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						else
						{
							// Tell the world that something has changed
							CMS.Business.Notification.NotificationClass nc = CMS.Business.Notification.NotificationClass.MYCLIENT;
							// OnDelete tells listeners the relation was removed, mirroring
							// OnCreate in the add commands.
							CMS.Business.Notification.NotificationType nrs = CMS.Business.Notification.NotificationType.DELETE;
							Object args = ucrInfo;
							Notification.EventSinkResponse.Instance.Respond(new Notification.LocalObjectEventArgs(nc, nrs, args));
						}
					}
				}
			}
			catch (Exception exc)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(exc);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				CMSStatus.Instance.Text = "Ready.";
			}
		}
		#endregion
	}
}
