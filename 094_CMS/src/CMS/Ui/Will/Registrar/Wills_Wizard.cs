/*
 * Menu commands and a snap-in that drive the will registry screens from a tree view. Each command
 * reads the tree's selected node and returns silently when it is not the expected node type. It
 * then opens the will wizard or the will details form, or calls the will session, and logs any
 * exception before showing a message box. Create and modify hand the wizard a notification sink,
 * while delete raises its own DELETE notification once the session call succeeds. The menu command
 * and the snap-in both show the shared WillRegistrarViewer instance inside the desktop MDI parent.
 */
using System;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Ui.MenuCommands;
using CMS.Ui.Registrar.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Desktop;
using System.Windows.Forms;
using CMS.Business.Security.Shared;
using CMS.Ui.SnapIn;
using CMS.Business.Will;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Will.Details;
using CMS.Ui.Will.Wizards;
using CMS.Ui.Will.TreeNodes;
using CMS.Business.Doc;
using CMS.Business.User;


namespace CMS.Ui.Will.Registrar
{
	/// <summary>
	/// CreateWillMenuCommand represents the Menu Command for creating a Will
	/// </summary>
    public class CreateWillMenuCommand : CMSMenuCommand
	{
		/// <summary>
		/// Tree whose selected node decides which client or will a click acts on; it is read at
		/// click time, not at construction.
		/// </summary>
		private WillTreeView innerTreeView = null;
		/// <summary>
		/// Sink handed to each wizard this command opens; it is created once in the constructor and
		/// reused for every click.
		/// </summary>
		private Notification.EventSinkResponse response = null;

		public CreateWillMenuCommand(WillTreeView innerTreeView)
		{
			Text = "Create Will...";
			this.innerTreeView = innerTreeView;
			response = new Notification.EventSinkResponse(); 
			// The permission is evaluated once, when the command is built, for the user logged on
			// at that moment. It needs CREATE on Cases, and later role changes do not update
			// Enabled.
			Enabled = RoleController.Instance.HasPermission( 
				"Cases", new string[] { "CREATE" }, 
				Util.Authentication.Instance.LoggedOnUser.ID );
			ImageIndex = CMSImageList.Instance.CreateCase;
		}

		protected override void OnClick(EventArgs e)
		{
			try
			{

			ClientRegistrarTreeNode node = innerTreeView.SelectedNode as ClientRegistrarTreeNode; 
			if( node == null )
				return;
			// The client constructor puts the wizard in create mode with a new, empty WillInfo
			// that is linked to this client when Finish is pressed.
			WillWizard wizard = new WillWizard(node.Client); 
            wizard.Response = response;
            wizard.MdiParent = DesktopMdiParent.Instance.MdiParent;
			// Show is modeless, so OnClick returns while the wizard is still open. Errors raised
			// later inside the wizard do not reach this catch block.
			wizard.Show(); 

			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex); 
				MessageBox.Show( "Failed to Create the Will, the reason has been logged.", "CMS - Create Will - Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk ); 
			}
		}
	}

	/// <summary>
	/// OpenWillMenuCommand represents the command to open a Will
	/// </summary>
    public class OpenWillMenuCommand : CMSMenuCommand
	{
		private WillTreeView innerTreeView = null;

		public OpenWillMenuCommand(WillTreeView innerTreeView) 
		{
			Text = "Open Will...";
			this.innerTreeView = innerTreeView;
			ImageIndex = CMSImageList.Instance.OpenCase; 
		}

		protected override void OnClick(EventArgs e)
		{
			try
			{
			WillRegistrarTreeNode node = innerTreeView.SelectedNode as WillRegistrarTreeNode; 
			if( node == null )
				return;
			// Re-reads the will by ID so the details form shows the stored state rather than the
			// copy cached on the node. The node keeps the fresh copy afterwards.
			node.Will = WillMgmtSessionSingleton.Session.GetWillByID(node.Will.ID);
			WillDetails detail = WillDetails.GetInstance(node.Will); 
			detail.MdiParent = DesktopMdiParent.Instance.MdiParent;
			detail.Show(); 
			// Raises the form when it was already open behind other MDI children.
			detail.BringToFront(); 
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex); 
				MessageBox.Show( "Failed to Open the Will, the reason has been logged.", "CMS - Open Will - Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk ); 
			}
		}
	}

	/// <summary>
	/// ModifyWillMenuCommand is the Menu Command to modify a Will
	/// </summary>
    public class ModifyWillMenuCommand : CMSMenuCommand
	{
		private WillTreeView innerTreeView = null;
		private Notification.EventSinkResponse response = null;

		public ModifyWillMenuCommand(WillTreeView innerTreeView)
		{
			Text = "Modify Will...";
			this.innerTreeView = innerTreeView;
			response = new Notification.EventSinkResponse(); 
			ImageIndex = CMSImageList.Instance.ModifyCase;
		}

		protected override void OnClick(EventArgs e)
		{
			try
			{

			WillRegistrarTreeNode node = innerTreeView.SelectedNode as WillRegistrarTreeNode; 
			if( node == null )
				return;
			// Unlike Open, the wizard gets the will as cached on the node, with no fresh read from
			// the session.
			WillDetails.GetInstance(node.Will).Close(); 
			WillWizard wizard = new WillWizard(node.Will); 
            wizard.Response = response;
            wizard.MdiParent = DesktopMdiParent.Instance.MdiParent;
			wizard.Show(); 

			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex); 
				MessageBox.Show( "Failed to Modify the Will, the reason has been logged.", "CMS - Modify Will - Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk ); 
			}
		}
	}

