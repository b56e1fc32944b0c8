using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraTab;

using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;

namespace CMS.Ui.Project
{
	/// <summary>
	/// Tab page showing the project tree above a properties list.
	/// </summary>
	public class ProjectNavigatorControl : DevExpress.XtraTab.XtraTabPage
	{
		private ProjectTreeView projectTreeView = null;
		private CMS.Ui.Forms.PropertiesListView propertiesListView = null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ProjectNavigatorControl()
		{
			// Set before the designer code runs, so the tab caption is in place while the page is
			// being built.
			this.Text = "All Projects";		

			InitializeComponent();

			// Runs after InitializeComponent so the tree, splitter and properties list are added
			// on top of the designer layout.
			CustomInitializeComponent();
		}

		private void CustomInitializeComponent()
		{
			projectTreeView = new ProjectTreeView();
			projectTreeView.Dock = DockStyle.Fill;

			propertiesListView = new CMS.Ui.Forms.PropertiesListView();
			propertiesListView.Initialise();
			propertiesListView.Dock = DockStyle.Bottom;
			propertiesListView.FullRowSelect = true;			
			propertiesListView.GridLines = true;
			propertiesListView.Name = "propertiesListView";
			propertiesListView.Size = new System.Drawing.Size(288, 96);
			propertiesListView.View = System.Windows.Forms.View.Details;

			Splitter splitter =  new Splitter();
			splitter.Dock = DockStyle.Bottom;

			Controls.Add( projectTreeView);
			Controls.Add( splitter );
			Controls.Add( propertiesListView);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ProjectNavigatorControl
			// 
			this.Name = "ProjectNavigatorControl";
			this.Size = new System.Drawing.Size(306, 505);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
