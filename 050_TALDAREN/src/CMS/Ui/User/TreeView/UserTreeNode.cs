namespace CMS.Ui.User.TreeView
{
    using System;
    using CMS.Business.User;
    using CMS.Ui.Images;



    /// <summary>
    /// User Tree Node
    /// </summary>
    public class UserTreeNode : BaseTreeNode
    {
        private IUserInfo userInfo = null;

        /// <summary>
        /// Create the User Node
        /// </summary>
        public UserTreeNode()
        {
            SelectedImageIndex = ImageIndex = CMSImageList.Instance.User;
        }

        /// <summary>
        /// User property
        /// </summary>
        public IUserInfo User
        {
            get { return userInfo;}
            set 
            { 
                // The node stores a clone, so changes to the caller's object do not reach it. A
                // value that is null or not ICloneable throws here.
                userInfo = value.Clone() as IUserInfo;
                // The node text follows the user's friendly name at the time it is assigned.
                this.Text = userInfo.FriendlyName;
            }
        }
    }

    /// <summary>
    /// Inactive User Tree Node
    /// </summary>
    public class InactiveUserTreeNode : UserTreeNode
    {
        /// <summary>
        /// Create the inactive User Node
        /// </summary>
        public InactiveUserTreeNode() :
            base()
        {

        }
    }
}
