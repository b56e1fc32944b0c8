/*
 * Dialog for choosing a workflow template from the WorkflowTemplates document library, either in a
 * tree or on a search-results tab. The chosen template is shown as a read-only designer preview,
 * and a new instance of it is started for SourceObject. Choosing a tree node or a search result
 * goes through LoadWorkFlowDesigner, which records loadedWorkflow and enables Start; selecting
 * activities in the preview fills startAt and enables Start At. Both buttons, and double-clicking
 * a tree node, call Start. Start refuses a template the current user has checked out, then
 * InstantiateWorkflow asks for the instance team and creates the instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Ui.Shared;
using CMS.Ui.Forms;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Ui.Doc.Controller;
using CMS.Business.Plugin;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.ComponentModel.Design;
using CMS.Ui.Util;
using CMS.Business.Search;
using CMS.Ui.Workflow.Designer;
using CMS.Ui.Search;
using DevExpress.Utils.Extensions;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.Forms
{
    /// <summary>
    /// This form lets the user pick a workflow template
    /// and start a new workflow instance from it.
    /// </summary>
    public partial class WorkflowStartForm : CMSForm
    {
        /// <summary>
        /// the tab control holding the template and search pages.
        /// </summary>
        private TabControlEx tabControl = null;

        /// <summary>
        /// A member to keep track of created tree page
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage treePage = null;

        /// <summary>
        /// A tree view to display workflow templates.
        /// </summary>
        private CMS.Ui.Forms.Doc.DocumentExplorerTreeView templateTreeView = null;

        /// <summary>
        /// the workflow view.
        /// </summary>
        private WorkflowView workflowView = null;

        /// <summary>
        /// the designer host.
        /// </summary>
        private DesignSurface designSurface = null;

        /// <summary>
        /// the workflow loader.
        /// </summary>
        private WorkflowLoader workflowLoader = null;

        /// <summary>
        /// the source object to instantiate.
        /// </summary>
        private IDDInfoDescriptor sourceObject = null;

        /// <summary>
        /// the list of states to start at.
        /// </summary>
        private List<string> startAt = null;

        /// <summary>
        /// the selected workflow.
        /// </summary>
        private IDocumentInfo loadedWorkflow = null;

        /// <summary>
        /// the search page.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage searchPage = null;

        /// <summary>
        /// the panel on which to display search results.
        /// </summary>
        private Panel searchPanel = null;

        /// <summary>
        /// the search text box to use.
        /// </summary>
        private SearchTextBox searchTextBox = null;

        /// <summary>
        /// the page to show after a search completes.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage beforeSearchPage = null;

        /// <summary>
        /// the current search view.
        /// </summary>
        private ISearchViewController searchViewController = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public WorkflowStartForm()
        {
            // InitializeComponent must run first, because CustomInitializeComponent adds its tab
            // control and search box into the workflowPanel panels that InitializeComponent
            // creates.
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Initialises components
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.tabControl = new TabControlEx();
            this.tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Left;
            this.tabControl.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Vertical;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(850, 561);
            this.tabControl.TabIndex = 1;
            this.workflowPanel.Panel2.Controls.Add(this.tabControl);

            // Initialise the template tree view
            this.templateTreeView = new CMS.Ui.Forms.Doc.DocumentExplorerTreeView();
            this.templateTreeView.AllowDrop = false;
            this.templateTreeView.DisplayVersionedOnly = true;
            this.templateTreeView.Dock = DockStyle.Fill;
            this.templateTreeView.Name = "workflowTreeView";
            this.templateTreeView.MultiSelect = false;
            this.templateTreeView.DoubleClick += new EventHandler(OnWorkflowDoubleClicked);
            this.templateTreeView.AfterSelect += new TreeViewEventHandler(OnWorkflowTemplateSelected);
            this.templateTreeView.HideSelection = false;
            this.templateTreeView.CheckBoxes = false;
            this.templateTreeView.ShowExtensions = false;
            this.treePage = this.tabControl.TabPages.Add("Templates");
            this.treePage.Controls.Add(this.templateTreeView);

            this.searchTextBox = new SearchTextBox();
            this.searchTextBox.BackColor = this.BackColor;
            this.searchTextBox.CategorisedSearchEnabled = false;
            this.searchTextBox.ShowDefaultSearchOn = false;
            this.searchTextBox.ShowContentSearchOn = true;
            this.searchTextBox.ShowContentText = "Search Workflow Activities";
            this.searchTextBox.ShowOptions = false;
            this.searchTextBox.AllowEmptyTextSearch = false;
            this.searchTextBox.Search += new EventHandler(OnSearchClicked);
            this.searchTextBox.ClearSearch += new EventHandler(OnSearchCleared);
            this.searchTextBox.Location = new System.Drawing.Point(4, 4);
            this.searchTextBox.Size = new System.Drawing.Size(this.workflowPanel.Panel1.Width - 7, this.workflowPanel.Panel1.Height-8);
            this.searchTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.workflowPanel.Panel1.AddControl(this.searchTextBox);

            // Intialise the search tab page
            this.searchPage = this.tabControl.TabPages.Add("Search Results");
            this.searchPage.PageVisible = false;
            this.searchPanel = new Panel();
            this.searchPanel.Dock = DockStyle.Fill;
            this.searchPage.Controls.Add(this.searchPanel);

            this.searchViewController = new SearchViewController();
            this.searchViewController.SearchTypes.Add(new SearchType(DefaultInfoTypes.Instance.WorkFlowType));
            ListSearchPanel res = new CMS.Ui.Search.ListSearchPanel(this.searchViewController, true);
            res.DisableAllMenuOptions = true;
            res.SearchResultSelected += new Action<ISearchResult>(OnSelectedSearchResultChanged);
            res.Dock = DockStyle.Fill;
            this.searchViewController.View = res;
            this.searchViewController.SearchTextBox = this.searchTextBox;
            this.searchPanel.Controls.Add(res);

            // Expand all branches.
            this.templateTreeView.ExpandAll();
        }

        /// <summary>
        /// The source object to instatiate.
        /// </summary>
        public IDDInfoDescriptor SourceObject
        {
            set
            {
                // A null value is ignored, so the previous source object and window title are
                // kept.
                if (value == null)
                    return;

                this.sourceObject = value;
                // The title comes from localised text, filled with the current domain and the
                // source object's name.
                this.Text = Local.Instance.GetText(8000002, new string[] {
                    Business.Domain.DomainManager.Instance.Domain,
                    this.sourceObject.Name });
            }
        }

        /// <summary>
        /// On Load
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The tree gets a root only when exactly one library named WorkflowTemplates is found;
            // with none or several, the tree stays empty.
            List<IDocumentLibraryInfo> libraries = DocumentLibraryUtil.Instance.Session.FindByName("WorkflowTemplates");
            if (libraries.Count != 1)
                return;
            else
                this.templateTreeView.InfoDes = new DocumentLibraryInfoDescriptor(libraries[0]);
        }

        /// <summary>
        /// handles selection
        /// </summary>
        /// <param name="result"></param>
        private void OnSelectedSearchResultChanged(Business.Search.ISearchResult result)
        {
            // A search result carries only a descriptor, so the full document is fetched by its ID
            // from the master session before it is previewed.
            IDocumentInfo info = DocumentMgmtSessionSingleton.MasterSession.GetDocument(result.InfoDes.ID, null);
            this.LoadWorkFlowDesigner(info);
        }

        /// <summary>
        /// Handle a new search event
        /// </summary>
        private async void OnSearchClicked(object sender, EventArgs e)
        {
            // The document name field is always searched; the content field is added only when
            // content search is switched on.
            List<string> fieldsToSearch = new List<string>() { DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT };

            try
            {
                SearchTextParser parser = new SearchTextParser();
                // The query ANDs a match on the template library's ID with the user's text in
                // brackets, so operators in the user's text stay grouped inside the brackets.
                parser.Add(DocumentSearchFields.INFOID, this.templateTreeView.InfoDes.ID.ToString(), SearchFieldsAppendType.ALL_WORDS);
                parser.PadddedAnd();
                parser.OpenBracket();
                parser.Add(this.searchTextBox.Text);
                parser.CloseBracket();

                if (SearchTextBox.ContentSearch)
                {
                    fieldsToSearch.Add(DocumentSearchFields.CONTENT);
                }

                // The handler is async void, so exceptions from the awaited search are caught and
                // logged here rather than reaching the event source.
                this.searchTextBox.StartWaitStatus();
                this.searchViewController.View.ShowLoadingPanel();

                ISearchPagedResult results = await this.searchViewController.PerformSearch(parser.Text,
                    new List<SearchType>() { new SearchType(DefaultInfoTypes.Instance.WorkFlowType) },
                    fieldsToSearch,
                    true);
                this.searchViewController.View.HideLoadingPanel();

                this.searchTextBox.EndWaitStatus();

                // With no search showing (beforeSearchPage is null) and no hits, the tabs are left
                // as they are.
                if (this.beforeSearchPage == null &&
                    results.Results.Count == 0)
                    return;

                this.searchPage.PageVisible = true;

                if (results.Results.Count != 0)
                {
                    this.searchPage.Text = string.Format("Search Results - '{0}'", this.searchTextBox.Text);
                }
                // The page shown before the search is remembered only when the search page is not
                // already selected, so a repeated search cannot overwrite it with the search page
                // itself.
                if (this.tabControl.SelectedTabPage != this.searchPage)
                {
                    this.beforeSearchPage = this.tabControl.SelectedTabPage;
                }
                this.tabControl.SelectedTabPage = this.searchPage;

                // An empty result while a search is showing acts as a clear. For example, on
                // Templates, a search with 3 hits stores Templates and shows the results; a later
                // search with 0 hits hides the search page and returns to Templates.
                if (results.Results.Count == 0)
                {
                    this.OnSearchCleared(sender, EventArgs.Empty);
                }
            }
            catch (Exception x)
            {
                Business.Util.CMSLogger.Logger.Error(x);
            }
        }

        /// <summary>
        /// Handle cleared search
        /// </summary>
        private void OnSearchCleared(object sender, EventArgs e)
        {
            // Clearing hides the search page and returns to the remembered page.
            this.searchViewController.ClearSearch();

            this.searchPage.PageVisible = false;
            if (this.beforeSearchPage != null)
            {
                // The remembered page is reset after being restored, so the next search records a
                // fresh one.
                this.tabControl.SelectedTabPage = this.beforeSearchPage;
                this.beforeSearchPage = null;
            }
        }

        /// <summary>
        /// Loads and displays a workflow preview
        /// </summary>
        /// <param name="documentInfo">the workflow to load</param>
        private void LoadWorkFlowDesigner(IDocumentInfo documentInfo)
        {
            try
            {
                this.loadedWorkflow = documentInfo;

                // The selection is stored and Start enabled before anything is downloaded; a null
                // selection disables Start.
                this.acceptButton.Enabled = (documentInfo != null);

                if (documentInfo == null)
                    return;

                // The template is downloaded to a local file whose path becomes the loader's Xoml.
                // An empty path returns before UnloadWorkflow, so the previous preview stays.
                string filename = DocumentController.DownloadDocument(documentInfo, null);
                if (string.IsNullOrEmpty(filename))
                    return;

                DesignSurface designSurface = new DesignSurface();

                this.workflowLoader = new WorkflowLoader(true);
                this.workflowLoader.Xoml = filename;

                // Loading through the WorkflowLoader fills the surface's designer host. A preview
                // is built only if the host yields a root component with a root designer.
                designSurface.BeginLoad(this.workflowLoader);

                IDesignerHost hostService = designSurface.GetService(
                    typeof(IDesignerHost)) as IDesignerHost;

                if ((hostService != null) && (hostService.RootComponent != null))
                {
                    IRootDesigner rootDesigner = hostService.GetDesigner(
                        hostService.RootComponent) as IRootDesigner;

                    if (rootDesigner != null)
                    {
                        // The old preview is unloaded only once the new one has a root designer,
                        // so a load that fails keeps the previous preview on screen.
                        this.UnloadWorkflow();
                        this.designSurface = designSurface;
                        this.workflowView = rootDesigner.GetView(ViewTechnology.Default) as WorkflowView;
                        this.workflowView.AllowDrop = false;
                        this.previewPanel.Controls.Add(this.workflowView);
                        this.workflowView.Dock = DockStyle.Fill;
                        this.workflowView.TabIndex = 1;
                        this.workflowView.TabStop = true;
                        this.workflowView.HScrollBar.TabStop = false;
                        this.workflowView.VScrollBar.TabStop = false;
                        this.workflowView.AllowDrop = false;

                        // The message filter reports activity selections made in the preview
                        // through ActivitySelected, which drives the Start At button.
                        ReadOnlyDesignerMessageFilter messageFilter = new ReadOnlyDesignerMessageFilter(this.workflowView);
                        messageFilter.ActivitySelected += new ReadOnlyDesignerMessageFilter.ActivitySelectionEvent(OnActivitySelected);

                        this.workflowView.AddDesignerMessageFilter(messageFilter);
                        this.workflowView.FitToScreenSize();
                    }
                }
            }
            catch (Exception x)
            {
                // Load errors are logged and the dialog stays open.
                Business.Util.CMSLogger.Logger.Error(x);
            }
            finally
            {
                // This pairs with the SuspendLayout and wait cursor set in
                // OnWorkflowTemplateSelected; being in finally, it runs after early returns and
                // exceptions too.
                this.ResumeLayout();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// called when the workflow template is selected
        /// </summary>
        private void OnWorkflowTemplateSelected(object sender, TreeViewEventArgs e)
        {
            // Lets have our "wait" cursor in place.
            this.Cursor = Cursors.WaitCursor;
            this.SuspendLayout();

            IDocumentInfo workflow = this.templateTreeView.SelectedDocument;
            LoadWorkFlowDesigner(workflow);
        }

        /// <summary>
        /// called when a workflow activity is selected
        /// </summary>
        private void OnActivitySelected(List<Activity> activities)
        {
            // The list is replaced on each selection. For example, selecting activities Review and
            // Approve gives startAt ["Review", "Approve"] and enables Start At; an empty selection
            // disables it.
            this.startAt = new List<string>();
            foreach(Activity activity in activities)
            {
                this.startAt.Add(activity.Name);
            }
            this.startAtButton.Enabled = this.startAt != null && this.startAt.Count != 0;
        }

        /// <summary>
        /// called when the workflow is double clicked
        /// </summary>
        private void OnWorkflowDoubleClicked(object sender, EventArgs e)
        {
            // Double-click takes the tree's selection directly and starts at once, without waiting
            // for the preview; nothing happens if no document is selected.
            this.loadedWorkflow = this.templateTreeView.SelectedDocument;
            if (this.loadedWorkflow == null)
                return;
            this.OnStartClick(sender, e);
        }

        /// <summary>
        /// Cancel Click
        /// </summary>
        private void OnCancelClick(object sender,EventArgs e)
        {
            // Cancel closes with DialogResult.Cancel and does not instantiate anything.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Call start
        /// </summary>
        private void OnStartAtClicked(object sender, EventArgs e)
        {
            // Starts at the activities selected in the preview, then closes with OK once Start
            // returns.
            this.Start(this.startAt);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Call start
        /// </summary>
        private void OnStartClick(object sender, EventArgs e)
        {
            // An empty list starts the workflow with no start activities chosen.
            this.Start(new List<string>());

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Starts a new workflow instance.
        /// </summary>
        private void Start(List<string> startAt)
        {
            try
            {
                // The wait cursor is reset in finally, so the early returns below also restore it.
                Cursor.Current = Cursors.WaitCursor;

                IDocumentInfo workflowDoc = this.loadedWorkflow;
                if (workflowDoc == null)
                    return;

                // Is the template checked out by the current user
                if (workflowDoc.Owner == CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID)
                {
                    // A template whose Owner is the logged-on user is treated as checked out to
                    // them and is not started. The message shows its name without extension and
                    // uses the domain as the caption.
                    MessageBox.Show(
                        string.Format("You currently have '{0}' checked out. Please check-in your revisions before attempting to start this workflow.", FileSystemLayer.GetFileNameWithoutExtension(workflowDoc.Name)),
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                this.InstantiateWorkflow(workflowDoc, startAt);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Unload the workflow
        /// </summary>
        private void UnloadWorkflow()
        {
            // If we already have a preview, then unload it.
            IDesignerHost host = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
            // Any components in this form's designer host have their object graph destroyed. The
            // stored design surface is then disposed, and the preview view is removed from
            // previewPanel and disposed.
            if (host != null &&
                host.Container.Components.Count > 0)
            {
                WorkflowLoader.DestroyObjectGraphFromDesignerHost(host, host.RootComponent as Activity);
            }
            if (this.designSurface != null)
            {
                this.designSurface.Dispose();
                this.designSurface = null;
            }
            if (this.workflowView != null)
            {
                this.previewPanel.Controls.Remove(this.workflowView);
                this.workflowView.Dispose();
                this.workflowView = null;
            }
        }

        /// <summary>
        /// Asks for the instance team and instantiates the workflow.
        /// </summary>
        private void InstantiateWorkflow(IDocumentInfo workflowDoc, List<string> startAt)
        {
            // The workflow feature session supplies both the template's instance roles and the
            // instantiation call.
            WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;

            WorkflowInstanceTeamForm roleForm = new WorkflowInstanceTeamForm();
            roleForm.StartPosition = FormStartPosition.CenterParent;
            roleForm.InstanceRoles = session.GetInstanceRoles(workflowDoc);

            // The owner defaults to the logged-on user. For a case whose model defines
            // "Responsible Person", the case's value of that attribute replaces it when that value
            // is a user.
            IUserInfo owner = Authentication.Instance.LoggedOnUser;

            if (sourceObject is ICaseInfoDescriptor)
            {
                if (EntityUtil.GetAttribute("Responsible Person", DDMdlCache.Instance.GetModel(sourceObject.ModelId), false) != null)
                {
                    // Only the "Responsible Person" attribute is requested when loading the case.
                    IDataDrivenInfo ddInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(sourceObject.ID, new List<string>() { "Responsible Person" });
                    if (ddInfo != null)
                    {
                        IDataDrivenAttribute attribute = EntityUtil.GetAttribute("Responsible Person", ddInfo);
                        if (attribute != null &&
                            attribute.Value is Business.User.IUserInfo)
                        {
                            owner = attribute.Value as Business.User.IUserInfo;
                        }
                    }
                }
            }

            roleForm.InstanceOwner = owner;

            // Show the team dialog
            if (roleForm.ShowDialog() == DialogResult.Cancel)
            {
                // Cancelling the team dialog returns without creating an instance.
                return;
            }

            // The owner and users are read back from the team dialog, so changes made there take
            // effect.
            WorkflowInstanceInfo info = session.InstantiateWorkflow(this.sourceObject, roleForm.InstanceOwner, roleForm.Users, workflowDoc, startAt);
            if (info == null)
            {
                MessageBox.Show("It was not possible to start the workflow at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // An instantiate notification is raised with the returned info before the form closes
            // with OK.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.WORKFLOW, NotificationType.INSTANTIATE, info));
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
