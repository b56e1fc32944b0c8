using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Config;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Designer;
using CMS.Ui.Workflow.Explorer;
using CMS.Ui.Workflow.Util;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.Forms
{
	public class WorkflowForm : CMSForm
	{
		private static WorkflowForm instance = null;

		private WorkflowDesignerControl workflowDesigner = null;
		private CMSPreferencePanel templatesPanel;
		private CMSPreferencePanel designerPanel;
		private System.Windows.Forms.Splitter splitter;
		private CMSPreferencePanel toolboxPanel;
		private CMSPreferencePanel propertiesPanel;

		/// <summary>
		/// Gets the instance of WorkflowForm.
		/// </summary>
		/// <value>The instance.</value>
		public static WorkflowForm Instance
		{
			get
			{
				if (instance == null || instance.IsDisposed)
				{
					instance = new WorkflowForm();
				}

				return instance;
			}
		}

		/// <summary>
		/// Shows the instance.
		/// </summary>
		/// <param name="mdiParent">The MDI parent.</param>
		public static WorkflowForm ShowInstance(Form mdiParent)
		{
			//Use the instance property to ensure the the singleton pattern is maintained
			WorkflowForm singleton = WorkflowForm.Instance;

			if (singleton.IsDisposed)
			{
				return singleton;
			}

			if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == singleton)
			{
				return singleton;
			}

			FormWindowState originalState = FormWindowState.Minimized;
			FormWindowState newState = FormWindowState.Maximized;

			if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
			{
				originalState = newState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
			}

			singleton.MdiParent = mdiParent;
			singleton.WindowState = FormWindowState.Maximized;
			singleton.Show();
			singleton.BringToFront();

			return singleton;
		}

		/// <summary>
		/// Gets the workflow control.
		/// </summary>
		/// <value>The workflows.</value>
		public XtraTabControl Workflows
		{
			get
			{
				return workflowDesigner.Workflows;
			}
		}

		private WorkflowTemplateExplorerControl templatesExplorer = null;

		private XtraTabControl tabControl = null;

		private CMSPreferencePanel explorerPropertiesPanel = null;

		private PropertiesListView explorerPropertiesListView = null;

		private TemplatePropertiesEventSink explorerEventSink = null;

		//Auto Start Tab
		private AutoStartListView autoStartListView = null;

		private int autoStartSinkCookie = -1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowForm"/> class.
		/// </summary>
		public WorkflowForm()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Initializes the components in the constructor. Holding off making this generic
		/// in order to keep the Visual Studio form editor happy.
		/// </summary>
		private void CustomInitializeComponent()
		{

			workflowDesigner = new WorkflowDesignerControl();
			designerPanel.Controls.Add(workflowDesigner);
			workflowDesigner.Dock = System.Windows.Forms.DockStyle.Fill;


			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Left;
			this.tabControl.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
			this.tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
			this.tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			this.tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

			this.templatesPanel.Controls.Add(this.tabControl);

			//templates tab
			DevExpress.XtraTab.XtraTabPage templatesTab = new XtraTabPage();
			templatesTab.Text = Local.Instance.GetText(8000017);
			this.tabControl.TabPages.Add(templatesTab);

			List<IDocumentLibraryInfo> docLibraries = DocumentLibraryUtil.Instance.Session.FindByName("WorkflowTemplates");
			if (docLibraries.Count != 1)
			{
				System.Windows.Forms.MessageBox.Show("The Workflow Template library does not exist", DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.Close();
				return;
			}
			else
			{
				this.explorerPropertiesPanel = new CMSPreferencePanel();
				this.explorerPropertiesPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.explorerPropertiesListView = new PropertiesListView();
				this.explorerPropertiesListView.Dock = System.Windows.Forms.DockStyle.Fill;
				this.explorerPropertiesListView.SortOrder = SortOrder.Ascending;
				this.explorerPropertiesPanel.Controls.Add(this.explorerPropertiesListView);

				this.explorerPropertiesListView.Initialise();

				this.templatesExplorer = new WorkflowTemplateExplorerControl();
				this.templatesExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
				System.Windows.Forms.Splitter templateViewSplitter = new Splitter();
				templateViewSplitter.Dock = DockStyle.Bottom;

				templatesTab.Controls.Add(this.templatesExplorer);
				templatesTab.Controls.Add(templateViewSplitter);
				templatesTab.Controls.Add(this.explorerPropertiesPanel);

				this.templatesExplorer.InfoDes = new DocumentLibraryInfoDescriptor(
					docLibraries[0]);

				this.templatesExplorer.WorkflowDesigner = this.workflowDesigner;

				this.templatesExplorer.SelectedDocumentChanged +=
					new DocumentEventHandler(this.OnSelectedWorkflowChanged);


				this.templatesExplorer.LoadExplorer();

				this.explorerEventSink = new TemplatePropertiesEventSink(this.explorerPropertiesListView, this, SynchronizationContext.Current);
				this.explorerEventSink.cookie = Ui.Util.BusinessAdapter.Instance.Notification.Register(this.explorerEventSink,
					NotificationClass.DOCUMENT.ToString(), NotificationType.ALL);

			}

			//designer tab
			DevExpress.XtraTab.XtraTabPage designerTab = new XtraTabPage();
			designerTab.Text = Local.Instance.GetText(8000018);
			this.tabControl.TabPages.Add(designerTab);

			Panel p = new Panel();
			p.Dock = DockStyle.Fill;
			designerTab.Controls.Add(p);

			//Group box to contain the toolbox

			propertiesPanel = new CMSPreferencePanel();
			propertiesPanel.Dock = DockStyle.Bottom;
			propertiesPanel.Size = new Size(40, 70);

			PropertyGrid documentPropertiesGrid = new PropertyGrid();
			propertiesPanel.Controls.Add(documentPropertiesGrid);
			documentPropertiesGrid.Dock = DockStyle.Fill;

			documentPropertiesGrid.Site = this.workflowDesigner;
			workflowDesigner.PropertyGrid = documentPropertiesGrid;

			Splitter tpSplitter = new Splitter();
			tpSplitter.Dock = DockStyle.Bottom;

			GroupBox toolboxGroup = new GroupBox();
			toolboxGroup.Text = "Toolbox";
			toolboxGroup.Dock = DockStyle.Fill;

			this.toolboxPanel = new CMSPreferencePanel();
			this.toolboxPanel.Dock = DockStyle.Fill;

			ToolboxService toolboxService = new ToolboxService(workflowDesigner);

			toolboxPanel.Controls.Add(toolboxGroup);
			toolboxGroup.Controls.Add(toolboxService);

			toolboxService.Dock = DockStyle.Fill;

			p.Controls.Add(this.toolboxPanel);
			p.Controls.Add(tpSplitter);
			p.Controls.Add(propertiesPanel);

			//Auto Start Tab
			if (CMS.Ui.Workflow.Util.WorkflowUtil.Instance.HasClearence(
				Authentication.Instance.LoggedOnUser, "READ"))
			{
				DevExpress.XtraTab.XtraTabPage autoStartTab = new XtraTabPage();
				autoStartTab.Text = Local.Instance.GetText(8000019);
				this.tabControl.TabPages.Add(autoStartTab);

				autoStartListView = new AutoStartListView();
				autoStartListView.Dock = DockStyle.Fill;
				autoStartListView.AutoStartOpen +=
					new AutoStartListView.AutoStartHandler(OnAutoStartOpen);
				autoStartListView.AutoStartDelete +=
					new AutoStartListView.AutoStartHandler(OnAutoStartDelete);

				autoStartTab.Controls.Add(autoStartListView);
				autoStartListView.AutoStarts = AutoStartUtil.Instance.Session.Get();

				AutoStartEventSink sink = new AutoStartEventSink(autoStartListView, SynchronizationContext.Current);
				this.autoStartSinkCookie = BusinessAdapter.Instance.Notification.Register(sink, AutoStartConstants.AUTO_START, NotificationType.ALL);
			}

			//All done here load up preferences

			this.templatesExplorer.LoadPreferences("workflow_templates_explorer");
			this.templatesPanel.LoadPreferences("workflow_form_templates");
			this.designerPanel.LoadPreferences("workflow_form_designer");
			this.toolboxPanel.LoadPreferences("workflow_form_toolbox");
			this.propertiesPanel.LoadPreferences("workflow_form_toolbox_props");
			this.explorerPropertiesPanel.LoadPreferences("workflow_form_toolbox_exp_props");

			this.Text = Local.Instance.GetText(8000011, new string[] { DomainManager.Instance.Domain });

			this.FormBorderStyle = FormBorderStyle.Sizable;

		}

		/// <summary>
		/// Cleans the close.
		/// </summary>
		private void CleanClose()
		{
			try
			{
				this.workflowDesigner.SaveAll();
				// ask to check in the documents
				if (!CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog.show", true))
				{
					//system has this disable do not show
					return;
				}

				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				List<IDocumentInfo> docs = BusinessAdapter.Instance.Document.GetDocumentsByUser(
					Authentication.Instance.LoggedOnUser.ID, this.templatesExplorer.InfoDes.ID);
				Cursor.Current = System.Windows.Forms.Cursors.Default;

				docs = DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(docs);
				// ask to update
				DocumentCheckinHelper.CheckinDocuments(this.templatesExplorer.InfoDes, docs,
					"Workflow Templates");
			}
			finally
			{
				Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		private void OnAutoStartOpen(IAutoStartInfo autoStartInfo)
		{
			if (autoStartInfo.Template != null)
			{
				this.templatesExplorer.Open(autoStartInfo.Template);
			}

			AutoStartForm dialog = new AutoStartForm();
			dialog.AutoStart = autoStartInfo;
			dialog.StartPosition = FormStartPosition.CenterParent;

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				bool isInsert = autoStartInfo.ID == InfoBase.INVALID_ID ? true : false;
				autoStartInfo = dialog.AutoStart;

				if (!AutoStartUtil.Instance.Session.Save(ref autoStartInfo, Authentication.Instance.LoggedOnUser))
				{
					System.Windows.Forms.MessageBox.Show("It was not possible to save the Auto Start information at this time.",
						string.Format("{0} - Auto Start Error", DomainManager.Instance.Domain),
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					EventSinkResponse.Instance.Respond(
						new LocalObjectEventArgs(AutoStartConstants.AUTO_START,
						isInsert ? NotificationType.CREATE : NotificationType.UPDATE,
						autoStartInfo));
				}
			}
		}

		private void OnAutoStartDelete(IAutoStartInfo autoStartInfo)
		{
			if (autoStartInfo == null || autoStartInfo.ID == -1)
			{
				return;
			}

			StringBuilder message = new StringBuilder();
			message.AppendLine("Are you sure you want to clear these auto start settings for the template:");
			message.AppendLine();
			message.AppendLine(FileSystemLayer.GetFileNameWithoutExtension(autoStartInfo.Template.Name));
			if (System.Windows.Forms.MessageBox.Show(message.ToString(),
				string.Format("{0} - Delete Auto Start", DomainManager.Instance.Domain),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			List<IDocumentInfo> errorTemplates = new List<IDocumentInfo>();
			if (!AutoStartUtil.Instance.Session.Delete(autoStartInfo, Authentication.Instance.LoggedOnUser))
			{
				if (!errorTemplates.Contains(autoStartInfo.Template))
				{
					errorTemplates.Add(autoStartInfo.Template);
				}
			}
			else
			{
				EventSinkResponse.Instance.Respond(
						new LocalObjectEventArgs(AutoStartConstants.AUTO_START,
						NotificationType.DELETE, autoStartInfo));
			}

			if (errorTemplates.Count != 0)
			{
				message = new StringBuilder();
				message.AppendLine(
					"A problem was encountered while attempting to clear these auto start settings for the template:");
				message.AppendLine();
				message.AppendLine(FileSystemLayer.GetFileNameWithoutExtension(autoStartInfo.Template.Name));
				System.Windows.Forms.MessageBox.Show(message.ToString(),
					string.Format("{0} - Delete Auto Start", DomainManager.Instance.Domain),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
		}

		/// <summary>
		/// Called when [selected workflow changed].
		/// </summary>
		/// <param name="documentInfo">The document info.</param>
		private void OnSelectedWorkflowChanged(IDocumentInfo documentInfo)
		{
			if (documentInfo == null)
			{
				return;
			}

			Dictionary<string, string> documentProps = new Dictionary<string, string>();
			documentProps.Add("Name", Path.GetFileNameWithoutExtension(documentInfo.Name));
			documentProps.Add("Created", DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(documentInfo.Created), true));
			documentProps.Add("Modified", DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(documentInfo.Modified), true));
			IUserInfo owner = documentInfo.Owner != -1 ?
				BusinessAdapter.Instance.User.GetUserByID(documentInfo.Owner) : UserInfo.EmptyUser;
			documentProps.Add("Owner", DocumentHelper.GetOwnerUri(documentInfo, owner));
			string status = String.Empty;
			if (documentInfo.Status != DefaultDocumentStatus.DOCUMENT_STATUS_NOT_SET)
			{
				Dictionary<int, string> statuses = BusinessAdapter.Instance.Document.GetDocumentStatuses();
				if (statuses.ContainsKey(documentInfo.Status))
				{
					status = statuses[documentInfo.Status];
				}
			}
			documentProps.Add("Status", status);
			documentProps.Add("Version", Convert.ToString(documentInfo.Version));
			documentProps.Add("Size", DocumentHelper.GetFormattedFileSize(documentInfo.Size));

			this.explorerPropertiesListView.DisplayProperties = documentProps;
			this.explorerPropertiesListView.Tag = documentInfo;
		}

		public bool IsDirty(List<InfoDocument> documents)
		{
			bool isDirty = documents != null && documents.Count > 0;

			if (!isDirty)
			{
				return isDirty;
			}

			foreach (InfoDocument doc in documents)
			{
				WorkflowTabPage page = this.workflowDesigner.GetWorkflowPage(doc.Document);

				if (page == null || !page.IsDirty)
				{
					isDirty = false;
					break;
				}
			}

			return isDirty;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			try
			{
				CleanClose();

				//store the preferences
				this.templatesExplorer.SavePreferences("workflow_templates_explorer");
				this.templatesPanel.SavePreferences("workflow_form_templates");
				this.designerPanel.SavePreferences("workflow_form_designer");
				this.toolboxPanel.SavePreferences("workflow_form_toolbox");
				this.propertiesPanel.SavePreferences("workflow_form_toolbox_props");
				this.explorerPropertiesPanel.SavePreferences("workflow_form_toolbox_exp_props");

				//detach event sinks
				if (this.explorerEventSink != null
					&& this.explorerEventSink.cookie != -1
					)
				{
					BusinessAdapter.Instance.Notification.Unregister(this.explorerEventSink.cookie);
				}
				if (this.autoStartSinkCookie != -1)
				{
					BusinessAdapter.Instance.Notification.Unregister(this.autoStartSinkCookie);
					this.autoStartSinkCookie = -1;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowForm));
			this.splitter = new System.Windows.Forms.Splitter();
			this.templatesPanel = new CMSPreferencePanel();
			this.designerPanel = new CMSPreferencePanel();
			this.SuspendLayout();
			// 
			// templatesPanel
			// 
			this.templatesPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.templatesPanel.Location = new System.Drawing.Point(0, 0);
			this.templatesPanel.Name = "templatesPanel";
			this.templatesPanel.Size = new System.Drawing.Size(200, 561);
			this.templatesPanel.TabIndex = 0;
			// 
			// splitter
			// 
			this.splitter.Location = new System.Drawing.Point(200, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(3, 561);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// designerPanel
			// 
			this.designerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.designerPanel.Location = new System.Drawing.Point(203, 0);
			this.designerPanel.Name = "designerPanel";
			this.designerPanel.Size = new System.Drawing.Size(647, 561);
			this.designerPanel.TabIndex = 2;
			// 
			// WorkflowForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(850, 561);
			this.Controls.Add(this.designerPanel);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.templatesPanel);
			this.Name = "WorkflowForm";
			this.Text = "Workflow Designer";
			this.ResumeLayout(false);
		}

		private class TemplatePropertiesEventSink : UiEventSink
		{
			private PropertiesListView propertiesListView = null;
			private WorkflowForm workflowForm = null;
			public int cookie = -1;

			/// <summary>
			/// Initializes a new instance of the <see cref="TemplatePropertiesEventSink"/> class.
			/// </summary>
			/// <param name="context">The context.</param>
			public TemplatePropertiesEventSink(PropertiesListView propertiesListView, WorkflowForm workflowForm
				, SynchronizationContext context)
				: base(context)
			{
				this.propertiesListView = propertiesListView;
				this.workflowForm = workflowForm;
			}

			/// <summary>
			/// Called when [ui event].
			/// </summary>
			/// <param name="e">The event args.</param>
			public override void OnUiEvent(ObjectEventArgs e)
			{
				IDocumentInfo documentInfo = e.EventObject as IDocumentInfo;
				if (documentInfo == null)
				{
					return;
				}

				IDocumentInfo currentInfo = this.propertiesListView.Tag as IDocumentInfo;
				if (currentInfo == null || documentInfo.ID != currentInfo.ID)
				{
					//not our business
					return;
				}

				if (e.EventType == NotificationType.DELETE)
				{
					this.propertiesListView.Invoke(
						new ThreadSafeMethod(ThreadSafeDelete), new object[] { documentInfo });

				}
				else if (e.EventType == NotificationType.UPDATE)
				{
					this.propertiesListView.Invoke(
						new ThreadSafeMethod(ThreadSafeUpdate), new object[] { documentInfo });
				}
			}

			private delegate void ThreadSafeMethod(IDocumentInfo documentInfo);

			/// <summary>
			/// Threads the safe delete.
			/// </summary>
			/// <param name="documentInfo">The document info.</param>
			private void ThreadSafeDelete(IDocumentInfo documentInfo)
			{
				this.propertiesListView.Clear();
				this.propertiesListView.Tag = null;
			}

			/// <summary>
			/// Threads the safe update.
			/// </summary>
			/// <param name="documentInfo">The document info.</param>
			private void ThreadSafeUpdate(IDocumentInfo documentInfo)
			{
				this.workflowForm.OnSelectedWorkflowChanged(documentInfo);
			}
		}
	}
}
