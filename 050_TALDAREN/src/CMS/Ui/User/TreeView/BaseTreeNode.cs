namespace CMS.Ui.User.TreeView
{
    using System.Collections;

    /// <summary>
    /// Tree Node 
    /// </summary>
    public class BaseTreeNode : System.Windows.Forms.TreeNode
    {
        /// <summary>
        /// The default constructor for the base tree node class.
        /// </summary>
        public BaseTreeNode()
        {
        }

        /// <summary>
        /// The property and the public field hold the same list. Setting either replaces it for
        /// both.
        /// </summary>
        public ArrayList MenuCommands
        {
            get { return menuCommands; }
            set { menuCommands = value; }
        }

        public ArrayList menuCommands = new ArrayList();
    }
}
