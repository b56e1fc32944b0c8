/*
 * Provides the Create, Open, Modify and Delete commands for wills shown in a client tree view.
 * Each command is built around the tree view it is handed and acts on that view's selected node.
 * The shared base finds the owning client when a will is created, while the other three commands
 * need the selection to be a will node and read its will. Each Execute wraps its work in a
 * catch-all that logs the exception and shows a message box, so a failure stays inside the
 * command. Deletion reports success outward only by raising a local delete notification, and nodes
 * are removed by whatever listens for it.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Will;

using CMS.Ui.Client.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Tools;
using CMS.Ui.Util;
using CMS.Ui.Will.Details;
using CMS.Ui.Will.TreeNodes;
using CMS.Ui.Will.Wizards;

namespace CMS.Ui.Will.MenuCommands
{
    /// <summary>
    /// Base for the will commands. Subclasses must set treeView in their constructors before
    /// Execute runs, because every lookup goes through its SelectedNode.
    /// </summary>
    public abstract class WillMenuCommand : CaseMenuCommand 
    {
		#region Protected Members
        protected ClientCaseTreeView treeView = null;

        /// <summary>
        /// Resolves the client a new will belongs to from the selection: either a client node
        /// itself, or the parent of a will category node. The checks compare exact runtime types,
        /// so a subclass of these node types that is not named here falls through to null. Callers
        /// treat null as nothing to do.
        /// </summary>
        protected ClientTreeNode GetClientNode()
        {
            if ( this.treeView.SelectedNode.GetType() == typeof( ClientTreeNode ) ||
                 this.treeView.SelectedNode.GetType() == typeof( MyClientTreeNode ) )
            {
                return this.treeView.SelectedNode as ClientTreeNode;
            }
            else if ( this.treeView.SelectedNode.GetType() == typeof( WillCategoryTreeNode ) )
            {
                return this.treeView.SelectedNode.Parent as ClientTreeNode;
            }
            else
                return null;
        }
        
		#endregion
	}

    public class CreateWillMenuCommand : WillMenuCommand
    {
        public CreateWillMenuCommand( ClientCaseTreeView treeView )
            : base()
        {
            this.Text = "Create Will...";
            this.treeView = treeView;
            // Enabled is decided once, when the command is built, from whether the logged-on user
            // holds the CREATE right on Cases. Later permission changes do not affect a command
            // that already exists.
            this.Enabled = RoleController.Instance.HasPermission( "Cases", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID );
            this.ImageIndex = CMSImageList.Instance.CreateCase;
        }
        public override void Execute( object sender, EventArgs e )
        {
            try
            {
                ClientTreeNode clientNode = GetClientNode();
                if ( clientNode == null )
                    return;
                // The wizard starts from the client's descriptor, so the new will is attached to
                // that client.
                WillWizard wizard = new WillWizard( clientNode.InfoDescriptor as IClientInfoDescriptor );
                wizard.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
                wizard.Show();
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
                MessageBox.Show( "Failed to Create the Will, the reason has been logged.", "CMS - Create Will - Error", MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
        }
    }

    public class OpenWillMenuCommand : WillMenuCommand
    {
        public OpenWillMenuCommand( ClientCaseTreeView treeView )
            : base()
        {
            this.Text = "Open Will...";
            this.treeView = treeView;
            this.ImageIndex = CMSImageList.Instance.OpenCase;
        }
        public override void Execute( object sender, EventArgs e )
        {
            try
            {
                WillTreeNode willNode = this.treeView.SelectedNode as WillTreeNode;
                if ( willNode == null )
                    return;

                // Need to refresh the will in case it changed in another client
                willNode.Will = WillMgmtSessionSingleton.Session.GetWillByID( willNode.Will.ID );

                WillDetails will = WillDetails.GetInstance( willNode.Will );
                will.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
                will.Show();
                // BringToFront puts the details window above the other MDI children.
                will.BringToFront();
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
                MessageBox.Show( "Failed to Open the Will, the reason has been logged.", "CMS - Open Will - Error", MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
        }
    }

    public class ModifyWillMenuCommand : WillMenuCommand
    {
        public ModifyWillMenuCommand( ClientCaseTreeView treeView )
            : base()
        {
            this.Text = "Modify Will...";
            this.treeView = treeView;
            this.ImageIndex = CMSImageList.Instance.ModifyCase;
        }
        public override void Execute( object sender, EventArgs e )
        {
            try
            {
                WillTreeNode willNode = this.treeView.SelectedNode as WillTreeNode;
                if ( willNode == null )
                    return;
                // Closes the will's details window before the wizard opens on the same will.
                WillDetails.GetInstance( willNode.Will ).Close();
                WillWizard wizard = new WillWizard( willNode.Will );
                wizard.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
                wizard.Show();
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
                MessageBox.Show( "Failed to Modify the Will, the reason has been logged.", "CMS - Modify Will - Error", MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
        }
    }

    public class DeleteWillMenuCommand : WillMenuCommand
    {
        public DeleteWillMenuCommand( ClientCaseTreeView treeView )
            : base()
        {
            this.Text = "Delete Will...";
            this.treeView = treeView;
            this.ImageIndex = CMSImageList.Instance.DeleteCase;
        }
        public override void Execute( object sender, EventArgs e )
        {
            try
            {
                // The wait cursor is reset in finally, so it is restored on every exit path,
                // including the early returns below.
                Cursor.Current = Cursors.WaitCursor;
                WillTreeNode willNode = this.treeView.SelectedNode as WillTreeNode;
                if ( willNode == null )
                    return;

                // Only an explicit No cancels; the dialog offers just Yes and No.
                if ( MessageBox.Show( "Are you sure you want to permanently delete the will '" + willNode.Will.Name + "'?'", "CMS - Delete Will", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
                    return;

                // The details window is closed before the delete, so no window stays open on a
                // removed will.
                WillDetails.GetInstance( willNode.Will ).Close();

                // When DeleteWill returns false, the failure is shown to the user and the method
                // stops here, so no delete notification goes out for a will that still exists.
                if ( !WillMgmtSessionSingleton.Session.DeleteWill( willNode.Will, Authentication.Instance.LoggedOnUser ) )
                {
                    MessageBox.Show( "Failed to delete the will " + willNode.Will.Name, "CMS - Delete Will - Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                // Local listeners learn of the deletion through this notification; they remove the
                // tree nodes, and this command does not.
                EventSinkResponse.Instance.Respond( new LocalObjectEventArgs( NotificationClass.WILL, NotificationType.DELETE, willNode.Will ) );
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
                MessageBox.Show( "Failed to Delete the Will, the reason has been logged.", "CMS - Delete Will - Error", MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
