/*
 * Shows attribute models in a tree built from dot-separated keys: "a.b.c" becomes folder nodes a
 * and b with a leaf AttributeTreeNode c that holds the full key and the model. Setting
 * AttributeModels clears the tree and rebuilds its nodes and this control's dictionary from the
 * entries that have a UI control class name. Folder names are matched ignoring case, so keys whose
 * prefixes differ only in case share folders. A double-click or Return on a leaf raises
 * AttributeSelected with its full key and model; folder nodes raise nothing.
 */
namespace CMS.Ui.Reports.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
	using CMS.Business;
	using CMS.Business.DataDriven;
    using CMS.Ui.Forms;

    public class ModelAttributesTreeView : UserControl
    {
		public delegate void AttributeSelectedHandler(string name, IDataDrivenAttributeModel attribute);		
		[field: NonSerialized]
		public event AttributeSelectedHandler AttributeSelected;

		private BaseTreeView innerTreeView;
		private IContainer components = null;

		/// <summary>
		/// This is the leaf node type. Its text is the last key segment, and it also keeps the full
		/// key and the model, which folder nodes lack.
		/// </summary>
		public class AttributeTreeNode : TreeNode
		{
			private string title = string.Empty;
			private string attributeKey = string.Empty;
			private IDataDrivenAttributeModel attributeModel = null;

			public AttributeTreeNode(string title, string attributeKey, IDataDrivenAttributeModel attributeModel) 
			{
				Text = Title = title;
				this.attributeKey = attributeKey;
				this.attributeModel = attributeModel;
				ImageIndex = SelectedImageIndex = -1;
			}

			#region Public Properties
			public string Title
			{
				get { return title; }
				set { title = value; }
			}

			public string AttributeKey
			{
				get { return attributeKey; }
				set { attributeKey = value; }
			}

			public IDataDrivenAttributeModel AttributeModel
			{
				get { return attributeModel; }
				set { attributeModel = value; }
			}

			#endregion
		}

        /// <summary>
        /// Maps each leaf node to its full key. Entries are added in Add and emptied only by Clear;
        /// Remove leaves them in place.
        /// </summary>
        private Dictionary<System.Windows.Forms.TreeNode, string > nodesToKeys = new Dictionary<System.Windows.Forms.TreeNode, string>();

		#region Public Properties
		public Dictionary<string, IDataDrivenAttributeModel> AttributeModels
        {
            get => attributeModels;
            set
            {
                this.Clear();

                attributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
                foreach (string name in value.Keys)
				{
                    IDataDrivenAttributeModel attributeModel = value[name];
                    // Skipped entries get neither a node nor a dictionary entry. Entries that Add
                    // ignores as duplicates are still stored in the dictionary.
                    if ((attributeModel == null) || (attributeModel.UiControl == null) || string.IsNullOrEmpty(attributeModel.UiControl.ClassName))
                        continue;

                    Add(name, attributeModel);
					attributeModels[name] = attributeModel;
				}
			}
		}
		/// <summary>
		/// Stays null until AttributeModels is first set.
		/// </summary>
		private Dictionary<string, IDataDrivenAttributeModel> attributeModels = null;

		#endregion

		public ModelAttributesTreeView()
        {
            InitializeComponent();

			CustomInitializeComponent();
		}

        //*****************************************************************************
        //
        // <summary>
        // Initializes new Controls that could not be put into the designer.
        // </summary>
        //
        //*****************************************************************************
        private void CustomInitializeComponent()
        {
			//------------------------------------------------------------
			// tree view of the attributes
			//
			innerTreeView.MultiSelect = false;
			innerTreeView.HideSelection = false;
			innerTreeView.FullRowSelect = true;
			innerTreeView.TreeViewNodeSorter = new TreeNodeNaturalComparer();
			innerTreeView.DoubleClick += this.OnAttributeSelected;
			innerTreeView.KeyDown += this.OnAttributeKeyDown;
			innerTreeView.ImageList = null;

		}

		#region Public Methods

		//*****************************************************************************
		//
		// <summary>
		// Clears the tree view
		// </summary>
		//
		//*****************************************************************************
		public void Clear()
		{
			innerTreeView.Nodes.Clear();
            nodesToKeys.Clear();
		}
		//*****************************************************************************
		//
		// <summary>
		// Add the model attribute to the tree view
		// </summary>
		//
		//*****************************************************************************
		public void Add(string key, IDataDrivenAttributeModel attribute)
		{
            // The key is skipped when its full path already resolves, whether the path ends at a
            // leaf or at a folder. For example, after adding "a.b", Add("a") returns here because
            // folder "a" exists.
            if (this.Contains(key))
                return;

			string[] keys = key.Split('.');
			TreeNode node = null;
			// Walks every segment except the last, creating any missing folders. For example,
			// Add("x.y.z") on an empty tree creates "x" at the root and "y" under it, then puts
			// leaf "z" under "y".
			for (int icounter = 0; icounter < keys.Length - 1; icounter++)
			{
				node = GetNode(node != null ? node.Nodes : innerTreeView.Nodes, keys[icounter], true);
				if (node == null)
					break;
			}

			// For a key without dots the loop does not run, node stays null, and the leaf goes to
			// the root.
			TreeNode treeNode = new AttributeTreeNode(keys[keys.Length-1], key, attribute);
			// The model is also set as the Tag, because Selected and SetSelectedNode read Tag.
			treeNode.Tag = attribute;

			if (node == null)
				innerTreeView.Nodes.Add(treeNode);
			else
				node.Nodes.Add(treeNode);

            nodesToKeys[treeNode] = key;
		}
		//*****************************************************************************
		//
		// <summary>
		// Remove the model attribute from the tree view
		// </summary>
		//
		//*****************************************************************************
		public void Remove(string key, IDataDrivenAttributeModel attribute)
		{
			// Follows every segment without creating nodes, matching names ignoring case, and
			// removes whatever node sits at the full path. Removing a folder removes its whole
			// subtree, and parent folders left empty stay in the tree.
			string[] keys = key.Split('.');
			TreeNode node = null;
			for (int icounter = 0; icounter < keys.Length; icounter++)
			{
				node = GetNode(node != null ? node.Nodes : innerTreeView.Nodes, keys[icounter], false);
				if (node == null)
					break;
			}

			if (node != null)
				node.Remove();
		}

		public bool Contains(string key)
		{
			// Split always yields at least one segment, so the check below fails only when a
			// segment is not found.
			string[] keys = key.Split('.');
			TreeNode node = null;
			for (int icounter = 0; icounter < keys.Length; icounter++)
			{
				node = GetNode(node != null ? node.Nodes : innerTreeView.Nodes, keys[icounter], false);
				if (node == null)
					return false;
			}

			return node != null;
		}

		/// <summary>
		/// Searches depth-first, parents before children, and compares Tag by reference. It selects
		/// and scrolls to the first match, and returns true so that the recursion stops.
		/// </summary>
		private bool SetSelectedNode(IDataDrivenAttributeModel attribute, TreeNodeCollection collection)
		{
			foreach (TreeNode node in collection)
			{
				if (node.Tag == attribute)
				{
					innerTreeView.SelectedNode = node;
					innerTreeView.SelectedNode.EnsureVisible();
					return true;
				}

				if (SetSelectedNode(attribute, node.Nodes))
					return true;
			}
			return false;
		}

		//*****************************************************************************
		//
		// <summary>
        // Finds the node in the given node list, and optionally creates it if not found.
		// </summary>
		//
		//*****************************************************************************
		public TreeNode GetNode(TreeNodeCollection nodes, string nodeName, bool create = true)
		{
			// The first child whose text matches ignoring case is returned.
			foreach (TreeNode node in nodes)
            {
                if (string.Compare(node.Text, nodeName, true) == 0)
					return node;
            }

            if (!create)
                return null;

            // A new node is appended as a plain TreeNode with a null Tag, which marks it as a
            // folder for the rest of this control.
            TreeNode newNode = nodes.Add(nodeName);
			if (newNode != null)
                newNode.ImageIndex = newNode.SelectedImageIndex = -1;

            return newNode;
		}

		#endregion
		#region Event Handlers

		//*****************************************************************************
		//
		// <summary>
		// Event handler for on attribute selected event
		// </summary>
		//
		//*****************************************************************************
		private void OnAttributeSelected(object sender, EventArgs e)
		{
			// Folder nodes fail this cast, so activating them raises no event.
			AttributeTreeNode node = innerTreeView.SelectedNode as AttributeTreeNode;
			if ((node == null) || (AttributeSelected == null))
				return;

			AttributeSelected(node.AttributeKey, node.AttributeModel);
		}

		//*****************************************************************************
		//
		// <summary>
		// Event handler for key down by key
		// </summary>
		//
		//*****************************************************************************
		private void OnAttributeKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				OnAttributeSelected(sender, EventArgs.Empty);
		}
		#endregion

        #region Public Properties

        //*****************************************************************************
        //
        // <summary>
        // Get/Set the selected attribute
        // </summary>
        //
        //*****************************************************************************
        public IDataDrivenAttributeModel Selected
        {
            get
            {
                // Returns a model only when exactly one node is selected and its Tag is a model; a
                // folder gives null.
                return (innerTreeView.SelectedNodes.Count == 1) ? innerTreeView.SelectedNodes[0].Tag as IDataDrivenAttributeModel : null;
            }
            set
            {
                // If nothing matches, the selection is unchanged. A null value matches the first
                // node whose Tag is null, such as a folder.
                this.SetSelectedNode(value, innerTreeView.Nodes);
            }
        }

		//*****************************************************************************
		//
		// <summary>
		// Gets the key of the selected attribute
		// </summary>
		//
		//*****************************************************************************
		public string SelectedKey
		{
			get
			{
				// Returns the full key of a selected leaf, and an empty string for a folder or
				// when nothing is selected.
				return (innerTreeView.SelectedNode is AttributeTreeNode) ? (innerTreeView.SelectedNode as AttributeTreeNode).AttributeKey : String.Empty;
			}
		}

        #endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.innerTreeView = new BaseTreeView();
			this.SuspendLayout();
			// 
			// innerTreeView
			// 
			this.innerTreeView.Dock = DockStyle.Fill;
			this.innerTreeView.Location = new Point(0, 0);
			this.innerTreeView.Name = "innerTreeView";
			this.innerTreeView.Size = new Size(270, 388);
			this.innerTreeView.TabIndex = 0;
			// 
			// ModelAttributesTreeView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.innerTreeView);
			this.Name = "ModelAttributesTreeView";
			this.Size = new Size(270, 388);
			this.ResumeLayout(false);
		}

		#endregion
    }

}
