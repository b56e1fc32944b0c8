/*
 * Tree nodes for data-driven cases, plus a per-model upgradeability cache.
 * DataDrivenInstanceTreeNode labels itself from its case descriptor and picks an icon from the
 * model. When the case has related children, it adds an empty placeholder so it can be expanded.
 * Load replaces the placeholder with two kinds of node: archive folders, when the view is a
 * ClientCaseTreeView showing them, and open child cases the user may see. Each is added through
 * TreeView.Invoke, so the add runs on the control's thread. DataDrivenCaseSearchInstanceTreeNode
 * loads the same way but skips Initialize. DDTreeNodeCache remembers each model's upgradeability
 * by category and instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Case.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Util;
using CMS.Business.Case;
using CMS.Ui.Client.TreeView;
using CMS.Business.Security;
using CMS.Business.Doc.Folder;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Business.Client;
using CMS.Ui.Plugin;

namespace CMS.Ui.DataDriven.TreeNodes
{
  public class DataDrivenInstanceTreeNode : CaseInstanceTreeNode
  {
    /// <summary>
    /// Both keys hold the same value, and DataDrivenInstanceTreeNodePlugin reports them.
    /// </summary>
    public static string CATEGORY = "DataDriven";
    public static string INSTANCE = "DataDriven";

    /// <summary>
    /// The view passed at construction. Load uses it to add child cases and passes it on to each
    /// child; folder adds go through the inherited TreeView property.
    /// </summary>
    private TreeView treeView = null;
    /// <summary>
    /// Setting this to false makes the next MenuCommands read rebuild the commands.
    /// </summary>
    private bool menusInitialised = false;

    public bool MenusInitialised
    {
      get { return menusInitialised; }
      set { menusInitialised = value; }
    }

    public string Category
    {
      get { return ((DDMdlCache.Instance.GetModel(InfoDescriptor.ModelId)) as IDataDrivenCaseModel).Category; }
    }

    public string Instance
    {
      get { return ((DDMdlCache.Instance.GetModel(InfoDescriptor.ModelId)) as IDataDrivenCaseModel).Instance; }
    }

    public DataDrivenInstanceTreeNode(TreeView treeView, ICaseInfoDescriptor caseDes) : base()
    {
      // A null descriptor is rejected at once, since every later step reads it.
      if (caseDes == null)
        throw new ArgumentException();

      InfoDescriptor = caseDes;
      this.treeView = treeView;
      // This is the default case image; Initialize swaps it for the model's icon when the model
      // names one.
      this.SelectedImageIndex = this.ImageIndex = Ui.Images.CMSImageList.Instance.Case;
    }

    #region CaseInstanceTreeNode Members 

    public override void Initialize()
    {
      // The text is set before the model lookup. A node whose model is missing therefore still
      // shows its name, but keeps the default image and gets no placeholder.
      this.Text = this.InfoDescriptor.Name;
      IDataDrivenCaseModel model = DDMdlCache.Instance.GetModel<IDataDrivenCaseModel>(this.InfoDescriptor.ModelId);
      if (model == null) return;
      if (model.Attributes.ContainsKey("icon"))
      {
        string icon = model.Attributes["icon"];
        SelectedImageIndex = this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.GetDataDrivenIcon(icon);
      }

      // The empty child only produces an expand marker. Load clears Nodes before filling them,
      // which removes it.
      if (BusinessAdapter.Instance.Relationship.GetChildCount(this.InfoDescriptor.ID) > 0)
      {
        this.Nodes.Add(new TreeNode());
      }
    }

    public override void Load()
    {
      // loaded is inherited; once it is set, a repeated expansion does not rebuild the children.
      if (loaded) return;
      Nodes.Clear();

      ArrayList results;

      // Add folders to the list if configured.
      if (TreeView is ClientCaseTreeView)
      {
        var view = TreeView as ClientCaseTreeView;
        if (view.DisplayArchiveFolders)
        {
          List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(CaseDescriptor.ID);
          foreach (IFolderInfo folder in folders)
          {
            FolderTreeNode folderTreeNode = new FolderTreeNode(CaseDescriptor, folder, true);
            LoadChildFolders(folderTreeNode);
            // Invoke takes its arguments as a params array, so the pair is wrapped once more; the
            // inner array arrives as ThreadSafeAddNode's single object[] parameter. Invoke waits
            // until the add has run.
            TreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode), new object[] { new object[] { this, folderTreeNode } });
          }
        }
      }
      results = new ArrayList();
      if (InfoDescriptor != null)
      {
        // The related child IDs come back as an ArrayList and are unboxed as int in the loop.
        results = BusinessAdapter.Instance.Relationship.GetChildIds(InfoDescriptor.ID);
      }
      else
      {
        results = BusinessAdapter.Instance.Relationship.GetChildIds(InfoDescriptor.ID);
      }
      foreach (int id in results)
      {
        ICaseInfoDescriptor ddCaseDes = BusinessAdapter.Instance.Case.GetCaseDescriptorById(id);
        // Missing or closed cases are left out of the tree.
        if (ddCaseDes == null || ddCaseDes.Closed)
          continue;

        // Cases the logged-on user has no permission for are skipped without notice.
        if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, ddCaseDes))
        {
          continue;
        }

        DataDrivenInstanceTreeNode node = new DataDrivenInstanceTreeNode(treeView, ddCaseDes);
        node.InfoDescriptor = ddCaseDes;
        // Initialize sets the child's text, icon and placeholder; only nodes reporting IsValid are
        // added.
        node.Initialize();
        if (node.IsValid)
        {
          treeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode), new object[] { new object[] { this, node } });

          if ((TreeView is ClientCaseTreeView))
          {
            var view = TreeView as ClientCaseTreeView;
            if (view.DisplayArchiveFolders)
            {
              // Add child folders to the case...
              List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(node.CaseDescriptor.ID);
              foreach (IFolderInfo folder in folders)
              {
                IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(node.CaseDescriptor.ClientId);
                FolderTreeNode folderTreeNode = new FolderTreeNode(node.CaseDescriptor, folder, true);
                LoadChildFolders(folderTreeNode);
                // node.TreeView is used here because the child was attached just above, so its
                // folders go through the same view.
                node.TreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode), new object[] { new object[] { node, folderTreeNode } });
              }
            }
          }
        }
      }
      base.Load();
    }

    public override ArrayList MenuCommands
    {
      get
      {
        // The first read builds the commands for this case, passing an empty second argument, and
        // caches them; later reads return the same list.
        if (menusInitialised)
        {
          return menuCommands;
        }
        else
        {
          menuCommands = CaseMenuFactory.ConstructMenuCommands(CaseDescriptor, string.Empty);
          menusInitialised = true;
          return menuCommands;
        }
      }
      // The setter leaves the flag alone, so a list assigned before the first read is replaced by
      // the built one on that read.
      set { menuCommands = value; }
    }
    #endregion

    public ICaseInfoDescriptor CaseDescriptor
    {
      get { return InfoDescriptor as ICaseInfoDescriptor; }
    }

    /// <summary>
    /// Works depth-first: each subfolder is attached to its parent before its own children load.
    /// Nodes are added directly, without Invoke, because the subtree is not yet attached. An
    /// exception is logged and ends that level, but folders already added stay.
    /// </summary>
    private void LoadChildFolders(FolderTreeNode parentTreeNode)
    {
      try
      {
        List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(parentTreeNode.Folder.ID);
        foreach (IFolderInfo folder in folders)
        {
          FolderTreeNode folderTreeNode = new FolderTreeNode(CaseDescriptor, folder, true);
          parentTreeNode.Nodes.Add(folderTreeNode);
          LoadChildFolders(folderTreeNode);
        }
      }
      catch (Exception exc)
      {
        CMSLogger.Logger.Error(exc);
      }
    }

    private void ThreadSafeAddNode(object[] args)
    {
      DataDrivenInstanceTreeNode parentNode;
      TreeNode caseNode;
      
      // Anything other than a DataDrivenInstanceTreeNode parent paired with a TreeNode is ignored
      // silently.
      if (args.Length != 2)
      {
        return;
      }

      //alway check for null
      parentNode = args[0] as DataDrivenInstanceTreeNode;
      caseNode = args[1] as TreeNode;
      if (parentNode == null || caseNode == null) return;

      parentNode.Nodes.Add(caseNode);
    }
  }

  /// <summary>
  /// Node for case search results. Its Initialize is empty, so it keeps the constructor's name and
  /// the default case image and gets no placeholder. Loading works as in the base class.
  /// </summary>
  public class DataDrivenCaseSearchInstanceTreeNode : DataDrivenInstanceTreeNode
  {
    public DataDrivenCaseSearchInstanceTreeNode(TreeView treeView, ICaseInfoDescriptor caseDes)
      : base(treeView, caseDes)
    {
      this.Text = caseDes.Name;
    }

    public override void Initialize()
    {

    }

    public override void Load()
    {
      if (loaded) return;
      Nodes.Clear();

      ArrayList results;

      // Add folders to the list if configured.
      if (TreeView is ClientCaseTreeView)
      {
        var view = TreeView as ClientCaseTreeView;
        if (view.DisplayArchiveFolders)
        {
          List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(CaseDescriptor.ID);
          foreach (IFolderInfo folder in folders)
          {
            FolderTreeNode folderTreeNode = new FolderTreeNode(CaseDescriptor, folder, true);
            LoadChildFolders(folderTreeNode);
            TreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode), new object[] { new object[] { this, folderTreeNode } });
          }
        }
      }
      results = new ArrayList();
      if (InfoDescriptor != null)
      {
        results = BusinessAdapter.Instance.Relationship.GetChildIds(InfoDescriptor.ID);
      }
      else
      {
        results = BusinessAdapter.Instance.Relationship.GetChildIds(InfoDescriptor.ID);
      }
      foreach (int id in results)
      {
        ICaseInfoDescriptor ddCaseDes = BusinessAdapter.Instance.Case.GetCaseDescriptorById(id);
        if (ddCaseDes == null || ddCaseDes.Closed)
          continue;

        if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, ddCaseDes))
        {
          continue;
        }

        // Child cases are plain DataDrivenInstanceTreeNode objects, so they get the full
        // Initialize with icon and placeholder.
        DataDrivenInstanceTreeNode node = new DataDrivenInstanceTreeNode(TreeView, ddCaseDes);
        node.InfoDescriptor = ddCaseDes;
        node.Initialize();
        if (node.IsValid)
        {
          TreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode), new object[] { new object[] { this, node } });

          if ((TreeView is ClientCaseTreeView))
          {
            var view = TreeView as ClientCaseTreeView;
            if (view.DisplayArchiveFolders)
            {
              // Add child folders to the case...
              List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(node.CaseDescriptor.ID);
              foreach (IFolderInfo folder in folders)
              {
                IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(node.CaseDescriptor.ClientId);
                FolderTreeNode folderTreeNode = new FolderTreeNode(node.CaseDescriptor, folder, true);
                LoadChildFolders(folderTreeNode);
                node.TreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode), new object[] { new object[] { node, folderTreeNode } });
              }
            }
          }
        }
      }
      base.Load();
    }

    /// <summary>
    /// A private copy of the base helper, since the base class's private members cannot be reached
    /// from this class; folder nodes use this node's CaseDescriptor.
    /// </summary>
    private void LoadChildFolders(FolderTreeNode parentTreeNode)
    {
      try
      {
        List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(parentTreeNode.Folder.ID);
        foreach (IFolderInfo folder in folders)
        {
          FolderTreeNode folderTreeNode = new FolderTreeNode(CaseDescriptor, folder, true);
          parentTreeNode.Nodes.Add(folderTreeNode);
          LoadChildFolders(folderTreeNode);
        }
      }
      catch (Exception exc)
      {
        CMSLogger.Logger.Error(exc);
      }
    }

    private void ThreadSafeAddNode(object[] args)
    {
      DataDrivenInstanceTreeNode parentNode;
      TreeNode caseNode;

      if (args.Length != 2)
      {
        return;
      }

      //alway check for null
      parentNode = args[0] as DataDrivenInstanceTreeNode;
      caseNode = args[1] as TreeNode;
      if (parentNode == null || caseNode == null) return;

      parentNode.Nodes.Add(caseNode);
    }
  }

  /// <summary>
  /// Caches the case-management session's answer to whether a model can be upgraded, keyed by
  /// category and instance. IsModelUpgradeable is static and does not use the singleton.
  /// </summary>
  public class DDTreeNodeCache
  {
    private static Hashtable modelKeyToUpgradableTable = new Hashtable();
    private static DDTreeNodeCache instance = null;
    
    public static DDTreeNodeCache Instance
    {
      get 
      { 
        if (instance == null)
        {
          instance = new DDTreeNodeCache();
        }
        return instance; 
      }
    }
      
    private DDTreeNodeCache() {}
    
    public static bool IsModelUpgradeable(IDataDrivenCaseModel ddCaseModel)
    {
      // The key is the plain concatenation: category "Lit" and instance "Claim" give "LitClaim".
      string key = ddCaseModel.Category + ddCaseModel.Instance;
      if (!modelKeyToUpgradableTable.Contains(key))
      {
        // Only the first call for a key asks the session. The answer then stays for the life of
        // the process, even if the model changes later.
        modelKeyToUpgradableTable[key] = (CMS.Business.Case.DDCaseMgmtSession.Session as CMS.Business.Case.ICaseMgmtSession).Upgradable(ddCaseModel);
      }
      return (bool)modelKeyToUpgradableTable[key];
    }
  }
}
