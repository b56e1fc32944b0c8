/*
 * Runs a tabbed workflow designer in which each open workflow document gets its own
 * WorkflowTabPage. Each page holds a DesignSurface loaded by a WorkflowLoader and the WorkflowView
 * that the root designer produces. LoadWorkflow builds that chain and hooks the designer's
 * selection to the external PropertyGrid, which must be assigned before any workflow loads.
 * UnloadWorkflow takes the chain apart again and removes the tab. Service requests made to this
 * control are forwarded to the selected tab's view, so what they return changes with the selected
 * tab. Closing a tab, SaveAll and the right-click menu act on the open pages, and double-clicking
 * an activity that has a sub-workflow opens that sub-workflow through LoadWorkflow.
 */
using System;

using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Activities;

using CMS.Business;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Config;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Document;
using CMS.Ui.MenuCommands;
using CMS.Ui.Archive;
using CMS.Ui.Document;
using CMS.Ui.Document.Workflow;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Ui.Workflow;
using CMS.Ui.Workflow.Util;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Archive.Beta.MenuCommands;
using DevExpress.XtraTab;
using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Designer
{
	/// <summary>
	/// Implements ISite as well as IServiceProvider, so the control can stand in as a site that
	/// always reports design mode and hands out the active workflow's designer services.
	/// </summary>
	public class WorkflowDesignerControl : System.Windows.Forms.UserControl, System.IServiceProvider, System.ComponentModel.ISite
	{

		/// <summary>
		/// Created in CustomInitializeComponent rather than InitializeComponent, and holds one tab
		/// per open document. The loops in this class cast every tab to WorkflowTabPage, so no
		/// other page type may be added.
		/// </summary>
		private DevExpress.XtraTab.XtraTabControl workflows;
		private System.Windows.Forms.Panel workflowViewPanel;
		/// <summary>
		/// Supplied by the host. LoadWorkflow and OnPropertyGridSelectionChanged dereference it, so
		/// it must be set before the first workflow loads.
		/// </summary>
		private PropertyGrid propertyGrid = null;
		/// <summary>
		/// Descriptor of the library named "WorkflowTemplates". It stays null unless the lookup
		/// finds exactly one match, and while it is null OnPopup shows no menu.
		/// </summary>
		private IDocumentLibraryInfoDescriptor documentLibraryInfoDes = null;

		/// <summary>
		/// Passed to the workflow menu commands built in OnPopup. It is only set from outside,
		/// through Explorer.
		/// </summary>
		private DocumentExplorerTreeList explorerTreeListView = null;

        public DocumentExplorerTreeList Explorer
        {
			get { return explorerTreeListView; }
			set { explorerTreeListView = value; }
        }
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        #region Properties

        public DevExpress.XtraTab.XtraTabControl Workflows
		{
			get
			{
				return this.workflows;
			}
		}

		/// <summary>
		/// Returns the work-area path of the selected tab, or an empty string when no workflow tab
		/// is selected.
		/// </summary>
		public string Xoml
		{
			get
			{
				if(this.CurrentWorkflow != null)
					return this.CurrentWorkflow.Xoml;

				return string.Empty;
			}
		}

        /// <summary>
        /// Returns null when no tab is selected or the selected page is not a WorkflowTabPage.
        /// GetService, and through it the designer services, depend on this.
        /// </summary>
        public WorkflowTabPage CurrentWorkflow
        {
            get
            {
				if (this.workflows.SelectedTabPage != null && this.workflows.SelectedTabPage is WorkflowTabPage)
					return this.workflows.SelectedTabPage as WorkflowTabPage;

                return null;
            }
        }


		public PropertyGrid PropertyGrid
		{
			get { return this.propertyGrid; }
			set { this.propertyGrid = value;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// InitializeComponent must run first, because CustomInitializeComponent adds the tab
		/// control into the workflowViewPanel that it creates.
		/// </summary>
		public WorkflowDesignerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.CustomInitializeComponent();
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.workflowViewPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// workflowViewPanel
			// 
			this.workflowViewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.workflowViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.workflowViewPanel.Location = new System.Drawing.Point(0, 0);
			this.workflowViewPanel.Name = "workflowViewPanel";
			this.workflowViewPanel.Size = new System.Drawing.Size(238, 349);
			this.workflowViewPanel.TabIndex = 0;
			this.workflowViewPanel.Text = "splitContainer1";
			// 
			// WorkflowDesignerControl
			// 
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.workflowViewPanel);
			this.Name = "WorkflowDesignerControl";
			this.Size = new System.Drawing.Size(502, 349);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds the tab control in code, with headers on the left and a close button on every
		/// header, and copies this control's look-and-feel so the tabs match. It also sets the
		/// process-wide WorkflowTheme to read-only, and it queries the session for the template
		/// library during construction.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.workflows = new DevExpress.XtraTab.XtraTabControl();
			this.workflows.ClosePageButtonShowMode = DevExpress.XtraTab.ClosePageButtonShowMode.InAllTabPageHeaders;
			this.workflows.Dock = System.Windows.Forms.DockStyle.Fill;
			this.workflows.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Left;
			this.workflows.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
					 
			this.workflows.LookAndFeel.SkinName = LookAndFeel.SkinName;
			this.workflows.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			this.workflows.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

			this.workflows.CloseButtonClick += new EventHandler(this.OnWorkflowTabPageClosed);
			this.workflows.MouseUp += new MouseEventHandler(this.OnPopup);
			
			this.workflowViewPanel.Controls.Add(this.workflows);			
			WorkflowTheme.CurrentTheme.ReadOnly = true;

			List<IDocumentLibraryInfo> items = DocumentLibraryUtil.Instance.Session.FindByName("WorkflowTemplates");
			if (items.Count == 1)
			{	
				documentLibraryInfoDes = new DocumentLibraryInfoDescriptor(items[0]);
			}
		}

        #endregion

        #region Base Class Member Overrides

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				UnloadWorkflow(this.CurrentWorkflow);				
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region IServiceProvider Members

		/// <summary>
		/// Forwards the request to the selected tab's WorkflowView, so ISelectionService,
		/// IDesignerHost and similar services always belong to the active workflow. Returns null
		/// when no workflow is loaded.
		/// </summary>
		public object GetService(Type serviceType)
		{
			WorkflowTabPage tabPage = this.CurrentWorkflow;
			return (tabPage != null && tabPage.WorkflowView != null) ? ((IServiceProvider)tabPage.WorkflowView).GetService(serviceType) : null;
		}

		#endregion

		#region ISite Members

		public System.ComponentModel.IComponent Component
		{
			get { return this; }
		}

		/// <summary>
		/// Hides Component.DesignMode and always returns true, which answers ISite.DesignMode for
		/// anything sited here.
		/// </summary>
		public new bool DesignMode
		{
			get { return true; }
		}

		/// <summary>
		/// These explicit ISite members map onto the control's own Container and Name.
		/// </summary>
		System.ComponentModel.IContainer System.ComponentModel.ISite.Container
		{
			get { return this.Container; }
		}

		string System.ComponentModel.ISite.Name
		{
			get { return this.Name; }
			set { this.Name = value; }
		}

		#endregion

		#region Methods

        /// <summary>
        /// Matches open tabs by document ID, the same search GetWorkflowPage does, but returns only
        /// whether a match exists.
        /// </summary>
        public bool IsOpen(IDocumentInfo documentInfo)
        {
            foreach (WorkflowTabPage workflow in workflows.TabPages)
            {
                if (workflow.Document.ID == documentInfo.ID)
                {
                    return true;
                }
            }

            return false;
        }		

		/// <summary>
		/// Gathers the dirty pages and asks once about all of them. Yes saves each one and then
		/// unloads it, No unloads them without saving, and clean pages stay open. Example: with
		/// three tabs of which two are dirty, one prompt lists the two names, and afterwards only
		/// the clean tab remains.
		/// </summary>
		public void SaveAll()
		{
			// Determine which one are unsaved
			StringBuilder builder = new StringBuilder("Save changes to the following?\n\n");
			
			List<WorkflowTabPage> workflowPages = new List<WorkflowTabPage>();

			foreach (WorkflowTabPage workflowPage in this.workflows.TabPages)
			{
				if (workflowPage.IsDirty)
				{
					workflowPages.Add(workflowPage);
					builder.AppendLine(string.Format("'{0}'", FileSystemLayer.GetFileNameWithoutExtension(workflowPage.Document.Name)));
				}
			}

			// The short-circuit means no dialog appears when nothing is dirty.
			bool save = (workflowPages.Count > 0) && (MessageBox.Show(builder.ToString(), DomainManager.Instance.Domain + " - Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);

            foreach (WorkflowTabPage workflowPage in workflowPages)
			{
				if (save)
				{ 
					this.SaveWorkflow(workflowPage);
				}

				// Unloading happens whatever the answer, so changes that were declined are
				// discarded.
				this.UnloadWorkflow(workflowPage);
			}
		}

        /// <summary>
        /// Builds a context menu only on a right-click. It needs a selected workflow tab and the
        /// template library descriptor, because every command works on an InfoDocument pairing that
        /// descriptor with the tab's document.
        /// </summary>
        private void OnPopup(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            WorkflowTabPage selectedWorkflow = (this.workflows.SelectedTabPage as WorkflowTabPage);

            if (selectedWorkflow == null)
            {
                return;
            }
            if (documentLibraryInfoDes == null)
            {
                return;
            }


            DateTime time = System.DateTime.Now;
            PopupMenu popupMenu = new PopupMenu();

            // Either of the two roles unlocks the data-management and auto-start commands further
            // down.
            bool isTemplateAdmin = Authentication.Instance.LoggedOnUser.HasRole("Template Administrator") || Authentication.Instance.LoggedOnUser.HasRole("Administrator");
            List<InfoDocument> documents = new List<InfoDocument>();
            // This single-document list is shared by every command in the menu.
            documents.Add(new InfoDocument(documentLibraryInfoDes, selectedWorkflow.Document));

            ExplorerContextState ecs = CMS.Ui.Archive.ExplorerDocumentAction.Instance.GetContextState(documents);

            List<CMSMenuCommand> menuCommands = new List<CMSMenuCommand>();

            menuCommands.Add(new WorkflowCompileDocumentMenuCommand(documents, this.explorerTreeListView));
            menuCommands.Add(new WorkflowSaveDocumentMenuCommand(documents, this.explorerTreeListView));

            menuCommands.Add(new ExplorerSeparatorMenuCommand());

            if (isTemplateAdmin)
            {
                menuCommands.Add(new WorkflowDataManagementMenuCommand(documents, this.explorerTreeListView));
                menuCommands.Add(new ExplorerSeparatorMenuCommand());
			}
			
			menuCommands.Add(new HistoryMenuCommand(documents));
			menuCommands.Add(new ExplorerSeparatorMenuCommand());
            menuCommands.Add(new CopyDocumentMenuCommand(documents));
            menuCommands.Add(new WorkflowCheckoutDocumentMenuCommand(documents, this.explorerTreeListView));
            menuCommands.Add(new WorkflowEditOptionsMenuCommand(documents, this.explorerTreeListView));

            if (isTemplateAdmin)
            {
                menuCommands.Add(new WorkflowAutoStartOptionsMenuCommand(documents, this.explorerTreeListView));
            }
            menuCommands.Add(new WorkflowCheckinDocumentMenuCommand(documents, this.explorerTreeListView));

            // Only show snapin commands on the workflow if the containing workflow template is not locked down
            if (!InfoSecurityLockdown.Instance.IsLockedDown(documentLibraryInfoDes.ModelId, documentLibraryInfoDes.ID))
            {
                // Snap-in commands are merged in only when the template library is not locked
                // down. The manager returns the list to use from here on.
                menuCommands = SnapInManager.Instance.GetSnapInMenuCommands(selectedWorkflow.Document, menuCommands);
            }

			// The context state is computed after all commands, snap-ins included, have been
			// gathered. It is given to every ExplorerMenuCommand so they all judge their state
			// against the same document.
			CMS.Ui.Archive.ExplorerContextState ecs2 = CMS.Ui.Archive.ExplorerDocumentAction.Instance.GetContextState(documents);
			foreach (CMSMenuCommand menuCommand in menuCommands)
			{
				if (menuCommand is ExplorerMenuCommand)
					(menuCommand as ExplorerMenuCommand).ContextMenuCommandState = ecs2;

                popupMenu.MenuCommands.Add(menuCommand);
            }

            // Converts the click point to screen coordinates and opens the menu 5 pixels right of
            // and below it.
            popupMenu.TrackPopup(this.workflows, this.workflows.PointToScreen(new Point(e.X + 5, e.Y + 5)));
        }

		// Process a double click
		private void OnWorkflowActivityDoubleClicked(IActivityInfo activityInfo)
		{
            // Raised through WorkflowTabPage.ActivityDoubleClicked. Only an activity that refers
            // to a sub-workflow opens anything, and if that workflow is already open LoadWorkflow
            // just selects its tab.
            if (activityInfo == null)
                return;

            IDocumentInfo documentInfo = activityInfo.SubWorkflow;

            if (documentInfo == null)
                return;

            LoadWorkflow(documentInfo);
		}

		/// <summary>
		/// Handles the tab close button. It takes the page from ClosePageButtonEventArgs when
		/// available, otherwise the selected page, so clicking close on a tab that is not selected
		/// closes that tab. The save prompt appears only for a dirty page.
		/// </summary>
		private void OnWorkflowTabPageClosed(object sender, EventArgs e)
		{
			if (workflows.SelectedTabPageIndex == -1)
				return;
			
			DevExpress.XtraTab.ViewInfo.ClosePageButtonEventArgs closeArgs = e as DevExpress.XtraTab.ViewInfo.ClosePageButtonEventArgs;
			WorkflowTabPage workflowToClose = (closeArgs != null ? closeArgs.Page : this.workflows.SelectedTabPage) as WorkflowTabPage;

			if (workflowToClose.IsDirty && MessageBox.Show(string.Format("Save changes to the following?\n\n '{0}'?", FileSystemLayer.GetFileNameWithoutExtension(workflowToClose.Document.Name)), DomainManager.Instance.Domain + " - Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{ 				
				this.SaveWorkflow(workflowToClose);
			}

			this.UnloadWorkflow(workflowToClose);
			// UnloadWorkflow has already removed the page from the tab control, and this call then
			// releases the page control itself.
			workflowToClose.Dispose();
		}
 
		/// <summary>
		/// Mirrors the designer selection into the property grid, disabling the grid for read-only
		/// workflows so nothing can be edited through it.
		/// </summary>
		private void OnPropertyGridSelectionChanged(object sender, EventArgs e)
		{
			ISelectionService selectionService = this.GetService(typeof(ISelectionService)) as ISelectionService;
			if (selectionService != null)
			{
				// The ArrayList copy turns the selection's ICollection into the object array that
				// SelectedObjects expects.
				this.propertyGrid.SelectedObjects = new ArrayList(selectionService.GetSelectedComponents()).ToArray();
                this.propertyGrid.Enabled = !CurrentWorkflow.ReadOnly;
			}
		}

		/// <summary>
		/// Returns the open tab for the document's ID, or null when that document is not open.
		/// </summary>
		public WorkflowTabPage GetWorkflowPage(IDocumentInfo documentInfo)
		{
			foreach (WorkflowTabPage workflow in workflows.TabPages)
			{
				if (workflow.Document.ID == documentInfo.ID)
				{
					return workflow;
				}
			}

			return null;
		}

		/// <summary>
		/// If auto-upgrade is enabled and the user owns the document on this machine, the template
		/// is upgraded first, and a false result stops the load. Because this happens before the
		/// lookup for an existing tab, an already open document is also passed to the upgrader. A
		/// new page then gets a surface, a loader, a loaded root designer view, a message filter
		/// and property-grid wiring.
		/// </summary>
		public void LoadWorkflow(IDocumentInfo documentInfo)
		{
			if (documentInfo == null)
				return;

            // Workflow Template automatically upgraded to next version, for author
            if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.autoupgrade.", true)
                && documentInfo.Owner == CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID
                && string.Compare(documentInfo.OwnerMachine, Environment.MachineName, true) == 0)
            {
                // Upgrade if needed
                if (WorkflowTemplateVersionUpdater.Instance.Upgrade(documentInfo) == false)
                    return;
            }

			// An already open document is only brought to the front and is not loaded a second
			// time.
			WorkflowTabPage workflowPage = GetWorkflowPage(documentInfo);

			if (workflowPage != null)
			{
				workflows.SelectedTabPage = workflowPage;
				return;
			}

			this.SuspendLayout();


			// Create a new TabPage for this workflow
			workflowPage = new WorkflowTabPage(documentInfo);
			workflowPage.ActivityDoubleClicked += new WorkflowTabPage.ActivityEventHandler(this.OnWorkflowActivityDoubleClicked);

			// The loader is given the page's work-area path before BeginLoad, which starts the
			// load through that loader.
			workflowPage.DesignSurface = new DesignSurface();
			workflowPage.WorkflowLoader = new WorkflowLoader();
			workflowPage.WorkflowLoader.Xoml = workflowPage.Xoml;

			workflowPage.DesignSurface.BeginLoad(workflowPage.WorkflowLoader);
			
			// Get the root component
			IDesignerHost host = workflowPage.DesignSurface.GetService(typeof(IDesignerHost)) as IDesignerHost;
			// If loading fails, the new page has not yet been added to the tab control. The user
			// sees a message and the method returns.
			if (host == null || host.RootComponent == null)
			{
				MessageBox.Show("There was a problem loading the workflow", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			IRootDesigner rootDesigner = host.GetDesigner(host.RootComponent) as IRootDesigner;
			if (rootDesigner == null)
			{
				MessageBox.Show("There was a problem loading the workflow", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// The view comes from the root designer and is placed inside the page only after the
			// page has joined the tab control.
			workflowPage.WorkflowView = rootDesigner.GetView(ViewTechnology.Default) as WorkflowView;
			workflowPage.WorkflowView.Dock = DockStyle.Fill;

			this.workflows.TabPages.Add(workflowPage);
			workflowPage.Controls.Add(workflowPage.WorkflowView);

			workflowPage.WorkflowView.Dock = System.Windows.Forms.DockStyle.Fill;
			workflowPage.WorkflowView.HScrollBar.TabStop = false;
			workflowPage.WorkflowView.VScrollBar.TabStop = false;

			// Read-only pages get ReadOnlyDesignerMessageFilter. Editable pages get
			// HotKeyMessageFilter, which is also given the loader.
			if (workflowPage.ReadOnly)
				workflowPage.WorkflowView.AddDesignerMessageFilter(new ReadOnlyDesignerMessageFilter(workflowPage.WorkflowView));
            else
                workflowPage.WorkflowView.AddDesignerMessageFilter(new HotKeyMessageFilter(workflowPage.WorkflowView, workflowPage.WorkflowView, workflowPage.WorkflowLoader));

			workflowPage.WorkflowView.Focus();


			// Giving the grid the root component's site lets it resolve services from this
			// workflow's designer host.
			this.propertyGrid.Site = host.RootComponent.Site;
			this.propertyGrid.Enabled = !workflowPage.ReadOnly;

			ISelectionService selectionService = ((IServiceProvider)workflowPage.WorkflowView).GetService(typeof(ISelectionService)) as ISelectionService;
			if (selectionService != null)
			{
				// Subscribed once per page. UnloadWorkflow removes the same handler from the same
				// service.
				selectionService.SelectionChanged += new EventHandler(this.OnPropertyGridSelectionChanged);
			}

			workflows.SelectedTabPage = workflowPage;
			// Sized explicitly after the tab is selected so the view fills the page.
			workflowPage.WorkflowView.Size = workflowPage.Size;

			this.ResumeLayout(true);
		}

		/// <summary>
		/// Reverses LoadWorkflow. It destroys the activity graph when the host still holds
		/// components, unsubscribes from selection, disposes the surface and then the view, drops
		/// the loader and removes the tab. It does not dispose the page itself, which
		/// OnWorkflowTabPageClosed does.
		/// </summary>
		public void UnloadWorkflow(WorkflowTabPage workflowPage)
		{
			if (workflowPage == null)
				return;

			// The service lookups here call the page's WorkflowView directly, so it must still be
			// set, and they have to stay before the view is disposed.
			IDesignerHost host = ((IServiceProvider)workflowPage.WorkflowView).GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (host != null && host.Container.Components.Count > 0)
			{
				System.Workflow.ComponentModel.Activity rootActivity = host.RootComponent as System.Workflow.ComponentModel.Activity;
				WorkflowLoader.DestroyObjectGraphFromDesignerHost(host, rootActivity);
			}

			ISelectionService selectionService = ((IServiceProvider)workflowPage.WorkflowView).GetService(typeof(ISelectionService)) as ISelectionService;
			if (selectionService != null)
			{
				selectionService.SelectionChanged -= new EventHandler(this.OnPropertyGridSelectionChanged);
			}

			if (workflowPage.DesignSurface != null)
			{
				workflowPage.DesignSurface.Dispose();
				workflowPage.DesignSurface = null;
			}

			if (workflowPage.WorkflowView != null)
			{
				workflowPage.WorkflowView.Dispose();
				workflowPage.WorkflowView = null;
				// Clearing WorkflowLoader through the page's setter also detaches the page's
				// changed and saved handlers.
				workflowPage.WorkflowLoader = null;
			}

			this.workflows.TabPages.Remove(workflowPage);
		}

		/// <summary>
		/// Saves only when the logged-on user owns the document, the loader has a non-empty path
		/// and the user holds "UPDATE" clearance. A missing file is created empty outside the try.
		/// Clearing the read-only attribute and Flush run inside it, and any exception there is
		/// logged and shown in a message box rather than rethrown.
		/// </summary>
		public void SaveWorkflow(WorkflowTabPage workflowPage)
		{
            // Only the owner can save
            if (workflowPage.Document.Owner != Authentication.Instance.LoggedOnUser.ID)
                return;

            if ((workflowPage != null) &&
				(workflowPage.WorkflowLoader != null) &&
                !string.IsNullOrEmpty(workflowPage.WorkflowLoader.Xoml) && 
                CMS.Ui.Workflow.Util.WorkflowUtil.Instance.HasClearence(Authentication.Instance.LoggedOnUser, "UPDATE"))
            {
                string xomlPath = workflowPage.WorkflowLoader.Xoml;

                // Make sure the file exists
                if (!File.Exists(xomlPath))
                    File.Create(xomlPath).Close();

                try
                {
                    // check to see if the file is writeable
                    if ((File.GetAttributes(xomlPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        File.SetAttributes(xomlPath, FileAttributes.Normal);

                    // Writing the file and any WorkflowSaved notification happen inside the
                    // loader's Flush.
                    workflowPage.WorkflowLoader.Flush();
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    MessageBox.Show("An unexpected problem occurred while attempting to Save the workflow.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
		}

		/// <summary>
		/// Reads both files fully as UTF-8 and compares the text with string.CompareTo, so 0 means
		/// the contents are equal. Any read failure is logged and returns -1, the same value as
		/// when the first file sorts first.
		/// </summary>
		public int CompareXoml(string xomlA, string xomlB)
		{
            try
            {
                StreamReader readerA = new StreamReader(xomlA, System.Text.Encoding.UTF8);
                StreamReader readerB = new StreamReader(xomlB, System.Text.Encoding.UTF8);
                
                string lhs = readerA.ReadToEnd();
                string rhs = readerB.ReadToEnd();
                
                readerA.Close();
                readerB.Close();
                return lhs.CompareTo(rhs); 
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return -1; // error - not same.
            }
		}
		#endregion
	}
}
