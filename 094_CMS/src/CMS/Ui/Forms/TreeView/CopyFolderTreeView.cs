/*
 * Builds a tree of clients, their cases and sub-cases, and those records' folders, so a user can
 * pick a target folder. InitializeData fills the root with one node per active client the
 * logged-on user may see. Deeper levels are filled lazily: each BaseTreeNode starts with a
 * placeholder child and is filled by Load, which OnBeforeExpand and the selection helpers call.
 * The SelectFolder and SelectAndExpandCase entries find a client node, load it, then find a case
 * node among its children or grandchildren. Finally they search the folder nodes depth-first by
 * folder ID.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;


namespace CMS.Ui.Forms.TreeView
{
  public class CopyFolderTreeView : BaseTreeView
  {
    /// <summary>
    /// Set only after InitializeData finishes its client loop without an exception.
    /// </summary>
    private bool initialized = false;

    #region Properties

    public bool IsInitialized
    {
      get { return initialized; }
    }

    public IFolderInfo SelectedFolder
    {
      get 
      {
          // Null when nothing is selected or the selected node's Tag is not an IFolderInfo.
          return (SelectedNode != null) ? SelectedNode.Tag as IFolderInfo : null;
      }
    }

    /// <summary>
    /// For a selected FolderTreeNode, climbs through FolderTreeNode parents to the top folder, then
    /// returns the Tag of that folder's parent, the client or case node. Returns null for
    /// non-folder selections.
    /// </summary>
    public IDDInfoDescriptor SelectedInfo
    {
        get
        {
            TreeNode selectedNode = SelectedNode;
            if (selectedNode == null) return null;
            if (!(selectedNode is FolderTreeNode)) return null;
            while (selectedNode.Parent is FolderTreeNode) selectedNode = selectedNode.Parent;
            return selectedNode.Parent.Tag as IDDInfoDescriptor;
        }
    }

    #endregion

    public CopyFolderTreeView()
      : base()
    {
      this.ImageList = CMSImageList.Instance.Icons;
      // Sorted makes nodes appear ordered by text as they are added.
      this.Sorted = true;
    }

    #region Given Initial Client Select Node

    public void SelectAndExpandCase(int fsId, int infoId)
    {
      ClientTreeNode clientTreeNode = FindClientTreeNode(fsId);
      if (clientTreeNode != null)
      {
        clientTreeNode.Load();
        // FindInfoTreeNode compares only the descriptor's ID, so this CaseInfoDescriptor exists
        // just to carry infoId; its other arguments do not affect the lookup.
        BaseTreeNode caseTreeNode = FindInfoTreeNode(clientTreeNode, new CaseInfoDescriptor(string.Empty, infoId, fsId, string.Empty, string.Empty, false));
        if (caseTreeNode != null)
        {
          caseTreeNode.Load();
          SelectedNode = caseTreeNode;
          SelectedNode.ExpandAll();
          SelectedNode.EnsureVisible();
        }
      }
    }

    public void SelectFolder(int fsId, int infoId, IFolderInfo folderInfo)
    {
      ClientTreeNode clientTreeNode = FindClientTreeNode(fsId);
      if (clientTreeNode != null)
      {
        clientTreeNode.Load();
        // Both the client's own folders and the matching case's folders are searched. A match in
        // the case search runs later and replaces any earlier selection.
        if (clientTreeNode.InfoId == infoId)
        {
          SelectFolder(folderInfo, clientTreeNode.Nodes);
        }
        BaseTreeNode caseTreeNode = FindInfoTreeNode(clientTreeNode, new CaseInfoDescriptor(string.Empty, infoId, fsId, string.Empty, string.Empty, false));
        if (caseTreeNode != null)
        {
          caseTreeNode.Load();

          SelectFolder(folderInfo, caseTreeNode.Nodes);
        }
      }
    }

    public void SelectFolder(IDDInfoDescriptor infoDes, IFolderInfo folderInfo)
    {
      ClientTreeNode clientTreeNode = null;
      // Client descriptors locate the client by their own ID and case descriptors by ClientId; any
      // other descriptor type returns without selecting.
      if (infoDes is IClientInfoDescriptor)
      {
        clientTreeNode = FindClientTreeNode(infoDes.ID);
        if (clientTreeNode == null) return;
        clientTreeNode.Load();
      }
      else if (infoDes is ICaseInfoDescriptor)
      {
        ICaseInfoDescriptor caseInfoDes = (infoDes as ICaseInfoDescriptor);
        clientTreeNode = FindClientTreeNode(caseInfoDes.ClientId);
        if (clientTreeNode == null)
        {
          CMSLogger.Logger.Warn(string.Format("Failed to find the corresponding Client for {0}", caseInfoDes.ClientId));
          return;
        }
        clientTreeNode.Load();
      }
      if (clientTreeNode == null) return;
      BaseTreeNode infoTreeNode = FindInfoTreeNode(clientTreeNode, infoDes);
      if (infoTreeNode == null)
      {
        CMSLogger.Logger.Warn(string.Format("Failed to find the corresponding Case for {0}", infoDes.ID));
        return;
      }
      infoTreeNode.Load();
      SelectFolder(folderInfo, infoTreeNode.Nodes);
    }

    private ClientTreeNode FindClientTreeNode(int clientID)
    {
      // The foreach casts every root node to ClientTreeNode, which holds because InitializeData
      // adds only ClientTreeNodes at the root.
      foreach (ClientTreeNode clientTreeNode in Nodes)
      {
        if (clientTreeNode.ClientId == clientID) return clientTreeNode;
      }
      return null;
    }

    /// <summary>
    /// Searches two levels by ID, the children and then their children. It calls Load on each child
    /// before scanning its children, so a lookup also fills those nodes.
    /// </summary>
    private BaseTreeNode FindInfoTreeNode(BaseTreeNode clientTreeNode, IDDInfoDescriptor infoDes)
    {
      foreach (BaseTreeNode caseTreeNode in clientTreeNode.Nodes)
      {
        if (caseTreeNode.InfoId == infoDes.ID) return caseTreeNode;

        caseTreeNode.Load();
        foreach (BaseTreeNode subCaseTreeNode in caseTreeNode.Nodes)
        {
          if (subCaseTreeNode.InfoId == infoDes.ID) return subCaseTreeNode;
        }
      }
      return null;
    }

    /// <summary>
    /// Depth-first search. A match returns only from the current level, so outer levels keep
    /// scanning their remaining siblings.
    /// </summary>
    private void SelectFolder(IFolderInfo folderInfo, TreeNodeCollection nodes)
    {
      if (folderInfo == null)
      {
        CMSLogger.Logger.Error("Folder info is null");
        return;
      }
      if (nodes == null)
      {
        CMSLogger.Logger.Error("TreeNodeCollection info is null");
        return;
      }

      foreach (TreeNode node in nodes)
      {
        if (node == null)
        {
          CMSLogger.Logger.Error("Node is null");
          continue;
        }

        if (node.Tag == null)
        {
          CMSLogger.Logger.Error("Node.TAG is null");
          continue;
        }

        // Non-folder tags are logged with the node's type and tag and then skipped, together with
        // their subtrees.
        if (node.Tag as IFolderInfo == null)
        {
          CMSLogger.Logger.Error("Node.TAG is not FolderInfo");
          CMSLogger.Logger.Error("Node.TAG = " + node.GetType().ToString() + " : " + node.Tag);
          continue;
        }

        if ((node.Tag as IFolderInfo).ID == folderInfo.ID)
        {
          SelectedNode = node;
          SelectedNode.ExpandAll();
          SelectedNode.EnsureVisible();
          return;
        }
        SelectFolder(folderInfo, node.Nodes);
      }  
    }

    public void InitializeData(IDDInfoDescriptor infoDes)
    {
      try
      {
        // BeginUpdate and EndUpdate in finally suppress redraws while the root nodes are added,
        // even on failure.
        BeginUpdate();
        Tag = infoDes;
        List<IClientInfoDescriptor> clientInfoDesList = BusinessAdapter.Instance.Client.GetActiveClientDescriptors();
        foreach (IClientInfoDescriptor clientDes in clientInfoDesList)
        {
          if (clientDes == null) continue;
          // Clients for which the logged-on user lacks permission never get a node.
          if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, clientDes)) continue;
          ClientTreeNode clientTreeNode = new ClientTreeNode(clientDes);
          Nodes.Add(clientTreeNode);
        }
        initialized = true;
      }
      catch (Exception x)
      {
        CMSLogger.Logger.Error(x);
        MessageBox.Show("Failed to load the Archive Folders", "Archive - Copy Document - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      finally
      {
        EndUpdate();
      }
    }

    /// <summary>
    /// The cast assumes every node that is expanded is a BaseTreeNode; Load runs before each
    /// expansion.
    /// </summary>
    protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
    {
      base.OnBeforeExpand(e);
      BaseTreeNode treeNode = e.Node as BaseTreeNode;
      treeNode.Load();
    }

    #endregion
  }

  public abstract class BaseTreeNode : TreeNode
  {
    /// <summary>
    /// Starts true but is set false in the constructor, once the placeholder child is added.
    /// </summary>
    protected bool loaded = true;

    public int InfoId
    {
        get
        {
            IDDInfoDescriptor infoDes = this.Tag as IDDInfoDescriptor;
            // Returns InfoBase.INVALID_ID when the Tag is not an IDDInfoDescriptor.
            return (infoDes == null) ? InfoBase.INVALID_ID : infoDes.ID;
        }
    }

    public BaseTreeNode()
      : base()
    {
      // The placeholder child gives the node an expand marker before its real children are loaded.
      Nodes.Add(new TreeNode("Blank"));
      loaded = false;
    }

    public abstract void Load();

    /// <summary>
    /// Adds one FolderTreeNode per root folder of InfoId and fills each subtree with _LoadFolders.
    /// A failure shows a message box naming the record, using the Tag's Name.
    /// </summary>
    protected void LoadFolders()
    {
      try
      {
        List<IFolderInfo> rootFolderInfoList = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(InfoId);
        foreach (IFolderInfo rootFolderInfo in rootFolderInfoList)
        {
          FolderTreeNode rootFolderTreeNode = new FolderTreeNode(rootFolderInfo);
          Nodes.Add(rootFolderTreeNode);
          _LoadFolders(rootFolderTreeNode, rootFolderInfoList);
        }
      }
      catch (Exception x)
      {
        MessageBox.Show("Failed to load the Archive Folders for the " + DomainManager.Instance.CaseSingular + " " + (Tag as IDDInfoDescriptor).Name + ". " + x.ToString(), DomainManager.Instance.Domain + " - Copy Document - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Makes one GetSubFolders call per folder node, recursively. Each level catches its own
    /// failure, so one broken subtree does not stop the loading of its siblings.
    /// </summary>
    protected void _LoadFolders(FolderTreeNode parentTreeNode, List<IFolderInfo> folders)
    {
      try
      {
        List<IFolderInfo> subFolderInfoList = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(parentTreeNode.Folder.ID);
        foreach (IFolderInfo subFolder in subFolderInfoList)
        {
          FolderTreeNode subTreeNode = new FolderTreeNode(subFolder);
          parentTreeNode.Nodes.Add(subTreeNode);
          _LoadFolders(subTreeNode, folders);
        }
      }
      catch (Exception x)
      {
        MessageBox.Show("Failed to load the Archive Folders for " + DomainManager.Instance.CaseSingular + " " + (Tag as IDDInfoDescriptor).Name + ". " + x.ToString(), DomainManager.Instance.Domain + " - Copy Document - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Matches on document.FolderID and takes only nodes whose exact type is FolderTreeNode, so
    /// subclasses are skipped. The first match in depth-first order wins.
    /// </summary>
    protected FolderTreeNode FindFolder(IDocumentInfo document)
    {
      foreach (BaseTreeNode treeNode in Nodes)
      {
        if (treeNode.GetType() == typeof(FolderTreeNode))
        {
          if ((treeNode as FolderTreeNode).Folder.ID == document.FolderID)
          {
            return treeNode as FolderTreeNode;
          }
          FolderTreeNode searchNode = FindFolder(treeNode, document);
          if (searchNode != null) return searchNode;
        }
      }
      return null;
    }

   
    protected FolderTreeNode FindFolder(BaseTreeNode treeNode, IDocumentInfo document)
    {
      // Every child must be a BaseTreeNode for the foreach cast to succeed.
      foreach (BaseTreeNode subTreeNode in treeNode.Nodes)
      {
        if (subTreeNode.GetType() == typeof(FolderTreeNode))
        {
          if ((subTreeNode as FolderTreeNode).Folder.ID == document.FolderID)
          {
            return subTreeNode as FolderTreeNode;
          }
          FolderTreeNode searchNode = FindFolder(subTreeNode, document);
          if (searchNode != null) return searchNode;
        }
      }
      return null;
    }
  }
}
