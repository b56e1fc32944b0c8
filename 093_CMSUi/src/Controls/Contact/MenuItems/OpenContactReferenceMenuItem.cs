/*
 * A contact menu item captioned "Contact Reference..." that keeps the tree view it belongs to, so
 * Execute can read the current selection. Execute returns at once unless the selected node is a
 * ContactTreeNode.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Status;
using CMS.Ui.Notification;
using CMS.Business.DataDriven;
using CMS.Ui.Images;

using CMS.Ui.Controls.Contact.TreeNodes;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class OpenContactReferenceMenuItem : ContactMenuItem
    {
        /// <summary>
        /// Set once in the constructor; Execute reads its SelectedNode.
        /// </summary>
        private BaseTreeView _innerTreeView = null;

        public OpenContactReferenceMenuItem(BaseTreeView innerTreeView, IDataDrivenEntityInfoDescriptor entityDes)
            : base(entityDes)
        {
            Text = "Contact Reference...";
            ImageIndex = CMSImageList.Instance.OpenContact;
            _innerTreeView = innerTreeView;
        }

        public override void Execute(object sender, EventArgs e)
        {
            // The "as" cast yields null for a non-contact node or for no selection, and both cases
            // end in the same return.
            ContactTreeNode contactNode = _innerTreeView.SelectedNode as ContactTreeNode;
            if (contactNode == null)
            {
                return;
            }
        }
    }
}
