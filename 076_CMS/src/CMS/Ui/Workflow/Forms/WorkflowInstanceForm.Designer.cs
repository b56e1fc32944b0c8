using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Forms
{
	public class WorkflowInstanceForm : CMS.Ui.Forms.CMSForm
	{
		private WorkflowInstanceView instanceView = null;
		private System.Windows.Forms.Panel instancePanel;
		private System.ComponentModel.IContainer components = null;

		private static Hashtable FORMS = new Hashtable();
		public static WorkflowInstanceForm GetInstance(CMS.Business.DataDriven.IDDInfoDescriptor info)
		{
			return GetInstance(info.ID);
		}
		public static WorkflowInstanceForm GetInstance(int id)
		{			
			WorkflowInstanceForm wff = FORMS[id] as WorkflowInstanceForm;			
			if(wff == null || wff.IsDisposed)
			{
				wff = new WorkflowInstanceForm();
			}
			FORMS[id] = wff;
			return wff;
		}
		public static WorkflowInstanceForm ShowInstance(CMS.Business.DataDriven.IDDInfoDescriptor sourceObject)
		{
			WorkflowInstanceForm wupf = GetInstance(sourceObject);
			if(CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == wupf)
			{
				return wupf;
			}
					
			System.Windows.Forms.FormWindowState oldState = System.Windows.Forms.FormWindowState.Minimized;
			System.Windows.Forms.FormWindowState newState = System.Windows.Forms.FormWindowState.Maximized;
			if(CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
			{
				oldState = newState = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;				
			}
			
			wupf.StartPosition = FormStartPosition.CenterParent;
			wupf.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
			wupf.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			wupf.Show();
			wupf.BringToFront();
			wupf.HideInstanceView();
			wupf.Refresh();
			wupf.SourceObject = sourceObject;
			wupf.ShowInstanceView();
			wupf.Refresh();

			return wupf;
		}

        public static WorkflowInstanceForm ShowInstance(int xomlId)
        {
            WorkflowInstanceForm wupf = GetInstance(xomlId);
            if (CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == wupf)
            {
                return wupf;
            }

            System.Windows.Forms.FormWindowState oldState = System.Windows.Forms.FormWindowState.Minimized;
            System.Windows.Forms.FormWindowState newState = System.Windows.Forms.FormWindowState.Maximized;
            if (CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
            {
                oldState = newState = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }

            wupf.Template = xomlId;
            wupf.StartPosition = FormStartPosition.CenterParent;
            wupf.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
            wupf.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            wupf.Show();
            wupf.BringToFront();
            return wupf;
        }

		public CMS.Business.DataDriven.IDDInfoDescriptor SourceObject
		{
			set
			{
				if (value == null) return;
				this.Text = CMS.Business.Localisation.Local.Instance.GetText(8000000, CMS.Business.Domain.DomainManager.Instance.Domain, value.Name);
				instanceView.SourceObject = value;
			}
		}

		public void HideInstanceView()
		{
			instanceView.HideTreeView();					
		}

		public void ShowInstanceView()
		{			
			instanceView.ShowTreeView();			
		}

        internal class TemplateSourceObject : CMS.Business.DataDriven.ADDInfoDescriptor
        {
            public TemplateSourceObject(int xomlId, string name)
                : base(string.Empty, xomlId, name, null)
            {
            }
        }

        /// <summary>
        /// Hack um das Workflowdiagram anzuzeigen mit dem gestarteten Workflow
        /// </summary>
        public int Template
        {
            set
            {
                CMS.Business.DataDriven.IDDInfoDescriptor dec = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(value);
                if(dec == null){
                    return;
                }
                this.Text = CMS.Business.Localisation.Local.Instance.GetText(8000000, CMS.Business.Domain.DomainManager.Instance.Domain,  CMS.Business.Doc.FileSystemLayer.GetFileNameWithoutExtension(dec.Name));
                instanceView.SourceObject = new TemplateSourceObject(value, "Template");
            }
        }

        public string Title
        {
            set{
                this.Text = CMS.Business.Localisation.Local.Instance.GetText(8000000, CMS.Business.Domain.DomainManager.Instance.Domain, value);
            }
        }

		public CMS.Business.Workflow.WorkflowInstanceInfo Instance
		{
			set { instanceView.Instance = value; }
		}

		public WorkflowInstanceForm()
		{			
			InitializeComponent();
			CustomInitializeComponent();
		}

		private void CustomInitializeComponent()
		{
			instanceView = new Workflow.Forms.WorkflowInstanceView();
			instancePanel.Controls.Add(instanceView);
			instanceView.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowInstanceForm));
			this.instancePanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// instancePanel
			// 
			this.instancePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.instancePanel.Location = new System.Drawing.Point(0, 0);
			this.instancePanel.Name = "instancePanel";
			this.instancePanel.Size = new System.Drawing.Size(838, 538);
			this.instancePanel.TabIndex = 3;
			// 
			// WorkflowInstanceForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(838, 538);
			this.Controls.Add(this.instancePanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "WorkflowInstanceForm";
			this.Text = "Workflow Instance - {0}";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
