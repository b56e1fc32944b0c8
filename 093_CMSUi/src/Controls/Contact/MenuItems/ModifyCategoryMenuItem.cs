using System;
using System.Windows.Forms;
using CMS.Business.Contact;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.Forms;
using CMS.Ui.Controls.Contact.Viewers;
using CMS.Ui.Desktop;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    /// <summary>
    /// Methods and values to control opening a contact category.
    /// </summary>
    public class ModifyCategoryMenuItem : ContactCategoryMenuItem
    {
        #region Data Members

        /// <summary>
        /// The properties grid view that holds all items that can be viewed in properties.
        /// </summary>
        private IContactPropertiesView _propertiesView = null;

        #endregion

        #region Construction

        public ModifyCategoryMenuItem(BaseTreeView innerTreeView) : base(innerTreeView)
        {
            Text = "Open...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ModifyContact;
        }

        public ModifyCategoryMenuItem(BaseTreeView innerTreeView, IContactPropertiesView propView)
            : base(innerTreeView)
        {
            _propertiesView = propView;
            Text = "Open...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ModifyContact;
        }

        #endregion

        #region Overrides of ToolStripItem

        /// <summary>
        /// Begin a modify operation on a category.
        /// </summary>
        /// <param name="sender">the source of the function call</param>
        /// <param name="e">event arguments governing the selection change</param>
        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                // Get the node tag, it represents the contact category that will be open
                var category = (ContactCategoryInfo)innerTreeView.SelectedNode.Tag;

                // Also close the category node if a wizard is open for this node
                ContactCategoryDetails currentWizard = ContactCategoryDetails.GetInstance(category);
                currentWizard.Close();

                // Open the category
                var categoryWizard = new ContactCategoryWizard(category, _propertiesView);
                // The wizard is parented to the desktop MDI frame so it opens as a child window.
                categoryWizard.MdiParent = DesktopMdiParent.Instance.MdiParent;
                categoryWizard.Show();
            }
            catch(Exception ex)
            {
                // Errors are only logged; the user sees nothing if the open fails.
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion
    }
}
