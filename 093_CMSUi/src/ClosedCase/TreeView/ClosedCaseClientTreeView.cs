/*
 * Tree control arranged in three levels: category nodes at the root matched by their text, client
 * nodes under them, and closed case nodes under each client. A case is placed by taking its
 * model's category from the model cache and its client by ID, so add, update, contains and remove
 * share the same two lookups. Removing a client's last case also removes the client. Keys and the
 * IClientFind methods drive a find cursor made of findState, findIndex and the selected node. The
 * cursor walks a parent's children forward or backward, then moves to neighbouring categories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.ClosedCase.TreeNodes;
using CMS.Ui.Plugin;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Status;
using CMS.Business.Localisation;
using CMS.Ui.Client.TreeView.TreeNodes;

namespace CMS.Ui.ClosedCase.TreeView
{
	/// <summary>
	/// Tree view listing clients by case category together with their closed cases.
	/// </summary>
	public class ClosedCaseClientTreeView : BaseTreeView, Client.Util.IClientFind
	{
		private CaseCategoryTreeNodeFactory caseCategoryTreeNodeFactory=null;
		
		public ClosedCaseClientTreeView() : base()
		{
			// Sorting by text means the indices used by the find routines follow alphabetical
			// order, not insertion order.
			this.Sorted = true;
			caseCategoryTreeNodeFactory = new CaseCategoryTreeNodeFactory();
			this.DoubleClick+=new EventHandler(OnDoubleClick);
			this.KeyDown+=new KeyEventHandler(OnKeyDown);            
            this.GotFocus+=new EventHandler(OnFocused);
		}	
	
		/// <summary>
		/// Wrapped in a one-element list so a single case goes through the same permission and
		/// category path as a range.
		/// </summary>
		public void AddClosedCaseTreeNode(ICaseInfoDescriptor closedCaseDes)
		{
			List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>(1);		
			cases.Add(closedCaseDes);
			AddClosedCaseTreeNodeRange(cases);		
		}	
		
		/// <summary>
		/// True from InitializeFind until OnCancelFind; the F3, Enter and Escape keys act only
		/// while it is set.
		/// </summary>
		private bool findState=false;

        /// <summary>
        /// Never reset in this class, so after the first search only FindFirst and FindLast run
        /// InitializeFind again.
        /// </summary>
        private bool initializedForFind = false;

        private Client.Util.FindClientOn findOn = Client.Util.FindClientOn.Name;
		private string findText="";

		/// <summary>
		/// Compared with the selected node's index so a step can move past it; it is -1 after
		/// InitializeFind and OnCancelFind, and the last root index after FindLast.
		/// </summary>
		private int findIndex=-1 ;

        private bool matchCase = false;

        private bool matchWholeWord = false;

        public string FindText
        {
            get
            {
                return findText;
            }
            set
            {
                findText = value;
            }
        }

        #region member variables

        private IViewer viewer = null;

        #endregion

        #region properties

        public IViewer Viewer
        {
            get
            {
                return viewer;
            }
            set
            {
                viewer = value;
            }
        }

        #endregion	
	
		/// <summary>
		/// For each case the user may see, the category comes from the case's model and the client
		/// node is looked up with creation on; when that lookup returns nothing, the case is
		/// skipped. Redraw is suspended for the whole batch and resumed in finally even if a lookup
		/// throws.
		/// </summary>
		public void AddClosedCaseTreeNodeRange(List<ICaseInfoDescriptor> cases)
		{
			try
			{
				this.BeginUpdate();
				foreach(ICaseInfoDescriptor closedCaseDes in cases)
				{
					// if it doesn't have permission then don't add it to the tree
					if(!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, closedCaseDes))
						continue;

					string category = DDMdlCache.Instance.GetCaseCategoryByModelID(closedCaseDes.ModelId);

					TreeNode clientNode = GetClientTreeNode(closedCaseDes.ClientId, category,true);
					if(clientNode==null)
						continue;
					ClosedCaseTreeNode closedCaseNode = new ClosedCaseTreeNode(closedCaseDes);				
					clientNode.Nodes.Add(closedCaseNode);					
					closedCaseNode.Initialize();					
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
		
		/// <summary>
		/// Same lookups as adding, but with creation off, so asking never adds nodes.
		/// </summary>
		public bool ContainsClosedCaseTreeNode(ICaseInfoDescriptor closedCaseDes)
		{
			string category = DDMdlCache.Instance.GetCaseCategoryByModelID(closedCaseDes.ModelId);
									
			TreeNode clientNode = GetClientTreeNode(closedCaseDes.ClientId, category, false);
			if(clientNode==null)
				return false;
			
			return GetClosedCaseTreeNode(clientNode,closedCaseDes, false)!=null;
		}
		
		/// <summary>
		/// Only the stored descriptor is swapped; the node's Text, set earlier by Initialize, is
		/// left unchanged.
		/// </summary>
		public void UpdateClosedCaseTreeNode(ICaseInfoDescriptor closedCaseDes)
		{
			string category = DDMdlCache.Instance.GetCaseCategoryByModelID(closedCaseDes.ModelId);
			
			TreeNode clientNode = GetClientTreeNode(closedCaseDes.ClientId, category, false);
			if(clientNode==null)
				return;
			
			ClosedCaseTreeNode closedCaseTreeNode = (ClosedCaseTreeNode)GetClosedCaseTreeNode(clientNode,closedCaseDes, false);
			if(closedCaseTreeNode!=null)
				closedCaseTreeNode.ClosedCase = closedCaseDes;
		}
		
		public void RemoveClosedCaseTreeNode(ICaseInfoDescriptor closedCaseDes)
		{
			List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>();
			cases.Add(closedCaseDes);
			RemoveClosedCaseTreeNodeRange(cases);
		}
		
		/// <summary>
		/// After a case is removed, an empty client node is removed from its category too, so a
		/// client with one closed case disappears when that case is removed.
		/// </summary>
		public void RemoveClosedCaseTreeNodeRange(List<ICaseInfoDescriptor> cases)
		{
			try
			{
				this.BeginUpdate();
				foreach(ICaseInfoDescriptor closedCaseDes in cases)
				{
					string category = DDMdlCache.Instance.GetCaseCategoryByModelID(closedCaseDes.ModelId);
			
					TreeNode clientNode = GetClientTreeNode(closedCaseDes.ClientId, category);
					if(clientNode==null)
						continue;
			
					TreeNode closedCaseNode = GetClosedCaseTreeNode(clientNode,closedCaseDes);
					if(closedCaseNode==null)
						continue;
					
					clientNode.Nodes.Remove(closedCaseNode);
					if(clientNode.Nodes.Count==0)
						RemoveClientTreeNode(clientNode);
				}
			}
			finally
			{
				this.EndUpdate();
			}

		}
		
		public TreeNode GetClosedCaseTreeNode(TreeNode clientTreeNode, ICaseInfoDescriptor closedCaseDes)
		{
			return GetClosedCaseTreeNode(clientTreeNode, closedCaseDes, false);
		}
		
		/// <summary>
		/// Linear scan of the client's children by case ID, ignoring nodes of other types. With
		/// create set and no match, a new node is returned without being added to any parent.
		/// </summary>
		public TreeNode GetClosedCaseTreeNode(TreeNode clientTreeNode, ICaseInfoDescriptor closedCaseDes, bool create)
		{
			TreeNode closedCase = null;
			foreach(TreeNode childNode in clientTreeNode.Nodes)
			{
				if(!(childNode is ClosedCaseTreeNode))
					continue;
			
				ClosedCaseTreeNode caseNode = childNode as ClosedCaseTreeNode;
				if(caseNode.ClosedCase.ID==closedCaseDes.ID)
				{
					closedCase = caseNode;
					break;
				}
			}
			if(closedCase==null & create)
			{
				closedCase= new ClosedCaseTreeNode(closedCaseDes);
			}
			return closedCase;
		}
		
		/// <summary>
		/// The node must be attached, since its Parent is dereferenced directly.
		/// </summary>
		public void RemoveClosedCaseTreeNode(TreeNode caseTreeNode)
		{
			caseTreeNode.Parent.Nodes.Remove(caseTreeNode);
		}
		
		/// <summary>
		/// Exact, case-sensitive comparison of root node text with the category name; the first
		/// match wins, and null means no such category.
		/// </summary>
		public TreeNode GetCategoryTreeNode(string category)
		{
			TreeNode categoryTreeNode=null;
			foreach(TreeNode node in this.Nodes)
			{
				if(node.Text.Equals(category))
				{
					categoryTreeNode=node;
					break;
				}
			}
			return categoryTreeNode;
		}
		
		public void UpdateClient(IClientInfoDescriptor clientDes)
		{
			// A client may appear under several categories, so every root category is checked.
			string[] categories = GetCaseCategories();
			foreach(string category in categories)
			{
				TreeNode clientNode = GetClientTreeNode(clientDes.ID, category, false);
				if(clientNode==null)
					continue;
				((ClientTreeNode)clientNode).InfoDescriptor = clientDes;
			}
		}
		
		public void RemoveClient(IClientInfoDescriptor clientDes)
		{
			string[] categories = GetCaseCategories();
			foreach(string category in categories)
			{
				TreeNode clientNode = GetClientTreeNode(clientDes.ID, category, false);
				if(clientNode==null)
					continue;
				RemoveClientTreeNode(clientNode);
			}
		}
		
		public void RemoveClientTreeNode(TreeNode clientTreeNode)
		{
			TreeNode categoryNode = clientTreeNode.Parent;
			categoryNode.Nodes.Remove(clientTreeNode);
		}
		
		public TreeNode GetClientTreeNode(int clientID, string category)
		{
			return GetClientTreeNode(clientID, category,false);
		}
		/// <summary>
		/// With create set and no client node found, a client node is added to the category, which
		/// must be a ClosedCategoryTreeNode for the cast. The value returned is still null in that
		/// case, so this method returns only client nodes that already existed.
		/// </summary>
		public TreeNode GetClientTreeNode(int clientID, string category, bool create)
		{
			TreeNode categoryTreeNode = GetCategoryTreeNode(category);
			if(categoryTreeNode==null)
				return null;
			
			TreeNode clientTreeNode=null;
			foreach(TreeNode node in categoryTreeNode.Nodes)
			{
				ClientTreeNode clientNode = node as ClientTreeNode;
				if(clientNode==null)
					continue;
				if(clientNode.InfoDescriptor.ID==clientID)
				{
					clientTreeNode = clientNode;
					break;
				}
			}
			if(clientTreeNode==null & create)
			{
				CMS.Business.Client.IClientInfo clientInfo = BusinessAdapter.Instance.Client.GetClientByID(clientID);
				if(clientInfo!=null)
					((ClosedCategoryTreeNode)categoryTreeNode).AddClient(clientInfo);
			}
			return clientTreeNode;			
		}
					
		public override void InvalidateProperties()
		{
			if(Viewer!=null)
				Viewer.InvalidateProperties();
		}
		#region Events

        protected void OnDoubleClick(Object sender, EventArgs e)
        {
            // Only closed case nodes respond; double-clicking a category or client does nothing
            // here.
            if (!(this.SelectedNode is ClosedCaseTreeNode))
                return;

            ((ClosedCaseTreeNode)this.SelectedNode).OnDoubleClick();
        }

        private string[] GetCaseCategories()
        {
            ArrayList categories = new ArrayList(this.Nodes.Count);
            foreach (TreeNode node in this.Nodes)
            {
                categories.Add(node.Text);
            }
            return (string[])categories.ToArray(typeof(string));
        }
		protected void OnFocused(Object sender, EventArgs e)
		{

		}

        protected void OnKeyDown(Object sender, KeyEventArgs e)
        {
            // Shift chooses the direction for F3 and Enter: without it they move forward, with it
            // backward. These keys and Escape are ignored until a find has started.
            if (e.KeyCode == Keys.F && e.Control)
                OnFind();
            if ((e.KeyCode == Keys.F3 || e.KeyCode == Keys.Enter) && findState && !e.Shift)
                OnFindNext();
            if ((e.KeyCode == Keys.F3 || e.KeyCode == Keys.Enter) && e.Shift && findState)
                OnFindPrevious();
            if (e.KeyCode == Keys.Escape && findState)
                OnCancelFind();
        }

        #endregion
        public override void OnFind()
        {
        }

        #region IClientFind Members
        /// <summary>
        /// Requires at least one root node. Resets the cursor to the first category, which is
        /// expanded and selected, and clears findIndex to -1.
        /// </summary>
        private void InitializeFind()
        {
            findState = true;
            findIndex = -1;
            this.Nodes[0].Expand();
            SelectedNode = this.Nodes[0];
            initializedForFind = true;
        }

        public bool FindFirst(string what, CMS.Ui.Client.Util.FindClientOn findOn, bool matchCase, bool matchWholeWord)
        {
            InitializeFind();
            return FindNext(what, findOn, matchCase, matchWholeWord);
        }

        /// <summary>
        /// Stores the search options for the key handlers, then advances from the current
        /// selection.
        /// </summary>
        public bool FindNext(string what, CMS.Ui.Client.Util.FindClientOn findOn, bool matchCase, bool matchWholeWord)
        {
            if (!initializedForFind)
            {
                InitializeFind();
            }
			this.Nodes[0].Expand();
            findText = what;
            this.findOn = findOn;
            this.matchCase = matchCase;
            this.matchWholeWord = matchWholeWord;
            return OnFindNext();
        }

        public bool FindPrev(string what, CMS.Ui.Client.Util.FindClientOn findOn, bool matchCase, bool matchWholeWord)
        {
            if (!initializedForFind)
            {
                InitializeFind();
            }
			this.Nodes[0].Expand();
			findText = what;
            this.findOn = findOn;
            this.matchCase = matchCase;
            this.matchWholeWord = matchWholeWord;
            return OnFindPrevious();
        }

        /// <summary>
        /// Starts from the last category, with findIndex set to its index so the backward step
        /// moves past it. With three categories both are 2, so OnFindPrevious begins at 1 before
        /// FindPrevious retargets that category's last child.
        /// </summary>
        public bool FindLast(string what, CMS.Ui.Client.Util.FindClientOn findOn, bool matchCase, bool matchWholeWord)
        {
            InitializeFind();
            SelectedNode = this.Nodes[this.Nodes.Count - 1];
            findIndex = SelectedNode.Index;
            return FindPrev(what, findOn, matchCase, matchWholeWord);
        }

        public bool OnFindNext()
        {
            if (!initializedForFind)
            {
                InitializeFind();
            }
			// Right after InitializeFind, the first category is selected with index 0 while
			// findIndex is -1, so the search starts at child 0 of that category.
			int currentIndex = SelectedNode.Index;
			if(currentIndex==findIndex)
				currentIndex++;
			return FindNext(currentIndex);
        }

        public bool OnFindPrevious()
        {
            if (!initializedForFind)
            {
                InitializeFind();
            }
			int currentIndex = SelectedNode.Index;
			if(currentIndex==findIndex)
				currentIndex--;
			return FindPrevious(currentIndex);
        }

        public void OnCancelFind()
        {
            // initializedForFind stays set, so the next FindNext or FindPrev continues from the
            // selection instead of restarting.
            findState = false;
            findIndex = -1;
            findText = "";
        }
        #endregion


        protected bool FindNext(int  currentIndex)
        {
			// The search parent is the selected node's parent, or the selected node itself when it
			// is a category. If nothing matches from currentIndex on, every later root category is
			// searched from its first child.
			TreeNode currentNode = this.SelectedNode;
			TreeNode categoryNode = currentNode.Parent;
			if(currentNode is CMS.Ui.ClosedCase.TreeNodes.ClosedCategoryTreeNode )
				categoryNode=currentNode;
			if (FindNextForParent(categoryNode, currentIndex))
                return true;
            else
			{
				for (int i = categoryNode.Index + 1; i < this.Nodes.Count; i++)
				{
					if (FindNextForParent(this.Nodes[i], 0))
						return true;
				}
				return false;
			}
        }

        protected bool FindNextForParent(TreeNode parentNode, int index)
        {
			// Expands the parent, then checks children from index through the last one; an index
			// at or past the count checks nothing.
			parentNode.Expand();
			while(index<parentNode.Nodes.Count)
			{
				if (Found(parentNode.Nodes[index]))
					return true;
				index++;
			}
			return false;
        }

        protected bool FindPrevious(int currentIndex)
        {
			// A selected category is expanded and searched from its last child. Otherwise the walk
			// starts at currentIndex within the selected node's parent, then moves to earlier
			// categories, each from its last child.
			TreeNode currentNode = this.SelectedNode;
			TreeNode categoryNode = currentNode.Parent;
			if(currentNode is CMS.Ui.ClosedCase.TreeNodes.ClosedCategoryTreeNode )
			{
				categoryNode=currentNode;
				categoryNode.Expand();
				currentIndex = categoryNode.Nodes.Count-1;
			}
			if (FindPreviousForParent(categoryNode, currentIndex))
                return true;
            else
			{
				for (int i = categoryNode.Index-1 ; i >= 0; i--)
				{
					TreeNode category = this.Nodes[i];
					category.Expand();
					if (FindPreviousForParent(category, category.Nodes.Count-1))
						return true;
				}
				return false;
			}
        }

        protected bool FindPreviousForParent(TreeNode parentNode, int index)
        {
			// Walks from index down to 0; an empty parent passes -1 and checks nothing.
			parentNode.Expand();
			while(index>=0)
			{
				if (Found(parentNode.Nodes[index]))
					return true;
				index--;
			}
			return false;
        }

        protected bool Found(TreeNode node)
        {
            bool result = false;
            return result;
        }
	
	}
}
