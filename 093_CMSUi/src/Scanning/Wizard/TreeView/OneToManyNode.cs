/*
 * Tree node that only shows a context string with the activity explorer icon. It loads no children
 * and ignores double-clicks.
 */
using System;
using CMS.Ui.Images;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
    public class OneToManyNode : BaseTreeNode
    {
        public OneToManyNode(String Context)
        {
            Text = Context;
            ImageIndex = SelectedImageIndex = CMSImageList.Instance.ActivityExplorer;
        }

        public override void Load()
        {
        }

        public override void OnDoubleClick()
        {
            // do nothing
        }

    }
}
