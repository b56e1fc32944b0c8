/*
 * Builds an options page with one DevExpress tab page for each enabled IiManageOptionsTab plugin,
 * but only when the document storage plugin is present. The constructor builds the tab control,
 * loads each plugin's settings into its page and subscribes to its change event. Initialise shows
 * the page only to Administrators who have at least one plugin tab. SaveOptions writes each
 * plugin's settings back in the order the plugins were found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Ui.Options;
using CMS.Ui.Options.Form;
using CMS.Ui.Util;
using CalnoTec;
using DevExpress.Utils.Extensions;
using DevExpress.XtraTab;

namespace iManage.Jalravel.Client.Views
{
    public class iManageOptionsTab : AOptionTab
    {
        private bool _loaded;
        private System.ComponentModel.IContainer components;
        private XtraTabControl _tabControl;
        /// <summary>
        /// Holds only enabled plugins, in discovery order. It stays empty when the storage plugin
        /// is absent, so Initialise returns false.
        /// </summary>
        private List<IiManageOptionsTab> optionsTabs = new List<IiManageOptionsTab>();

        public iManageOptionsTab()
        {
            // Without the storage plugin nothing is built, so _tabControl stays null and no tabs
            // exist.
            if (!DocumentStoragePluginManager.Instance.PluginPresent)
                return;

            InitializeComponent();
            AddTabs();
            // Pairs with the SuspendLayout in InitializeComponent, so all tab pages are added
            // before layout runs.
            _tabControl.ResumeLayout();
        }

        private void AddTabs()
        {
            var pluginMgr = new PluginManager();

            pluginMgr.InterfacePlugin = true;
            pluginMgr.PluginType = typeof(IiManageOptionsTab);

            foreach (IiManageOptionsTab plugin in pluginMgr.GetPlugins())
            {
                if (!plugin.IsEnabled)
                    continue;

                optionsTabs.Add(plugin);
                InitialiseAndAddTab(plugin);
            }
        }

        private void InitialiseAndAddTab(IiManageOptionsTab plugin)
        {
            var tabPage = new XtraTabPage();

            // Each plugin must also be a UserControl to be hosted inside the tab page.
            var control = plugin as UserControl;
            
            control.Dock = DockStyle.Fill;
            control.Location = new System.Drawing.Point(0, 0);
            control.Size = new System.Drawing.Size(600, 309);
            control.TabIndex = 0;

            tabPage.AddControl(control);

            tabPage.Text = plugin.TabName;

            // Initial values are loaded before change tracking starts.
            plugin.LoadSettings();
            plugin.EnableDirtyCheck();
            plugin.ControlChanged += dirtyControl_Click;
            _tabControl.TabPages.Add(tabPage);
        }

        public override bool Initialise()
        {
            if (!Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
                return false;

            return optionsTabs.Count > 0;
        }
        public override string GetTabName()
        {
            return "iManage";
        }

        public override string GetTabTooltip()
        {
            return "This tab contains options to define and edit configuration settings for various integrations";
        }

        public override string GetTabDescription()
        {
            return "This tab contains options to define and edit settings for various integrations";
        }

        public override OptionsTabType GetOptionsTabType()
        {
            return OptionsTabType.Integration;
        }

        public override bool SaveOptions()
        {
            try
            {
                // An exception from any plugin is logged and the method returns false, so plugins
                // after it are not saved.
                foreach (var plugin in optionsTabs)
                {
                    plugin.DisableDirtyCheck();
                    plugin.SaveSettings();
                    plugin.EnableDirtyCheck();
                }

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Walks three parents up to the options form. If that chain does not lead there, the
        /// exception is swallowed and the form is left unchanged.
        /// </summary>
        private void CustomInitializeComponent()
        {
            try
            {
                ((Form) (Parent.Parent.Parent as CMSOptionsForm)).AcceptButton = null;
            }
            catch (Exception)
            {
                //ignored
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // Setup runs once per instance, and _loaded is set even when it fails, so a failed
            // setup is not retried.
            if (_loaded)
            {
                return;
            }

            try
            {
                CustomInitializeComponent();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to initialise DocuSignTab.", ex);
            }

            _loaded = true;
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            SaveOptions();
        }

        #region "Dispose"

        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._tabControl = new DevExpress.XtraTab.XtraTabControl();
            this._tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabControl
            // 
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.Size = new System.Drawing.Size(660, 309);
            this._tabControl.TabIndex = 0;
            // 
            // IntegrationOptionsTab
            // 
            this.Controls.Add(this._tabControl);
            this.Name = "IntegrationOptionsTab";
            this.Size = new System.Drawing.Size(660, 309);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
