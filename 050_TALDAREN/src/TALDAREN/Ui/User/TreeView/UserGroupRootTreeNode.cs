namespace TALDAREN.Ui.User.TreeView
{
    using TALDAREN.Ui.Images;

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
            SelectedImageIndex = ImageIndex = TALDARENImageList.Instance.User;
        }
    }
}
