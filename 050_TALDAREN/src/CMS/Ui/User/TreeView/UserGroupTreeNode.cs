namespace CMS.Ui.User.TreeView
{
    using System;
    using CMS.Business.User;
    using CMS.Ui.Images;


    /// <summary>
    /// User Group Node
    /// </summary>
    public class UserGroupTreeNode : BaseTreeNode
    {
        private IUserGroupInfo userGroupInfo = null;

        /// <summary>
        /// Create the User Group Node
        /// </summary>
        public UserGroupTreeNode()
        {
            SelectedImageIndex = ImageIndex = CMSImageList.Instance.User;
        }

        /// <summary>
        /// User property
        /// </summary>
        public IUserGroupInfo UserGroup
        {
            get { return userGroupInfo; }
            set 
            { 
                // The node stores a clone, so the value must implement ICloneable. A null value or
                // a non-cloneable value throws here.
                userGroupInfo = value.Clone() as IUserGroupInfo;
                // The node text follows the group name at the time it is assigned.
                this.Text = userGroupInfo.Name;
            }
        }
    }
}
