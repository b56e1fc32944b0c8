/*
 * Orders tree nodes by their Text using NaturalSortUtil.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    public class TreeNodeNaturalComparer : IComparer
    {

        public int Compare(object x, object y)
        {
            TreeNode tnx = x as TreeNode;
            TreeNode tny = y as TreeNode;

            // If either value is not a TreeNode or is null, the pair compares as equal.
            if (tnx == null || tny == null)
                return 0;

            return NaturalSortUtil.Compare(tnx.Text, tny.Text);
        }

    }
}
