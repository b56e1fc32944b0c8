using System;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Contact;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Contact.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Controls.Contact.MenuItems
{
	/// <summary>
	/// An abstract class that represents context menu item specific tho the Contact tree view
	/// and takes an entity descriptor the operation should be performed on.
	/// </summary>
	public abstract class ContactMenuItem : CMSMenuCommand
	{
		/// <summary>
		/// Subclasses must implement this method. This method contains the logic
		/// executed as a result of the menu item being clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public abstract void Execute(object sender, EventArgs e);

		/// <summary>
		/// Gets the entity descriptor the menu is being opened for.
		/// </summary>
		public IDataDrivenEntityInfoDescriptor Contact
		{
			get { return entityDes; }
		}

		/// <summary>
		/// Instance member holds the entity descriptor the menu is being opened for.
		/// </summary>
		protected IDataDrivenEntityInfoDescriptor entityDes = null;

		/// <summary>
		/// Creates a new object of a contact treeview menu item.
		/// </summary>
		/// <param name="entityDes">The entity descriptor the operation should be performed on.</param>
		public ContactMenuItem(
			IDataDrivenEntityInfoDescriptor entityDes)
		{
			//Give the menu item somthing to do when it is clicked
			this.Click += new EventHandler(Execute);

			// entityDes may be null; the Contact property then simply returns null.
			this.entityDes = entityDes;
		}


	}

	/// <summary>
	/// An abstract class that represents context menu item specific tho the Contact tree view
	/// and takes an contact category the operation should be performed on.
	/// </summary>
	public abstract class ContactCategoryMenuItem : CMSMenuCommand
	{
		/// <summary>
		/// Subclasses must implement this method. This method contains the logic
		/// executed as a result of the menu item being clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public abstract void Execute(object sender, EventArgs e);

		/// <summary>
		/// The tree view  the context menu was initiated on
		/// </summary>
		protected BaseTreeView innerTreeView = null;

		/// <summary>
		/// Creates a new object of a contact treeview menu item.
		/// </summary>
		/// <param name="innerTreeView">The contact category treeview</param>
		public ContactCategoryMenuItem(BaseTreeView innerTreeView)
		{
			//Give the menu item somthing to do when it is clicked
			this.Click += new EventHandler(Execute);

			this.innerTreeView = innerTreeView;
		}
	}

	/// <summary>
	/// A class that represents a menu item that creates a category.
	/// </summary>
	public class CreateCategoryMenuItem : ContactCategoryMenuItem
	{
		/// <summary>
		/// Creates a new instance of a create category menu item.
		/// </summary>
		/// <param name="innerTreeView">The parent category tree</param>
		public CreateCategoryMenuItem(BaseTreeView innerTreeView)
            : base(innerTreeView)
        {
            Text = "Create Category...";
            base.ImageIndex = CMSImageList.Instance.CreateContact;
        }

        ///<summary>
        /// Subclasses must implement this method. This method contains the logic
        /// executed as a result of the menu item being clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		public override void Execute(object sender, EventArgs e)
        {
            ContactCategoryWizard wizard = new ContactCategoryWizard();
            // The wizard opens as a non-modal MDI child, so the tree stays usable while it is
            // open.
            wizard.MdiParent = DesktopMdiParent.Instance.MdiParent;

            wizard.Show();
        }
    }

    /// <summary>
    /// A class that represents a menu item that searches for contacts.
    /// </summary>
    public class SearchForContactMenuItem : ContactCategoryMenuItem
    {
        /// <summary>
        /// Creates a new instance of a search for contact menu item.
        /// </summary>
        /// <param name="innerTreeView">The parent category tree</param>
        public SearchForContactMenuItem(BaseTreeView innerTreeView) : base(innerTreeView)
        {
            Text = "Search for Contact...";
            base.ImageIndex = CMSImageList.Instance.Find;
        }

        /// <summary>
        /// Shows the contact search dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            ContactFindDialog dialog = new ContactFindDialog(innerTreeView);
            dialog.StartPosition = FormStartPosition.CenterParent;
            // ShowDialog blocks until the search dialog closes; the dialog is given the tree view
            // it searches.
            dialog.ShowDialog();
        }
    }

    /// <summary>
    /// A class that represents a menu item for opening the contact category's details.
    /// </summary>
    public class OpenCategoryMenuItem : ContactCategoryMenuItem
    {
        /// <summary>
        /// Creates a new instance of a open category menu item.
        /// </summary>
        /// <param name="innerTreeView">The parent category tree</param>
        public OpenCategoryMenuItem(BaseTreeView innerTreeView) : base(innerTreeView)
        {
            Text = "Open Contact Category...";
            base.ImageIndex = CMSImageList.Instance.OpenContact;
        }

        /// <summary>
        /// Opens the contact category's details.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            // The selected node's Tag must be a ContactCategoryInfo; with no node selected or any
            // other Tag, the cast or the member access throws.
            ContactCategoryInfo category = (ContactCategoryInfo)innerTreeView.SelectedNode.Tag;
            // The details window is obtained through GetInstance rather than constructed here.
            ContactCategoryDetails details = ContactCategoryDetails.GetInstance(category);
            StringBuilder sb = new StringBuilder();
            // The title has the form "<domain> - Contact Category - <category name>".
            sb.Append(DomainManager.Instance.Domain + " - Contact Category - ");
            sb.Append(category.Name);
            details.Text = sb.ToString();

            details.MdiParent = DesktopMdiParent.Instance.MdiParent;
            details.Show();
            // BringToFront raises the window in case it was already open behind other MDI
            // children.
            details.BringToFront();
        }
	}
}
