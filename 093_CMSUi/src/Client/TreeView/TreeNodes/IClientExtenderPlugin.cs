/*
 * Defines a client tree plugin that reports whether it is supported and its model id, loads into a
 * client node, and handles object events for the tree.
 */
using System.Windows.Forms;

using CMS.Business.Notification;
using CMS.Config;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Forms;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    // Adding Third Party Tree Node
    public interface IClientExtenderPlugin : IPluginType
    {
        bool Supported
        {
            get;
        }

        string ModelId { get;  }
        void Load(BaseTreeView treeView, ClientTreeNode clientNode);

        void OnEvent(ObjectEventArgs e, BaseTreeView treeView);
    }    
}