	/// <summary>
	/// DeleteWillMenuCommand is the Menu Command to delete a Will
	/// </summary>
    public class DeleteWillMenuCommand : CMSMenuCommand
	{
		private WillTreeView innerTreeView = null;
		private Notification.EventSinkResponse response = null;

		public DeleteWillMenuCommand(WillTreeView innerTreeView)
		{
			Text = "Delete Will...";
			this.innerTreeView = innerTreeView;
			response = new Notification.EventSinkResponse();
			ImageIndex = CMSImageList.Instance.DeleteCase;
		}

		protected override void OnClick(EventArgs e)
		{
			try
			{
				// The wait cursor is set before the early returns below; the finally block resets
				// it on every path, including those returns.
				Cursor.Current = Cursors.WaitCursor;
				WillRegistrarTreeNode node = innerTreeView.SelectedNode as WillRegistrarTreeNode; 
				if( node == null )
					return;

				// Answering No leaves the will, the node and any open details form untouched.
				if( MessageBox.Show( "Are you sure you want to permanently delete the will '" + 
						node.Will.Name + "'?'", "CMS - Delete Will",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
					return ;

				WillDetails.GetInstance(node.Will).Close(); 
				// On a false result an error is shown and no notification is raised, so listeners
				// keep showing the will.
				if(! WillMgmtSessionSingleton.Session.DeleteWill(node.Will, Util.Authentication.Instance.LoggedOnUser) )
				{
					MessageBox.Show("Failed to delete the will " + node.Will.Name, 
						"CMS - Delete Will - Error", MessageBoxButtons.OK, MessageBoxIcon.Error ); 
					return ; 
				}
				if( response != null )
				{	
					NotificationClass notifyClass = NotificationClass.WILL; 
					NotificationType notifyType = NotificationType.DELETE; 
					object obj = node.Will; 
					Ui.Notification.LocalObjectEventArgs eventArgs = 
						new Ui.Notification.LocalObjectEventArgs( notifyClass, notifyType, obj );
					// Listeners receive a DELETE notification carrying the will object that was
					// just removed.
					response.Respond(eventArgs); 
				}


			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex); 
				MessageBox.Show( "Failed to Delete the Will, the reason has been logged.", "CMS - Delete Will - Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk ); 
			}
			finally
			{	
				Cursor.Current = Cursors.Default; 
			}
		}
	}

	/// <summary>
	/// WillRegistrarMenuCommand is the Menu Command for accessing Wills via the registrar 
	/// </summary>
    public class WillRegistrarMenuCommand : CMSMenuCommand
	{
		public WillRegistrarMenuCommand()
		{
			Text = "Will Registry"; 
		}

		protected override void OnClick(EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// The viewer is a shared instance, so repeated clicks reuse and raise one window
			// instead of opening another.
			WillRegistrarViewer registrar = CMS.Ui.Will.Registrar.WillRegistrarViewer.Instance; 
			registrar.MdiParent = DesktopMdiParent.Instance.MdiParent;
            
			registrar.Show();
			registrar.BringToFront();

			Cursor.Current = Cursors.Default;
		}
	}


	/// <summary>
	/// DeedRegistrarSnapIn is the SnapIn that allows a user to invoke the Will Registry
	/// </summary>
	public class DeedRegistrarSnapIn : ISnapIn
	{
		/// <summary>
		/// Group and Importance are both the fixed value 1, and IconName and Product are both empty
		/// strings.
		/// </summary>
		public int Group
		{
			get
			{
				return 1; 
			}
		} 
		
		public string IconName
		{
			get
			{
				return string.Empty;
			}
		}
		
		public int Importance
		{
			get
			{
				return 1; 
			}
		}
		
		public string Product
		{
			get
			{
				return string.Empty; 
			}
		}

		public string Title
		{
			get
			{
				return "Will Registry"; 
			}
		}

		/// <summary>
		/// Ignores obj and userInfo, opens the registry viewer, and returns true with an empty
		/// message.
		/// </summary>
		public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
		{	
			Cursor.Current = Cursors.WaitCursor;

			WillRegistrarViewer registrar = CMS.Ui.Will.Registrar.WillRegistrarViewer.Instance; 
			registrar.MdiParent = DesktopMdiParent.Instance.MdiParent;
			
			registrar.Show();
			registrar.BringToFront();

			Cursor.Current = Cursors.Default;
			msg = string.Empty; 
			return true; 
		}
		
		public bool IsSupported(object obj, IUserInfo userInfo)
		{
			// The registry is offered only when this configuration flag is true; false is passed
			// as the value to use when the flag is absent.
			if(CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.willsdeedsregistry.enabled", false))
			{
				// The check uses reference equality against the Type object, so it matches only
				// when the caller passes typeof(IClientInfo) itself. An IClientInfo instance gives
				// false.
				if (obj == typeof(IClientInfo) )
				{
					return true;
				}
			}

			return false;
		}
	}

}
