namespace CMS.Ui.User.TreeView
{
    using CMS.Ui.Images;

    /// <summary>
    /// Users
    /// </summary>
    public class UsersTreeNode : BaseTreeNode
    {
        /// <summary>
        /// Create the User Active node
        /// </summary>
        public UsersTreeNode()
        {
            // This is the root for active users. The user commands take it to be Nodes[0].
            this.Text = "Active Users";
            SelectedImageIndex = ImageIndex = CMSImageList.Instance.User;
        }
    }

    /// <summary>
    /// Inactive Users
    /// </summary>
    public class InactiveUsersTreeNode : BaseTreeNode
    {
        /// <summary>
        /// Create the Inactive User Node
        /// </summary>
        public InactiveUsersTreeNode() :
            base()
        {
            // This is the root for inactive users. The user commands take it to be Nodes[1].
            this.Text = "Inactive Users";
            SelectedImageIndex = ImageIndex = CMSImageList.Instance.User;
        }

    }
}
