using CMS.Ui.Forms;
using CMS.Business.Client;
using CMS.Config;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    // Allows one to specify the client tree node by client type.
    public interface IClientLoader
    {
        /// <summary>
        /// Builds the children of a client node, with a loader chosen by client type.
        /// </summary>
        void Load(BaseTreeView treeView, ClientTreeNode clientNode);
    }
}
