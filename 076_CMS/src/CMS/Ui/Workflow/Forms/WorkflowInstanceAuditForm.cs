/*
 * Shows the audit history of one workflow instance in a dialog with two tabs: a list of tracking
 * records and a read-only diagram of the workflow. Assigning WorkflowInstance drives everything.
 * It checks the workflow session, fills the list, and climbs to the nearest ancestor that has its
 * own definition document. It then downloads the matching version and passes the file to
 * LoadWorkflow. LoadWorkflow greys out every activity and re-enables only those named in the
 * records, tagging each title with its status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Ui.Workflow.Designer;
using System.Collections;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Drawing.Design;

using CMS.Business.Workflow;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Ui.Doc.Controller;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.Forms
{
	public class WorkflowInstanceAuditForm : CMS.Ui.Forms.CMSForm
	{
		private Crownwood.DotNetMagic.Controls.TabControl	tabControl					= null;
		private Crownwood.DotNetMagic.Controls.TabPage		auditPage					= null;
		private Crownwood.DotNetMagic.Controls.TabPage		graphicPage					= null;
		/// <summary>
		/// Current diagram view and the design surface that owns it. Both are null until a workflow
		/// loads, and UnloadWorkflow disposes and resets them.
		/// </summary>
		private WorkflowView							workflowView				= null;
		private DesignSurface							designSurface				= null;

		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		///Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox previewPanel;
		private System.Windows.Forms.Splitter splitter;
		private WorkflowInstanceAuditLogControl workflowInstanceAuditLogControl;

		/// <summary>
		/// Write-only. It returns quietly on null, on a missing or unresponsive session, or when no
		/// definition document or file can be found. In the last cases the audit list is already
		/// filled but the Graphic tab stays empty.
		/// </summary>
		public WorkflowInstanceInfo WorkflowInstance
		{
			set
			{
				if (value == null)
					return;
				WorkflowFeatureSession workflowSession = SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
				try
				{
					// Ping may throw. Any failure is logged and the form is left empty instead of
					// passing the exception on.
					if (workflowSession == null || !workflowSession.Ping())
						return;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					return;
				}
				
				// The caption is looked up through Local, with the domain and the source object's
				// name as format arguments.
				this.Text = Local.Instance.GetText(8000010,
					new String[] { CMS.Business.Domain.DomainManager.Instance.Domain, value.SourceObject.Name });

				List<IActivityTrackingRecord> records = workflowSession.GetTrackingRecords(value.InstanceId);
				workflowInstanceAuditLogControl.Instance = value;
				workflowInstanceAuditLogControl.Records = records;

				// An XomlId of -1 means the instance has no definition document of its own, so the
				// loop walks up the parent chain until one does or a root is reached. Each step
				// replaces the list's instance and records, so the ancestor's records are shown.
				// Example: child(-1) to parent(-1) to grandparent(42) leaves the grandparent's
				// records in the list and loads document 42.
				while (value.XomlId == -1 && value.ParentInstanceId != Guid.Empty)
				{
					WorkflowInstanceInfo parentWorkflow = workflowSession.GetWorkflowInstance(value.ParentInstanceId);
					value = parentWorkflow;
					records = workflowSession.GetTrackingRecords(value.InstanceId);
					workflowInstanceAuditLogControl.Instance = value;
					workflowInstanceAuditLogControl.Records = records;
				}
                
                // Workflow xoml embedded
                if (value.XomlId == -1)
	                return;

                // Picks the stored version whose Version equals the instance's, so the diagram
                // matches the definition the instance ran. If no version matches, nothing is
                // loaded.
                List<IDocumentVersionInfo> documentVersions = DocumentMgmtSessionSingleton.MasterSession.GetDocumentVersions(value.XomlId);
                IDocumentVersionInfo documentVersionToLoad = null;
                for (int i = 0; i < documentVersions.Count; i++)
                {
	                if (documentVersions[i].Version == value.Version)
	                {
		                documentVersionToLoad = documentVersions[i];
		                break;
	                }
                }
                if(documentVersionToLoad == null)
	                return;

                // Downloads that version to a temporary file. A null or empty name means nothing
                // was fetched.
                string tempFileName = DocumentController.DownloadDocument(documentVersionToLoad, null);

                if (String.IsNullOrEmpty(tempFileName))
	                return;

				LoadWorkflow(tempFileName, records);
			}
		}

		/// <summary>
		/// Forwards to the list control. The flag is only read when Records is assigned, so set it
		/// before WorkflowInstance.
		/// </summary>
		public bool ShowActivityRecords
		{
			get
			{
				return workflowInstanceAuditLogControl.ShowActivityRecords;
			}
			set
			{
				workflowInstanceAuditLogControl.ShowActivityRecords = value;
			}
		}

		public WorkflowInstanceAuditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it moves the list control and
			// previewPanel created there into the new tab pages.
			CustomInitializeComponent();
		}

		/// <summary>
		/// Creates the tab control with the audit trail and graphic pages
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.tabControl = new Crownwood.DotNetMagic.Controls.TabControl();
			this.tabControl.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiDocument;
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.OfficeDockSides = false;
			this.tabControl.OfficeHeaderBorder = true;
			this.tabControl.ShowDropSelect = false;
			this.tabControl.Size = new System.Drawing.Size(850, 561);
			this.tabControl.TabIndex = 1;
			this.tabControl.TextTips = true;
			this.tabControl.ShowClose = false;
			this.tabControl.ShowArrows = false;
			this.tabControl.ShowDropSelect = false;
			this.Controls.Clear();
			this.Controls.Add(this.tabControl);

			auditPage = new Crownwood.DotNetMagic.Controls.TabPage("Audit Trail");
			this.tabControl.TabPages.Add(auditPage);
			auditPage.Controls.Add(workflowInstanceAuditLogControl);
			workflowInstanceAuditLogControl.InnerListView.LoadPreferences("workflow_detailed_instance_list");
			
			graphicPage = new Crownwood.DotNetMagic.Controls.TabPage("Graphic");			
			this.tabControl.TabPages.Add(graphicPage);			
			graphicPage.Controls.Add(this.previewPanel);			
		}

		/// <summary>
		/// Close button handler. The button also carries DialogResult.Cancel.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		/// <summary>
		/// Builds the diagram from the definition file and highlights the activities that appear in
		/// the tracking records. Any exception is logged and swallowed. The finally block always
		/// restores layout and the cursor, so a failed load keeps whatever part of the view was
		/// already built.
		/// </summary>
		private void LoadWorkflow(String filename, List<IActivityTrackingRecord> records)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.SuspendLayout();
				
                // clear up from last time
                UnloadWorkflow();

                // load the workflow with the new stuff
				DesignSurface designSurface = new DesignSurface();
				// Xoml must be set to the file path before BeginLoad, which reads it.
				WorkflowLoader workflowLoader = new WorkflowLoader(true);
				workflowLoader.Xoml = filename;
				designSurface.BeginLoad(workflowLoader);
				
                // get the workflow display
				IDesignerHost host = designSurface.GetService(typeof(IDesignerHost)) as IDesignerHost;
				// The view is only replaced when the loader produced a root component that has a
				// root designer.
				if ((host != null) && (host.RootComponent != null))
				{
					IRootDesigner rootDesigner = host.GetDesigner(host.RootComponent) as IRootDesigner;
					if (rootDesigner != null)
					{
						// Releases any earlier surface and view before the fields are overwritten
						// with the new ones.
						UnloadWorkflow();
						this.designSurface = designSurface;
						this.workflowView = rootDesigner.GetView(ViewTechnology.Default) as WorkflowView;
						this.workflowView.AllowDrop = false;
						this.previewPanel.Controls.Add(this.workflowView);
						this.workflowView.Dock = DockStyle.Fill;
						this.workflowView.TabIndex = 1;
						this.workflowView.TabStop = true;
						this.workflowView.FitToScreenSize();
						this.workflowView.HScrollBar.TabStop = false;
						this.workflowView.VScrollBar.TabStop = false;
						// The message filter keeps the diagram read-only, and AllowDrop false
						// blocks drag-and-drop edits.
						this.workflowView.AddDesignerMessageFilter(new ReadOnlyDesignerMessageFilter(this.workflowView));
					}
				}
				// Disables the whole tree first, so that only activities with tracking records end
				// up enabled.
				DisableActivities(workflowView.RootDesigner.Activity);

				// renable ones we're interested in
				List<System.Workflow.ComponentModel.Activity> enabledActivities = new List<System.Workflow.ComponentModel.Activity>();
				// Maps each activity's QualifiedName to its original title, so the status suffix
				// is added to the original each time. Example: records Executing then Closed for
				// an activity titled Approve give "Approve (Executing)" and then "Approve
				// (Closed)", never "Approve (Executing) (Closed)". The last record wins.
				Hashtable updatedActivities = new Hashtable();

				foreach (IActivityTrackingRecord record in records)
				{
					System.Workflow.ComponentModel.Activity activity = this.GetActivityForRecord(record, this.workflowView.RootDesigner.Activity);
					if ((activity != null) && (!enabledActivities.Contains(activity)))
					{
						IActivityInfo info = activity as IActivityInfo;
						if (info != null)
						{
							string title = info.Title;

							if (updatedActivities.ContainsKey(activity.QualifiedName))
							{
								title = updatedActivities[activity.QualifiedName] as string;
							}
							else
							{
								updatedActivities[activity.QualifiedName] = title;
							}

							string updatedTitle = string.Format("{0} ({1})", title, record.ExecutionStatus.ToString());
							// The title is written through its dependency property, looked up by
							// name on the activity's runtime type.
							activity.SetValue(DependencyProperty.FromName("Title", activity.GetType()), updatedTitle);
						}
						activity.Enabled = true;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
			finally
			{
				this.ResumeLayout(true);
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Tears down the current diagram. It destroys the designer host's object graph when the
		/// form's services supply one, disposes the surface, and removes and disposes the view.
		/// With nothing loaded it does nothing, because each step is guarded.
		/// </summary>
		private void UnloadWorkflow()
		{
			IDesignerHost host = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if ((host != null) && (host.Container.Components.Count > 0))
			{
				WorkflowLoader.DestroyObjectGraphFromDesignerHost(host, host.RootComponent as System.Workflow.ComponentModel.Activity);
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
		/// Depth-first, pre-order search for the first activity whose Name equals the record's
		/// ActivityName, compared case-sensitively. Returns null when no activity in the tree
		/// matches.
		/// </summary>
		private System.Workflow.ComponentModel.Activity GetActivityForRecord(IActivityTrackingRecord record, System.Workflow.ComponentModel.Activity activity)
		{
			if (activity.Name.Equals(record.ActivityName))
			{
				return activity;
			}
			else if (activity is System.Workflow.ComponentModel.CompositeActivity)
			{
				System.Workflow.ComponentModel.CompositeActivity composite = activity as System.Workflow.ComponentModel.CompositeActivity;
				foreach (System.Workflow.ComponentModel.Activity child in composite.Activities)
				{
					System.Workflow.ComponentModel.Activity result = this.GetActivityForRecord(record, child);
					if (result != null) 
						return result;
				}
				return null;
			}
			else
				return null;
		}

		/// <summary>
		/// Recursively sets Enabled to false on the activity and every descendant.
		/// </summary>
		private void DisableActivities(System.Workflow.ComponentModel.Activity activity)
		{
			activity.Enabled = false;
			if (activity is System.Workflow.ComponentModel.CompositeActivity )
			{
				System.Workflow.ComponentModel.CompositeActivity composite = activity as System.Workflow.ComponentModel.CompositeActivity ;
				foreach (System.Workflow.ComponentModel.Activity child in composite.Activities)
				{
					DisableActivities(child);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Saves the column layout under the same key that CustomInitializeComponent loads, so
			// list preferences carry over between openings. This runs whether or not disposing is
			// true.
			workflowInstanceAuditLogControl.InnerListView.SavePreferences("workflow_detailed_instance_list");
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowInstanceAuditForm));
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.workflowInstanceAuditLogControl = new CMS.Ui.Workflow.Forms.WorkflowInstanceAuditLogControl();
			this.splitter = new System.Windows.Forms.Splitter();
			this.previewPanel = new System.Windows.Forms.GroupBox();
			this.fixBottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 499);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(838, 39);
			this.fixBottomPanel.TabIndex = 2;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(751, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Close";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// workflowInstanceAuditLogControl
			// 
			this.workflowInstanceAuditLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.workflowInstanceAuditLogControl.Location = new System.Drawing.Point(0, 0);
			this.workflowInstanceAuditLogControl.Name = "workflowInstanceAuditLogControl";
            this.workflowInstanceAuditLogControl.ShowActivityRecords = false;
			this.workflowInstanceAuditLogControl.Size = new System.Drawing.Size(681, 499);
			this.workflowInstanceAuditLogControl.TabIndex = 2;
			// 
			// splitter
			// 
			this.splitter.Location = new System.Drawing.Point(681, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(3, 499);
			this.splitter.TabIndex = 3;
			this.splitter.TabStop = false;
			// 
			// previewPanel
			// 
			this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.previewPanel.Location = new System.Drawing.Point(684, 0);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(154, 499);
			this.previewPanel.TabIndex = 4;
			this.previewPanel.TabStop = false;
			this.previewPanel.Text = "Workflow History";
			// 
			// WorkflowInstanceAuditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(838, 538);
			this.Controls.Add(this.fixBottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "WorkflowInstanceAuditForm";
			this.Text = "Workflow Instance Audit - {0}";
			this.fixBottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected delegate void ThreadSafeWorkflow(object[] args);
	}
}
