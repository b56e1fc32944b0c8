/*
 * Keeps a TreeView's single or multiple node selection in a list and paints the chosen nodes by
 * hand, because the base control highlights only one node. OnBeforeSelect records the anchor node
 * and handles a Ctrl-click on a node already chosen. OnAfterSelect then adds, removes or replaces
 * entries, depending on whether Ctrl, Shift or no modifier is held. Painting and unpainting go
 * through PaintSelectedNodes and RemovePaintFromNodes, which read the same selectedNodes list.
 * Colours must therefore be reset before the list is cleared or replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Images;
using System.Drawing;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    public class BaseTreeView : TreeView
    {
        /// <summary>
        /// Holds the nodes that are selected now; with MultiSelect off it holds at most the one
        /// node set in OnAfterSelect.
        /// </summary>
        protected List<TreeNode> selectedNodes = new List<TreeNode>();
        private bool multiSelect = false;
        protected TreeNode m_lastNode;
        /// <summary>
        /// Anchor for Shift range selection; set on every non-Shift selection and moved to the
        /// clicked node after each Shift selection.
        /// </summary>
        protected TreeNode m_firstNode;

        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        public List<TreeNode> SelectedNodes
        {
            get { return selectedNodes; }
            // Null or empty input is ignored, so this setter cannot be used to clear the
            // selection; ClearSelectedNodes does that.
            set 
            {
                if (value == null || value.Count == 0)
                    return;
                
                // Old nodes are unpainted before the list is swapped, since RemovePaintFromNodes
                // only knows the nodes in the current list.
                RemovePaintFromNodes();   
                // When the caller passes back the same list object, clearing it would also empty
                // the incoming value.
                if (!ReferenceEquals(selectedNodes, value))
                    selectedNodes.Clear();
                selectedNodes = value;
                PaintSelectedNodes();
            }
        }


        public BaseTreeView()
        {
            this.ImageList = CMSImageList.Instance.Icons;
        }

        public void ClearSelectedNodes()
        {
            RemovePaintFromNodes();
            selectedNodes.Clear();
        }

        public virtual void OnFind()
        {
        }

        public virtual void InvalidateProperties()
        {
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // A right click moves the selection to the node under the pointer before the base
            // handler runs. A right click on empty space leaves the selection unchanged.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = this.GetNodeAt(e.X, e.Y);
                if (node != null)
                    this.SelectedNode = node;
            }
            base.OnMouseUp(e);
        }
        
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);

            if (!this.MultiSelect)
                return;
                       
            // Exact equality means Ctrl+Shift together counts as neither Ctrl nor Shift, so it
            // falls through as a plain click.
            bool bCtrl = Control.ModifierKeys == Keys.Control;
            bool bShift = Control.ModifierKeys == Keys.Shift;

            // A Ctrl-click on a node already in the list cancels the native selection and drops
            // that node, so OnAfterSelect does not run for it.
            if (bCtrl && selectedNodes.Contains(e.Node))
            {
                e.Cancel = true;
                RemovePaintFromNodes();
                selectedNodes.Remove(e.Node);
                PaintSelectedNodes();
            }
            else
            {
                m_lastNode = e.Node;

                //If not shift then set the first node 
                if (!bShift)
                    m_firstNode = e.Node;
            }

          
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            try
            {
                base.OnAfterSelect(e);

                // Single-select mode only tracks the node and does no custom painting; the
                // TreeView's own highlight shows it.
                if (!this.MultiSelect)
                {
                    selectedNodes.Clear();
                    selectedNodes.Add(e.Node);
                    return;
                }
                
                bool bCtrl = Control.ModifierKeys == Keys.Control;
                bool bShift = Control.ModifierKeys == Keys.Shift;

                if (bCtrl)
                {
                    if (!selectedNodes.Contains(e.Node))
                    {
                        selectedNodes.Add(e.Node);
                    }
                    else
                    {
                        RemovePaintFromNodes();
                        selectedNodes.Remove(e.Node);
                    }
                    PaintSelectedNodes();
                }
                else if (bShift)
                {
                    // Nodes to add are queued and skipped if already selected, so the list never
                    // gains duplicates.
                    Queue queue = new Queue();

                    TreeNode startNode = m_firstNode;
                    TreeNode endNode = e.Node;
                    // IsParent also returns true when both nodes are the same node. In that case
                    // the range is that single node.
                    bool check = IsParent(m_firstNode, e.Node);

                    // When the clicked node is an ancestor of the anchor, the two are swapped so
                    // startNode is always the upper node.
                    if (!check)
                    {
                        check = IsParent(endNode, startNode);
                        if (check)
                        {
                            TreeNode tempNode = startNode;
                            startNode = endNode;
                            endNode = tempNode;
                        }                            
                    }
                                        

                    if (check)
                    {
                        // Walks upward from the lower node and stops after startNode has been
                        // added. For example, start A and end A/B/C queue C, then B, then A.
                        for (TreeNode tn = endNode; tn != startNode.Parent; tn = tn.Parent)
                        {
                            if (!selectedNodes.Contains(tn))
                                queue.Enqueue(tn);
                        }

                    }
                    else
                    {
                        // Siblings, or two root nodes, take the contiguous run between their
                        // indices.
                        if (startNode.Parent == null && endNode.Parent == null ||
                            (startNode.Parent != null && startNode.Parent.Nodes.Contains(endNode)))
                        {
                            int intStart = startNode.Index;
                            int intEnd = endNode.Index;

                            // If the clicked node comes before the anchor, the two are swapped.
                            // For example, indices 5 and 2 become 2 to 5, and four nodes are
                            // queued via NextNode.
                            if(intEnd < intStart)
                            {
                                TreeNode tempNode = startNode;                                    
                                startNode = endNode;
                                endNode = tempNode;
                                intStart = startNode.Index;
                                intEnd = endNode.Index;
                            }

                            TreeNode curNode = startNode;
                            while (intStart <= intEnd)
                            {
                                if (!selectedNodes.Contains(curNode))
                                    queue.Enqueue(curNode);
                                
                                curNode = curNode.NextNode;
                                ++intStart;    
                            }
                        }
                        else
                        {
                            // Nodes that are neither related nor siblings add just the two end
                            // points, with nothing between them.
                            if (!selectedNodes.Contains(startNode))
                                queue.Enqueue(startNode);
                            if (!selectedNodes.Contains(endNode))
                                queue.Enqueue(endNode);
                        }

                    }
                    
                    foreach (TreeNode node in queue)
                    {
                        selectedNodes.Add(node);
                    }
                    
                    PaintSelectedNodes();

                    // The clicked node becomes the new anchor, so the next Shift-click extends
                    // from it.
                    m_firstNode = e.Node;
                }
                else
                {
                    // A plain click unpaints and drops the previous set and keeps only the clicked
                    // node, which the native highlight shows.
                    if (selectedNodes != null && selectedNodes.Count > 0)
                    {
                        RemovePaintFromNodes();
                        selectedNodes.Clear();
                    }

                    selectedNodes.Add(e.Node);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure leaves whatever the list
                // held at that point.
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns true when parentNode is childNode itself or any ancestor of it, found by walking
        /// up the Parent chain to the root.
        /// </summary>
        protected bool IsParent(TreeNode parentNode, TreeNode childNode)
        {
            if (parentNode == childNode)
                return true;

            // Use a sentinel value to represent a "not found" condition.
            TreeNode currNode = childNode;
            bool bFound = false;

            while (!bFound && currNode != null)
            {
                currNode = currNode.Parent;

                // Look for match and exit loop.

                if (currNode == parentNode)
                    bFound = true;
            }

            // Return final search value.
            return bFound;
        }        

        protected void PaintSelectedNodes()
        {
            foreach (TreeNode node in selectedNodes)
            {
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
            }
        }

        protected void RemovePaintFromNodes()
        {
            // Returning on an empty list avoids indexing selectedNodes[0] below.
            if (selectedNodes.Count == 0)                
                return;

            TreeNode node = selectedNodes[0];

            // Default colours come from the TreeView that owns the first selected node, and are
            // applied to every node in the list.
            Color background = node.TreeView.BackColor;
            Color foreground = node.TreeView.ForeColor;

            foreach (TreeNode tn in selectedNodes)
            {
                tn.BackColor = background;
                tn.ForeColor = foreground;
            }

        }

    }
}
