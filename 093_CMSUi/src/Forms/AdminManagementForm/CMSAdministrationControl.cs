/*
 * Builds a tabbed admin panel when the control is constructed. After the designer layout exists,
 * the plugin manager is asked for plugins of the admin-component interface. They are sorted by
 * ComponentName, and each enabled one gets its own tab, with the plugin docked to fill it and its
 * name as the tab text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Plugin;
using System.Linq;


namespace CMS.Ui.Forms.AdminManagementForm
{
	/// <summary>
	/// User control to contain and orchestrate the Admin management panels.
	/// </summary>
	public class CMSAdministrationControl : System.Windows.Forms.UserControl
	{
		private DevExpress.XtraTab.XtraTabControl tabControl;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Standard Constructor.
		/// </summary>
		public CMSAdministrationControl()
		{
			// This must run before the plugin loop, because tabControl is only created here and
			// the loop adds its pages to it.
			InitializeComponent();

			// populate the structure of plugins
			PluginManager manager = new PluginManager();
			manager.InterfacePlugin = true;
			manager.PluginType = typeof(IAdminManagementComponent);

			// OfType keeps only results that implement the interface, and OrderBy makes the tab
			// order alphabetical by ComponentName.
			foreach (IAdminManagementComponent adminPanel in manager.GetPlugins().ToArray().OfType<IAdminManagementComponent>().OrderBy(o => o.ComponentName))
			{
				if (!adminPanel.IsEnabled)
					continue;

				DevExpress.XtraTab.XtraTabPage tabPanel = tabControl.TabPages.Add();

				// Each plugin is placed on the tab as a WinForms control, so it is expected to
				// derive from Control as well as implement the interface.
				Control control = adminPanel as Control;
				control.Dock = DockStyle.Fill;

				tabPanel.Controls.Add(control);
				tabPanel.Text = adminPanel.ComponentName;
			}
		}

		/// <summary>
		/// This function dispose the referenced resources.
		/// </summary>
		/// <param name="disposing"></param>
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

		private void InitializeComponent()
		{
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new System.Drawing.Size(792, 410);
			this.tabControl.TabIndex = 0;
			// 
			// CMSAdministrationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl);
			this.Name = "CMSAdministrationControl";
			this.Size = new System.Drawing.Size(792, 410);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
