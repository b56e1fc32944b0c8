using System.Windows.Forms;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// The list search's frame: the results in its main panel and, above them behind a splitter,
    /// the panel that shows a chosen result in its hierarchy, with a button that hides it again.
    /// </summary>
    public class ListSearchPanelContainer : UserControl
    {
        private readonly TreeView hierarchyTreeView = new TreeView();

        public Panel TopPanel { get; } = new Panel();
        public Panel MainPanel { get; } = new Panel();
        public Splitter Splitter { get; } = new Splitter();
        public Button HideButton { get; } = new Button();

        public ListSearchPanelContainer()
        {
            HideButton.Text = "Hide";
            HideButton.Dock = DockStyle.Right;
            Panel buttonPanel = new Panel { Dock = DockStyle.Top, Height = HideButton.Height };
            buttonPanel.Controls.Add(HideButton);
            hierarchyTreeView.Dock = DockStyle.Fill;
            TopPanel.Controls.Add(hierarchyTreeView);
            TopPanel.Controls.Add(buttonPanel);
            TopPanel.Dock = DockStyle.Top;
            Splitter.Dock = DockStyle.Top;
            MainPanel.Dock = DockStyle.Fill;
            Controls.Add(MainPanel);
            Controls.Add(Splitter);
            Controls.Add(TopPanel);
        }

        /// <summary>
        /// Shows the result in the hierarchy panel, under its model.
        /// </summary>
        public void AddSearchResult(IDDInfoDescriptor oid)
        {
            TreeNode modelNode = null;
            foreach (TreeNode node in hierarchyTreeView.Nodes)
            {
                if (node.Text == oid.ModelId)
                {
                    modelNode = node;
                }
            }
            if (modelNode == null)
            {
                modelNode = hierarchyTreeView.Nodes.Add(oid.ModelId);
            }
            TreeNode resultNode = modelNode.Nodes.Add(oid.Name);
            resultNode.Tag = oid;
            modelNode.Expand();
            hierarchyTreeView.SelectedNode = resultNode;
        }
    }
}
