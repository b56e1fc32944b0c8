/*
 * Replaces the combo box's own list with a TreeView shown in a ToolStripDropDown. Opening the box,
 * whether by the reflected CBN_DROPDOWN notification in WndProc or by Up/Down in the box, goes to
 * ShowDropDown. ShowDropDown sizes and shows the tree and reselects the node held in Tag. Enter or
 * a double-click in the tree closes the drop-down, and the Closed handler copies the selected
 * node's text into Text and the node into Tag. Any other key pressed in the box is suppressed, so
 * the tree is the only way to set the text.
 */
using System;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using CMS.Business.Util;

namespace CMS.Ui.Controls.Combo
{
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class CMSTreeViewCombo : ComboBox
    {
        ToolStripControlHost treeViewHost;
        ToolStripDropDown dropDown;
        const int WM_USER = 0x400;
        /// <summary>
        /// A parent reflects a child's notifications back to that child with this offset added to
        /// the message number, so 0x400 + 0x1C00 gives 0x2000.
        /// </summary>
        const int WM_REFLECT = WM_USER + 0x1C00;
        const int WM_COMMAND = 0x0111;
        /// <summary>
        /// Notification code carried in the high word of wParam of the reflected WM_COMMAND.
        /// </summary>
        const int CBN_DROPDOWN = 7;

        TreeView treeView = null; 

        public CMSTreeViewCombo()
        {
            treeView = new TreeView();
            treeView.ExpandAll();
            treeView.BorderStyle = BorderStyle.None;
            treeViewHost = new ToolStripControlHost(treeView);
            dropDown = new ToolStripDropDown();
            dropDown.Items.Add(treeViewHost);

            this.KeyDown += new KeyEventHandler(txtTextBox_KeyDown);
            dropDown.Closed += new ToolStripDropDownClosedEventHandler(cmbDropDown_Closed);
            treeView.DoubleClick += new EventHandler(treeView_DoubleClick);
            treeView.BeforeSelect += new TreeViewCancelEventHandler(treeView_BeforeSelect);
            treeView.KeyUp += new KeyEventHandler(treeView_KeyUp);
        }

        /// <summary>
        /// Get or set size of the drop down of the tree view.
        /// </summary>
        public Size TreeSize
        {
            get
            {
                return treeViewHost.Size;
            }

            set
            {
                // ShowDropDown overwrites this size with DropDownWidth and DropDownHeight each
                // time the drop-down opens.
                treeViewHost.Size = value;
            }
        }

        /// <summary>
        /// Get or set the selected tree node.
        /// </summary>
        public TreeNode SelectedNode
        {
            get
            {
                return this.treeView.SelectedNode;
            }

            set
            {
                treeView.SelectedNode = value;
                // BeforeSelect can cancel the assignment, so the tree's own selection is read back
                // instead of using value.
                if (treeView.SelectedNode == null)
                {
                    this.Text = string.Empty;
                }
                else
                {
                    this.Text = treeView.SelectedNode.Text;
                }
                // ShowDropDown reads Tag to reselect this node the next time the tree opens.
                this.Tag = treeView.SelectedNode;
            }
        }

        /// <summary>
        /// Hitting enter on a node would select it...
        /// </summary>
        private void treeView_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    // Closing raises cmbDropDown_Closed, which commits the selection to Text and
                    // Tag.
                    dropDown.Close();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Could be set to a group and hence should not be allowed to be selected
        /// </summary>
        private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Only root nodes that have children are blocked. A root "A" with two children can't
            // be selected, but its children can, and so can a root "B" with none.
            if (e.Node.Level == 0 && e.Node.Nodes.Count != 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Double clicking a node will select it...
        /// </summary>
        private void treeView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                dropDown.Close();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Custom Key Down event of the Combo
        /// </summary>
        /// <param name="roSender"></param>
        /// <param name="roArgs"></param>
        void txtTextBox_KeyDown(object roSender, KeyEventArgs roArgs)
        {
            try
            {
                if (roArgs.KeyCode == Keys.Down || roArgs.KeyCode == Keys.Up)
                {
                    ShowDropDown();
                }
                else
                {
                    // Stops the key from reaching the edit text, so typing can't change Text.
                    roArgs.SuppressKeyPress = true;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Drop down Closed
        /// </summary>

        protected virtual void cmbDropDown_Closed(object sender, 
            ToolStripDropDownClosedEventArgs e)
        {
            try
            {
                // With no node selected this dereference throws; the exception is logged and Text
                // and Tag keep their previous values.
                this.Text = treeView.SelectedNode.Text;
                this.Tag = treeView.SelectedNode;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Access to the Underlying Tree View Control
        /// </summary>
        public TreeView TreeView
        {
            get
            {
                return treeViewHost.Control as TreeView;
            }
        }

        /// <summary>
        /// Shows the drop down
        /// </summary>
        private void ShowDropDown()
        {
            if (dropDown != null)
            {
                treeViewHost.Width = this.DropDownWidth;
                treeViewHost.Height = this.DropDownHeight;
                // Offset (0, Height) puts the drop-down just below the box's bottom edge.
                dropDown.Show(this, 0, this.Height);
                // If Tag isn't a TreeNode, the cast yields null and the tree selection is cleared.
                treeView.SelectedNode = this.Tag as TreeNode;
                // Focus moves to the tree so Enter reaches treeView_KeyUp.
                treeView.Focus();
            }
        }

        /// <summary>
        /// Returns HI WORD of the Integer
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static int HIWORD(int n)
        {
            // Example: 0x00070123 shifts to 0x0007, and the mask keeps 16 bits, giving 7.
            return (n >> 16) & 0xffff;
        }

        /// <summary>
        /// Windows Procedure Function
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_REFLECT + WM_COMMAND)
            {
                if (HIWORD((int)m.WParam) == CBN_DROPDOWN)
                {
                    ShowDropDown();
                    // Returning without calling base keeps the native list from opening as well.
                    return;
                }
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (dropDown != null)
                {
                    dropDown.Dispose();
                    // Clearing the field makes ShowDropDown's null check skip showing after
                    // disposal.
                    dropDown = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
