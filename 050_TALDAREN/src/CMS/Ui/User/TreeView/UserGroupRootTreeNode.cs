namespace CMS.Ui.User.TreeView
{
    using CMS.Ui.Images;

    /// <summary>
    /// User Group
    /// </summary>
    public class UserGroupRootTreeNode : BaseTreeNode
    {
        /// <summary>
        /// Create the User Group node
        /// </summary>
        public UserGroupRootTreeNode()
        {
            // This label is shown on the root node that holds every group node.
            this.Text = "Groups";
            SelectedImageIndex = ImageIndex = CMSImageList.Instance.User;
        }
    }
}
