/*
 * Orders sibling tree nodes so ClientFoldersTreeNode entries come first and the rest follow by
 * Text.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
    public class ScanCMSTreeViewNodeSorter : IComparer 
    {
        /// <summary>
        /// Other pairs compare by Text with culture-aware comparison, so a folders node sorts
        /// before client "Acme"; non-TreeNode arguments compare equal.
        /// </summary>
        public int Compare(object x, object y)
        {
            TreeNode node1 = x as TreeNode;
            TreeNode node2 = y as TreeNode;

            if (node1 == null || node2 == null)
            {
                return 0;
            }

            // Sort folders to the top
            if (node1 is ClientFoldersTreeNode && !(node2 is ClientFoldersTreeNode))
            {
                return -1;
            }
            if (node2 is ClientFoldersTreeNode && !(node1 is ClientFoldersTreeNode))
            {
                return 1;
            }

            return node1.Text.CompareTo(node2.Text);
        }

    }
}
