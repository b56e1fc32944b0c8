/*
 * Tree node for one will, holding the WillInfo it displays and offering open, modify and delete
 * commands. The constructor only stores the will and the tree and sets the icons. Initialize must
 * run afterwards to set the label and add the three commands. A double-click builds and executes a
 * new open command.
 */
using System;
using CMS.Business.Client;
using CMS.Ui.Will.MenuCommands;
using CMS.Ui.Will.Details;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.Client.TreeView;
using CMS.Business.Will;

namespace CMS.Ui.Will.TreeNodes
{
    /// <summary>
    /// WillTreeNode contains all the logic that is relevant to a Will.
    /// </summary>
    public class WillTreeNode : InfoTreeNode
    {
        private ClientCaseTreeView treeView = null;
        private WillInfo willInfo = null;

        public WillTreeNode(WillInfo willInfo, ClientCaseTreeView treeView)
        {
            this.treeView = treeView;
            this.willInfo = willInfo;
            ImageIndex = CMSImageList.Instance.CloseCase;
            SelectedImageIndex = CMSImageList.Instance.CloseCase; 
        }

        public WillInfo Will
        {
            get { return willInfo; }
            set
            {
                willInfo = value;
                // The setter labels the node with Name, while Initialize uses ToString, so the two
                // can show different text.
                Text = willInfo.Name;
            }
        }

        public override void Initialize()
        {
            Text = Will.ToString();
            MenuCommands.Add(new OpenWillMenuCommand(treeView));
            MenuCommands.Add(new ModifyWillMenuCommand(treeView));
            MenuCommands.Add(new DeleteWillMenuCommand(treeView));
        }

        public override void OnDoubleClick()
        {
            base.OnDoubleClick();
            OpenWillMenuCommand menuCmd = new OpenWillMenuCommand(treeView);
            // A new command is built on each double-click, linked to the same tree the menu
            // commands use.
            menuCmd.Execute(this, new EventArgs());
        }
    }
}
