/*
 * Plain tree node that shows a data-driven entity's name and keeps the descriptor in a public
 * field; info must not be null.
 */
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    public class InfoNode : TreeNode
    {
        public IDataDrivenEntityInfoDescriptor info = null;

        public InfoNode(IDataDrivenEntityInfoDescriptor info)
        {
            this.info = info;
            this.Text = info.Name;
        }
    }
}
