/*
 * Menu item that starts creating a contact in a given category. The new contact is placed in the
 * folder selected in the tree when there is one. The category is fixed at construction and its
 * ReplacementPrefix forms the menu text; Execute passes the category and folder to
 * ContactUiController.PerformCreate.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Contact;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Business.Domain;
using CMS.Ui.Diary.Contact;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class CreateContactMenuItem : ContactCategoryMenuItem
    {
        protected IContactCategoryInfo category = null;

        public CreateContactMenuItem(BaseTreeView innerTreeView, IContactCategoryInfo category)
            : base(innerTreeView)
        {
            this.category = category;
            
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.CreateContact;
            // The category must be non-null here because its prefix is read at once; a prefix of
            // "Client" gives "Add Client...".
            Text = string.Format("Add {0}...", this.category.ReplacementPrefix);
        }

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                IContactFolderInfo selectedFolder = null;
                // A category node or an empty selection leaves the folder null, and null is passed
                // on as is.
                FolderTreeNode selected = (this.innerTreeView).SelectedNode as FolderTreeNode;
                if (selected != null)
                    selectedFolder = selected.Folder;

                ContactUiController.PerformCreate(this.category, selectedFolder);
            }
            catch (Exception ex)
            {
                // Failures are logged and reported in a dialog whose caption starts with the
                // domain name.
                CMSLogger.Logger.Error("Failed to create a contact.", ex);
                MessageBox.Show("Failed to create the contact at this time.", DomainManager.Instance.Domain + " - Create Contact",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
