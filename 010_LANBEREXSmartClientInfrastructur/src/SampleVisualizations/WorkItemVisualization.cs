/*
 * A user control showing a live tree of CompositeUI WorkItems next to a property grid. The
 * injection constructor seeds the tree from the visualizer's root WorkItem. WorkItemAdded walks it
 * recursively, subscribing to each item's child add and remove, ID, activation and dispose events
 * and adding a node under its parent's node. Later events keep the tree in step: new children get
 * nodes, removed or disposed items lose their handlers and node, and status or ID changes refresh
 * the node. Selecting a node shows its WorkItem in the property grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;

namespace SampleVisualizations
{
    /// <summary>
    /// WorkItem visualization sample control
    /// </summary>
    [ToolboxItem(false)]
    public partial class WorkItemVisualization : UserControl
    {
        IVisualizer visualizer;

        /// <summary>
        /// Creates a default instance of the control
        /// </summary>
        public WorkItemVisualization()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates an instance of the control
        /// </summary>
        /// <param name="visualizer">The visualization service instance</param>
        /// <param name="workItem">The WorkItem from where the visualization is shown</param>
        /// <remarks>
        /// Observe that the visualizer intance and the workItem parameters are dependency injected from CAB when
        /// the control gets created and shown
        /// </remarks>
        [InjectionConstructor]
        public WorkItemVisualization(IVisualizer visualizer, WorkItem workItem)
            : this()
        {
            this.visualizer = visualizer;

            // Seeds the tree from the root, then shows this control in the WorkItem's
            // "MainWorkspace" titled "WorkItems".
            workItemTree.Nodes.Clear();
            WorkItemAdded(this, new DataEventArgs<WorkItem>(this.visualizer.CabRootWorkItem));
            workItem.Workspaces["MainWorkspace"].Show(this, new SmartPartInfo("WorkItems", string.Empty));
        }

        void AddTreeNode(TreeNodeCollection nodes, WorkItem wi)
        {
            // The parent is expanded only when this is its first child; later additions leave
            // expansion as the user left it, and root nodes have no parent.
            bool empty = nodes.Count == 0;
            WorkItemTreeNode node = new WorkItemTreeNode(wi);
            nodes.Add(node);
            if (empty && node.Parent != null)
            {
                node.Parent.Expand();
            }
        }

        WorkItemTreeNode GetTreeNode(WorkItem wi)
        {
            return GetTreeNode(wi, workItemTree.Nodes);
        }

        /// <summary>
        /// Checks this level first, then each subtree depth-first, and returns the first node
        /// holding the same WorkItem reference, or null.
        /// </summary>
        WorkItemTreeNode GetTreeNode(WorkItem wi, TreeNodeCollection nodes)
        {
            foreach (TreeNode treeNode in nodes)
            {
                WorkItemTreeNode node = treeNode as WorkItemTreeNode;
                if (node != null && node.WorkItem == wi)
                {
                    return node;
                }
            }

            foreach (TreeNode node in nodes)
            {
                WorkItemTreeNode foundNode = GetTreeNode(wi, node.Nodes);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }

            return null;
        }

        void WorkItemAdded(object sender, DataEventArgs<WorkItem> e)
        {
            TreeNodeCollection nodes = null;
            WorkItem wi = e.Data;
            // Roots go at the top level; any other item needs its parent's node, and if that is
            // missing the item is skipped with no handlers attached.
            if (wi.Parent == null)
            {
                nodes = workItemTree.Nodes;
            }
            else
            {
                WorkItemTreeNode parentNode = GetTreeNode(wi.Parent);
                if (parentNode != null)
                {
                    nodes = parentNode.Nodes;
                }
            }

            if (nodes != null)
            {
                if (wi.WorkItems != null)
                {
                    // These subscriptions route children added later back through this same
                    // method.
                    wi.WorkItems.Added += WorkItemAdded;
                    wi.WorkItems.Removed += WorkItemRemoved;
                }
                wi.IdChanged += WorkItemIdChanged;
                wi.Activated += WorkItemActivated;
                wi.Deactivated += WorkItemDeactivated;
                wi.Disposed += WorkItemDisposed;

                // The node is added before recursing so that each child's GetTreeNode(wi.Parent)
                // lookup finds it.
                AddTreeNode(nodes, wi);

                if (wi.WorkItems != null && wi.WorkItems.Count != 0)
                {
                    foreach (KeyValuePair<string, WorkItem> childWorkItemPair in wi.WorkItems)
                    {
                        WorkItemAdded(this, new DataEventArgs<WorkItem>(childWorkItemPair.Value));
                    }
                }
            }
        }

        void WorkItemDisposed(object sender, EventArgs e)
        {
            RemoveWorkItem(sender as WorkItem);
        }

        private void RemoveWorkItem(WorkItem wi)
        {
            if (wi == null)
            {
                return;
            }

            // Detaches the handlers WorkItemAdded attached, so this item no longer calls back into
            // the control.
            wi.IdChanged -= WorkItemIdChanged;
            wi.Activated -= WorkItemActivated;
            wi.Deactivated -= WorkItemDeactivated;
            wi.WorkItems.Added -= WorkItemAdded;
            wi.WorkItems.Removed -= WorkItemRemoved;
            wi.Disposed -= WorkItemDisposed;

            WorkItemTreeNode node = GetTreeNode(wi);
            // Skips removal once the tree view is disposed, for example while the control itself
            // is being torn down.
            if (node != null && !node.TreeView.IsDisposed)
            {
                node.Remove();
            }
        }

        void WorkItemRemoved(object sender, DataEventArgs<WorkItem> e)
        {
            WorkItem wi = e.Data;
            RemoveWorkItem(wi);
        }

        void WorkItemActivated(object sender, EventArgs e)
        {
            Update((WorkItem)sender);
        }

        void WorkItemDeactivated(object sender, EventArgs e)
        {
            Update((WorkItem)sender);
        }

        void WorkItemIdChanged(object sender, DataEventArgs<string> e)
        {
            Update((WorkItem)sender);
        }

        /// <summary>
        /// Items with no node in the tree are ignored.
        /// </summary>
        void Update(WorkItem wi)
        {
            WorkItemTreeNode node = GetTreeNode(wi);
            if (node != null)
            {
                node.Update();
            }
        }

        /// <summary>
        /// Event handler that gets called when the selected node changes on the tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// This method is wired to the workItemTree.AfterSelect event from the 
        /// the control designer sheet. Watch the property node on the 
        /// WorkItemVisualizationDesigner.cs. Observer that the same rules apply when 
        /// you create event handlers manually for a control or a component.
        /// </remarks>
        void workItemTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes are only added through AddTreeNode, so every node is a WorkItemTreeNode.
            propertyGrid1.SelectedObject = ((WorkItemTreeNode)e.Node).WorkItem;
        }

        class WorkItemTreeNode : TreeNode
        {
            WorkItem workItem;

            public WorkItem WorkItem
            {
                get { return workItem; }
            }

            public WorkItemTreeNode(WorkItem wi)
            {
                workItem = wi;
                Update();
            }

            public void Update()
            {
                // Shows the runtime type name and ID; active items are painted yellow and all
                // others white.
                Text = string.Format("{0} - {1}", workItem.GetType().Name, workItem.ID);

                if (workItem.Status == WorkItemStatus.Active)
                {
                    BackColor = System.Drawing.Color.Yellow;
                }
                else
                {
                    BackColor = System.Drawing.Color.White;
                }
            }
        }
    }
}
