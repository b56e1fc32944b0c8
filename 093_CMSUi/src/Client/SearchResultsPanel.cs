/*
 * Shows search results as a tree, with a list of the selected entity's properties below it.
 * Setting SearchObjects to a non-empty list opens a modal progress window and queues
 * ShowSearchResults on the thread pool. That worker builds client, case and document nodes and
 * adds them under the root node at Nodes[0] by running the small ThreadSafe helpers on the UI
 * thread through Invoke. Selecting a node fills the properties list, right-clicking builds a popup
 * menu, and expanding a node loads its children. The root category node is created in the
 * constructor and again whenever the tree is reset, which is why code here indexes Nodes[0];
 * column preferences are loaded in OnLoad and saved in Dispose.
 */
namespace CMS.Ui.Client
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Text;
  using System.Threading;
  using System.Windows.Forms;

  using CMS.Business.Case;
  using CMS.Business.Client;
  using CMS.Business.DataDriven;
  using CMS.Business.Doc;
  using CMS.Business.Search;
  using CMS.Business.Util;
  using CMS.Ui.Case.TreeNodes;
  using CMS.Ui.Client.TreeView;
  using CMS.Ui.ClosedCase.TreeNodes;
  using CMS.Ui.Client.TreeView.TreeNodes;
  using CMS.Ui.DataDriven.TreeNodes;
  using CMS.Ui.Desktop;
  using CMS.Ui.Doc.Controller;
  using CMS.Ui.Forms;
  using CMS.Ui.Images;
  using CMS.Ui.MenuCommands;
  using CMS.Ui.Navigator;
  using CMS.Ui.Plugin;
  using CMS.Ui.Scanning.Wizard.TreeView;
  using CMS.Ui.SnapIn;
  using CMS.Ui.Util;
  using CMS.Ui.GroupAction;

  using DocumentTreeNode = CMS.Ui.Client.TreeView.TreeNodes.DocumentTreeNode;
  using ClientTreeNode = CMS.Ui.Client.TreeView.TreeNodes.ClientTreeNode;

  /// <summary>
  /// Docks a ClientCaseTreeView over a splitter and a PropertiesListView. Node changes coming from
  /// other threads go through innerTreeView.Invoke or propertiesListView.Invoke so that they run on
  /// the thread that owns the controls.
  /// </summary>
  public class SearchResultsPanel : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Used with propertiesListView.Invoke so that InvalidateProperties can clear the list from a
    /// non-UI thread.
    /// </summary>
    private delegate void ThreadSafeClearDisplayProperties();
    /// <summary>
    /// Used by the selection handlers to run ShowDisplayProperties on the list's owning thread when
    /// InvokeRequired is true.
    /// </summary>
    private delegate void ThreadSafeShowDisplayProperties(Dictionary<string, string> displayProperties);

    /// <summary>
    /// Preference key shared by LoadPreferences in OnLoad and SavePreferences in Dispose, so column
    /// settings kept under this name come back the next time the panel loads.
    /// </summary>
    private static string P_SEARCHRESULTS_PROPERTIES_LIST = "searchResultsPropertiesList";

    private CMS.Ui.Forms.PropertiesListView propertiesListView;
    private System.Windows.Forms.Splitter splitter;
    protected CMS.Ui.Client.TreeView.ClientCaseTreeView innerTreeView;
    protected System.ComponentModel.IContainer components;

    /// <summary>
    /// Chooses how the finished tree is expanded: true expands every level under the root, false
    /// expands only the root.
    /// </summary>
    private bool organiseSearchResults = false;

    /// <summary>
    /// Starts as an empty list, so toggling OrganiseSearchResults before any search goes down the
    /// empty branch of SearchObjects and just resets the root node.
    /// </summary>
    private IList<ISearchResult> searchResults = new List<ISearchResult>();

    protected IViewerEventSink eventSink = null;

    /// <summary>
    /// The order matters: InitializeData needs innerTreeView, which InitializeComponent creates,
    /// and the event handlers that CustomInitializeComponent wires.
    /// </summary>
    public SearchResultsPanel()
    {
      InitializeComponent();
      CustomInitializeComponent();
      InitializeData();
    }

    public IViewerEventSink EventSink
    {
      get
      {
        return eventSink;
      }
    }

    internal ClientCaseTreeView InnerTreeView
    {
      get
      {
        return innerTreeView;
      }
    }

    /// <summary>
    /// Changing the flag redraws the whole result set by assigning the stored list back to
    /// SearchObjects. A non-empty list therefore opens the progress window and rebuilds every node
    /// again. Setting the same value returns early, which avoids that rebuild.
    /// </summary>
    public bool OrganiseSearchResults
    {
      set
      {
        if (organiseSearchResults == value)
        {
          return;
        }

        organiseSearchResults = value;
        SearchObjects = searchResults;
      }
    }

    /// <summary>
    /// Replaces the tree with a fresh root whose text carries the criteria, e.g. "abc" gives "No
    /// matches found for 'abc'.". searchResults is not changed, so a later OrganiseSearchResults
    /// toggle redraws the previous results.
    /// </summary>
    public void NoMatchesFound(string criteria)
    {
      // Init tree
      innerTreeView.Nodes.Clear();
      // Cleared as well, because the old selection's properties would otherwise stay on show after
      // its node is gone.
      propertiesListView.Items.Clear();

      ClientCategoryTreeNode clientNode = new ClientCategoryTreeNode(DisplayType.Search);
      innerTreeView.Nodes.Add(clientNode);
      clientNode.Initialize();
      clientNode.Text = string.Format("No matches found for '{0}'.", criteria);
    }

    /// <summary>
    /// The setter stores the value before branching, so the getter returns exactly what was set,
    /// including null.
    /// </summary>
    public IList<ISearchResult> SearchObjects
    {
      get { return searchResults; }
      set
      {
        searchResults = value;
        // A null or empty list only resets the tree to a bare root node, with no progress window
        // and no worker thread.
        if (value == null || value.Count == 0)
        {
          // Init tree
          innerTreeView.Nodes.Clear();
          propertiesListView.Items.Clear();

          ClientCategoryTreeNode clientNode = new ClientCategoryTreeNode(DisplayType.Search);
          innerTreeView.Nodes.Add(clientNode);
          clientNode.Initialize();
        }
        else
        {
          // Init tree
          ProgressWindow progressDialog = new ProgressWindow();
          progressDialog.StartPosition = FormStartPosition.CenterParent;
          progressDialog.Text = "Search Results";
          // Packs the dialog and the list into one object, because WaitCallback takes a single
          // state argument; ShowSearchResults unpacks the two by position.
          object[] threadData = { progressDialog, value };

          // The work is queued before ShowDialog. Its Invoke calls wait until the UI thread pumps
          // messages, and it does so while the modal dialog is open.
          ThreadPool.QueueUserWorkItem(new WaitCallback(ShowSearchResults), threadData);

          // Blocks this call until the dialog closes, while still processing messages so that the
          // worker's Invoke calls can run.
          progressDialog.ShowDialog();
        }
      }
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged
    /// resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      // Preferences are saved whenever Dispose runs, including when disposing is false, and before
      // the base class tears the control down.
      if (propertiesListView != null)
      {
        propertiesListView.SavePreferences(P_SEARCHRESULTS_PROPERTIES_LIST);
      }

      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Thread Safe Funcations

    /// <summary>
    /// Every ThreadSafe helper takes its arguments packed in one object[], so one delegate shape
    /// fits them all. Callers wrap that array again, as Invoke(d, new object[] { new object[] {
    /// tree } }), because Invoke spreads its params array into parameters, which leaves args = {
    /// tree }. A wrong count or type returns without doing anything.
    /// </summary>
    private void ThreadSafeBeginUpdate(object[] args)
    {
      if (args.Length != 1 || !(args[0] is BaseTreeView))
      {
        return;
      }

      (args[0] as BaseTreeView).BeginUpdate();
    }

    private void ThreadSafeEndUpdate(object[] args)
    {
      if (args.Length != 1 || !(args[0] is BaseTreeView))
      {
        return;
      }

      (args[0] as BaseTreeView).EndUpdate();
    }

    private void ThreadSafeClearNodes(object[] args)
    {
      if (args.Length != 1 || !(args[0] is TreeNode))
      {
        return;
      }

      (args[0] as TreeNode).Nodes.Clear();
    }

    /// <summary>
    /// Both the node and the text must be present and of the right type; a null text is ignored
    /// rather than clearing the label.
    /// </summary>
    private void ThreadSafeSetNodeText(object[] args)
    {
      if (args.Length != 2)
      {
        return;
      }

      TreeNode node = args[0] as TreeNode;
      string text = args[1] as string;

      if (node == null || text == null)
      {
        return;
      }

      node.Text = text;
    }

    /// <summary>
    /// Works on innerTreeView.Nodes[0] whatever is passed in args, so it needs at least one root
    /// node.
    /// </summary>
    private void ThreadSafeExpandAll(object[] args)
    {
      innerTreeView.Nodes[0].ExpandAll();
    }

    /// <summary>
    /// Expands only the root, so its direct children show but stay collapsed.
    /// </summary>
    private void ThreadSafeExpandFirst(object[] args)
    {
      innerTreeView.Nodes[0].Expand();
    }

    /// <summary>
    /// Adds the child to the parent's Nodes collection, a step that callers running off the UI
    /// thread route through Invoke.
    /// </summary>
    private void ThreadSafeAddNode(object[] args)
    {
      if (args.Length != 2)
      {
        return;
      }

      TreeNode parent = args[0] as TreeNode;
      TreeNode child = args[1] as TreeNode;

      if (parent == null || child == null)
      {
        return;
      }

      parent.Nodes.Add(child);
    }

    /// <summary>
    /// Setting the descriptor before Initialize lets Initialize work with it; ShowSearchResults
    /// uses this for document nodes, so both steps run on the UI thread.
    /// </summary>
    private void ThreadSafeInitTreeNode(object[] args)
    {
      if (args.Length != 2)
      {
        return;
      }

      InfoTreeNode node = args[0] as InfoTreeNode;
      IDDInfoDescriptor descriptor = args[1] as IDDInfoDescriptor;

      if (node == null || descriptor == null)
      {
        return;
      }

      node.InfoDescriptor = descriptor;
      node.Initialize();
    }

    #endregion Thread Safe Funcations

    /// <summary>
    /// Controls are docked in reverse order of addition, so propertiesListView takes the bottom
    /// first, the splitter sits just above it, and innerTreeView fills what is left.
    /// </summary>
    private void InitializeComponent()
    {
      this.splitter = new System.Windows.Forms.Splitter();
      this.innerTreeView = new CMS.Ui.Client.TreeView.ClientCaseTreeView();
      this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
      SuspendLayout();
      //
      // splitter
      //
      this.splitter.Cursor = System.Windows.Forms.Cursors.HSplit;
      this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.splitter.Location = new System.Drawing.Point(0, 450);
      this.splitter.Name = "splitter1";
      this.splitter.Size = new System.Drawing.Size(288, 3);
      this.splitter.TabIndex = 4;
      this.splitter.TabStop = false;
      //
      // innerTreeView
      //
      this.innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.innerTreeView.ImageIndex = -1;
      this.innerTreeView.Location = new System.Drawing.Point(0, 0);
      this.innerTreeView.Name = "innerTreeView";
      this.innerTreeView.SelectedImageIndex = -1;
      this.innerTreeView.Size = new System.Drawing.Size(10, 10);
      this.innerTreeView.Sorted = false;
      this.innerTreeView.TabIndex = 0;
      this.innerTreeView.Viewer = null;
      //
      // propertiesListView
      //
      this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.propertiesListView.FullRowSelect = true;
      this.propertiesListView.GridLines = true;
      this.propertiesListView.Location = new System.Drawing.Point(0, 453);
      this.propertiesListView.Name = "propertiesListView";
      this.propertiesListView.Size = new System.Drawing.Size(288, 96);
      this.propertiesListView.TabIndex = 3;
      this.propertiesListView.View = System.Windows.Forms.View.Details;
      //
      // SearchResultsPanel
      //
      this.Controls.Add(this.innerTreeView);
      this.Controls.Add(this.splitter);
      this.Controls.Add(this.propertiesListView);
      this.Name = "SearchResultsPanel";
      this.Size = new System.Drawing.Size(288, 528);
      ResumeLayout(false);
    }

    /// <summary>
    /// Both AfterSelect handlers run in the order they are added: OnInfoSelect fills the properties
    /// list, then OnAfterInfoSelect pushes menu options to the desktop.
    /// </summary>
    private void CustomInitializeComponent()
    {
      propertiesListView.Initialise();
      innerTreeView.DisplayArchiveFolders = false;
      innerTreeView.ImageList = CMSImageList.Instance.Icons;
      innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
      innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnExpanded);
      innerTreeView.AfterSelect += new TreeViewEventHandler(OnInfoSelect);
      innerTreeView.AfterSelect += new TreeViewEventHandler(OnAfterInfoSelect);
    }

    /// <summary>
    /// SynchronizationContext.Current is captured on the constructing thread and handed to the
    /// event sink. The root category node added here is the Nodes[0] that every later method relies
    /// on.
    /// </summary>
    protected virtual void InitializeData()
    {
      eventSink = new SearchEventSink(innerTreeView, this, SynchronizationContext.Current);
      // Shutdown stops the sink that is started here.
      eventSink.Initialize();

      ClientCategoryTreeNode clientNode = new ClientCategoryTreeNode(DisplayType.Search);
      innerTreeView.Nodes.Add(clientNode);
      clientNode.Initialize();
    }

    /// <summary>
    /// Structure to display the search results
    /// </summary>
    /// <remarks>Called on inner thread</remarks>
    private void ShowSearchResults(object threadData)
    {
      // Expects exactly { progress callback, result list }, as packed by the SearchObjects setter;
      // any other shape returns quietly.
      object[] param = threadData as object[];
      if (param == null || param.Length != 2)
      {
        return;
      }
      IProgressCallback progressDialog = param[0] as IProgressCallback;
      // The setter passes any IList, so any IList<ISearchResult> is accepted here.
      IList<ISearchResult> searchResults = param[1] as IList<ISearchResult>;

      if (progressDialog == null || searchResults == null)
      {
        return;
      }

      // The setter never queues an empty list; the check only guards other callers.
      if (searchResults.Count == 0)
      {
        return;
      }

      try
      {
        // Set for the length of the build and put back to Default in the finally block.
        Cursor.Current = Cursors.WaitCursor;

        // Do not display in tree until we're finished
        innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeBeginUpdate), new object[] { new object[] { innerTreeView } });

        // Initialize Search Results node
        innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeClearNodes), new object[] { new object[] { innerTreeView.Nodes[0] } });

        // Counts only results that produce a node; a hidden current client, a null descriptor or a
        // descriptor of another kind adds nothing.
        int resultCount = 0;
        // The range matches the loop indexes, e.g. 5 results step the bar through 0 to 4.
        progressDialog.Begin(0, searchResults.Count);
        for (int i = 0; i < searchResults.Count; i++)
        {
          // Built fresh for each result, so one result's path parts never carry over into the
          // next.
          StringBuilder name = new StringBuilder();
          if (searchResults[i].Path != null)
          {
            foreach (ISearchPathPart nodePath in searchResults[i].Path.Parts)
            {
              if (name.Length != 0)
              {
                name.Append('\\');
              }
              name.Append(nodePath.PartDisplayName);
            }
          }
          // Builds a backslash-separated display name from the path parts followed by the item's
          // own name, e.g. parts "Smith" and "Cases" with name "Claim" give "Smith\Cases\Claim";
          // with no parts it is just "Claim".
          // The built path overwrites the descriptor's Name, so the shared result object keeps the
          // longer name afterwards; a name that already carries the path is left as it is.
          if (searchResults[i].InfoDes != null
              && (name.Length == 0 || searchResults[i].InfoDes.Name == null
                  || !searchResults[i].InfoDes.Name.StartsWith(name.ToString() + "\\", StringComparison.Ordinal)))
          {
            name.AppendFormat("{0}{1}", name.Length == 0 ? string.Empty : "\\", searchResults[i].InfoDes.Name);
            searchResults[i].InfoDes.Name = name.ToString();
          }

          // Add Entry
          try
          {
            // A result with no descriptor gets no progress text but still steps the bar.
            if (searchResults[i].InfoDes != null)
            {
              progressDialog.SetText(string.Format("Loading {0}",
                                                   searchResults[i].InfoDes.Name));
            }
            progressDialog.StepTo(i);

            // Checked before the node for this result is built, so cancelling adds nothing more.
            // Returning from the try still runs the finally block, which ends the tree update and
            // resets the cursor.
            if (progressDialog.IsAborting)
            {
              progressDialog.End();
              return;
            }

            if (searchResults[i].InfoDes is IClientInfoDescriptor)
            {
              IClientInfoDescriptor clientDescriptor = searchResults[i].InfoDes as IClientInfoDescriptor;
              // The client matching HideCurrentClient is skipped and not counted.
              if (innerTreeView.HideCurrentClient != clientDescriptor.ID)
              {
                // Client nodes are built and initialised on this worker thread; only attaching
                // them to the tree goes through Invoke.
                ClientTreeNode clientNode = new ClientTreeNode(
                  clientDescriptor, innerTreeView.DisplayClientFolders);
                clientNode.EnableMenuOptions = innerTreeView.EnableMenuOptions;
                clientNode.DisplayClientCases = innerTreeView.DisplayClientCases;
                // Uses the full loader, unlike the client nodes in GetInfoTreeNodeParent, which
                // use DoNothingLoader.
                clientNode.Loader = FullClientLoader.Instance;
                clientNode.Initialize();
                innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                                     new object[] { new object[] { innerTreeView.Nodes[0], clientNode } });
                resultCount++;
              }
            }
            else if (searchResults[i].InfoDes is ICaseInfoDescriptor)
            {
              ICaseInfoDescriptor caseDescriptor = searchResults[i].InfoDes as ICaseInfoDescriptor;

              try
              {
                // Counted before the node is built, so a case whose node creation throws, and is
                // logged below, still adds to the total.
                resultCount++;
                if (caseDescriptor.Closed)
                {
                  ClosedCaseTreeNode node = new ClosedCaseTreeNode(innerTreeView, caseDescriptor);
                  node.Initialize();
                  innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                                       new object[] { new object[] { innerTreeView.Nodes[0], node } });
                  // DisplayArchiveFolders is set to false in CustomInitializeComponent, so these
                  // "Loading..." children are added only if something sets it back to true.
                  if (innerTreeView.DisplayArchiveFolders)
                  {
                    innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                                         new object[] { new object[] { node, new TreeNode("Loading...") } });
                  }
                }
                else
                {
                  // Open cases get the data-driven search node and no Initialize call here,
                  // whereas closed cases above are initialised before being added.
                  var node = new DataDrivenCaseSearchInstanceTreeNode(innerTreeView, caseDescriptor);
                  innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                                       new object[] { new object[] { innerTreeView.Nodes[0], node } });
                  if (innerTreeView.DisplayArchiveFolders)
                  {
                    innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                                         new object[] { new object[] { node, new TreeNode("Loading...") } });
                  }
                }
              }
              catch (Exception caseException)
              {
                // Logged as a warning so that one bad case does not stop the remaining results.
                CMSLogger.Logger.Warn(caseException);
              }
            }
            else if (searchResults[i].InfoDes is IDocumentInfoDescriptor)
            {
              IDocumentInfoDescriptor docDescriptor = searchResults[i].InfoDes as IDocumentInfoDescriptor;
              resultCount++;
              // Created on this thread, but its descriptor and Initialize are applied on the UI
              // thread by ThreadSafeInitTreeNode before it is attached.
              DocumentTreeNode node = new DocumentTreeNode();
              innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeInitTreeNode),
                                   new object[] { new object[] { node, docDescriptor } });
              innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                                   new object[] { new object[] { innerTreeView.Nodes[0], node } });
            }

            // A second check after the add, so the node just added stays in the tree when the user
            // cancels.
            if (progressDialog.IsAborting)
            {
              progressDialog.End();
              return;
            }
          }
          catch (Exception e)
          {
            // Any failure on one result is logged, and the loop goes on to the next index.
            CMSLogger.Logger.Error("Failed to load search result", e);
          }
        }

        if (organiseSearchResults)
        {
          innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeExpandAll), new object[] { new object[] { innerTreeView.Nodes[0] } });
        }
        else
        {
          innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeExpandFirst), new object[] { new object[] { innerTreeView.Nodes[0] } });
        }

        // For example, 3 nodes added gives "Search Results (3 found)".
        string text = "Search Results (" + resultCount.ToString() + " found)";
        innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeSetNodeText), new object[] { new object[] { innerTreeView.Nodes[0], text } });
      }
      finally
      {
        // Runs after every outcome, so the tree's update state is always released.
        innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeEndUpdate), new object[] { new object[] { innerTreeView } });

        progressDialog.End();

        Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// Returns the node a case should hang under. With no descriptor, a case whose ClientId is -1
    /// or any other descriptor type, that is the root. Otherwise it is the loaded client node with
    /// a matching ID, or for closed cases that client's closed-case category, created if missing.
    /// If the client is not loaded, it creates a client node and places it by recursing through the
    /// IInfo overload.
    /// </summary>
    private TreeNode GetInfoTreeNodeParent(IDDInfoDescriptor descriptor)
    {
      if (descriptor == null)
      {
        return innerTreeView.Nodes[0];
      }
      else if (descriptor is ICaseInfoDescriptor)
      {
        CaseInfoDescriptor caseDescriptor = descriptor as CaseInfoDescriptor;
        if (caseDescriptor.ClientId == -1)
        {
          // Chuck into default dest
          return innerTreeView.Nodes[0];
        }

        // Only loaded nodes whose descriptor ID equals the case's ClientId count as the client.
        foreach (InfoTreeNode saved in innerTreeView.InfoNodes)
        {
          if (saved.InfoDescriptor != null && saved.InfoDescriptor.ID == caseDescriptor.ClientId)
          {
            // Found in already loaded nodes
            if (caseDescriptor.Closed)
            {
              TreeNode node = innerTreeView.GetClosedCaseCategoryTreeNode(saved);
              if (node == null)
              {
                node = new ClosedCaseCategoryTreeNode();
                innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                                     new object[] { new object[] { saved, node } });
              }
              return node;
            }
            return saved;
          }
        }

        // Load and add in this node
        IClientInfoDescriptor clientDescriptor
          = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDescriptor.ClientId);

        ClientTreeNode client = new ClientTreeNode(clientDescriptor, innerTreeView.DisplayClientFolders);
        // DoNothingLoader is used, and the child nodes are cleared just below, so this client
        // shows only the nodes placed under it here.
        client.Loader = DoNothingLoader.Instance;
        client.Initialize();

        // remove load node
        innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeClearNodes), new object[] { new object[] { client } });

        // Place client node in correct position, according to hierarchy
        TreeNode parent
          = GetInfoTreeNodeParent(BusinessAdapter.Instance.Client.GetClientByID(caseDescriptor.ClientId));
        innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                             new object[] { new object[] { parent, client } });

        if (caseDescriptor.Closed)
        {
          TreeNode node = innerTreeView.GetClosedCaseCategoryTreeNode(client);
          if (node == null)
          {
            node = new ClosedCaseCategoryTreeNode();
            innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                                 new object[] { new object[] { client, node } });
          }
          return node;
        }

        return client;
      }
      else
      {
        return innerTreeView.Nodes[0];
      }
    }

    /// <summary>
    /// Returns the node a client, case or document info belongs under. A client or null gives the
    /// root; a case gives its client node, built if needed. A document gives a matching folder
    /// node, then a loaded node whose ID equals docInfo.InfoID, then a case node built from the
    /// case descriptor. Null is returned if that descriptor cannot be found.
    /// </summary>
    private TreeNode GetInfoTreeNodeParent(IInfo info)
    {
      if (info is IClientInfo || info == null)
      {
        return innerTreeView.Nodes[0];
      }
      else if (info is CaseInfo)
      {
        CaseInfo caseInfo = info as CaseInfo;
        if (caseInfo.ClientId == -1)
        {
          return innerTreeView.Nodes[0];
        }

        foreach (InfoTreeNode saved in innerTreeView.InfoNodes)
        {
          if (saved.InfoDescriptor != null && saved.InfoDescriptor.ID == caseInfo.ClientId)
          {
            return saved;
          }
        }

        // Load and add in this node
        ClientTreeNode client = new ClientTreeNode(
          BusinessAdapter.Instance.Client.GetClientDescriptor(caseInfo.ClientId),
          innerTreeView.DisplayClientFolders);
        client.Loader = DoNothingLoader.Instance;
        client.Initialize();

        // remove load node
        innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeClearNodes), new object[] { new object[] { client } });

        innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                             new object[] { new object[] { innerTreeView.Nodes[0], client } });
        return client;
      }
      else if (info is IDocumentInfo)
      {
        IDocumentInfo docInfo = info as IDocumentInfo;
        if (innerTreeView.DisplayArchiveFolders)
        {
          // Folder nodes are searched only when archive folders are displayed; a folder ID match
          // wins over the case node.
          foreach (FolderTreeNode node in innerTreeView.FolderNodes)
          {
            if (node.Folder.ID == docInfo.FolderID)
            {
              return node;
            }
          }
        }

        foreach (InfoTreeNode saved in innerTreeView.InfoNodes)
        {
          if (saved.InfoDescriptor != null && saved.InfoDescriptor.ID == docInfo.InfoID)
          {
            return saved;
          }
        }

        ICaseInfoDescriptor descriptor
          = BusinessAdapter.Instance.Case.GetCaseDescriptorById(docInfo.InfoID);

        // Null comes back here, unlike the other paths, which fall back to the root.
        if (descriptor == null)
        {
          return null;
        }
        else if (descriptor.Closed)
        {
          // Resolved through the descriptor overload, so the closed case goes under its client's
          // closed-case category.
          TreeNode clientNode = GetInfoTreeNodeParent(descriptor);
          ClosedCaseTreeNode node = new ClosedCaseTreeNode(descriptor);
          node.Initialize();
          innerTreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),
                               new object[] { new object[] { clientNode, node } });

          return node;
        }
        else
        {
          TreeNode case_parent = GetInfoTreeNodeParent(descriptor);
          // The factory creates the node under case_parent, and Load fills its children so the
          // folder search below can find the document's folder.
          CaseInstanceTreeNode child = CaseInstanceTreeNodeFactory.Instance.Create(case_parent, descriptor);

          child.Load();
          if (innerTreeView.DisplayArchiveFolders)
          {
            foreach (TreeNode node in child.Nodes)
            {
              if (node is FolderTreeNode)
              {
                if ((node as FolderTreeNode).Folder.ID == docInfo.FolderID)
                {
                  return node;
                }
              }
            }
          }

          return child;
        }
      }
      else
      {
        return innerTreeView.Nodes[0];
      }
    }

    #region Events

    /// <summary>
    /// Assumes the selection is an InfoTreeNode; OnInfoSelect calls this only for ClientTreeNode or
    /// MyClientTreeNode. A non-client descriptor returns without touching the list.
    /// </summary>
    private void OnClientTreeNodeSelect()
    {
      IClientInfoDescriptor descriptor = (innerTreeView.SelectedNode as InfoTreeNode).InfoDescriptor as IClientInfoDescriptor;

      if (descriptor == null)
      {
        return;
      }

      // Get properties for display
      Dictionary<string, string> properties
        = EntityUtil.GetSummaryAttributes(descriptor.ModelId, descriptor.ID);

      if (propertiesListView.InvokeRequired)
      {
        propertiesListView.Invoke(new ThreadSafeShowDisplayProperties(ShowDisplayProperties), new object[] { properties });
      }
      else
      {
        ShowDisplayProperties(properties);
      }
    }

    /// <summary>
    /// Reached from OnInfoSelect only when the selection is a CaseInstanceTreeNode; a descriptor
    /// that is not a case descriptor leaves the list as it was.
    /// </summary>
    private void OnCaseTreeNodeSelect()
    {
      CaseInstanceTreeNode node = innerTreeView.SelectedNode as CaseInstanceTreeNode;
      IDDInfoDescriptor selected = node.InfoDescriptor;

      // Get properties for display
      ICaseInfoDescriptor descriptor = selected as ICaseInfoDescriptor;
      if (descriptor == null)
      {
        return;
      }

      if (propertiesListView.InvokeRequired)
      {
        propertiesListView.Invoke(new ThreadSafeShowDisplayProperties(ShowDisplayProperties),
          new object[] { EntityUtil.GetSummaryAttributes(descriptor.ModelId, descriptor.ID) });
      }
      else
      {
        ShowDisplayProperties(
          EntityUtil.GetSummaryAttributes(descriptor.ModelId, descriptor.ID));
      }
    }

    private void OnDocumentTreeNodeSelect()
    {
      IDocumentInfoDescriptor descriptor = (innerTreeView.SelectedNode as DocumentTreeNode).InfoDescriptor as IDocumentInfoDescriptor;

      if (descriptor == null)
      {
        return;
      }

      // The full document is loaded so that DocumentController can build its display properties; a
      // missing document leaves the list unchanged.
      IDocumentInfo docInfo = BusinessAdapter.Instance.Document.GetDocument(descriptor.ID);

      if (docInfo == null)
      {
        return;
      }

      Dictionary<string, string> displayProperties = DocumentController.GetDisplayProperties(docInfo);

      if (propertiesListView.InvokeRequired)
      {
        propertiesListView.Invoke(new ThreadSafeShowDisplayProperties(ShowDisplayProperties), new object[] { displayProperties });
      }
      else
      {
        ShowDisplayProperties(displayProperties);
      }
    }

    private void OnContactTreeNodeSelect()
    {
      IContactInfoDescriptor descriptor = (innerTreeView.SelectedNode as ContactTreeNode).InfoDescriptor as IContactInfoDescriptor;

      if (descriptor == null)
      {
        return;
      }

      // Contacts are looked up by primary key through the entity session, and its
      // DisplayProperties fill the list.
      IDataDrivenInfo contactInfo = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, descriptor.ID);

      if (contactInfo == null)
      {
        return;
      }

      if (propertiesListView.InvokeRequired)
      {
        propertiesListView.Invoke(new ThreadSafeShowDisplayProperties(ShowDisplayProperties), new object[] { contactInfo.DisplayProperties });
      }
      else
      {
        ShowDisplayProperties(contactInfo.DisplayProperties);
      }
    }

    /// <summary>
    /// Clears and refills the list with one two-column row per key, key then value, in the
    /// dictionary's enumeration order.
    /// </summary>
    private void ShowDisplayProperties(Dictionary<string, string> displayProperties)
    {
      // Clean up old entries
      propertiesListView.Items.Clear();

      foreach (string attrKey in displayProperties.Keys)
      {
        string attrValue = displayProperties[attrKey];

        propertiesListView.Items.Add(new ListViewItem(new string[] { attrKey, attrValue }));
      }
    }

    /// <summary>
    /// Reloads the properties for the currently selected node
    /// </summary>
    public void InvalidateProperties()
    {
      // With nothing selected the list is just emptied; otherwise the current selection is fed
      // back through OnInfoSelect.
      if (innerTreeView.SelectedNode == null)
      {
        if (propertiesListView.InvokeRequired)
        {
          propertiesListView.Invoke(new ThreadSafeClearDisplayProperties(propertiesListView.Items.Clear), null);
        }
        else
        {
          propertiesListView.Items.Clear();
        }
      }
      else
        OnInfoSelect(this, new TreeViewEventArgs(innerTreeView.SelectedNode));
    }

    /// <summary>
    /// Ignores sender and e and reads innerTreeView.SelectedNode, which lets InvalidateProperties
    /// reuse it. Node types other than the four handled leave the list as it is.
    /// </summary>
    public void OnInfoSelect(object sender, TreeViewEventArgs e)
    {
      if (innerTreeView.SelectedNode is ClientTreeNode
        || innerTreeView.SelectedNode is MyClientTreeNode)
      {
        OnClientTreeNodeSelect();
      }
      else if (innerTreeView.SelectedNode is CaseInstanceTreeNode)
      {
        OnCaseTreeNodeSelect();
      }
      else if (innerTreeView.SelectedNode is DocumentTreeNode)
      {
        OnDocumentTreeNodeSelect();
      }
      else if (innerTreeView.SelectedNode is ContactTreeNode)
      {
        OnContactTreeNodeSelect();
      }
    }

    /// <summary>
    /// Expand all nodes
    /// </summary>
    public void ExpandAll()
    {
      // Calls the helper directly on the current thread; the count check matters because the
      // helper indexes Nodes[0].
      if (innerTreeView.Nodes.Count > 0)
        ThreadSafeExpandAll(new object[] {new object[] {innerTreeView.Nodes[0]}});
    }

    public void Shutdown()
    {
      // Pairs with eventSink.Initialize in InitializeData.
      eventSink.Stop();
    }

    protected override void OnLoad(System.EventArgs e)
    {
      base.OnLoad(e);
      // Loaded here, after the base OnLoad, using the same key Dispose saves under.
      propertiesListView.LoadPreferences(P_SEARCHRESULTS_PROPERTIES_LIST);
    }

    #endregion

    #region Protected Functions

    /// <summary>
    /// Only right clicks open a menu, and only when a node is selected. The menu is built for
    /// innerTreeView.SelectedNode, not for a node found from the click position.
    /// </summary>
    protected void OnPopup(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
      {
        return;
      }

      if (innerTreeView.SelectedNode == null)
      {
        return;
      }

      TreeNode selectedNode = innerTreeView.SelectedNode;

      if (selectedNode == null)
      {
        return;
      }

      System.Collections.ArrayList array = new System.Collections.ArrayList();
      PopupMenu popup = new PopupMenu();

      if (selectedNode is InfoTreeNode)
      {
        InfoTreeNode infoNode = selectedNode as InfoTreeNode;

        // Snap-in commands for the node go straight into the popup, and the node's own
        // MenuCommands are collected into array.
        popup.MenuCommands.AddRange(
          SnapInManager.Instance.GetSnapInMenuCommands(infoNode.SnapInObject, array));

        foreach (CMSMenuCommand command in infoNode.MenuCommands)
        {
          array.Add(command);
        }

        if (selectedNode is ClientTreeNode)
        {
          ClientTreeNode clientNode = selectedNode as ClientTreeNode;
          // A client node with menu options disabled has the snap-in commands cleared from the
          // popup; with options enabled, the find-for-client commands are added to array.
          if (clientNode.EnableMenuOptions)
          {
            array.AddRange(FindForClientMenuCommandManager.Instance.GetMenuCommands(
              clientNode.InfoDescriptor as IClientInfoDescriptor));
          }
          else
          {
            popup.MenuCommands.Clear();
          }
        }
      }
      else if (selectedNode is FolderTreeNode)
      {
        popup.MenuCommands.Add(new ScanCMSTreeView.ScanCreateFolderMenuCommand(selectedNode as FolderTreeNode));
      }

      // find form
      SearchNavigatorPanel panel = SearchNavigatorPage.Instance.Controls[0] as SearchNavigatorPanel;

      if (panel != null)
      {
        ISearchDetails searchDetails = new SearchDetails(
          panel.SearchText, panel.SearchTypes, panel.UserDefinedFields);

        foreach (CMSMenuCommand groupActionCommand in GroupActionManager.Instance.GetGroupActionMenuCommands(searchDetails))
        {
          popup.MenuCommands.Add(groupActionCommand);
        }
      }

      // The click point is in tree coordinates, so it is converted to screen coordinates for the
      // popup.
      popup.TrackPopup(innerTreeView, innerTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Null when nothing is selected or the selection is not an InfoTreeNode.
    /// </summary>
    public IDDInfoDescriptor Selected
    {
      get
      {
        if ((innerTreeView.SelectedNode as InfoTreeNode) == null)
        {
          return null;
        }

        return (innerTreeView.SelectedNode as InfoTreeNode).InfoDescriptor;
      }
    }
    #endregion

    #region Events

    /// <summary>
    /// Runs before a node expands and fills in its children. Folder nodes and scanning document
    /// nodes load themselves; any other node is loaded as an InfoTreeNode. Any exception is logged,
    /// and the expand still goes ahead because e.Cancel is never set.
    /// </summary>
    public void OnExpanded(object sender, TreeViewCancelEventArgs e)
    {
      try
      {
        if (e.Node is FolderTreeNode)
        {
          (e.Node as FolderTreeNode).Load();
          return;
        }
        if (e.Node is CMS.Ui.Scanning.Wizard.TreeView.DocumentTreeNode)
        {
          (e.Node as CMS.Ui.Scanning.Wizard.TreeView.DocumentTreeNode).Load();
          return;
        }
        (e.Node as InfoTreeNode).Load();
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }

    /// <summary>
    /// Passes the node's runtime type name and its menu commands to the desktop MDI parent. Nothing
    /// is passed when there is no MDI parent, or when the node is a folder or not an InfoTreeNode.
    /// </summary>
    public void OnAfterInfoSelect(object sender, TreeViewEventArgs e)
    {
      if (DesktopMdiParent.Instance == null)
      {
        return;
      }

      if (e.Node is FolderTreeNode)
      {
        return;
      }

      InfoTreeNode node = e.Node as InfoTreeNode;
      if (node == null)
      {
        return;
      }

      DesktopMdiParent.Instance.SetOptions(node.GetType().ToString(), node.MenuCommands);
    }

    #endregion
  }
}

namespace CMS.Ui.Client
{
    using System.Threading;
    using CMS.Ui.Client.TreeView;
    /// <summary>
    /// The search results' event sink: their client and case tree follows the changes the client trees hear, as a
    /// search display.
    /// </summary>
    public class SearchEventSink : ClientCaseViewerEventSink
    {
        /// <summary>
        /// Forwards the tree and the captured context to the base class with DisplayType.Search.
        /// </summary>
        public SearchEventSink(ClientCaseTreeView innerTreeView, SearchResultsPanel panel, SynchronizationContext context)
            : base(innerTreeView, DisplayType.Search, context)
        {
        }
    }
}
