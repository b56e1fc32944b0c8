namespace CMS.Ui.DataDriven.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CMS.Ui.Forms;

    /// <summary>
    /// Custom implementation of the TreeView Control, which gets used in the chooser form.
    /// </summary>
    public class ContactTreeView : BaseTreeView
    {
        #region Constructor and Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ContactTreeView()
        {
            
        }
        #endregion // Constructor and Destructor

        #region Event Handlers
		/// <summary>
		/// Adds all the Contact Categories and associated ContactFolders
		/// </summary>
		public void InitializeData()
		{
			// An empty filter, like null, loads every category.
			LoadContactCategories(new List<string>());
		}

		/// <summary>
		/// Adds all the Contact Categories and associated ContactFolders if they are the categories specified
		/// </summary>
		public void InitializeData(List<string> categories)
		{
			LoadContactCategories(categories);
		}

        [field:NonSerialized]
        public event TreeViewEventHandler NodeAdded;
        #endregion // Event Handlers

        #region Public Implementation
        public CMS.Business.DataDriven.IDataDrivenInfo SelectedContact
        {
            get 
            {
                Ui.Controls.Contact.TreeNodes.ContactTreeNode node = this.SelectedNode as Ui.Controls.Contact.TreeNodes.ContactTreeNode;

                if (node == null)
                {
                    return null;
                }

                // Returns null if the contact was deleted after the tree was loaded.
                return (CMS.Business.DataDriven.EntityUtil.Instance.Session.FindByPrimaryKey(node.Contact.ModelId, node.Contact.ID));
            }
        }

        /// <summary>
        /// External add method so that the event can get executed properly
        /// </summary>
        /// <param name="collection">Tree node collection</param>
        /// <param name="child">Child node</param>
        public void AddNode(TreeNodeCollection collection, TreeNode child)
        {
            // The node is added before NodeAdded is raised, so handlers can read its Parent and
            // add children to it.
            collection.Add(child);
            if (NodeAdded != null)
            {
                NodeAdded(this, new TreeViewEventArgs(child));
            }
        }

        #endregion Public Implementation

        #region Public Categories Methods
		/// <summary>
		/// Loads a list of Contact Categories and Contact Folders with contact viewer meta data
		/// </summary>
		private void LoadContactCategories( List<string> categories )
        {
			try
            {
                this.BeginUpdate();
                this.Nodes.Clear();

                // Categories always sit under this single root at Nodes[0], which other members
                // index directly.
                this.Nodes.Add(new Ui.Controls.Contact.TreeNodes.ContactRootTreeNode(this));
                System.Collections.ArrayList contactCategories = CMS.Business.Util.IteratorUtil.GetAllAndRelease (CMS.Ui.Util.BusinessAdapter.Instance.ContactCategory.GetAllContactCategorys());

                foreach (CMS.Business.Contact.ContactCategoryInfo info in contactCategories)
				{
					// If a category filter has been specified. Only add the category if it is specified in the filter.
					if (categories != null && categories.Count > 0)
					{
						bool bFound = false;
						foreach (string cat in categories)
						{
							// Category names are matched case-insensitively.
							if (String.Compare(cat, info.Name, true) == 0)
							{
								bFound = true;
								break;
							}
						}
						if (!bFound)
						{
							continue;
						}	
					}

					CMS.Ui.Controls.Contact.TreeNodes.CategoryTreeNode categoryNode = new Ui.Controls.Contact.TreeNodes.CategoryTreeNode(info, this);
                    this.Nodes[0].Nodes.Add(categoryNode);
				}
                // EndUpdate is skipped if loading throws, which leaves the tree's updating
                // suspended.
                this.EndUpdate();
                // Bulk load the information now
                if (this.InvokeRequired)
                {
                    // Folder placeholders are added on the UI thread when this runs from another
                    // thread.
                    this.Invoke(new Action<System.Collections.ArrayList>(ThreadSafeLoadCategoryFolders), new object[] { contactCategories });
                }
                else
                {
                    ThreadSafeLoadCategoryFolders(contactCategories);
                }

            }
			catch(Exception e)
			{
		        CMS.Business.Util.CMSLogger.Logger.Error(e);
				
				System.Windows.Forms.MessageBox.Show("Failed to load the Contact Viewer due to: " + e.Message, CMS.Business.Domain.DomainManager.Instance.Domain + " Contact Viewer", 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// Loads the category folders threadsafe
        /// </summary>
        /// <param name="contactCategories">contact categories from the database</param>
        private void ThreadSafeLoadCategoryFolders(System.Collections.ArrayList contactCategories)
        {
            List<int> categoryIDs = new List<int>(contactCategories.Count);
            foreach (CMS.Business.Contact.IContactCategoryInfo categoryInfo in contactCategories)
            {
                categoryIDs.Add(categoryInfo.ID);
            }

            // One bulk query finds which categories have children, instead of one query per
            // category.
            List<int> categoryIdsWithChildren = CMS.Business.Contact.ContactCategoryMgmtSessionSingleton.Session.GetCategoriesWithChildren(categoryIDs);
            foreach (int categoryId in categoryIdsWithChildren)
            {
                CMS.Ui.Controls.Contact.TreeNodes.CategoryTreeNode categoryNode = CMS.Ui.Controls.Contact.Viewers.ContactViewerUtil.GetCategoryTreeNode(this.Nodes[0], categoryId);
                // Categories removed by the name filter have no node and are skipped.
                if (categoryNode != null)
                {
                    // Add a fake child node, for the expansion
                    categoryNode.Nodes.Add("Loading...");
                }
            }
        }

        /// <summary>
        /// Expands the given categories
        /// </summary>
        /// <param name="categories">cateogires that need expanded</param>
        public void ExpandCategories(List<string> categories)
        {
            // Get the first category node.
            TreeNode node = this.Nodes[0];
            // Nodes[0] throws when the tree is empty, rather than returning null.
            if (node == null)
            {
                return;
            }

            // Expand this node.
            node.Expand();
            // The match is not reset between categories, so an unmatched name expands the previous
            // match again.
            TreeNode next = null;

            foreach (string category in categories)
            {
                // Search all the nodes for the category name.
                foreach (TreeNode child in node.Nodes)
                {
                    if (String.Compare(child.Text, category, true) == 0)
                    {
                        next = child;
                        break;
                    }
                }

                // If found, expand it.
                if (next != null)
                {
                    next.Expand();
                }

            }
        }
       	#endregion // Public Methods

        #region Event Handlers

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // When the nodes are expanded, their children are loaded.
            base.OnBeforeExpand(e);
            try
            {
                CMS.Ui.Controls.Contact.TreeNodes.ContactBaseTreeNode contactTreeNode = e.Node as CMS.Ui.Controls.Contact.TreeNodes.ContactBaseTreeNode;
                // Only contact-tree nodes load their children lazily. Other nodes expand as they
                // are.
                if (contactTreeNode == null) return;
                contactTreeNode.Load();
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }
        #endregion
    }
}
