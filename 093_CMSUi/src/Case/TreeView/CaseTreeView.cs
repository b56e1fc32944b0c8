/*
 * Abstract base for case trees that keep one fixed top node at Nodes[0], with category nodes under
 * it and case instance nodes under each category. Adding a case checks the user's permission,
 * finds or creates the category node for the case's data-driven model through the category
 * factory, and then builds the case node with the instance factory. Removal climbs back up and
 * removes a category node once its last case is gone. An update finds or creates the case node,
 * replaces its descriptor and removes the node if permission has been lost. The constructor
 * doesn't add the top node, so it must exist before any of these methods reads Nodes[0].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Plugin;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven;
using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Case.TreeView
{
    public abstract class CaseTreeView : BaseTreeView
    {
        private CaseCategoryTreeNodeFactory caseCategoryTreeNodeFactory = null;
        private CaseInstanceTreeNodeFactory caseInstanceTreeNodeFactory = null;

        public CaseTreeView()
        {
            this.Sorted = true;
            caseCategoryTreeNodeFactory = new CaseCategoryTreeNodeFactory();
            caseInstanceTreeNodeFactory = CaseInstanceTreeNodeFactory.Instance;
            // Double-clicks are handed to the selected InfoTreeNode through OnDoubleClick below.
            this.DoubleClick += new EventHandler(OnDoubleClick);
        }
        #region Case Instance
        public void AddCaseInstanceTreeNode(ICaseInfoDescriptor caseDes)
        {
            List<ICaseInfoDescriptor> caseDesList = new List<ICaseInfoDescriptor>(1);
            caseDesList.Add(caseDes);
            this.AddCaseInstanceTreeNodeRange(caseDesList);
        }
        /// <summary>
        /// Adding doesn't call BeginUpdate, so the control may repaint after each node. Cases the
        /// user has no permission for are skipped, and so are cases whose category node can't be
        /// found or created.
        /// </summary>
        public void AddCaseInstanceTreeNodeRange(List<ICaseInfoDescriptor> cases)
        {
            foreach(ICaseInfoDescriptor caseDes in cases)
            {
                int userId = Authentication.Instance.LoggedOnUser.ID;
                if(!BusinessAdapter.Instance.Security.HasPermission(userId, caseDes))
                    continue;
                IDataDrivenCaseModel dataModel = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;
                // Passing true lets a category node be created on first use. If the factory
                // returns null, a missing plugin is logged and the case is skipped.
                TreeNode categoryTreeNode = GetCaseCategoryTreeNode(dataModel.Category, true);
                if(categoryTreeNode == null)
                    continue;
                TreeNode newTreeNode = caseInstanceTreeNodeFactory.Create(categoryTreeNode, caseDes);
            }
        }
        public void RemoveCaseInstanceTreeNode(ICaseInfoDescriptor caseDes)
        {
            List<ICaseInfoDescriptor> caseDesList = new List<ICaseInfoDescriptor>(1);
            caseDesList.Add(caseDes);
            this.RemoveCaseInstanceTreeNodeRange(caseDesList);
        }
        public void RemoveCaseInstanceTreeNodeRange(List<ICaseInfoDescriptor> cases)
        {
            try
            {
                this.BeginUpdate();
                foreach(ICaseInfoDescriptor caseDes in cases)
                {
                    IDataDrivenCaseModel dataModel = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;
                    string caseCategory = dataModel.Category;
                    TreeNode categoryTreeNode = GetCaseCategoryTreeNode(caseCategory);
                    if(categoryTreeNode == null)
                        continue;
                    TreeNode caseTreeNode = GetCaseInstanceTreeNode(categoryTreeNode, caseDes);
                    if(caseTreeNode == null)
                        continue;
                    categoryTreeNode.Nodes.Remove(caseTreeNode);
                    // Removing the last case removes its category node. Removing the last category
                    // then keeps the top-level root node in place (see RemoveCaseCategoryTreeNode).
                    if(categoryTreeNode.Nodes.Count == 0)
                    {
                        RemoveCaseCategoryTreeNode(categoryTreeNode);
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Unlike adding, this never creates a category node, so an update for a category that
        /// isn't shown yet is ignored. Within an existing category, a missing case node is created
        /// without a permission check and then removed again if the user lacks permission.
        /// </summary>
        public void UpdateCaseInstanceTreeNode(ICaseInfoDescriptor caseDes)
        {
            IDataDrivenCaseModel dataModel = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;
            string category = dataModel.Category;
            TreeNode categoryTreeNode = GetCaseCategoryTreeNode(category);
            if(categoryTreeNode == null)
                return;
            
            CaseInstanceTreeNode caseTreeNode = (CaseInstanceTreeNode) GetCaseInstanceTreeNode(categoryTreeNode, caseDes, true);
            
            if(caseTreeNode == null)
                return;
            if(caseTreeNode is DataDrivenInstanceTreeNode)
                ((DataDrivenInstanceTreeNode)caseTreeNode).MenusInitialised = false;
            caseTreeNode.InfoDescriptor = caseDes;
            int userId = Authentication.Instance.LoggedOnUser.ID;
            if(!BusinessAdapter.Instance.Security.HasPermission(userId, caseDes))
            {
                this.RemoveCaseInstanceTreeNode(caseDes);
                return;
            }
        }
        public TreeNode GetCaseInstanceTreeNode(TreeNode categoryTreeNode, ICaseInfoDescriptor caseDes)
        {
            return GetCaseInstanceTreeNode(categoryTreeNode, caseDes, false);
        }

        /// <summary>
        /// Searches only the direct children of categoryTreeNode by descriptor ID. If create is set
        /// and nothing matches, the factory builds a node regardless of the user's permissions.
        /// </summary>
        public TreeNode GetCaseInstanceTreeNode(TreeNode categoryTreeNode, ICaseInfoDescriptor caseDes, bool create)
        {
            TreeNode caseTreeNode = null;
            foreach(TreeNode caseTn in categoryTreeNode.Nodes)
            {
                CaseInstanceTreeNode tn = caseTn as CaseInstanceTreeNode;
                if(tn == null)
                    continue;
                if(tn.InfoDescriptor.ID == caseDes.ID)
                {
                    caseTreeNode = tn;
                    break;
                }
            }
            if(caseTreeNode == null & create)
            {
                caseTreeNode = caseInstanceTreeNodeFactory.Create(categoryTreeNode, caseDes);
            }
            return caseTreeNode;
        }
        #endregion
        #region Category
        public TreeNode GetCaseCategoryTreeNode(string category)
        {
            return GetCaseCategoryTreeNode(category, false);
        }

        /// <summary>
        /// Category texts are compared ignoring case, so "Legal" and "legal" share one node. Only
        /// the children of the first top-level node are searched, and new categories are added
        /// there.
        /// </summary>
        public TreeNode GetCaseCategoryTreeNode(string category, bool create)
        {
            TreeNode categoryTreeNode = null;
            foreach(TreeNode node in base.Nodes[0].Nodes)
            {
                if(CaseInsensitiveComparer.Default.Compare(node.Text, category) == 0)
                {
                    categoryTreeNode = node;
                    break;
                }
            }
            if(categoryTreeNode == null & create)
            {
                categoryTreeNode = caseCategoryTreeNodeFactory.Create(base.Nodes[0], category);
                if(categoryTreeNode == null)
                {
                    CMSLogger.Logger.Warn(category + " Plugin not installed.");
                    return null;
                }
            }
            return categoryTreeNode;
        }
        /// <summary>
        /// Detaches the category node. If that leaves the top node empty, the top node is passed to
        /// RemoveCaseTreeNode.
        /// </summary>
        public void RemoveCaseCategoryTreeNode(TreeNode categoryTreeNode)
        {
            TreeNode caseTreeNode = categoryTreeNode.Parent;
            caseTreeNode.Nodes.Remove(categoryTreeNode);
            if(caseTreeNode.Nodes.Count == 0)
            {
                RemoveCaseTreeNode(caseTreeNode);
            }
        }
        #endregion
        public void RemoveCaseTreeNode(TreeNode caseTreeNode)
        {
            // A top-level node has no Parent, so the node at Nodes[0] stays in place;
            // GetCaseCategoryTreeNode depends on it being there.
            if(caseTreeNode.Parent != null)
                caseTreeNode.Parent.Nodes.Remove(caseTreeNode);     
        }
        protected void OnDoubleClick(Object sender, EventArgs e)
        {
            // Nothing happens when no node is selected or the selection isn't an InfoTreeNode.
            InfoTreeNode tn = this.SelectedNode as InfoTreeNode;
            if(tn == null)
                return;
            tn.OnDoubleClick();
        }
    }
}
