/*
 * Holds one user role in the roles tree and shows that role's name as the node text.
 */
namespace CMS.Ui.User.TreeView
{
    using CMS.Business.User;
    using CMS.Ui.Images;

    /// <summary>
    /// User Role Tree Node
    /// </summary>
    public class UserRoleTreeNode : BaseTreeNode
    {
        /// <summary>
        /// Null until UserRole is set; UpdateRole and RemoveRole skip such nodes.
        /// </summary>
        private IUserRoleInfo userRoleInfo = null;

        /// <summary>
        /// UserRoleTreeNode Constructor
        /// </summary>
        public UserRoleTreeNode()
        {
            SelectedImageIndex = ImageIndex = CMSImageList.Instance.User;
        }

        /// <summary>
        /// UserRole property
        /// </summary>
        public IUserRoleInfo UserRole
        {
            get { return userRoleInfo; }
            set 
            { 
                // Kept as passed, without the Clone the user and group nodes take; a null value
                // throws when Name is read.
                userRoleInfo = value;
                this.Text = value.Name; 
            }
        }
    }
}
