using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.Will.MenuCommands;
using CMS.Ui.Client.TreeView;

namespace CMS.Ui.Will.TreeNodes
{
    /// <summary>
    /// WillCategoryTreeNode contains all the logic in regards to a category node. 
    /// </summary>
    public class WillCategoryTreeNode : InfoTreeNode
    {
        /// <summary>
        /// Used as the node caption; being a mutable static, a change affects every category node
        /// created afterwards.
        /// </summary>
        public static string TITLE = "Wills";
        ClientCaseTreeView treeView = null;

        public WillCategoryTreeNode(ClientCaseTreeView treeView)
        {
            Text = TITLE;
            this.treeView = treeView;
            Initialize();
        }

        /// <summary>
        /// Initializes the category
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Base initialisation runs first so its menu commands come before the Create command.
            this.MenuCommands.Add(new CreateWillMenuCommand(this.treeView));
        }
    }
}
