using CMS.Ui.Images;

namespace CMS.Ui.User.TreeView
{
    /// <summary>
    /// User Roles Tree Node
    /// </summary>
    public class UserRolesTreeNode : BaseTreeNode
    {
        /// <summary>
        /// UserRolesTreeNode Constructor
        /// </summary>
        public UserRolesTreeNode()
        {
            // This label is shown on the root node. LoadRolesForUser replaces it with a
            // user-specific label.
            this.Text = "User Roles";
            SelectedImageIndex = ImageIndex = CMSImageList.Instance.User;
        }
    }
}
